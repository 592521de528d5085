using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Module.Classes.ValueHolders.Audiogram;
using Module.Classes.ValueHolders.Impedance;

namespace Module.Classes.Utils
{
    /// <summary>
    /// Helper class for dealing with Xml transformation for the SelveRen PMS
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// Deserializes the audiogram Xml
        /// </summary>
        /// <param name="pXML">The XML</param>
        /// <returns>A complete audiogram value holder</returns>
        public static HIMSAAudiometricStandard deserializeAudiogram(String pXML)
        {
            // Returns null for a null or empty string, and also when no HIMSAAudiometricStandard
            // start tag is found; callers must handle null rather than an exception.
            HIMSAAudiometricStandard retVal = null;

            if (!String.IsNullOrEmpty(pXML))
            {
                //// fix namespace problem ////
                if (pXML.IndexOf("xmlns=\"http://www.himsa.com/Measurement/Audiogram") < 0)
                {
                    // Only the first attribute slot of the root tag is touched, so XmlSerializer
                    // can match the element to the namespaced type; without it deserialization
                    // throws on an unexpected root element.
                    pXML = pXML.Replace("<HIMSAAudiometricStandard", "<HIMSAAudiometricStandard xmlns=\"http://www.himsa.com/Measurement/Audiogram\"");
                }

                //// chop off the extra SQL stuff from the xml output ////
                int pos = pXML.IndexOf("<HIMSAAudiometricStandard");
                if (pos >= 0)
                {
                    // Anything before the root tag, such as an XML declaration or leading text, is
                    // dropped so the reader starts on the root element.
                    pXML = pXML.Substring(pos);

                    // The type is bound to its namespace, which is why the xmlns insertion above
                    // must run before this.
                    XmlSerializer serializer = new XmlSerializer(typeof(HIMSAAudiometricStandard));
                    retVal = (HIMSAAudiometricStandard)serializer.Deserialize(new StringReader(pXML));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Serializes the audiogram value holder into XML
        /// </summary>
        /// <param name="pAudiogram">The audiogram value holder</param>
        /// <returns>The serialized xml</returns>
        public static String serializeAudiogram(HIMSAAudiometricStandard pAudiogram)
        {
            // Serialization goes through an XmlWriter, whose output begins with an XML
            // declaration; the Substring below removes that prefix so only the root element is
            // returned.
            XmlSerializer serializer = new XmlSerializer(typeof(HIMSAAudiometricStandard));
            StringWriter outText = new StringWriter();

            //// need to generate the xml via the XmlWriter in order to get the namespace in the output XML ////
            XmlWriter writer = XmlWriter.Create(outText);
            // The writer is not flushed or closed before the text is read, so the returned string
            // depends on what the writer has already pushed into outText.
            serializer.Serialize(writer, pAudiogram);
            String retVal = outText.ToString();

            //// chop off the extra SQL stuff from the xml output ////
            return retVal.Substring(retVal.IndexOf("<HIMSAAudiometricStandard"));
        }

        /// <summary>
        /// Deserializes the impedance Xml
        /// </summary>
        /// <param name="pXML">The XML</param>
        /// <returns>A complete impedance value holder</returns>
        public static AcousticImpedanceCompleteMeasurement deserializeImpedance(String pXML)
        {
            // Null is returned for empty input or when no AcousticImpedanceCompleteMeasurement tag
            // exists.
            AcousticImpedanceCompleteMeasurement retVal = null;

            if (!String.IsNullOrEmpty(pXML))
            {
                //// fix namespace problem ////
                if (pXML.IndexOf("xmlns=\"http://www.himsa.com/Measurement/Impedance\"") < 0)
                {
                    // The namespace check here looks for the full quoted URI, unlike the audiogram
                    // check, so a root carrying a different impedance namespace value still gets
                    // this one added.
                    pXML = pXML.Replace("<AcousticImpedanceCompleteMeasurement",
                                        "<AcousticImpedanceCompleteMeasurement xmlns=\"http://www.himsa.com/Measurement/Impedance\"");
                }
                //// chop off the extra SQL stuff from the xml output ////
                if (pXML.IndexOf("<AcousticImpedanceCompleteMeasurement") >= 0)
                {
                    // Cuts everything before the first root tag; IndexOf is evaluated again after
                    // the namespace insertion, so the position reflects the modified string.
                    pXML = pXML.Substring(pXML.IndexOf("<AcousticImpedanceCompleteMeasurement"));

                    XmlSerializer serializer = new XmlSerializer(typeof(AcousticImpedanceCompleteMeasurement));
                    retVal = (AcousticImpedanceCompleteMeasurement)serializer.Deserialize(new StringReader(pXML));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Serializes the impedance value holder into XML
        /// </summary>
        /// <param name="pImpedance">The impedance value holder</param>
        /// <returns>The serialized xml</returns>
        public static String serializeImpedance(AcousticImpedanceCompleteMeasurement pImpedance)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AcousticImpedanceCompleteMeasurement));
            StringWriter outText = new StringWriter();

            //// need to generate the xml via the XmlWriter in order to get the namespace in the output XML ////
            XmlWriter writer = XmlWriter.Create(outText);
            serializer.Serialize(writer, pImpedance);
            String retVal = outText.ToString();

            //// chop off the extra SQL stuff from the xml output ////
            return retVal.Substring(retVal.IndexOf("<AcousticImpedanceCompleteMeasurement"));
        }

        /// <summary>
        /// Deserializes the impedance compliance Xml
        /// </summary>
        /// <param name="pXML">The XML</param>
        /// <returns>A complete impedance compliance curve value holder</returns>
        public static ComplianceCurve_Type deserializeImpedanceComplianceCurve(String pXML)
        {
            // Null is returned for empty input or when no ComplianceCurve_Type tag is present.
            ComplianceCurve_Type retVal = null;

            if (!String.IsNullOrEmpty(pXML) && pXML.IndexOf("<ComplianceCurve_Type") >= 0)
            {
                //// chop off the extra SQL stuff from the xml output ////
                pXML = pXML.Substring(pXML.IndexOf("<ComplianceCurve_Type"));
                // Finds the end of the opening tag so all of its attributes, including any
                // namespace declaration, can be discarded.
                int pos = pXML.IndexOf(">");

                // Rebuilds the root as a bare tag, e.g. "<ComplianceCurve_Type xmlns=\"x\">..."
                // becomes "<ComplianceCurve_Type>..."; this only works if the curve type expects
                // no namespace on its root.
                pXML = "<ComplianceCurve_Type" + pXML.Substring(pos);

                XmlSerializer serializer = new XmlSerializer(typeof(ComplianceCurve_Type));
                retVal = (ComplianceCurve_Type)serializer.Deserialize(new StringReader(pXML));
            }
            return retVal;
        }

        /// <summary>
        /// Serializes the impedance compliance curve value holder into XML
        /// </summary>
        /// <param name="pCurve">The impedance compliance curve value holder</param>
        /// <returns>The serialized xml</returns>
        public static String serializeImpedanceComplianceCurve(ComplianceCurve_Type pCurve)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ComplianceCurve_Type));
            StringWriter outText = new StringWriter();

            //// need to generate the xml via the XmlWriter in order to get the namespace in the output XML ////
            XmlWriter writer = XmlWriter.Create(outText);
            serializer.Serialize(writer, pCurve);
            String retVal = outText.ToString();

            //// chop off the extra SQL stuff from the xml output ////
            return retVal.Substring(retVal.IndexOf("<ComplianceCurve"));
        }


        /// <summary>
        /// Utility method for extracting the first element value from the xml document
        /// </summary>
        /// <param name="pDocument">The xml document</param>
        /// <param name="pElement">The first element to search for</param>
        /// <param name="pDefaultValue">The default value</param>
        /// <returns>The element value</returns>
        public static String getElementValue(XmlDocument pDocument, String pElement, String pDefaultValue)
        {
            // Returns pDefaultValue when the element is absent or its text is empty; only the
            // first match anywhere in the document is read.
            String retVal = null;

            XmlNodeList nodes = pDocument.GetElementsByTagName(pElement);
            if (nodes.Count > 0)
            {
                retVal = nodes[0].InnerText;
            }
            if (String.IsNullOrEmpty(retVal))
            {
                retVal = pDefaultValue;
            }
            return retVal;
        }

        /// <summary>
        /// Adds a single element/value setting to the document
        /// </summary>
        /// <param name="pDocument">The target document</param>
        /// <param name="pElement">The new element</param>
        /// <param name="pValue">The new value</param>
        public static void addElementToDocument(XmlDocument pDocument, String pElement, String pValue)
        {
            // The document must already have a root element; the new child is appended last, and
            // adding the same name twice creates duplicates that getElementValue would read
            // first-wins.
            XmlElement newElement = pDocument.CreateElement(pElement);
            newElement.InnerText = pValue;
            pDocument.DocumentElement.AppendChild(newElement);
        }
    }
}

/*
 * Posts SOAP 1.1 requests over plain HTTP and reads values out of the response text by string
 * search, not XML parsing. sendWebRequest wraps a caller-built body in a fixed envelope, posts it
 * and blocks until the whole response is read. retrieveResponseElement then pulls out the text
 * between one tag pair, and cleanReportElements strips the report wrapper tags and unescapes angle
 * brackets. IxmeTiaWsParams only holds a server URL.
 */
using NordeVia;
using System;
using System.Web.Services;
using System.Xml.Serialization;
using System.Net;
using System.IO;
using System.Text;
using MineTec.Properties;
using MineTec.IxmeTiaServices;

namespace MineTec
{
    public class IxmeTiaSoapUtils
    {

        private static string SOAP_ENVELOPE_PREFIX =
           "<soapenv:Envelope xmlns:soapenv='http://schemas.xmlsoap.org/soap/envelope/' xmlns:typ='http://www.northgate-is.com/proiv/webservices/types'>" +
           "<soapenv:Header/>" +
           "<soapenv:Body>";

        private static string SOAP_ENVELOPE_SUFFIX =
            "</soapenv:Body>" +
            "</soapenv:Envelope>";

        public static string sendWebRequest(string url, string action, string pSoapBody)
        {
            HttpWebRequest lWebRequest;

            // ServicePointManager settings are process-wide, so each call resets them for every
            // later HttpWebRequest in the application domain.
            ServicePointManager.DefaultConnectionLimit = 5;
            ServicePointManager.Expect100Continue = true;

            lWebRequest = (HttpWebRequest)WebRequest.Create(url);
            lWebRequest.Headers.Add("SOAPAction", "\"" + action + "\"");
            lWebRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            lWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            lWebRequest.ContentType = "text/xml; charset=utf-8";
            lWebRequest.Method = "POST";

            // The body is inserted verbatim, so it must already be escaped XML; it may use the typ
            // prefix declared in the envelope prefix.
            string lSOAPContent = SOAP_ENVELOPE_PREFIX + pSoapBody + SOAP_ENVELOPE_SUFFIX;
            byte[] lRequestBytes = Encoding.UTF8.GetBytes(lSOAPContent);

            using (Stream lWritestream = lWebRequest.GetRequestStream())
            {
                lWritestream.Write(lRequestBytes, 0, lRequestBytes.Length);
            }

            // Waiting on the handle makes the asynchronous call blocking. EndGetResponse rethrows
            // any failure, including a WebException for an HTTP error status.
            IAsyncResult ar = lWebRequest.BeginGetResponse(null, null);

            ar.AsyncWaitHandle.WaitOne();

            string lResult = null;

            using (WebResponse lWebResponse = lWebRequest.EndGetResponse(ar))
            {
                using (StreamReader lStreamReader = new StreamReader(lWebResponse.GetResponseStream()))
                {
                    lResult = lStreamReader.ReadToEnd();
                }
            }
            return lResult;
        }

        public static string retrieveResponseElement(string pResponseXML, string pElement)
        {
            string retVal = null;
            if (!string.IsNullOrEmpty(pResponseXML))
            {
                // pElement must include the angle brackets, and only its first occurrence is used.
                // For example, with "<T_Status>" and the text "<T_Status>OK</T_Status>", the
                // closing tag is built as "</T_Status>" and "OK" is returned. An empty element
                // returns null rather than "", and a tag carrying attributes is not matched.
                int lStartPoint = pResponseXML.IndexOf(pElement);
                if (lStartPoint >= 0)
                {
                    lStartPoint = lStartPoint + pElement.Length;
                    int lEndPoint = pResponseXML.IndexOf(pElement.Replace("<", "</"), lStartPoint);
                    if (lEndPoint > lStartPoint)
                    {
                        retVal = pResponseXML.Substring(lStartPoint, lEndPoint - lStartPoint);
                    }
                }
            }
            return retVal;
        }

        public static string cleanReportElements(string pResponseXML)
        {
            // Tags are stripped before unescaping, so an escaped "&lt;report&gt;" in content
            // survives as a literal tag. Null input throws.
            pResponseXML = pResponseXML.Replace("<report>", string.Empty);
            pResponseXML = pResponseXML.Replace("</report>", string.Empty);
            pResponseXML = pResponseXML.Replace("<report_el>", string.Empty);
            pResponseXML = pResponseXML.Replace("</report_el>", string.Empty);
            pResponseXML = pResponseXML.Replace("&gt;", ">");
            pResponseXML = pResponseXML.Replace("&lt;", "<");
            // Only CR LF pairs are removed; a lone "\n" stays in the result.
            pResponseXML = pResponseXML.Replace("\r\n", string.Empty);
            pResponseXML = pResponseXML.Replace("&#13;", string.Empty);
            return pResponseXML;
        }
    }

    [Serializable]
    public class IxmeTiaWsParams
    {
        private string ServerURL;


        public string serverURL
        {
            get { return ServerURL; }
            set { ServerURL = value; }
        }
    }
}

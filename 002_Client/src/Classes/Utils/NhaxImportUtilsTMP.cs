/*
 * Reads patients and their session history out of a password-protected blob container and returns
 * them as value objects. A single BlobReader is opened by getPatientsFromNHAX, passed down to
 * every helper, and closed in its finally block. The root blob at offset zero is deserialized and
 * checked for the magic number. Its directory offset leads to an XML patient list, and each
 * entry's PatientRecordOffset points to a further blob holding that patient's Sessions XML.
 * Sessions and the actions inside them are copied into Noah Session and Action objects wrapped in
 * NhaxSessionVO and NhaxActionVO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SelveRen.Noah.GPDP.Classes.Valueholders;
using SelveRen.Noah.GPDP.Classes.Utils;
using NoahDataObjects;
using System.Xml.Serialization;
using System.Text;

namespace Client.Classes.Utils
{
    public class NhaxImportUtilsTMP
    {
        /// <summary>
        /// XPath evaluated from the document node, so it matches Patient elements directly under a
        /// root Patients element.
        /// </summary>
        private const string XML_DOC_PATIENTS_PATIENT = "Patients/Patient";
        /// <summary>
        /// Evaluated against a patient record document whose root element is Patient.
        /// </summary>
        private const string XML_DOC_PATIENT_SESSIONS_SESSION = "Patient/Sessions/Session";

        /// <summary>
        /// Returns an empty list when the root blob is null, the magic number differs, or the
        /// directory blob is null. Exceptions from reading or XML parsing still propagate, after
        /// the reader is closed. pPatientID filters nothing; it is only stamped onto every imported
        /// session.
        /// </summary>
        public static List<NhaxPatientVO> getPatientsFromNHAX(string pFileName, string pPassword, int pPatientID)
        {
            List<NhaxPatientVO> patients = new List<NhaxPatientVO>();
            BlobReader reader = null;

            try
            {
                // This instance exists only so its runtime type can be handed to RawDeserialize;
                // the deserialized result replaces it.
                BlobReader.RootSection xroot = new BlobReader.RootSection();

                reader = new BlobReader(pFileName);
                byte[] rootBlob = reader.ReadBlob(0, pPassword);
                if (rootBlob != null)
                {
                    xroot = (BlobReader.RootSection)NhaxUtils.RawDeserialize(rootBlob, xroot.GetType());
                    // The offsets stored in the root are used only once the magic number matches;
                    // otherwise the method falls through and returns the empty list.
                    if (xroot.MagicNumber == BlobReader.MagicNumber)
                    {
                        byte[] directoryBlob = reader.ReadBlob(xroot.PatientDirectoryOffset, pPassword);
                        if (directoryBlob != null)
                        {
                            XmlDocument directoryDoc = new XmlDocument();
                            using (MemoryStream directoryStream = new MemoryStream(directoryBlob))
                            {
                                directoryDoc.Load(directoryStream);
                                XmlNodeList nodes = directoryDoc.SelectNodes(XML_DOC_PATIENTS_PATIENT);
                                if (nodes != null)
                                {
                                    patients = getPatientsFromXML(reader, pPassword, nodes, pPatientID);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The reader is null here when its constructor threw, so there is nothing to
                // close.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return patients;
        }

        /// <summary>
        /// Keeps directory order and drops every node for which getPatientFromXML returns null.
        /// </summary>
        private static List<NhaxPatientVO> getPatientsFromXML(BlobReader pReader, string pPassword, XmlNodeList pPatientNodes, int pPatientID)
        {
            List<NhaxPatientVO> patients = new List<NhaxPatientVO>();
            NhaxPatientVO patient = null;

            foreach (XmlNode patientNode in pPatientNodes)
            {
                patient = getPatientFromXML(pReader, pPassword, patientNode, pPatientID);
                if (patient != null)
                {
                    patients.Add(patient);
                }
            }

            return patients;
        }

        /// <summary>
        /// Returns null when PatientRecordOffset is missing, blank or not a long, so the caller
        /// drops that patient. For example "abc" skips the node, while "1024" reads the record blob
        /// at position 1024.
        /// </summary>
        private static NhaxPatientVO getPatientFromXML(BlobReader pReader, string pPassword, XmlNode pPatientNode, int pPatientID)
        {
            NhaxPatientVO patient = null;
            long patientPosition;

            string xmlPatientOffset = NhaxUtils.GetString(pPatientNode, "PatientRecordOffset");
            if (!string.IsNullOrWhiteSpace(xmlPatientOffset) && long.TryParse(xmlPatientOffset, out patientPosition))
            {
                patient = new NhaxPatientVO();
                patient.patientGUID = NhaxUtils.GetGUID(pPatientNode, "PatientGUID");
                // The string fields fall back to empty strings so they are never null; patientGUID
                // has no fallback.
                patient.patientNo = NhaxUtils.GetString(pPatientNode, "PatientNo") ?? string.Empty;
                patient.firstName = NhaxUtils.GetString(pPatientNode, "FirstName") ?? string.Empty;
                patient.lastName = NhaxUtils.GetString(pPatientNode, "LastName") ?? string.Empty;

                // When this blob is null, the patient is still returned, but sessions is not
                // assigned here.
                byte[] recordBlob = pReader.ReadBlob(patientPosition, pPassword);
                if (recordBlob != null)
                {
                    XmlDocument xmlPatientDoc = new XmlDocument();
                    using (MemoryStream patientStream = new MemoryStream(recordBlob))
                    {
                        xmlPatientDoc.Load(patientStream);
                        XmlNodeList sessionNodes = xmlPatientDoc.SelectNodes(XML_DOC_PATIENT_SESSIONS_SESSION);
                        patient.sessions = getPatientSessionsFromXML(pReader, sessionNodes, pPatientID);
                    }
                }
            }

            return patient;
        }

        /// <summary>
        /// Returns sessions in the order their nodes appear in the patient record.
        /// </summary>
        private static List<NhaxSessionVO> getPatientSessionsFromXML(BlobReader pReader, XmlNodeList pSessionNodes, int pPatientID)
        {
            List<NhaxSessionVO> sessions = new List<NhaxSessionVO>();
            NhaxSessionVO session = null;

            foreach (XmlNode sessionNode in pSessionNodes)
            {
                session = getPatientSessionFromXML(pReader, sessionNode, pPatientID);
                if (session != null)
                {
                    sessions.Add(session);
                }
            }

            return sessions;
        }

        private static NhaxSessionVO getPatientSessionFromXML(BlobReader pReader, XmlNode pSessionNode, int pPatientID)
        {
            // The session ID and date come from the Session node, while PatientID is the caller's
            // value and not read from the file.
            Session session = new Session();
            session.PatientID = pPatientID;
            session.ID = NhaxUtils.GetInt(pSessionNode, "ID");
            // SpecifyKind changes only the Kind flag to Local; the clock value read from the file
            // is kept as is.
            session.CreateDate = DateTime.SpecifyKind(NhaxUtils.GetDateTime(pSessionNode, "CreateDate"), DateTimeKind.Local);

            NhaxSessionVO sessionVO = new NhaxSessionVO(session);

            XmlNodeList actionNodeList = pSessionNode.ChildNodes;
            // Every child element becomes an action, with no check on its name; comments and
            // whitespace between them are skipped.
            foreach (XmlNode actionNode in actionNodeList)
            {
                if (actionNode.NodeType == XmlNodeType.Element)
                {
                    sessionVO.sessionActions.Add(getPatientSessionActionFromXML(actionNode));
                }
            }

            return sessionVO;
        }

        private static NhaxActionVO getPatientSessionActionFromXML(XmlNode pActionNode)
        {
            // Each field is looked up by name on the action node through NhaxUtils, and all dates
            // are marked Local in the same way as session dates.
            NoahDataObjects.Action action = new NoahDataObjects.Action();

            action.UserInitials = NhaxUtils.GetString(pActionNode, "UserInitials");
            action.ModuleID = NhaxUtils.GetInt(pActionNode, "ModuleId");
            action.CreateDate = DateTime.SpecifyKind(NhaxUtils.GetDateTime(pActionNode, "CreateDate"), DateTimeKind.Local);
            action.LastModifiedDate = DateTime.SpecifyKind(NhaxUtils.GetDateTime(pActionNode, "LastModifiedDate"), DateTimeKind.Local);
            // The file names differ from the property names here: DevTypeCode fills DeviceType,
            // and below DataFmtCodePriv fills DataFmtExt.
            action.DeviceType = NhaxUtils.GetShort(pActionNode, "DevTypeCode");
            action.Description = NhaxUtils.GetString(pActionNode, "Description");
            action.DataTypeCode = NhaxUtils.GetShort(pActionNode, "DataTypeCode");
            action.DataFmtStd = NhaxUtils.GetShort(pActionNode, "DataFmtCodeStd");
            action.DataFmtExt = NhaxUtils.GetShort(pActionNode, "DataFmtCodePriv");
            action.Hidden = NhaxUtils.GetBool(pActionNode, "Hidden");
            action.Removed = NhaxUtils.GetBool(pActionNode, "Removed");
            action.ActionGroup = DateTime.SpecifyKind(NhaxUtils.GetDateTime(pActionNode, "ActionGroup"), DateTimeKind.Local);
            action.ActionGUID = NhaxUtils.GetGUID(pActionNode, "ActionGUID");

            NhaxActionVO actionVO = new NhaxActionVO(action);

            actionVO.isArchived = NhaxUtils.GetBool(pActionNode, "IsArchived");
            actionVO.uniqueID = NhaxUtils.GetInt(pActionNode, "UniqueId");

            // The XmlNode indexer returns the first child element with this name, or null when
            // there is none.
            XmlNode pubDataNode = pActionNode["PublicData"];
            actionVO.publicData = NhaxUtils.GetBytes(pubDataNode);

            XmlNode privDataNode = pActionNode["PrivateData"];
            actionVO.privateData = NhaxUtils.GetBytes(privDataNode);

            // Each UniqueIDRef child with non-empty text adds one integer to referenceList, in
            // document order; "42" adds 42. Text that is not an integer makes Convert.ToInt32
            // throw, which aborts the whole import.
            foreach (XmlNode refNode in pActionNode.ChildNodes)
            {
                if (refNode.Name == "UniqueIDRef")
                {
                    string v = refNode.InnerText;
                    if (!string.IsNullOrEmpty(v))
                    {
                        actionVO.referenceList.Add(Convert.ToInt32(v));
                    }
                }
            }

            // FastView is optional; when the element is absent, actionVO.fastView is not set here.
            XmlNode fastViewNode = pActionNode["FastView"];
            if (fastViewNode != null)
            {
                XmlNode fvDataNode = fastViewNode["Data"];
                FastView fastView = new FastView();
                fastView.Data = NhaxUtils.GetBytes(fvDataNode);
                fastView.CreateDate = DateTime.SpecifyKind(NhaxUtils.GetDateTime(fastViewNode, "CreateDate"), DateTimeKind.Local);
                fastView.LastModifiedDate = DateTime.SpecifyKind(NhaxUtils.GetDateTime(fastViewNode, "LastModifiedDate"), DateTimeKind.Local);

                int iTemp = 0;
                // The FastView element must carry a Format attribute. A numeric value is cast
                // straight to DataFormat ("2" becomes value 2). Otherwise only the names Jpg, Pdf
                // and Rtf are recognised, and any other name leaves Format at its default.
                if (Int32.TryParse(fastViewNode.Attributes["Format"].Value, out iTemp))
                {
                    fastView.Format = (FastView.DataFormat)NhaxUtils.GetInt(fastViewNode, "Format");
                }
                else
                {
                    string sTemp = NhaxUtils.GetString(fastViewNode, "Format");
                    if (sTemp == "Jpg")
                    {
                        fastView.Format = FastView.DataFormat.Jpg;
                    }
                    else
                    {
                        if (sTemp == "Pdf")
                        {
                            fastView.Format = FastView.DataFormat.Pdf;
                        }
                        else
                        {
                            if (sTemp == "Rtf")
                            {
                                fastView.Format = FastView.DataFormat.Rtf;
                            }
                        }
                    }
                }
                fastView.Version = NhaxUtils.GetInt(fastViewNode, "Version");

                // The filled FastView is wrapped only after every field, including Version, has
                // been set.
                actionVO.fastView = new NhaxFastViewVO(fastView);
            }
            return actionVO;
        }

    }
}

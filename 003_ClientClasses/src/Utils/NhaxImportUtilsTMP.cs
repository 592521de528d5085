/*
 * Reads a container file of blobs addressed by offset and turns its XML into patient, session and
 * action value objects. getPatientsFromNHAX reads the root header at offset zero, checks its magic
 * number, then loads the patient directory XML from the offset the header names. Each directory
 * entry points to a patient record blob whose Session nodes become sessions, and each child
 * element of a session becomes an action with its payloads, references and optional fast view. One
 * reader is opened at the top, passed down to every helper for the record reads, and closed only
 * after the whole walk ends.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.IO;
using System.Text;
using NoahDataObjects;
using SelveRen.Noah.GPDP.Classes.Valueholders;

namespace Client.Classes.Utils
{
	public class NhaxImportUtilsTMP
	{
		/// <summary>
		/// Evaluated against the document node, so this matches Patient elements only under a root
		/// element named Patients.
		/// </summary>
		private const string XML_DOC_PATIENTS_PATIENT           = "Patients/Patient";
		/// <summary>
		/// Likewise, sessions are found only under a record whose root element is Patient.
		/// </summary>
		private const string XML_DOC_PATIENT_SESSIONS_SESSION   = "Patient/Sessions/Session";

		/// <summary>
		/// Returns an empty list, not null, when either blob is null or the magic number does not
		/// match; XML and read errors still propagate, after the reader is closed. pPatientID does
		/// not select patients: it is stamped onto every session built.
		/// </summary>
		public static List<NhaxPatientVO> getPatientsFromNHAX(string pFileName, int pPatientID)
		{
			List<NhaxPatientVO> lstPatients = new List<NhaxPatientVO>();

			SelveRen.Noah.GPDP.Classes.Utils.BlobReader blobReader = null;

			try
			{
				// This instance only supplies the type for RawDeserialize and is replaced by the
				// deserialized header.
				SelveRen.Noah.GPDP.Classes.Utils.BlobReader.RootSection rootSection = new SelveRen.Noah.GPDP.Classes.Utils.BlobReader.RootSection();

				blobReader = new SelveRen.Noah.GPDP.Classes.Utils.BlobReader(pFileName);

				byte[] blob = blobReader.ReadBlob(0);

				if (blob != null)
				{
					rootSection = (SelveRen.Noah.GPDP.Classes.Utils.BlobReader.RootSection)SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.RawDeserialize(blob, rootSection.GetType());

					// A header without the expected magic number means the file is not read
					// further, giving the empty list.
					if (rootSection.MagicNumber == SelveRen.Noah.GPDP.Classes.Utils.BlobReader.MagicNumber)
					{
						blob = blobReader.ReadBlob(rootSection.PatientDirectoryOffset);

						if (blob != null)
						{
							XmlDocument xmlDoc = new XmlDocument();

							using (MemoryStream msBlob = new MemoryStream(blob))
							{
								xmlDoc.Load(msBlob);

								XmlNodeList lstNodePatients = xmlDoc.SelectNodes(XML_DOC_PATIENTS_PATIENT);

								if (lstNodePatients != null)
								{
									lstPatients = getPatientsFromXML(blobReader, lstNodePatients, pPatientID);
								}
							}
						}
					}
				}
			}
			finally
			{
				// blobReader is still null if its constructor threw, so the check keeps the
				// finally block from throwing over the original exception.
				if (blobReader != null)
				{
					blobReader.Close();
				}
			}

			return lstPatients;
		}

		/// <summary>
		/// Entries rejected by getPatientFromXML come back null and are dropped, so the result can
		/// be shorter than the node list.
		/// </summary>
		private static List<NhaxPatientVO> getPatientsFromXML(
			SelveRen.Noah.GPDP.Classes.Utils.BlobReader pReader, XmlNodeList pPatientNodes, int pPatientID)
		{
			List<NhaxPatientVO> lstPatients = new List<NhaxPatientVO>();

			NhaxPatientVO item = null;

			foreach (XmlNode patientNode in pPatientNodes)
			{
				item = getPatientFromXML(pReader, patientNode, pPatientID);

				if (item != null)
				{
					lstPatients.Add(item);
				}
			}

			return lstPatients;
		}

		private static NhaxPatientVO getPatientFromXML(
			SelveRen.Noah.GPDP.Classes.Utils.BlobReader pReader, XmlNode pPatientNode, int pPatientID)
		{
			NhaxPatientVO patient = null;

			long recordOffset;

			string strRecordOffset = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pPatientNode, "PatientRecordOffset");

			// Without a parseable record offset the patient cannot be located and is skipped; for
			// example an empty or non-numeric PatientRecordOffset returns null.
			if (!string.IsNullOrWhiteSpace(strRecordOffset) && long.TryParse(strRecordOffset, out recordOffset))
			{
				patient = new NhaxPatientVO();

				patient.patientGUID     = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetGUID(pPatientNode, "PatientGUID");
				// If GetString returns null, the text fields get an empty string instead.
				patient.patientNo       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pPatientNode, "PatientNo") ?? "";
				patient.firstName       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pPatientNode, "FirstName") ?? "";
				patient.lastName        = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pPatientNode, "LastName") ?? "";

				// Uses the same open reader, so this must run before getPatientsFromNHAX closes
				// it; when the blob is null, sessions is not assigned here.
				byte[] recordBlob = pReader.ReadBlob(recordOffset);

				if (recordBlob != null)
				{
					XmlDocument xmlDoc = new XmlDocument();

					using (MemoryStream msBlob = new MemoryStream(recordBlob))
					{
						xmlDoc.Load(msBlob);

						XmlNodeList lstNodeSessions = xmlDoc.SelectNodes(XML_DOC_PATIENT_SESSIONS_SESSION);

						patient.sessions = getPatientSessionsFromXML(pReader, lstNodeSessions, pPatientID);
					}
				}
			}

			return patient;
		}

		private static List<NhaxSessionVO> getPatientSessionsFromXML(
			SelveRen.Noah.GPDP.Classes.Utils.BlobReader pReader, XmlNodeList pSessionNodes, int pPatientID)
		{
			List<NhaxSessionVO> lstPatientSessions = new List<NhaxSessionVO>();

			NhaxSessionVO item = null;

			foreach (XmlNode sessionNode in pSessionNodes)
			{
				item = getPatientSessionFromXML(pReader, sessionNode, pPatientID);

				if (item != null)
				{
					lstPatientSessions.Add(item);
				}
			}

			return lstPatientSessions;
		}

		private static NhaxSessionVO getPatientSessionFromXML(
			SelveRen.Noah.GPDP.Classes.Utils.BlobReader pReader, XmlNode pSessionNode, int pPatientID)
		{
			// create new NoahDataObjects.Session
			Session ns = new Session();

			// assign the element variables in the new Session
			ns.ID           = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetInt(pSessionNode, "ID");
			// SpecifyKind only labels the parsed value as local time; the date and time themselves
			// are not shifted.
			ns.CreateDate   = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(pSessionNode, "CreateDate"), DateTimeKind.Local);
			// Every session gets the caller's ID rather than a value read from the file.
			ns.PatientID    = pPatientID;

			// create new Noah session
			NhaxSessionVO nhaxSession = new NhaxSessionVO(ns);

			// Add NHAX actions to list of detailed actions
			foreach (XmlNode actionNode in pSessionNode.ChildNodes)
			{
				// Every child element of the session element is parsed as an action, whatever its
				// name; comments and whitespace are skipped.
				if (actionNode.NodeType == XmlNodeType.Element)
				{
					// Actions are appended in document order.
					nhaxSession.sessionActions.Add(getPatientSessionActionFromXML(actionNode));
				}
			}

			return nhaxSession;
		}

		private static NhaxActionVO getPatientSessionActionFromXML(XmlNode pActionNode)
		{
			NoahDataObjects.Action ac = new NoahDataObjects.Action();

			ac.UserInitials     = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pActionNode, "UserInitials");
			ac.ModuleID         = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetInt(pActionNode, "ModuleId");
			ac.CreateDate       = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(pActionNode, "CreateDate"), DateTimeKind.Local);
			ac.LastModifiedDate = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(pActionNode, "LastModifiedDate"), DateTimeKind.Local);
			// Attribute names differ from property names here: DevTypeCode, DataFmtCodeStd and
			// DataFmtCodePriv feed DeviceType, DataFmtStd and DataFmtExt.
			ac.DeviceType       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetShort(pActionNode, "DevTypeCode");
			ac.Description      = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(pActionNode, "Description");
			ac.DataTypeCode     = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetShort(pActionNode, "DataTypeCode");
			ac.DataFmtStd       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetShort(pActionNode, "DataFmtCodeStd");
			ac.DataFmtExt       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetShort(pActionNode, "DataFmtCodePriv");
			// A missing Hidden attribute reads as not hidden.
			ac.Hidden = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBool(pActionNode, "Hidden");
			ac.Removed = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBool(pActionNode, "Removed");
			ac.ActionGroup      = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(pActionNode, "ActionGroup"), DateTimeKind.Local);
			ac.ActionGUID       = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetGUID(pActionNode, "ActionGUID");

			// create new Noah action
			NhaxActionVO nhaxAction = new NhaxActionVO(ac);

			// isArchived and uniqueID belong to the wrapper, not the Action, so they are set after
			// it is built.
			nhaxAction.isArchived   = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBool(pActionNode, "IsArchived");
			nhaxAction.uniqueID     = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetInt(pActionNode, "UniqueId"); // uniqueID from exported data

			// The indexer yields the first child element with that name, or null when there is
			// none.
			XmlNode nodePublicData = pActionNode["PublicData"];
			nhaxAction.publicData = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBytes(nodePublicData);

			XmlNode nodePrivateData = pActionNode["PrivateData"];
			nhaxAction.privateData = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBytes(nodePrivateData);

			// Each non-empty UniqueIDRef child adds one ID to referenceList in document order,
			// duplicates included; Convert.ToInt32 throws on non-numeric text, which ends the
			// whole import.
			foreach (XmlNode childNode in pActionNode.ChildNodes)
			{
				if (childNode.Name == "UniqueIDRef")
				{
					string innerText = childNode.InnerText;
					if (string.IsNullOrEmpty(innerText) == false)
					{
						nhaxAction.referenceList.Add(Convert.ToInt32(innerText));
					}
				}
			}

			// The fast view is optional; without a FastView element fastView is not set here.
			XmlNode nodeFastView = pActionNode["FastView"];
			if (nodeFastView != null)
			{
				XmlNode nodeData = nodeFastView["Data"];

				FastView fv = new FastView();

				fv.Data             = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetBytes(nodeData);
				fv.CreateDate       = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(nodeFastView, "CreateDate"), DateTimeKind.Local);
				fv.LastModifiedDate = DateTime.SpecifyKind(SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetDateTime(nodeFastView, "LastModifiedDate"), DateTimeKind.Local);

				int formatInt = 0;
				// Format may be stored as a number, such as "1", cast straight to the enum, or as
				// an enum name; names other than Jpg, Pdf and Rtf leave fv.Format at its initial
				// value.
				if (int.TryParse(nodeFastView.Attributes["Format"].Value, out formatInt))
				{
					fv.Format       = (FastView.DataFormat)SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetInt(nodeFastView, "Format");
				}
				else
				{
					string formatString = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetString(nodeFastView, "Format");
					if (formatString == FastView.DataFormat.Jpg.ToString())  { fv.Format = FastView.DataFormat.Jpg; }
					else if (formatString == FastView.DataFormat.Pdf.ToString())  { fv.Format = FastView.DataFormat.Pdf; }
					else if (formatString == FastView.DataFormat.Rtf.ToString())  { fv.Format = FastView.DataFormat.Rtf; }
				}

				fv.Version      = SelveRen.Noah.GPDP.Classes.Utils.NhaxUtils.GetInt(nodeFastView, "Version");

				nhaxAction.fastView = new NhaxFastViewVO(fv);
			}

			return nhaxAction;
		}
	}
}

// Stand-in for the SelveRen web service NoahBusinessSystemWS (/WebServices/NoahBusinessSystemWS.asmx).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using NoahStore;
using SelveRen.Noah.NoahWebServices;

namespace WebServiceStandIn
{
    /// <summary>
    /// The operations the Client, its .nhax import and its database provider (GPDP) call, each on
    /// the Noah store file (stubs/NoahStore, path NOAH_STORE): Noah's database is the business
    /// system's own, so what a call changes is what Noah shows next. The store is read for every
    /// call and saved after a change. Every operation first checks the user name and password (the
    /// Client's token) against the store's Noah users. Errors start with the codes CEDataServices
    /// looks for (NNUE:, NNPE:, NNSE:, NNAE:).
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    public class NoahBusinessSystemWS
    {
        /// <summary>
        /// The ids of the patient's actions that have a fast view.
        /// </summary>
        public int[] getFastViewActions(string userName, string password, int patientID)
        {
            Store store = open(userName, password);
            findPatient(store, patientID);
            return store.FastViews.FindAll(view => view.PatientId == patientID).ConvertAll(view => view.ActionId).ToArray();
        }

        /// <summary>
        /// The fast view of the patient's action, its data as stored (compressed), or null.
        /// </summary>
        public NoahFastViewVO getFastView(string userName, string password, int actionID, int patientID)
        {
            StoreFastView view = open(userName, password).FastViews.Find(candidate => candidate.PatientId == patientID && candidate.ActionId == actionID);
            if (view == null)
            {
                return null;
            }
            NoahFastViewVO result = new NoahFastViewVO();
            result.id = view.ActionId;
            result.actionID = view.ActionId;
            result.createDtm = view.CreateDate;
            result.modifyDtm = view.LastModifiedDate;
            result.format = view.Format;
            result.version = view.Version;
            result.data = view.Data;
            return result;
        }

        /// <summary>
        /// Saves the fast view of the patient's action, in place of one it had.
        /// </summary>
        public void putFastView(string userName, string password, int actionID, int patientID, DateTime createDtm, DateTime modifyDtm, int format, int version, byte[] viewData)
        {
            Store store = open(userName, password);
            findAction(findPatient(store, patientID), actionID);
            store.FastViews.RemoveAll(view => view.PatientId == patientID && view.ActionId == actionID);
            StoreFastView fastView = new StoreFastView();
            fastView.PatientId = patientID;
            fastView.ActionId = actionID;
            fastView.CreateDate = createDtm;
            fastView.LastModifiedDate = modifyDtm;
            fastView.Format = format;
            fastView.Version = version;
            fastView.Data = viewData;
            store.FastViews.Add(fastView);
            store.Save();
        }

        /// <summary>
        /// The patient with its sessions and their actions.
        /// </summary>
        public NoahPatientVO getPatientByID(string userName, string password, int patientID)
        {
            StorePatient patient = findPatient(open(userName, password), patientID);
            NoahPatientVO result = new NoahPatientVO();
            result.id = patient.Id;
            result.patientGUID = patient.PatientGUID;
            result.patientNo = patient.PatientNo;
            result.firstName = patient.FirstName;
            result.middleName = patient.MiddleName;
            result.lastName = patient.LastName;
            result.birthDate = patient.BirthDate;
            result.sessions = patient.Sessions.ConvertAll(session =>
            {
                NoahSessionVO sessionVO = new NoahSessionVO();
                sessionVO.id = session.Id;
                sessionVO.patientID = patient.Id;
                sessionVO.createDtm = session.CreateDate;
                sessionVO.actions = session.Actions.ConvertAll(action => toActionVO(patient, session, action)).ToArray();
                return sessionVO;
            }).ToArray();
            return result;
        }

        /// <summary>
        /// The patient's actions of the action group, data types and modules asked (each when
        /// given). With onlyLatest only the latest action of each data type is kept: of the latest
        /// action group, then the latest created.
        /// </summary>
        public NoahActionVO[] getActionsByFilter(string userName, string password, int patientID, [XmlElement(IsNullable = true)] DateTime? actionGroup, int[] dataTypes, int[] modules, bool onlyLatest)
        {
            StorePatient patient = findPatient(open(userName, password), patientID);
            List<NoahActionVO> result = new List<NoahActionVO>();
            foreach (StoreSession session in patient.Sessions)
            {
                result.AddRange(session.Actions.FindAll(action => (actionGroup == null || action.ActionGroup == actionGroup)
                    && (dataTypes == null || dataTypes.Contains(action.DataTypeCode)) && (modules == null || modules.Contains(action.ModuleId)))
                    .ConvertAll(action => toActionVO(patient, session, action)));
            }
            if (onlyLatest)
            {
                result = result.GroupBy(action => action.dataTypeCode).Select(type => type.OrderBy(action => action.actionGroupDtm).ThenBy(action => action.createDtm).Last()).ToList();
            }
            return result.ToArray();
        }

        /// <summary>
        /// Adds a session to the patient (id 0) or changes the date of one it has. Returns its id.
        /// </summary>
        public int putSession(string userName, string password, int id, int patientID, DateTime createDtm)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            StoreSession session = id == 0 ? new StoreSession() : findSession(patient, id);
            if (id == 0)
            {
                session.Id = store.NextId();
                patient.Sessions.Add(session);
            }
            session.CreateDate = createDtm;
            store.Save();
            return session.Id;
        }

        /// <summary>
        /// Removes the patient's session with its actions and their fast views.
        /// </summary>
        public void deleteSession(string userName, string password, int id, int patientID)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            StoreSession session = findSession(patient, id);
            patient.Sessions.Remove(session);
            session.Actions.ForEach(action => forget(store, patient, action.Id));
            store.Save();
        }

        /// <summary>
        /// Adds an action (id 0) to the patient's session or updates the patient's action of that
        /// id (moving it to that session). Compressed blobs are gzip'ed and kept unpacked; a
        /// removed action keeps no public data. Returns the action's id.
        /// </summary>
        public int putActionV2(string userName, string password, int patientID, int id, int sessionID, DateTime actionGroup, bool compressedPrivateBlob, bool compressedPublicBlob, DateTime createDtm, short dataFmtCodePriv, short dataFmtCodeStd, short dataTypeCode, string description, short devTypeCode, bool hidden, bool isArchived, DateTime modifyDtm, int moduleID, byte[] privateData, byte[] publicData, bool removed, int userID, string userInitials, string guid)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            StoreSession session = findSession(patient, sessionID);
            StoreAction action = id == 0 ? new StoreAction() : findAction(patient, id);
            if (id == 0)
            {
                action.Id = store.NextId();
            }
            patient.Sessions.ForEach(candidate => candidate.Actions.Remove(action));
            session.Actions.Add(action);
            action.ActionGUID = String.IsNullOrEmpty(guid) ? Guid.NewGuid() : new Guid(guid);
            action.ActionGroup = actionGroup;
            action.CreateDate = createDtm;
            action.LastModifiedDate = modifyDtm;
            action.DataFormatExt = dataFmtCodePriv;
            action.DataFormat = dataFmtCodeStd;
            action.DataTypeCode = dataTypeCode;
            action.Description = description;
            action.DeviceType = devTypeCode;
            action.Hidden = hidden;
            action.ModuleId = moduleID;
            action.PrivateData = compressedPrivateBlob ? unzip(privateData) : privateData;
            action.PublicData = removed ? null : compressedPublicBlob ? unzip(publicData) : publicData;
            action.Removed = removed;
            action.UserInitials = userInitials;
            store.Save();
            return action.Id;
        }

        /// <summary>
        /// Removes the patient's action, its fast view and the references to it.
        /// </summary>
        public void deleteAction(string userName, string password, int id, int patientID)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            StoreAction action = findAction(patient, id);
            patient.Sessions.ForEach(session => session.Actions.Remove(action));
            forget(store, patient, id);
            store.Save();
        }

        /// <summary>
        /// Sets the actions the patient's action references; each must be one of the patient's.
        /// </summary>
        public void putActionReferences(string userName, string password, int patientID, int actionID, int[] referenceIDs)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            StoreAction action = findAction(patient, actionID);
            Array.ForEach(referenceIDs ?? new int[0], referenceID => findAction(patient, referenceID));
            action.References = new List<int>(referenceIDs ?? new int[0]);
            store.Save();
        }

        public void deleteActionReferences(string userName, string password, int patientID, int actionID)
        {
            putActionReferences(userName, password, patientID, actionID, null);
        }

        /// <summary>
        /// Keeps the visit made from a visit action of the patient: its date, description and
        /// visit XML, in place of a visit of the same date and description (so a second sync
        /// makes no second visit).
        /// </summary>
        public void addActionVisit(string userName, string password, int patientID, DateTime createDate, string actionDescription, string xml)
        {
            Store store = open(userName, password);
            StorePatient patient = findPatient(store, patientID);
            patient.Visits.RemoveAll(visit => visit.CreateDate == createDate && visit.Description == actionDescription);
            StoreVisit added = new StoreVisit();
            added.CreateDate = createDate;
            added.Description = actionDescription;
            added.Xml = xml;
            patient.Visits.Add(added);
            store.Save();
        }

        /// <summary>
        /// The ids of the patients whose visits are synced: every active patient (the caller's
        /// current patient, patientID, among them).
        /// </summary>
        public int[] getUpdatePatients(string userName, string password, int patientID)
        {
            return open(userName, password).Patients.FindAll(patient => patient.ActivePatient).ConvertAll(patient => patient.Id).ToArray();
        }

        /// <summary>
        /// Keeps the patient's device serial numbers.
        /// </summary>
        public void putPatient(string userName, string password, int patientID, string deviceSerialNbrs)
        {
            Store store = open(userName, password);
            findPatient(store, patientID).DeviceSerialNbrs = deviceSerialNbrs;
            store.Save();
        }

        /// <summary>
        /// The Noah users, without their passwords.
        /// </summary>
        public NoahUserVO[] getUsers(string userName, string password)
        {
            return open(userName, password).Users.ConvertAll(user =>
            {
                NoahUserVO result = new NoahUserVO();
                result.id = user.Id;
                result.name = user.Name;
                result.userName = user.Name;
                result.initials = user.Initials;
                result.userActive = true;
                return result;
            }).ToArray();
        }

        /// <summary>
        /// The store, once the user name and password are those of one of its users.
        /// </summary>
        private static Store open(string pUserName, string pPassword)
        {
            Store store = Store.Load();
            StoreUser user = store.Users.Find(candidate => !String.IsNullOrEmpty(pUserName) && String.Equals(candidate.Name, pUserName, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != pPassword)
            {
                throw new Exception("NNUE: Invalid user name or password");
            }
            return store;
        }

        private static StorePatient findPatient(Store pStore, int pPatientID)
        {
            StorePatient patient = pStore.FindPatient(pPatientID);
            if (patient == null)
            {
                throw new Exception("NNPE: Unknown patient: " + pPatientID);
            }
            return patient;
        }

        private static StoreSession findSession(StorePatient pPatient, int pSessionID)
        {
            StoreSession session = pPatient.Sessions.Find(candidate => candidate.Id == pSessionID);
            if (session == null)
            {
                throw new Exception("NNSE: Unknown session: " + pSessionID);
            }
            return session;
        }

        private static StoreAction findAction(StorePatient pPatient, int pActionID)
        {
            foreach (StoreSession session in pPatient.Sessions)
            {
                StoreAction action = session.Actions.Find(candidate => candidate.Id == pActionID);
                if (action != null)
                {
                    return action;
                }
            }
            throw new Exception("NNAE: Unknown action: " + pActionID);
        }

        /// <summary>
        /// Drops what points at a removed action: its fast view and other actions' references.
        /// </summary>
        private static void forget(Store pStore, StorePatient pPatient, int pActionID)
        {
            pStore.FastViews.RemoveAll(view => view.PatientId == pPatient.Id && view.ActionId == pActionID);
            pPatient.Sessions.ForEach(session => session.Actions.ForEach(action => action.References.Remove(pActionID)));
        }

        private static NoahActionVO toActionVO(StorePatient pPatient, StoreSession pSession, StoreAction pAction)
        {
            NoahActionVO result = new NoahActionVO();
            result.id = pAction.Id;
            result.patientID = pPatient.Id;
            result.sessionID = pSession.Id;
            result.actionGUID = pAction.ActionGUID;
            result.actionGroupDtm = pAction.ActionGroup;
            result.createDtm = pAction.CreateDate;
            result.modifyDtm = pAction.LastModifiedDate;
            result.userInitials = pAction.UserInitials;
            result.moduleID = pAction.ModuleId;
            result.devTypeCode = pAction.DeviceType;
            result.dataTypeCode = (short) pAction.DataTypeCode;
            result.dataFmtCodeStd = (short) pAction.DataFormat;
            result.dataFmtCodePriv = (short) pAction.DataFormatExt;
            result.description = pAction.Description;
            result.publicData = pAction.PublicData;
            result.privateData = pAction.PrivateData;
            result.hidden = pAction.Hidden;
            result.removed = pAction.Removed;
            result.references = pAction.References.ToArray();
            return result;
        }

        private static byte[] unzip(byte[] pData)
        {
            if (pData == null)
            {
                return null;
            }
            using (GZipStream zip = new GZipStream(new MemoryStream(pData), CompressionMode.Decompress))
            using (MemoryStream result = new MemoryStream())
            {
                zip.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}

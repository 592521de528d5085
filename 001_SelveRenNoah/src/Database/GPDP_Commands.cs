using System;
using System.Linq;
using Noah.Interfaces;
using SelveRen.Noah.Classes.Services;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.NoahWebServices;

namespace SelveRen.Noah.Database
{
    /// <summary>
    /// The database provider Noah is set up with: Noah hands it the business system's login string
    /// (DataAccessNoLogin) and the Noah4SystemCommands the business system sends through
    /// HandleNoahDataWrapper, and asks it for a patient's sessions and actions. Each goes to the
    /// cloud through CEDataServices, with the context from the login string's token.
    /// </summary>
    public partial class GPDP : INoahDataProvider
    {
        private CEContextVO context;

        /// <summary>
        /// The display option of the login string: "L" (Latest Results) gives only the latest
        /// action of each data type.
        /// </summary>
        private string displayOption;

        /// <summary>
        /// The login string is the context token, then "^" and the display option.
        /// </summary>
        public void DataAccessNoLogin(string loginString)
        {
            string[] login = loginString.Split('^');
            context = CEDataServices.decryptContextToken(login[0]);
            if (context == null)
            {
                throw new ArgumentException("The login string holds no valid context token");
            }
            displayOption = login.Length > 1 ? login[1] : null;
        }

        /// <summary>
        /// Noah's current patient: the one the commands work on.
        /// </summary>
        public void SetCurrentPatientID(int patientID)
        {
            if (context != null)
            {
                context.patientID = patientID;
            }
        }

        public void HandleNoahData(ref object data)
        {
            Noah4SystemCommand cmd = (Noah4SystemCommand)data;
            loggedIn();
            switch (cmd.Command)
            {
                case Noah4SystemCommandEnum.GET_SYNC_PATIENT_IDS:
                    data = CEDataServices.getUpdatePatients(context);
                    break;
                case Noah4SystemCommandEnum.INSERT_VISIT:
                    // Session date (current culture), action description and the visit XML,
                    // separated by "`".
                    string[] visit = ((string)cmd.Data).Split(new char[] { '`' }, 3);
                    CEDataServices.addActionVisit(context, context.patientID, DateTime.Parse(visit[0]), visit[1], visit[2]);
                    break;
                case Noah4SystemCommandEnum.UPDATE_DEVICE_INFO:
                    // The serial numbers of the patient's hearing instruments come separated by "`";
                    // the cloud takes them comma separated.
                    CEDataServices.putPatient(context, context.patientID, ((string)cmd.Data).Replace('`', ','));
                    break;
                case Noah4SystemCommandEnum.DELETE_SESSION:
                    CEDataServices.deleteSession(context, (int)cmd.Data, context.patientID);
                    break;
                case Noah4SystemCommandEnum.DELETE_ACTION:
                    CEDataServices.deleteAction(context, (int)cmd.Data, context.patientID);
                    break;
                case Noah4SystemCommandEnum.Noah4WebGetAdminInformation:
                    data = CEDataServices.getUsers(context).Select(u => new Noah4User
                    {
                        ID = u.id, Initials = u.initials, Password = u.password, CreateDate = u.createDtm, Name = u.name,
                        Rights = u.rights, UserName = u.userName, LastChangedPswd = u.passwordLastChangedDtm, UserActive = u.userActive
                    }).ToArray();
                    break;
                default:
                    throw new NotSupportedException("Noah4SystemCommand " + cmd.Command + " is not handled");
            }
        }

        /// <summary>
        /// The patient's sessions, read afresh from the cloud: modules may have added some since
        /// the patient was cached.
        /// </summary>
        public NoahDataObjects.Session[] GetSessions(int patientID)
        {
            CEDataServices.clearPatientCache(patientID);
            return (CEDataServices.getSessions(loggedIn(), patientID) ?? new NoahSessionVO[0])
                .Select(s => new NoahDataObjects.Session { ID = s.id, PatientID = s.patientID, CreateDate = s.createDtm }).ToArray();
        }

        /// <summary>
        /// The patient's actions from the cloud; with the display option "L" only the latest of each.
        /// </summary>
        public NoahDataObjects.Action[] GetActions(int patientID)
        {
            return (CEDataServices.getActionsByFilter(loggedIn(), patientID, null, null, null, displayOption == "L") ?? new NoahActionVO[0])
                .Select(a => new NoahDataObjects.Action
                {
                    ID = a.id, SessionID = a.sessionID, ActionGUID = a.actionGUID, CreateDate = a.createDtm, LastModifiedDate = a.modifyDtm,
                    ActionGroup = a.actionGroupDtm, UserInitials = a.userInitials, ModuleID = a.moduleID, DeviceType = a.devTypeCode,
                    Description = a.description, DataTypeCode = a.dataTypeCode, DataFmtStd = a.dataFmtCodeStd, DataFmtExt = a.dataFmtCodePriv,
                    Hidden = a.hidden, Removed = a.removed, PublicData = a.publicData, PrivateData = a.privateData, References = a.references
                }).ToArray();
        }

        private CEContextVO loggedIn()
        {
            if (context == null)
            {
                throw new InvalidOperationException("No login: DataAccessNoLogin was not called");
            }
            return context;
        }
    }
}

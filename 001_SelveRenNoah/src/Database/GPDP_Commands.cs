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
    /// HandleNoahDataWrapper. Each command goes to the cloud through CEDataServices, with the
    /// context from the login string's token.
    /// </summary>
    public partial class GPDP : INoahDataProvider
    {
        private CEContextVO context;

        /// <summary>
        /// The login string is the context token, then "^" and the display option.
        /// </summary>
        public void DataAccessNoLogin(string loginString)
        {
            context = CEDataServices.decryptContextToken(loginString.Split('^')[0]);
            if (context == null)
            {
                throw new ArgumentException("The login string holds no valid context token");
            }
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
            if (context == null)
            {
                throw new InvalidOperationException("No login: DataAccessNoLogin was not called");
            }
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
    }
}

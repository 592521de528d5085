/*
 * Defines the command set and data shapes for a user, role, patient and login-settings database
 * layer. A Noah4SystemCommand pairs one Noah4SystemCommandEnum value with an untyped Data payload
 * and a SkipSendEvent flag. The other classes here are serializable field bags with no behavior.
 * GPDP is partial, and its Util part converts Noah4LoginSystemInf to and from LoginSystemInf.
 */
namespace SelveRen.Noah.Database
{
    public partial class GPDP
    {
        public GPDP()
        {
        }
        public enum Noah4SystemCommandEnum
        {
            ValidateUser,
            IsLoginSystemEnabled,
            GetUsers,
            GetUser,
            DeleteUser,
            PutUser,
            GetRoles,
            GetDefaultRoles,
            GetRole,
            GetRoleFromUserID,
            PutRole,
            GetPatients,
            GetPatientsCount,
            GetPatient,
            PutPatient,
            DeletePatient,
            GetPatientComment,
            PutPatientComment,
            GetDatabaseProperties,
            SetLoginSystemInf,
            GetLoginSystemInf,
            SendEventPatientUpdated,
            DeleteSession,
            DeleteAction,
            InitContext,
            PutSessions,
            GET_SYNC_PATIENT_IDS,
            INSERT_VISIT,
            UPDATE_DEVICE_INFO,
            Noah4WebGetAdminInformation,
            /// <summary>
            /// These aliases share the underlying values of DeleteSession and DeleteAction, so the
            /// paired names compare equal. Converting such a value to text may yield either name.
            /// </summary>
            DELETE_SESSION = DeleteSession,
            DELETE_ACTION = DeleteAction
        }
        [System.Serializable]
        public class Noah4SystemCommand
        {
            public Noah4SystemCommandEnum Command { get; set; }
            public bool SkipSendEvent;
            /// <summary>
            /// Untyped payload. The receiver must cast it to whatever type it expects for Command.
            /// </summary>
            public object Data;
        }
    }

    [System.Serializable]
    public class Noah4User
    {
        public int ID;
        public string Initials;
        public string Password;
        public System.DateTime CreateDate;
        public string Name;
        public int Rights;
        public string UserName;
        public System.DateTime LastChangedPswd;
        public bool UserActive;
    }
    [System.Serializable]
    public class Noah4ValidateUser
    {
        public string UserName { get; set; }
        /// <summary>
        /// Carries an int hash code, not the password text.
        /// </summary>
        public int PasswordHashCode { get; set; }
        public bool ValidatePassword { get; set; }
    }
    [System.Serializable]
    public class Noah4LoginSystemInf
    {
        public bool LoginSystemEnabled;

        /// <summary>
        /// The literal 8 repeats GPDP.Util.DefaultUserID without referencing it, so changing one
        /// does not change the other.
        /// </summary>
        public int DefaultUserID = 8;

        public int LockAccountAfterBadAtempts;

        public bool PasswordNeverExpires;

        public int PasswordExpiresAfter;

        public bool ForcePasswordChange;

        public bool PasswordReminder;
    }
}

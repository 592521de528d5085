/*
 * Holds login-system settings in a mutable class that can be built two ways. One constructor
 * copies all seven fields from a Noah4LoginSystemInf, including its DefaultUserID. The other takes
 * explicit values and reads DefaultUserID from GPDP.Util.DefaultUserID, which is 8 unless changed
 * at run time.
 */
namespace SelveRen.Noah.Database
{
    public class LoginSystemInf
    {
        public LoginSystemInf(Noah4LoginSystemInf n4lsi)
        {
            LoginSystemEnabled = n4lsi.LoginSystemEnabled;
            DefaultUserID = n4lsi.DefaultUserID;
            PasswordNeverExpires = n4lsi.PasswordNeverExpires;
            LockAccountAfterBadAtempts = n4lsi.LockAccountAfterBadAtempts;
            PasswordExpiresAfter = n4lsi.PasswordExpiresAfter;
            ForcePasswordChange = n4lsi.ForcePasswordChange;
            PasswordReminder = n4lsi.PasswordReminder;
        }
        public LoginSystemInf(bool LoginSystemEnabled, int LockAccountAfterBadAtempts, bool PasswordNeverExpires, int PasswordExpiresAfter, bool ForcePasswordChange, bool PasswordReminder)
        {
            this.LoginSystemEnabled = LoginSystemEnabled;
            // There is no DefaultUserID parameter, so the static is read once at construction.
            // Later changes to GPDP.Util.DefaultUserID do not affect instances already built.
            this.DefaultUserID = GPDP.Util.DefaultUserID;
            this.LockAccountAfterBadAtempts = LockAccountAfterBadAtempts;
            this.PasswordNeverExpires = PasswordNeverExpires;
            this.PasswordExpiresAfter = PasswordExpiresAfter;
            this.ForcePasswordChange = ForcePasswordChange;
            this.PasswordReminder = PasswordReminder;
        }

        public bool LoginSystemEnabled;
        public int DefaultUserID;
        public int LockAccountAfterBadAtempts;
        public bool PasswordNeverExpires;
        public int PasswordExpiresAfter;
        public bool ForcePasswordChange;
        public bool PasswordReminder;
    }
}

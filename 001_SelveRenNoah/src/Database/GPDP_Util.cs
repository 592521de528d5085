/*
 * Holds static login-system defaults and converts between the two login-settings types. The static
 * constructor builds three default roles before any Util member is first used. Administrator gets
 * every right, and Level1 and Level2 get narrower flag sets. The two converters copy the same
 * seven fields in opposite directions, so a round trip keeps every value.
 */
namespace SelveRen.Noah.Database
{
    public partial class GPDP
    {
        /// <summary>
        /// Generic static functionalities
        /// </summary>
        public static class Util
        {
            private static Noah4UserRole ReturnUserRole(RoleID ID, string RoleName, UserRights Rights)
            {
                return new Noah4UserRole
                {
                    RoleID = ID,
                    Name = RoleName,
                    Rights = Rights
                };
            }

            /// <summary>
            /// Public and mutable, so callers can replace entries. Each entry's index equals its
            /// RoleID value: Administrator at 0, Level1 at 1, Level2 at 2. Every role name is an
            /// empty string.
            /// </summary>
            public static Noah4UserRole[] DefaultUserRoles;
            public static int DefaultUserID = 8; // The user ID that we default to if nothing is specified.

            static Util()
            {
                DefaultUserRoles = new Noah4UserRole[3];
                // UserRights.All is 4095, meaning all twelve defined flags are set.
                DefaultUserRoles[0] = ReturnUserRole(RoleID.Administrator, "", UserRights.All);
                // Level1 is 1+2+4+8+16+32+64+128 = 255. That is the eight lower flags, with none
                // of 256, 512, 1024 or 2048.
                UserRights lRights = UserRights.SetUserCnfOptions | UserRights.SetUserPassword | 
                                        UserRights.ImpExpNativeNoahFormat | UserRights.ImpExpOtherFormat | 
                                        UserRights.DeleteData | 
                                        UserRights.PrintClientDemographicData | UserRights.ViewNoahRelatedActions | 
                                        UserRights.PrintNoahRelatedActions;
                DefaultUserRoles[1] = ReturnUserRole(RoleID.Level1, "", lRights);
                // Level2 is Level1 without DeleteData: 255 - 16 = 239.
                lRights = UserRights.SetUserCnfOptions | UserRights.SetUserPassword | UserRights.ImpExpNativeNoahFormat | 
                            UserRights.ImpExpOtherFormat | UserRights.PrintClientDemographicData | 
                            UserRights.ViewNoahRelatedActions | UserRights.PrintNoahRelatedActions;
                DefaultUserRoles[2] = ReturnUserRole(RoleID.Level2, "", lRights);
            }

            /// <summary>
            /// Converts a Noah4LoginSystemInf class to a LoginSystemInf
            /// </summary>
            /// <param name="n4lsi">Noah4LoginSystemInf to convert</param>
            /// <returns>Returns the converted LoginSystemInf.</returns>
            public static LoginSystemInf FromNoah4LoginSystemInf(Noah4LoginSystemInf n4lsi)
            {
                // The copy constructor keeps n4lsi.DefaultUserID.
                return new LoginSystemInf(n4lsi);
            }

            /// <summary>
            /// Converts a LoginSystemInf class to a Noah4LoginSystemInf
            /// </summary>
            /// <param name="lsi">LoginSystemInf to convert</param>
            /// <returns>Returns the converted Noah4LoginSystemInf.</returns>
            public static Noah4LoginSystemInf ToNoah4LoginSystemInf(LoginSystemInf lsi)
            {
                // A null lsi throws NullReferenceException on the first field read.
                return new Noah4LoginSystemInf
                {
                    LoginSystemEnabled = lsi.LoginSystemEnabled,
                    DefaultUserID = lsi.DefaultUserID,
                    LockAccountAfterBadAtempts = lsi.LockAccountAfterBadAtempts,
                    PasswordNeverExpires = lsi.PasswordNeverExpires,
                    PasswordExpiresAfter = lsi.PasswordExpiresAfter,
                    ForcePasswordChange = lsi.ForcePasswordChange,
                    PasswordReminder = lsi.PasswordReminder
                };
            }
        }

    }
}

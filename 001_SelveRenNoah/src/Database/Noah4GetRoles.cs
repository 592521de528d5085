/*
 * Defines role identifiers and a bit-flag set of rights, combined in Noah4UserRole. Each
 * UserRights member is a distinct power of two, so rights combine with | and are tested with &.
 * All (4095) equals every defined flag from 1 to 2048 together.
 */
namespace SelveRen.Noah.Database
{
    public enum RoleID
    {
        /// <summary>
        /// -1 lies outside the indices 0–2 used by GPDP.Util.DefaultUserRoles.
        /// </summary>
        None = -1,
        Administrator = 0,
        Level1 = 1,
        Level2 = 2,
    }
    
    [System.Flags]
    public enum UserRights
    {
        None = 0,
        SetUserCnfOptions = 1,
        SetUserPassword = 2,
        ImpExpNativeNoahFormat = 4,
        ImpExpOtherFormat = 8,
        DeleteData = 16,
        PrintClientDemographicData = 32,
        ViewNoahRelatedActions = 64,
        PrintNoahRelatedActions = 128,
        InstUInstModules = 256,
        DBAdm = 512,
        SetupClientDemographicData = 1024,
        ViewActivityLogFile = 2048,
        All = 4095
    }

    [System.Serializable]
    public class Noah4UserRole
    {
        public RoleID RoleID;
        public string Name;
        public UserRights Rights;
    }


}

using System;

namespace Module.Classes.ValueHolders
{
    /// <summary>
    /// The module's settings for the current Noah user, kept as the user's setup data in Noah
    /// (see UserSetupHelper).
    /// </summary>
    public class UserSetupVO
    {
        public String siteURL;
        public String userID;
        public String password;
        public String clinicID;
        public String ixdaviaParentCo;
        public HearFormUserSetupVO hearFormUserSetup;
        public IxmeTiaUserSetupVO ixmeTiaUserSetup;

        public UserSetupVO()
        {
            hearFormUserSetup = new HearFormUserSetupVO();
            ixmeTiaUserSetup = new IxmeTiaUserSetupVO();
        }
    }

    /// <summary>
    /// Connection to the HearForm FileMaker database.
    /// </summary>
    public class HearFormUserSetupVO
    {
        public Boolean enabled;
        public String hearFormVersion;
        public String fileMakerVersion;
        public String serverAddress;
        public String serverPort;
        public String datasource;
        public String databaseID;
        public String databasePwd;
    }

    /// <summary>
    /// Connection to the IxmeTia OMS web service and the clinician and clinic last chosen.
    /// </summary>
    public class IxmeTiaUserSetupVO
    {
        public String webServiceURL;
        public String clinician;
        public String clinic;
    }
}

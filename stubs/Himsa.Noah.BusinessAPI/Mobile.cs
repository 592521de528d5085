// Stand-in for Noah 4's mobile set-up (provision, app permissions, remote host names): Noah keeps
// these on its own server; the stand-in keeps them in memory for the life of the process.
using System.Collections.Generic;
using System.Linq;
using Himsa.Noah.Common;

namespace Himsa.Noah.BusinessAPI
{
    public enum GeoLocation { Unknown, IP, Europe, Europe_1, UK_1, Russia_1, MiddleEast_1, Oceania_1, US_1, US_2 }

    public enum AppAccessLevel { NoAccess, ZomeAccess, FullAccess }

    public class MobileCnf
    {
        public bool IsProvisioned, InternetEnabled, LANEnabled, UseProxy, LegacySupport, ServiceAppsEnabled;
        public string HostName, EMail, ProxyHost, NoahMobileLocalHostAddr, LocalWEBAPIAuthorizationAddr, LocalWEBAPIResourceAddr;
        public AppAccessLevel DefaultAccessLevel;
        public GeoLocation GeoLocation;
        public int ProxyPort;

        public MobileCnf(bool isProvisioned, bool internetEnabled, bool lanEnabled, string hostName, AppAccessLevel defaultAccessLevel,
            GeoLocation geoLocation, string eMail, string proxyHost, int proxyPort, bool useProxy, bool legacySupport,
            string localHostAddr, string authorizationAddr, string resourceAddr, bool serviceAppsEnabled)
        {
            IsProvisioned = isProvisioned; InternetEnabled = internetEnabled; LANEnabled = lanEnabled; HostName = hostName;
            DefaultAccessLevel = defaultAccessLevel; GeoLocation = geoLocation; EMail = eMail; ProxyHost = proxyHost;
            ProxyPort = proxyPort; UseProxy = useProxy; LegacySupport = legacySupport; NoahMobileLocalHostAddr = localHostAddr;
            LocalWEBAPIAuthorizationAddr = authorizationAddr; LocalWEBAPIResourceAddr = resourceAddr; ServiceAppsEnabled = serviceAppsEnabled;
        }
    }

    public class DataProcessingAgreement
    {
        public int DocumentVersionNumber, CountryLCID, LanguageLCID;
        public string Document, Email, Name, Title, Company;
    }

    public class Provision
    {
        internal static MobileCnf Submitted = new MobileCnf(false, false, false, "", AppAccessLevel.ZomeAccess, GeoLocation.Unknown,
            "", "", 0, false, false, "", "", "", false);
        internal static readonly Dictionary<int, DataProcessingAgreement> Agreements = new Dictionary<int, DataProcessingAgreement>();

        public MobileCnf MobileCnf = Submitted;

        public void Submit() { Submitted = MobileCnf; }

        public DataProcessingAgreement GetAgreement(int countryLCID)
        {
            DataProcessingAgreement a;
            return Agreements.TryGetValue(countryLCID, out a) ? a : new DataProcessingAgreement { CountryLCID = countryLCID, Document = "" };
        }

        public void PutAgreement(DataProcessingAgreement agreement) { Agreements[agreement.CountryLCID] = agreement; }
    }

    public class AppPermission
    {
        public int ID;
        public string Name;
        public bool Default;
    }

    public class MobileApp
    {
        public int ModuleID;
        public string Name;
    }

    public class MobileApps : List<MobileApp> { }

    public class Manufacturers : List<Manufacturer> { }

    public class ActionCategory
    {
        public int Code;
        public string Name;
    }

    public partial class BusinessAPI
    {
        private static readonly Dictionary<int, int[]> mobileAppPermissions = new Dictionary<int, int[]>();
        private static readonly List<string> remoteHostNames = new List<string>();
        private static string staticCallContext;

        public Provision ProvisionCreate() { return new Provision(); }

        /// <summary>The data types Noah knows, by code.</summary>
        public List<ActionCategory> ActionCategories
        {
            get { return System.Enum.GetValues(typeof(DATATYPEENUM)).Cast<DATATYPEENUM>().Select(d => new ActionCategory { Code = (int)d, Name = d.ToString() }).ToList(); }
        }

        /// <summary>The stand-in's store holds no manufacturers.</summary>
        public Manufacturers Manufactures { get { return new Manufacturers(); } }

        /// <summary>The stand-in's store holds no mobile apps or app permissions.</summary>
        public MobileApps MobileApps { get { return new MobileApps(); } }

        public AppPermission[] GetAppPermissions() { return new AppPermission[0]; }

        public int[] ConvertAppPermissionsToPermissionIDs(AppPermission[] permissions)
        {
            return permissions == null ? null : permissions.Select(p => p.ID).ToArray();
        }

        public int[] GetMobileAppPermissions(int moduleID)
        {
            int[] ids;
            return mobileAppPermissions.TryGetValue(moduleID, out ids) ? ids : new int[0];
        }

        public void PutMobileAppPermissions(int moduleID, int[] permissionIDs) { mobileAppPermissions[moduleID] = permissionIDs; }

        public void PutStaticCallContext(string context) { staticCallContext = context; }

        public bool IsHostNameAvailable(string hostName) { return !remoteHostNames.Contains(hostName); }

        public void AddNameToRemoteHost(string hostName) { remoteHostNames.Add(hostName); }

        public void DeleteNameForRemoteHost(string hostName) { remoteHostNames.Remove(hostName); }

        public IEnumerable<string> GetNamesForRemoteHost() { return remoteHostNames.ToArray(); }

        public IEnumerable<string> ClaimRemoteHostNames(string ownershipKey) { return remoteHostNames.ToArray(); }

        public void ChangeEmail(string email) { Provision.Submitted.EMail = email; }
    }
}

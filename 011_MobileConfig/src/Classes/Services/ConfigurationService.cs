/*
 * Adapts a business API object into a configuration service with plain settable properties. The
 * constructor creates a provision, copies its stored mobile configuration into the properties
 * through RefreshData, caches the permission ID lists and builds the app list; later calls write
 * those properties back. RefreshData runs again at the end of every ProvisionRemoteHostIfNeeded
 * call, so property edits that were not submitted are lost. Access levels are translated both
 * ways: between AccessLevel and the API's AppAccessLevel, and between an app's stored permission
 * IDs and the cached ID lists. When the stored location asks for an IP-based choice, two
 * background lookups race against a ten-second timeout, and the continent found picks the data
 * center, with the current culture as the timeout fallback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Himsa.Noah.BusinessAPI;
using Himsa.Noah.ExternalComponents.Interfaces;
using Himsa.Noah.ExternalComponents.Model;
using MobileConfig.Classes.Utils;
using GeoLocation = Himsa.Noah.BusinessAPI.GeoLocation;

namespace MobileConfig.Classes.Services
{
    public class ConfigurationService : INoahMobileConfigurationService
    {
        private string alias = "";
        /// <summary>
        /// IDs of every permission the API reports, handed out by GetAppPermissions for
        /// AccessLevel.NoAccess.
        /// </summary>
        private readonly int[] appPermissionIDs;
        private readonly AppPermission[] appPermissions;
        private readonly ObservableCollection<NoahMobileApp> apps;
        private readonly Himsa.Noah.BusinessAPI.BusinessAPI businessApi;
        /// <summary>
        /// IDs of only the permissions flagged Default, handed out by GetAppPermissions for
        /// AccessLevel.DefaultAccess.
        /// </summary>
        private readonly int[] defaultAppPermissionsIDs;
        /// <summary>
        /// Starts true, but RefreshData in the constructor overwrites it from the stored
        /// configuration.
        /// </summary>
        private bool isProvisioned = true;
        private readonly Manufacturers manufactures;
        /// <summary>
        /// Created once in the constructor; every read of the stored configuration and every Submit
        /// goes through this one instance.
        /// </summary>
        private Provision provision;
        /// <summary>
        /// Set by GetAgreement and reused by AcceptAgreement, so GetAgreement must run first or
        /// AcceptAgreement dereferences null.
        /// </summary>
        private DataProcessingAgreement theAgreement;

        /// <summary>
        /// With a null businessApi the constructor returns at once, leaving every readonly field
        /// null and the properties at their initial values.
        /// </summary>
        public ConfigurationService(Himsa.Noah.BusinessAPI.BusinessAPI businessApi)
        {
            if (businessApi == null)
                return;
            // RefreshData can trigger a geolocation wait of up to ten seconds, so a wait cursor is
            // shown. It is cleared in the finally, also when a step throws.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                this.businessApi = businessApi;
                // The provision must exist before RefreshData, which reads its MobileCnf.
                provision = businessApi.ProvisionCreate();
                // An unknown access level in the stored configuration makes RefreshData throw
                // ArgumentException; it escapes the constructor after the finally clears the
                // cursor.
                RefreshData();
                AliasChangedByUser = false;
                // manufactures and appPermissions must be loaded before GetApps below, because
                // GetApps returns an empty collection while appPermissions is null, and each
                // converted app looks up its manufacturer in manufactures.
                manufactures = this.businessApi.Manufactures;
                appPermissions = this.businessApi.GetAppPermissions();
                var defaultAppPermissions = GetDefaultAppPermissions(appPermissions);
                // The conversion runs twice: once for all permissions and once for the Default
                // subset. GetDefaultAppPermissions passes a null list through as null.
                appPermissionIDs = this.businessApi.ConvertAppPermissionsToPermissionIDs(appPermissions);
                defaultAppPermissionsIDs = this.businessApi.ConvertAppPermissionsToPermissionIDs(defaultAppPermissions);
                apps = GetApps();
                this.businessApi = businessApi;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Copies each field of the stored MobileCnf into its matching property, overwriting
        /// whatever a caller set. Two steps can stop it partway: ToAccessLevel throws on an unknown
        /// level, and a GeoLocation.IP setting blocks in the geolocation lookup for up to ten
        /// seconds.
        /// </summary>
        private void RefreshData()
        {
            IsProvisioned = provision.MobileCnf.IsProvisioned;
            IsNoahMobileCloudEnabled = provision.MobileCnf.InternetEnabled;
            IsNoahMobileLanEnabled = provision.MobileCnf.LANEnabled;
            Alias = provision.MobileCnf.HostName;
            DefaultAccessLevel = ToAccessLevel(provision.MobileCnf.DefaultAccessLevel);
            DataCenter = ToNoahMobileCloudDataCenter(provision.MobileCnf.GeoLocation);
            ProxyHost = provision.MobileCnf.ProxyHost;
            // Convert.ToUInt16 throws if the stored port lies outside 0 to 65535; the result is
            // widened back into the int property.
            ProxyPort = Convert.ToUInt16(provision.MobileCnf.ProxyPort);
            UseProxy = provision.MobileCnf.UseProxy;
            SupportEmail = provision.MobileCnf.EMail;
            NoahMobileLocalHostAddr = provision.MobileCnf.NoahMobileLocalHostAddr;
            LocalWEBAPIAuthorizationAddr = provision.MobileCnf.LocalWEBAPIAuthorizationAddr;
            LocalWEBAPIResourceAddr = provision.MobileCnf.LocalWEBAPIResourceAddr;
            ServiceAppsEnabled = provision.MobileCnf.ServiceAppsEnabled;
        }

        public bool IsProvisioned
        {
            get { return isProvisioned; }
            set { isProvisioned = value; }
        }

        public bool IsNoahRunningOnDemoLicense()
        {
            return businessApi.IsDemoLicense;
        }

        /// <summary>
        /// Returns defaultName when no category matches. SingleOrDefault throws if two categories
        /// share the code.
        /// </summary>
        public string DataTypeName(int dataTypeCode, string defaultName)
        {
            return businessApi.ActionCategories.SingleOrDefault(x => x.Code == dataTypeCode)?.Name ?? defaultName;
        }

        /// <summary>
        /// Queries businessApi.Manufactures on every call, unlike GetManufacturerName, which
        /// searches the list cached in the constructor. SingleOrDefault throws on a duplicated
        /// code, and defaultName covers no match.
        /// </summary>
        public string ManufacturerName(int manufacturerCode, string defaultName)
        {
            return
                businessApi.Manufactures.SingleOrDefault(x => x.Code == manufacturerCode)?.Name ?? defaultName;
        }

        public void DeleteNameForRemoteHost(string hostName)
        {
            businessApi.DeleteNameForRemoteHost(hostName);
        }

        public bool IsNoahMobileCloudEnabled { get; set; } = true;

        public bool IsNoahMobileLanEnabled { get; set; } = true;

        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        public bool AliasChangedByUser { get; set; }

        public NoahMobileCloudDataCenter DataCenter { get; set; }

        public string ProxyHost { get; set; }

        public string SupportEmail { get; set; }

        public bool SupportEmailChangedByUser { get; set; }

        public string NoahMobileLocalHostAddr { get; set; }

        public string LocalWEBAPIAuthorizationAddr { get; set; }

        public string LocalWEBAPIResourceAddr { get; set; }

        public bool ServiceAppsEnabled { get; set; }

        public AccessLevel DefaultAccessLevel { get; set; }

        public ObservableCollection<NoahMobileApp> Apps
        {
            get { return apps; }
        }

        public int ProxyPort { get; set; }
        public bool UseProxy { get; set; }

        public void SetServiceAppToken(string serviceAppToken)
        {
            businessApi.PutStaticCallContext(serviceAppToken);
        }

        public void SaveApp(NoahMobileApp app)
        {
        }

        /// <summary>
        /// Infers a level from how many permission IDs an app holds against the full permission
        /// list, the reverse of GetAppPermissions. No IDs gives FullAccess, as many as all
        /// permissions gives NoAccess, and any other count gives DefaultAccess. With five
        /// permissions, an app holding 0 IDs is FullAccess, 2 IDs is DefaultAccess and 5 IDs is
        /// NoAccess; only the counts are compared, not which IDs they are.
        /// </summary>
        private AccessLevel GetAppAccessLevel(int[] ids, AppPermission[] permissions)
        {
            if (ids.Length == 0)
            {
                return AccessLevel.FullAccess;
            }
            if (ids.Length != permissions.Length)
            {
                return AccessLevel.DefaultAccess;
            }
            return AccessLevel.NoAccess;
        }

        /// <summary>
        /// Asks the API for the app's current permission IDs on each call, so building the list
        /// costs one API call per app. Permissions is always an empty array, and the manufacturer
        /// comes from the upper bits of ModuleID.
        /// </summary>
        private NoahMobileApp ConvertToMobileApp(MobileApp map, AppPermission[] permissions)
        {
            int[] appPermissionIDsNow = businessApi.GetMobileAppPermissions(map.ModuleID);
            return new NoahMobileApp
            {
                AccessLevel = GetAppAccessLevel(appPermissionIDsNow, permissions),
                Id = map.ModuleID,
                Manufacturer = GetManufacturerName(map.ModuleID),
                Permissions = new NoahMobilePermission[0],
                Name = map.Name
            };
        }

        /// <summary>
        /// A null input yields null rather than an empty array.
        /// </summary>
        private AppPermission[] GetDefaultAppPermissions(IEnumerable<AppPermission> permissions)
        {
            return permissions?.Where(t => t.Default).ToArray();
        }

        /// <summary>
        /// Every call builds a new collection; the Apps property keeps returning the one built in
        /// the constructor.
        /// </summary>
        public ObservableCollection<NoahMobileApp> GetApps()
        {
            MobileApps mobileApps = businessApi.MobileApps;
            if ((mobileApps == null) || (appPermissions == null))
            {
                return new ObservableCollection<NoahMobileApp>();
            }
            return new ObservableCollection<NoahMobileApp>(
                mobileApps.Select(t => ConvertToMobileApp(t, appPermissions)));
        }

        /// <summary>
        /// ZomeAccess is the API's counterpart of DefaultAccess; GetDefaultAppAccessLevel performs
        /// the reverse mapping.
        /// </summary>
        private AccessLevel ToAccessLevel(AppAccessLevel appAccessLevel)
        {
            switch (appAccessLevel)
            {
                case AppAccessLevel.NoAccess:
                    return AccessLevel.NoAccess;
                case AppAccessLevel.ZomeAccess:
                    return AccessLevel.DefaultAccess;
                case AppAccessLevel.FullAccess:
                    return AccessLevel.FullAccess;
                default:
                    throw new ArgumentException(string.Format("Illegal appAccessLevel {0}", appAccessLevel));
            }
        }

        /// <summary>
        /// Starts both actions on background threads, which do not keep the process alive, and
        /// waits up to timeOut milliseconds for either one to signal GeoTaskEndEvent. The event is
        /// replaced on each call, and it is static, so it is shared with every other instance.
        /// </summary>
        private void ExecuteWithTimeout(int timeOut, System.Action a1, System.Action a2)
        {
            try
            {
                GeoTaskEndEvent = new AutoResetEvent(false);
                WaitHandle[] waitHandles = new[] {GeoTaskEndEvent};
                var t1 = new Thread(a1.Invoke) {IsBackground = true};
                var t2 = new Thread(a2.Invoke) {IsBackground = true};
                t1.Start();
                t2.Start();
                int index = WaitHandle.WaitAny(waitHandles, timeOut); // if index == 258 means timeout

                // On timeout the culture-based value is stored inside the same lock that the
                // lookups use, so a lookup that finishes later sees continent already set and
                // leaves it. With the event nulled, such a lookup also has nothing to Set.
                lock (LockObj)
                {
                    GeoTaskEndEvent = null;
                    if (index == WaitHandle.WaitTimeout) // 258 means timeout
                    {
                        // The fallback takes the continent from the current culture's region; for
                        // example, a culture named de-DE gives Europe.
                        var geoLocation = new Utils.GeoLocation();
                        continent = geoLocation.GetContinentFromCurrentCulture();
                    }
                }
            }
            catch(Exception)
            {
                // Any exception, including one from the culture lookup, falls back to Europe.
                continent = Continent.Europe;
            }
        }

        /// <summary>
        /// Runs on a worker thread. Inside the lock a lookup writes continent only while it is
        /// null, so the first successful lookup wins, and it sets the event only while
        /// ExecuteWithTimeout is still waiting.
        /// </summary>
        private void GetGeolocationIpinfo()
        {
            try
            {
                var geoLocation = new Utils.GeoLocation();
                // The network lookup runs outside the lock. A failed one sets and signals nothing,
                // so the other lookup or the timeout decides.
                if (!geoLocation.GetGeoLocationIpinfo(null))
                    return;
                lock (LockObj)
                {
                    if (continent == null)
                        continent = geoLocation.GetContinent();
                    if (GeoTaskEndEvent != null)
                        GeoTaskEndEvent.Set();
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Follows the same protocol as GetGeolocationIpinfo with the other service; which of the
        /// two sets continent depends only on which one finishes first.
        /// </summary>
        private void GetGeolocationFreegeoip()
        {
            try
            {
                var geoLocation = new Utils.GeoLocation();
                if (!geoLocation.GetGeoLocationFreegeoip(null))
                    return;
                lock (LockObj)
                {
                    if (continent == null)
                        continent = geoLocation.GetContinent();
                    if (GeoTaskEndEvent != null)
                        GeoTaskEndEvent.Set();
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Blocks the caller for up to 10000 ms. Only a NorthAmerica continent selects
        /// NorthAmerica_2; every other continent, such as Asia or SouthAmerica, selects Europe_1.
        /// </summary>
        private NoahMobileCloudDataCenter GetCloudDataCenterFromIP()
        {
            ExecuteWithTimeout(10000, GetGeolocationFreegeoip, GetGeolocationIpinfo);
            return continent == Continent.NorthAmerica ? NoahMobileCloudDataCenter.NorthAmerica_2 : NoahMobileCloudDataCenter.Europe_1;
        }

        /// <summary>
        /// Stored locations other than IP map to a fixed data center. UK_1, Russia_1, MiddleEast_1
        /// and Oceania_1 fold into Europe_1, while US_1, US_2 and any unlisted value fold into
        /// NorthAmerica_2.
        /// </summary>
        private NoahMobileCloudDataCenter ToNoahMobileCloudDataCenter(GeoLocation gl)
        {
            NoahMobileCloudDataCenter res;
            switch (gl)
            {
                case GeoLocation.IP:
                    res = GetCloudDataCenterFromIP();
                    break;
                 case GeoLocation.Europe_1:
                case GeoLocation.UK_1:
                case GeoLocation.Russia_1:
                case GeoLocation.MiddleEast_1:
                case GeoLocation.Oceania_1:
                    res = NoahMobileCloudDataCenter.Europe_1;
                    break;
                case GeoLocation.US_1:
                case GeoLocation.US_2:

                    res = NoahMobileCloudDataCenter.NorthAmerica_2;
                    break;
                default:
                    res = NoahMobileCloudDataCenter.NorthAmerica_2;
                    break;
            }
            return res;
        }


        /// <summary>
        /// Reverse of ToAccessLevel, used when the configuration is written back.
        /// </summary>
        public AppAccessLevel GetDefaultAppAccessLevel()
        {
            switch (DefaultAccessLevel)
            {
                case AccessLevel.NoAccess:
                    return AppAccessLevel.NoAccess;
                case AccessLevel.DefaultAccess:
                    return AppAccessLevel.ZomeAccess;
                case AccessLevel.FullAccess:
                    return AppAccessLevel.FullAccess;
                default:
                    throw new ArgumentException(string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel));
            }
        }

        /// <summary>
        /// Gives the permission IDs written for an app at the given level. FullAccess writes an
        /// empty list, which GetAppAccessLevel reads back as FullAccess, and NoAccess writes all
        /// IDs, read back as NoAccess. For NoAccess and DefaultAccess the cached field arrays
        /// themselves are returned.
        /// </summary>
        public int[] GetAppPermissions(AccessLevel accessLevel)
        {
            switch (accessLevel)
            {
                case AccessLevel.NoAccess:
                    return appPermissionIDs;
                case AccessLevel.DefaultAccess:
                    return defaultAppPermissionsIDs;
                case AccessLevel.FullAccess:
                    return new int[] { };
                default:
                    throw new ArgumentException(string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel));
            }
        }

        /// <summary>
        /// Takes the bits above the low 16 of moduleID as the manufacturer code; for example,
        /// 0x00050012 gives 5. Returns an empty string when the cached list has no such code, and
        /// FirstOrDefault picks the first entry when codes repeat.
        /// </summary>
        private string GetManufacturerName(int moduleID)
        {
            var manufacturerID = moduleID >> 16;
            var manufacturer = manufactures.FirstOrDefault(x => x.Code == manufacturerID);
            if (manufacturer != null)
                return manufacturer.Name;
            return "";
        }

        public bool IsHostNameAvailable(string hostName)
        {
            return businessApi.IsHostNameAvailable(hostName);
        }

        public void AddNameToRemoteHost(string hostName)
        {
            businessApi.AddNameToRemoteHost(hostName);
        }

        public IEnumerable<string> GetNamesForRemoteHost()
        {
            return businessApi.GetNamesForRemoteHost();
        }

        public IEnumerable<string> ClaimRemoteHostNames(string ownershipKey)
        {
            return businessApi.ClaimRemoteHostNames(ownershipKey);
        }

        public void ChangeEmail(string email)
        {
            businessApi.ChangeEmail(email);
        }
       

        /// <summary>
        /// Lossy reverse of ToNoahMobileCloudDataCenter: a stored UK_1 that loaded as Europe_1 is
        /// written back as Europe_1, and a stored US_2 as US_1.
        /// </summary>
        private static GeoLocation ToGeoLocation(NoahMobileCloudDataCenter cdc)
        {
            switch (cdc)
            {
                case NoahMobileCloudDataCenter.NorthAmerica_2:
                    return GeoLocation.US_1;
                case NoahMobileCloudDataCenter.Europe_1:
                    return GeoLocation.Europe_1;
                default:
                    return GeoLocation.US_1;
            }
        }

        /// <summary>
        /// Does work only while IsProvisioned is false; otherwise it returns true without
        /// submitting. In both cases the finally reruns RefreshData, which discards property edits
        /// that were not submitted.
        /// </summary>
        public bool ProvisionRemoteHostIfNeeded(string hostName, out bool didAddRemoteHostName)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            didAddRemoteHostName = false;
            try
            {
                // Local addresses and ServiceAppsEnabled are carried over from the stored
                // configuration, not taken from the properties of the same name.
                MobileCnf existingMobileCnf = provision.MobileCnf;
                if (!IsProvisioned)
                {
                    // The first submit stores the settings with IsProvisioned still false, taken
                    // from the property.
                    var mobileCnf = new MobileCnf(IsProvisioned, IsNoahMobileCloudEnabled, IsNoahMobileLanEnabled, hostName,
                                GetDefaultAppAccessLevel(), ToGeoLocation(DataCenter), SupportEmail, ProxyHost,
                                ProxyPort, UseProxy, false,
                                existingMobileCnf.NoahMobileLocalHostAddr, existingMobileCnf.LocalWEBAPIAuthorizationAddr,
                                existingMobileCnf.LocalWEBAPIResourceAddr, existingMobileCnf.ServiceAppsEnabled);

                    provision.MobileCnf = mobileCnf;
                    provision.Submit();
                    // Permissions are written for each app from its AccessLevel, after the first
                    // submit.
                    foreach(var app in Apps)
                    { 
                        businessApi.PutMobileAppPermissions(app.Id, GetAppPermissions(app.AccessLevel));
                    }
                    // With both cloud and LAN disabled, the settings and permissions stay saved,
                    // but no host name is added and the configuration stays unprovisioned; this
                    // still counts as success.
                    if (!(mobileCnf.InternetEnabled || mobileCnf.LANEnabled))
                        return true;
                    AddNameToRemoteHost(hostName);
                    didAddRemoteHostName = true;
                    IsProvisioned = true;
                    // A second submit stores the configuration as provisioned.
                    provision.MobileCnf.IsProvisioned = true;
                    provision.Submit();
                }
            }
            catch(Exception)
            {
                // A failure at any step returns false, but earlier steps stay done. If the second
                // Submit throws, the first submit, the permissions and the host name remain, and
                // didAddRemoteHostName is already true.
                return false;
            }
            finally
            {
                // Reloads the properties from the provision on every exit, including the early
                // return and the failure path.
                RefreshData();
                Mouse.OverrideCursor = null;
            }
            return true;
        }

        /// <summary>
        /// Keeps the fetched agreement for AcceptAgreement; the returned model carries only its
        /// document, version number and LCIDs.
        /// </summary>
        public DataProcessingAgreementModel GetAgreement(int CountryLCID)
        {
            theAgreement = provision.GetAgreement(CountryLCID);
            return new DataProcessingAgreementModel()
            {
                 DocumentVersionNumber = theAgreement.DocumentVersionNumber,
                 Document = theAgreement.Document,
                 CountryLCID = theAgreement.CountryLCID,
                 LanguageLCID = theAgreement.LanguageLCID,
            };
        }

        /// <summary>
        /// Copies only the signer fields and LanguageLCID onto the agreement fetched by the last
        /// GetAgreement call. The document and version sent with PutAgreement are the fetched ones,
        /// whatever the model holds.
        /// </summary>
        public void AcceptAgreement(DataProcessingAgreementModel agreement)
        {
            theAgreement.Email = agreement.Email;
            theAgreement.LanguageLCID = agreement.LanguageLCID;
            theAgreement.Name = agreement.Name;
            theAgreement.Title = agreement.Title;
            theAgreement.Company = agreement.Company;
            provision.PutAgreement(theAgreement);
        }

        /// <summary>
        /// Static, so the geolocation lookups of every instance serialize on this one lock.
        /// </summary>
        static readonly private object LockObj = new object();
        static private AutoResetEvent GeoTaskEndEvent;
        /// <summary>
        /// Null until first set, and nothing sets it back to null. The lookup threads write it only
        /// while it is null, so they cannot change it on later calls, but the timeout and exception
        /// paths in ExecuteWithTimeout overwrite it.
        /// </summary>
        private Continent? continent;
    }
}

/*
 * Loads the mobile access configuration from the business API once, at construction, and exposes
 * it as settable properties. It also builds a list of mobile apps, each with an access level
 * derived from how many permissions it holds. When the stored location asks for the software
 * setting, the constructor picks the cloud data center by racing two background lookups against a
 * ten-second wait, and falls back to the current culture. Both lookup threads and the waiter share
 * a static event and a continent field under one lock. ProvisionRemoteHostIfNeeded later writes
 * the edited properties back as a new configuration with per-app permissions, then registers the
 * host name.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Client.Classes.Utils;
using Himsa.Noah.BusinessAPI;
using Himsa.Noah.ExternalComponents.Interfaces;
using Himsa.Noah.ExternalComponents.Model;
using log4net;
using Mouse = System.Windows.Input.Mouse;
using Cursors = System.Windows.Input.Cursors;

#endregion

namespace Client.Classes.Services
{
    //Used by BusinessSystemExternalControlsLibrary 
    public class ConfigurationService : INoahMobileConfigurationService
    {
        /// <summary>
        /// Static, so every instance shares it. A lookup thread sets it to wake the waiter, and the
        /// waiter nulls it under LockObj once waiting ends, so a late thread has nothing to signal.
        /// </summary>
        private static AutoResetEvent GeoTaskEndEvent;

        /// <summary>
        /// Guards continent and GeoTaskEndEvent between the two lookup threads and the waiting
        /// thread.
        /// </summary>
        private static readonly object LockObj = new object();
        /// <summary>
        /// IDs of every permission the business API reports, handed out for FullAccess;
        /// defaultAppPermissionsIDs holds only those flagged Default and is handed out for Custom.
        /// </summary>
        private readonly int[] appPermissionIDs;
        private readonly AppPermission[] appPermissions;
        private readonly ObservableCollection<NoahMobileApp> apps;
        private readonly BusinessAPI businessApi;
        private readonly int[] defaultAppPermissionsIDs;
        private readonly Manufacturers manufactures;
        private readonly MobileCnf configuration;
        /// <summary>
        /// Stays null until a lookup or the culture fallback sets it; the first lookup to reach the
        /// lock with a result wins, and a later one leaves it unchanged.
        /// </summary>
        private Continent? continent;
        private string alias = "";
        private bool isProvisioned = true;
        private bool isNoahMobileLanEnabled = true;
        private bool isNoahMobileCloudEnabled = true;

        /// <summary>
        /// On a null argument only an error is logged and the constructor returns, so every field
        /// keeps its default and Apps is null. The wait cursor covers the whole load because
        /// resolving DataCenter can block for up to ten seconds.
        /// </summary>
        public ConfigurationService(BusinessAPI businessApi)
        {
            if(businessApi == null)
            {
                Logger.log.ErrorFormat("ConfigurationService.ConfigurationService: BusinessAPI is null");
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                this.businessApi = businessApi;
                configuration = businessApi.GetMobileCnf();

                IsProvisioned = configuration.IsProvisioned;
                IsNoahMobileCloudEnabled = configuration.InternetEnabled;
                IsNoahMobileLanEnabled = configuration.LANEnabled;
                Alias = configuration.HostName;
                AliasChangedByUser = false; //Indicates that Alias has not been changed by User yet
                DefaultAccessLevel = ToAccessLevel(configuration.DefaultAccessLevel);
                this.manufactures = this.businessApi.Manufactures;


                // For the software-setting location this runs the IP lookups and blocks; every
                // other value maps directly without network use.
                DataCenter = ToNoahMobileCloudDataCenter(configuration.GeoLocation);
                ProxyHost = configuration.ProxyHost;
                ProxyPort = configuration.ProxyPort;
                UseProxy = configuration.UseProxy;
                SupportEmail = configuration.EMail;

                // Must come before GetApps below, since GetApps reads appPermissions and, through
                // GetManufacturerName, manufactures.
                appPermissions = this.businessApi.GetAppPermissions();
                AppPermission[] defaultPermissions = GetDefaultAppPermissions(appPermissions);
                appPermissionIDs = this.businessApi.ConvertAppPermissionsToPermissionIDs(appPermissions);
                defaultAppPermissionsIDs = this.businessApi.ConvertAppPermissionsToPermissionIDs(defaultPermissions);

                apps = GetApps();

                this.businessApi = businessApi;
            }
            finally
            {
                // The cursor is reset when the constructor finishes, also when a step above throws.
                Mouse.OverrideCursor = null;
            }
        }

        #region INoahMobileConfigurationService

        #region INoahMobileConfigurationService

        public bool IsProvisioned
        {
            get { return isProvisioned; }
            set { isProvisioned = value; }
        }

        public bool IsNoahMobileCloudEnabled
        {
            get { return isNoahMobileCloudEnabled; }
            set
            {
                isNoahMobileCloudEnabled = value;
            }
        }

        public bool IsNoahMobileLanEnabled
        {
            get { return isNoahMobileLanEnabled; }
            set
            {
                isNoahMobileLanEnabled = value;
            }
        }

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
        public AccessLevel DefaultAccessLevel { get; set; }

        public ObservableCollection<NoahMobileApp> Apps
        {
            get { return apps; }
        }

        public ushort ProxyPort { get; set; }
        public bool UseProxy { get; set; }

        public void SaveApp(NoahMobileApp app)
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// Compares counts only. With 5 known permissions, 0 IDs give NoAccess, 3 give Custom and 5
        /// give FullAccess; which IDs are held is not checked.
        /// </summary>
        private AccessLevel GetAppAccessLevel(int[] ids, AppPermission[] permissions)
        {
            if(ids.Length == 0)
            {
                return AccessLevel.NoAccess;
            }
            if(ids.Length != permissions.Length)
            {
                return AccessLevel.Custom;
            }
            return AccessLevel.FullAccess;
        }

        /// <summary>
        /// Permissions is left as an empty array, so only the derived AccessLevel records what the
        /// app holds; the manufacturer is taken from the module ID.
        /// </summary>
        private NoahMobileApp ConvertToMobileApp(MobileApp map, AppPermission[] permissions)
        {
            var ids = businessApi.GetMobileAppPermissions(map.ModuleID);

            var nma = new NoahMobileApp
            {
                AccessLevel = GetAppAccessLevel(ids, permissions),
                Id = map.ModuleID,
                Manufacturer = GetManufacturerName(map.ModuleID),
                Permissions = new NoahMobilePermission[0],
                Name = map.Name
            };
            return nma;
        }

        /// <summary>
        /// A null input yields null rather than an empty array.
        /// </summary>
        private AppPermission[] GetDefaultAppPermissions(IEnumerable<AppPermission> permissions)
        {
            return permissions == null ? null : permissions.Where(t => t.Default).ToArray();
        }

        /// <summary>
        /// Returns an empty collection when the business API reports no apps or permissions were
        /// not loaded. The ObservableCollection constructor enumerates the lazy Select at once, so
        /// one GetMobileAppPermissions call per app happens here.
        /// </summary>
        public ObservableCollection<NoahMobileApp> GetApps()
        {
            var apps = businessApi.MobileApps;
            if(apps == null || appPermissions == null)
            {
                return new ObservableCollection<NoahMobileApp>();
            }
            var napps = apps.Select(t => ConvertToMobileApp(t, appPermissions));
            return new ObservableCollection<NoahMobileApp>(napps);
        }

        /// <summary>
        /// Inverse of GetDefaultAppAccessLevel. Any other value is logged and thrown as
        /// ArgumentException, which leaves the constructor after the cursor is reset.
        /// </summary>
        private AccessLevel ToAccessLevel(AppAccessLevel appAccessLevel)
        {
            switch(appAccessLevel)
            {
                case AppAccessLevel.Full:
                    return AccessLevel.FullAccess;

                case AppAccessLevel.Custom:
                    return AccessLevel.Custom;

                case AppAccessLevel.NoAccess:
                    return AccessLevel.NoAccess;

                default:
                    {
                        string msg = string.Format("Illegal appAccessLevel {0}", appAccessLevel);
                        Logger.log.ErrorFormat("ConfigurationService.ToAccessLevel: {0}", msg);
                        throw new ArgumentException(msg);
                    }
            }
        }

        /// <summary>
        /// Starts both actions on background threads, so they do not keep the process alive, and
        /// waits on the event for at most timeOut milliseconds. The event is cleared under the lock
        /// before the result is judged, so a thread finishing afterwards can store a continent only
        /// if none is set, and cannot signal. On timeout the continent comes from the current
        /// culture and replaces any value stored in the meantime; any exception here sets Europe.
        /// </summary>
        private void ExecuteWithTimeout(int timeOut, Action a1, Action a2)
        {
            try
            {
                GeoTaskEndEvent = new AutoResetEvent(false);
                var waitHandles = new WaitHandle[] { GeoTaskEndEvent };
                var t1 = new Thread(a1.Invoke);
                var t2 = new Thread(a2.Invoke);

                t1.IsBackground = true;
                t2.IsBackground = true;

                t1.Start();
                t2.Start();

                // Returns 0 when a lookup signalled, or WaitHandle.WaitTimeout when neither did in
                // time, for instance when both lookups threw and never set the event.
                int res = WaitHandle.WaitAny(waitHandles, timeOut); //Wait for an event

                lock(LockObj)
                {
                    GeoTaskEndEvent = null;
                    if(res == WaitHandle.WaitTimeout)
                    {
                        var geo = new GeoLocation();
                        continent = geo.GetContinentFromCurrentCulture();
                        if(Logger.log.IsDebugEnabled)
                        {
                            Logger.log.DebugFormat("ConfigurationService.ExecuteWithTimeout: Timeout after {0}, continent {1}", timeOut, continent);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.log.ErrorFormat("ConfigurationService.ExecuteWithTimeout: Exception caught: {0}", e);
                continent = Continent.Europe;
            }
        }

        /// <summary>
        /// Stores the continent only if none is stored yet, and signals the waiter if it is still
        /// waiting. An exception is logged and nothing is signalled.
        /// </summary>
        private void GetGeolocationIpinfo()
        {
            try
            {
                var geo = new GeoLocation();
                // The lookup runs outside the lock, so a slow one cannot hold up the waiter after
                // its timeout; only the result is taken under the lock.
                var found = geo.GetContinent();
                lock(LockObj)
                {
                    if(!continent.HasValue)
                    {
                        continent = found;
                        if(Logger.log.IsDebugEnabled)
                        {
                            Logger.log.DebugFormat("ConfigurationService.GetGeolocationIpinfo: continent {0}", continent);
                        }
                    }
                    if(GeoTaskEndEvent != null)
                    {
                        GeoTaskEndEvent.Set();
                    }
                }
            }
            catch(Exception e)
            {
                Logger.log.ErrorFormat("ConfigurationService.GetGeolocationIpinfo: Exception caught: {0}", e);
            }
        }

        /// <summary>
        /// Runs the same lookup and locking steps as GetGeolocationIpinfo. If it throws, the waiter
        /// reaches its timeout unless the other thread signals first.
        /// </summary>
        private void GetGeolocationFreegeoip()
        {
            try
            {
                var geo = new GeoLocation();
                var found = geo.GetContinent();
                lock(LockObj)
                {
                    if(!continent.HasValue)
                    {
                        continent = found;
                        if(Logger.log.IsDebugEnabled)
                        {
                            Logger.log.DebugFormat("ConfigurationService.GetGeolocationFreegeoip: continent {0}", continent);
                        }
                    }
                    if(GeoTaskEndEvent != null)
                    {
                        GeoTaskEndEvent.Set();
                    }
                }
            }
            catch(Exception e)
            {
                Logger.log.ErrorFormat("ConfigurationService.GetGeolocationFreegeoip: {0}", e);
            }
        }

        /// <summary>
        /// Example: a lookup returning NorthAmerica gives US. Asia, Europe, or any other value
        /// including null gives Europe, whether it came from a lookup or the culture fallback.
        /// </summary>
        private NoahMobileCloudDataCenter GetCloudDataCenterFromIP()
        {
            ExecuteWithTimeout(10 * 1000, GetGeolocationFreegeoip, GetGeolocationIpinfo); //10 seconds
            if(continent == Continent.NorthAmerica)
            {
                //On echo from US
                return NoahMobileCloudDataCenter.US;
            }
            //on other continents
            return NoahMobileCloudDataCenter.Europe;
        }

        /// <summary>
        /// Stored locations map straight to a data center: the American groups, Africa, Asia and
        /// Oceania go to US, while Europe, Global and unlisted values go to Europe. Only
        /// SoftwareSetting triggers a network lookup.
        /// </summary>
        private NoahMobileCloudDataCenter ToNoahMobileCloudDataCenter(GeoLocation gl)
        {
            NoahMobileCloudDataCenter result;
            switch(gl)
            {
                case GeoLocation.SoftwareSetting:
                    result = GetCloudDataCenterFromIP();
                    break;

                case GeoLocation.NorthSouthAmerica:
                case GeoLocation.Africa:
                case GeoLocation.Asia:
                case GeoLocation.Oceania:
                case GeoLocation.SouthAmerica:
                    //onEcho from US
                    result = NoahMobileCloudDataCenter.US;
                    break;

                case GeoLocation.Europe:
                case GeoLocation.Global:
                    //on other continents
                    result = NoahMobileCloudDataCenter.Europe;
                    break;

                default:
                    result = NoahMobileCloudDataCenter.Europe;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps the edited DefaultAccessLevel back to the stored enum, for writing a new
        /// configuration during provisioning.
        /// </summary>
        public AppAccessLevel GetDefaultAppAccessLevel()
        {
            switch(DefaultAccessLevel)
            {
                case AccessLevel.FullAccess:
                    return AppAccessLevel.Full;

                case AccessLevel.Custom:
                    return AppAccessLevel.Custom;

                case AccessLevel.NoAccess:
                    return AppAccessLevel.NoAccess;
                default:
                    {
                        string msg = string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel);
                        Logger.log.ErrorFormat("ConfigurationService.GetDefaultAppAccessLevel: {0}", msg);
                        throw new ArgumentException(msg);
                    }
            }
        }

        /// <summary>
        /// Returns the stored arrays themselves for FullAccess and Custom, so callers share them.
        /// Custom means the permissions flagged Default, not a per-app selection, and NoAccess
        /// gives a fresh empty array.
        /// </summary>
        public int[] GetAppPermissions(AccessLevel accessLevel)
        {
            switch(accessLevel)
            {
                case AccessLevel.FullAccess:
                    return appPermissionIDs;

                case AccessLevel.Custom:
                    return defaultAppPermissionsIDs;

                case AccessLevel.NoAccess:
                    return new int[0];
                default:
                    {
                        string msg = string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel);
                        Logger.log.ErrorFormat("ConfigurationService.GetAppPermissions: {0}", msg);
                        throw new ArgumentException(msg);
                    }
            }
        }

        /// <summary>
        /// The manufacturer code is the upper 16 bits of the module ID: module 327681 shifts to 5
        /// and is matched against each manufacturer's Code. An unknown code is logged and gives an
        /// empty name.
        /// </summary>
        private string GetManufacturerName(int moduleID)
        {
            int manufacturerID = moduleID >> 16;
            var m = manufactures.FirstOrDefault(x => x.Code == manufacturerID);
            if(m != null)
            {
                return m.Name;
            }
            Logger.log.ErrorFormat("ConfigurationService.GetManufacturerName: ManufacturerID {0} not found", manufacturerID);
            return "";
        }

        /// <summary>
        /// These host-name and email methods forward to the business API unchanged; ChangeEmail
        /// does not update SupportEmail here.
        /// </summary>
        public bool IsHostNameAvailable(string hostName)
        {
            return businessApi.IsHostNameAvailable(hostName);
        }

        public void AddNameToRemoteHost(string hostName)
        {
            businessApi.AddNameToRemoteHost(hostName);
        }

        public void DeleteNameForRemoteHost(string hostName)
        {
            businessApi.DeleteNameForRemoteHost(hostName);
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
        /// Only US maps to an American location and every other data center is stored as Europe.
        /// Once provisioning writes this, a SoftwareSetting location is replaced by the region
        /// resolved at construction.
        /// </summary>
        private static GeoLocation ToGeoLocation(NoahMobileCloudDataCenter cdc)
        {
            switch(cdc)
            {
                case NoahMobileCloudDataCenter.US:
                    return GeoLocation.NorthSouthAmerica;
                default:
                    return GeoLocation.Europe;
            }
        }

        /// <summary>
        /// Returns true when nothing needed doing, when the configuration was written, or when
        /// cloud and LAN are both disabled; it returns false after logging any exception.
        /// didAddRemoteHostName becomes true once the host name is registered and stays true if the
        /// final store throws, so a false result may still leave a registered name.
        /// </summary>
        public bool ProvisionRemoteHostIfNeeded(string hostName, out bool didAddRemoteHostName)
        {
            // The wait cursor is reset in the finally, on the success path and the failure path.
            Mouse.OverrideCursor = Cursors.Wait;
            didAddRemoteHostName = false;
            try
            {
                // Reads the stored state again rather than relying on IsProvisioned, so an already
                // provisioned configuration is left untouched and nothing is written.
                var mobilecfg = businessApi.GetMobileCnf();

                IsProvisioned = mobilecfg.IsProvisioned;

                if(!IsProvisioned)
                {
                    // The configuration is stored with IsProvisioned still false; it is stored
                    // again as provisioned further down.
                    var newMobilecfg = new MobileCnf(IsProvisioned, IsNoahMobileCloudEnabled, IsNoahMobileLanEnabled, hostName, GetDefaultAppAccessLevel(), ToGeoLocation(DataCenter), SupportEmail,
                                                     ProxyHost, ProxyPort, UseProxy, false);
                    businessApi.PutMobileCnf(newMobilecfg);

                    // Each app's permission set follows its AccessLevel through GetAppPermissions;
                    // for example, a Custom app receives the default permission IDs.
                    foreach(NoahMobileApp app in Apps)
                    {
                        businessApi.PutMobileAppPermissions(app.Id, GetAppPermissions(app.AccessLevel));
                    }

                    // With both channels off no host name is needed. The configuration stays
                    // stored as unprovisioned and true is returned, while the finally still resets
                    // the cursor.
                    if((newMobilecfg.InternetEnabled == false) && (newMobilecfg.LANEnabled == false))
                    {
                        return true;
                    }


                    // The name is registered before the configuration is marked provisioned. A
                    // failure while adding therefore leaves the stored flag false, so a later call
                    // runs provisioning again.
                    AddNameToRemoteHost(hostName);
                    didAddRemoteHostName = true;
                    IsProvisioned = true;
                    newMobilecfg.IsProvisioned = true;
                    businessApi.PutMobileCnf(newMobilecfg);
                }
            }
            catch(Exception ex)
            {
                Logger.log.Error(ex);
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            return true;
        }
    }
}

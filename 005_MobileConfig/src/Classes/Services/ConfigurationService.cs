/*
 * Loads mobile configuration from a Provision object into settable properties. It also lists
 * mobile apps, each with an access level derived from its permission IDs, and writes the settings
 * back during provisioning. RefreshData copies every setting from provision.MobileCnf; the
 * constructor calls it, and ProvisionRemoteHostIfNeeded calls it again after submitting. When the
 * stored geolocation is Unregistered, two IP lookups race on background threads under a shared
 * lock, and the first success or a 10-second timeout picks the continent that selects the data
 * center. Access levels map to permission-ID sets: all permissions, the default ones, or none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Himsa.Noah.BusinessAPI;
using Himsa.Noah.ExternalComponents.Interfaces;
using Himsa.Noah.ExternalComponents.Model;
using MobileConfig.Classes.Utils;
using GeoLocation = Himsa.Noah.BusinessAPI.GeoLocation;
using Common = Himsa.Noah.Common;

namespace MobileConfig.Classes.Services
{
	/// <summary>
	/// Wraps BusinessAPI and Provision calls behind INoahMobileConfigurationService; most members
	/// forward directly to businessApi.
	/// </summary>
	public class ConfigurationService : INoahMobileConfigurationService
	{
		#region Private Fields

		/// <summary>
		/// Static, so it is shared by all instances; ExecuteWithTimeout creates it, and the lookup
		/// threads signal it while it is non-null.
		/// </summary>
		private static AutoResetEvent GeoTaskEndEvent;
		private readonly int[] appPermissionIDs;
		private readonly AppPermission[] appPermissions;
		private readonly ObservableCollection<NoahMobileApp> apps;
		private readonly BusinessAPI businessApi;
		private readonly int[] defaultAppPermissionsIDs;
		private readonly Manufacturers manufactures;

		#endregion

		#region Ctor

		/// <summary>
		/// With a null businessApi the constructor returns at once, leaving provision, apps and the
		/// permission arrays unset.
		/// </summary>
		public ConfigurationService(BusinessAPI businessApi, Provision provision)
		{
			if (businessApi == null)
				return;

			// The wait cursor stays set until the end; the finally clears it, also when a call
			// below throws.
			Mouse.OverrideCursor = Cursors.Wait;
			try
			{
				this.businessApi = businessApi;
				// provision must be assigned before RefreshData, which reads provision.MobileCnf.
				this.provision = provision;
				// When the stored geolocation is Unregistered, this call can block for up to 10
				// seconds on the IP lookups while the wait cursor shows.
				RefreshData();
				AliasChangedByUser = false;
				// manufactures and appPermissions must be loaded before GetApps, because
				// ConvertToMobileApp reads both of them.
				manufactures = this.businessApi.Manufactures;
				appPermissions = this.businessApi.GetAppPermissions();
				var defaultAppPermissions = GetDefaultAppPermissions(appPermissions);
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

		private void RefreshData()
		{
			IsProvisioned = provision.MobileCnf.IsProvisioned;
			IsNoahMobileCloudEnabled = provision.MobileCnf.InternetEnabled;
			IsNoahMobileLanEnabled = provision.MobileCnf.LANEnabled;
			Alias = provision.MobileCnf.HostName;
			DefaultAccessLevel = ToAccessLevel(provision.MobileCnf.DefaultAccessLevel);
			DataCenter = ToNoahMobileCloudDataCenter(provision.MobileCnf.GeoLocation);
			ProxyHost = provision.MobileCnf.ProxyHost;
			// Convert.ToUInt16 throws when the stored port falls outside 0–65535, and the
			// exception leaves the constructor.
			ProxyPort = Convert.ToUInt16(provision.MobileCnf.ProxyPort);
			UseProxy = provision.MobileCnf.UseProxy;
			SupportEmail = provision.MobileCnf.EMail;
			NoahMobileLocalHostAddr = provision.MobileCnf.NoahMobileLocalHostAddr;
			LocalWEBAPIAuthorizationAddr = provision.MobileCnf.LocalWEBAPIAuthorizationAddr;
			LocalWEBAPIResourceAddr = provision.MobileCnf.LocalWEBAPIResourceAddr;
			ServiceAppsEnabled = provision.MobileCnf.ServiceAppsEnabled;
		}

		#endregion

		#region INoahMobileConfigurationService Members

		public bool IsProvisioned
		{
			get { return isProvisioned; }
			set { isProvisioned = value; }
		}

		public bool IsNoahRunningOnDemoLicense()
		{
			return businessApi.IsDemoLicense;
		}

		public string DataTypeName(int dataTypeCode, string defaultName)
		{
			// SingleOrDefault throws if two categories share the code; no match returns
			// defaultName.
			ActionCategory category = businessApi.ActionCategories.SingleOrDefault(x => x.Code == dataTypeCode);
			return (category == null) ? defaultName : category.Name;
		}

		public string ManufacturerName(int manufacturerCode, string defaultName)
		{
			Common.Manufacturer category = businessApi.Manufactures.SingleOrDefault(x => x.Code == manufacturerCode);
			return (category == null) ? defaultName : category.Name;
		}

		public bool IsNoahMobileCloudEnabled
		{
			get { return isNoahMobileCloudEnabled; }
			set { isNoahMobileCloudEnabled = value; }
		}

		public bool IsNoahMobileLanEnabled
		{
			get { return isNoahMobileLanEnabled; }
			set { isNoahMobileLanEnabled = value; }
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
		/// Derives the level from how many permissions the app holds: none gives NoAccess, all of
		/// them (for example 5 of 5) gives FullAccess, and any other count (for example 2 of 5)
		/// gives MonitorAccess.
		/// </summary>
		private AccessLevel GetAppAccessLevel(int[] ids, AppPermission[] permissions)
		{
			if (ids.Length == 0)
				return AccessLevel.NoAccess;

			return (ids.Length == permissions.Length) ? AccessLevel.FullAccess : AccessLevel.MonitorAccess;
		}

		private NoahMobileApp ConvertToMobileApp(MobileApp map, AppPermission[] permissions)
		{
			// One BusinessAPI call per app, so building the list costs a call for each mobile app.
			int[] appPermissionIDsNow = businessApi.GetMobileAppPermissions(map.ModuleID);

			return new NoahMobileApp
				   {
					   AccessLevel = GetAppAccessLevel(appPermissionIDsNow, permissions),
					   Id = map.ModuleID,
					   Manufacturer = GetManufacturerName(map.ModuleID),
					   Permissions = new NoahMobilePermission[] {},
					   Name = map.Name
				   };
		}

		private AppPermission[] GetDefaultAppPermissions(IEnumerable<AppPermission> permissions)
		{
			// Keeps only permissions flagged Default; these become the MonitorAccess set.
			return (permissions == null) ? null : permissions.Where(t => t.Default).ToArray();
		}

		public ObservableCollection<NoahMobileApp> GetApps()
		{
			MobileApps mobileApps = businessApi.MobileApps;
			// Either source being null yields an empty list rather than an exception.
			if (mobileApps == null || appPermissions == null)
				return new ObservableCollection<NoahMobileApp>();
			return new ObservableCollection<NoahMobileApp>(
				mobileApps.Select(t => ConvertToMobileApp(t, appPermissions)));
		}

		#endregion

		#region Ip Geo Location

		private AccessLevel ToAccessLevel(AppAccessLevel appAccessLevel)
		{
			switch (appAccessLevel)
			{
				case AppAccessLevel.FullAccess:
					return AccessLevel.FullAccess;

				case AppAccessLevel.MonitorAccess:
					return AccessLevel.MonitorAccess;

				case AppAccessLevel.NoAccess:
					return AccessLevel.NoAccess;

				default:
					throw new ArgumentException(string.Format("Illegal appAccessLevel {0}", appAccessLevel));
			}
		}

		/// <summary>
		/// Runs both lookups on background threads, so an unfinished one does not keep the process
		/// alive. It waits up to timeOut milliseconds for the first successful lookup to signal.
		/// </summary>
		private void ExecuteWithTimeout(int timeOut,
										Action action1,
										Action action2)
		{
			try
			{
				GeoTaskEndEvent = new AutoResetEvent(false);
				var waitHandles = new WaitHandle[]
								  {
									  GeoTaskEndEvent
								  };

				var task1 = new Thread(action1.Invoke);
				var task2 = new Thread(action2.Invoke);
				task1.IsBackground = true;
				task2.IsBackground = true;

				task1.Start();
				task2.Start();

				int waitResult = WaitHandle.WaitAny(waitHandles, timeOut);
				lock (LockObj)
				{
					// Cleared under the lock so that a lookup finishing after the wait no longer
					// signals.
					GeoTaskEndEvent = null;
					if (waitResult == WaitHandle.WaitTimeout /* timeout */)
					{
						// get the operating system culture and check this against our geolocation culture
						var ipLocation = new Utils.GeoLocation();
						// On timeout the culture-based continent replaces any value already set.
						continent = ipLocation.GetContinentFromCurrentCulture();
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception here falls back to Europe.
				continent = Continent.Europe;
			}
		}

		private void GetGeolocationIpinfo()
		{
			try
			{
				var ipLocation = new Utils.GeoLocation();
				// The network lookup runs outside the lock; a failed one sets and signals nothing,
				// so the other lookup or the timeout decides.
				if (!ipLocation.GetGeoLocationIpinfo(null))
					return;
				lock (LockObj)
				{
					// The first successful lookup wins; a later one leaves continent unchanged.
					if (!continent.HasValue)
					{
						continent = ipLocation.GetContinent();
					}

					// if the other task has completed, signal that we have the geolocation data
					if (GeoTaskEndEvent != null) GeoTaskEndEvent.Set();
				}
			}
			catch (Exception)
			{
			}
		}

		private void GetGeolocationFreegeoip()
		{
			try
			{
				var ipLocation = new Utils.GeoLocation();
				if (!ipLocation.GetGeoLocationFreegeoip(null))
					return;
				lock (LockObj)
				{
					if (!continent.HasValue)
					{
						continent = ipLocation.GetContinent();
					}

					// if the other task has completed, signal that we have the geolocation data
					if (GeoTaskEndEvent != null) GeoTaskEndEvent.Set();
				}
			}
			catch (Exception)
			{
			}
		}

		private NoahMobileCloudDataCenter GetCloudDataCenterFromIP()
		{
			// 10000 ms timeout; the order of the two lookups carries no priority.
			ExecuteWithTimeout(10000, GetGeolocationFreegeoip, GetGeolocationIpinfo);
			// Only NorthAmerica selects US; every other continent, or no value, selects Europe.
			if (continent == Continent.NorthAmerica)
				return NoahMobileCloudDataCenter.US;
			return NoahMobileCloudDataCenter.Europe;
		}

		private NoahMobileCloudDataCenter ToNoahMobileCloudDataCenter(GeoLocation gl)
		{
			switch (gl)
			{
				case GeoLocation.Unregistered:
					return GetCloudDataCenterFromIP();

				// These five regions all map to the US data center.
				case GeoLocation.USEast:
				case GeoLocation.USWest:
				case GeoLocation.SouthAfrica:
				case GeoLocation.China:
				case GeoLocation.Australasia:
					return NoahMobileCloudDataCenter.US;

				case GeoLocation.Europe:
				case GeoLocation.Portugal:
					return NoahMobileCloudDataCenter.Europe;

				default:
					return NoahMobileCloudDataCenter.Europe;
			}
		}

		#endregion

		#region

		public AppAccessLevel GetDefaultAppAccessLevel()
		{
			switch (DefaultAccessLevel)
			{
				case AccessLevel.FullAccess:
					return AppAccessLevel.FullAccess;

				case AccessLevel.MonitorAccess:
					return AppAccessLevel.MonitorAccess;

				case AccessLevel.NoAccess:
					return AppAccessLevel.NoAccess;

				default:
					throw new ArgumentException(string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel));
			}
		}

		/// <summary>
		/// FullAccess returns every permission ID, MonitorAccess returns only the default ones, and
		/// NoAccess returns an empty array.
		/// </summary>
		public int[] GetAppPermissions(AccessLevel accessLevel)
		{
			switch (accessLevel)
			{
				case AccessLevel.FullAccess:
					return appPermissionIDs;

				case AccessLevel.MonitorAccess:
					return defaultAppPermissionsIDs;

				case AccessLevel.NoAccess:
					return new int[]
						   {};

				default:
					throw new ArgumentException(string.Format("Illegal DefaultAccessLevel {0}", DefaultAccessLevel));
			}
		}

		#endregion

		#region Private Methods

		private string GetManufacturerName(int moduleID)
		{
			// The manufacturer code is taken from the upper 16 bits, so module 0x00030001 (196609)
			// gives manufacturer 3; no match gives an empty string.
			int manufacturerID = moduleID >> 16;
			Himsa.Noah.Common.Manufacturer manufacturer = manufactures.FirstOrDefault(x => x.Code == manufacturerID);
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

		#endregion

		#region Utils

		private static GeoLocation ToGeoLocation(NoahMobileCloudDataCenter cdc)
		{
			// Any data center other than US maps to Europe. As a result, a stored USWest is
			// written back as USEast.
			return (cdc == NoahMobileCloudDataCenter.US)
					   ? GeoLocation.USEast
					   : GeoLocation.Europe;
		}

		/// <summary>
		/// Does nothing and returns true when already provisioned. Otherwise it submits a first
		/// configuration, then a second one marked provisioned. It returns false on any exception,
		/// and RefreshData always reloads the properties from provision.
		/// </summary>
		public bool ProvisionRemoteHostIfNeeded(string hostName, out bool didAddRemoteHostName)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			didAddRemoteHostName = false;
			try
			{
				// Captured before provision.MobileCnf is replaced, so the local addresses and
				// service-app flag can be copied over.
				MobileCnf originalSettings = provision.MobileCnf;
				if (!IsProvisioned)
				{
					// The user's Internet and LAN choices are stored with the current IsProvisioned
					// value (false). Local addresses and service-app settings are kept from the
					// original settings.
					var mobileCnf = new MobileCnf(IsProvisioned,
												  IsNoahMobileCloudEnabled,
												  IsNoahMobileLanEnabled,
												  hostName,
												  GetDefaultAppAccessLevel(),
												  ToGeoLocation(DataCenter),
												  SupportEmail,
												  ProxyHost,
												  ProxyPort,
												  UseProxy,
												  false,
												  originalSettings.NoahMobileLocalHostAddr,
												  originalSettings.LocalWEBAPIAuthorizationAddr,
												  originalSettings.LocalWEBAPIResourceAddr,
												  originalSettings.ServiceAppsEnabled);
					provision.MobileCnf = mobileCnf;
					provision.Submit();

					// Each app's permissions are written from its current AccessLevel through
					// GetAppPermissions.
					foreach (NoahMobileApp app in Apps)
						businessApi.PutMobileAppPermissions(app.Id, GetAppPermissions(app.AccessLevel));

					// With neither Internet nor LAN enabled, it returns after the first submit,
					// and IsProvisioned stays false after RefreshData reloads it.
					if (!mobileCnf.InternetEnabled && !mobileCnf.LANEnabled)
					{
						return true;
					}
					else
					{
						AddNameToRemoteHost(hostName);
						didAddRemoteHostName = true;
					}

					// The second submit marks the stored configuration as provisioned.
					IsProvisioned = true;
					provision.MobileCnf.IsProvisioned = true;
					provision.Submit();
				}
			}
			catch (Exception ex)
			{
				// didAddRemoteHostName may already be true here if the failure came after the host
				// name was added.
				return false;
			}
			finally
			{
				RefreshData();
				Mouse.OverrideCursor = null;
			}
			return true;
		}

		#endregion

		public DataProcessingAgreementModel GetAgreement(int CountryLCID)
		{
			// Kept in theAgreement because AcceptAgreement updates and resubmits this same object;
			// that field is null until GetAgreement has run.
			theAgreement = provision.GetAgreement(CountryLCID);

			return new DataProcessingAgreementModel()
			{
				DocumentVersionNumber = theAgreement.DocumentVersionNumber,
				Document = theAgreement.Document,
                CountryLCID = theAgreement.CountryLCID,
                LanguageLCID = theAgreement.LanguageLCID
			};
		}

		public void AcceptAgreement(DataProcessingAgreementModel agreement)
		{
			// Only these identity fields come from the caller's model; the document fields stay as
			// fetched.
			theAgreement.Email = agreement.Email;
			theAgreement.LanguageLCID = agreement.LanguageLCID;
			theAgreement.Name = agreement.Name;
            theAgreement.Title = agreement.Title;
			theAgreement.Company = agreement.Company;
			provision.PutAgreement(theAgreement);
		}

        #region Fields

        /// <summary>
        /// Static, so lookups from all instances share one lock, guarding continent and
        /// GeoTaskEndEvent.
        /// </summary>
        private static Object LockObj = new Object();

        /// <summary>
        /// Null until a lookup, the timeout path or the exception path sets it;
        /// GetCloudDataCenterFromIP reads it.
        /// </summary>
        private Continent? continent = null;
        private Provision provision = null;
        private string alias = "";
        /// <summary>
        /// These initial values are overwritten by RefreshData in the constructor.
        /// </summary>
        private bool isProvisioned = true;
        private bool isNoahMobileLanEnabled = true;
        private bool isNoahMobileCloudEnabled = true;
        DataProcessingAgreement theAgreement = null;

        #endregion

    }
}

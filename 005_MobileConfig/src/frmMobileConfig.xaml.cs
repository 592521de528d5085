using Himsa.Noah.BusinessAPI;
using Himsa.Noah.ExternalComponents;
using Himsa.Noah.ExternalComponents.Interfaces;
using Himsa.Noah.ExternalComponents.Model;
using Himsa.Noah.ExternalComponents.View;
using MobileConfig.Classes.Services;
using System;
using System.Windows;
using System.Windows.Input;
using BusinessSystemExternalControlsLibrary.Controls;

namespace MobileConfig
{
	/// <summary>
	/// Interaction logic for frmMobileConfig.xaml
	/// </summary>
	public partial class frmMobileConfig : Window
	{
		readonly BusinessAPI businessAPI;
		INoahMobileConfigurationService configService;
		Provision provision;

		public frmMobileConfig(BusinessAPI pBusinessAPI)
		{
			CommonConfig.UseSharedProfile = false;
			businessAPI = pBusinessAPI;
			// One provision per window; its MobileCnf is the baseline that HasMobileConfigurationChanged
			// compares against.
			provision = pBusinessAPI.ProvisionCreate();
			ConfigService = new ConfigurationService(pBusinessAPI, provision);
			InitializeComponent();
		}

		static GeoLocation ToGeoLocation(NoahMobileCloudDataCenter cdc)
		{
			// Every data center other than EU maps to WorldWide.
			return cdc == NoahMobileCloudDataCenter.EU ? GeoLocation.EU : GeoLocation.WorldWide;
		}

		/// <summary>
		/// True when any of these ten settings differs from the provision. Changes only to the
		/// local host address, the WEBAPI addresses or the service-apps flag leave this false, so
		/// nothing is submitted.
		/// </summary>
		bool HasMobileConfigurationChanged(ConfigurationService cs)
		{
			bool ret = false;
			if (cs.IsProvisioned != provision.MobileCnf.IsProvisioned) ret = true;
			else if (cs.IsNoahMobileCloudEnabled != provision.MobileCnf.InternetEnabled) ret = true;
			else if (cs.IsNoahMobileLanEnabled != provision.MobileCnf.LANEnabled) ret = true;
			else if (cs.Alias != provision.MobileCnf.HostName) ret = true;
			else if (ToGeoLocation(cs.DataCenter) != provision.MobileCnf.GeoLocation) ret = true;
			else if (cs.SupportEmail != provision.MobileCnf.EMail) ret = true;
			else if (cs.ProxyHost != provision.MobileCnf.ProxyHost) ret = true;
			else if (cs.ProxyPort != provision.MobileCnf.ProxyPort) ret = true;
			else if (cs.UseProxy != provision.MobileCnf.UseProxy) ret = true;
			else if (!cs.GetDefaultAppAccessLevel().Equals(provision.MobileCnf.DefaultAccessLevel)) ret = true;
			return ret;
		}

		private void NoahMobileConfigurationControl_OnOk(object sender, RoutedEventArgs e)
		{
			// Blocks further input while the save runs.
			IsEnabled = false;
			Mouse.OverrideCursor = Cursors.Wait;

			try
			{
				// Requires the service to be a ConfigurationService; any other implementation
				// fails here and its message is shown.
				ConfigurationService cs = (ConfigurationService)configService;
				if (HasMobileConfigurationChanged(cs))
				{
					MobileCnf mc = new MobileCnf(cs.IsProvisioned, cs.IsNoahMobileCloudEnabled, cs.IsNoahMobileLanEnabled, cs.Alias,
												cs.GetDefaultAppAccessLevel(), ToGeoLocation(cs.DataCenter),
												cs.SupportEmail, cs.ProxyHost, cs.ProxyPort, cs.UseProxy, false,
												cs.NoahMobileLocalHostAddr,
												cs.LocalWEBAPIAuthorizationAddr, cs.LocalWEBAPIResourceAddr,
												cs.ServiceAppsEnabled);
					// Replaces the whole configuration before Submit sends it.
					provision.MobileCnf = mc;
					provision.Submit();
				}

				// App permissions are written on every OK, even when the configuration is
				// unchanged.
				foreach (NoahMobileApp noahMobileApp in configService.Apps)
					businessAPI.PutMobileAppPermissions(noahMobileApp.Id, cs.GetAppPermissions(noahMobileApp.AccessLevel));
			}
			catch (Exception ex)
			{
				// Reset before the message box so it does not show the wait cursor.
				Mouse.OverrideCursor = null;
				CustomMessageBox.Show(ex.Message);
			}

			Mouse.OverrideCursor = null;
			// Hidden, not closed, even after an error, so the same window and provision can be
			// shown again, enabled.
			IsEnabled = true;
			Hide();
		}

		private void NoahMobileConfigurationControl_OnCancel(object sender, RoutedEventArgs e)
		{
			Hide();
		}

		public INoahMobileConfigurationService ConfigService
		{
			get { return configService; }
			set { configService = value; }
		}

		public int LanguageId { get { return businessAPI.LanguageID; } }
	}
}

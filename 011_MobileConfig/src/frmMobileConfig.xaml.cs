/*
 * Edits the Noah Mobile configuration through a ConfigurationService and saves it through the
 * BusinessAPI. A Provision created in the constructor holds the stored settings. On OK, the
 * service's values are compared with those settings field by field, and a new MobileCnf is built,
 * stored on the provision and submitted only if something differs. App permissions are then
 * written for every app in the service, whether or not the configuration changed. OK and Cancel
 * both hide the window rather than close it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Himsa.Noah.BusinessAPI;
using Himsa.Noah.ExternalComponents.Interfaces;
using Himsa.Noah.ExternalComponents.Model;
using Noah;
using Noah.Interfaces;
using BusinessSystemExternalControlsLibrary.Controls;
using Himsa.Noah.ExternalComponents;
using MobileConfig.Classes.Services;
using Himsa.Noah.ExternalComponents.View.Controls;

namespace MobileConfig
{
    /// <summary>
    /// Interaction logic for frmMobileConfig.xaml
    /// </summary>
    public partial class frmMobileConfig : Window
    {
        private Himsa.Noah.BusinessAPI.BusinessAPI businessAPI;

        INoahMobileConfigurationService configService;

        Provision provision;

        public frmMobileConfig(BusinessAPI pBusinessAPI)
        {
            CommonConfig.UseSharedProfile = false;
            businessAPI = pBusinessAPI;
            // Created once per window. Its MobileCnf is the baseline HasMobileConfigurationChanged
            // compares against, and it is replaced on submit.
            provision = pBusinessAPI.ProvisionCreate();

            ConfigService = new ConfigurationService(pBusinessAPI);
            InitializeComponent();
        }

        /// <summary>
        /// Only Europe and Europe_1 map to a location. Every other data center becomes
        /// GeoLocation.Unknown, both when comparing and when submitting.
        /// </summary>
        private static GeoLocation ToGeoLocation(NoahMobileCloudDataCenter cdc)
        {
            switch (cdc)
            {
                case NoahMobileCloudDataCenter.Europe: return GeoLocation.Europe;
                case NoahMobileCloudDataCenter.Europe_1: return GeoLocation.Europe_1;
            }

            return GeoLocation.Unknown;
        }

        private bool HasMobileConfigurationChanged(ConfigurationService cs)
        {
            // Each check returns on the first difference. Only these ten values are compared, so a
            // change limited to NoahMobileLocalHostAddr, the two local Web API addresses or
            // ServiceAppsEnabled does not cause a submit.
            if (cs.IsProvisioned != provision.MobileCnf.IsProvisioned) return true;

            if (cs.IsNoahMobileCloudEnabled != provision.MobileCnf.InternetEnabled) return true;

            if (cs.IsNoahMobileLanEnabled != provision.MobileCnf.LANEnabled) return true;

            if (cs.Alias != provision.MobileCnf.HostName) return true;

            // The data center goes through ToGeoLocation first, so a stored Unknown equals any
            // data center other than Europe and Europe_1.
            if (ToGeoLocation(cs.DataCenter) != provision.MobileCnf.GeoLocation)
                return true;

            if (cs.SupportEmail != provision.MobileCnf.EMail) return true;

            if (cs.ProxyHost != provision.MobileCnf.ProxyHost) return true;

            if (cs.ProxyPort != provision.MobileCnf.ProxyPort) return true;

            if (cs.UseProxy != provision.MobileCnf.UseProxy) return true;

            if (!cs.GetDefaultAppAccessLevel().Equals(provision.MobileCnf.DefaultAccessLevel))
                return true;

            return false;
        }

        private void NoahMobileConfigurationControl_OnOk(object sender, RoutedEventArgs e)
        {
            // The window is disabled and the wait cursor is set for the whole save. Because the
            // catch handles every exception, both are restored after the try block on every path.
            IsEnabled =false;
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // The cast requires ConfigService to hold a ConfigurationService. Any other
                // implementation throws here, and its message is shown.
                ConfigurationService cs = (ConfigurationService)configService;

                if (HasMobileConfigurationChanged(cs))
                {
                    // The data center is converted with the same ToGeoLocation used in the
                    // comparison, so the stored value and the next comparison agree.
                    var mobileCnf = new MobileCnf(
                  cs.IsProvisioned,
                  cs.IsNoahMobileCloudEnabled,
                  cs.IsNoahMobileLanEnabled,
                  cs.Alias,
                  cs.GetDefaultAppAccessLevel(),
                  ToGeoLocation(cs.DataCenter),
                  cs.SupportEmail,
                  cs.ProxyHost,
                  cs.ProxyPort,
                  cs.UseProxy,
                  false, // no legacy support
                  cs.NoahMobileLocalHostAddr,
                  cs.LocalWEBAPIAuthorizationAddr,
                  cs.LocalWEBAPIResourceAddr,
                  cs.ServiceAppsEnabled
                  );


                    // Replacing the provision's MobileCnf also moves the comparison baseline, so
                    // pressing OK again without edits submits nothing.
                    provision.MobileCnf = mobileCnf;
                    provision.Submit();
                }
                // Runs on every OK, even without a configuration change, but an exception from
                // Submit skips it. The service turns each app's AccessLevel into permissions
                // before they are written.
                foreach (NoahMobileApp noahMobileApp in configService.Apps)
                {
                    businessAPI.PutMobileAppPermissions(noahMobileApp.Id, cs.GetAppPermissions(noahMobileApp.AccessLevel));
                }
            }
            catch (Exception ex)
            {
                // The wait cursor is cleared before the message box appears. The window is hidden
                // whether or not saving succeeded, and enabled again for its next showing.
                Mouse.OverrideCursor = null;
                CustomMessageBox.Show(ex.Message);
            }
            Mouse.OverrideCursor = null;
            IsEnabled = true;
            Hide();
        }

        private void NoahMobileConfigurationControl_OnCancel(object sender, RoutedEventArgs e)
        {
            // Cancel only hides the window; nothing here writes back or reverts the service's
            // values.
            Hide();
        }

        public INoahMobileConfigurationService ConfigService
        {
            get { return configService; }
            set { configService = value; }
        }

        /// <summary>
        /// Reads straight through to the BusinessAPI passed to the constructor.
        /// </summary>
        public int LanguageId
        {
            get { return businessAPI.LanguageID; }
        }
    }
}

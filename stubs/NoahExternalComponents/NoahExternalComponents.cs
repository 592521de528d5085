// Stand-in for Noah 4's external WPF components: the mobile configuration control, the service
// contract it edits through and the records it shows. Builds only (WPF does not run here).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Himsa.Noah.ExternalComponents.Model;

namespace Himsa.Noah.ExternalComponents
{
    public static class CommonConfig
    {
        public static bool UseSharedProfile { get; set; }
    }
}

namespace Himsa.Noah.ExternalComponents.Model
{
    public enum AccessLevel { NoAccess, DefaultAccess, FullAccess }

    public enum NoahMobileCloudDataCenter { Europe, Europe_1, NorthAmerica_2 }

    public class NoahMobilePermission
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class NoahMobileApp
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public AccessLevel AccessLevel { get; set; }
        public NoahMobilePermission[] Permissions { get; set; }
    }

    public class DataProcessingAgreementModel
    {
        public int DocumentVersionNumber { get; set; }
        public string Document { get; set; }
        public int CountryLCID { get; set; }
        public int LanguageLCID { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
    }
}

namespace Himsa.Noah.ExternalComponents.Interfaces
{
    public interface INoahMobileConfigurationService
    {
        bool IsProvisioned { get; set; }
        bool IsNoahMobileCloudEnabled { get; set; }
        bool IsNoahMobileLanEnabled { get; set; }
        string Alias { get; set; }
        bool AliasChangedByUser { get; set; }
        NoahMobileCloudDataCenter DataCenter { get; set; }
        string ProxyHost { get; set; }
        int ProxyPort { get; set; }
        bool UseProxy { get; set; }
        string SupportEmail { get; set; }
        bool SupportEmailChangedByUser { get; set; }
        AccessLevel DefaultAccessLevel { get; set; }
        ObservableCollection<NoahMobileApp> Apps { get; }
        bool IsNoahRunningOnDemoLicense();
        string DataTypeName(int dataTypeCode, string defaultName);
        string ManufacturerName(int manufacturerCode, string defaultName);
        void SetServiceAppToken(string serviceAppToken);
        void SaveApp(NoahMobileApp app);
        bool IsHostNameAvailable(string hostName);
        void AddNameToRemoteHost(string hostName);
        void DeleteNameForRemoteHost(string hostName);
        IEnumerable<string> GetNamesForRemoteHost();
        IEnumerable<string> ClaimRemoteHostNames(string ownershipKey);
        void ChangeEmail(string email);
        bool ProvisionRemoteHostIfNeeded(string hostName, out bool didAddRemoteHostName);
        DataProcessingAgreementModel GetAgreement(int CountryLCID);
        void AcceptAgreement(DataProcessingAgreementModel agreement);
    }
}

namespace Himsa.Noah.ExternalComponents.View.Controls
{
    /// <summary>The mobile set-up editor: raises Ok or Cancel when the user closes it.</summary>
    public class NoahMobileConfigurationControl : UserControl
    {
        public static readonly RoutedEvent OkEvent = EventManager.RegisterRoutedEvent("Ok", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NoahMobileConfigurationControl));
        public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent("Cancel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NoahMobileConfigurationControl));

        /// <summary>
        /// Shows only an OK and a Cancel button, each raising its bubbling routed event with this
        /// control as the source; no configuration field is shown, and no configuration service is
        /// read or written here.
        /// </summary>
        public NoahMobileConfigurationControl()
        {
            Button ok = new Button { Content = "OK" }, cancel = new Button { Content = "Cancel" };
            ok.Click += (s, e) => RaiseEvent(new RoutedEventArgs(OkEvent, this));
            cancel.Click += (s, e) => RaiseEvent(new RoutedEventArgs(CancelEvent, this));
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(ok);
            panel.Children.Add(cancel);
            Content = panel;
        }

        public event RoutedEventHandler Ok { add { AddHandler(OkEvent, value); } remove { RemoveHandler(OkEvent, value); } }

        public event RoutedEventHandler Cancel { add { AddHandler(CancelEvent, value); } remove { RemoveHandler(CancelEvent, value); } }
    }
}

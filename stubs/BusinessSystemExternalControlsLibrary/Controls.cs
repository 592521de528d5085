// Stand-in for Noah 4's business system WPF controls: the dashboard control and the contract of
// the service it reads alerts through, a message box and the module logo converter. Builds only
// (WPF does not run here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using BusinessSystemExternalControlsLibrary.Controls.SubControls;
using BusinessSystemExternalControlsLibrary.ViewModel;
using Himsa.Noah.BusinessAPI;

namespace BusinessSystemExternalControlsLibrary.ViewModel
{
    public class DashboardUser
    {
        public int ID { get; set; }
        public string Fullname { get; set; }
    }

    public interface IFastViewWindow
    {
        void Show();
    }

    public delegate IFastViewWindow CreateFastViewWindowDelegate();

    public interface IDashboardService
    {
        BusinessAPI BusinessAPI { get; }
        Guid? InitialSelectedAlertGUID { get; }
        int? ExitPatientID { set; }
        IEnumerable<DashboardAlert> GetAlerts(DashboardAlertSearchOptions searchOptions);
        bool UpdateAlert(DashboardAlert dashboardAlert);
        bool ArchiveAlert(Guid alertGuid);
        void OpenAlert(DashboardAlert dashboardAlert, OpenAlertOption openAlertOption);
        bool GetPatientname(DashboardAlert dashboardAlert, out string patientFirstname, out string patientMiddlename, out string patientLastname);
        IEnumerable<DashboardUser> GetUsers();
        void GetUserFullname(int userId, out string userFullname, out string userInitials);
        int[] GetIdsOfActionsWithFastView(int[] actionIds);
        IFastViewWindow CreateFastViewWindow();
        int GetPatientID(Guid patientGUID);
        object GetIcon(string url, int? actionId, int? moduleId);
        void PatientChanged(int patientID);
        void ClearCaches();
    }
}

namespace BusinessSystemExternalControlsLibrary.Controls.SubControls
{
    public enum OpenAlertOption { OpenUrlInBrowser, LaunchActionInNoah, LaunchModuleInNoah }
}

namespace BusinessSystemExternalControlsLibrary.Controls
{
    /// <summary>Shows the alerts of the window's DashboardService and launches what they point at.</summary>
    public class DashboardControl : UserControl
    {
        private IDashboardService service
        {
            get { Window w = Window.GetWindow(this); return w == null ? null : w.GetType().GetProperty("DashboardService").GetValue(w) as IDashboardService; }
        }

        public void LaunchAction(Himsa.Noah.BusinessAPI.Action action, string customCmdLineArg)
        {
            if (action != null && action.Module != null)
                action.Module.LaunchWithAction(action);
        }

        public bool LaunchModule(int moduleId, string customCmdLineArg)
        {
            Module module = service.BusinessAPI.Modules.Find(m => m.ModuleID == moduleId);
            if (module != null)
                module.LaunchWithAction(null);
            return module != null;
        }
    }

    public static class CustomMessageBox
    {
        public static MessageBoxResult Show(string message) { return MessageBox.Show(message); }
    }
}

namespace BusinessSystemExternalControlsLibrary.Converters
{
    /// <summary>A module's logo file (DLL or exe) to the image of its icon.</summary>
    public class ModuleImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string path = value as string;
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                return null;
            System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(path);
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

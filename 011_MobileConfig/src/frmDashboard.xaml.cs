/*
 * Hosts the dashboard view and links it to a DashboardService. The parameterized constructor
 * stores the BusinessAPI, the fast-view delegate, the initially selected alert and two callbacks.
 * The service is created on the first read of DashboardService and receives this window. Through
 * the window, the service calls LaunchAction and LaunchModule, invokes PatientChanged and
 * AlertUpdated, and sets ExitPatientID. Launch requests are forwarded to DashboardControl.
 */
using System;
using System.Windows;
using BusinessSystemExternalControlsLibrary.ViewModel;
using Himsa.Noah.BusinessAPI;

namespace MobileConfig

{
    /// <summary>
    /// Interaction logic for frmDashboard.xaml
    /// </summary>
    public partial class frmDashboard
    {
        private readonly BusinessAPI _businessApi;

        IDashboardService _dashboardService;
        CreateFastViewWindowDelegate _createFastViewWindowDelegate;

        Guid? _selectedAlertGUID;

        public frmDashboard()
        {
            InitializeComponent();
        }

        public frmDashboard(BusinessAPI businessApi, CreateFastViewWindowDelegate createFastViewWindowDelegate, Guid? selectedAlertGUID, Action<int> patientChanged, Action<Guid, bool> alertUpdated) : this()
        {
            try
            {
                _businessApi = businessApi;
                _createFastViewWindowDelegate = createFastViewWindowDelegate;
                _selectedAlertGUID = selectedAlertGUID;
                PatientChanged = patientChanged;
                AlertUpdated = alertUpdated;
                IsClosed = false;

                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public int? ExitPatientID { get; set; }

        public Action<int> PatientChanged { get; set; }

        public Action<Guid, bool> AlertUpdated { get; set; }

        public IDashboardService DashboardService
        {
            // The service is created on first access only and is handed whatever the constructor
            // stored at that moment. Later reads return the same instance, even after ClearCaches.
            get { return _dashboardService ?? (_dashboardService = new DashboardService(_businessApi, _createFastViewWindowDelegate, this, _selectedAlertGUID));  }
        }

        public void LaunchAction(Himsa.Noah.BusinessAPI.Action action, string customCmdLineArg)
        {
            DashboardControl.LaunchAction(action, customCmdLineArg);
        }

        public bool LaunchModule(int moduleId, string customCmdLineArg)
        {
            return DashboardControl.LaunchModule(moduleId, customCmdLineArg);
        }

        /// <summary>
        /// Reads straight through to the BusinessAPI, so it needs a window built with the
        /// constructor that supplies one.
        /// </summary>
        public int LanguageId
        {
            get { return _businessApi.LanguageID; }
        }

        public bool IsClosed { get; private set; }
    }
}

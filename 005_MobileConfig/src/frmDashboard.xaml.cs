/*
 * Hosts the dashboard window. It keeps the business API, the fast-view delegate, the preselected
 * alert and two callbacks. On first access it builds one DashboardService from them, and that
 * service calls back into this window to launch actions or modules and to report patient changes
 * and alert updates.
 */
using BusinessSystemExternalControlsLibrary.ViewModel;
using Himsa.Noah.BusinessAPI;
using System;
using System.Windows;

namespace MobileConfig
{
	public partial class frmDashboard : Window
	{
		readonly BusinessAPI _businessApi;
		IDashboardService _dashboardService;

		CreateFastViewWindowDelegate _createFastViewWindowDelegate;

		Guid? _selectedAlertGUID;

		public frmDashboard()
		{
			InitializeComponent();
		}

		public frmDashboard(BusinessAPI businessApi, CreateFastViewWindowDelegate createFastViewWindowDelegate, Guid? selectedAlertGUID, Action<Int32> patientChanged, Action<Guid, Boolean> alertUpdated) : this()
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

		private void CloseButton_Click(Object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		public Int32? ExitPatientID { get; set; }

		public Action<Int32> PatientChanged { get; set; }

		public Action<Guid, Boolean> AlertUpdated { get; set; }

		public IDashboardService DashboardService
		{
			get
			{
				// Created once, on first access, from the field values at that moment; later
				// changes to those fields do not reach the existing service.
				return _dashboardService ?? (_dashboardService = new DashboardService(_businessApi, _createFastViewWindowDelegate, this, _selectedAlertGUID));
			}
		}

		/// <summary>
		/// Launching is delegated to the dashboard control named in the XAML.
		/// </summary>
		public void LaunchAction(Himsa.Noah.BusinessAPI.Action action, String customCmdLineArg)
		{
			DashboardControl.LaunchAction(action, customCmdLineArg);
		}

		public Boolean LaunchModule(Int32 moduleId, String customCmdLineArg)
		{
			return DashboardControl.LaunchModule(moduleId, customCmdLineArg);
		}

		public Int32 LanguageId
		{
			// Reads the business API, so this throws if the window was built with the
			// parameterless constructor.
			get { return _businessApi.LanguageID; }
		}

		public Boolean IsClosed { get; private set; }
	}
}

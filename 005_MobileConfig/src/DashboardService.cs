/*
 * Adapts the business API to the dashboard control's IDashboardService. Alerts are read, updated
 * and archived through the API, and each update or archive is reported to the owning window's
 * AlertUpdated callback. Opening an alert either starts its URL or hands an action or module back
 * to the window to launch. Patient and user names are fetched once and kept in two in-memory lists
 * until ClearCaches. User lists come from a system command sent through DatabaseCommandHandler.
 */
using Himsa.Noah.BusinessAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BusinessSystemExternalControlsLibrary.ViewModel;
using SelveRen.Noah.Database.GPDP;
using BusinessSystemExternalControlsLibrary.Controls.SubControls;
using SelveRen.Noah.Database;

namespace MobileConfig
{
	public class DashboardService : IDashboardService
	{
		private CreateFastViewWindowDelegate _createFastViewWindowDelegate;
		/// <summary>
		/// Owning window; the service calls back into it to launch actions and modules, to raise
		/// its callbacks and to set ExitPatientID.
		/// </summary>
		private frmDashboard _noahDashboardWindow;

		/// <summary>
		/// Name caches, searched linearly with SingleOrDefault; an entry is added only after a
		/// lookup misses.
		/// </summary>
		private List<CachedPatientName> _cachedPatientNames = new List<CachedPatientName>();
		private List<CachedUsername> _cachedUsernames = new List<CachedUsername>();
		
		#region Constructor

		public DashboardService(BusinessAPI businessApi, CreateFastViewWindowDelegate createFastViewWindowDelegate, frmDashboard noahDashboardWindow, Guid? initialSelectedAlertGUID)
		{
			try
			{
				// A null businessApi stores nothing, so BusinessAPI stays null and
				// DatabaseCommandHandler returns null.
				if (businessApi == null) { return; }

				BusinessAPI = businessApi;
				_createFastViewWindowDelegate = createFastViewWindowDelegate;
				_noahDashboardWindow = noahDashboardWindow;
				InitialSelectedAlertGUID = initialSelectedAlertGUID;
			}
			catch { throw; }
		}

		#endregion

		#region Public Methods and Properties

		public IEnumerable<DashboardAlert> GetAlerts(DashboardAlertSearchOptions searchOptions)
		{
			try
			{
				// A null result from the API becomes an empty array, so callers can enumerate
				// without a null check.
				return BusinessAPI.GetDashboardAlerts(searchOptions) ?? new DashboardAlert[] { };
			}
			catch { throw; }
		}

		public bool UpdateAlert(DashboardAlert dashboardAlert)
		{
			try
			{
				BusinessAPI.UpdateDashboardAlert(dashboardAlert);
				// Passing false tells the window's callback that the alert was changed;
				// ArchiveAlert passes true instead.
				_noahDashboardWindow.AlertUpdated?.Invoke(dashboardAlert.AlertGUID, false);
				return true;
			}
			catch { throw; }
		}

		public bool ArchiveAlert(Guid alertGuid)
		{
			try
			{
				// The user confirms in a modal box; answering No leaves the alert untouched and
				// returns false.
				if (MessageBox.Show("Are you sure you want to remove the alert?", "Remove alert", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					BusinessAPI.ArchiveDashboardAlert(alertGuid);
					_noahDashboardWindow.AlertUpdated?.Invoke(alertGuid, true);
					return true;
				}
				return false;
			}
			catch { throw; }
		}

		/// <summary>
		/// Any failure, such as a missing URL, action ID or current patient, is shown in a message
		/// box here, so this method never throws.
		/// </summary>
		public void OpenAlert(DashboardAlert dashboardAlert, OpenAlertOption openAlertOption)
		{
			try
			{
				switch (openAlertOption)
				{
					case OpenAlertOption.OpenUrl:
						// Process.Start with a URL string hands it to the system's default
						// handler.
						System.Diagnostics.Process.Start(dashboardAlert.Url);
						break;

					case OpenAlertOption.LaunchAction:
						Himsa.Noah.BusinessAPI.Action currentAction = null;
						// Every action of every session of the current patient is scanned. The
						// last one whose ID matches wins, and if none matches, null is passed to
						// the window.
						foreach (Session session in BusinessAPI.CurrentPatient.Sessions)
						{
							foreach (Himsa.Noah.BusinessAPI.Action action in session.Actions)
							{
								if (action.ID == dashboardAlert.ActionID.Value)
									currentAction = action;
							}
						}
						_noahDashboardWindow.LaunchAction(currentAction, dashboardAlert.ModuleParameter);
						break;

					case OpenAlertOption.LaunchModule:
						// Without a module ID nothing is launched and no message is shown.
						if (dashboardAlert.ModuleID.HasValue)
						{
							_noahDashboardWindow.LaunchModule(dashboardAlert.ModuleID.Value, dashboardAlert.ModuleParameter);
						}
						break;
				}
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); }
		}

		public bool GetPatientname(DashboardAlert dashboardAlert, out string patientFirstname, out string patientMiddlename, out string patientLastname)
		{
			try
			{
				CachedPatientName cachedPatientName = _cachedPatientNames.SingleOrDefault(x => x.GUID == dashboardAlert.PatientGUID);
				if (cachedPatientName == null)
				{
					var patientData = BusinessAPI.GetPatient(dashboardAlert.PatientGUID);
					cachedPatientName = new CachedPatientName()
						{
							GUID = patientData.PatientGUID,
							FirstName = patientData.FirstName,
							MiddleName = patientData.MiddleName,
							LastName = patientData.LastName,
						};
					// The cache entry is keyed by the GUID on the returned patient, and it lasts
					// until ClearCaches.
					_cachedPatientNames.Add(cachedPatientName);
				}
				patientFirstname = cachedPatientName.FirstName;
				patientMiddlename = cachedPatientName.MiddleName;
				patientLastname = cachedPatientName.LastName;
			}
			catch (NoahDataInterfaces.NoahDatabaseException) { throw; }
			catch { throw; }

			// Reached only when no exception escaped, so the result is always true; failures
			// surface as exceptions.
			return true;
		}
		
		public IEnumerable<DashboardUser> GetUsers()
		{
			try
			{
				var users = new List<DashboardUser>();

				// Fetches every user through the system command; the reply replaces the command
				// object and is cast to a user array.
				Noah4Command getAllUsersCmd = new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.GetUsersRights };
				var noahUsers = DatabaseCommandHandler(getAllUsersCmd) as Noah4User[];
				foreach (var noahUser in noahUsers)
				{
					// Users whose name starts with "*#" are left out of the list.
					if (noahUser.Name.StartsWith(@"*#"))
						continue;

					users.Add(new DashboardUser() { ID = noahUser.ID, Fullname = noahUser.Name });
				}

				return users;
			}
			catch { throw; }
		}

		public void GetUserFullname(int userId, out string userFullname, out string userInitials)
		{
			try
			{
				// Both out parameters are set to null first, since they must be assigned on every
				// path.
				userFullname = userInitials = null;

				CachedUsername cachedUsername = _cachedUsernames.SingleOrDefault(x => x.ID == userId);
				if (cachedUsername == null)
				{
					Noah4Command getAllUsersCmd = new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.GetUsersRights };
					var noahUsers = DatabaseCommandHandler(getAllUsersCmd) as Noah4User[];

					var noahUser = noahUsers.SingleOrDefault(x => x.ID == userId);
					if (noahUser == null)
					{
						// An ID with no matching user is cached as Unassigned with initials ???.
						// For example, userId 42 absent yields these values on every later call
						// for 42 until ClearCaches, even if that user is added meanwhile.
						cachedUsername = new CachedUsername() { ID = userId, Fullname = "Unassigned", Initials = "???" };
						_cachedUsernames.Add(cachedUsername);
					}
					else
					{
						cachedUsername = new CachedUsername() { ID = noahUser.ID, Fullname = noahUser.Name, Initials = noahUser.Initials };
						_cachedUsernames.Add(cachedUsername);
					}
				}

				if (cachedUsername != null)
				{ userFullname = cachedUsername.Fullname; userInitials = cachedUsername.Initials; }
			}
			catch { throw; }
		}

		public BusinessAPI BusinessAPI { get; private set; }

		public int[] GetIdsOfActionsWithFastView(int[] actionIds)
		{
			return new int[] { };
		}

		/// <summary>
		/// The command is passed by reference, and HandleNoahDataWrapper leaves its result in that
		/// same variable, which is returned; callers cast it to the type they expect.
		/// </summary>
		private object DatabaseCommandHandler(object cmd)
		{
			try
			{
				if (BusinessAPI != null)
				{
					var result = cmd;
					BusinessAPI.HandleNoahDataWrapper(ref result);
					return result;
				}
				return null;
			}
			catch { throw; }
		}

		public IFastViewWindow CreateFastViewWindow()
		{
			// Returns null when no delegate was given.
			return _createFastViewWindowDelegate?.Invoke();
		}

		public int GetPatientID(Guid patientGUID)
		{
			try
			{
				return BusinessAPI.GetPatient(patientGUID).ID;
			}
			catch { throw; }
		}

		public object GetIcon(string url, int? actionId, int? moduleId)
		{
			return null;
		}

		public Guid? InitialSelectedAlertGUID { get; private set; }

		/// <summary>
		/// Write-only; the value is stored on the window, not in the service.
		/// </summary>
		public int? ExitPatientID { set { _noahDashboardWindow.ExitPatientID = value; } }

		public void PatientChanged(int patientID)
		{
			_noahDashboardWindow.PatientChanged?.Invoke(patientID);
		}

		public void ClearCaches()
		{
			// New lists replace the old ones, so the next name lookups go back to the API.
			_cachedPatientNames = new List<CachedPatientName>();
			_cachedUsernames = new List<CachedUsername>();
		}

		#endregion

		#region Internal classes

		internal class CachedPatientName
		{
			public Guid GUID { get; set; }
			public string FirstName { get; set; }
			public string MiddleName { get; set; }
			public string LastName { get; set; }
		}

		internal class CachedUsername
		{
			public int ID { get; set; }
			public string Fullname { get; set; }
			public string Initials { get; set; }
		}

		#endregion
	}
}

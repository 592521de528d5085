/*
 * Supplies a dashboard control with alerts, patient names and user names read through a Noah
 * BusinessAPI, and passes the user's actions on alerts back to an owning frmDashboard window.
 * Alert queries, updates and archives go straight to the BusinessAPI. After an update or an
 * archive, the window's AlertUpdated callback is told which alert changed. Patient and user names
 * are looked up once and then kept in two in-memory lists until ClearCaches replaces them. User
 * data comes from a Noah4 system command sent through DatabaseCommandHandler. Opening an alert
 * either starts a process for its URL or asks the window to launch a Noah action or module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BusinessSystemExternalControlsLibrary;
using BusinessSystemExternalControlsLibrary.Controls;
using BusinessSystemExternalControlsLibrary.Controls.SubControls;
using BusinessSystemExternalControlsLibrary.ViewModel;
using SelveRen.Noah.Database;
using static SelveRen.Noah.Database.GPDP;
using Himsa.Noah.BusinessAPI;
using Himsa.Noah.BusinessLogic;
using Noah;
using NoahDataInterfaces;
using NoahDataInterfaces.Domain;

namespace MobileConfig
{
    public class DashboardService : IDashboardService
    {
        private CreateFastViewWindowDelegate _createFastViewWindowDelegate;
        private frmDashboard _noahDashboardWindow;
        /// <summary>
        /// Cache of patient names keyed by patient GUID. An entry is added after a lookup misses in
        /// GetPatientname and stays until ClearCaches swaps in a new list.
        /// </summary>
        private List<CachedPatientName> _cachedPatientNames = new List<CachedPatientName>();
        /// <summary>
        /// Cache of user names keyed by user ID. It also holds placeholder entries for IDs that
        /// matched no user, so those IDs are not looked up again.
        /// </summary>
        private List<CachedUsername> _cachedUsernames = new List<CachedUsername>();

        /// <summary>
        /// A null businessApi returns before any field is set. BusinessAPI, the window and the
        /// delegate then all stay null, and DatabaseCommandHandler returns null.
        /// </summary>
        public DashboardService(BusinessAPI businessApi, CreateFastViewWindowDelegate createFastViewWindowDelegate, frmDashboard noahDashboardWindow, Guid? initialSelectedAlertGUID)
        {
            try
            {
                if (businessApi == null)
                    return;

                BusinessAPI = businessApi;
                _createFastViewWindowDelegate = createFastViewWindowDelegate;
                _noahDashboardWindow = noahDashboardWindow;
                InitialSelectedAlertGUID = initialSelectedAlertGUID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IEnumerable<DashboardAlert> GetAlerts(DashboardAlertSearchOptions searchOptions)
        {
            try
            {
                // A null result from the BusinessAPI becomes an empty array, so callers can
                // enumerate the result without checking for null.
                return BusinessAPI.GetDashboardAlerts(searchOptions) ?? new DashboardAlert[0];
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool UpdateAlert(DashboardAlert dashboardAlert)
        {
            try
            {
                BusinessAPI.UpdateDashboardAlert(dashboardAlert);

                // The flag passed here is false, and it is true after an archive, so the window's
                // callback can tell the two cases apart.
                _noahDashboardWindow.AlertUpdated?.Invoke(dashboardAlert.AlertGUID, false);

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool ArchiveAlert(Guid alertGuid)
        {
            try
            {
                // Nothing is archived and false is returned unless the user answers Yes. The
                // callback runs only after the archive call has returned.
                if (MessageBox.Show("Are you sure you want to remove the alert?", "Remove alert", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    BusinessAPI.ArchiveDashboardAlert(alertGuid);

                    _noahDashboardWindow.AlertUpdated?.Invoke(alertGuid, true);

                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Every exception in this method is caught and its message shown, so the user sees that
        /// opening failed.
        /// </summary>
        public void OpenAlert(DashboardAlert dashboardAlert, OpenAlertOption openAlertOption)
        {
            try
            {
                switch (openAlertOption)
                {
                    case OpenAlertOption.OpenUrlInBrowser:
                    {
                        System.Diagnostics.Process.Start(dashboardAlert.Url);
                        break;
                    }

                    case OpenAlertOption.LaunchActionInNoah:
                    {
                        Himsa.Noah.BusinessAPI.Action actionToLaunch = null;

                        // Every action of every session of the current patient is scanned. If
                        // several actions share the alert's ActionID, the last one wins; if none
                        // match, null is passed to LaunchAction. A null ActionID throws here and
                        // ends in the message box below.
                        foreach (Session session in BusinessAPI.CurrentPatient.Sessions)
                        {
                            foreach (Himsa.Noah.BusinessAPI.Action action in session.Actions)
                                if (action.ID == dashboardAlert.ActionID.Value)
                                    actionToLaunch = action;
                        }

                        _noahDashboardWindow.LaunchAction(actionToLaunch, dashboardAlert.ModuleParameter);

                        break;
                    }

                    case OpenAlertOption.LaunchModuleInNoah:
                    {
                        // An alert without a ModuleID does nothing for this option.
                        if (dashboardAlert.ModuleID.HasValue)
                            _noahDashboardWindow.LaunchModule(dashboardAlert.ModuleID.Value, dashboardAlert.ModuleParameter);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public bool GetPatientname(DashboardAlert dashboardAlert, out string patientFirstname, out string patientMiddlename, out string patientLastname)
        {
            try
            {
                // Entries are added only after a miss, so each GUID has at most one entry, and
                // SingleOrDefault returns that entry or null.
                CachedPatientName cachedName = _cachedPatientNames.SingleOrDefault(x => x.GUID == dashboardAlert.PatientGUID);

                if (cachedName == null) // need to read from DB
                {
                    PatientData patientData = BusinessAPI.GetPatient(dashboardAlert.PatientGUID);

                    // Example: two alerts for the same patient cost one GetPatient call, and the
                    // second alert reads the cached entry.
                    cachedName = new CachedPatientName
                    {
                        GUID = patientData.PatientGUID,
                        FirstName = patientData.FirstName,
                        MiddleName = patientData.MiddleName,
                        LastName = patientData.LastName
                    };

                    _cachedPatientNames.Add(cachedName);
                }

                patientFirstname = cachedName.FirstName;
                patientMiddlename = cachedName.MiddleName;
                patientLastname = cachedName.LastName;
            }
            catch (NoahDatabaseException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            // Reaching this line always returns true; any failure comes out as an exception rather
            // than as false.
            return true;
        }

        public IEnumerable<DashboardUser> GetUsers()
        {
            try
            {
                var ret = new List<DashboardUser>();

                // All users are fetched with one Noah4WebGetAdminInformation command. Users whose
                // Name begins with "*#" are left out of the returned list.
                Noah4SystemCommand getAllUsersCmd = new Noah4SystemCommand();
                getAllUsersCmd.Command = Noah4SystemCommandEnum.Noah4WebGetAdminInformation;

                // The as cast yields null if the handler returns anything other than a Noah4User
                // array, including when BusinessAPI is null.
                var users = DatabaseCommandHandler(getAllUsersCmd) as Noah4User[];
                foreach (var user in users)
                {
                    if (!user.Name.StartsWith("*#"))
                    {
                        ret.Add(new DashboardUser { ID = user.ID, Fullname = user.Name });
                    }
                }

                return ret;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void GetUserFullname(int userId, out string userFullname, out string userInitials)
        {
            try
            {
                // Out parameters must be assigned on every path, so both start as null before the
                // lookup.
                userFullname = userInitials = null;

                CachedUsername cachedUsername = _cachedUsernames.SingleOrDefault(x => x.ID == userId);

                if (cachedUsername == null) // need to read from DB
                {
                    Noah4SystemCommand getAllUsersCmd = new Noah4SystemCommand();
                    getAllUsersCmd.Command = Noah4SystemCommandEnum.Noah4WebGetAdminInformation;

                    var users = DatabaseCommandHandler(getAllUsersCmd) as Noah4User[];

                    // Each cache miss fetches the full user list, and only the user with the
                    // matching ID is kept.
                    Noah4User user = users.SingleOrDefault(x => x.ID == userId);

                    // An ID with no matching user is cached as "Unassigned" with the initials
                    // "???". Later calls for that ID return this placeholder without another
                    // database read.
                    if (user == null)
                    {
                        cachedUsername = new CachedUsername
                        {
                            ID = userId,
                            Fullname = "Unassigned",
                            Initials = "???"
                        };

                        _cachedUsernames.Add(cachedUsername);
                    }
                    else
                    {

                        cachedUsername = new CachedUsername
                        {
                            ID = user.ID,
                            Fullname = user.Name,
                            Initials = user.Initials
                        };

                        _cachedUsernames.Add(cachedUsername);
                    }
                }

                if (cachedUsername != null)
                {
                    userFullname = cachedUsername.Fullname;
                    userInitials = cachedUsername.Initials;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BusinessAPI BusinessAPI { get; private set; }

        public int[] GetIdsOfActionsWithFastView(int[] actionIds)
        {
            return new int[0];
        }

        /// <summary>
        /// Wraps the command in an object variable because HandleNoahDataWrapper takes it by ref.
        /// Whatever the variable holds afterwards is returned, and the callers cast it to
        /// Noah4User[].
        /// </summary>
        private object DatabaseCommandHandler(object cmd)
        {
            try
            {
                if (BusinessAPI != null)
                {
                    // call HandleNoahDataWrapper to get Noah4 users
                    object result = cmd;

                    BusinessAPI.HandleNoahDataWrapper(ref result);

                    return result;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IFastViewWindow CreateFastViewWindow()
        {
            // Returns null when no delegate was supplied.
            return _createFastViewWindowDelegate?.Invoke();
        }

        public int GetPatientID(Guid patientGUID)
        {
            try
            {
                return BusinessAPI.GetPatient(patientGUID).ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public object GetIcon(string url, int? actionId, int? moduleId)
        {
            return null;
        }

        public Guid? InitialSelectedAlertGUID { get; private set; }

        /// <summary>
        /// Write-only: the value is stored on the window, not in this service.
        /// </summary>
        public int? ExitPatientID { set { _noahDashboardWindow.ExitPatientID = value; } }

        public void PatientChanged(int patientID)
        {
            // Forwards the ID to the window's callback; nothing happens if no callback was set.
            _noahDashboardWindow.PatientChanged?.Invoke(patientID);
        }

        public void ClearCaches()
        {
            // Replacing both lists means the next GetPatientname or GetUserFullname call for any
            // ID reads from the database again.
            _cachedPatientNames = new List<CachedPatientName>();
            _cachedUsernames = new List<CachedUsername>();
        }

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
    }
}

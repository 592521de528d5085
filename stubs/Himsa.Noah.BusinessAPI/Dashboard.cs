// Stand-in for Noah 4's dashboard alerts: kept in the Noah store (stubs/NoahStore).
using System;
using System.Linq;
using NoahStore;

namespace Himsa.Noah.BusinessAPI
{
    public enum AlertAssignee { All, CurrentUser }

    public class DashboardAlertSearchOptions
    {
        public AlertAssignee Assignee;
        public int? PatientID;
    }

    public class DashboardAlert
    {
        public Guid AlertGUID, PatientGUID;
        public bool IsRead;
        public string Title, Message, Url, ModuleParameter;
        public int? ActionID, ModuleID;
    }

    public partial class BusinessAPI
    {
        public DashboardAlert[] GetDashboardAlerts(DashboardAlertSearchOptions options)
        {
            Store store = Store.Load();
            return store.Alerts.Where(a => !a.Archived
                    && (options.Assignee != AlertAssignee.CurrentUser || a.UserId == store.CurrentUserId)
                    && (!options.PatientID.HasValue || a.PatientId == options.PatientID.Value))
                .Select(a => new DashboardAlert { AlertGUID = a.AlertGUID, PatientGUID = a.PatientGUID, IsRead = a.IsRead,
                    Title = a.Title, Message = a.Message, Url = a.Url, ModuleParameter = a.ModuleParameter,
                    ActionID = a.ActionId, ModuleID = a.ModuleId })
                .ToArray();
        }

        public void UpdateDashboardAlert(DashboardAlert alert)
        {
            changeAlert(alert.AlertGUID, a => { a.IsRead = alert.IsRead; a.Title = alert.Title; a.Message = alert.Message; });
        }

        public void ArchiveDashboardAlert(Guid alertGUID)
        {
            changeAlert(alertGUID, a => a.Archived = true);
        }

        private static void changeAlert(Guid alertGUID, System.Action<StoreAlert> change)
        {
            Store store = Store.Load();
            StoreAlert alert = store.Alerts.Find(a => a.AlertGUID == alertGUID);
            if (alert == null)
                throw new NoahDataInterfaces.NoahDatabaseException("Alert not found: " + alertGUID);
            change(alert);
            store.Save();
        }
    }
}

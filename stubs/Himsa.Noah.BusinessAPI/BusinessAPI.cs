// Stand-in for Noah 4's BusinessAPI: the host side a business system talks to. It reads and
// writes the Noah store (stubs/NoahStore) and hands the business system's own database commands
// and login string to the database provider named in the setting NOAH_DATABASE_PROVIDER (an
// assembly-qualified type name); it does no command work of its own. Once the provider has the
// login string, the current patient's sessions and actions come from it. LicenseInfo is always null.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Himsa.Noah.BusinessLogic;
using Himsa.Noah.Common;
using NoahDataInterfaces.Domain;
using Noah.Interfaces;
using NoahStore;

namespace Himsa.Noah.BusinessAPI
{
    public partial class BusinessAPI
    {
        internal static readonly List<Module> Running = new List<Module>();
        private INoahDataProvider provider;
        private bool loggedIn;

        public bool FastViewsEnabled { get; set; }
        public bool HIPAALogEnabled { get { return false; } }
        public int LanguageID { get { return 1033; } }
        public bool IsDemoLicense { get { return true; } }
        public LicenseInfo LicenseInfo { get { return null; } }
        public event BusinessAPIEventDelegate BusinessAPIEvent;

        public void Initialize(string host, object hostInfo, IBSCallBack callBack, NoahAppType appType)
        {
            provider = DatabaseProvider.Create();
            watchStore();
        }

        public void ModulesCanSetPatient(bool canSet) { }

        public void MobileAppEditPatientsEnable(bool enable) { }

        public bool ValidateLogin(string userName, string password, out int userID)
        {
            StoreUser u = Store.Load().Users.Find(x => (x.Name == userName || x.Id.ToString() == userName) && x.Password == password);
            userID = u != null ? u.Id : -1;
            return u != null;
        }

        public void SetCurrentUserID(int userID)
        {
            Store store = Store.Load();
            store.CurrentUserId = userID;
            store.Save();
        }

        public void SetCurrentPatientID(int patientID, out int currentID)
        {
            Store store = Store.Load();
            store.CurrentPatientId = store.FindPatient(patientID) != null ? patientID : 0;
            store.Save();
            currentID = store.CurrentPatientId;
            if (provider != null)
                provider.SetCurrentPatientID(currentID);
        }

        public Patient CurrentPatient
        {
            get
            {
                Store store = Store.Load();
                StorePatient p = store.FindPatient(store.CurrentPatientId);
                if (p != null && loggedIn)
                    p.Sessions = sessionsOf(p.Id);
                return p == null ? null : new Patient(p, store);
            }
        }

        /// <summary>The patient's sessions, each with its actions, as the database provider gives them.</summary>
        private List<StoreSession> sessionsOf(int patientID)
        {
            NoahDataObjects.Action[] actions = provider.GetActions(patientID);
            return provider.GetSessions(patientID).Select(s => new StoreSession { Id = s.ID, CreateDate = s.CreateDate,
                Actions = actions.Where(a => a.SessionID == s.ID).Select(a => new StoreAction { Id = a.ID, ActionGUID = a.ActionGUID,
                    DataTypeCode = a.DataTypeCode, DataFormat = a.DataFmtStd, DataFormatExt = a.DataFmtExt, PublicData = a.PublicData,
                    PrivateData = a.PrivateData, CreateDate = a.CreateDate, LastModifiedDate = a.LastModifiedDate, Description = a.Description,
                    ModuleId = a.ModuleID, UserInitials = a.UserInitials, ActionGroup = a.ActionGroup, DeviceType = a.DeviceType,
                    Hidden = a.Hidden, Removed = a.Removed, References = new List<int>(a.References ?? new int[0]) }).ToList() }).ToList();
        }

        public User CurrentUser
        {
            get
            {
                Store store = Store.Load();
                StoreUser u = store.FindUser(store.CurrentUserId);
                return u == null ? null : new User { UserID = u.Id, Name = u.Name };
            }
        }

        public PatientData GetPatient(Guid patientGUID)
        {
            StorePatient p = Store.Load().Patients.Find(x => x.PatientGUID == patientGUID);
            if (p == null)
                throw new NoahDataInterfaces.NoahDatabaseException("Patient not found: " + patientGUID);
            return new PatientData { ID = p.Id, PatientGUID = p.PatientGUID, FirstName = p.FirstName, MiddleName = p.MiddleName, LastName = p.LastName };
        }

        public List<Module> Modules
        {
            get { return Store.Load().Modules.Select(m => new Module(m)).ToList(); }
        }

        public List<Module> RunningModules { get { return Running; } }

        public void HIPAALogPatientActivity(HIPAPatientActivityInf activity, string firstName, string lastName, int patientID,
            string text, object data, string middleName, string patientNo)
        {
            Trace.WriteLine(activity + " " + patientID + ": " + text);
        }

        /// <summary>Hands a business system's own database command to the database provider.</summary>
        public void HandleNoahDataWrapper(ref object data)
        {
            providerOrFail().HandleNoahData(ref data);
        }

        /// <summary>Hands the business system's login string to the database provider.</summary>
        public void DataAccessNoLogin(string loginString)
        {
            providerOrFail().DataAccessNoLogin(loginString);
            loggedIn = true;
        }

        private INoahDataProvider providerOrFail()
        {
            if (provider == null)
                throw new InvalidOperationException("BusinessAPI is not initialized");
            return provider;
        }

        public static bool RegisterNoahApp(string company, string appName, NoahAppType appType, string exePath,
            string startIn, string cmdLineArgs, bool isDefault, bool keepCurrentDefault)
        {
            Store store = Store.Load();
            store.Apps.RemoveAll(a => a.Company == company && a.Name == appName);
            bool preferred = isDefault && (!keepCurrentDefault || !store.Apps.Any(a => a.Preferred));
            if (preferred)
                store.Apps.ForEach(a => a.Preferred = false);
            store.Apps.Add(new StoreApp { Company = company, Name = appName, AppType = appType.ToString(), ExePath = exePath,
                StartIn = startIn, CmdLineArgs = cmdLineArgs, Preferred = preferred });
            store.Save();
            return true;
        }

        public static bool UnregisterNoahApp(string company, string appName)
        {
            Store store = Store.Load();
            bool removed = store.Apps.RemoveAll(a => a.Company == company && a.Name == appName) > 0;
            store.Save();
            return removed;
        }
    }
}

// Stand-in for Noah 4's patient database: the ONE store file that both Noah API stand-ins
// (Himsa.Noah.Modules and Himsa.Noah.BusinessAPI) read and write. Linked into each of them.
// An XML file (XmlSerializer); its path is the environment variable NOAH_STORE, or NoahStore.xml
// next to the exe. Classes are public (XmlSerializer needs it); code that references both
// stand-ins and names these types must pick one with an extern alias.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace NoahStore
{
    [XmlRoot("NoahStore")]
    public class Store
    {
        public int CurrentUserId;
        public int CurrentPatientId;
        /// <summary>Set when Noah shuts down: connected modules are told (notification 25).</summary>
        public bool ShuttingDown;
        public List<StoreUser> Users = new List<StoreUser>();
        public List<StorePatient> Patients = new List<StorePatient>();
        public List<StoreModule> Modules = new List<StoreModule>();
        public List<StoreAlert> Alerts = new List<StoreAlert>();
        public List<StoreFastView> FastViews = new List<StoreFastView>();
        public List<StoreApp> Apps = new List<StoreApp>();

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("NOAH_STORE");
                return string.IsNullOrEmpty(path)
                    ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoahStore.xml") : path;
            }
        }

        /// <summary>Reads the store file; an absent file is an empty store.</summary>
        public static Store Load()
        {
            if (!File.Exists(FilePath))
                return new Store();
            using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return (Store)new XmlSerializer(typeof(Store)).Deserialize(fs);
        }

        /// <summary>
        /// Writes a new file beside the store, then renames it over the store (File.Replace is
        /// rename(2) under Mono), so a reader sees the old store or the new one, never a part.
        /// </summary>
        public void Save()
        {
            string temp = FilePath + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (FileStream fs = new FileStream(temp, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                new XmlSerializer(typeof(Store)).Serialize(fs, this);
            if (File.Exists(FilePath))
                File.Replace(temp, FilePath, null);
            else
                File.Move(temp, FilePath);
        }

        public StoreUser FindUser(int id) { return Users.Find(u => u.Id == id); }

        public StorePatient FindPatient(int id) { return Patients.Find(p => p.Id == id); }

        /// <summary>Next free id for a new session or action (ids are unique over the store).</summary>
        public int NextId()
        {
            int max = 0;
            foreach (StorePatient p in Patients)
                foreach (StoreSession s in p.Sessions)
                {
                    max = Math.Max(max, s.Id);
                    foreach (StoreAction a in s.Actions)
                        max = Math.Max(max, a.Id);
                }
            return max + 1;
        }
    }

    public class StoreUser
    {
        public int Id;
        public string Name;
        public string Initials;
        public string Password;
        public List<StoreSetupData> SetupData = new List<StoreSetupData>();
    }

    /// <summary>A module's setup data for one user.</summary>
    public class StoreSetupData
    {
        public int ModuleId;
        public byte[] Data;
    }

    public class StorePatient
    {
        public int Id;
        public Guid PatientGUID;
        public string PatientNo;
        public string FirstName;
        public string MiddleName;
        public string LastName;
        public DateTime BirthDate;
        public short Gender;
        public string Title;
        public string Salutation;
        public string SSNumber;
        public string Email;
        public string Address1;
        public string Address2;
        public string Address3;
        public string Province;
        public string ZipCode;
        public string City;
        public string Country;
        public DateTime CreateDate;
        public string CreatedBy;
        public bool ActivePatient = true;
        public string HomeTelephone, WorkTelephone, MobileTelephone, Insurance1, Insurance2, Referral, Physician, Other1, Other2;
        public List<StoreSession> Sessions = new List<StoreSession>();
        /// <summary>Device serial numbers the business system keeps for the patient.</summary>
        public string DeviceSerialNbrs;
        /// <summary>Visits the business system made from the patient's visit actions.</summary>
        public List<StoreVisit> Visits = new List<StoreVisit>();
    }

    public class StoreSession
    {
        public int Id;
        public DateTime CreateDate;
        public List<StoreAction> Actions = new List<StoreAction>();
    }

    /// <summary>A visit: the date, description and visit XML of a visit action.</summary>
    public class StoreVisit
    {
        public DateTime CreateDate;
        public string Description;
        public string Xml;
    }

    public class StoreAction
    {
        public int Id;
        public Guid ActionGUID;
        public int DataTypeCode;
        public int DataFormat;
        public int DataFormatExt;
        public byte[] PublicData;
        public byte[] PrivateData;
        public DateTime CreateDate;
        public DateTime LastModifiedDate;
        public string Description;
        public int ModuleId;
        public string UserInitials;
        public DateTime ActionGroup;
        public short DeviceType;
        public bool Hidden;
        public bool Removed;
        /// <summary>Ids of the actions this action references.</summary>
        public List<int> References = new List<int>();
    }

    public class StoreModule
    {
        public int Id;
        public string Name;
        public int ManufacturerModuleId;
        public string Version;
        public bool Show = true;
    }

    public class StoreAlert
    {
        public Guid AlertGUID;
        public int UserId;
        public int PatientId;
        public Guid PatientGUID;
        public string Title;
        public string Message;
        public string Url;
        public int? ActionId;
        public int? ModuleId;
        public string ModuleParameter;
        public bool IsRead;
        public bool Archived;
        public DateTime CreateDate;
    }

    public class StoreFastView
    {
        public int PatientId;
        public int ActionId;
        public byte[] Data;
        public int Format;
        public int Version;
        public DateTime CreateDate;
        public DateTime LastModifiedDate;
    }

    /// <summary>A business system registered with Noah (RegisterNoahApp).</summary>
    public class StoreApp
    {
        public string Company;
        public string Name;
        public string AppType;
        public string ExePath;
        public string StartIn;
        public string CmdLineArgs;
        public bool Preferred;
    }
}

// Stand-in for Noah 4's business API records (patients, sessions, actions, modules, users): each
// is read from the Noah store (stubs/NoahStore) when the API hands it out.
using System;
using System.Collections.Generic;
using NoahStore;

namespace Himsa.Noah.BusinessAPI
{
    public class Patient
    {
        public int Id;
        public Guid PatientGUID;
        public short ActivePatient;
        public string PatientNo, FirstName, MiddleName, LastName, Title, Salutation, SSNumber, EMail, CreatedBy;
        public string Address1, Address2, Address3, Province, ZipCode, City, Country;
        public string HomeTelephone, WorkTelephone, MobileTelephone, Insurance1, Insurance2, Referral, Physician, Other1, Other2;
        public short Gender;
        public DateTime BirthDate, CreateDate;
        public Sessions Sessions = new Sessions();

        internal Patient(StorePatient p, Store store)
        {
            Id = p.Id; PatientGUID = p.PatientGUID; ActivePatient = (short)(p.ActivePatient ? 1 : 0);
            PatientNo = p.PatientNo; FirstName = p.FirstName; MiddleName = p.MiddleName; LastName = p.LastName;
            Title = p.Title; Salutation = p.Salutation; SSNumber = p.SSNumber; EMail = p.Email; CreatedBy = p.CreatedBy ?? "";
            Address1 = p.Address1; Address2 = p.Address2; Address3 = p.Address3; Province = p.Province;
            ZipCode = p.ZipCode; City = p.City; Country = p.Country; HomeTelephone = p.HomeTelephone;
            WorkTelephone = p.WorkTelephone; MobileTelephone = p.MobileTelephone; Insurance1 = p.Insurance1;
            Insurance2 = p.Insurance2; Referral = p.Referral; Physician = p.Physician; Other1 = p.Other1; Other2 = p.Other2;
            Gender = p.Gender; BirthDate = p.BirthDate; CreateDate = p.CreateDate;
            foreach (StoreSession s in p.Sessions)
                Sessions.Add(new Session(s, store));
        }
    }

    public class Sessions : List<Session> { }

    public class Actions : List<Action> { }

    public class Session
    {
        public int ID;
        public DateTime CreateDate;
        public Actions Actions = new Actions();

        internal Session(StoreSession s, Store store)
        {
            ID = s.Id; CreateDate = s.CreateDate;
            foreach (StoreAction a in s.Actions)
                Actions.Add(new Action(a, store));
        }
    }

    public class DataType
    {
        public int Code, Format, FormatExt;
    }

    public class Action
    {
        public int ID, ModuleID;
        public Guid ActionGUID;
        public DateTime CreateDate, LastModifiedDate, ActionGroup;
        public string Description, UserInitials;
        public DataType DataType = new DataType();
        public byte[] PublicData, PrivateData;
        public short DeviceType;
        public bool Hidden, Removed;
        public Module Module;
        private Store store;
        private List<int> references;

        private Action() { }

        internal Action(StoreAction a, Store store)
        {
            ID = a.Id; ModuleID = a.ModuleId; ActionGUID = a.ActionGUID; CreateDate = a.CreateDate;
            LastModifiedDate = a.LastModifiedDate; ActionGroup = a.ActionGroup; Description = a.Description;
            UserInitials = a.UserInitials; DataType.Code = a.DataTypeCode; DataType.Format = a.DataFormat;
            DataType.FormatExt = a.DataFormatExt; PublicData = a.PublicData; PrivateData = a.PrivateData;
            DeviceType = a.DeviceType; Hidden = a.Hidden; Removed = a.Removed;
            this.store = store; references = a.References;
            StoreModule m = store.Modules.Find(x => x.Id == a.ModuleId);
            if (m != null)
                Module = new Module(m);
        }

        /// <summary>The actions of the store this action references.</summary>
        public Actions ReferencedActions
        {
            get
            {
                Actions result = new Actions();
                foreach (StorePatient p in store.Patients)
                    foreach (StoreSession s in p.Sessions)
                        result.AddRange(s.Actions.FindAll(a => references.Contains(a.Id)).ConvertAll(a => new Action(a, store)));
                return result;
            }
        }

        /// <summary>
        /// Gives the action with its data in the asked format. The stand-in holds no module to
        /// convert data, so only an action already in that format comes back; otherwise null.
        /// </summary>
        public void ConvertData(int format, out Action converted)
        {
            converted = DataType.Format == format ? (Action)MemberwiseClone() : null;
        }
    }

    public class Module
    {
        public string Name { get; set; }
        public string ModuleVersionNumber { get; set; }
        public string LogoDLLPath { get; set; }
        public int ModuleID { get; set; }
        public int ManufacturerModuleID { get; set; }
        public bool Show { get; set; }

        internal Module(StoreModule m)
        {
            Name = m.Name; ModuleVersionNumber = m.Version; ModuleID = m.Id;
            ManufacturerModuleID = m.ManufacturerModuleId; Show = m.Show;
        }

        /// <summary>Noah starts the module; the stand-in records it as running.</summary>
        public void LaunchWithAction(Action action)
        {
            BusinessAPI.Running.Add(this);
        }
    }

    public class User
    {
        public int UserID;
        public string Name;
    }

    public class LicenseInfo
    {
        public int DaysLeft;
        public string Company, SerialNumber;
    }

    public interface IBSCallBack
    {
        bool Login(out int UserID);
        bool GetPatientIDsByInfo(object PatientInfo, out int[] PatientID);
        bool SetPatientIDByInfo(int[] PatientIDs, out int PatientID);
    }

    public enum NoahAppType { NoahApp_NoahPlus_Client, SelveRenSync }

    /// <summary>How Noah started this program: the stand-in starts no programs.</summary>
    public class LaunchInfo
    {
        public bool StartedFromNoah { get { return AppToConnect.HasValue; } }
        public NoahAppType? AppToConnect;
    }

    public enum BusinessAPIEventType { ActionAdded, ActionUpdated, ModuleDisconnected }

    public interface IBusinessAPIEventArg
    {
        BusinessAPIEventType EventType { get; }
    }

    public delegate void BusinessAPIEventDelegate(IBusinessAPIEventArg arg);

    public enum HIPAPatientActivityInf { DeleteSession, DeleteAction }
}

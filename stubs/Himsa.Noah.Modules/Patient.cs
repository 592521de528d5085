// Stand-in for Noah 4's module API (Himsa.Noah.Modules): user, patient, session and action as
// read from the one Noah store file; SetSetupData and AddNonCurrentAction write back to it.
using System;
using System.Collections.Generic;
using System.Text;
using NoahStore;

namespace Himsa.Noah.Modules
{
    public class User
    {
        private readonly ModuleAPI api;
        private readonly int id;

        internal User(ModuleAPI pApi, StoreUser pUser)
        {
            api = pApi;
            id = pUser.Id;
            Name = pUser.Name;
        }

        public string Name { get; private set; }

        /// <summary>This module's setup data for the user (byte[]), or null when none is saved.</summary>
        public object GetSetupData()
        {
            StoreUser user = api.LoadConnected().FindUser(id);
            StoreSetupData setup = user == null ? null : user.SetupData.Find(s => s.ModuleId == api.ModuleId);
            return setup == null ? null : setup.Data;
        }

        public void SetSetupData(byte[] pData)
        {
            Store store = api.LoadConnected();
            StoreUser user = store.FindUser(id);
            StoreSetupData setup = user.SetupData.Find(s => s.ModuleId == api.ModuleId);
            if (setup == null)
            {
                setup = new StoreSetupData { ModuleId = api.ModuleId };
                user.SetupData.Add(setup);
            }
            setup.Data = pData;
            store.Save();
        }
    }

    public class Patient
    {
        private readonly ModuleAPI api;

        internal Patient(ModuleAPI pApi, StorePatient pPatient)
        {
            api = pApi;
            Id = pPatient.Id;
            FirstName = pPatient.FirstName;
            MiddleName = pPatient.MiddleName;
            LastName = pPatient.LastName;
            BirthDate = pPatient.BirthDate;
            Gender = pPatient.Gender;
            SSNumber = pPatient.SSNumber;
            Title = pPatient.Title;
            Email = pPatient.Email;
            Sessions = new Sessions();
            foreach (StoreSession session in pPatient.Sessions)
                Sessions.Add(new Session(session));
        }

        public int Id { get; private set; }
        public string FirstName { get; private set; }
        public string MiddleName { get; private set; }
        public string LastName { get; private set; }
        public DateTime BirthDate { get; private set; }
        public short Gender { get; private set; }
        public string SSNumber { get; private set; }
        public string Title { get; private set; }
        public string Email { get; private set; }
        public Sessions Sessions { get; private set; }

        /// <summary>
        /// Saves an action of this module for the patient without making it current: it goes into
        /// today's session (a new one when the patient has none today), marked with the module,
        /// the current user's initials and the given action group.
        /// </summary>
        public void AddNonCurrentAction(DateTime pActionGroup, Action pAction)
        {
            Store store = api.LoadConnected();
            StorePatient patient = store.FindPatient(Id);
            // Noah keeps times to the second, so the actions a module saves together share theirs.
            DateTime now = DateTime.Now;
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            StoreSession session = patient.Sessions.Find(s => s.CreateDate.Date == now.Date);
            if (session == null)
            {
                session = new StoreSession { Id = store.NextId(), CreateDate = now };
                patient.Sessions.Add(session);
            }
            StoreUser user = store.FindUser(store.CurrentUserId);
            session.Actions.Add(new StoreAction
            {
                Id = store.NextId(),
                ActionGUID = Guid.NewGuid(),
                DataTypeCode = pAction.DataType.Code,
                DataFormat = pAction.DataType.Format,
                PublicData = pAction.GetPublicData(),
                CreateDate = now,
                LastModifiedDate = now,
                Description = pAction.Description,
                ModuleId = api.ModuleId,
                UserInitials = user == null ? null : user.Initials,
                ActionGroup = pActionGroup,
            });
            store.Save();
        }
    }

    public class Sessions : List<Session> { }

    public class Session
    {
        internal Session(StoreSession pSession)
        {
            Id = pSession.Id;
            CreateDate = pSession.CreateDate;
            Actions = new List<Action>();
            foreach (StoreAction action in pSession.Actions)
                if (!action.Removed)
                    Actions.Add(new Action(action));
        }

        public int Id { get; private set; }
        public DateTime CreateDate { get; private set; }
        public List<Action> Actions { get; private set; }
    }

    public class DataType
    {
        public DataType(int pCode, int pFormat)
        {
            Code = pCode;
            Format = pFormat;
        }

        public int Code { get; private set; }
        public int Format { get; private set; }
    }

    public class Action
    {
        private readonly byte[] publicData;

        /// <summary>A new action a module builds to hand to Noah (AddNonCurrentAction).</summary>
        public Action(int pDataTypeCode, int pDataFormat, string pDescription, DateTime pActionGroup, byte[] pPublicData)
        {
            DataType = new DataType(pDataTypeCode, pDataFormat);
            Description = pDescription;
            ActionGroup = pActionGroup;
            CreateDate = DateTime.Now;
            publicData = pPublicData;
        }

        internal Action(StoreAction pAction)
        {
            Id = pAction.Id;
            CreateDate = pAction.CreateDate;
            Description = pAction.Description;
            UserInitials = pAction.UserInitials;
            ActionGroup = pAction.ActionGroup;
            DataType = new DataType(pAction.DataTypeCode, pAction.DataFormat);
            publicData = pAction.PublicData;
        }

        public int Id { get; private set; }
        public DateTime CreateDate { get; private set; }
        public string Description { get; private set; }
        public string UserInitials { get; private set; }
        public DateTime ActionGroup { get; private set; }
        public DataType DataType { get; private set; }

        public byte[] GetPublicData()
        {
            return publicData;
        }

        /// <summary>
        /// The action's data in another format. The stand-in holds no format converters: data
        /// already in that format is handed back, any other gives null.
        /// </summary>
        public Action ConvertData(int pFormat)
        {
            return DataType.Format == pFormat ? this : null;
        }
    }
}

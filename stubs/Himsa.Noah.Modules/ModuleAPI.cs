// Stand-in for Noah 4's module API (Himsa.Noah.Modules): a module connects, reads the current
// user and patient and adds actions. Everything is read from and written to the one Noah store
// file (stubs/NoahStore). Noah's shutdown is the store's ShuttingDown flag: a connected module
// is told through EventPublisher.Notify (notification 25) on the thread that connected (a
// WinForms timer of that thread's message loop reads the store every second).
using System;
using System.IO;
using System.Windows.Forms;
using NoahStore;

namespace Himsa.Noah.Modules
{
    public interface ICallbackHandler
    {
        bool AcceptToDisconnect();
        bool CanSwitchPatient();
    }

    public class NotifyEventArgs : EventArgs
    {
        public NotifyEventArgs(int pNotification) { Notification = pNotification; }
        public int Notification { get; private set; }
    }

    public class EventPublisher
    {
        public event EventHandler Notify;

        internal void raise(NotifyEventArgs pArgs)
        {
            EventHandler handler = Notify;
            if (handler != null)
                handler(this, pArgs);
        }
    }

    public class ModuleAPI
    {
        private const int NOAH_SHUTDOWN = 25;
        private ICallbackHandler callbackHandler;
        private bool connected;
        private Timer storeWatch;

        public ModuleAPI() { EventPublisher = new EventPublisher(); }

        public EventPublisher EventPublisher { get; private set; }

        internal int ModuleId { get; private set; }

        public void Connect(int pModuleId, ICallbackHandler pCallbackHandler)
        {
            if (connected)
                throw new InvalidOperationException("The module is already connected to Noah.");
            Store store = Store.Load();
            if (store.FindUser(store.CurrentUserId) == null)
                throw new InvalidOperationException("No Noah user is logged in (" + Store.FilePath + ").");
            ModuleId = pModuleId;
            callbackHandler = pCallbackHandler;
            connected = true;
            storeWatch = new Timer();
            storeWatch.Interval = 1000;
            storeWatch.Tick += watchStore;
            storeWatch.Start();
        }

        public void Disconnect()
        {
            connected = false;
            callbackHandler = null;
            if (storeWatch != null)
                storeWatch.Dispose();
            storeWatch = null;
        }

        /// <summary>
        /// Reads the store every second; once Noah is shutting down the module is told.
        /// </summary>
        private void watchStore(object sender, EventArgs e)
        {
            try
            {
                if (!connected || !Store.Load().ShuttingDown)
                    return;
                storeWatch.Stop();
                EventPublisher.raise(new NotifyEventArgs(NOAH_SHUTDOWN));
            }
            catch (Exception exception) when (exception is IOException || exception is InvalidOperationException)
            {
                // The store could not be read: it is read again on the next tick.
            }
        }

        public User CurrentUser
        {
            get
            {
                Store store = LoadConnected();
                StoreUser user = store.FindUser(store.CurrentUserId);
                return user == null ? null : new User(this, user);
            }
        }

        public Patient CurrentPatient
        {
            get
            {
                Store store = LoadConnected();
                StorePatient patient = store.FindPatient(store.CurrentPatientId);
                return patient == null ? null : new Patient(this, patient);
            }
        }

        /// <summary>
        /// Noah's patient selection. With no info Noah asks the user; here the next patient of
        /// the store (after the current one, wrapping round) becomes current. pResult is the id of
        /// the chosen patient, 0 when there is none or the module refuses the switch.
        /// </summary>
        public void SetPatientByInfo(int[] pInfo, out int pResult)
        {
            pResult = 0;
            Store store = LoadConnected();
            if (store.Patients.Count == 0 || !callbackHandler.CanSwitchPatient())
                return;
            int index = store.Patients.FindIndex(p => p.Id == store.CurrentPatientId);
            StorePatient next = store.Patients[(index + 1) % store.Patients.Count];
            store.CurrentPatientId = next.Id;
            store.Save();
            pResult = next.Id;
        }

        internal Store LoadConnected()
        {
            if (!connected)
                throw new InvalidOperationException("The module is not connected to Noah.");
            return Store.Load();
        }
    }
}

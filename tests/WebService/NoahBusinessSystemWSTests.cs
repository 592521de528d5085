/*
 * Runs CEDataServices calls against a local SOAP server and checks what they do to a store file
 * that both sides use. The constructor points NOAH_STORE at a fresh temp file, saves a seeded
 * store there, starts the server and fills a context for the seeded user and patient. Dispose
 * stops the server, restores the earlier variable and deletes the file. Tests either read results
 * back through CEDataServices or reload the store file directly. Failed calls are checked with the
 * CEDataServices helpers that classify a SoapException.
 */
extern alias standin;
using System;
using System.IO;
using System.Web.Services.Protocols;
using SelveRen.Noah.Classes.Services;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.NoahWebServices;
using Xunit;
using Store = standin::NoahStore;

namespace Tests.WebService
{
    /// <summary>
    /// CEDataServices against the NoahBusinessSystemWS stand-in, started on a free loopback port
    /// over a Noah store file (NOAH_STORE) holding one user and a patient with one session of two
    /// actions. Tests that set NOAH_STORE share the "NoahStore" collection so they run one at a time.
    /// </summary>
    [Collection("NoahStore")]
    public class NoahBusinessSystemWSTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file at once, so the path exists before the store is saved
        /// to it.
        /// </summary>
        private readonly string path = Path.GetTempFileName();
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the variable's value
        /// from before the constructor changes it.
        /// </summary>
        private readonly string oldPath = Environment.GetEnvironmentVariable("NOAH_STORE");
        private readonly standin::WebServiceStandIn.SoapServer server;
        private readonly CEContextVO context = new CEContextVO();

        public NoahBusinessSystemWSTests()
        {
            // Set first, before the store is saved and the server started; the tests rely on Save,
            // Load and the server all using this file.
            Environment.SetEnvironmentVariable("NOAH_STORE", this.path);
            Store.Store store = new Store.Store();
            store.Users.Add(new Store.StoreUser { Id = 1, Name = "Anna Berg", Initials = "AB", Password = "noah" });
            Store.StorePatient patient = new Store.StorePatient { Id = 5, FirstName = "Margaret", LastName = "Hill" };
            Store.StoreSession session = new Store.StoreSession { Id = 10, CreateDate = new DateTime(2026, 11, 2) };
            session.Actions.Add(new Store.StoreAction { Id = 11, DataTypeCode = 1, Description = "Audiogram" });
            session.Actions.Add(new Store.StoreAction { Id = 12, DataTypeCode = 2, Description = "Fitting" });
            patient.Sessions.Add(session);
            store.Patients.Add(patient);
            store.Save();

            string siteURL;
            this.server = StandIn.start(out siteURL);
            this.context.siteDomain = siteURL;
            // These match the seeded user and patient 5; WrongPasswordIsRefused changes only the
            // password.
            this.context.userID = 1;
            this.context.userName = "Anna Berg";
            this.context.userPassword = "noah";
            this.context.patientID = 5;
        }

        public void Dispose()
        {
            this.server.stop();
            Environment.SetEnvironmentVariable("NOAH_STORE", this.oldPath);
            File.Delete(this.path);
        }

        [Fact]
        public void FastViewPutIsListedAndFetched()
        {
            // The seeded store has no fast views, so the list starts empty.
            Assert.Empty(CEDataServices.getFastViewActions(this.context, 5));
            CEDataServices.putFastView(this.context, 12, new DateTime(2026, 11, 2), new DateTime(2026, 11, 3), 2, 1, new byte[] { 1, 2, 3 });

            // Only action 12 is listed, and action 11, which has no fast view, gives null rather
            // than an exception.
            Assert.Equal(new[] { 12 }, CEDataServices.getFastViewActions(this.context, 5));
            NoahFastViewVO fastView = CEDataServices.getFastView(this.context, 12);
            Assert.Equal(new byte[] { 1, 2, 3 }, fastView.data);
            Assert.Equal(2, fastView.format);
            // The stored modify time is the second date passed to putFastView.
            Assert.Equal(new DateTime(2026, 11, 3), fastView.modifyDtm);
            Assert.Null(CEDataServices.getFastView(this.context, 11));
        }

        [Fact]
        public void ImportedSessionActionAndReferencesAreInTheStore()
        {
            // A session ID of 0 makes the service create a session and return its new ID;
            // putAction is likewise given 0 and returns the new action's ID.
            int sessionID = CEDataServices.putSession(this.context, 0, 5, new DateTime(2026, 12, 1));
            Guid guid = Guid.NewGuid();
            int actionID = CEDataServices.putAction(this.context, 5, 0, sessionID, new DateTime(2026, 12, 1), false, false,
                new DateTime(2026, 12, 1), 0, 3, 1, "Imported", 0, false, false, new DateTime(2026, 12, 2), 7,
                null, new byte[] { 9 }, false, 1, "AB", guid);
            CEDataServices.putActionReferences(this.context, 5, actionID, new[] { 11 });

            // The store file is reloaded so the saved values are checked directly, not through the
            // service.
            Store.StoreSession session = Store.Store.Load().FindPatient(5).Sessions.Find(s => s.Id == sessionID);
            // The new session holds only the imported action.
            Store.StoreAction action = Assert.Single(session.Actions);
            Assert.Equal(actionID, action.Id);
            Assert.Equal(guid, action.ActionGUID);
            Assert.Equal(new byte[] { 9 }, action.PublicData);
            Assert.Equal(3, action.DataFormat);
            Assert.Equal(new[] { 11 }, action.References);

            // Action 99 does not exist, so the reference is refused with a SoapException that the
            // helper classifies as action-not-found.
            SoapException error = Assert.Throws<SoapException>(() => CEDataServices.putActionReferences(this.context, 5, actionID, new[] { 99 }));
            Assert.True(CEDataServices.isActionNotFoundException(error));
        }

        [Fact]
        public void DatabaseCommandCallsChangeTheStore()
        {
            Assert.Equal(new[] { 5 }, CEDataServices.getUpdatePatients(this.context));
            // A fast view on action 11 lets the later deleteAction show that deleting an action
            // also removes its fast view.
            CEDataServices.putFastView(this.context, 11, DateTime.Now, DateTime.Now, 2, 1, new byte[] { 1 });
            CEDataServices.addActionVisit(this.context, 5, new DateTime(2026, 11, 2), "Visit", "<Visit/>");
            // A second visit with the same date and type replaces the first instead of adding one,
            // leaving only this XML.
            CEDataServices.addActionVisit(this.context, 5, new DateTime(2026, 11, 2), "Visit", "<Visit a=\"1\"/>");
            // The serial-number string is stored exactly as passed, backtick included.
            CEDataServices.putPatient(this.context, 5, "SN1`SN2");
            CEDataServices.deleteAction(this.context, 11, 5);

            Store.Store store = Store.Store.Load();
            Store.StorePatient patient = store.FindPatient(5);
            Assert.Equal(new[] { 12 }, patient.Sessions[0].Actions.ConvertAll(a => a.Id));
            Assert.Empty(store.FastViews);
            Assert.Equal("<Visit a=\"1\"/>", Assert.Single(patient.Visits).Xml);
            Assert.Equal("SN1`SN2", patient.DeviceSerialNbrs);
            Assert.Equal("AB", Assert.Single(CEDataServices.getUsers(this.context)).initials);

            // Deleting session 10 removes the patient's only session; deleting it again fails with
            // a SoapException classified as session-not-found.
            CEDataServices.deleteSession(this.context, 10, 5);
            Assert.Empty(Store.Store.Load().FindPatient(5).Sessions);
            SoapException error = Assert.Throws<SoapException>(() => CEDataServices.deleteSession(this.context, 10, 5));
            Assert.True(CEDataServices.isSessionNotFoundException(error));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            this.context.userPassword = "wrong";
            SoapException error = Assert.Throws<SoapException>(() => CEDataServices.getFastViewActions(this.context, 5));
            // The wrong password comes back as a user-not-found error.
            Assert.True(CEDataServices.isUserNotFoundException(error));
        }
    }
}

/*
 * Runs the client's jobs end to end against a file-backed store and a loopback SOAP server. The
 * constructor points NOAH_STORE at a fresh temp file, seeds it with one user, one module and two
 * patients, saves it, and starts the server. Dispose stops the server, restores the variable and
 * deletes the file. Helpers turn delimiter-joined fields into an encrypted token, which is then
 * decrypted into a context or handed to a BusinessAPI that is put on patient 5, and they wrap
 * Noah4 system commands. Most tests check their results by loading the store again from disk.
 */
extern alias standin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Client.Classes.GUI;
using Client.Classes.Utils;
using Himsa.Noah.BusinessAPI;
using SelveRen.Noah.Classes.Services;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.GPDP.Classes.Utils;
using SelveRen.Noah.GPDP.Classes.Valueholders;
using Tests.WebService;
using Xunit;
using static SelveRen.Noah.Database.GPDP;
using Store = standin::NoahStore;

namespace Tests.Client
{
    /// <summary>
    /// The Client's jobs through the classes they call, against the Noah stand-in (Noah store file
    /// NOAH_STORE, database provider GPDP) and the cloud web service stand-in on a free loopback
    /// port. Patient 5 has a session with an audiogram, a visit and a fitting that references the
    /// audiogram; patient 6 has none.
    /// </summary>
    [Collection("NoahStore")]
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file. xUnit builds a new instance for every test, so
        /// each test seeds and deletes its own store file.
        /// </summary>
        private readonly string path = Path.GetTempFileName();
        /// <summary>
        /// Field initializers run before the constructor body, so this is the caller's value before
        /// the constructor overwrites it. Dispose puts it back.
        /// </summary>
        private readonly string oldPath = Environment.GetEnvironmentVariable("NOAH_STORE");
        private readonly standin::WebServiceStandIn.SoapServer server;
        /// <summary>
        /// Receives the out value of StandIn.start. It is the first field of every token, and
        /// context checks that decryption gives it back as siteDomain.
        /// </summary>
        private readonly string site;

        public ClientTests()
        {
            // Set before Save so that seeding and every later Load in the test use this test's
            // file.
            Environment.SetEnvironmentVariable("NOAH_STORE", path);
            // Selects the GPDP database class by assembly-qualified name. The commands sent
            // through HandleNoahDataWrapper reach it.
            Environment.SetEnvironmentVariable("NOAH_DATABASE_PROVIDER", "SelveRen.Noah.Database.GPDP, SelveRen.Noah");
            // CurrentPatientId 5 is what new BusinessAPI().CurrentPatient in the export tests
            // relies on, since those tests never call SetCurrentPatientID.
            Store.Store store = new Store.Store { CurrentUserId = 1, CurrentPatientId = 5 };
            store.Users.Add(new Store.StoreUser { Id = 1, Name = "Anna Berg", Initials = "AB", Password = "noah" });
            store.Modules.Add(new Store.StoreModule { Id = 7, Name = "Audiometer" });
            Store.StoreSession session = new Store.StoreSession { Id = 10, CreateDate = new DateTime(2026, 11, 2) };
            session.Actions.Add(action(11, 1, "Audiogram", new byte[] { 1, 2 }));
            // The visit action's data is UTF-8 XML. The sync test sends this text back as the
            // visit body.
            session.Actions.Add(action(12, (int)Himsa.Noah.Common.DATATYPEENUM.VISIT, "Visit", System.Text.Encoding.UTF8.GetBytes("<Visit/>")));
            session.Actions.Add(action(13, 14, "Fitting", new byte[] { 3 }));
            // Actions[2] is the fitting (id 13). Giving it a reference to 11 lets the import and
            // delete tests check that references survive.
            session.Actions[2].References.Add(11);
            Store.StorePatient patient = new Store.StorePatient { Id = 5, PatientGUID = Guid.NewGuid(), FirstName = "Margaret", LastName = "Hill", CreatedBy = "AB" };
            patient.Sessions.Add(session);
            store.Patients.Add(patient);
            // Patient 6 has no sessions, so after an import its session list holds exactly one
            // entry and Single() can be used on it.
            store.Patients.Add(new Store.StorePatient { Id = 6, PatientGUID = Guid.NewGuid(), FirstName = "Tom", LastName = "Ward", CreatedBy = "AB" });
            store.Save();
            server = StandIn.start(out site);
        }

        public void Dispose()
        {
            server.stop();
            Environment.SetEnvironmentVariable("NOAH_STORE", oldPath);
            File.Delete(path);
        }

        /// <summary>
        /// Every action gets a new GUID, module 7 and the same initials. The minute of its
        /// CreateDate equals its id, so actions 11, 12 and 13 have distinct timestamps, and the
        /// import test compares all of these fields.
        /// </summary>
        private static Store.StoreAction action(int id, int type, string description, byte[] data)
        {
            return new Store.StoreAction { Id = id, ActionGUID = Guid.NewGuid(), DataTypeCode = type, DataFormat = 500, Description = description,
                PublicData = data, ModuleId = 7, UserInitials = "AB", CreateDate = new DateTime(2026, 11, 2, 9, id, 0), LastModifiedDate = new DateTime(2026, 11, 3, 9, 0, 0),
                ActionGroup = new DateTime(2026, 11, 2) };
        }

        // The token is made with the project's own EncryptionHelper (internal, joined from 007).
        private string token(params string[] fields)
        {
            Type helper = typeof(CEDataServices).Assembly.GetType("Module.Classes.Utils.EncryptionHelper");
            // The fields are joined with TOKEN_DELIMITER and passed as the single argument of the
            // static encrypt method, whose string result is the token.
            return (string)helper.GetMethod("encrypt").Invoke(null, new object[] { string.Join(CEDataServices.TOKEN_DELIMITER, fields) });
        }

        private CEContextVO context(int patientID)
        {
            // Field order is site, user id, user name, password, patient id. The siteDomain assert
            // shows that decryption split the fields in that order.
            CEContextVO result = CEDataServices.decryptContextToken(token(site, "1", "Anna Berg", "noah", patientID.ToString()));
            Assert.Equal(site, result.siteDomain);
            return result;
        }

        /// <summary>Noah as frmMain starts it: the GPDP gets the token, Noah the token's patient.</summary>
        private BusinessAPI noah()
        {
            BusinessAPI api = new BusinessAPI();
            // Uses the SelveRenSync app type. No credentials are given here; access comes from the
            // token on the next line.
            api.Initialize("localhost", null, null, NoahAppType.SelveRenSync);
            // The text after "^" is the display option. Nothing after it means no option, while
            // the latest-results test appends "L".
            api.DataAccessNoLogin(token(site, "1", "Anna Berg", "noah", "5") + "^");
            int patientID;
            api.SetCurrentPatientID(5, out patientID);
            return api;
        }

        private static object command(BusinessAPI pNoah, Noah4SystemCommandEnum pCommand, object pData)
        {
            // The command is boxed as object so it can be passed by ref. The handler replaces it
            // with its reply, so callers cast the returned value to int[] or to a user array
            // rather than to a command.
            object cmd = new Noah4SystemCommand() { Command = pCommand, Data = pData };
            pNoah.HandleNoahDataWrapper(ref cmd);
            return cmd;
        }

        [Fact]
        public void TokenGivesNoahsDatabaseItsContextAndABadTokenIsRefused()
        {
            BusinessAPI api = noah();
            // Both seeded patients are returned in id order.
            Assert.Equal(new[] { 5, 6 }, (int[])command(api, Noah4SystemCommandEnum.GET_SYNC_PATIENT_IDS, null));
            // A single user exists, and the admin information carries its initials.
            Assert.Equal("AB", Assert.Single((SelveRen.Noah.Database.Noah4User[])command(api, Noah4SystemCommandEnum.Noah4WebGetAdminInformation, null)).Initials);

            // A four-field token (no password) is refused with an ArgumentException as soon as it
            // is handed over.
            Assert.Throws<ArgumentException>(() => api.DataAccessNoLogin(token(site, "1", "Anna Berg", "5") + "^"));
            // A five-field token with a wrong password is accepted at this point; the refusal
            // shows only on the next command below.
            api.DataAccessNoLogin(token(site, "1", "Anna Berg", "wrong", "5") + "^");
            Assert.ThrowsAny<Exception>(() => command(api, Noah4SystemCommandEnum.GET_SYNC_PATIENT_IDS, null));
        }

        // Register is internal to Client.exe.
        private static bool register(params string[] args)
        {
            // The args array has the shape of a command line (executable name, then verb), and the
            // call returns whether a register verb was handled.
            return (bool)typeof(ModuleHelper).Assembly.GetType("Client.Classes.Utils.Register").GetMethod("RegisterUnRegisterApp").Invoke(null, new object[] { args });
        }

        [Fact]
        public void RegistersWithNoahAsPreferredAndUnregisters()
        {
            // "fregister" adds one app entry named "Noah Cloud" and marks it preferred.
            Assert.True(register("Client.exe", "fregister"));
            Store.StoreApp app = Assert.Single(Store.Store.Load().Apps);
            Assert.Equal("Noah Cloud", app.Name);
            Assert.True(app.Preferred);

            Assert.True(register("Client.exe", "unregister"));
            Assert.Empty(Store.Store.Load().Apps);
            // An argument that is not a register verb returns false.
            Assert.False(register("Client.exe", "ceurl://x"));
        }

        [Fact]
        public void ExportedPatientImportsBackWithItsSessionsActionsAndFastViews()
        {
            CEContextVO context5 = context(5);
            // Stores a compressed fast view for the fitting action 13 of patient 5.
            // getFastViewActions then lists 13 for the export to mark.
            CEDataServices.putFastView(context5, 13, new DateTime(2026, 11, 2), new DateTime(2026, 11, 3), (int)Himsa.Noah.Common.DATAFORMATENUM.IMAGEV1, 1, CompressionUtils.Compress(new byte[] { 7, 8, 9 }));
            int[] fastViewActions = CEDataServices.getFastViewActions(context5, 5);
            byte[] nhax = NhaxExportUtilsTMP.buildPatientNhaxBytes(context5, new[] { new BusinessAPI().CurrentPatient }, fastViewActions, true);
            // The root's last offset points at the misc section (type 0x204), after the users.
            Assert.Equal(0x204u, BitConverter.ToUInt32(nhax, (int)BitConverter.ToInt64(nhax, 32) + 4));
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, nhax);
            try
            {
                // The same file fails with a wrong password and reads with an empty one; 6 is the
                // patient the data is read for.
                Assert.ThrowsAny<Exception>(() => NhaxImportUtilsTMP.getPatientsFromNHAX(file, "wrong", 6));
                NhaxPatientVO read = Assert.Single(NhaxImportUtilsTMP.getPatientsFromNHAX(file, "", 6));
                Assert.Equal("Hill", read.lastName);
                // importPatient returns the number of actions it wrote: all three from the seeded
                // session.
                Assert.Equal(3, frmImportNHAX.importPatient(context(6), 6, read));
            }
            finally
            {
                File.Delete(file);
            }

            Store.Store store = Store.Store.Load();
            Store.StoreSession exported = store.FindPatient(5).Sessions.Single(), imported = store.FindPatient(6).Sessions.Single();
            Assert.Equal(exported.CreateDate.Date, imported.CreateDate.Date);
            // Each action is flattened to one string of its fields, so descriptions, type, format,
            // all three dates, GUID, initials, module and data must match in order. Only the ids
            // may differ.
            Assert.Equal(exported.Actions.Select(a => a.Description + a.DataTypeCode + a.DataFormat + a.CreateDate + a.LastModifiedDate + a.ActionGroup + a.ActionGUID + a.UserInitials + a.ModuleId + Convert.ToBase64String(a.PublicData)),
                imported.Actions.Select(a => a.Description + a.DataTypeCode + a.DataFormat + a.CreateDate + a.LastModifiedDate + a.ActionGroup + a.ActionGUID + a.UserInitials + a.ModuleId + Convert.ToBase64String(a.PublicData)));
            // References are rewritten to the new ids, so the imported fitting points at the
            // imported audiogram and not at 11.
            Assert.Equal(new[] { imported.Actions[0].Id }, imported.Actions[2].References);
            Store.StoreFastView view = store.FastViews.Single(v => v.PatientId == 6);
            // The fast view moves to patient 6 and to the new id of the fitting, and its data
            // still decompresses to the stored bytes.
            Assert.Equal(imported.Actions[2].Id, view.ActionId);
            Assert.Equal(new byte[] { 7, 8, 9 }, CompressionUtils.Decompress(view.Data));
            Assert.Equal((int)Himsa.Noah.Common.DATAFORMATENUM.IMAGEV1, view.Format);
        }

        [Fact]
        public void ActionsWithoutHiddenImportAndACommentInASessionIsSkipped()
        {
            byte[] nhax = NhaxExportUtilsTMP.buildPatientNhaxBytes(context(5), new[] { new BusinessAPI().CurrentPatient }, null, false);
            // The patient section (after the 40-byte root and its 8-byte header) is UTF-16 XML; it is
            // edited in place, keeping its length: no Hidden attributes, the visit a comment.
            string xml = System.Text.Encoding.Unicode.GetString(nhax, 48, BitConverter.ToInt32(nhax, 40) - 8).Replace("Hidden=\"false\" ", new string(' ', 15));
            System.Text.RegularExpressions.Match visit = System.Text.RegularExpressions.Regex.Match(xml, "<Action UniqueId=\"12\".*?</Action>");
            // The comment is 4 + (L - 7) + 3 = L characters long, so a 100-character visit element
            // becomes a 100-character comment. Offsets after it do not move.
            xml = xml.Remove(visit.Index, visit.Length).Insert(visit.Index, "<!--" + new string(' ', visit.Length - 7) + "-->");
            // The edited XML has as many characters as before, so its UTF-16 bytes overwrite
            // exactly the original section from offset 48.
            System.Text.Encoding.Unicode.GetBytes(xml).CopyTo(nhax, 48);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, nhax);
            try
            {
                NhaxPatientVO read = Assert.Single(NhaxImportUtilsTMP.getPatientsFromNHAX(file, "", 6));
                // Two actions are written: the visit became a comment and is skipped, and the
                // actions without Hidden still import.
                Assert.Equal(2, frmImportNHAX.importPatient(context(6), 6, read));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Equal(new[] { "Audiogram", "Fitting" }, Store.Store.Load().FindPatient(6).Sessions.Single().Actions.Select(a => a.Description));
        }

        [Fact]
        public void FastViewActionIsMarkedAndItsImageShown()
        {
            CEContextVO context5 = context(5);
            MemoryStream png = new MemoryStream();
            new Bitmap(40, 30).Save(png, ImageFormat.Png);
            // The image is a 40 by 30 PNG, compressed and stored as the fast view of the audiogram
            // action 11.
            CEDataServices.putFastView(context5, 11, DateTime.Now, DateTime.Now, (int)Himsa.Noah.Common.DATAFORMATENUM.IMAGEV1, 1, CompressionUtils.Compress(png.ToArray()));

            int[] fastViewActions = CEDataServices.getFastViewActions(context5, 5);
            // Only action 11 carries a fast view, so 12 is not marked.
            Assert.True(NhaxExportUtilsTMP.isFastViewAction(11, fastViewActions));
            Assert.False(NhaxExportUtilsTMP.isFastViewAction(12, fastViewActions));
            using (frmFastView form = new frmFastView(CEDataServices.getFastView(context5, 11)))
            {
                // The picture box is the first child of the form's first control, and it shows the
                // image at its stored size.
                Assert.Equal(new Size(40, 30), ((System.Windows.Forms.PictureBox)form.Controls[0].Controls[0]).Image.Size);
            }
        }

        [Fact]
        public void DeleteActionAndSessionThroughNoahsDatabaseLeaveNoahWithoutThem()
        {
            BusinessAPI api = noah();
            // Removes the visit (12). The fitting moves to index 1 and still references 11.
            command(api, Noah4SystemCommandEnum.DELETE_ACTION, 12);
            Assert.Equal(new[] { 11, 13 }, api.CurrentPatient.Sessions.Single().Actions.Select(a => a.ID));
            Assert.Equal(new[] { 11 }, api.CurrentPatient.Sessions.Single().Actions[1].ReferencedActions.Select(a => a.ID));

            // Deleting session 10 leaves patient 5 with no sessions.
            command(api, Noah4SystemCommandEnum.DELETE_SESSION, 10);
            Assert.Empty(api.CurrentPatient.Sessions);
        }

        [Fact]
        public void LatestResultsLeaveOnlyTheNewerAudiogramAndUntickingShowsBoth()
        {
            Store.Store store = Store.Store.Load();
            // A second session holding audiogram 21 is added. Its ActionGroup is set to the
            // session date, unlike the helper's default.
            Store.StoreSession newer = new Store.StoreSession { Id = 20, CreateDate = new DateTime(2026, 12, 1) };
            newer.Actions.Add(action(21, 1, "Audiogram", new byte[] { 4 }));
            newer.Actions[0].ActionGroup = newer.CreateDate;
            store.FindPatient(5).Sessions.Add(newer);
            store.Save();

            BusinessAPI api = noah();
            // frmMain.setPatient after chkLatestAudio changes: initContext hands Noah the token with
            // getDisplayOption ("L" when ticked, null when not), then the patient is set again.
            Func<string, IEnumerable<int>> actions = option =>
            {
                api.DataAccessNoLogin(token(site, "1", "Anna Berg", "noah", "5") + "^" + option);
                int patientID;
                // Setting patient 0 and then 5 makes the patient load again under the option just
                // given.
                api.SetCurrentPatientID(0, out patientID);
                api.SetCurrentPatientID(5, out patientID);
                return api.CurrentPatient.Sessions.SelectMany(session => session.Actions).Select(a => a.ID);
            };
            // With "L" only the newer audiogram, 21, is kept. The visit and fitting stay, and
            // audiogram 11 is dropped.
            Assert.Equal(new[] { 12, 13, 21 }, actions("L"));
            Assert.Equal(new[] { 11, 12, 13, 21 }, actions(null));
        }

        [Fact]
        public void SyncWritesTheVisitOfAVisitActionAndTheDeviceInfo()
        {
            BusinessAPI api = noah();
            Himsa.Noah.BusinessAPI.Session session = api.CurrentPatient.Sessions.Single();
            Himsa.Noah.BusinessAPI.Action visit = session.Actions[1];
            // The subject frmMain.generateVisit sends for a visit action.
            command(api, Noah4SystemCommandEnum.INSERT_VISIT, session.CreateDate.ToString("d") + "`" + visit.Description + "`" + System.Text.Encoding.UTF8.GetString(visit.PublicData));
            // Serial numbers are sent joined with a backtick and are stored joined with a comma.
            command(api, Noah4SystemCommandEnum.UPDATE_DEVICE_INFO, "SN1`SN2");

            Store.StorePatient patient = Store.Store.Load().FindPatient(5);
            Store.StoreVisit stored = Assert.Single(patient.Visits);
            // The short date string parses back to the session's own date.
            Assert.Equal(new DateTime(2026, 11, 2), stored.CreateDate);
            Assert.Equal("Visit", stored.Description);
            Assert.Equal("<Visit/>", stored.Xml);
            Assert.Equal("SN1,SN2", patient.DeviceSerialNbrs);
        }

        [Fact]
        public void ModuleOrderIsSavedPerUserAndReadBack()
        {
            // Orders are stored per user id and returned in the order saved.
            ModuleHelper.saveModuleOrder(901, new List<int> { 7, 3, 5 });
            ModuleHelper.saveModuleOrder(902, new List<int> { 3 });
            Assert.Equal(new List<int> { 7, 3, 5 }, ModuleHelper.getModuleOrder(901));
            Assert.Equal(new List<int> { 3 }, ModuleHelper.getModuleOrder(902));
            // A user with no saved order gets an empty list.
            Assert.Empty(ModuleHelper.getModuleOrder(903));
        }
    }
}

/*
 * Runs the module against a store file in a temp path named by NOAH_STORE and a local SOAP service
 * started before each test. The tests cover the window's start-up and patient switch, visit export
 * and import, a refused login and converter round trips. The constructor writes two patients and a
 * user whose setup data points the module at the service. The first patient has an audiogram and
 * two impedance actions from one visit, the second one bare audiogram. Dispose stops the service
 * and removes the file. The window test drives real controls through reflection and Invoke; the
 * others call services and converters directly.
 */
extern alias standin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Himsa.Noah.Modules;
using Module;
using Module.Classes.Services;
using Module.Classes.TransferObjects;
using Module.Classes.Utils;
using Module.Classes.ValueHolders;
using NordeVia.PatientServices;
// The store is written through the web service stand-in's copy of the Noah store classes.
using Store = standin::NoahStore.Store;
using StoreAction = standin::NoahStore.StoreAction;
using StorePatient = standin::NoahStore.StorePatient;
using StoreSession = standin::NoahStore.StoreSession;
using StoreSetupData = standin::NoahStore.StoreSetupData;
using StoreUser = standin::NoahStore.StoreUser;
using Xunit;

namespace Tests.NoahModule
{
    /// <summary>
    /// The Module's jobs on a Noah store file the test writes and the web service stand-in on a
    /// free loopback port: the window started as Noah starts it, and the cloud jobs through the
    /// services the window calls. Tests that set NOAH_STORE share the "NoahStore" collection so
    /// they run one at a time.
    /// </summary>
    [Collection("NoahStore")]
    public class ModuleTests : IDisposable
    {
        private const string USER = "anna.berg@clinic.test";
        private const string PASSWORD = "Hear2026";
        private static readonly DateTime VISIT = new DateTime(2026, 12, 1, 9, 0, 0);

        /// <summary>
        /// GetTempFileName creates an empty file with a unique name; writeStore overwrites it and
        /// Dispose deletes it.
        /// </summary>
        private readonly string storeFile = Path.GetTempFileName();
        private readonly standin::WebServiceStandIn.SoapServer server;
        /// <summary>
        /// Texts of dialogs closed by closeDialogs; the tests assert this is empty, so an
        /// unexpected message box fails them with its text.
        /// </summary>
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// writeStore serializes this setup into the store once. A later change, like the wrong
        /// password test makes, reaches only calls that take the object directly.
        /// </summary>
        private readonly UserSetupVO setup = new UserSetupVO();

        public ModuleTests()
        {
            string siteURL;
            // start reports the site URL through its out parameter, and the setup's siteURL takes
            // it below.
            this.server = Tests.WebService.StandIn.start(out siteURL);
            Environment.SetEnvironmentVariable("NOAH_STORE", this.storeFile);
            // The module reads its theme file from the working folder under Mono.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            this.setup.siteURL = siteURL;
            this.setup.userID = USER;
            this.setup.password = PASSWORD;
            this.setup.clinicID = "1";
            this.setup.hearFormUserSetup.databasePwd = "hearform";
            // Must come after the fields above, because the setup XML it stores is generated from
            // them.
            writeStore();
        }

        public void Dispose()
        {
            this.server.stop();
            Environment.SetEnvironmentVariable("NOAH_STORE", null);
            File.Delete(this.storeFile);
        }

        private void writeStore()
        {
            // These IDs make the first user and first patient current, which is what the window
            // test expects to see at start.
            Store store = new Store();
            store.CurrentUserId = 1;
            store.CurrentPatientId = 1;
            StoreUser user = new StoreUser { Id = 1, Name = "Anna Berg", Initials = "AB" };
            // Stored under frmMain.MODULE_ID, the same ID connect uses, so getUserSetup can read
            // it back.
            user.SetupData.Add(new StoreSetupData { ModuleId = frmMain.MODULE_ID, Data = Encoding.UTF8.GetBytes(UserSetupHelper.generateUserSetupXML(this.setup)) });
            store.Users.Add(user);
            StorePatient margaret = new StorePatient { Id = 1, FirstName = "Margaret", LastName = "Hill", BirthDate = new DateTime(1948, 3, 14) };
            StoreSession session = new StoreSession { Id = 10, CreateDate = VISIT };
            // Codes 1, 15 and 16 go with the audiogram and the left and right impedance
            // descriptions. The audiogram has a left air point of 30 at 1000 Hz and a masked point
            // of 55 (masking 35) at 4000 Hz. The export test reads these back as ac3, ac6 and
            // ac6Masked.
            session.Actions.Add(buildAction(11, 1, "Audiogram", VISIT,
                "<HIMSAAudiometricStandard><ToneThresholdAudiogram><AudMeasurementConditions><StimulusSignalOutput>AirConductorLeft</StimulusSignalOutput></AudMeasurementConditions>"
                + "<TonePoints><StimulusFrequency>1000</StimulusFrequency><StimulusLevel>30</StimulusLevel></TonePoints>"
                + "<TonePoints><StimulusFrequency>4000</StimulusFrequency><StimulusLevel>55</StimulusLevel><MaskingFrequency>4000</MaskingFrequency><MaskingLevel>35</MaskingLevel></TonePoints>"
                + "</ToneThresholdAudiogram></HIMSAAudiometricStandard>"));
            session.Actions.Add(buildAction(12, 15, "Impedance Left", VISIT, "<AcousticImpedanceCompleteMeasurement><TympanogramTest><Result>A</Result></TympanogramTest></AcousticImpedanceCompleteMeasurement>"));
            session.Actions.Add(buildAction(13, 16, "Impedance Right", VISIT, "<AcousticImpedanceCompleteMeasurement><TympanogramTest><Result>B</Result></TympanogramTest></AcousticImpedanceCompleteMeasurement>"));
            margaret.Sessions.Add(session);
            StorePatient robert = new StorePatient { Id = 2, FirstName = "Robert", LastName = "Miles", BirthDate = new DateTime(1955, 7, 2) };
            // The second patient's session is 28 days earlier and holds only an audiogram, so
            // after the switch the impedance list is empty.
            session = new StoreSession { Id = 20, CreateDate = VISIT.AddDays(-28) };
            session.Actions.Add(buildAction(21, 1, "Audiogram", VISIT.AddDays(-28), "<HIMSAAudiometricStandard />"));
            robert.Sessions.Add(session);
            store.Patients.Add(margaret);
            store.Patients.Add(robert);
            store.Save();
        }

        private static StoreAction buildAction(int pId, int pCode, string pDescription, DateTime pDate, string pXml)
        {
            // ActionGroup is set to the action's date, so the three actions of the first session
            // share one value; every action uses data format 500.
            return new StoreAction { Id = pId, DataTypeCode = pCode, DataFormat = 500, Description = pDescription, CreateDate = pDate, ActionGroup = pDate, UserInitials = "AB", PublicData = Encoding.UTF8.GetBytes(pXml) };
        }

        private static T control<T>(frmMain pForm, string pName)
        {
            // Reads a private frmMain field by name; a misspelt name makes GetField return null
            // and the call throw.
            return (T) typeof(frmMain).GetField(pName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pForm);
        }

        /// <summary>
        /// Runs pCall on the window's thread.
        /// </summary>
        private static T onWindow<T>(Control pWindow, Func<T> pCall)
        {
            // Control.Invoke blocks until the delegate has run on the thread that owns the
            // window's handle, and returns its result as an object, hence the cast.
            return (T) pWindow.Invoke(pCall);
        }

        /// <summary>
        /// Waits until pDone holds on the window's thread. A dialog the module opens meanwhile is
        /// recorded and closed, so a failure shows up as its text rather than a hang.
        /// </summary>
        private void waitFor(frmMain pWindow, Func<bool> pDone)
        {
            // A timeout raises nothing here; the loop just stops, and the assertions that follow
            // report the state reached.
            DateTime end = DateTime.Now.AddSeconds(30);
            // closeDialogs runs inside the same Invoke as the check, on the window's thread,
            // before the condition is tested.
            while (DateTime.Now < end && !onWindow(pWindow, () => { closeDialogs(); return pDone(); }))
            {
                Thread.Sleep(100);
            }
        }

        private void closeDialogs()
        {
            // The open forms are copied into a list first because closing a form removes it from
            // Application.OpenForms while the loop runs.
            foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                // The main window and hidden forms are skipped; only visible other forms count as
                // dialogs.
                if (!(open is frmMain) && open.Visible)
                {
                    this.dialogs.Add(open.GetType().Name + ": " + describe(open));
                    open.Close();
                }
            }
        }

        private static string describe(Control pControl)
        {
            // Gathers the control's text and then, depth first, the texts of all its children, so
            // a message box's label text is recorded too.
            StringBuilder text = new StringBuilder(pControl.Text);
            foreach (Control child in pControl.Controls)
            {
                text.Append(" ").Append(describe(child));
            }
            return text.ToString();
        }

        [Fact]
        public void StartListsCurrentPatientsActionsAndCloudMatchAndChangePatientSwitches()
        {
            // Started as Noah starts a module: the exe's Main runs the window on its own thread.
            Thread module = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(frmMain).Assembly.Location));
            // WinForms windows need a single-threaded apartment.
            module.SetApartmentState(ApartmentState.STA);
            // Mono posts the quit message to the first WinForms thread of the process, which in a
            // test run may be another test's; the window closing is what is checked.
            module.IsBackground = true;
            module.Start();
            frmMain form = null;
            // Polls up to 300 times at 100 ms, about 30 seconds, until the window exists and has a
            // handle, which Invoke needs.
            for (int i = 0; i < 300 && (form == null || !form.IsHandleCreated); i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
            }
            Assert.NotNull(form);
            try
            {
                ListBox audiograms = control<ListBox>(form, "lstActions");
                ListBox impedances = control<ListBox>(form, "lstImpedance");
                TreeView cloudPatients = control<TreeView>(form, "tvCEPatients");
                Label patientName = control<Label>(form, "lblPatientName");
                // The transfer panel comes back when the start's work is done.
                waitFor(form, () => cloudPatients.Nodes.Count > 0 && form.pnlTransfer.Visible);

                Assert.Empty(this.dialogs);
                Assert.Equal("Patient: Margaret Hill", onWindow(form, () => patientName.Text));
                Assert.Equal("Date of Birth: " + DateHelper.convertToUserDateFormat(new DateTime(1948, 3, 14)), onWindow(form, () => control<Label>(form, "lblPatientDOB").Text));
                // The first patient's three actions form one group, which shows as the audiogram's
                // date and name, with both impedances attached.
                ActionGroupVO group = (ActionGroupVO) Assert.Single(onWindow(form, () => audiograms.Items.Cast<object>().ToArray()));
                Assert.Equal(11, group.audiogram.action.Id);
                Assert.Equal(12, group.leftImpedance.action.Id);
                Assert.Equal(13, group.rightImpedance.action.Id);
                Assert.Equal(DateHelper.convertToFullUserDateFormat(VISIT) + ": Audiogram", group.ToString());
                // Both impedances are listed, the last one enumerated on top, and the audiogram
                // selected at start preselects its group's two.
                Assert.Equal(new[] { 13, 12 }, onWindow(form, () => impedances.Items.Cast<ActionVO>().Select(a => a.action.Id).ToArray()));
                Assert.Equal(2, onWindow(form, () => impedances.SelectedIndices.Count));
                Assert.True(onWindow(form, () => control<TabControl>(form, "tbPatients").SelectedTab.Visible));
                // The cloud tree is filled from the service's patient search; its first node
                // starts with the patient number and name.
                Assert.StartsWith("P-1001 - Margaret Hill", onWindow(form, () => cloudPatients.Nodes[0].Text));

                // The click goes through Invoke because controls may be touched only from the
                // window's thread; returning true just fits onWindow's Func.
                onWindow(form, () => { control<Button>(form, "btnChangePatient").PerformClick(); return true; });
                // The name label changing and the transfer panel coming back mark the end of the
                // switch.
                waitFor(form, () => patientName.Text != "Patient: Margaret Hill" && form.pnlTransfer.Visible);

                Assert.Empty(this.dialogs);
                Assert.Equal("Patient: Robert Miles", onWindow(form, () => patientName.Text));
                Assert.Equal(21, ((ActionGroupVO) Assert.Single(onWindow(form, () => audiograms.Items.Cast<object>().ToArray()))).audiogram.action.Id);
                Assert.Empty(onWindow(form, () => impedances.Items.Cast<object>().ToArray()));
                // Reading the store file back shows that the switch was saved as the current
                // patient.
                Store stored = Store.Load();
                Assert.Equal(2, stored.CurrentPatientId);

                // Noah shutting down tells the module (notification 25): it disconnects and closes.
                stored.ShuttingDown = true;
                stored.Save();
                // Waits up to ten seconds for the window to be disposed after the shutdown flag is
                // saved.
                for (int i = 0; i < 100 && !form.IsDisposed; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(form.IsDisposed, "The module did not close on Noah's shutdown notice.");
                Assert.Null(control<ModuleAPI>(form, "ModuleAPI"));
            }
            finally
            {
                // A window still open is closed through Invoke so the module's thread can leave
                // its message loop before the ten-second join.
                if (!form.IsDisposed)
                {
                    onWindow(form, () => { form.Close(); return true; });
                }
                module.Join(10000);
            }
        }

        /// <summary>
        /// Answers yes to both questions, so neither a disconnect nor a patient switch is refused.
        /// </summary>
        private class Callbacks : ICallbackHandler
        {
            public bool AcceptToDisconnect() { return true; }
            public bool CanSwitchPatient() { return true; }
        }

        private ModuleAPI connect()
        {
            ModuleAPI api = new ModuleAPI();
            // Connecting under frmMain.MODULE_ID gives access to the setup data writeStore saved
            // under that ID.
            api.Connect(frmMain.MODULE_ID, new Callbacks());
            return api;
        }

        private PatientVO findMargaret(ModuleAPI pApi, UserSetupVO pSetup)
        {
            PatientVO criteria = new PatientVO { firstName = "Margaret", lastName = "Hill", birthdate = "03/14/1948" };
            // Searches the service by first name, last name and month-first birth date;
            // Assert.Single fails unless exactly one patient matches.
            return Assert.Single(CEServices.getPatients(pApi, pSetup, criteria, false, false));
        }

        [Fact]
        public void ExportSendsTheAudiogramAndImpedanceAsAVisitThatSearchFinds()
        {
            ModuleAPI api = connect();
            // The setup is read back from the store through the API rather than taken from
            // this.setup, so the stored XML is what the services use.
            UserSetupVO stored = UserSetupHelper.getUserSetup(api);
            PatientVO patient = findMargaret(api, stored);
            List<Himsa.Noah.Modules.Action> actions = api.CurrentPatient.Sessions[0].Actions;
            ActionGroupVO group = new ActionGroupVO();
            // The actions are in the order writeStore added them: audiogram, left impedance, right
            // impedance.
            group.audiogram = new ActionVO(actions[0]);
            group.leftImpedance = new ActionVO(actions[1]);
            group.rightImpedance = new ActionVO(actions[2]);

            // The visit's page is opened last; Mono cannot start a browser for an http address.
            Exception browser = Record.Exception(() => CEServices.exportVisit(stored, patient, null, group, 1));
            Assert.True(browser == null || browser is Win32Exception, "" + browser);

            // The export is checked by searching again and picking the visit on the test's visit
            // date, not by what exportVisit returns.
            VisitVO sent = Assert.Single(findMargaret(api, stored).visits, v => v.visitDtm.Date == VISIT.Date);
            Assert.Equal(30m, sent.leftAudiogramProf.ac3);
            Assert.Equal(55m, sent.leftAudiogramProf.ac6);
            Assert.Equal(35m, sent.leftAudiogramProf.ac6Masked);
            // The 1000 Hz point had no masking, so ac3Masked carries the no-value constant.
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, sent.leftAudiogramProf.ac3Masked);
            Assert.Equal("A", sent.leftAudiogramProf.tympanometryType);
            Assert.Equal("B", sent.rightAudiogramProf.tympanometryType);
        }

        [Fact]
        public void ImportAddsTheVisitAsNoahActionsWhoseXmlCarriesItsValues()
        {
            ModuleAPI api = connect();
            UserSetupVO stored = UserSetupHelper.getUserSetup(api);
            // The service must hold exactly one visit for this patient, and that visit is the one
            // imported.
            VisitVO visit = Assert.Single(findMargaret(api, stored).visits);

            CEServices.importVisit(api, stored, visit, CEServices.retrieveAudiometer(stored, visit));

            // Session 10 is the one writeStore created, so the only other session is the one the
            // import added.
            Himsa.Noah.Modules.Session added = Assert.Single(api.CurrentPatient.Sessions, s => s.Id != 10);
            Assert.Equal(new[] { 1, 15, 16 }, added.Actions.Select(a => a.DataType.Code).ToArray());
            Assert.All(added.Actions, a => Assert.Equal(500, a.DataType.Format));
            // Converting the new actions back into a visit checks that the XML written to the
            // store carries the service's values, not just that actions exist.
            VisitVO back = AudiogramConverter.convertActionToVisit(new ActionVO(added.Actions[0]), new ActionVO(added.Actions[1]), new ActionVO(added.Actions[2]));
            Assert.Equal(visit.visitDtm.Date, back.visitDtm.Date);
            Assert.Equal(45m, back.leftAudiogramProf.ac4);
            Assert.Equal(70m, back.leftAudiogramProf.ac8);
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, back.leftAudiogramProf.ac7);
            Assert.Equal(20m, back.leftAudiogramProf.bc2);
            Assert.Equal(40m, back.rightAudiogramProf.ac6Masked);
            Assert.Equal(75m, back.rightAudiogramProf.ac8);
            Assert.Equal("A[s]", back.rightAudiogramProf.tympanometryType);
            Assert.Equal("-40", back.rightAudiogramProf.pressure);
            // Parsing with the invariant culture keeps the check independent of the machine's
            // decimal separator.
            Assert.Equal(0.7m, decimal.Parse(back.leftAudiogramProf.compliance, CultureInfo.InvariantCulture));
            Assert.Equal("226 Hz", back.probeTone);
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheServicesMessage()
        {
            // Only this.setup changes, not the stored setup, since testConfiguration takes the
            // object directly.
            this.setup.password = "wrong";
            SoapException refused = Assert.Throws<SoapException>(() => CEServices.testConfiguration(this.setup));
            Assert.Contains("Invalid user ID or password", refused.Message);
        }

        private static VisitVO buildVisit(DateTime pDate)
        {
            VisitVO visit = new VisitVO();
            visit.visitDtm = pDate;
            // Both ears start from the default audiogram, so each test sets only the fields it
            // checks.
            visit.leftAudiogramProf = CEServiceHelper.buildDefaultAudiogram();
            visit.rightAudiogramProf = CEServiceHelper.buildDefaultAudiogram();
            return visit;
        }

        [Fact]
        public void MaskedNoResponseAndBinauralPointsSurviveImportAndExport()
        {
            VisitVO visit = buildVisit(VISIT);
            AudiogramProfVO left = visit.leftAudiogramProf, right = visit.rightAudiogramProf;
            left.ac3 = 50;
            left.ac3Masked = 35;
            left.isAC8NR = true;
            left.binauralbc2 = 20;
            left.sfu4 = right.sfu4 = 30;
            left.binauralSFU = right.binauralSFU = true;
            right.srt = "35";
            right.masking = "20";
            right.contralateral2 = "Abs";
            right.ipsilateral2 = "95";

            // The round trip reads the converted actions straight back, with no service involved.
            ActionGroupVO group = VisitConverter.convertVisitToAction(visit, new AudiometerVO { acMaxLevel = 120, bcMaxLevel = 70 });
            VisitVO back = AudiogramConverter.convertActionToVisit(group.audiogram, group.leftImpedance, group.rightImpedance);

            // The left profile sets no impedance fields and gets no left impedance action, while
            // the right's reflex values return through its impedance.
            Assert.Null(group.leftImpedance.action);
            Assert.Equal(50m, back.leftAudiogramProf.ac3);
            Assert.Equal(35m, back.leftAudiogramProf.ac3Masked);
            // ac2 was never set, so its masked value comes back as the no-value constant rather
            // than zero.
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, back.leftAudiogramProf.ac2Masked);
            // A no-response without a level is sent at the audiometer's maximum.
            Assert.True(back.leftAudiogramProf.isAC8NR);
            Assert.Equal(120m, back.leftAudiogramProf.ac8);
            Assert.Equal(20m, back.leftAudiogramProf.binauralbc2);
            // A binaural bone value set on the left ear is not copied to the right.
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, back.rightAudiogramProf.binauralbc2);
            Assert.Equal(30m, back.rightAudiogramProf.sfu4);
            Assert.True(back.rightAudiogramProf.binauralSFU);
            Assert.Equal("35", back.rightAudiogramProf.srt);
            Assert.Equal("20", back.rightAudiogramProf.masking);
            Assert.Equal("Abs", back.rightAudiogramProf.contralateral2);
            Assert.Equal("95", back.rightAudiogramProf.ipsilateral2);
        }

        [Fact]
        public void ExportSendsARightEarSDTToTheRightEarAndNoahsNoValueAndUnconvertedFormatsAsNoValue()
        {
            string xml = "<HIMSAAudiometricStandard><ToneThresholdAudiogram><AudMeasurementConditions><StimulusSignalOutput>AirConductorRight</StimulusSignalOutput></AudMeasurementConditions>"
                + "<TonePoints><StimulusFrequency>1000</StimulusFrequency><StimulusLevel>25</StimulusLevel></TonePoints>"
                + "<TonePoints><StimulusFrequency>6000</StimulusFrequency><StimulusLevel>" + AudiogramConverter.NOAH_THRESHOLD_NO_VALUE + "</StimulusLevel></TonePoints></ToneThresholdAudiogram>"
                + "<SpeechDiscriminationAudiogram><AudMeasurementConditions><StimulusSignalOutput>AirConductorRight</StimulusSignalOutput><SpeechThresholdType>SDT</SpeechThresholdType></AudMeasurementConditions>"
                + "<SpeechDiscriminationPoints><StimulusLevel>20</StimulusLevel></SpeechDiscriminationPoints></SpeechDiscriminationAudiogram></HIMSAAudiometricStandard>";
            Himsa.Noah.Modules.Action audiogram = new Himsa.Noah.Modules.Action(1, 500, "Audiogram", VISIT, Encoding.UTF8.GetBytes(xml));
            // Empty ActionVOs take the place of both impedances, so only the audiogram
            // contributes.
            VisitVO visit = AudiogramConverter.convertActionToVisit(new ActionVO(audiogram), new ActionVO(), new ActionVO());

            // The right 1000 Hz point lands in ac3. The 6000 Hz point, which holds the host's
            // no-value constant, comes out as ac7 with the service's no-value constant.
            Assert.Equal(25m, visit.rightAudiogramProf.ac3);
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, visit.rightAudiogramProf.ac7);
            // The SDT speech threshold lands in sat, on the right ear only.
            Assert.Equal("20", visit.rightAudiogramProf.sat);
            Assert.Null(visit.leftAudiogramProf.sat);

            // A newer format that Noah cannot convert to 500 leaves the audiogram out of the visit.
            audiogram = new Himsa.Noah.Modules.Action(1, 501, "Audiogram", VISIT, Encoding.UTF8.GetBytes(xml));
            visit = AudiogramConverter.convertActionToVisit(new ActionVO(audiogram), new ActionVO(), new ActionVO());
            // With format 501 the 1000 Hz point is not read, so ac3 keeps the no-value default.
            Assert.Equal(AudiogramConverter.SELVEREN_THRESHOLD_NO_VALUE, visit.rightAudiogramProf.ac3);
        }

        [Fact]
        public void DatesShowInTheUsersFormatAndTheVisitDateTagDecidesTheVisitDate()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // en-GB puts the day first, so these results differ visibly from the month-first
                // system format.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Assert.Equal("14/03/1948", DateHelper.convertToUserDateFormat("03/14/1948"));
                Assert.Equal("03/14/1948", DateHelper.convertToSystemDateFormat("14/03/1948"));
                Assert.False(DateHelper.isValidDate(DateTime.MinValue));
                // Even under en-GB a day-first string fails isValidDate, as does
                // DateTime.MinValue.
                Assert.False(DateHelper.isValidDate("14/03/1948"));

                VisitVO visit = buildVisit(new DateTime(2026, 3, 4));
                visit.leftAudiogramProf.ac1 = 10;
                ActionGroupVO group = VisitConverter.convertVisitToAction(visit, new AudiometerVO());
                // The description carries the visit date in the user's format, and buildCreateDate
                // recovers the date from that tag.
                Assert.Equal("Audiogram [Visit Date: 04/03/2026]", group.audiogram.action.Description);
                Assert.Equal(new DateTime(2026, 3, 4), AudiogramConverter.buildCreateDate(group.audiogram, group.leftImpedance, group.rightImpedance));
            }
            finally
            {
                // Restoring the culture keeps later tests on this thread unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

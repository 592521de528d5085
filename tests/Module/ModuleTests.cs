extern alias standin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Module;
using Module.Classes.Utils;
using Module.Classes.ValueHolders;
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
    /// The Module window started as Noah starts it, on a Noah store file the test writes and the
    /// web service stand-in on a free loopback port. Tests that set NOAH_STORE share the
    /// "NoahStore" collection so they run one at a time.
    /// </summary>
    [Collection("NoahStore")]
    public class ModuleStartTests : IDisposable
    {
        private const string USER = "anna.berg@clinic.test";
        private const string PASSWORD = "Hear2026";
        private static readonly DateTime VISIT = new DateTime(2026, 11, 2, 10, 30, 0);

        private readonly string storeFile = Path.GetTempFileName();
        private readonly standin::WebServiceStandIn.SoapServer server;
        private readonly List<string> dialogs = new List<string>();

        public ModuleStartTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            this.server = standin::WebServiceStandIn.Program.start(port, standin::WebServiceStandIn.SeedData.load(seed));
            Environment.SetEnvironmentVariable("NOAH_STORE", this.storeFile);
            // The module reads its theme file from the working folder under Mono.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            writeStore("http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            this.server.stop();
            Environment.SetEnvironmentVariable("NOAH_STORE", null);
            File.Delete(this.storeFile);
        }

        private void writeStore(string pSiteURL)
        {
            UserSetupVO setup = new UserSetupVO();
            setup.siteURL = pSiteURL;
            setup.userID = USER;
            setup.password = PASSWORD;
            setup.clinicID = "1";
            setup.hearFormUserSetup.databasePwd = "hearform";
            Store store = new Store();
            store.CurrentUserId = 1;
            store.CurrentPatientId = 1;
            StoreUser user = new StoreUser { Id = 1, Name = "Anna Berg", Initials = "AB" };
            user.SetupData.Add(new StoreSetupData { ModuleId = frmMain.MODULE_ID, Data = Encoding.UTF8.GetBytes(UserSetupHelper.generateUserSetupXML(setup)) });
            store.Users.Add(user);
            StorePatient margaret = new StorePatient { Id = 1, FirstName = "Margaret", LastName = "Hill", BirthDate = new DateTime(1948, 3, 14) };
            StoreSession session = new StoreSession { Id = 10, CreateDate = VISIT };
            session.Actions.Add(buildAction(11, 1, "Audiogram", VISIT,
                "<HIMSAAudiometricStandard><ToneThresholdAudiogram><AudMeasurementConditions><StimulusSignalOutput>AirConductorLeft</StimulusSignalOutput></AudMeasurementConditions>"
                + "<TonePoints><StimulusFrequency>1000</StimulusFrequency><StimulusLevel>30</StimulusLevel></TonePoints></ToneThresholdAudiogram></HIMSAAudiometricStandard>"));
            session.Actions.Add(buildAction(12, 15, "Impedance Left", VISIT, "<AcousticImpedanceCompleteMeasurement><TympanogramTest><Result>A</Result></TympanogramTest></AcousticImpedanceCompleteMeasurement>"));
            session.Actions.Add(buildAction(13, 16, "Impedance Right", VISIT, "<AcousticImpedanceCompleteMeasurement><TympanogramTest><Result>B</Result></TympanogramTest></AcousticImpedanceCompleteMeasurement>"));
            margaret.Sessions.Add(session);
            StorePatient robert = new StorePatient { Id = 2, FirstName = "Robert", LastName = "Miles", BirthDate = new DateTime(1955, 7, 2) };
            session = new StoreSession { Id = 20, CreateDate = VISIT.AddDays(-28) };
            session.Actions.Add(buildAction(21, 1, "Audiogram", VISIT.AddDays(-28), "<HIMSAAudiometricStandard />"));
            robert.Sessions.Add(session);
            store.Patients.Add(margaret);
            store.Patients.Add(robert);
            store.Save();
        }

        private static StoreAction buildAction(int pId, int pCode, string pDescription, DateTime pDate, string pXml)
        {
            return new StoreAction { Id = pId, DataTypeCode = pCode, DataFormat = 500, Description = pDescription, CreateDate = pDate, ActionGroup = pDate, UserInitials = "AB", PublicData = Encoding.UTF8.GetBytes(pXml) };
        }

        private static T control<T>(frmMain pForm, string pName)
        {
            return (T) typeof(frmMain).GetField(pName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pForm);
        }

        /// <summary>
        /// Runs pCall on the window's thread.
        /// </summary>
        private static T onWindow<T>(Control pWindow, Func<T> pCall)
        {
            return (T) pWindow.Invoke(pCall);
        }

        /// <summary>
        /// Waits until pDone holds on the window's thread. A dialog the module opens meanwhile is
        /// recorded and closed, so a failure shows up as its text rather than a hang.
        /// </summary>
        private void waitFor(frmMain pWindow, Func<bool> pDone)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end && !onWindow(pWindow, () => { closeDialogs(); return pDone(); }))
            {
                Thread.Sleep(100);
            }
        }

        private void closeDialogs()
        {
            foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!(open is frmMain) && open.Visible)
                {
                    this.dialogs.Add(open.GetType().Name + ": " + describe(open));
                    open.Close();
                }
            }
        }

        private static string describe(Control pControl)
        {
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
            module.SetApartmentState(ApartmentState.STA);
            module.Start();
            frmMain form = null;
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
                Assert.StartsWith("P-1001 - Margaret Hill", onWindow(form, () => cloudPatients.Nodes[0].Text));

                onWindow(form, () => { control<Button>(form, "btnChangePatient").PerformClick(); return true; });
                waitFor(form, () => patientName.Text != "Patient: Margaret Hill" && form.pnlTransfer.Visible);

                Assert.Empty(this.dialogs);
                Assert.Equal("Patient: Robert Miles", onWindow(form, () => patientName.Text));
                Assert.Equal(21, ((ActionGroupVO) Assert.Single(onWindow(form, () => audiograms.Items.Cast<object>().ToArray()))).audiogram.action.Id);
                Assert.Empty(onWindow(form, () => impedances.Items.Cast<object>().ToArray()));
                Assert.Equal(2, Store.Load().CurrentPatientId);
            }
            finally
            {
                onWindow(form, () => { form.Close(); return true; });
                module.Join(10000);
            }
        }
    }
}

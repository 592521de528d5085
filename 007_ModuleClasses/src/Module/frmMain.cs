/*
 * Main window of a Noah module that copies audiogram and tympanometry actions of the current Noah
 * patient to and from an external patient list on the CE, HF or SH tab. Load starts a one-shot
 * timer whose tick connects to Noah, reads the user setup, arranges the tabs and fills the Noah
 * lists and the matching patient tree. Export and import branch on the visible tab, build an
 * ActionGroupVO from the list selections and pass it, with the tree node's patient or visit, to
 * CEServices, HFServices or SHServices. Setup exceptions from a load reopen that tab's
 * configuration dialog.
 */
namespace Module
{
    using Classes.Exceptions;
    using Classes.GUI;
    using Classes.Services;
    using Classes.Utils;
    using Classes.ValueHolders;
    using NordeVia.PatientServices;
    using Himsa.Noah.Modules;
    using MineTec.Clinicians;
    using MineTec.Clinics;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using XCoolForm;

    /// <summary>
    /// Passing this form to ModuleAPI.Connect makes it Noah's ICallbackHandler, so Noah calls
    /// AcceptToDisconnect and CanSwitchPatient on it.
    /// </summary>
    public class frmMain : global::XCoolForm.XCoolForm, ICallbackHandler
    {
        /// <summary>
        /// Theme loader bound to this form in initializeGUI, which then applies the XML theme file
        /// from the application directory.
        /// </summary>
        private XmlThemeLoader xtl = new XmlThemeLoader();
        public const int MANUFACTURER_ID = 0xa6;
        /// <summary>
        /// Identifier handed to ModuleAPI.Connect in connectToNoah.
        /// </summary>
        public const int MODULE_ID = 10891322;
        /// <summary>
        /// Fixed password used in CEBS mode by loadConfigurationSettings to look up the user before
        /// stored credentials replace it.
        /// </summary>
        private const string CE_BS_PASSWORD = "<CE_BS_PASSWORD>";
        private const string CE_SUPPORT_INFO = "Contact us at 1-800-555-0100 or support@support.example";
        /// <summary>
        /// Notification code compared in EventPublisher_Notify; a match disconnects from Noah and
        /// exits the application.
        /// </summary>
        private const int NOAH_SHUTDOWN_NOTIFICATION = 25;
        /// <summary>
        /// Backing field of the moduleAPI property, which creates a ModuleAPI on first read;
        /// disconnectFromNoah sets it back to null.
        /// </summary>
        private ModuleAPI ModuleAPI;
        private bool ConnectedToNoah;
        /// <summary>
        /// Filled by loadConfigurationSettings during the timer tick's initialize; most handlers
        /// read it through the userSetup property.
        /// </summary>
        private UserSetupVO UserSetup;
        /// <summary>
        /// Search criteria copied from the Noah patient by loadPatientActions; it is also the
        /// record added to CE or HF when an add-patient box is checked.
        /// </summary>
        private NordeVia.PatientServices.PatientVO PatientSearchCE = new NordeVia.PatientServices.PatientVO();
        /// <summary>
        /// Read once when the type is initialized. IS_NOAH_SYNC is passed to CEServices when adding
        /// and listing patients; IS_CEBS selects the single-tab layout in initializeTabs and the
        /// user lookup in loadConfigurationSettings.
        /// </summary>
        public static bool IS_NOAH_SYNC = IxdaviaServices.isNoahSync();
        public static bool IS_CEBS = IxdaviaServices.isCEBS();
        /// <summary>
        /// Public static mode flags read by initializeTabs, initialize and toggleHearFormTab.
        /// IS_IXMETIA_MODE picks the SH layout and load path; IS_HEARFORM_ENABLED must be true
        /// together with the user's HF setting for the HF path.
        /// </summary>
        public static bool IS_IXMETIA_MODE = false;
        public static bool IS_HEARFORM_ENABLED = false;
        /// <summary>
        /// Set while initializeTabs removes and re-adds tab pages, so
        /// tbPatients_SelectedIndexChanged does not start a search during the rearrangement.
        /// </summary>
        private bool TABS_ORGANIZING = false;
        /// <summary>
        /// Reentry flags, one per button handler. Handlers call ShowDialog or reach
        /// Application.DoEvents through updateProgress, both of which pump messages, so without a
        /// flag a second click could start the same handler before the first has finished.
        /// </summary>
        private bool CHANGEPATIENT_BUTTON_LOCK = false;
        private bool CECONFIG_BUTTON_LOCK = false;
        private bool CESEARCH_BUTTON_LOCK = false;
        private bool CEREFRESH_BUTTON_LOCK = false;
        private bool EXPORT_BUTTON_LOCK = false;
        private bool IMPORT_BUTTON_LOCK = false;
        /// <summary>
        /// True while clearImpedanceByEar deselects rows, so the SelectedIndexChanged events raised
        /// by its own SetSelected calls do not start a nested pass.
        /// </summary>
        private bool IsImpedanceChanging = false;
        private bool HFSEARCH_BUTTON_LOCK = false;
        private bool SHSEARCH_BUTTON_LOCK = false;
        private bool HFREFRESH_BUTTON_LOCK = false;
        private bool SHREFRESH_BUTTON_LOCK = false;
        private bool HFCONFIG_BUTTON_LOCK = false;
        private bool SHCONFIG_BUTTON_LOCK = false;
        private bool LOGGING_BUTTON_LOCK = false;
        /// <summary>
        /// Id of the audiogram action last seen selected in lstActions; -1 means none.
        /// lstActions_MouseDown compares against it to let a click clear the selection.
        /// </summary>
        private int CURRENT_AUDIOGRAM_ID = -1;
        /// <summary>
        /// Indices of selected impedance rows in the order they became selected; the last entry is
        /// the newest choice, read by getLastImpedanceSelection.
        /// </summary>
        private List<int> SELECTED_IMPEDANCE_ACTIONS = new List<int>();
        private IContainer components;
        private ProgressBar pbLoading;
        private System.Windows.Forms.Timer timer;
        private Label lblProgress;
        private ListBox lstActions;
        private Label lblPatientName;
        private Label lblPatientDOB;
        private Button btnChangePatient;
        private Panel pnlPatients;
        private Button btnExport;
        private Button btnImport;
        private TabControl tbPatients;
        private TabPage tabCE;
        private TabPage tabHF;
        public Panel pnlTransfer;
        private Panel pnlProgress;
        private TreeView tvCEPatients;
        private CheckBox chkCEAddPatient;
        private Button btnCEConfig;
        private Button btnCESearch;
        private Panel pnlActions;
        private ListBox lstImpedance;
        private Label label2;
        private Label label1;
        private Button btnHFConfig;
        private Button btnHFSearch;
        private CheckBox chkHFAddPatient;
        private TreeView tvHFPatients;
        private Button btnLogging;
        private Button btnCERefresh;
        private Button btnHFRefresh;
        private TabPage tabSH;
        private Button btnSHRefresh;
        private Button btnSHConfig;
        private Button btnSHSearch;
        private TreeView tvSHPatients;
        private ComboBox lstClinicSH;
        private ComboBox lstClinicianSH;
        private ToolTip toolTip2;
        private ToolTip toolTip1;
        private ToolTip toolTip3;
        private ToolTip toolTip4;
        private ToolTip toolTip5;
        private ComboBox lstClinics;

        /// <summary>
        /// Only builds the controls; the Noah connection and data loading wait for the timer
        /// started in frmMain_Load.
        /// </summary>
        public frmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Asks Noah for a patient through selectPatient, then, if one is current, reloads its
        /// actions and searches only the visible tab's list. A CEUserSetupException opens the CE
        /// configuration dialog; finally restores the panels, cursor and flag whatever happens.
        /// </summary>
        private void btnChangePatient_Click(object sender, EventArgs e)
        {
            if (!this.CHANGEPATIENT_BUTTON_LOCK)
            {
                this.CHANGEPATIENT_BUTTON_LOCK = true;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    this.toggleProgressDisplay(true);
                    // The result code is ignored; whether a patient is now current is checked
                    // right after.
                    this.selectPatient(0);
                    if (this.moduleAPI.CurrentPatient != null)
                    {
                        this.updateProgress(30, "Loading patient data");
                        this.loadPatientActions();
                        if (this.tbPatients.SelectedTab.Equals(this.tabHF))
                        {
                            this.updateProgress(70, "Finding matching HearForm patient");
                            this.loadHFPatients(false);
                        }
                        else if (this.tbPatients.SelectedTab.Equals(this.tabSH))
                        {
                            this.updateProgress(70, "Finding matching IxmeTia OMS patient");
                            this.loadSHPatients();
                        }
                        else
                        {
                            this.updateProgress(70, "Finding matching SelveRen patient");
                            this.loadCEPatients();
                        }
                    }
                }
                catch (CEUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnChangePatient_Click", exception);
                    this.showCEConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("Error Switching Patients", exception);
                }
                finally
                {
                    this.toggleProgressDisplay(false);
                    this.Cursor = Cursors.Default;
                    this.CHANGEPATIENT_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// The config, refresh and search handlers share one pattern: a per-button flag blocks
        /// reentry while the dialog or search runs, any exception is logged and shown under the
        /// handler's title, and the flag is cleared in finally.
        /// </summary>
        private void btnCEConfig_Click(object sender, EventArgs e)
        {
            if (!this.CECONFIG_BUTTON_LOCK)
            {
                this.CECONFIG_BUTTON_LOCK = true;
                try
                {
                    this.showCEConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("SelveRen Configuration Error", exception);
                }
                finally
                {
                    this.CECONFIG_BUTTON_LOCK = false;
                }
            }
        }

        private void btnCERefresh_Click(object sender, EventArgs e)
        {
            if (!this.CEREFRESH_BUTTON_LOCK)
            {
                this.CEREFRESH_BUTTON_LOCK = true;
                try
                {
                    // Hidden first; performSearchCE shows the progress panel and its
                    // toggleProgressDisplay(false) shows this panel again.
                    this.pnlTransfer.Visible = false;
                    this.performSearchCE();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("SelveRen Refresh Error", exception);
                }
                finally
                {
                    this.CEREFRESH_BUTTON_LOCK = false;
                }
            }
        }

        private void btnCESearch_Click(object sender, EventArgs e)
        {
            if (!this.CESEARCH_BUTTON_LOCK)
            {
                this.CESEARCH_BUTTON_LOCK = true;
                try
                {
                    this.showSearchCE();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("SelveRen Search Error", exception);
                }
                finally
                {
                    this.CESEARCH_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// Exports the selected Noah actions to the system of the visible tab. The sender button is
        /// disabled in addition to the flag, and each setup exception type opens its own
        /// configuration dialog. HF and SH reload their patient list after export; the CE branch
        /// reloads only inside exportCE when it adds a patient.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (!this.EXPORT_BUTTON_LOCK)
            {
                this.EXPORT_BUTTON_LOCK = true;
                ((Button) sender).Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    this.toggleProgressDisplay(true);
                    if (this.tbPatients.SelectedTab.Equals(this.tabHF))
                    {
                        this.updateProgress(50, "Exporting data to HearForm from Noah");
                        this.exportHF();
                        this.loadHFPatients(false);
                    }
                    else if (this.tbPatients.SelectedTab.Equals(this.tabSH))
                    {
                        this.updateProgress(50, "Exporting data to IxmeTia OMS from Noah");
                        this.exportSH();
                        this.loadSHPatients();
                    }
                    else
                    {
                        this.updateProgress(50, "Exporting data to SelveRen from Noah");
                        this.exportCE();
                    }
                }
                catch (CEUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnExport_Click", exception);
                    this.showCEConfigDialog();
                }
                catch (SHUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnExport_Click", exception);
                    this.showSHConfigDialog();
                }
                catch (HFUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnExport_Click", exception);
                    this.showHFConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("Error Exporting from Noah", exception);
                }
                finally
                {
                    this.toggleProgressDisplay(false);
                    this.Cursor = Cursors.Default;
                    ((Button) sender).Enabled = true;
                    this.EXPORT_BUTTON_LOCK = false;
                }
            }
        }

        private void btnHFConfig_Click(object sender, EventArgs e)
        {
            if (!this.HFCONFIG_BUTTON_LOCK)
            {
                this.HFCONFIG_BUTTON_LOCK = true;
                try
                {
                    this.showHFConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("HearForm Configuration Error", exception);
                }
                finally
                {
                    this.HFCONFIG_BUTTON_LOCK = false;
                }
            }
        }

        private void btnHFRefresh_Click(object sender, EventArgs e)
        {
            if (!this.HFREFRESH_BUTTON_LOCK)
            {
                this.HFREFRESH_BUTTON_LOCK = true;
                try
                {
                    this.pnlTransfer.Visible = false;
                    this.performSearchHF(true);
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("HearForm Refresh Error", exception);
                }
                finally
                {
                    this.HFREFRESH_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// The HF and SH search buttons open the same search dialog as CE; on OK showSearchCE runs
        /// performSearch, which searches the list of whichever tab is visible.
        /// </summary>
        private void btnHFSearch_Click(object sender, EventArgs e)
        {
            if (!this.HFSEARCH_BUTTON_LOCK)
            {
                this.HFSEARCH_BUTTON_LOCK = true;
                try
                {
                    this.showSearchCE();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("HearForm Search Error", exception);
                }
                finally
                {
                    this.HFSEARCH_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// Imports the selected visit of the visible tab into Noah. Unlike export there is no
        /// SHUserSetupException handler, so that exception reaches the general handler and is shown
        /// as a message.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!this.IMPORT_BUTTON_LOCK)
            {
                this.IMPORT_BUTTON_LOCK = true;
                ((Button) sender).Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    this.toggleProgressDisplay(true);
                    if (this.tbPatients.SelectedTab.Equals(this.tabHF))
                    {
                        this.updateProgress(50, "Importing data into Noah from HearForm");
                        this.importHF();
                    }
                    else if (this.tbPatients.SelectedTab.Equals(this.tabSH))
                    {
                        this.updateProgress(50, "Importing data into Noah from IxmeTia OMS");
                        this.importSH();
                    }
                    else
                    {
                        this.updateProgress(50, "Importing data into Noah from SelveRen");
                        this.importCE();
                    }
                }
                catch (CEUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnImport_Click", exception);
                    this.showCEConfigDialog();
                }
                catch (HFUserSetupException exception)
                {
                    LogHelper.LOG.Error("btnImport_Click", exception);
                    this.showHFConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("Error Importing Into Noah", exception);
                }
                finally
                {
                    this.toggleProgressDisplay(false);
                    this.Cursor = Cursors.Default;
                    ((Button) sender).Enabled = true;
                    this.IMPORT_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// Shows the log viewer modally; the transfer panel is hidden while it is open and shown
        /// again in finally, even after an error.
        /// </summary>
        private void btnLogging_Click(object sender, EventArgs e)
        {
            if (!this.LOGGING_BUTTON_LOCK)
            {
                this.LOGGING_BUTTON_LOCK = true;
                try
                {
                    this.pnlTransfer.Visible = false;
                    new frmLogging().ShowDialog(this);
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("Logging Error", exception);
                }
                finally
                {
                    this.pnlTransfer.Visible = true;
                    this.LOGGING_BUTTON_LOCK = false;
                }
            }
        }

        private void btnSHConfig_Click(object sender, EventArgs e)
        {
            if (!this.SHCONFIG_BUTTON_LOCK)
            {
                this.SHCONFIG_BUTTON_LOCK = true;
                try
                {
                    this.showSHConfigDialog();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("IxmeTia Configuration Error", exception);
                }
                finally
                {
                    this.SHCONFIG_BUTTON_LOCK = false;
                }
            }
        }

        private void btnSHRefresh_Click(object sender, EventArgs e)
        {
            if (!this.SHREFRESH_BUTTON_LOCK)
            {
                this.SHREFRESH_BUTTON_LOCK = true;
                try
                {
                    this.pnlTransfer.Visible = false;
                    this.performSearchSH();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("IxmeTia Refresh Error", exception);
                }
                finally
                {
                    this.SHREFRESH_BUTTON_LOCK = false;
                }
            }
        }

        private void btnSHSearch_Click(object sender, EventArgs e)
        {
            if (!this.SHSEARCH_BUTTON_LOCK)
            {
                this.SHSEARCH_BUTTON_LOCK = true;
                try
                {
                    this.showSearchCE();
                }
                catch (Exception exception)
                {
                    this.showErrorMessage("IxmeTia Search Error", exception);
                }
                finally
                {
                    this.SHSEARCH_BUTTON_LOCK = false;
                }
            }
        }

        /// <summary>
        /// Formats the action's ActionGroup value in DateHelper's user date format.
        /// </summary>
        private string buildActionDescription(Himsa.Noah.Modules.Action pAction)
        {
            return DateHelper.convertToUserDateFormat(pAction.ActionGroup);
        }

        /// <summary>
        /// Row text in lstActions: full user-format creation date, a colon and the action's
        /// description. Only audiogram actions set it, in addActionToList.
        /// </summary>
        private string buildActionGroupDescription(Himsa.Noah.Modules.Action pAction)
        {
            return (DateHelper.convertToFullUserDateFormat(pAction.CreateDate) + ": " + pAction.Description);
        }

        /// <summary>
        /// Files an action under the group for its user initials and creation time, creating and
        /// registering the group the first time the key appears. Example: initials "JD", a
        /// CreateDate with zero ticks and Id 17 give key "JD-17"; an audiogram and a left
        /// tympanometry with that key share one group. A later action of the same type and key
        /// replaces the earlier one. The list keeps first-seen order, the hashtable gives lookup by
        /// key.
        /// </summary>
        private void addActionToList(List<ActionGroupVO> pActionGroupList, Hashtable pActionGroupHash, Himsa.Noah.Modules.Action pAction)
        {
            string key = pAction.UserInitials + "-" + this.getActionTicks(pAction).ToString();
            ActionGroupVO group = pActionGroupHash[key] as ActionGroupVO;
            if (group == null)
            {
                group = new ActionGroupVO();
                pActionGroupList.Add(group);
                pActionGroupHash[key] = group;
            }
            // Only the audiogram sets the description, so a group holding impedance only has none;
            // loadPatientActions leaves such groups out of lstActions.
            if (pAction.DataType.Code == AudiogramConverter.AUDIOGRAM_DATA_TYPE)
            {
                group.audiogram.action = pAction;
                group.description = this.buildActionGroupDescription(pAction);
            }
            else if (pAction.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_LEFT)
            {
                group.leftImpedance.action = pAction;
            }
            else if (pAction.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_RIGHT)
            {
                group.rightImpedance.action = pAction;
            }
        }

        /// <summary>
        /// Gathers the current selections into a fresh group for export: the audiogram from the
        /// selected lstActions row and, from each selected impedance row, the left or right
        /// tympanometry by data type code. Were two rows of one ear selected the higher index would
        /// win; clearImpedanceByEar deselects the other rows of the ear last chosen.
        /// </summary>
        private ActionGroupVO buildActionGroup()
        {
            ActionGroupVO actionGroup = new ActionGroupVO();
            if (lstActions.SelectedIndices.Count > 0)
            {
                ActionGroupVO selectedItem = (ActionGroupVO) lstActions.SelectedItem;
                // Only the audiogram is taken from the row; the impedance comes solely from what
                // is selected in lstImpedance, not from the row's own group.
                actionGroup.audiogram = selectedItem.audiogram;
            }
            if (lstImpedance.SelectedIndices.Count > 0)
            {
                for (int i = 0; i < lstImpedance.Items.Count; i++)
                {
                    if (lstImpedance.GetSelected(i))
                    {
                        ActionVO item = (ActionVO) lstImpedance.Items[i];
                        if (item.action.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_LEFT)
                        {
                            actionGroup.leftImpedance = item;
                        }
                        else if (item.action.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_RIGHT)
                        {
                            actionGroup.rightImpedance = item;
                        }
                    }
                }
            }
            return actionGroup;
        }

        /// <summary>
        /// Label text such as "Patient: Ann Lee"; a non-empty middle name goes between first and
        /// last name with single spaces.
        /// </summary>
        private string buildPatientDescription(Patient pPatient)
        {
            string str = "Patient: " + pPatient.FirstName;
            if (!string.IsNullOrEmpty(pPatient.MiddleName))
            {
                str = str + " " + pPatient.MiddleName;
            }
            return (str + " " + pPatient.LastName);
        }

        /// <summary>
        /// Tree text for an HF patient: first, optional middle and last name, then the birthdate in
        /// brackets when it is not blank. Example: Ann, blank middle, Lee and a birthdate give "Ann
        /// Lee [date]". Callers in this form pass a null format, so DateHelper's default user
        /// format is used.
        /// </summary>
        private string buildPatientDescriptionHF(NordeVia.PatientServices.PatientVO pPatient, string pDateFormat)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(pPatient.firstName);
            builder.Append(" ");
            if (pPatient.middleName.Trim().Length > 0)
            {
                builder.Append(pPatient.middleName);
                builder.Append(" ");
            }
            builder.Append(pPatient.lastName);
            if (pPatient.birthdate.Trim().Length > 0)
            {
                builder.Append(" [");
                if (pDateFormat != null)
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate, pDateFormat));
                }
                else
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate));
                }
                builder.Append("]");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same text as buildPatientDescriptionHF with the patient number and " - " in front, for
        /// example "42 - Ann Lee [date]".
        /// </summary>
        private string buildPatientDescriptionSH(NordeVia.PatientServices.PatientVO pPatient, string pDateFormat)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(pPatient.patientNbr);
            builder.Append(" - ");
            builder.Append(pPatient.firstName);
            builder.Append(" ");
            if (pPatient.middleName.Trim().Length > 0)
            {
                builder.Append(pPatient.middleName);
                builder.Append(" ");
            }
            builder.Append(pPatient.lastName);
            if (pPatient.birthdate.Trim().Length > 0)
            {
                builder.Append(" [");
                if (pDateFormat != null)
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate, pDateFormat));
                }
                else
                {
                    builder.Append(DateHelper.convertToUserDateFormat(pPatient.birthdate));
                }
                builder.Append("]");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns "Date of Birth: " followed by the user-format date, or by "Not Defined" when
        /// DateHelper rejects the Noah birth date.
        /// </summary>
        private string buildPatientDOB(Patient pPatient)
        {
            string str = "Date of Birth: ";
            if (DateHelper.isValidDate(pPatient.BirthDate))
            {
                return (str + DateHelper.convertToUserDateFormat(pPatient.BirthDate));
            }
            return (str + "Not Defined");
        }

        /// <summary>
        /// Throws when VersionHelper reports a Noah major version below 4; the message includes the
        /// full version string.
        /// </summary>
        private void checkNoahVersion()
        {
            if (VersionHelper.getNoahMajorVersion() < 4)
            {
                throw new Exception("Invalid Noah Version (" + VersionHelper.getNoahVersion() + ").  This module requires Noah 4 or greater to be installed.");
            }
        }

        /// <summary>
        /// Deselects every other impedance row whose data type code equals pAction's, so each ear
        /// keeps only its newest choice. Example: left row A is selected, then left row B; B is the
        /// last selection, so A is deselected while any right row stays. Each SetSelected raises
        /// SelectedIndexChanged again, which the IsImpedanceChanging flag turns into a no-op.
        /// </summary>
        private void clearImpedanceByEar(ActionVO pAction)
        {
            if (!this.IsImpedanceChanging)
            {
                this.IsImpedanceChanging = true;
                for (int i = 0; i < lstImpedance.Items.Count; i++)
                {
                    ActionVO item = (ActionVO) lstImpedance.Items[i];
                    if ((pAction.action.DataType.Code == item.action.DataType.Code) && (pAction.action.Id != item.action.Id))
                    {
                        // IndexOf(item) equals i here, since item was read from index i.
                        lstImpedance.SetSelected(lstImpedance.Items.IndexOf(item), false);
                    }
                }
                this.IsImpedanceChanging = false;
            }
        }

        /// <summary>
        /// Connects once, guarded by connectedToNoah, with the form as callback handler. The Notify
        /// handler is attached only on that first connect, so repeated calls do not stack handlers.
        /// </summary>
        public void connectToNoah()
        {
            if (!this.connectedToNoah)
            {
                this.moduleAPI.Connect(MODULE_ID, this);
                this.connectedToNoah = true;
                this.moduleAPI.EventPublisher.Notify += new EventHandler(this.EventPublisher_Notify);
            }
        }

        /// <summary>
        /// Disconnects and drops the ModuleAPI, so the moduleAPI getter would create a new one on
        /// next read. Errors are logged and swallowed, so form closing and shutdown handling still
        /// go on; if Disconnect throws, the connected flag stays true.
        /// </summary>
        private void disconnectFromNoah()
        {
            try
            {
                if (this.ConnectedToNoah)
                {
                    LogHelper.LOG.Info("Module disconnecting");
                    this.moduleAPI.Disconnect();
                    this.ConnectedToNoah = false;
                    this.moduleAPI = null;
                }
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("Error Disconnecting", exception);
            }
        }

        /// <summary>
        /// Reacts only to NotifyEventArgs carrying NOAH_SHUTDOWN_NOTIFICATION; other argument types
        /// and codes are ignored.
        /// </summary>
        private void EventPublisher_Notify(object sender, EventArgs e)
        {
            try
            {
                NotifyEventArgs args = e as NotifyEventArgs;
                if ((args != null) && (args.Notification == NOAH_SHUTDOWN_NOTIFICATION))
                {
                    this.disconnectFromNoah();
                    Application.Exit();
                }
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("Publisher Event Error", exception);
            }
        }

        /// <summary>
        /// With the add box checked, validates patientSearchCE and adds it under the clinic chosen
        /// in lstClinics, then reloads the tree so the new patient can be picked; if validation
        /// fails, the search dialog opens and nothing is exported. Then, given a selected node and
        /// at least one selected action, the built group is exported under that node's patient or
        /// visit.
        /// </summary>
        private void exportCE()
        {
            bool proceed = true;
            NordeVia.PatientServices.ClinicVO clinic = (NordeVia.PatientServices.ClinicVO) this.lstClinics.SelectedItem;
            if (this.chkCEAddPatient.Checked)
            {
                proceed = this.isValidPatient();
                if (proceed)
                {
                    CEServices.addPatient(this.userSetup, clinic.id, this.patientSearchCE, this.moduleAPI.CurrentPatient, this.moduleAPI, IS_NOAH_SYNC);
                    this.loadCEPatients();
                }
                else
                {
                    this.showSearchCE();
                }
            }
            if (proceed && this.isValidExport(true))
            {
                NordeVia.PatientServices.VisitVO visit = null;
                NordeVia.PatientServices.PatientVO patient = null;
                // A patient node (level 0) exports as a new visit with visit null. A visit node
                // (level 1) exports into that existing visit.
                if (this.tvCEPatients.SelectedNode.Level == 0)
                {
                    patient = (NordeVia.PatientServices.PatientVO) this.tvCEPatients.SelectedNode.Tag;
                }
                else
                {
                    visit = (NordeVia.PatientServices.VisitVO) this.tvCEPatients.SelectedNode.Tag;
                    patient = visit.patient;
                }
                ActionGroupVO actionGroup = this.buildActionGroup();
                CEServices.exportVisit(this.userSetup, patient, visit, actionGroup, clinic.id);
            }
        }

        /// <summary>
        /// Same add-then-export order as exportCE, against HF and without a clinic. HF receives
        /// only a patient, so a selected visit node is replaced by its parent patient node before
        /// the tag is read; a success message follows.
        /// </summary>
        private void exportHF()
        {
            bool proceed = true;
            if (this.chkHFAddPatient.Checked)
            {
                proceed = this.isValidPatientHF();
                if (proceed)
                {
                    HFServices.addPatient(this.userSetup, this.patientSearchCE);
                    this.loadHFPatients(false);
                }
                else
                {
                    this.showSearchCE();
                }
            }
            if (proceed && this.isValidExportHF(true))
            {
                if (this.tvHFPatients.SelectedNode.Level == 1)
                {
                    this.tvHFPatients.SelectedNode = this.tvHFPatients.SelectedNode.Parent;
                }
                NordeVia.PatientServices.PatientVO patient = (NordeVia.PatientServices.PatientVO) this.tvHFPatients.SelectedNode.Tag;
                ActionGroupVO actionGroup = this.buildActionGroup();
                HFServices.exportVisit(this.userSetup, patient, actionGroup);
                this.showMessage("Export To HearForm", "The data export to HearForm has completed successfully.");
            }
        }

        /// <summary>
        /// Exports to the selected SH patient with the chosen clinician and clinic. There is no
        /// add-patient step for SH; a visit node is lifted to its patient as in exportHF.
        /// </summary>
        private void exportSH()
        {
            if (this.isValidExportSH(true))
            {
                if (this.tvSHPatients.SelectedNode.Level == 1)
                {
                    this.tvSHPatients.SelectedNode = this.tvSHPatients.SelectedNode.Parent;
                }
                NordeVia.PatientServices.PatientVO patient = (NordeVia.PatientServices.PatientVO) this.tvSHPatients.SelectedNode.Tag;
                PatientInformationClinicianVO clinician = (PatientInformationClinicianVO) this.lstClinicianSH.SelectedItem;
                PatientInformationClinicVO clinic = (PatientInformationClinicVO) this.lstClinicSH.SelectedItem;
                // The chosen clinician name and clinic code are saved into the user setup before
                // exporting, so loadCliniciansSH and loadClinicsSH preselect them next time.
                this.userSetup.ixmeTiaUserSetup.clinician = clinician.Name;
                this.userSetup.ixmeTiaUserSetup.clinic = clinic.Code;
                UserSetupHelper.setUserSetup(this.moduleAPI.CurrentUser, this.userSetup);
                ActionGroupVO actionGroup = this.buildActionGroup();
                SHServices.exportVisit(this.userSetup, patient, clinician, clinic, actionGroup);
                this.showMessage("Export To IxmeTia OMS", "The data export to IxmeTia OMS has completed successfully.");
            }
        }

        /// <summary>
        /// Disconnects on every close; disconnectFromNoah does nothing when not connected.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.disconnectFromNoah();
        }

        /// <summary>
        /// Sets up logging and the window's look, then starts the timer; the Noah connection and
        /// data loading run in timer_Tick, after Load has returned. Errors here are shown but do
        /// not close the form.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                LogHelper.initialize();
                LogHelper.LOG.Info("Module starting");
                this.initializeGUI();
                this.timer.Start();
            }
            catch (Exception exception)
            {
                this.showErrorMessage("Error Loading Form", exception);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Counts every action in every session of moduleAPI.CurrentPatient; loadPatientActions
        /// uses the count to size its progress steps.
        /// </summary>
        private int determineNumberOfActions(Sessions pSessions)
        {
            int count = 0;
            foreach (Session session in this.moduleAPI.CurrentPatient.Sessions)
            {
                foreach (Himsa.Noah.Modules.Action action in session.Actions)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Startup sequence run from timer_Tick: connect, load settings and arrange tabs, load the
        /// Noah actions, then fill the external list for the active mode. Increments add up: the
        /// first three calls take the bar to 20, 40 and 60, loadPatientActions spreads up to 80
        /// across the actions, and the last two calls stop at the bar's maximum of 100.
        /// </summary>
        private void initialize()
        {
            this.updateProgress(20, "Establishing connection to Noah...");
            this.connectToNoah();
            this.updateProgress(20, "Load configuration settings...");
            this.loadConfigurationSettings();
            this.updateProgress(20, "Loading Noah patient data...");
            this.loadPatientActions();
            // With no current patient the external lists stay empty; loadPatientActions has
            // already shown a message.
            if (this.moduleAPI.CurrentPatient != null)
            {
                if (this.isHearFormEnabled())
                {
                    this.updateProgress(60, "Finding matching HearForm patient...");
                    this.loadHFPatients(false);
                }
                else if (IS_IXMETIA_MODE)
                {
                    this.updateProgress(60, "Finding matching IxmeTia patient...");
                    this.loadSHPatients();
                    this.loadCliniciansSH();
                    this.loadClinicsSH();
                }
                else
                {
                    this.updateProgress(60, "Finding matching SelveRen patient...");
                    this.loadCEClinics();
                    this.loadCEPatients();
                    this.toggleHearFormTab();
                }
            }
            this.updateProgress(100, "Module initialization complete...");
        }

        /// <summary>
        /// Hides the transfer panel until the timer tick's toggleProgressDisplay(false) shows it,
        /// then sets the icon, status bar, title bar and theme. The version item is always at index
        /// 0; index 1 exists only when the support item is added, which is why its alignment is set
        /// inside the same branch.
        /// </summary>
        private void initializeGUI()
        {
            this.pnlTransfer.Visible = false;
            base.MenuIcon = Module.Properties.Resources.favicon_v3.ToBitmap().GetThumbnailImage(20, 20, null, IntPtr.Zero);
            base.MaximizeBox = false;
            base.StatusBar.BarItems.Add(new XStatusBar.XBarItem(60, "v4.5.7"));
            base.StatusBar.BarItems[0].ItemTextAlign = StringAlignment.Center;
            // The support text is shown only outside IxmeTia mode.
            if (!IS_IXMETIA_MODE)
            {
                base.StatusBar.BarItems.Add(new XStatusBar.XBarItem(750, CE_SUPPORT_INFO));
                base.StatusBar.BarItems[1].ItemTextAlign = StringAlignment.Center;
            }
            base.StatusBar.EllipticalGlow = false;
            this.xtl.ThemeForm = this;
            base.TitleBar.TitleBarCaption = "SelveRen Synergy";
            base.TitleBar.TitleBarFill = XTitleBar.XTitleBarFill.LinearRendering;
            base.TitleBar.TitleBarType = XTitleBar.XTitleBarType.Rounded;
            base.TitleBar.TitleBarCaptionFont = new Font(base.TitleBar.TitleBarCaptionFont.FontFamily, 11f, FontStyle.Bold);
            base.TitleBar.TitleBarButtons[2].ButtonFillMode = XTitleBarButton.XButtonFillMode.None;
            base.TitleBar.TitleBarButtons[1].ButtonFillMode = XTitleBarButton.XButtonFillMode.None;
            base.TitleBar.TitleBarButtons[0].ButtonFillMode = XTitleBarButton.XButtonFillMode.None;
            // The theme file is read from the application directory reported by LogHelper.
            this.xtl.ApplyTheme(LogHelper.getApplicationDir() + "StandardWindowsTheme.xml");
        }

        /// <summary>
        /// Trims the tab control to the active mode. The designer order is HF, CE, SH. CEBS keeps
        /// only CE; SH mode removes CE and HF and re-adds CE, leaving SH then CE; HF mode leaves HF
        /// then CE; otherwise only CE remains. In the CE path toggleHearFormTab may later append
        /// HF.
        /// </summary>
        private void initializeTabs()
        {
            this.TABS_ORGANIZING = true;
            if (IS_CEBS)
            {
                // In CEBS mode the Noah patient cannot be switched, the CE search is disabled and
                // the add box is hidden; the tree grows to 160 pixels over the hidden checkbox.
                this.btnChangePatient.Visible = false;
                this.btnCESearch.Enabled = false;
                this.chkCEAddPatient.Visible = false;
                this.tvCEPatients.Height = 160;
                this.tbPatients.TabPages.Remove(this.tabHF);
                this.tbPatients.TabPages.Remove(this.tabSH);
            }
            else if (IS_IXMETIA_MODE)
            {
                this.tbPatients.TabPages.Remove(this.tabCE);
                this.tbPatients.TabPages.Remove(this.tabHF);
                this.tbPatients.TabPages.Add(this.tabCE);
            }
            else if (this.isHearFormEnabled())
            {
                this.tbPatients.TabPages.Remove(this.tabCE);
                this.tbPatients.TabPages.Remove(this.tabSH);
                this.tbPatients.TabPages.Add(this.tabCE);
            }
            else
            {
                this.tbPatients.TabPages.Remove(this.tabHF);
                this.tbPatients.TabPages.Remove(this.tabSH);
            }
            // Mono leaves the page that moves up to the selected index hidden; show it.
            this.tbPatients.SelectedTab.Show();
            this.TABS_ORGANIZING = false;
        }

        /// <summary>
        /// Imports the visit on the selected level-1 node into Noah, then reloads the Noah action
        /// lists so the imported data shows.
        /// </summary>
        private void importCE()
        {
            if (this.isValidImport())
            {
                NordeVia.PatientServices.VisitVO visit = (NordeVia.PatientServices.VisitVO) this.tvCEPatients.SelectedNode.Tag;
                // SelveRen fetches the audiometer for each visit, while HearForm and SH use a
                // fixed one. All three import through CEServices.importVisit.
                NordeVia.PatientServices.AudiometerVO audiometer = CEServices.retrieveAudiometer(this.userSetup, visit);
                CEServices.importVisit(this.moduleAPI, this.userSetup, visit, audiometer);
                this.updateProgress(30, "Loading patient data");
                this.loadPatientActions();
            }
        }

        /// <summary>
        /// Reads the visit from the HF tree; after import the Noah lists are reloaded.
        /// </summary>
        private void importHF()
        {
            if (this.isValidImportHF())
            {
                NordeVia.PatientServices.VisitVO visit = (NordeVia.PatientServices.VisitVO) this.tvHFPatients.SelectedNode.Tag;
                NordeVia.PatientServices.AudiometerVO audiometer = HFServices.retrieveAudiometer();
                CEServices.importVisit(this.moduleAPI, this.userSetup, visit, audiometer);
                this.updateProgress(30, "Loading patient data");
                this.loadPatientActions();
            }
        }

        private void importSH()
        {
            if (this.isValidImportSH())
            {
                NordeVia.PatientServices.VisitVO visit = (NordeVia.PatientServices.VisitVO) this.tvSHPatients.SelectedNode.Tag;
                NordeVia.PatientServices.AudiometerVO audiometer = SHServices.retrieveAudiometer();
                CEServices.importVisit(this.moduleAPI, this.userSetup, visit, audiometer);
                this.updateProgress(30, "Loading patient data");
                this.loadPatientActions();
            }
        }

        /// <summary>
        /// HF is active only when the static flag and the user's HF setting are both true; it reads
        /// userSetup, so loadConfigurationSettings must have run.
        /// </summary>
        private bool isHearFormEnabled()
        {
            return (IS_HEARFORM_ENABLED && this.userSetup.hearFormUserSetup.enabled);
        }

        /// <summary>
        /// Fails when pCheckAction is true and neither an audiogram nor an impedance row is
        /// selected; false skips that check. Then any CE node, patient or visit, must be selected.
        /// Each failure shows a message and returns false.
        /// </summary>
        private bool isValidExport(bool pCheckAction)
        {
            if ((pCheckAction && (this.lstActions.SelectedIndex < 0)) && (this.lstImpedance.SelectedIndex < 0))
            {
                this.showMessage("SelveRen Export Error", "A Noah audiogram and/or impedance action must be selected.");
                return false;
            }
            if (this.tvCEPatients.SelectedNode == null)
            {
                this.showMessage("SelveRen Export Error", "A patient must be selected from the SelveRen patient list.");
                return false;
            }
            return true;
        }

        private bool isValidExportHF(bool pCheckAction)
        {
            if ((pCheckAction && (this.lstActions.SelectedIndex < 0)) && (this.lstImpedance.SelectedIndex < 0))
            {
                this.showMessage("HearForm Export Error", "A Noah audiogram and/or impedance action must be selected.");
                return false;
            }
            if (this.tvHFPatients.SelectedNode == null)
            {
                this.showMessage("HearForm Export Error", "A patient must be selected from the HearForm patient list.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds to the usual checks that the clinician and clinic boxes are off index 0, where
        /// loadCliniciansSH and loadClinicsSH put their placeholder rows.
        /// </summary>
        private bool isValidExportSH(bool pCheckAction)
        {
            if ((pCheckAction && (this.lstActions.SelectedIndex < 0)) && (this.lstImpedance.SelectedIndex < 0))
            {
                this.showMessage("IxmeTia OMS Export Error", "A Noah audiogram and/or impedance action must be selected.");
                return false;
            }
            if (this.tvSHPatients.SelectedNode == null)
            {
                this.showMessage("IxmeTia OMS Export Error", "A patient must be selected from the IxmeTia OMS patient list.");
                return false;
            }
            if (this.lstClinicianSH.SelectedIndex == 0)
            {
                this.showMessage("IxmeTia OMS Export Error", "A clinician must be selected from the IxmeTia OMS clinician list.");
                return false;
            }
            if (this.lstClinicSH.SelectedIndex == 0)
            {
                this.showMessage("IxmeTia OMS Export Error", "A clinic must be selected from the IxmeTia OMS clinic list.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Import needs a visit: the node must be at level 1, since level-0 nodes carry a PatientVO
        /// rather than a VisitVO.
        /// </summary>
        private bool isValidImport()
        {
            if ((this.tvCEPatients.SelectedNode == null) || (this.tvCEPatients.SelectedNode.Level != 1))
            {
                this.showMessage("SelveRen Import Error", "A patient visit must be selected from the SelveRen patient list.");
                return false;
            }
            return true;
        }

        private bool isValidImportHF()
        {
            if ((this.tvHFPatients.SelectedNode == null) || (this.tvHFPatients.SelectedNode.Level != 1))
            {
                this.showMessage("HearForm Import Error", "A patient audiogram must be selected from the HearForm patient list.");
                return false;
            }
            return true;
        }

        private bool isValidImportSH()
        {
            if ((this.tvSHPatients.SelectedNode == null) || (this.tvSHPatients.SelectedNode.Level != 1))
            {
                this.showMessage("IxmeTia OMS Import Error", "A patient audiogram must be selected from the IxmeTia OMS patient list.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the criteria exportCE is about to add: first name, last name and birth date must
        /// be non-blank after trimming. A duplicate reported by CEServices is not an error by
        /// itself; OK in the prompt continues the add, Cancel stops it.
        /// </summary>
        private bool isValidPatient()
        {
            if (this.patientSearchCE.firstName.Trim().Length == 0)
            {
                this.showMessage("Invalid First Name", "Patient first name is a required value.");
                return false;
            }
            if (this.patientSearchCE.lastName.Trim().Length == 0)
            {
                this.showMessage("Invalid Last Name", "Patient last name is a required value.");
                return false;
            }
            if (this.patientSearchCE.birthdate.Trim().Length == 0)
            {
                this.showMessage("Invalid Date of Birth", "Patient date of birth is a required value.");
                return false;
            }
            if (CEServices.isDuplicatePatient(this.userSetup, this.patientSearchCE))
            {
                if (MessageBox.Show("The following patient already exists in SelveRen: " + this.patientSearchCE.firstName + " " + this.patientSearchCE.lastName + Environment.NewLine + "Continue adding this patient to SelveRen?", "SelveRen Duplicate Patient", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// HF variant of isValidPatient; the duplicate check uses first and last name only.
        /// </summary>
        private bool isValidPatientHF()
        {
            if (this.patientSearchCE.firstName.Trim().Length == 0)
            {
                this.showMessage("Invalid First Name", "Patient first name is a required value.");
                return false;
            }
            if (this.patientSearchCE.lastName.Trim().Length == 0)
            {
                this.showMessage("Invalid Last Name", "Patient last name is a required value.");
                return false;
            }
            if (this.patientSearchCE.birthdate.Trim().Length == 0)
            {
                this.showMessage("Invalid Date of Birth", "Patient date of birth is a required value.");
                return false;
            }
            if (HFServices.isDuplicatePatient(this.userSetup, this.patientSearchCE.firstName, this.patientSearchCE.lastName))
            {
                if (MessageBox.Show("The following patient already exists in HearForm: " + this.patientSearchCE.firstName + " " + this.patientSearchCE.lastName + Environment.NewLine + "Continue adding this patient to HearForm?", "HearForm Duplicate Patient", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refills the clinic box when a user id is configured, selecting the clinic whose id text
        /// equals the saved clinicID, else the first. Each selection raises
        /// lstClinics_SelectedIndexChanged, which saves the chosen id, so falling back to the first
        /// clinic also stores it as the new default. With no user id the box stays empty.
        /// </summary>
        private void loadCEClinics()
        {
            this.lstClinics.Items.Clear();
            if (!string.IsNullOrEmpty(this.userSetup.userID))
            {
                List<NordeVia.PatientServices.ClinicVO> clinics = CEServices.getClinics(this.userSetup);
                string clinicID = this.userSetup.clinicID;
                foreach (NordeVia.PatientServices.ClinicVO clinic in clinics)
                {
                    this.lstClinics.Items.Add(clinic);
                    // Compared as strings, since clinicID is stored as text.
                    if (clinic.id.ToString() == clinicID)
                    {
                        this.lstClinics.SelectedItem = clinic;
                    }
                }
                if (this.lstClinics.SelectedItem == null && this.lstClinics.Items.Count > 0)
                {
                    this.lstClinics.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds the CE tree from CEServices.getPatients for the current criteria: level-0 nodes
        /// carry PatientVO tags, level-1 nodes VisitVO tags, which export, import and double-click
        /// rely on. A visit whose externalNotes is "True" gets an "(Audio)" suffix.
        /// </summary>
        private void loadCEPatients()
        {
            try
            {
                this.tvCEPatients.Nodes.Clear();
                List<NordeVia.PatientServices.PatientVO> patients = CEServices.getPatients(this.moduleAPI, this.userSetup, this.patientSearchCE, IS_NOAH_SYNC, IS_CEBS);
                foreach (NordeVia.PatientServices.PatientVO patient in patients)
                {
                    TreeNode node = new TreeNode(CEServices.buildPatientDescription(patient));
                    node.Tag = patient;
                    foreach (NordeVia.PatientServices.VisitVO visit in patient.visits)
                    {
                        string visitText = DateHelper.convertToUserDateFormat(visit.visitDtm);
                        if (visit.externalNotes == "True")
                        {
                            visitText = visitText + " (Audio)";
                        }
                        TreeNode visitNode = new TreeNode(visitText);
                        visitNode.Tag = visit;
                        node.Nodes.Add(visitNode);
                    }
                    this.tvCEPatients.Nodes.Add(node);
                }
                // A single match is selected and expanded so export and import can use it without
                // a click.
                if (this.tvCEPatients.GetNodeCount(false) == 1)
                {
                    this.tvCEPatients.SelectedNode = this.tvCEPatients.Nodes[0];
                    if (this.tvCEPatients.SelectedNode.Nodes.Count > 0)
                    {
                        this.tvCEPatients.SelectedNode.Expand();
                    }
                }
                // With no match the add box is checked, so the next export adds the Noah patient
                // first; any match unchecks it.
                this.chkCEAddPatient.Checked = this.tvCEPatients.Nodes.Count == 0;
                // Lets the tree repaint while the caller continues its work on the UI thread.
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                // Errors whose message mentions InvalidOperationException are passed through
                // unchanged. Everything else becomes a CEUserSetupException, which callers answer
                // by opening the SelveRen configuration dialog.
                if (exception.Message.IndexOf("System.InvalidOperationException") >= 0)
                {
                    throw exception;
                }
                throw new CEUserSetupException("CE Initialization Error", exception);
            }
        }

        /// <summary>
        /// Fills the clinician box with a "Select Clinician" placeholder at index 0 followed by
        /// SHServices' clinicians, selecting the one whose name matches the saved setup. When none
        /// matches, the placeholder stays selected and isValidExportSH blocks export until a
        /// clinician is picked.
        /// </summary>
        private void loadCliniciansSH()
        {
            MineTec.Clinicians.PatientInformation clinicians = SHServices.getClinicians(this.userSetup);
            lstClinicianSH.Items.Clear();
            MineTec.Clinicians.PatientInformationClinicianVO placeholder = new MineTec.Clinicians.PatientInformationClinicianVO();
            placeholder.Name = "Select Clinician";
            lstClinicianSH.Items.Add(placeholder);
            foreach (MineTec.Clinicians.PatientInformationClinicianVO clinician in clinicians.Items)
            {
                lstClinicianSH.Items.Add(clinician);
                if (!string.IsNullOrEmpty(this.userSetup.ixmeTiaUserSetup.clinician) &&
                    (clinician.Name == this.userSetup.ixmeTiaUserSetup.clinician))
                {
                    lstClinicianSH.SelectedItem = clinician;
                }
            }
            if (lstClinicianSH.SelectedItem == null)
            {
                lstClinicianSH.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same scheme for clinics, matched by Code instead of Name.
        /// </summary>
        private void loadClinicsSH()
        {
            MineTec.Clinics.PatientInformation clinics = SHServices.getClinics(this.userSetup);
            lstClinicSH.Items.Clear();
            MineTec.Clinics.PatientInformationClinicVO placeholder = new MineTec.Clinics.PatientInformationClinicVO();
            placeholder.Name = "Select Clinic";
            lstClinicSH.Items.Add(placeholder);
            foreach (MineTec.Clinics.PatientInformationClinicVO clinic in clinics.Items)
            {
                lstClinicSH.Items.Add(clinic);
                if (!string.IsNullOrEmpty(this.userSetup.ixmeTiaUserSetup.clinic) && (clinic.Code == this.userSetup.ixmeTiaUserSetup.clinic))
                {
                    lstClinicSH.SelectedItem = clinic;
                }
            }
            if (lstClinicSH.SelectedItem == null)
            {
                lstClinicSH.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Loads the user setup before initializeTabs, which reads it through isHearFormEnabled.
        /// </summary>
        private void loadConfigurationSettings()
        {
            this.userSetup = UserSetupHelper.getUserSetup(this.moduleAPI);
            this.initializeTabs();
            if (IS_CEBS)
            {
                // In CEBS mode the Noah user name and a fixed password are used to look up the
                // SelveRen user. When a user is returned, its email and password replace both
                // values and are saved. When none is returned, the fallback values stay in memory
                // and are not saved.
                this.userSetup.userID = this.moduleAPI.CurrentUser.Name;
                this.userSetup.password = CE_BS_PASSWORD;
                NordeVia.PatientServices.UserVO user = CEServices.retrieveUser(this.UserSetup);
                if (user != null)
                {
                    this.userSetup.userID = user.email;
                    this.userSetup.password = user.password;
                    UserSetupHelper.setUserSetup(this.moduleAPI.CurrentUser, this.userSetup);
                }
            }
        }

        /// <summary>
        /// Rebuilds the HF tree as loadCEPatients does; pLoadVisits is passed to
        /// HFServices.getPatients. A single match is selected but not expanded. Any failure becomes
        /// an HFUserSetupException, which callers answer with the HF configuration dialog.
        /// </summary>
        private void loadHFPatients(bool pLoadVisits)
        {
            try
            {
                this.tvHFPatients.Nodes.Clear();
                List<NordeVia.PatientServices.PatientVO> patients = HFServices.getPatients(this.userSetup, this.patientSearchCE, pLoadVisits);
                foreach (NordeVia.PatientServices.PatientVO patient in patients)
                {
                    TreeNode node = new TreeNode(this.buildPatientDescriptionHF(patient, null));
                    node.Tag = patient;
                    foreach (NordeVia.PatientServices.VisitVO visit in patient.visits)
                    {
                        string visitDate = DateHelper.convertToUserDateFormat(visit.visitDtm);
                        TreeNode visitNode = new TreeNode(visitDate);
                        visitNode.Tag = visit;
                        node.Nodes.Add(visitNode);
                    }
                    this.tvHFPatients.Nodes.Add(node);
                }
                if (this.tvHFPatients.GetNodeCount(false) == 1)
                {
                    this.tvHFPatients.SelectedNode = this.tvHFPatients.Nodes[0];
                }
                this.chkHFAddPatient.Checked = this.tvHFPatients.Nodes.Count == 0;
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                throw new HFUserSetupException("HF Initialization Error", exception);
            }
        }

        /// <summary>
        /// Refills both Noah lists for the current patient. If none is current, selectPatient asks
        /// Noah to set one; a positive result lets loading go on, otherwise a message is shown. The
        /// patient's names and birth date become the external search criteria, with patient number
        /// and email cleared. Audiogram and tympanometry actions are grouped; tympanometries also
        /// go to the impedance list; other data types are skipped.
        /// </summary>
        private void loadPatientActions()
        {
            this.lstActions.Items.Clear();
            this.lstImpedance.Items.Clear();
            if ((this.moduleAPI.CurrentPatient != null) || (this.selectPatient(0) > 0))
            {
                this.lblPatientName.Text = this.buildPatientDescription(this.moduleAPI.CurrentPatient);
                this.lblPatientDOB.Text = this.buildPatientDOB(this.moduleAPI.CurrentPatient);
                this.patientSearchCE.firstName = this.moduleAPI.CurrentPatient.FirstName;
                this.patientSearchCE.middleName = this.moduleAPI.CurrentPatient.MiddleName;
                this.patientSearchCE.lastName = this.moduleAPI.CurrentPatient.LastName;
                if (DateHelper.isValidDate(this.moduleAPI.CurrentPatient.BirthDate))
                {
                    // Stored in the system date format; an invalid Noah date leaves the criterion
                    // blank.
                    this.patientSearchCE.birthdate = DateHelper.convertToSystemDateFormat(this.moduleAPI.CurrentPatient.BirthDate);
                }
                else
                {
                    this.patientSearchCE.birthdate = string.Empty;
                }
                this.patientSearchCE.patientNbr = string.Empty;
                this.patientSearchCE.email = string.Empty;
                Hashtable actionGroupHash = new Hashtable();
                List<ActionGroupVO> actionGroupList = new List<ActionGroupVO>();
                List<ActionVO> impedanceList = new List<ActionVO>();
                int actionCount = this.determineNumberOfActions(this.moduleAPI.CurrentPatient.Sessions);
                // Spreads the bar from its current value to 80 across the actions, with one extra
                // share held back. Example: bar at 60 and 4 actions give (80-60)/5 = 4 per action,
                // ending at 76. Integer division makes the step 0 once there are 20 or more
                // actions at that point.
                int progressStep = (80 - this.pbLoading.Value) / (actionCount + 1);
                foreach (Session session in this.moduleAPI.CurrentPatient.Sessions)
                {
                    foreach (Himsa.Noah.Modules.Action action in session.Actions)
                    {
                        this.updateProgress(progressStep, "Loading patient data [" + action.Description + "]");
                        if ((action.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_RIGHT) || (action.DataType.Code == AudiogramConverter.TYMPANOMETRY_DATA_TYPE_LEFT))
                        {
                            this.addActionToList(actionGroupList, actionGroupHash, action);
                            impedanceList.Add(new ActionVO(action));
                        }
                        else if (action.DataType.Code == AudiogramConverter.AUDIOGRAM_DATA_TYPE)
                        {
                            this.addActionToList(actionGroupList, actionGroupHash, action);
                        }
                    }
                }
                // Both lists are shown in the reverse of Noah's enumeration order.
                impedanceList.Reverse();
                foreach (ActionVO impedance in impedanceList)
                {
                    this.lstImpedance.Items.Add(impedance);
                }
                actionGroupList.Reverse();
                // Groups without an audiogram, holding impedance only, stay out of lstActions;
                // their impedance rows are still listed.
                foreach (ActionGroupVO actionGroup in actionGroupList)
                {
                    if (actionGroup.audiogram.action != null)
                    {
                        this.lstActions.Items.Add(actionGroup);
                    }
                }
                // Selecting the first row raises lstActions_SelectedIndexChanged, which selects
                // that group's impedance rows.
                if (this.lstActions.Items.Count > 0)
                {
                    this.lstActions.SelectedIndex = 0;
                }
            }
            else
            {
                MessageBox.Show("No Patient Currently Selected");
            }
        }

        /// <summary>
        /// Rebuilds the SH tree with patient-number labels; there is no add box to update here. Any
        /// failure becomes an SHUserSetupException.
        /// </summary>
        private void loadSHPatients()
        {
            try
            {
                this.tvSHPatients.Nodes.Clear();
                List<NordeVia.PatientServices.PatientVO> patients = SHServices.getPatients(this.userSetup, this.patientSearchCE);
                foreach (NordeVia.PatientServices.PatientVO patient in patients)
                {
                    TreeNode node = new TreeNode(this.buildPatientDescriptionSH(patient, null));
                    node.Tag = patient;
                    foreach (NordeVia.PatientServices.VisitVO visit in patient.visits)
                    {
                        string visitDate = DateHelper.convertToUserDateFormat(visit.visitDtm);
                        TreeNode visitNode = new TreeNode(visitDate);
                        visitNode.Tag = visit;
                        node.Nodes.Add(visitNode);
                    }
                    this.tvSHPatients.Nodes.Add(node);
                }
                if (this.tvSHPatients.GetNodeCount(false) == 1)
                {
                    this.tvSHPatients.SelectedNode = this.tvSHPatients.Nodes[0];
                }
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                throw new SHUserSetupException("SH Initialization Error", exception);
            }
        }

        /// <summary>
        /// Compares the selected group's audiogram id with CURRENT_AUDIOGRAM_ID: on a match the
        /// selection is cleared and the id reset to -1, otherwise the id is recorded. Every
        /// lstActions row has an audiogram action, since loadPatientActions adds no others.
        /// </summary>
        private void lstActions_MouseDown(object sender, MouseEventArgs e)
        {
            ActionGroupVO selectedItem = (ActionGroupVO) this.lstActions.SelectedItem;
            if (selectedItem != null)
            {
                if (selectedItem.audiogram.action.Id == this.CURRENT_AUDIOGRAM_ID)
                {
                    this.lstActions.SelectedItems.Clear();
                    this.CURRENT_AUDIOGRAM_ID = -1;
                }
                else
                {
                    this.CURRENT_AUDIOGRAM_ID = selectedItem.audiogram.action.Id;
                }
            }
        }

        /// <summary>
        /// Records the new audiogram id and mirrors its impedance rows into lstImpedance; after a
        /// clear the index is -1 and only the impedance selection is cleared.
        /// </summary>
        private void lstActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstActions.SelectedIndex >= 0)
            {
                ActionGroupVO selectedItem = (ActionGroupVO) this.lstActions.SelectedItem;
                this.CURRENT_AUDIOGRAM_ID = selectedItem.audiogram.action.Id;
            }
            this.selectImpedanceActions();
        }

        /// <summary>
        /// Saves each clinic change to the user setup at once; a null selection, as after
        /// Items.Clear, is skipped.
        /// </summary>
        private void lstClinics_SelectedIndexChanged(object sender, EventArgs e)
        {
            NordeVia.PatientServices.ClinicVO selectedItem = (NordeVia.PatientServices.ClinicVO) this.lstClinics.SelectedItem;
            if (selectedItem != null)
            {
                this.userSetup.clinicID = selectedItem.id.ToString();
                UserSetupHelper.setUserSetup(this.moduleAPI.CurrentUser, this.userSetup);
            }
        }

        /// <summary>
        /// Tracks the selection order first, so getLastImpedanceSelection returns the row just
        /// chosen, then deselects the other rows of that row's ear.
        /// </summary>
        private void lstImpedance_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.trackImpedanceSelectionChange();
            ActionVO lastImpedanceSelection = this.getLastImpedanceSelection();
            if (lastImpedanceSelection != null)
            {
                this.clearImpedanceByEar(lastImpedanceSelection);
            }
        }

        /// <summary>
        /// Searches the list of the visible tab; the HF search does not request visits.
        /// </summary>
        private void performSearch()
        {
            if (this.tbPatients.SelectedTab.Equals(this.tabHF))
            {
                this.performSearchHF(false);
            }
            else if (this.tbPatients.SelectedTab.Equals(this.tabSH))
            {
                this.performSearchSH();
            }
            else
            {
                this.performSearchCE();
            }
        }

        /// <summary>
        /// Wraps loadCEPatients in the progress display; a CEUserSetupException opens the CE
        /// configuration dialog and other errors are shown, so no exception leaves this method.
        /// </summary>
        public void performSearchCE()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.toggleProgressDisplay(true);
                this.updateProgress(50, "Finding matching SelveRen patient(s)");
                this.loadCEPatients();
            }
            catch (CEUserSetupException exception)
            {
                LogHelper.LOG.Error("performSearchCE", exception);
                this.showCEConfigDialog();
            }
            catch (Exception exception)
            {
                this.showErrorMessage("Error Searching Patients", exception);
            }
            finally
            {
                this.toggleProgressDisplay(false);
                this.Cursor = Cursors.Default;
            }
        }

        private void performSearchHF(bool pLoadVisits)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.toggleProgressDisplay(true);
                this.updateProgress(50, "Finding matching HearForm patient(s)");
                this.loadHFPatients(pLoadVisits);
            }
            catch (HFUserSetupException exception)
            {
                LogHelper.LOG.Error("performSearchHF", exception);
                this.showHFConfigDialog();
            }
            catch (Exception exception)
            {
                this.showErrorMessage("Error Searching HearForm Patients", exception);
            }
            finally
            {
                this.toggleProgressDisplay(false);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Besides the patients, the clinician and clinic boxes are reloaded, so a changed SH setup
        /// reaches all three.
        /// </summary>
        private void performSearchSH()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.toggleProgressDisplay(true);
                this.updateProgress(50, "Finding matching IxmeTia patient(s)");
                this.loadSHPatients();
                this.loadCliniciansSH();
                this.loadClinicsSH();
            }
            catch (SHUserSetupException exception)
            {
                LogHelper.LOG.Error("performSearchSH", exception);
                this.showSHConfigDialog();
            }
            catch (Exception exception)
            {
                this.showErrorMessage("Error Searching IxmeTia Patients", exception);
            }
            finally
            {
                this.toggleProgressDisplay(false);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Calls SetPatientByInfo with null patient info and returns Noah's result code. On an
        /// exception it recurses: counters 0, 1 and 2 give three attempts in all, and the third
        /// failure is rethrown to the caller.
        /// </summary>
        private int selectPatient(int pCounter)
        {
            int result = 0;
            int[] patientInfo = null;
            try
            {
                this.moduleAPI.SetPatientByInfo(patientInfo, out result);
            }
            catch (Exception exception)
            {
                if (pCounter < 2)
                {
                    result = this.selectPatient(pCounter + 1);
                }
                else
                {
                    throw exception;
                }
            }
            return result;
        }

        /// <summary>
        /// Selects the first lstImpedance row equal to pAction by ActionVO.Equals; a null holder or
        /// one without an action does nothing.
        /// </summary>
        private void selectImpedanceAction(ActionVO pAction)
        {
            if ((pAction != null) && (pAction.action != null))
            {
                foreach (ActionVO impedance in this.lstImpedance.Items)
                {
                    if (pAction.Equals(impedance))
                    {
                        this.lstImpedance.SetSelected(this.lstImpedance.Items.IndexOf(impedance), true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the impedance selection with the left and right rows of the selected audiogram
        /// group. Each SetSelected raises lstImpedance_SelectedIndexChanged, which updates the
        /// tracking list and applies the one-per-ear rule.
        /// </summary>
        private void selectImpedanceActions()
        {
            this.lstImpedance.ClearSelected();
            if (this.lstActions.SelectedIndex >= 0)
            {
                ActionGroupVO selectedItem = (ActionGroupVO) this.lstActions.SelectedItem;
                this.selectImpedanceAction(selectedItem.leftImpedance);
                this.selectImpedanceAction(selectedItem.rightImpedance);
            }
        }

        /// <summary>
        /// Opens the CE configuration dialog with the transfer panel hidden. OK reloads clinics,
        /// reruns the CE search, whose finally shows the panel again, and re-evaluates the HF tab;
        /// any other result just shows the panel again.
        /// </summary>
        private void showCEConfigDialog()
        {
            this.pnlTransfer.Visible = false;
            frmCEConfig config = new frmCEConfig();
            if (config.ShowDialog(this) == DialogResult.OK)
            {
                this.loadCEClinics();
                this.performSearchCE();
                this.toggleHearFormTab();
            }
            else
            {
                this.pnlTransfer.Visible = true;
            }
        }

        /// <summary>
        /// Logs the exception under the title, then shows only its message.
        /// </summary>
        private void showErrorMessage(string pTitle, Exception pException)
        {
            LogHelper.LOG.Error(pTitle, pException);
            this.showMessage(pTitle, pException.Message);
        }

        /// <summary>
        /// Returns the result of a modal frmConfirm and disposes it.
        /// </summary>
        private DialogResult showConfirm(string pTitle, string pMessage)
        {
            using (frmConfirm confirm = new frmConfirm(pTitle, pMessage))
            {
                return confirm.ShowDialog();
            }
        }

        /// <summary>
        /// HF counterpart of showCEConfigDialog; OK reruns the HF search without visits.
        /// </summary>
        private void showHFConfigDialog()
        {
            this.pnlTransfer.Visible = false;
            frmHFConfig config = new frmHFConfig();
            if (config.ShowDialog(this) == DialogResult.OK)
            {
                this.performSearchHF(false);
            }
            else
            {
                this.pnlTransfer.Visible = true;
            }
        }

        /// <summary>
        /// Shows a modal frmMessage owned by this form and disposes it afterwards.
        /// </summary>
        private void showMessage(string pTitle, string pMessage)
        {
            using (frmMessage message = new frmMessage(pTitle, pMessage))
            {
                message.ShowDialog(this);
            }
        }

        /// <summary>
        /// Search dialog shared by all three tabs; OK reruns the search of the visible tab through
        /// performSearch, which loads with patientSearchCE as criteria.
        /// </summary>
        private void showSearchCE()
        {
            this.pnlTransfer.Visible = false;
            frmCESearch search = new frmCESearch();
            if (search.ShowDialog(this) == DialogResult.OK)
            {
                this.performSearch();
            }
            else
            {
                this.pnlTransfer.Visible = true;
            }
        }

        /// <summary>
        /// SH counterpart of showCEConfigDialog; OK reruns performSearchSH.
        /// </summary>
        private void showSHConfigDialog()
        {
            this.pnlTransfer.Visible = false;
            frmSHConfig config = new frmSHConfig();
            if (config.ShowDialog(this) == DialogResult.OK)
            {
                this.performSearchSH();
            }
            else
            {
                this.pnlTransfer.Visible = true;
            }
        }

        /// <summary>
        /// Switching tabs searches the newly visible list, except while initializeTabs rearranges
        /// the pages.
        /// </summary>
        private void tbPatients_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.TABS_ORGANIZING)
            {
                this.performSearch();
            }
        }

        /// <summary>
        /// Stops the timer first so initialization runs once. Each setup exception opens its own
        /// configuration dialog; other errors are shown, and two known Noah messages are replaced
        /// with plain text and end the application. Example: a message containing
        /// "ModuleAlreadyRunning" yields the single-instance text and Application.Exit.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.timer.Stop();
            try
            {
                this.toggleProgressDisplay(true);
                this.initialize();
            }
            catch (CEUserSetupException exception)
            {
                LogHelper.LOG.Error("timer_Tick", exception);
                this.showCEConfigDialog();
            }
            catch (SHUserSetupException exception)
            {
                LogHelper.LOG.Error("timer_Tick", exception);
                this.showSHConfigDialog();
            }
            catch (HFUserSetupException exception)
            {
                LogHelper.LOG.Error("timer_Tick", exception);
                this.showHFConfigDialog();
            }
            catch (Exception exception)
            {
                bool exitModule = false;
                Exception shownException = exception;
                // Reads as: the message is non-empty and contains the marker.
                if (!(string.IsNullOrEmpty(exception.Message) || (exception.Message.IndexOf("TooManyRunningModulesOfSameCategory") < 0)))
                {
                    shownException = new Exception("Another measurement module is already open.  Close all other measurement modules prior to opening Synergy.");
                    exitModule = true;
                }
                else if (!(string.IsNullOrEmpty(exception.Message) || (exception.Message.IndexOf("ModuleAlreadyRunning") < 0)))
                {
                    shownException = new Exception("Another instance of Synergy is already running.  Only one instance of the module can be open at a time.");
                    exitModule = true;
                }
                this.showErrorMessage("Error Initializing Module", shownException);
                if (exitModule)
                {
                    Application.Exit();
                }
            }
            finally
            {
                this.toggleProgressDisplay(false);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Appends the HF tab when HF is enabled and the tab is missing, removes it otherwise. Any
        /// failure is rethrown as CEUserSetupException, so callers open the CE configuration
        /// dialog.
        /// </summary>
        private void toggleHearFormTab()
        {
            try
            {
                if (IS_HEARFORM_ENABLED && this.userSetup.hearFormUserSetup.enabled)
                {
                    if (!this.tbPatients.TabPages.Contains(this.tabHF))
                    {
                        this.tbPatients.TabPages.Add(this.tabHF);
                    }
                }
                else
                {
                    this.tbPatients.TabPages.Remove(this.tabHF);
                }
            }
            catch (Exception exception)
            {
                throw new CEUserSetupException("User Validation Error", exception);
            }
        }

        /// <summary>
        /// Shows exactly one of the progress and transfer panels. Hiding progress also resets the
        /// bar to 0 and clears its text, so each operation's increments start from zero.
        /// </summary>
        private void toggleProgressDisplay(bool pDisplay)
        {
            this.pnlProgress.Visible = pDisplay;
            this.pnlTransfer.Visible = !pDisplay;
            if (!pDisplay)
            {
                this.pbLoading.Value = 0;
                this.lblProgress.Text = string.Empty;
            }
        }

        /// <summary>
        /// Double-clicking a visit node builds that visit's page address from patient id, visit id
        /// and the stored credentials and passes it to CEServices.redirectToSitePage; patient nodes
        /// do nothing.
        /// </summary>
        private void tvCEPatients_DoubleClick(object sender, EventArgs e)
        {
            if ((this.tvCEPatients.SelectedNode != null) && (this.tvCEPatients.SelectedNode.Level == 1))
            {
                NordeVia.PatientServices.VisitVO visit = (NordeVia.PatientServices.VisitVO) this.tvCEPatients.SelectedNode.Tag;
                string visitURL = CEServices.buildPatientServices(this.userSetup).buildPatientVisitURL(visit.patient.id, visit.id, this.userSetup.userID, this.userSetup.password);
                CEServices.redirectToSitePage(this.userSetup, visitURL);
            }
        }

        /// <summary>
        /// Increment adds pProgress to the bar rather than setting it, and ProgressBar stops at
        /// Maximum. Refresh and DoEvents repaint bar and label while the caller keeps the UI thread
        /// busy.
        /// </summary>
        private void updateProgress(int pProgress, string pMessage)
        {
            this.pbLoading.Increment(pProgress);
            this.lblProgress.Text = pMessage;
            this.pbLoading.Refresh();
            this.lblProgress.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// ICallbackHandler answers: the module always agrees to disconnect and to a patient
        /// switch.
        /// </summary>
        public bool AcceptToDisconnect()
        {
            return true;
        }

        public bool CanSwitchPatient()
        {
            return true;
        }

        /// <summary>
        /// Disposes the designer container, which holds the timer and tooltips.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the lstImpedance row at the newest tracked index, or null when nothing is
        /// tracked.
        /// </summary>
        private ActionVO getLastImpedanceSelection()
        {
            ActionVO item = null;
            if (this.SELECTED_IMPEDANCE_ACTIONS.Count > 0)
            {
                int index = this.SELECTED_IMPEDANCE_ACTIONS[this.SELECTED_IMPEDANCE_ACTIONS.Count - 1];
                item = (ActionVO) this.lstImpedance.Items[index];
            }
            return item;
        }

        /// <summary>
        /// Returns the creation time in ticks, or the action id when CreateDate has zero ticks;
        /// addActionToList builds group keys from it.
        /// </summary>
        private long getActionTicks(Himsa.Noah.Modules.Action pAction)
        {
            long ticks = pAction.CreateDate.Ticks;
            if (ticks == 0L)
            {
                ticks = pAction.Id;
            }
            return ticks;
        }

        /// <summary>
        /// Designer layout. Pages are added in the order HF, CE, SH, which initializeTabs relies on
        /// when trimming. lstImpedance uses MultiSimple, so each click toggles a row and several
        /// rows can be selected, while lstActions keeps single selection. The timer keeps its
        /// default interval. The transfer panel holds the patient panel, tabs and both buttons; it
        /// and the progress panel are switched by toggleProgressDisplay.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            this.lblPatientDOB = new Label();
            this.lblPatientName = new Label();
            this.lstActions = new ListBox();
            this.lblProgress = new Label();
            this.pbLoading = new ProgressBar();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pnlPatients = new Panel();
            this.btnLogging = new Button();
            this.pnlActions = new Panel();
            this.lstImpedance = new ListBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btnChangePatient = new Button();
            this.btnExport = new Button();
            this.btnImport = new Button();
            this.tbPatients = new TabControl();
            this.tabHF = new TabPage();
            this.btnHFRefresh = new Button();
            this.btnHFConfig = new Button();
            this.btnHFSearch = new Button();
            this.chkHFAddPatient = new CheckBox();
            this.tvHFPatients = new TreeView();
            this.tabCE = new TabPage();
            this.btnCERefresh = new Button();
            this.btnCEConfig = new Button();
            this.btnCESearch = new Button();
            this.chkCEAddPatient = new CheckBox();
            this.tvCEPatients = new TreeView();
            this.tabSH = new TabPage();
            this.lstClinicSH = new ComboBox();
            this.lstClinicianSH = new ComboBox();
            this.btnSHRefresh = new Button();
            this.btnSHConfig = new Button();
            this.btnSHSearch = new Button();
            this.tvSHPatients = new TreeView();
            this.pnlTransfer = new Panel();
            this.pnlProgress = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.toolTip2 = new ToolTip(this.components);
            this.toolTip3 = new ToolTip(this.components);
            this.toolTip4 = new ToolTip(this.components);
            this.toolTip5 = new ToolTip(this.components);
            this.lstClinics = new ComboBox();
            this.pnlPatients.SuspendLayout();
            this.pnlActions.SuspendLayout();
            this.tbPatients.SuspendLayout();
            this.tabHF.SuspendLayout();
            this.tabCE.SuspendLayout();
            this.tabSH.SuspendLayout();
            this.pnlTransfer.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            base.SuspendLayout();
            this.lblPatientDOB.AutoSize = true;
            this.lblPatientDOB.BackColor = Color.Transparent;
            this.lblPatientDOB.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPatientDOB.ForeColor = Color.White;
            this.lblPatientDOB.Location = new Point(340, 6);
            this.lblPatientDOB.Name = "lblPatientDOB";
            this.lblPatientDOB.Size = new Size(0x5b, 15);
            this.lblPatientDOB.TabIndex = 4;
            this.lblPatientDOB.Text = "Date of Birth:";
            this.lblPatientName.AutoSize = true;
            this.lblPatientName.BackColor = Color.Transparent;
            this.lblPatientName.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPatientName.ForeColor = Color.White;
            this.lblPatientName.Location = new Point(8, 6);
            this.lblPatientName.Name = "lblPatientName";
            this.lblPatientName.Size = new Size(0x38, 15);
            this.lblPatientName.TabIndex = 3;
            this.lblPatientName.Text = "Patient:";
            this.lstActions.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lstActions.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lstActions.FormattingEnabled = true;
            this.lstActions.HorizontalScrollbar = true;
            this.lstActions.ItemHeight = 15;
            this.lstActions.Location = new Point(4, 20);
            this.lstActions.Name = "lstActions";
            this.lstActions.Size = new Size(0x175, 0x7c);
            this.lstActions.TabIndex = 2;
            this.lstActions.SelectedIndexChanged += new EventHandler(this.lstActions_SelectedIndexChanged);
            this.lstActions.MouseDown += new MouseEventHandler(this.lstActions_MouseDown);
            this.lblProgress.BackColor = Color.Transparent;
            this.lblProgress.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblProgress.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lblProgress.Location = new Point(12, 12);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(0x1b7, 0x11);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Initializing...";
            this.lblProgress.TextAlign = ContentAlignment.MiddleCenter;
            this.pbLoading.ForeColor = Color.FromArgb(0x3a, 0x57, 0x93);
            this.pbLoading.Location = new Point(12, 0x20);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new Size(0x1b7, 0x17);
            this.pbLoading.TabIndex = 0;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.pnlPatients.BackColor = Color.FromArgb(0x3a, 0x57, 0x93);
            this.pnlPatients.Controls.Add(this.lstClinics);
            this.pnlPatients.Controls.Add(this.btnLogging);
            this.pnlPatients.Controls.Add(this.pnlActions);
            this.pnlPatients.Controls.Add(this.lblPatientDOB);
            this.pnlPatients.Controls.Add(this.btnChangePatient);
            this.pnlPatients.Controls.Add(this.lblPatientName);
            this.pnlPatients.Location = new Point(15, 11);
            this.pnlPatients.Name = "pnlPatients";
            this.pnlPatients.Size = new Size(0x2fd, 0xcc);
            this.pnlPatients.TabIndex = 7;
            this.btnLogging.Image = Module.Properties.Resources.eventlog;
            this.btnLogging.Location = new Point(0x2dc, 0);
            this.btnLogging.Name = "btnLogging";
            this.btnLogging.Size = new Size(30, 0x1a);
            this.btnLogging.TabIndex = 7;
            this.toolTip2.SetToolTip(this.btnLogging, "View Log File");
            this.btnLogging.UseVisualStyleBackColor = true;
            this.btnLogging.Click += new EventHandler(this.btnLogging_Click);
            this.pnlActions.BackColor = Color.Gainsboro;
            this.pnlActions.BorderStyle = BorderStyle.Fixed3D;
            this.pnlActions.Controls.Add(this.lstImpedance);
            this.pnlActions.Controls.Add(this.label2);
            this.pnlActions.Controls.Add(this.label1);
            this.pnlActions.Controls.Add(this.lstActions);
            this.pnlActions.Location = new Point(3, 0x34);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new Size(0x2ef, 150);
            this.pnlActions.TabIndex = 6;
            this.lstImpedance.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lstImpedance.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lstImpedance.FormattingEnabled = true;
            this.lstImpedance.HorizontalScrollbar = true;
            this.lstImpedance.ItemHeight = 15;
            this.lstImpedance.Location = new Point(0x17d, 20);
            this.lstImpedance.Name = "lstImpedance";
            this.lstImpedance.SelectionMode = SelectionMode.MultiSimple;
            this.lstImpedance.Size = new Size(0x175, 0x7c);
            this.lstImpedance.TabIndex = 3;
            this.lstImpedance.SelectedIndexChanged += new EventHandler(this.lstImpedance_SelectedIndexChanged);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label2.Location = new Point(0x17a, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x67, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Noah Impedance";
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label1.Location = new Point(6, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x6a, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Noah Audiograms";
            this.btnChangePatient.Image = Module.Properties.Resources.Noah_search;
            this.btnChangePatient.Location = new Point(0x2c0, 0);
            this.btnChangePatient.Name = "btnChangePatient";
            this.btnChangePatient.Size = new Size(30, 0x1a);
            this.btnChangePatient.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnChangePatient, "Switch Noah Patients");
            this.btnChangePatient.UseVisualStyleBackColor = true;
            this.btnChangePatient.Click += new EventHandler(this.btnChangePatient_Click);
            this.btnExport.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.btnExport.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnExport.ForeColor = Color.White;
            this.btnExport.Image = Module.Properties.Resources.down_arrow;
            this.btnExport.ImageAlign = ContentAlignment.TopRight;
            this.btnExport.Location = new Point(15, 0xda);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(0x17e, 0x17);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "Export Data From Noah";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnImport.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.btnImport.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnImport.ForeColor = Color.White;
            this.btnImport.Image = Module.Properties.Resources.up_arrow;
            this.btnImport.ImageAlign = ContentAlignment.TopLeft;
            this.btnImport.Location = new Point(0x191, 0xda);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(0x17b, 0x17);
            this.btnImport.TabIndex = 10;
            this.btnImport.Text = "Import Data Into Noah";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            this.tbPatients.Controls.Add(this.tabHF);
            this.tbPatients.Controls.Add(this.tabCE);
            this.tbPatients.Controls.Add(this.tabSH);
            this.tbPatients.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbPatients.Location = new Point(15, 0xf4);
            this.tbPatients.Name = "tbPatients";
            this.tbPatients.SelectedIndex = 0;
            this.tbPatients.Size = new Size(0x2fd, 0xc6);
            this.tbPatients.TabIndex = 11;
            this.tbPatients.SelectedIndexChanged += new EventHandler(this.tbPatients_SelectedIndexChanged);
            this.tabHF.Controls.Add(this.btnHFRefresh);
            this.tabHF.Controls.Add(this.btnHFConfig);
            this.tabHF.Controls.Add(this.btnHFSearch);
            this.tabHF.Controls.Add(this.chkHFAddPatient);
            this.tabHF.Controls.Add(this.tvHFPatients);
            this.tabHF.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tabHF.Location = new Point(4, 0x16);
            this.tabHF.Name = "tabHF";
            this.tabHF.Padding = new System.Windows.Forms.Padding(3);
            this.tabHF.Size = new Size(0x2f5, 0xac);
            this.tabHF.TabIndex = 1;
            this.tabHF.Text = "HearForm";
            this.tabHF.UseVisualStyleBackColor = true;
            this.btnHFRefresh.Image = Module.Properties.Resources.refresh;
            this.btnHFRefresh.Location = new Point(0x281, 8);
            this.btnHFRefresh.Name = "btnHFRefresh";
            this.btnHFRefresh.Size = new Size(30, 0x1a);
            this.btnHFRefresh.TabIndex = 20;
            this.toolTip4.SetToolTip(this.btnHFRefresh, "Refresh");
            this.btnHFRefresh.UseVisualStyleBackColor = true;
            this.btnHFRefresh.Click += new EventHandler(this.btnHFRefresh_Click);
            this.btnHFConfig.Image = Module.Properties.Resources.Noah_other_information;
            this.btnHFConfig.Location = new Point(0x2bd, 8);
            this.btnHFConfig.Name = "btnHFConfig";
            this.btnHFConfig.Size = new Size(30, 0x1a);
            this.btnHFConfig.TabIndex = 0x13;
            this.toolTip4.SetToolTip(this.btnHFConfig, "HearForm Configuration");
            this.btnHFConfig.UseVisualStyleBackColor = true;
            this.btnHFConfig.Click += new EventHandler(this.btnHFConfig_Click);
            this.btnHFSearch.Image = Module.Properties.Resources.Noah_search;
            this.btnHFSearch.Location = new Point(0x29f, 8);
            this.btnHFSearch.Name = "btnHFSearch";
            this.btnHFSearch.Size = new Size(30, 0x1a);
            this.btnHFSearch.TabIndex = 0x13;
            this.toolTip4.SetToolTip(this.btnHFSearch, "HearForm Patient Search");
            this.btnHFSearch.UseVisualStyleBackColor = true;
            this.btnHFSearch.Click += new EventHandler(this.btnHFSearch_Click);
            this.chkHFAddPatient.AutoSize = true;
            this.chkHFAddPatient.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.chkHFAddPatient.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.chkHFAddPatient.Location = new Point(7, 0x97);
            this.chkHFAddPatient.Name = "chkHFAddPatient";
            this.chkHFAddPatient.Size = new Size(0xa9, 0x11);
            this.chkHFAddPatient.TabIndex = 1;
            this.chkHFAddPatient.Text = "Add Patient To HearForm";
            this.chkHFAddPatient.UseVisualStyleBackColor = true;
            this.tvHFPatients.Location = new Point(6, 6);
            this.tvHFPatients.Name = "tvHFPatients";
            this.tvHFPatients.Size = new Size(0x2e9, 0x8e);
            this.tvHFPatients.TabIndex = 0;
            this.tabCE.Controls.Add(this.btnCERefresh);
            this.tabCE.Controls.Add(this.btnCEConfig);
            this.tabCE.Controls.Add(this.btnCESearch);
            this.tabCE.Controls.Add(this.chkCEAddPatient);
            this.tabCE.Controls.Add(this.tvCEPatients);
            this.tabCE.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tabCE.Location = new Point(4, 0x16);
            this.tabCE.Name = "tabCE";
            this.tabCE.Padding = new System.Windows.Forms.Padding(3);
            this.tabCE.Size = new Size(0x2f5, 0xac);
            this.tabCE.TabIndex = 0;
            this.tabCE.Text = "SelveRen";
            this.tabCE.UseVisualStyleBackColor = true;
            this.btnCERefresh.Image = Module.Properties.Resources.refresh;
            this.btnCERefresh.Location = new Point(0x281, 8);
            this.btnCERefresh.Name = "btnCERefresh";
            this.btnCERefresh.Size = new Size(30, 0x1a);
            this.btnCERefresh.TabIndex = 0x13;
            this.toolTip3.SetToolTip(this.btnCERefresh, "Refresh");
            this.btnCERefresh.UseVisualStyleBackColor = true;
            this.btnCERefresh.Click += new EventHandler(this.btnCERefresh_Click);
            this.btnCEConfig.Image = Module.Properties.Resources.Noah_other_information;
            this.btnCEConfig.Location = new Point(0x2bd, 8);
            this.btnCEConfig.Name = "btnCEConfig";
            this.btnCEConfig.Size = new Size(30, 0x1a);
            this.btnCEConfig.TabIndex = 0x12;
            this.toolTip3.SetToolTip(this.btnCEConfig, "SelveRen Configuration");
            this.btnCEConfig.UseVisualStyleBackColor = true;
            this.btnCEConfig.Click += new EventHandler(this.btnCEConfig_Click);
            this.btnCESearch.Image = Module.Properties.Resources.Noah_search;
            this.btnCESearch.Location = new Point(0x29f, 8);
            this.btnCESearch.Name = "btnCESearch";
            this.btnCESearch.Size = new Size(30, 0x1a);
            this.btnCESearch.TabIndex = 6;
            this.toolTip3.SetToolTip(this.btnCESearch, "SelveRen Patient Search");
            this.btnCESearch.UseVisualStyleBackColor = true;
            this.btnCESearch.Click += new EventHandler(this.btnCESearch_Click);
            this.chkCEAddPatient.AutoSize = true;
            this.chkCEAddPatient.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.chkCEAddPatient.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.chkCEAddPatient.Location = new Point(7, 0x9c);
            this.chkCEAddPatient.Name = "chkCEAddPatient";
            this.chkCEAddPatient.Size = new Size(0xb9, 0x11);
            this.chkCEAddPatient.TabIndex = 0x11;
            this.chkCEAddPatient.Text = "Add Patient To SelveRen";
            this.chkCEAddPatient.UseVisualStyleBackColor = true;
            this.tvCEPatients.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvCEPatients.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.tvCEPatients.HideSelection = false;
            this.tvCEPatients.Location = new Point(6, 6);
            this.tvCEPatients.Name = "tvCEPatients";
            this.tvCEPatients.Size = new Size(0x2e9, 0x94);
            this.tvCEPatients.TabIndex = 0x10;
            this.tvCEPatients.DoubleClick += new EventHandler(this.tvCEPatients_DoubleClick);
            this.tabSH.Controls.Add(this.lstClinicSH);
            this.tabSH.Controls.Add(this.lstClinicianSH);
            this.tabSH.Controls.Add(this.btnSHRefresh);
            this.tabSH.Controls.Add(this.btnSHConfig);
            this.tabSH.Controls.Add(this.btnSHSearch);
            this.tabSH.Controls.Add(this.tvSHPatients);
            this.tabSH.Location = new Point(4, 0x16);
            this.tabSH.Name = "tabSH";
            this.tabSH.Size = new Size(0x2f5, 0xac);
            this.tabSH.TabIndex = 2;
            this.tabSH.Text = "IxmeTia OMS";
            this.tabSH.UseVisualStyleBackColor = true;
            this.lstClinicSH.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lstClinicSH.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lstClinicSH.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lstClinicSH.FormattingEnabled = true;
            this.lstClinicSH.Location = new Point(0x17e, 0x8e);
            this.lstClinicSH.Name = "lstClinicSH";
            this.lstClinicSH.Size = new Size(0x171, 0x17);
            this.lstClinicSH.TabIndex = 0x19;
            this.lstClinicianSH.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lstClinicianSH.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lstClinicianSH.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lstClinicianSH.FormattingEnabled = true;
            this.lstClinicianSH.Location = new Point(6, 0x8e);
            this.lstClinicianSH.Name = "lstClinicianSH";
            this.lstClinicianSH.Size = new Size(372, 0x17);
            this.lstClinicianSH.TabIndex = 0x18;
            this.btnSHRefresh.Image = Module.Properties.Resources.refresh;
            this.btnSHRefresh.Location = new Point(0x281, 8);
            this.btnSHRefresh.Name = "btnSHRefresh";
            this.btnSHRefresh.Size = new Size(30, 0x1a);
            this.btnSHRefresh.TabIndex = 0x17;
            this.toolTip5.SetToolTip(this.btnSHRefresh, "Refresh");
            this.btnSHRefresh.UseVisualStyleBackColor = true;
            this.btnSHRefresh.Click += new EventHandler(this.btnSHRefresh_Click);
            this.btnSHConfig.Image = Module.Properties.Resources.Noah_other_information;
            this.btnSHConfig.Location = new Point(0x2bd, 8);
            this.btnSHConfig.Name = "btnSHConfig";
            this.btnSHConfig.Size = new Size(30, 0x1a);
            this.btnSHConfig.TabIndex = 0x15;
            this.toolTip5.SetToolTip(this.btnSHConfig, "IxmeTia OMS Configuration");
            this.btnSHConfig.UseVisualStyleBackColor = true;
            this.btnSHConfig.Click += new EventHandler(this.btnSHConfig_Click);
            this.btnSHSearch.Image = Module.Properties.Resources.Noah_search;
            this.btnSHSearch.Location = new Point(0x29f, 8);
            this.btnSHSearch.Name = "btnSHSearch";
            this.btnSHSearch.Size = new Size(30, 0x1a);
            this.btnSHSearch.TabIndex = 0x16;
            this.toolTip5.SetToolTip(this.btnSHSearch, "IxmeTia OMS Patient Search");
            this.btnSHSearch.UseVisualStyleBackColor = true;
            this.btnSHSearch.Click += new EventHandler(this.btnSHSearch_Click);
            this.tvSHPatients.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tvSHPatients.Location = new Point(6, 6);
            this.tvSHPatients.Name = "tvSHPatients";
            this.tvSHPatients.Size = new Size(0x2e9, 0x85);
            this.tvSHPatients.TabIndex = 1;
            this.pnlTransfer.BackColor = Color.Gainsboro;
            this.pnlTransfer.Controls.Add(this.tbPatients);
            this.pnlTransfer.Controls.Add(this.pnlPatients);
            this.pnlTransfer.Controls.Add(this.btnExport);
            this.pnlTransfer.Controls.Add(this.btnImport);
            this.pnlTransfer.Location = new Point(10, 40);
            this.pnlTransfer.Name = "pnlTransfer";
            this.pnlTransfer.Size = new Size(794, 0x1c6);
            this.pnlTransfer.TabIndex = 12;
            this.pnlProgress.BackColor = Color.Gainsboro;
            this.pnlProgress.BorderStyle = BorderStyle.Fixed3D;
            this.pnlProgress.Controls.Add(this.pbLoading);
            this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Location = new Point(0xa5, 0xd9);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new Size(0x1d0, 0x43);
            this.pnlProgress.TabIndex = 13;
            this.lstClinics.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lstClinics.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lstClinics.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.lstClinics.FormattingEnabled = true;
            this.lstClinics.Location = new Point(3, 0x1c);
            this.lstClinics.Name = "lstClinics";
            this.lstClinics.Size = new Size(0x2ef, 0x17);
            this.lstClinics.TabIndex = 0x1a;
            this.lstClinics.SelectedIndexChanged += new EventHandler(this.lstClinics_SelectedIndexChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new Size(0x32f, 0x20f);
            base.Controls.Add(this.pnlTransfer);
            base.Controls.Add(this.pnlProgress);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "frmMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SelveRen Synergy";
            base.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            base.Load += new EventHandler(this.frmMain_Load);
            this.pnlPatients.ResumeLayout(false);
            this.pnlPatients.PerformLayout();
            this.pnlActions.ResumeLayout(false);
            this.pnlActions.PerformLayout();
            this.tbPatients.ResumeLayout(false);
            this.tabHF.ResumeLayout(false);
            this.tabHF.PerformLayout();
            this.tabCE.ResumeLayout(false);
            this.tabCE.PerformLayout();
            this.tabSH.ResumeLayout(false);
            this.pnlTransfer.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Brings SELECTED_IMPEDANCE_ACTIONS in line with the list box: newly selected indices are
        /// appended in ascending order, deselected ones removed, and existing entries keep their
        /// place. Example: tracked [2], selection now {2, 5} gives [2, 5]; selection then {5} gives
        /// [5]. A copy is iterated because entries are removed during the pass.
        /// </summary>
        private void trackImpedanceSelectionChange()
        {
            ListBox.SelectedIndexCollection selectedIndices = this.lstImpedance.SelectedIndices;
            foreach (int index in selectedIndices)
            {
                if (!this.SELECTED_IMPEDANCE_ACTIONS.Contains(index))
                {
                    this.SELECTED_IMPEDANCE_ACTIONS.Add(index);
                }
            }
            List<int> list = new List<int>(this.SELECTED_IMPEDANCE_ACTIONS);
            foreach (int index in list)
            {
                if (!selectedIndices.Contains(index))
                {
                    this.SELECTED_IMPEDANCE_ACTIONS.Remove(index);
                }
            }
        }

        /// <summary>
        /// Creates a ModuleAPI on first read, and again after disconnectFromNoah sets the field to
        /// null.
        /// </summary>
        public ModuleAPI moduleAPI
        {
            get
            {
                if (this.ModuleAPI == null)
                {
                    this.ModuleAPI = new ModuleAPI();
                }
                return this.ModuleAPI;
            }
            set
            {
                this.ModuleAPI = value;
            }
        }

        public bool connectedToNoah
        {
            get
            {
                return this.ConnectedToNoah;
            }
            set
            {
                this.ConnectedToNoah = value;
            }
        }

        public UserSetupVO userSetup
        {
            get
            {
                return this.UserSetup;
            }
            set
            {
                this.UserSetup = value;
            }
        }

        /// <summary>
        /// Criteria shared by the three patient loaders and the add-patient paths;
        /// loadPatientActions overwrites its fields rather than replacing the object.
        /// </summary>
        public NordeVia.PatientServices.PatientVO patientSearchCE
        {
            get
            {
                return this.PatientSearchCE;
            }
            set
            {
                this.PatientSearchCE = value;
            }
        }
    }
}

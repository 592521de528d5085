using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.IconLib;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System.Windows;

using Himsa.Noah.Common;
using Himsa.Noah.BusinessAPI;
using log4net;
using Client.Classes.Utils;
using Client.Classes.GUI;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.Classes.Services;
using static SelveRen.Noah.Database.GPDP;
using BusinessSystemExternalControlsLibrary.ViewModel;
using SelveRen.Noah.GPDP.Classes.Utils;
using SelveRen.Noah.NoahWebServices;
using MobileConfig;
using System.Windows.Interop;
using BusinessSystemExternalControlsLibrary.Converters;
using System.Windows.Forms.Integration;
using ExtractBitmap;
using TsudaKageyu;
using System.ServiceProcess;

using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using FontStyle = System.Drawing.FontStyle;
using Timer = System.Windows.Forms.Timer;
using Patient = Himsa.Noah.BusinessAPI.Patient;

namespace Client
{
  public class frmMain : XCoolForm.XCoolForm, IBSCallBack
  {
    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private const string CE_SUPPORT_INFO = "Contact us at 1-555-010-0100 or support@noahcloud.example";
#if DEBUG
    private static readonly bool TEST_MODE = true;
#else
    private static readonly bool TEST_MODE = false;
#endif
    private static bool SYNC_MODE = false;
    private static bool HIS_MODE = false;
    private static bool JOURNAL_MODE = false;

    public static string USER_TOKEN = null;

    public static CEContextVO CECONTEXT = null;
    private Himsa.Noah.BusinessAPI.BusinessAPI businessAPI = null;

    // GUI

    private System.ComponentModel.IContainer components = null;
    private Panel pnlPatients;
    private Panel pnlActions;
    private Label label1;
    private Label lblUser;
    private Label lblPatientName;
    private TreeView tvActions;
    private FlowLayoutPanel pnlModules;
    private ContextMenuStrip contextMenuActions;
    private ToolStripMenuItem menuActionDelete;
    private ContextMenuStrip contextMenuSessions;
    private ToolStripMenuItem menuSessionDelete;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem openFastViewToolStripMenuItem;
    private Panel pnlProgress;
    private Timer timerLoad;
    private ToolStripMenuItem openWithModuleToolStripMenuItem;
    private ImageList actionImageList;
    private SaveFileDialog sfdExport;
    private Button btnSessionRefresh;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem menuToolStripMenuItem;
    private ToolStripMenuItem importDataToolStripMenuItem;
    private ToolStripMenuItem exportDataToolStripMenuItem;
    private ToolStripMenuItem moduleOrderingToolStripMenuItem;
    private ToolStripMenuItem aboutToolStripMenuItem;
    private ToolStripMenuItem exitToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem noahMobileConfigToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripSeparator toolStripMenuItem2;
    private ContextMenuStrip contextMenuActionGroups;
    private ToolStripMenuItem menuActionGroupDelete;
    private ToolStripMenuItem openWithModuleToolStripMenuItem1;
    private ToolStripMenuItem viewDashboardToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private Button btnAlerts;
    private GroupBox gbSessionOptions;
    private CheckBox chkLatestAudio;
    private CheckBox chkFastView;
    private XCoolForm.XmlThemeLoader xtl = new XCoolForm.XmlThemeLoader();
    private System.Collections.ArrayList lHearingInstrumentSelections = new System.Collections.ArrayList();
    private System.Collections.ArrayList lJournalNotes = new System.Collections.ArrayList();
    private System.Windows.Application lApplication = null;

    #region Form Events

    public frmMain()
    {
      InitializeComponent();
    }

    private void frmMain_Load(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        log4net.Config.XmlConfigurator.Configure();

        log.Info("Starting Client");
        initializeGUI();
        timerLoad.Start();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Loading Form", ex);
        log.Error("Error Loading Form", ex);
        Application.Exit();
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void timerLoad_Tick(object sender, EventArgs e)
    {
      timerLoad.Stop();
      this.Cursor = Cursors.WaitCursor;
      try
      {
        initializeStartupParams(false);
      }
      catch(Exception ex)
      {
        initializeStartupParams(true);
        showErrorMessage("Error Initializing Form", ex);
        log.Error("Error Initializing Form", ex);
        Application.Exit();
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }

    #endregion

    #region Private Methods

    private void initializeGUI()
    {
      MenuIcon = Client.Properties.Resources.favicon_v3.ToBitmap().GetThumbnailImage(20, 20, null, IntPtr.Zero); 

      MaximizeBox = false;
      StatusBar.BarItems.Add(new XCoolForm.XStatusBar.XBarItem(80, "v4.15.3"));
      StatusBar.BarItems[0].ItemTextAlign = StringAlignment.Center;
      StatusBar.EllipticalGlow = false;
      xtl.ThemeForm = this;
      TitleBar.TitleBarCaption = "SelveRen Noah Cloud";
      TitleBar.TitleBarFill = XCoolForm.XTitleBar.XTitleBarFill.UltraHorizontal;
      TitleBar.TitleBarType = XCoolForm.XTitleBar.XTitleBarType.Normal;
      var ft = TitleBar.TitleBarCaptionFont;
      TitleBar.TitleBarCaptionFont = new Font(ft.FontFamily, 11, FontStyle.Bold);

      StatusBar.BarItems.Add(new XCoolForm.XStatusBar.XBarItem(915, CE_SUPPORT_INFO));
      StatusBar.BarItems[1].ItemTextAlign = StringAlignment.Center;

      TitleBar.TitleBarButtons[2].ButtonFillMode = XCoolForm.XTitleBarButton.XButtonFillMode.WhiteToBlack;
      TitleBar.TitleBarButtons[1].ButtonFillMode = XCoolForm.XTitleBarButton.XButtonFillMode.WhiteToBlack;
      TitleBar.TitleBarButtons[0].ButtonFillMode = XCoolForm.XTitleBarButton.XButtonFillMode.WhiteToBlack;
      string appDir = getApplicationDir();
      string themePath = appDir + "StandardWindowsTheme.xml";
      xtl.ApplyTheme(themePath);
    }

    private void initializeStartupParams(bool pInstallPreferred)
    {
      try
      {
        string[] cmds = Environment.GetCommandLineArgs();
        if (cmds.Length == 2 && cmds[1].Trim().StartsWith("ceurl://"))
        {
          USER_TOKEN = cmds[1].Trim().Replace("ceurl://", string.Empty);

          SYNC_MODE = USER_TOKEN.Contains("SYNCHRONIZE");
          HIS_MODE = USER_TOKEN.Contains("HEARINGINSTRUMENTSELECTION");
          JOURNAL_MODE = USER_TOKEN.Contains("HIMSAJOURNAL");

          USER_TOKEN = USER_TOKEN.Replace("SYNCHRONIZE", string.Empty).Replace("HEARINGINSTRUMENTSELECTION", string.Empty).Replace("HIMSAJOURNAL", string.Empty);
          if (USER_TOKEN.EndsWith("/"))
          {
            USER_TOKEN = USER_TOKEN.Substring(0, USER_TOKEN.Length - 1);
          }
          Register.startNoahServices();
          Register.InstallAsPrefered();
        }
        else if (cmds.Length == 2 && (cmds[1] == "?" || cmds[1] == @"/?" || cmds[1] == "-?"))
        { 
          Register.Usage();
          return;
        }
        else if (cmds.Length > 1 && (cmds[1] == "fregister" || cmds[1] == "unregister"))
        {
          bool bStatus = Register.RegisterUnRegisterApp(cmds);
          if (bStatus)
          {
            Application.Exit();
            return;
          }

          LaunchInfo noahAppInfo = new LaunchInfo();

          if (noahAppInfo.StartedFromNoah)
          {
            if (noahAppInfo.AppToConnect.HasValue)
            {
              initializeNoah(noahAppInfo.AppToConnect.Value);
              return;
            }
          }
        }

        if(TEST_MODE && string.IsNullOrEmpty(USER_TOKEN))
        {
          USER_TOKEN = "<TEST_USER_TOKEN>";
        }

        log.Info("Token: " + (string.IsNullOrEmpty(USER_TOKEN) ? "(none)" : "(provided)"));

        if (!string.IsNullOrEmpty(USER_TOKEN))
        {
          CECONTEXT = CEDataServices.decryptContextToken(USER_TOKEN);
          log.Info("Site Domain: " + CECONTEXT.siteDomain);

          initializeNoah(NoahAppType.SelveRenSync);
          setUser();

          if ((SYNC_MODE || HIS_MODE || JOURNAL_MODE))
          {
            DialogResult result = MessageBox.Show("Are you sure you want to sync visits with Noah actions (" + CECONTEXT.userName + ")?", "Sync Visits?", MessageBoxButtons.YesNo);
            int orgPatientID = CECONTEXT.patientID;
            if (result == DialogResult.Yes)
            {
              int[] patientIDs = (int[])databaseCommandHandler(new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.GET_SYNC_PATIENT_IDS });
              if (patientIDs.Length > 0)
              {
                result = MessageBox.Show("Patient Count: " + patientIDs.Length.ToString(), "Continue?", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                  foreach (int patientID in patientIDs)
                  {
                    try
                    {
                      CECONTEXT.patientID = patientID;
                      setPatient(false, true, SYNC_MODE, HIS_MODE, JOURNAL_MODE);
                    }
                    catch (Exception ex)
                    {
                      showErrorMessage("setPatient Error (" + CECONTEXT.patientID.ToString() + ")", ex);
                    }
                  }
                  if (HIS_MODE && lHearingInstrumentSelections.Count > 0)
                  {
                    File.WriteAllLines(@"C:\HIS.txt", (string[])lHearingInstrumentSelections.ToArray(typeof(string)));
                  }
                  if (JOURNAL_MODE && lJournalNotes.Count > 0)
                  {
                    File.WriteAllLines(@"C:\Journal.txt", (string[])lJournalNotes.ToArray(typeof(string)));
                  }
                }
              }
            }
            CECONTEXT.patientID = orgPatientID;
            setPatient(true, false, false, false, false);
          }
          else
          {
            setPatient(true, false, false, false, false);
          }
          initializeModules();
        }
        else
        {
          showMessage("Initialization Error", "An error occurred while initializing Noah.  Please contact SelveRen support for assistance.");
          Application.Exit();
        }
      }
      catch (Exception ex)
      {
        if (!pInstallPreferred)
        {
          throw ex;
        }
      }
    }

    private void setUser()
    {
      log.Info("setUser(" + CECONTEXT.userID.ToString() + ")");
      businessAPI.SetCurrentUserID(CECONTEXT.userID);
    }

    private void setPatient(bool pInitialLoad, bool pForceRefresh, bool pGenerateVisits, bool pGenerateHIS, bool pGenerateJournal)
    {
      log.Info("setPatient(" + CECONTEXT.patientID.ToString() + ")");

      if (pForceRefresh || businessAPI.CurrentPatient == null || CECONTEXT.patientID != businessAPI.CurrentPatient.Id)
      {
        initContext();
        int tPatientID = 0;
        businessAPI.SetCurrentPatientID(0, out tPatientID);
        businessAPI.SetCurrentPatientID(CECONTEXT.patientID, out tPatientID);
      }
      Patient patient = businessAPI.CurrentPatient;

      if (patient != null)
      {
        lblPatientName.Text = buildName(patient.FirstName, patient.MiddleName, patient.LastName, patient.Id.ToString()) + "     " + formatDate(patient.BirthDate);
        lblUser.Text = CECONTEXT.userName;

        int actionsLoaded = loadPatientSessions(patient.Id, patient.Sessions, pGenerateVisits, pGenerateHIS, pGenerateJournal);
        if (pInitialLoad && actionsLoaded > 50 && !chkLatestAudio.Checked)
        {
          chkLatestAudio.Checked = true;
        }
        else
        {
          // Load Alerts
          DashboardAlertSearchOptions alertSearchOptions = new DashboardAlertSearchOptions();
          alertSearchOptions.Assignee = AlertAssignee.CurrentUser;
          alertSearchOptions.PatientID = patient.Id;
          DashboardAlert[] alerts = businessAPI.GetDashboardAlerts(alertSearchOptions);
          if (alerts.Length > 0)
          {
            int alertCount = 0;
            int alertUnreadCount = 0;
            if (alerts != null && alerts.Length > 0)
            {
              foreach (DashboardAlert da in alerts)
              {
                if (!da.IsRead)
                {
                  alertUnreadCount++;
                }
                alertCount++;
              }
            }

            btnAlerts.Visible = true;
            btnAlerts.Text = "Alerts (" + alertCount.ToString() + ")";
            btnAlerts.ForeColor = alertUnreadCount > 0 ? System.Drawing.Color.Red : System.Drawing.Color.Black;
            btnAlerts.Refresh();
          }
          else
          {
            btnAlerts.Visible = false;
          }
        }
      }
    }

    private int loadPatientSessions(int pPatientID, Himsa.Noah.BusinessAPI.Sessions pSessions, bool pGenerateVisits, bool pGenerateHIS, bool pGenerateJournal)
    {
      log.Info("loadSessions()");
      tvActions.Nodes.Clear();
      tvActions.ShowNodeToolTips = true;

      int actionsLoaded = 0;

      try
      {
        if (pSessions != null && pSessions.Count > 0)
        {
          TreeNode nodeSession = null;
          TreeNode nodeAction = null;
          TreeNode nodeActionGroup = null;

          int[] fastViewActions;
          if (chkFastView.Checked)
          {
            fastViewActions = CEDataServices.getFastViewActions(CECONTEXT, CECONTEXT.patientID);
          }
          else
          {
            fastViewActions = new int[] { };
          }

          foreach (Himsa.Noah.BusinessAPI.Session session in pSessions.OrderBy(x => x.CreateDate).ToList<Himsa.Noah.BusinessAPI.Session>())
          {
            string createDate = formatDate(session.CreateDate);
            nodeSession = new TreeNode(createDate);
            nodeSession.Tag = session;
            nodeSession.ImageKey = "Noah_list-view.png";
            nodeSession.SelectedImageKey = nodeSession.ImageKey;
            nodeSession.ToolTipText = createDate;
            List<Himsa.Noah.BusinessAPI.Action> actions = session.Actions.OrderBy(x => x.CreateDate).ToList<Himsa.Noah.BusinessAPI.Action>();

            String actionGroupKey = null;
            String priorActionGroupKey = null;

            foreach (Himsa.Noah.BusinessAPI.Action action in actions)
            {
              bool isFastViewAction = NhaxExportUtilsTMP.isFastViewAction(action.ID, fastViewActions);
              nodeAction = new TreeNode(buildActionDescription(action, isFastViewAction));
              nodeAction.Tag = action;
              nodeAction.ImageKey = getActionImageKey(action);
              nodeAction.SelectedImageKey = nodeAction.ImageKey;
              if (action.Module != null)
              {
                nodeAction.ToolTipText = action.Module.Name + " (" + action.Module.ModuleVersionNumber + ")";
              }

              actionGroupKey = buildActionGroupKey(action);
              if(actionGroupKey != null)
              {
                if (actionGroupKey != priorActionGroupKey)
                {
                  nodeActionGroup = new TreeNode(buildActionGroupDescription(action));
                  nodeActionGroup.ImageKey = "Noah_mixed-view.png";
                  nodeActionGroup.SelectedImageKey = nodeActionGroup.ImageKey;
                  nodeSession.Nodes.Insert(0, nodeActionGroup);
                }

                nodeActionGroup.Nodes.Insert(0, nodeAction);
              }
              else
              {
                nodeActionGroup = null;
                nodeSession.Nodes.Insert(0, nodeAction);
              }

              if (pGenerateVisits)
              {
                generateVisit(pPatientID, session, action);
              }

              if (pGenerateHIS)
              {
                generateHearingInstrument(pPatientID, session, action);
              }

              if (pGenerateJournal)
              {
                generateJournal(pPatientID, session, action);
              }

              priorActionGroupKey = actionGroupKey;
              actionsLoaded++;
            }
            tvActions.Nodes.Insert(0, nodeSession);
          }
          tvActions.Nodes[0].Expand();
          if (tvActions.Nodes[0].Nodes != null && tvActions.Nodes[0].Nodes.Count > 0)
          {
            tvActions.Nodes[0].Nodes[0].Expand();
          }
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Loading Patient Sessions (" + pPatientID.ToString() + ")", ex);
      }
      return actionsLoaded;
    }

    private string buildActionGroupKey(Himsa.Noah.BusinessAPI.Action pAction)
    {
      String actionGroupKey = null;

      if (pAction.ModuleID > 0 && pAction.ActionGroup.Year > 1900 && pAction.ActionGroup.Year < 2100)
      {
        actionGroupKey = pAction.ModuleID.ToString() + "-" + pAction.ActionGroup.ToString("yyyyMMdd");
      }
      return actionGroupKey;
    }

    private string buildActionGroupDescription(Himsa.Noah.BusinessAPI.Action pAction)
    {
      String description;
      DateTime createDate = pAction.CreateDate;
      createDate = createDate.ToLocalTime();

      description = createDate.ToString("h:mm tt");
      if (pAction.Module != null)
      {
        description = description + " - " + pAction.Module.Name;
      }
      return description;
    }

    private void generateHearingInstrument(int pPatientID, Himsa.Noah.BusinessAPI.Session pSession, Himsa.Noah.BusinessAPI.Action pAction)
    {
      if(pAction.DataType.Code >= (int)DATATYPEENUM.HEARINGINSTRUMENTSELECTION_LEFT 
        && pAction.DataType.Code <= (int)DATATYPEENUM.HEARINGINSTRUMENTSELECTION_RIGHT
        && pAction.PublicData != null)
      {
        try
        {
          String message = null;
          if(pAction.DataType.Format == (int)DATAFORMATENUM.XMLV1)
          {
            message = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
          }
          else
          {
            pAction.ConvertData((int)DATAFORMATENUM.XMLV1, out pAction);
            message = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
          }

          if (!string.IsNullOrEmpty(message))
          {
            int index = message.IndexOf("<HearingInstrumentSelection");
            if (index >= 0)
            {
              String instrumentTypeName = retrieveHearingInstrumentValue(message, "InstrumentTypeName");
              String serialNumber = retrieveHearingInstrumentValue(message, "SerialNumber");
              String earSide = pAction.DataType.Code == (int)DATATYPEENUM.HEARINGINSTRUMENTSELECTION_LEFT ? "L" : "R";

              lHearingInstrumentSelections.Add(
                pPatientID.ToString() + "|"
                + pAction.CreateDate.ToString("yyyy-MM-dd") + "|"
                + earSide + "|"
                + pAction.ModuleID.ToString() + "|"
                + instrumentTypeName + "|"
                + serialNumber);
            }
          }
        }
        catch (Exception ex)
        {
          log.Error("Error Generating Action HIS (" + pPatientID.ToString() + ")", ex);
        }
      }
    }

    private void generateJournal(int pPatientID, Himsa.Noah.BusinessAPI.Session pSession, Himsa.Noah.BusinessAPI.Action pAction)
    {
      if (pAction.DataType.Code == (int)DATATYPEENUM.JOURNAL
        && pAction.PublicData != null)
      {
        try
        {
          var data = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
          if (!string.IsNullOrEmpty(data))
          {
            string journalText;
            using (RichTextBox rtb = new RichTextBox())
            {
              rtb.Rtf = data;
              journalText = rtb.Text;
            }
            if (!string.IsNullOrEmpty(journalText))
            {
              journalText = journalText.Replace("\n", "<br/>");
              journalText = journalText.Replace("\\", "");
              lJournalNotes.Add(pPatientID.ToString() + "|" + pAction.CreateDate.ToString("yyyy-MM-dd") + "|" + journalText);
            }
          }
        }
        catch (Exception ex)
        {
          log.Error("Error Generating Journal Text (" + pPatientID.ToString() + ")", ex);
        }
      }
    }

    private void generateVisit(int pPatientID, Himsa.Noah.BusinessAPI.Session pSession, Himsa.Noah.BusinessAPI.Action pAction)
    {
      if(pAction.DataType.Code == (int)DATATYPEENUM.VISIT
        && pAction.PublicData != null)
      {
        try
        {
          String visitData = null;
          if(pAction.DataType.Format == (int)DATAFORMATENUM.XMLV1)
          {
            visitData = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
          }
          else
          {
            pAction.ConvertData((int)DATAFORMATENUM.XMLV1, out pAction);
            visitData = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
          }

          if (!string.IsNullOrEmpty(visitData))
          {
            String sessionDate = formatDate(pSession.CreateDate);
            String subject = sessionDate + "`" + pAction.Description + "`" + visitData;
            databaseCommandHandler(new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.INSERT_VISIT, Data = subject });
          }
        }
        catch (Exception ex)
        {
          log.Error("Error Generating Action Visit (" + pPatientID.ToString() + ")", ex);
        }
      }
    }

    private string buildActionDescription(Himsa.Noah.BusinessAPI.Action pAction, bool pIsFastView)
    {
      String description;

      DateTime createDate = pAction.CreateDate;
      createDate = createDate.ToLocalTime();

      description = createDate.ToString("h:mm tt") + " - " + pAction.Description;
      if (!string.IsNullOrEmpty(pAction.UserInitials))
      {
        description = description + " (" + pAction.UserInitials + ")";
      }
      if (pIsFastView)
      {
        description += " (FastView)";
      }
      return description;
    }

    private string getActionImageKey(Himsa.Noah.BusinessAPI.Action pAction)
    {
      string result = string.Empty;
      switch ((DATATYPEENUM)pAction.DataType.Code)
      {
        case DATATYPEENUM.AUDIOGRAPH:
          result = "Noah_audiogram.png";
          break;
        case DATATYPEENUM.REM_LEFT:
          result = "Noah_rem-l.png";
          break;
        case DATATYPEENUM.REM_RIGHT:
          result = "Noah_rem-r.png";
          break;
        case DATATYPEENUM.HIT_LEFT:
          result = "Noah_hit-l.png";
          break;
        case DATATYPEENUM.HIT_RIGHT:
          result = "Noah_hit-r.png";
          break;
        case DATATYPEENUM.ERA_LEFT:
          result = "Noah_era-l.png";
          break;
        case DATATYPEENUM.ERA_RIGHT:
          result = "Noah_era-r.png";
          break;
        case DATATYPEENUM.DP_LEFT:
        case DATATYPEENUM.DP_RIGHT:
        case DATATYPEENUM.OAE_LEFT:
        case DATATYPEENUM.OAE_RIGHT:
        case DATATYPEENUM.CAE_LEFT:
        case DATATYPEENUM.CAE_RIGHT:
        case DATATYPEENUM.DPI_LEFT:
        case DATATYPEENUM.DPI_RIGHT:
        case DATATYPEENUM.DPO_LEFT:
        case DATATYPEENUM.DPO_RIGHT:
        case DATATYPEENUM.DP_MAPPING_LEFT:
        case DATATYPEENUM.DP_MAPPING_RIGHT:
          result = "Noah_oae.png";
          break;
        case DATATYPEENUM.IMPEDANCE_LEFT:
          result = "Noah_impedance-l.png";
          break;
        case DATATYPEENUM.IMPEDANCE_RIGHT:
          result = "Noah_impedance-r.png";
          break;
        case DATATYPEENUM.LOUDNESS_SCALING_LEFT:
          result = "Noah_loudness-scaling-l.png";
          break;
        case DATATYPEENUM.LOUDNESS_SCALING_RIGHT:
          result = "Noah_loudness-scaling-r.png";
          break;
        case DATATYPEENUM.MCR_LEFT:
          result = "Noah_most-comfortable-range-l.png";
          break;
        case DATATYPEENUM.MCR_RIGHT:
          result = "Noah_most-comfortable-range-r.png";
          break;
        case DATATYPEENUM.NYS_LEFT:
          result = "Noah_nys-l.png";
          break;
        case DATATYPEENUM.NYS_RIGHT:
          result = "Noah_nys-r.png";
          break;
        case DATATYPEENUM.VIDEO_OTOSCOPY_LEFT:
          result = "Noah_video-otoscopy-l.png";
          break;
        case DATATYPEENUM.VIDEO_OTOSCOPY_RIGHT:
          result = "Noah_video-otoscopy-r.png";
          break;
        case DATATYPEENUM.OTHER_MEASUREMENT_LEFT:
          result = "Noah_other-measurement-l.png";
          break;
        case DATATYPEENUM.OTHER_MEASUREMENT_RIGHT:
          result = "Noah_other-measurement-r.png";
          break;
        case DATATYPEENUM.HEARINGINSTRUMENTSELECTION_LEFT:
          result = "Noah_hearing-instrument-selection-l.png";
          break;
        case DATATYPEENUM.HEARINGINSTRUMENTSELECTION_RIGHT:
          result = "Noah_hearing-instrument-selection-r.png";
          break;
        case DATATYPEENUM.FITTING_LEFT:
          result = "Noah_fitting-l.png";
          break;
        case DATATYPEENUM.FITTING_RIGHT:
          result = "Noah_fitting-r.png";
          break;
        case DATATYPEENUM.REMOTE_CONTROL:
          result = "Noah_remote-control.png";
          break;
        case DATATYPEENUM.HEARINGINSTRUMENTINFORMATION:
          result = "Noah_hearing-instrument-information.png";
          break;
        case DATATYPEENUM.OTHERFITTINGDATA_LEFT:
          result = "Noah_other-fitting-data-l.png";
          break;
        case DATATYPEENUM.OTHERFITTINGDATA_RIGHT:
          result = "Noah_other-fitting-data-r.png";
          break;
        case DATATYPEENUM.JOURNAL:
          result = "Noah_journal.png";
          break;
        case DATATYPEENUM.NOTE:
          result = "Noah_other-information.png";
          break;
        case DATATYPEENUM.ORDERFORM:
          result = "Noah_order-form.png";
          break;
        case DATATYPEENUM.QUESTION:
          result = "Noah_questionnaire.png";
          break;
        case DATATYPEENUM.FILE:
          result = "Noah_attached-file-indicator.png";
          break;
        case DATATYPEENUM.IK_EARMOLDSCANNED_LEFT:
        case DATATYPEENUM.IK_EARMOLDSCANNED_RIGHT:
          result = "Noah_earmold-scanner.png";
          break;
        default:
          break;
      }
      return result;
    }

    private void tvActions_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      if (e.Node.Level >= 1 && e.Node.Tag != null)
      {
        Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)e.Node.Tag;
        Himsa.Noah.BusinessAPI.Module mod = action.Module;
        openModuleWithAction(mod, action);
      }
    }

    private void openWithModuleToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level >= 1 && node.Tag != null)
        {
          Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)node.Tag;
          Himsa.Noah.BusinessAPI.Module mod = action.Module;
          openModuleWithAction(mod, action);
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Opening Action With Module", ex);
        log.Error("Error Opening Action With Module", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void openModuleWithAction(Himsa.Noah.BusinessAPI.Module pModule, Himsa.Noah.BusinessAPI.Action pAction)
    {
      if (pModule != null)
      {
        pModule.LaunchWithAction(pAction);
      }
      else
      {
        showMessage("Invalid Module", "The module that created this action is not installed.");
      }
    }

    private void tvActions_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        Point p = new Point(e.X, e.Y);
        TreeNode n = tvActions.GetNodeAt(p);
        if (n != null)
        {
          tvActions.SelectedNode = n;
          if (n.Level == 0)
          {
            contextMenuSessions.Show(tvActions, p);
          }
          else if (n.Level >= 1 && n.Tag != null)
          {
            contextMenuActions.Show(tvActions, p);
            bool isFastView = n.Text.Contains("(FastView)");
            contextMenuActions.Items[2].Visible = isFastView;
            contextMenuActions.Items[3].Visible = isFastView;
          }
          else if(n.Level >= 1)
          {
            contextMenuActionGroups.Show(tvActions, p);
          }
        }
      }
    }
    
    private void menuSessionDelete_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level == 0)
        {
          DialogResult result = MessageBox.Show("Are you sure you want to delete this session and all related actions?", "Delete Session", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          if (result == System.Windows.Forms.DialogResult.OK)
          {
            Himsa.Noah.BusinessAPI.Session session = (Himsa.Noah.BusinessAPI.Session)node.Tag;
            deleteSession(session);
          }
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Deleting Session", ex);
        log.Error("Error Deleting Session", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void deleteSession(Himsa.Noah.BusinessAPI.Session pSession)
    {
      log.Info("deleteSession(" + pSession.ID.ToString() + ")");
      databaseCommandHandler(new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.DELETE_SESSION, Data = pSession.ID });

      if (businessAPI.HIPAALogEnabled)
      {
        businessAPI.HIPAALogPatientActivity(HIPAPatientActivityInf.DeleteSession,
          businessAPI.CurrentPatient.FirstName,
          businessAPI.CurrentPatient.LastName,
          businessAPI.CurrentPatient.Id,
          "Delete Session: " + formatDate(pSession.CreateDate) + " (" + pSession.ID.ToString() + ")", null, businessAPI.CurrentPatient.MiddleName,
          businessAPI.CurrentPatient.PatientNo);
      }
      setPatient(false, true, false, false, false);
    }

    private void openWithModuleToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level >= 1)
        {
          Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)node.Nodes[0].Tag;
          Himsa.Noah.BusinessAPI.Module mod = action.Module;
          openModuleWithAction(mod, action);
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Opening Action With Module", ex);
        log.Error("Error Opening Action With Module", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void menuActionGroupDelete_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level >= 1)
        {
          DialogResult result = MessageBox.Show("Are you sure you want to delete these actions?", "Delete Actions", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          if (result == System.Windows.Forms.DialogResult.OK)
          {
            foreach (TreeNode actionNode in node.Nodes)
            {
              Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)actionNode.Tag;
              deleteAction(action);
            }
          }
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Deleting Actions", ex);
        log.Error("Error Deleting Actions", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void openFastViewToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level >= 1 && node.Tag != null)
        {
          Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)node.Tag;
          NoahFastViewVO fastView = CEDataServices.getFastView(CECONTEXT, action.ID);
          if (fastView != null)
          {
            showFastView(fastView);
          }
          else
          {
            showMessage("Noah FastView", "An error occurred while opening the Noah FastView.");
          }
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Opening FastView", ex);
        log.Error("Error Opening FastView", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void showFastView(NoahFastViewVO pFastView)
    {
      if (pFastView.format == (int)DATAFORMATENUM.PDFV1)
      {
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Title = "Save PDF";
        sfd.FileName = "FastView";
        sfd.Filter = "PDF|*.pdf";
        DialogResult sfdResult = sfd.ShowDialog();
        if (sfdResult == DialogResult.OK && !string.IsNullOrEmpty(sfd.FileName))
        {
          byte[] imgBytes = CompressionUtils.Decompress(pFastView.data);
          System.IO.File.WriteAllBytes(sfd.FileName, imgBytes);
        }
      }
      else if (pFastView.format == (int)DATAFORMATENUM.IMAGEV1)
      {
        frmFastView fv = new frmFastView(pFastView);
        fv.Show();
      }
      else if (pFastView.format == (int)DATAFORMATENUM.IMAGEV2)
      {
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.Title = "Save JPEG";
        sfd.FileName = "FastView";
        sfd.Filter = "JPEG|*.jpg";
        DialogResult sfdResult = sfd.ShowDialog();
        if (sfdResult == DialogResult.OK && !string.IsNullOrEmpty(sfd.FileName))
        {
          byte[] imgBytes = CompressionUtils.Decompress(pFastView.data);
          System.IO.File.WriteAllBytes(sfd.FileName, imgBytes);
        }
      }
    }

    private static Image getImage(byte[] data)
    {
      using (var ms = new MemoryStream(data))
      {
        return Image.FromStream(ms);
      }
    }

    private void menuActionDelete_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        TreeNode node = tvActions.SelectedNode;
        if (node.Level >= 1 && node.Tag != null)
        {
          DialogResult result = MessageBox.Show("Are you sure you want to delete this action?", "Delete Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          if (result == System.Windows.Forms.DialogResult.OK)
          {
            Himsa.Noah.BusinessAPI.Action action = (Himsa.Noah.BusinessAPI.Action)node.Tag;
            deleteAction(action);
          }
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Deleting Action", ex);
        log.Error("Error Deleting Action", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void deleteAction(Himsa.Noah.BusinessAPI.Action pAction)
    {
      log.Info("deleteAction(" + pAction.ID.ToString() + ")");
      databaseCommandHandler(new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.DELETE_ACTION, Data = pAction.ID });

      if (businessAPI.HIPAALogEnabled)
      {
        businessAPI.HIPAALogPatientActivity(HIPAPatientActivityInf.DeleteAction,
        businessAPI.CurrentPatient.FirstName,
        businessAPI.CurrentPatient.LastName,
        businessAPI.CurrentPatient.Id,
        "Delete Action: " + pAction.Description + " (" + pAction.ID.ToString() + ")", null, businessAPI.CurrentPatient.MiddleName,
        businessAPI.CurrentPatient.PatientNo);
      }
      setPatient(false, true, false, false, false);
    }

    private string buildName(String pFirstName, String pMiddleName, String pLastName, String pID)
    {
      string result = pFirstName;
      if (!string.IsNullOrEmpty(pMiddleName))
      {
        result = result + " " + pMiddleName;
      }
      result = result + " " + pLastName;
      result = result + " (" + pID + ")";
      return result;
    }

    private object databaseCommandHandler(object cmd)
    {
      if (businessAPI != null)
      {
        object obj = cmd;
        businessAPI.HandleNoahDataWrapper(ref obj);
        return obj;
      }
      else
      {
        throw new ApplicationException("BusinessAPI object not set in UsermanagerIf");
      }
    }

    private void initializeNoah(NoahAppType noahAppType = NoahAppType.SelveRenSync)
    {
      businessAPI = new Himsa.Noah.BusinessAPI.BusinessAPI();
      try
      {
        businessAPI.Initialize("localhost", null, this, noahAppType);
        businessAPI.ModulesCanSetPatient(false);
        businessAPI.MobileAppEditPatientsEnable(false);
        businessAPI.FastViewsEnabled = true;

        businessAPI.BusinessAPIEvent += new BusinessAPIEventDelegate(businessAPI_Event);
        initContext();
        int UserID = -1;
        businessAPI.ValidateLogin(CECONTEXT.userID.ToString(), CECONTEXT.userPassword, out UserID);
        try
        {
          if (businessAPI.LicenseInfo == null)
          {
            MessageBox.Show("Your Noah license is invalid.  Please visit himsa.com to find a Noah license distributor.", "Invalid License", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Application.Exit();
          }
          else if (businessAPI.LicenseInfo.DaysLeft > 0 && businessAPI.LicenseInfo.DaysLeft <= 45)
          {
            MessageBox.Show("Your Noah trial license will expire in " + businessAPI.LicenseInfo.DaysLeft.ToString() + " days.  Please visit himsa.com to find a Noah license distributor.", "Trial License", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show("Your Noah license is invalid.  Please visit himsa.com to find a Noah license distributor.", "Invalid License", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          Application.Exit();
        }

      }
      catch (Exception ex)
      {
        throw new Exception("BusinessAPI Initialization Error", ex);
      }
    }

    private void initContext()
    {
      string displayOption = getDisplayOption();
      businessAPI.DataAccessNoLogin(USER_TOKEN + "^" + displayOption);
    }

    private string getDisplayOption()
    {
      string result = null;
      if (chkLatestAudio.Checked)
      {
        result = "L";
      }
      return result;
    }

    protected void businessAPI_Event(IBusinessAPIEventArg pArg)
    {
      if (InvokeRequired)
      {
        Invoke(new Action<IBusinessAPIEventArg>(businessAPI_Event), pArg);
      }
      else
      {
        string eventType = pArg.EventType.ToString();
        switch (eventType)
        {
          case "ActionAdded":
          case "ActionUpdated":
            setPatient(false, false, false, false, false);
            break;
          case "ModuleDisconnected":
            break;
          default:
            break;
        }
      }
    }

    private void setPatientDeviceInfo()
    {
      Patient patient = businessAPI.CurrentPatient;
      List<string> lDeviceInfo = new List<string>();

      String deviceInfo = null;
      foreach (Himsa.Noah.BusinessAPI.Session session in patient.Sessions)
      {
        List<Himsa.Noah.BusinessAPI.Action> actions = session.Actions.OrderBy(x => x.CreateDate).ToList<Himsa.Noah.BusinessAPI.Action>();
        foreach (Himsa.Noah.BusinessAPI.Action action in actions)
        {
          deviceInfo = getPatientDeviceInfo(action);
          if (!String.IsNullOrEmpty(deviceInfo))
          {
            lDeviceInfo.Add(deviceInfo);
          }
        }
      }
      if (lDeviceInfo.Count > 0)
      {
        databaseCommandHandler(new Noah4SystemCommand() { Command = Noah4SystemCommandEnum.UPDATE_DEVICE_INFO, Data = String.Join("`", lDeviceInfo.ToArray()) });
      }
    }

    private string getPatientDeviceInfo(Himsa.Noah.BusinessAPI.Action pAction)
    {
      string message = null;

      if (pAction.DataType.Format == (int)DATAFORMATENUM.XMLV1)
      {
        message = System.Text.Encoding.UTF8.GetString(pAction.PublicData);
      }
      else
      {
        Himsa.Noah.BusinessAPI.Action updatedAction = null;
        pAction.ConvertData((int)DATAFORMATENUM.XMLV1, out updatedAction);
        if (updatedAction != null)
        {
          message = System.Text.Encoding.UTF8.GetString(updatedAction.PublicData);
        }
      }
      String serialNumber = retrieveHearingInstrumentValue(message, "SerialNumber");
      return serialNumber;
    }

    private String retrieveHearingInstrumentValue(String pXML, String pParameter)
    {
      String value = null;
      if (!String.IsNullOrEmpty(pXML))
      {
        int index0 = pXML.IndexOf("<HearingInstrumentSelection");
        if (index0 >= 0)
        {
          int index1 = pXML.IndexOf("<" + pParameter, index0);
          if (index1 > index0)
          {
            int index2 = pXML.IndexOf(">", index1);
            if (index2 > index1)
            {
              int index3 = pXML.IndexOf("</", index2);
              if (index3 > index2)
              {
                value = pXML.Substring(index2 + 1, index3 - index2 - 1);
              }
            }
          }
        }
      }
      return value;
    }

    private void initializeModules()
    {
      foreach (Button button in pnlModules.Controls.OfType<Button>().ToList())
      {
        button.Dispose();
        if (button.Image != null) button.Image.Dispose();
        if (button.BackgroundImage != null) button.BackgroundImage.Dispose();
      }
      pnlModules.Controls.Clear();

      List<int> moduleOrder = ModuleHelper.getModuleOrder(businessAPI.CurrentUser.UserID);

      Hashtable modules = new Hashtable();
      foreach (Himsa.Noah.BusinessAPI.Module module in businessAPI.Modules)
      {
        if (module.Show)
        {
          modules[module.ModuleID] = module;
        }
      }

      Hashtable addedModules = new Hashtable();
      Button b = null;
      Himsa.Noah.BusinessAPI.Module orderedModule = null;
      foreach (int moduleID in moduleOrder)
      {
        orderedModule = (Himsa.Noah.BusinessAPI.Module)modules[moduleID];
        if (orderedModule != null && orderedModule.Show)
        {
          b = buildModuleButton(orderedModule);
          if (b != null)
          {
            pnlModules.Controls.Add(b);
          }
          addedModules[orderedModule.ModuleID] = orderedModule;
        }
      }

      // Add any remaining modules that weren't sorted in the Module Order
      foreach (Himsa.Noah.BusinessAPI.Module module in businessAPI.Modules)
      {
        if (!addedModules.ContainsKey(module.ModuleID))
        {
          b = buildModuleButton(module);
          if (b != null && module.Show)
          {
            pnlModules.Controls.Add(b);
            addedModules[module.ModuleID] = module;
          }
        }
      }
    }


    private Button buildModuleButton(Himsa.Noah.BusinessAPI.Module pModule)
    {
      Button b = null;
      try
      {
        Bitmap backgroundImage = (Bitmap)getModuleBitmap(pModule.LogoDLLPath, 115, 33);

        if (backgroundImage == null)
        {
          ModuleImageConverter miConverter = new ModuleImageConverter();
          InteropBitmap iBitmap = (InteropBitmap)miConverter.Convert(pModule.LogoDLLPath, null, null, null);
          backgroundImage = GetBitmap(iBitmap);
        }

        b = new System.Windows.Forms.Button();
        b.Name = "btnModule-" + pModule.ManufacturerModuleID.ToString() + "-" + pModule.ModuleID.ToString();
        b.Width = 123; //988/8
        b.Height = 41;
        b.BackColor = System.Drawing.Color.White;
        b.ForeColor = System.Drawing.ColorTranslator.FromHtml("#222222");

        b.Click += new System.EventHandler(ModuleButton_Click);

        if (backgroundImage != null && backgroundImage.Width == 16)
        {
          b.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
          b.Image = backgroundImage;
          b.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          b.Text = pModule.Name;
          b.TextImageRelation = TextImageRelation.ImageBeforeText;
          b.Padding = new Padding(3);
          Font font = new Font(new FontFamily("Calibri"), 8f);
          b.ForeColor = System.Drawing.ColorTranslator.FromHtml("#222222");
          b.Font = font;
        }
        else if (backgroundImage != null && backgroundImage.Width == 115)
        {
          b.BackgroundImage = backgroundImage;
          b.BackgroundImageLayout = ImageLayout.None;
        }
        else
        {
          b.Text = pModule.Name;
          Font font = new Font(new FontFamily("Calibri"), 8f);
          b.ForeColor = System.Drawing.ColorTranslator.FromHtml("#222222");
          b.Font = font;
        }
      }
      catch (Exception ex)
      {
        log.Error("Error Launching Module (" + pModule.Name + ")", ex);
      }
      return b;
    }

    private System.Drawing.Bitmap GetBitmap(BitmapSource source)
    {
      System.Drawing.Bitmap bmp = null;

      if (source != null)
      {
        bmp = new System.Drawing.Bitmap(
        source.PixelWidth,
        source.PixelHeight,
        System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

        System.Drawing.Imaging.BitmapData data = bmp.LockBits(
            new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
            System.Drawing.Imaging.ImageLockMode.WriteOnly,
            System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

        source.CopyPixels(
            Int32Rect.Empty,
            data.Scan0,
            data.Height * data.Stride,
            data.Stride);

        bmp.UnlockBits(data);
      }

      return bmp;
    }

    private object getModuleBitmap(string pModuleLogoDllPath, int width, int height)
    {
      System.Drawing.Bitmap b = null;
      if (File.Exists(pModuleLogoDllPath))
      {
        if (pModuleLogoDllPath.EndsWith(".dll") || pModuleLogoDllPath.EndsWith(".DLL"))
        {
          string[] lBitmapNames = { };
          if (width == 16 && height == 16)
            lBitmapNames = new string[1] { "LOGO003" };
          else if (width == 115 && height == 33)
            lBitmapNames = new string[1] { "LOGO004" };
          else
            lBitmapNames = BitmapExtractor.GetBitmapSearchOrder();

          b = BitmapExtractor.GetBitmap(pModuleLogoDllPath, lBitmapNames);

          if (b == null && lBitmapNames[0] == "LOGO004")
          {
            lBitmapNames = BitmapExtractor.GetBitmapSearchOrder();
            b = BitmapExtractor.GetBitmap(pModuleLogoDllPath, lBitmapNames);
          }
        }
        else if (pModuleLogoDllPath.EndsWith(".exe") || pModuleLogoDllPath.EndsWith(".EXE"))
        {
          MultiIcon mIcon = new MultiIcon();
          mIcon.Load(pModuleLogoDllPath);
          if (mIcon.Count > 0)
          {
            foreach (IconImage icon in mIcon[0])
            {
              if (icon.Size.Width == width && icon.Size.Height == height)
              {
                b = icon.Icon.ToBitmap();
                break;
              }
            }
          }
        }
      }
      return b;
    }

    private Icon extractModuleIcon(Himsa.Noah.BusinessAPI.Module pModule)
    {
      Icon result = null;
      try
      {
        if (!string.IsNullOrEmpty(pModule.LogoDLLPath))
        {
          IconExtractor ie = new IconExtractor(pModule.LogoDLLPath);
          int iconExtractorCount = ie.Count;
          if (iconExtractorCount > 0)
          {
            Icon icon = ie.GetIcon(0);
            Icon[] icons = IconUtil.Split(icon);
            Icon defaultIcon = null;
            foreach (Icon ico in icons)
            {
              if (ico.Width == 115 && ico.Height == 33)
              {
                result = ico;
                break;
              }
              else
              {
                if (defaultIcon == null || ico.Width == 16)
                {
                  defaultIcon = ico;
                }
              }
            }
            if (result == null)
            {
              result = defaultIcon;
            }
          }
        }
      }
      catch(Exception)
      {
        result = null;
      }
      return result;
    }

    protected void ModuleButton_Click(object sender, EventArgs e)
    {
      Button b = (Button)sender;
      tvActions.Focus();
      b.Enabled = false;
      this.Cursor = Cursors.WaitCursor;
      try
      {
        string[] moduleData = b.Name.Split('-');
        
        foreach(Himsa.Noah.BusinessAPI.Module module in businessAPI.Modules)
        {
          if(module.ManufacturerModuleID.ToString() == moduleData[1]
            && module.ModuleID.ToString() == moduleData[2])
          {
            module.LaunchWithAction(null);
            break;
          }
        }
        // Simulate shorter busy cursor
        Thread.Sleep(1000);
        Application.DoEvents();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Launching Module", ex);
        log.Error("Error Launching Module", ex);
      }
      finally
      {
        b.Enabled = true;
        this.Cursor = Cursors.Default;
      }
    }
    #endregion

    #region IBSCallBack Implementation

    public bool Login(out int UserID)
    {
      UserID = -1;
      return false;
    }

    public bool GetPatientIDsByInfo(object PatientInfo, out int[] PatientID)
    {
      PatientID = new int[] { };
      return false;
    }

    public bool SetPatientIDByInfo(int[] PatientIDs, out int PatientID)
    {
      PatientID = -1;
      return false;
    }

    #endregion

    #region Common Methods

    public static string getApplicationDir()
    {
      string appPath = Assembly.GetEntryAssembly().Location;
      string appDir = appPath.Substring(0, appPath.LastIndexOf(@"\") + 1);
      if (appDir.IndexOf(@"\bin") >= 0)
      {
        appDir = appDir.Replace(@"\bin", string.Empty);
      }
      return appDir;
    }

    private void showErrorMessage(String pTitle, Exception pException)
    {
      String message = pException.Message;
      if (pException.InnerException != null && !String.IsNullOrEmpty(pException.InnerException.Message))
      {
        message = message + System.Environment.NewLine + System.Environment.NewLine + pException.InnerException.Message;
      }
      MessageBox.Show(message, pTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void showMessage(String pTitle, String pMessage)
    {
      MessageBox.Show(pMessage, pTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private String formatDate(DateTime pDate)
    {
      String result = pDate.ToString("d");
      return result;
    }

    #endregion

    #region Export NHAX

    private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        bool exportSuccessful = exportNHAX();
        if (exportSuccessful)
        {
          MessageBox.Show("Nhax data successfully exported.", "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Exporting Nhax File", ex);
        log.Error("Error Exporting Nhax File", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private bool exportNHAX()
    {
      log.Info("exportNHAX()");

      sfdExport.FileName = businessAPI.CurrentPatient.Id.ToString();
      
      DialogResult dr = sfdExport.ShowDialog();

      bool isSuccess = false;
      if (dr == DialogResult.OK && sfdExport.FileName != "")
      {
        this.Cursor = Cursors.WaitCursor;
        FileStream fs = null;
        try
        {
          setPatient(false, true, false, false, false);

          int[] fastViewActions;
          if (chkFastView.Checked)
          {
            fastViewActions = CEDataServices.getFastViewActions(CECONTEXT, CECONTEXT.patientID);
          }
          else
          {
            fastViewActions = new int[] {  };
          }

          Patient[] patients = new Patient[] { businessAPI.CurrentPatient };
          byte[] nhaxData = NhaxExportUtilsTMP.buildPatientNhaxBytes(CECONTEXT, patients, fastViewActions, true);

          fs = (FileStream)sfdExport.OpenFile();
          fs.Write(nhaxData, 0, nhaxData.Length);
          isSuccess = true;
        }
        finally
        {
          if (fs != null)
          {
            fs.Close();
          }
          this.Cursor = Cursors.Default;
        }
      }
      return isSuccess;
    }
    #endregion

    #region Import NHAX

    private void importDataToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      pnlProgress.Visible = true;
      pnlPatients.Visible = false;
      try
      {
        importNHAX();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Importing Nhax File", ex);
        log.Error("Error Importing Nhax File", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }

    private void importNHAX()
    {
      log.Info("importNHAX()");

      setPatient(false, true, false, false, false);

      frmImportNHAX fa = new frmImportNHAX(businessAPI);
      fa.ShowDialog();

      setPatient(false, true, false, false, false);
    }
    #endregion

    #region Alerts
    private void btnAlerts_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      pnlProgress.Visible = true;
      pnlPatients.Visible = false;
      try
      {
        displayDashboard();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Displaying Dashboard", ex);
        log.Error("Error Displaying Dashboard", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }



    #endregion

    private void dashboardToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      pnlProgress.Visible = true;
      pnlPatients.Visible = false;
      try
      {
        displayDashboard();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Displaying Dashboard", ex);
        log.Error("Error Displaying Dashboard", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }

    private void displayDashboard()
    {
      log.Info("displayDashboard()");
      initApplication();
      frmDashboard dashboardWindow = new frmDashboard(businessAPI, null, null, NoahDashboardWindow_PatientChanged, NoahDashboardWindow_AlertUpdated);
      ElementHost.EnableModelessKeyboardInterop(dashboardWindow);
      dashboardWindow.WindowState = System.Windows.WindowState.Maximized;
      dashboardWindow.ShowDialog();
    }

    private void NoahDashboardWindow_PatientChanged(int patientID)
    {
    }

    private void NoahDashboardWindow_AlertUpdated(Guid alertGUID, bool wasArchived)
    {
    }

    #region Module Ordering

    private void moduleOrderingToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      pnlProgress.Visible = true;
      pnlPatients.Visible = false;
      try
      {
        configureModules();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Configuring Modules", ex);
        log.Error("Error Configuring Modules", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }

    private void configureModules()
    {
      log.Info("configureModules()");

      frmModules f = new frmModules(businessAPI);
      f.ShowDialog();

      initializeModules();
    }

    #endregion

    private void chkFastView_CheckedChanged(object sender, EventArgs e)
    {
      btnSessionRefresh.Enabled = false;
      this.Cursor = Cursors.WaitCursor;
      try
      {
        setPatient(false, true, false, false, false);
        Thread.Sleep(1000);
        Application.DoEvents();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Refreshing Session Data", ex);
        log.Error("Error Refreshing Session Data", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        btnSessionRefresh.Enabled = true;
      }
    }

    private void btnSessionRefresh_Click(object sender, EventArgs e)
    {
      btnSessionRefresh.Enabled = false;
      this.Cursor = Cursors.WaitCursor;
      try
      {
        setPatient(false, true, false, false, false);
        Thread.Sleep(1000);
        Application.DoEvents();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Refreshing Session Data", ex);
        log.Error("Error Refreshing Session Data", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        btnSessionRefresh.Enabled = true;
      }
    }

    private void noahMobileConfigToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      pnlProgress.Visible = true;
      pnlPatients.Visible = false;
      try
      {
        configureNoahMobile();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Configuring Noah Mobile", ex);
        log.Error("Error Configuring Noah Mobile", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        pnlProgress.Visible = false;
        pnlPatients.Visible = true;
      }
    }

    private void configureNoahMobile()
    {
      log.Info("configureNoahMobile()");
      initApplication();
      MobileConfig.frmMobileConfig f = new MobileConfig.frmMobileConfig(businessAPI);
      ElementHost.EnableModelessKeyboardInterop(f);
      f.WindowState = System.Windows.WindowState.Maximized;
      f.ShowDialog();
    }

    private void initApplication()
    {
      if (System.Windows.Application.Current == null)
      {
        lApplication = new System.Windows.Application()
        {
          ShutdownMode = ShutdownMode.OnExplicitShutdown
        };
      }
      else
      {
        lApplication = System.Windows.Application.Current;
      }
    }

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      MessageBox.Show("Version 4.15.3" + Environment.NewLine
        + System.Environment.NewLine + "Noah License " + Environment.NewLine + businessAPI.LicenseInfo.Company + " (" + businessAPI.LicenseInfo.SerialNumber + ")",
        "SelveRen Noah Cloud",
        MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Application.Exit();
    }

    private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        if (businessAPI != null && businessAPI.RunningModules != null && businessAPI.RunningModules.Count > 0)
        {
          System.Windows.Forms.DialogResult result = MessageBox.Show("One or more modules are still running on your computer.  All modules should be closed prior to exiting Noah Cloud." + Environment.NewLine + Environment.NewLine + "Continue closing Noah Cloud?",
            "Open Noah Modules", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
          if (result == DialogResult.No)
          {
            e.Cancel = true;
          }
        }
      }
      catch (Exception ex)
      {
        // ignore exceptions during app closing
      }
    }

    private void chkLatestAudio_CheckedChanged(object sender, EventArgs e)
    {
      gbSessionOptions.Enabled = false;
      this.Cursor = Cursors.WaitCursor;
      try
      {
        setPatient(false, true, false, false, false);
        Thread.Sleep(1000);
        Application.DoEvents();
      }
      catch (Exception ex)
      {
        showErrorMessage("Error Refreshing Session Data", ex);
        log.Error("Error Refreshing Session Data", ex);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        gbSessionOptions.Enabled = true;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this.pnlPatients = new System.Windows.Forms.Panel();
      this.lblPatientName = new System.Windows.Forms.Label();
      this.lblUser = new System.Windows.Forms.Label();
      this.pnlActions = new System.Windows.Forms.Panel();
      this.btnAlerts = new System.Windows.Forms.Button();
      this.btnSessionRefresh = new System.Windows.Forms.Button();
      this.pnlModules = new System.Windows.Forms.FlowLayoutPanel();
      this.tvActions = new System.Windows.Forms.TreeView();
      this.actionImageList = new System.Windows.Forms.ImageList(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.moduleOrderingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.noahMobileConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.viewDashboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pnlProgress = new System.Windows.Forms.Panel();
      this.contextMenuActions = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.openWithModuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menuActionDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.openFastViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuSessions = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuSessionDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.timerLoad = new System.Windows.Forms.Timer(this.components);
      this.sfdExport = new System.Windows.Forms.SaveFileDialog();
      this.contextMenuActionGroups = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.openWithModuleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuActionGroupDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.chkFastView = new System.Windows.Forms.CheckBox();
      this.chkLatestAudio = new System.Windows.Forms.CheckBox();
      this.gbSessionOptions = new System.Windows.Forms.GroupBox();
      this.pnlPatients.SuspendLayout();
      this.pnlActions.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.contextMenuActions.SuspendLayout();
      this.contextMenuSessions.SuspendLayout();
      this.contextMenuActionGroups.SuspendLayout();
      this.gbSessionOptions.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlPatients
      // 
      this.pnlPatients.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.pnlPatients.Controls.Add(this.lblPatientName);
      this.pnlPatients.Controls.Add(this.lblUser);
      this.pnlPatients.Controls.Add(this.pnlActions);
      this.pnlPatients.Controls.Add(this.menuStrip1);
      this.pnlPatients.Location = new System.Drawing.Point(10, 41);
      this.pnlPatients.Name = "pnlPatients";
      this.pnlPatients.Size = new System.Drawing.Size(960, 530);
      this.pnlPatients.TabIndex = 8;
      this.pnlPatients.Visible = false;
      // 
      // lblPatientName
      // 
      this.lblPatientName.BackColor = System.Drawing.Color.WhiteSmoke;
      this.lblPatientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPatientName.ForeColor = System.Drawing.Color.DimGray;
      this.lblPatientName.Location = new System.Drawing.Point(240, 6);
      this.lblPatientName.Name = "lblPatientName";
      this.lblPatientName.Size = new System.Drawing.Size(400, 15);
      this.lblPatientName.TabIndex = 3;
      this.lblPatientName.Text = "Patient:";
      this.lblPatientName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // lblUser
      // 
      this.lblUser.BackColor = System.Drawing.Color.WhiteSmoke;
      this.lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblUser.ForeColor = System.Drawing.Color.DimGray;
      this.lblUser.Location = new System.Drawing.Point(589, 6);
      this.lblUser.Name = "lblUser";
      this.lblUser.Size = new System.Drawing.Size(365, 15);
      this.lblUser.TabIndex = 4;
      this.lblUser.Text = "User:";
      this.lblUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // pnlActions
      // 
      this.pnlActions.BackColor = System.Drawing.Color.Gainsboro;
      this.pnlActions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pnlActions.Controls.Add(this.btnAlerts);
      this.pnlActions.Controls.Add(this.gbSessionOptions);
      this.pnlActions.Controls.Add(this.btnSessionRefresh);
      this.pnlActions.Controls.Add(this.pnlModules);
      this.pnlActions.Controls.Add(this.tvActions);
      this.pnlActions.Controls.Add(this.label1);
      this.pnlActions.Location = new System.Drawing.Point(-2, 27);
      this.pnlActions.Name = "pnlActions";
      this.pnlActions.Size = new System.Drawing.Size(962, 514);
      this.pnlActions.TabIndex = 6;
      // 
      // btnAlerts
      // 
      this.btnAlerts.Location = new System.Drawing.Point(841, 135);
      this.btnAlerts.Name = "btnAlerts";
      this.btnAlerts.Size = new System.Drawing.Size(79, 26);
      this.btnAlerts.TabIndex = 26;
      this.btnAlerts.Text = "Alerts";
      this.btnAlerts.UseVisualStyleBackColor = true;
      this.btnAlerts.Click += new System.EventHandler(this.btnAlerts_Click);
      // 
      // btnSessionRefresh
      // 
      this.btnSessionRefresh.BackgroundImage = global::Client.Properties.Resources.refresh;
      this.btnSessionRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnSessionRefresh.Location = new System.Drawing.Point(924, 135);
      this.btnSessionRefresh.Name = "btnSessionRefresh";
      this.btnSessionRefresh.Size = new System.Drawing.Size(30, 26);
      this.btnSessionRefresh.TabIndex = 21;
      this.btnSessionRefresh.UseVisualStyleBackColor = true;
      this.btnSessionRefresh.Click += new System.EventHandler(this.btnSessionRefresh_Click);
      // 
      // pnlModules
      // 
      this.pnlModules.AutoScroll = true;
      this.pnlModules.BackColor = System.Drawing.Color.Silver;
      this.pnlModules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlModules.Location = new System.Drawing.Point(3, 4);
      this.pnlModules.Name = "pnlModules";
      this.pnlModules.Size = new System.Drawing.Size(954, 95);
      this.pnlModules.TabIndex = 6;
      // 
      // tvActions
      // 
      this.tvActions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
      this.tvActions.FullRowSelect = true;
      this.tvActions.ImageIndex = 35;
      this.tvActions.ImageList = this.actionImageList;
      this.tvActions.LineColor = System.Drawing.Color.DodgerBlue;
      this.tvActions.Location = new System.Drawing.Point(3, 132);
      this.tvActions.Name = "tvActions";
      this.tvActions.SelectedImageIndex = 0;
      this.tvActions.Size = new System.Drawing.Size(954, 366);
      this.tvActions.TabIndex = 5;
      this.tvActions.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvActions_NodeMouseDoubleClick);
      this.tvActions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvActions_MouseUp);
      // 
      // actionImageList
      // 
      this.actionImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("actionImageList.ImageStream")));
      this.actionImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.actionImageList.Images.SetKeyName(0, "Noah_mixed-view.png");
      this.actionImageList.Images.SetKeyName(1, "Noah_audiogram.png");
      this.actionImageList.Images.SetKeyName(2, "Noah_impedance-l.png");
      this.actionImageList.Images.SetKeyName(3, "Noah_impedance-r.png");
      this.actionImageList.Images.SetKeyName(4, "Noah_rem-l.png");
      this.actionImageList.Images.SetKeyName(5, "Noah_rem-r.png");
      this.actionImageList.Images.SetKeyName(6, "Noah_hit-l.png");
      this.actionImageList.Images.SetKeyName(7, "Noah_hit-r.png");
      this.actionImageList.Images.SetKeyName(8, "Noah_era-l.png");
      this.actionImageList.Images.SetKeyName(9, "Noah_era-r.png");
      this.actionImageList.Images.SetKeyName(10, "Noah_oae.png");
      this.actionImageList.Images.SetKeyName(11, "Noah_loudness-scaling-l.png");
      this.actionImageList.Images.SetKeyName(12, "Noah_loudness-scaling-r.png");
      this.actionImageList.Images.SetKeyName(13, "Noah_most-comfortable-range-l.png");
      this.actionImageList.Images.SetKeyName(14, "Noah_most-comfortable-range-r.png");
      this.actionImageList.Images.SetKeyName(15, "Noah_nys-l.png");
      this.actionImageList.Images.SetKeyName(16, "Noah_nys-r.png");
      this.actionImageList.Images.SetKeyName(17, "Noah_video-otoscopy-l.png");
      this.actionImageList.Images.SetKeyName(18, "Noah_video-otoscopy-r.png");
      this.actionImageList.Images.SetKeyName(19, "Noah_other-measurement-l.png");
      this.actionImageList.Images.SetKeyName(20, "Noah_other-measurement-r.png");
      this.actionImageList.Images.SetKeyName(21, "Noah_hearing-instrument-selection-l.png");
      this.actionImageList.Images.SetKeyName(22, "Noah_hearing-instrument-selection-r.png");
      this.actionImageList.Images.SetKeyName(23, "Noah_fitting-l.png");
      this.actionImageList.Images.SetKeyName(24, "Noah_fitting-r.png");
      this.actionImageList.Images.SetKeyName(25, "Noah_remote-control.png");
      this.actionImageList.Images.SetKeyName(26, "Noah_hearing-instrument-information.png");
      this.actionImageList.Images.SetKeyName(27, "Noah_other-fitting-data-l.png");
      this.actionImageList.Images.SetKeyName(28, "Noah_other-fitting-data-r.png");
      this.actionImageList.Images.SetKeyName(29, "Noah_journal.png");
      this.actionImageList.Images.SetKeyName(30, "Noah_other-information.png");
      this.actionImageList.Images.SetKeyName(31, "Noah_order-form.png");
      this.actionImageList.Images.SetKeyName(32, "Noah_questionnaire.png");
      this.actionImageList.Images.SetKeyName(33, "Noah_attached-file-indicator.png");
      this.actionImageList.Images.SetKeyName(34, "Noah_earmold-scanner.png");
      this.actionImageList.Images.SetKeyName(35, "Noah_list-view.png");
      this.actionImageList.Images.SetKeyName(36, "folder.png");
      this.actionImageList.Images.SetKeyName(37, "Noah_close-detail-box.png");
      this.actionImageList.Images.SetKeyName(38, "Noah_open-detail-box.png");
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.label1.Location = new System.Drawing.Point(3, 111);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(113, 13);
      this.label1.TabIndex = 4;
      this.label1.Text = "Sessions / Actions";
      // 
      // menuStrip1
      // 
      this.menuStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(960, 27);
      this.menuStrip1.TabIndex = 7;
      this.menuStrip1.Text = "menuStripsss";
      // 
      // menuToolStripMenuItem
      // 
      this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importDataToolStripMenuItem,
            this.exportDataToolStripMenuItem,
            this.toolStripMenuItem3,
            this.moduleOrderingToolStripMenuItem,
            this.noahMobileConfigToolStripMenuItem,
            this.toolStripMenuItem1,
            this.viewDashboardToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
      this.menuToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
      this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.DimGray;
      this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
      this.menuToolStripMenuItem.Size = new System.Drawing.Size(58, 23);
      this.menuToolStripMenuItem.Text = "Menu";
      // 
      // importDataToolStripMenuItem
      // 
      this.importDataToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.importDataToolStripMenuItem.Name = "importDataToolStripMenuItem";
      this.importDataToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.importDataToolStripMenuItem.Text = "Import Patient Data";
      this.importDataToolStripMenuItem.Click += new System.EventHandler(this.importDataToolStripMenuItem_Click);
      // 
      // exportDataToolStripMenuItem
      // 
      this.exportDataToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
      this.exportDataToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.exportDataToolStripMenuItem.Text = "Export Patient Data";
      this.exportDataToolStripMenuItem.Click += new System.EventHandler(this.exportDataToolStripMenuItem_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(198, 6);
      // 
      // moduleOrderingToolStripMenuItem
      // 
      this.moduleOrderingToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.moduleOrderingToolStripMenuItem.Name = "moduleOrderingToolStripMenuItem";
      this.moduleOrderingToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.moduleOrderingToolStripMenuItem.Text = "Module Ordering";
      this.moduleOrderingToolStripMenuItem.Click += new System.EventHandler(this.moduleOrderingToolStripMenuItem_Click);
      // 
      // noahMobileConfigToolStripMenuItem
      // 
      this.noahMobileConfigToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.noahMobileConfigToolStripMenuItem.Name = "noahMobileConfigToolStripMenuItem";
      this.noahMobileConfigToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.noahMobileConfigToolStripMenuItem.Text = "Noah Mobile Config";
      this.noahMobileConfigToolStripMenuItem.Click += new System.EventHandler(this.noahMobileConfigToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(198, 6);
      // 
      // viewDashboardToolStripMenuItem
      // 
      this.viewDashboardToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.viewDashboardToolStripMenuItem.Name = "viewDashboardToolStripMenuItem";
      this.viewDashboardToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.viewDashboardToolStripMenuItem.Text = "View Dashboard";
      this.viewDashboardToolStripMenuItem.Click += new System.EventHandler(this.dashboardToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(198, 6);
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.aboutToolStripMenuItem.Text = "About";
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(198, 6);
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
      this.exitToolStripMenuItem.Text = "Exit";
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // pnlProgress
      // 
      this.pnlProgress.BackColor = System.Drawing.Color.White;
      this.pnlProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlProgress.BackgroundImage")));
      this.pnlProgress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pnlProgress.Location = new System.Drawing.Point(9, 39);
      this.pnlProgress.Name = "pnlProgress";
      this.pnlProgress.Size = new System.Drawing.Size(962, 533);
      this.pnlProgress.TabIndex = 7;
      // 
      // contextMenuActions
      // 
      this.contextMenuActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openWithModuleToolStripMenuItem,
            this.menuActionDelete,
            this.toolStripSeparator1,
            this.openFastViewToolStripMenuItem});
      this.contextMenuActions.Name = "contextMenuActions";
      this.contextMenuActions.Size = new System.Drawing.Size(174, 76);
      // 
      // openWithModuleToolStripMenuItem
      // 
      this.openWithModuleToolStripMenuItem.Name = "openWithModuleToolStripMenuItem";
      this.openWithModuleToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.openWithModuleToolStripMenuItem.Text = "Open with Module";
      this.openWithModuleToolStripMenuItem.Click += new System.EventHandler(this.openWithModuleToolStripMenuItem_Click);
      // 
      // menuActionDelete
      // 
      this.menuActionDelete.Name = "menuActionDelete";
      this.menuActionDelete.Size = new System.Drawing.Size(173, 22);
      this.menuActionDelete.Text = "Delete Action";
      this.menuActionDelete.Click += new System.EventHandler(this.menuActionDelete_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
      // 
      // openFastViewToolStripMenuItem
      // 
      this.openFastViewToolStripMenuItem.Name = "openFastViewToolStripMenuItem";
      this.openFastViewToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.openFastViewToolStripMenuItem.Text = "FastView";
      this.openFastViewToolStripMenuItem.Click += new System.EventHandler(this.openFastViewToolStripMenuItem_Click);
      // 
      // contextMenuSessions
      // 
      this.contextMenuSessions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSessionDelete});
      this.contextMenuSessions.Name = "contextMenuSessions";
      this.contextMenuSessions.Size = new System.Drawing.Size(150, 26);
      // 
      // menuSessionDelete
      // 
      this.menuSessionDelete.Name = "menuSessionDelete";
      this.menuSessionDelete.Size = new System.Drawing.Size(149, 22);
      this.menuSessionDelete.Text = "Delete Session";
      this.menuSessionDelete.Click += new System.EventHandler(this.menuSessionDelete_Click);
      // 
      // timerLoad
      // 
      this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
      // 
      // sfdExport
      // 
      this.sfdExport.DefaultExt = "nhax";
      this.sfdExport.Filter = "Noah Data File|*.nhax";
      this.sfdExport.Title = "Nhax File Export";
      // 
      // contextMenuActionGroups
      // 
      this.contextMenuActionGroups.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openWithModuleToolStripMenuItem1,
            this.menuActionGroupDelete});
      this.contextMenuActionGroups.Name = "contextMenuActionGroups";
      this.contextMenuActionGroups.Size = new System.Drawing.Size(174, 48);
      // 
      // openWithModuleToolStripMenuItem1
      // 
      this.openWithModuleToolStripMenuItem1.Name = "openWithModuleToolStripMenuItem1";
      this.openWithModuleToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
      this.openWithModuleToolStripMenuItem1.Text = "Open with Module";
      this.openWithModuleToolStripMenuItem1.Click += new System.EventHandler(this.openWithModuleToolStripMenuItem1_Click);
      // 
      // menuActionGroupDelete
      // 
      this.menuActionGroupDelete.Name = "menuActionGroupDelete";
      this.menuActionGroupDelete.Size = new System.Drawing.Size(173, 22);
      this.menuActionGroupDelete.Text = "Delete Actions";
      this.menuActionGroupDelete.Click += new System.EventHandler(this.menuActionGroupDelete_Click);
      // 
      // chkFastView
      // 
      this.chkFastView.AutoSize = true;
      this.chkFastView.Location = new System.Drawing.Point(232, 3);
      this.chkFastView.Name = "chkFastView";
      this.chkFastView.Size = new System.Drawing.Size(72, 17);
      this.chkFastView.TabIndex = 26;
      this.chkFastView.Text = "Fast View";
      this.chkFastView.UseVisualStyleBackColor = true;
      this.chkFastView.CheckedChanged += new System.EventHandler(this.chkFastView_CheckedChanged);
      // 
      // chkLatestAudio
      // 
      this.chkLatestAudio.AutoSize = true;
      this.chkLatestAudio.Location = new System.Drawing.Point(121, 3);
      this.chkLatestAudio.Name = "chkLatestAudio";
      this.chkLatestAudio.Size = new System.Drawing.Size(93, 17);
      this.chkLatestAudio.TabIndex = 27;
      this.chkLatestAudio.Text = "Latest Results";
      this.chkLatestAudio.UseVisualStyleBackColor = true;
      this.chkLatestAudio.CheckedChanged += new System.EventHandler(this.chkLatestAudio_CheckedChanged);
      // 
      // gbSessionOptions
      // 
      this.gbSessionOptions.Controls.Add(this.chkLatestAudio);
      this.gbSessionOptions.Controls.Add(this.chkFastView);
      this.gbSessionOptions.Location = new System.Drawing.Point(647, 105);
      this.gbSessionOptions.Name = "gbSessionOptions";
      this.gbSessionOptions.Size = new System.Drawing.Size(307, 25);
      this.gbSessionOptions.TabIndex = 25;
      this.gbSessionOptions.TabStop = false;
      // 
      // frmMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(980, 604);
      this.Controls.Add(this.pnlPatients);
      this.Controls.Add(this.pnlProgress);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximumSize = new System.Drawing.Size(980, 604);
      this.MinimumSize = new System.Drawing.Size(400, 0);
      this.Name = "frmMain";
      this.Text = "SelveRen Noah ION";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.pnlPatients.ResumeLayout(false);
      this.pnlPatients.PerformLayout();
      this.pnlActions.ResumeLayout(false);
      this.pnlActions.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.contextMenuActions.ResumeLayout(false);
      this.contextMenuSessions.ResumeLayout(false);
      this.contextMenuActionGroups.ResumeLayout(false);
      this.gbSessionOptions.ResumeLayout(false);
      this.gbSessionOptions.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}

/*
 * Browse fills in the file path. Read passes the path, the password and the current Noah patient's
 * ID to NhaxImportUtilsTMP, keeps the patients it returns in a field and shows them as a patient,
 * session and action tree; it enables Import only when at least one patient was read. Import then
 * runs importPatient for each kept patient against frmMain.CECONTEXT and the current patient,
 * reports the total action count and closes. importPatient writes sessions and actions first and
 * references afterwards, so that every reference can be mapped to a new action ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Himsa.Noah.BusinessAPI;
using log4net;
using Client.Classes.Utils;
using SelveRen.Noah.Classes.Services;
using SelveRen.Noah.Classes.ValueHolders;
using SelveRen.Noah.GPDP.Classes.Utils;
using SelveRen.Noah.GPDP.Classes.Valueholders;

namespace Client.Classes.GUI
{
  /// <summary>
  /// Picks an .nhax file and its password, lists the patients, sessions and actions that
  /// NhaxImportUtilsTMP reads from it, and imports them into the current patient through
  /// CEDataServices.
  /// </summary>
  public class frmImportNHAX : Form
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(frmImportNHAX));
    private BusinessAPI businessAPI;
    /// <summary>
    /// Set by a successful Read and used by Import; a failed Read leaves it as it was, but Import
    /// is then disabled.
    /// </summary>
    private List<NhaxPatientVO> patients = new List<NhaxPatientVO>();
    private TextBox txtFile = new TextBox();
    private TextBox txtPassword = new TextBox();
    private TreeView tvImport = new TreeView();
    private Button btnImport = new Button();

    public frmImportNHAX(BusinessAPI pBusinessAPI)
    {
      businessAPI = pBusinessAPI;

      TableLayoutPanel pnlFile = new TableLayoutPanel();
      pnlFile.Dock = DockStyle.Top;
      pnlFile.ColumnCount = 3;
      pnlFile.AutoSize = true;
      txtFile.Dock = txtPassword.Dock = DockStyle.Fill;
      txtPassword.UseSystemPasswordChar = true;
      pnlFile.Controls.Add(new Label() { Text = "File", AutoSize = true }, 0, 0);
      pnlFile.Controls.Add(txtFile, 1, 0);
      pnlFile.Controls.Add(buildButton("Browse...", btnBrowse_Click), 2, 0);
      pnlFile.Controls.Add(new Label() { Text = "Password", AutoSize = true }, 0, 1);
      pnlFile.Controls.Add(txtPassword, 1, 1);
      pnlFile.Controls.Add(buildButton("Read", btnRead_Click), 2, 1);
      pnlFile.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      pnlFile.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

      FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
      pnlButtons.Dock = DockStyle.Bottom;
      pnlButtons.FlowDirection = FlowDirection.RightToLeft;
      pnlButtons.AutoSize = true;
      pnlButtons.Controls.Add(buildButton("Close", (s, e) => Close()));
      btnImport = buildButton("Import", btnImport_Click);
      // Stays disabled until a Read lists at least one patient.
      btnImport.Enabled = false;
      pnlButtons.Controls.Add(btnImport);

      tvImport.Dock = DockStyle.Fill;
      // The Fill tree view is added before the Top and Bottom panels because Windows Forms docks
      // controls in reverse order of addition, so the tree gets only the space the panels leave.
      Controls.Add(tvImport);
      Controls.Add(pnlFile);
      Controls.Add(pnlButtons);
      Text = "Import Nhax File";
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(560, 420);
    }

    private static Button buildButton(string pText, EventHandler pClick)
    {
      Button b = new Button();
      b.Text = pText;
      b.Click += pClick;
      return b;
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Title = "Import Nhax File";
      ofd.Filter = "Noah export|*.nhax";
      if (ofd.ShowDialog() == DialogResult.OK)
      {
        txtFile.Text = ofd.FileName;
      }
    }

    private void btnRead_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      // Cleared before reading, so a failed read leaves an empty tree and Import disabled.
      tvImport.Nodes.Clear();
      btnImport.Enabled = false;
      try
      {
        patients = NhaxImportUtilsTMP.getPatientsFromNHAX(txtFile.Text, txtPassword.Text, businessAPI.CurrentPatient.Id);
        foreach (NhaxPatientVO patient in patients)
        {
          TreeNode nodePatient = tvImport.Nodes.Add(patient.firstName + " " + patient.lastName + " (" + patient.patientNo + ")");
          // A patient without sessions is listed with no children.
          foreach (NhaxSessionVO session in patient.sessions ?? new List<NhaxSessionVO>())
          {
            TreeNode nodeSession = nodePatient.Nodes.Add(session.patientSession.CreateDate.ToString("d"));
            foreach (NhaxActionVO action in session.sessionActions)
            {
              // Each action shows its time, for example "2:05 PM - description", with "
              // (FastView)" added when it carries a fast view.
              nodeSession.Nodes.Add(action.sessionAction.CreateDate.ToString("h:mm tt") + " - " + action.sessionAction.Description
                + (action.fastView != null ? " (FastView)" : string.Empty));
            }
          }
        }
        tvImport.ExpandAll();
        btnImport.Enabled = patients.Count > 0;
        if (patients.Count == 0)
        {
          MessageBox.Show("The file holds no patients that can be read.", "Import Nhax File", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (Exception ex)
      {
        log.Error("Error Reading Nhax File", ex);
        MessageBox.Show("The file could not be read; check the file and its password." + Environment.NewLine + ex.Message, "Import Nhax File", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void btnImport_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        int actionCount = 0;
        foreach (NhaxPatientVO patient in patients)
        {
          // Every patient read from the file goes into the one current Noah patient, using the
          // client's static cloud context.
          actionCount += importPatient(frmMain.CECONTEXT, businessAPI.CurrentPatient.Id, patient);
        }
        MessageBox.Show(actionCount.ToString() + " actions imported.", "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        Close();
      }
      catch (Exception ex)
      {
        // If a call fails midway, nothing here removes the sessions and actions already added, and
        // the form stays open.
        log.Error("Error Importing Nhax File", ex);
        MessageBox.Show(ex.Message, "Error Importing Nhax File", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Adds the sessions and actions read from a file to the patient, with their fast views and
    /// the references between them (the file's unique IDs mapped to the new action IDs).
    /// Returns the number of actions added.
    /// </summary>
    public static int importPatient(CEContextVO pContext, int pPatientID, NhaxPatientVO pPatient)
    {
      // Maps each action's unique ID in the file to the ID putAction returns; a repeated unique ID
      // keeps the last one.
      Dictionary<int, int> actionIDs = new Dictionary<int, int>();
      List<NhaxActionVO> actions = new List<NhaxActionVO>();
      foreach (NhaxSessionVO session in pPatient.sessions ?? new List<NhaxSessionVO>())
      {
        // The ID putSession returns becomes the session of every action in this file session.
        int sessionID = CEDataServices.putSession(pContext, 0, pPatientID, session.patientSession.CreateDate);
        foreach (NhaxActionVO actionVO in session.sessionActions)
        {
          NoahDataObjects.Action a = actionVO.sessionAction;
          // The action is stored under the context's user ID, with the file's dates, format codes
          // and data.
          int actionID = CEDataServices.putAction(pContext, pPatientID, 0, sessionID, a.ActionGroup, false, false, a.CreateDate,
            a.DataFmtExt, a.DataFmtStd, a.DataTypeCode, a.Description, a.DeviceType, a.Hidden, actionVO.isArchived,
            a.LastModifiedDate, a.ModuleID, actionVO.privateData, actionVO.publicData, a.Removed, pContext.userID,
            a.UserInitials, a.ActionGUID);
          actionIDs[actionVO.uniqueID] = actionID;
          actions.Add(actionVO);
          if (actionVO.fastView != null)
          {
            NoahDataObjects.FastView fv = actionVO.fastView.actionFastView;
            // The fast view's data is compressed before it is stored, and frmFastView decompresses
            // it when showing it.
            CEDataServices.putFastView(pContext, actionID, fv.CreateDate, fv.LastModifiedDate, (int)fv.Format, fv.Version,
              CompressionUtils.Compress(fv.Data));
          }
        }
      }
      // This is a second pass because an action may refer to one that comes later in the file, so
      // references are mapped only after every action has its new ID.
      foreach (NhaxActionVO actionVO in actions)
      {
        // References to unique IDs not in this import are dropped; with referenceList {7, 9} and
        // only 7 imported as 1234, the action gets {1234}.
        List<int> references = actionVO.referenceList.FindAll(r => actionIDs.ContainsKey(r)).ConvertAll(r => actionIDs[r]);
        if (references.Count > 0)
        {
          CEDataServices.putActionReferences(pContext, pPatientID, actionIDs[actionVO.uniqueID], references.ToArray());
        }
      }
      // Counts every action added, including ones whose unique ID was repeated.
      return actions.Count;
    }
  }
}

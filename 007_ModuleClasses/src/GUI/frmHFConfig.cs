/*
 * Fills the fields from the hearFormUserSetup part of the main form's shared userSetup, loading it
 * from Noah if the main form has none yet. On OK the fields are copied back into that same object
 * before the test. The dialog needs the main form as its Owner. Cancel has no handler here and
 * only closes the dialog through the DialogResult set by DialogLayout.finish.
 */
namespace Module.Classes.GUI
{
    using Classes.Services;
    using Classes.Utils;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The HearForm settings of the current Noah user: whether HearForm is used, the HearForm and
    /// FileMaker versions and the FileMaker database connection. OK tests the connection when
    /// HearForm is enabled and saves the settings to Noah when it works.
    /// </summary>
    public class frmHFConfig : Form
    {
        private CheckBox chkEnabled;
        private ComboBox lstHearFormVersion;
        private ComboBox lstFileMakerVersion;
        private TextBox txtServerAddress;
        private TextBox txtServerPort;
        private TextBox txtDatasource;
        private TextBox txtDatabaseID;
        private TextBox txtDatabasePwd;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;

        public frmHFConfig()
        {
            this.InitializeComponent();
        }

        private frmMain main
        {
            get { return (frmMain) base.Owner; }
        }

        private void frmHFConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // Noah is connected before the setup is read through the main form's module API.
                // Errors are logged and shown in the status line, and the dialog stays open.
                this.main.connectToNoah();
                if (this.main.userSetup == null)
                {
                    this.main.userSetup = UserSetupHelper.getUserSetup(this.main.moduleAPI);
                }
                Module.Classes.ValueHolders.HearFormUserSetupVO setup = this.main.userSetup.hearFormUserSetup;
                this.chkEnabled.Checked = setup.enabled;
                // A stored value is selected only if it is a string equal to one of the list
                // entries.
                this.lstHearFormVersion.SelectedItem = setup.hearFormVersion;
                this.lstFileMakerVersion.SelectedItem = setup.fileMakerVersion;
                this.txtServerAddress.Text = setup.serverAddress;
                this.txtServerPort.Text = setup.serverPort;
                this.txtDatasource.Text = setup.datasource;
                this.txtDatabaseID.Text = setup.databaseID;
                this.txtDatabasePwd.Text = setup.databasePwd;
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("frmHFConfig_Load", exception);
                this.lblStatus.Text = exception.Message;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Module.Classes.ValueHolders.HearFormUserSetupVO setup = this.main.userSetup.hearFormUserSetup;
            setup.enabled = this.chkEnabled.Checked;
            // When nothing is selected the cast gives null, and null is stored.
            setup.hearFormVersion = (string) this.lstHearFormVersion.SelectedItem;
            setup.fileMakerVersion = (string) this.lstFileMakerVersion.SelectedItem;
            setup.serverAddress = this.txtServerAddress.Text.Trim();
            setup.serverPort = this.txtServerPort.Text.Trim();
            setup.datasource = this.txtDatasource.Text.Trim();
            setup.databaseID = this.txtDatabaseID.Text.Trim();
            // The password is kept exactly as typed, without trimming.
            setup.databasePwd = this.txtDatabasePwd.Text;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Disabled settings are saved without a connection test, so HearForm can be
                // switched off even when its server cannot be reached.
                if (setup.enabled)
                {
                    HFServices.testConnection(this.main.userSetup);
                }
                UserSetupHelper.setUserSetup(this.main.moduleAPI.CurrentUser, this.main.userSetup);
                // DialogResult is set only after the save, so an error from either the test or the
                // save keeps the dialog open with the message shown.
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("HearForm configuration test", exception);
                this.lblStatus.Text = "Unable to connect to HearForm at " + setup.serverAddress + ": " + exception.Message;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.chkEnabled = new CheckBox();
            this.lstHearFormVersion = new ComboBox();
            this.lstFileMakerVersion = new ComboBox();
            this.txtServerAddress = new TextBox();
            this.txtServerPort = new TextBox();
            this.txtDatasource = new TextBox();
            this.txtDatabaseID = new TextBox();
            this.txtDatabasePwd = new TextBox();
            this.lblStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Text = "Transfer data with HearForm";
            this.lstHearFormVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lstHearFormVersion.Items.AddRange(new object[] { "HearForm 8", "HearForm 9", "HearForm 10", "HearForm 11" });
            this.lstHearFormVersion.Name = "lstHearFormVersion";
            this.lstFileMakerVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lstFileMakerVersion.Items.AddRange(new object[] { "FileMaker Pro 9", "FileMaker Pro 10", "FileMaker Pro 11",
                "FileMaker Server Advanced 9", "FileMaker Server Advanced 10", "FileMaker Server Advanced 11" });
            this.lstFileMakerVersion.Name = "lstFileMakerVersion";
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerPort.Name = "txtServerPort";
            this.txtDatasource.Name = "txtDatasource";
            this.txtDatabaseID.Name = "txtDatabaseID";
            this.txtDatabasePwd.Name = "txtDatabasePwd";
            this.txtDatabasePwd.UseSystemPasswordChar = true;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            DialogLayout.addRow(this, 0, "HearForm:", this.chkEnabled);
            DialogLayout.addRow(this, 1, "HearForm Version:", this.lstHearFormVersion);
            DialogLayout.addRow(this, 2, "FileMaker Version:", this.lstFileMakerVersion);
            DialogLayout.addRow(this, 3, "Server Address:", this.txtServerAddress);
            DialogLayout.addRow(this, 4, "Server Port:", this.txtServerPort);
            DialogLayout.addRow(this, 5, "Data Source:", this.txtDatasource);
            DialogLayout.addRow(this, 6, "Database User:", this.txtDatabaseID);
            DialogLayout.addRow(this, 7, "Database Password:", this.txtDatabasePwd);
            DialogLayout.finish(this, "HearForm Configuration", 8, this.lblStatus, this.btnOK, this.btnCancel);
            base.Name = "frmHFConfig";
            base.Load += new EventHandler(this.frmHFConfig_Load);
            base.ResumeLayout(false);
        }
    }
}

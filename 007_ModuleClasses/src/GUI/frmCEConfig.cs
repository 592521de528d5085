/*
 * Loads the Noah user's SelveRen settings into the fields and writes edits straight into the main
 * form's shared userSetup object. The dialog stays open until SelveRen accepts them. Every handler
 * reaches the main form through the main property, so the main form must be the dialog's Owner.
 * Cancel reloads the saved settings, so edits left over from a failed OK are dropped from the
 * shared object.
 */
namespace Module.Classes.GUI
{
    using Classes.Services;
    using Classes.Utils;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The SelveRen (cloud) settings of the current Noah user: site address, user ID and password.
    /// The stored settings are tested when the dialog opens, so the status line says why the
    /// module could not reach SelveRen. OK tests the new settings and saves them to Noah only when
    /// SelveRen accepts them.
    /// </summary>
    public class frmCEConfig : Form
    {
        private TextBox txtSiteURL;
        private TextBox txtUserID;
        private TextBox txtPassword;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;

        public frmCEConfig()
        {
            this.InitializeComponent();
        }

        private frmMain main
        {
            get { return (frmMain) base.Owner; }
        }

        private void frmCEConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // Noah is connected before the setup is read, because the settings come through
                // the main form's module API. Any failure goes to the status line instead of
                // closing the dialog.
                this.main.connectToNoah();
                if (this.main.userSetup == null)
                {
                    this.main.userSetup = UserSetupHelper.getUserSetup(this.main.moduleAPI);
                }
                this.txtSiteURL.Text = this.main.userSetup.siteURL;
                this.txtUserID.Text = this.main.userSetup.userID;
                this.txtPassword.Text = this.main.userSetup.password;
                // With no user ID stored there is nothing to test, so a first-time user sees an
                // empty status line.
                if (!string.IsNullOrEmpty(this.main.userSetup.userID))
                {
                    this.testConfiguration();
                }
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("frmCEConfig_Load", exception);
                this.lblStatus.Text = exception.Message;
            }
        }

        private bool testConfiguration()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.lblStatus.Text = "Connecting to SelveRen...";
                // Repaints the status at once. The test call blocks the UI thread, so without this
                // the message would not show until the call returned.
                this.lblStatus.Refresh();
                CEServices.testConfiguration(this.main.userSetup);
                this.lblStatus.Text = string.Empty;
                return true;
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("SelveRen configuration test", exception);
                this.lblStatus.Text = "Unable to connect to SelveRen at " + this.main.userSetup.siteURL + ": " + exception.Message;
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A site address ending in "/" would give a double slash before the service path.
            this.main.userSetup.siteURL = this.txtSiteURL.Text.Trim().TrimEnd('/');
            this.main.userSetup.userID = this.txtUserID.Text.Trim();
            // The password is taken exactly as typed and is not trimmed.
            this.main.userSetup.password = this.txtPassword.Text;
            // On failure the dialog stays open with the error shown, and nothing is saved to Noah.
            if (this.testConfiguration())
            {
                UserSetupHelper.setUserSetup(this.main.moduleAPI.CurrentUser, this.main.userSetup);
                base.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Settings typed but not accepted are dropped: the saved ones are read back from Noah.
            try
            {
                this.main.userSetup = UserSetupHelper.getUserSetup(this.main.moduleAPI);
            }
            catch (Exception exception)
            {
                // If the reload fails the error is only logged, and the edited values stay in the
                // shared setup.
                LogHelper.LOG.Error("frmCEConfig cancel", exception);
            }
        }

        private void InitializeComponent()
        {
            this.txtSiteURL = new TextBox();
            this.txtUserID = new TextBox();
            this.txtPassword = new TextBox();
            this.lblStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.txtSiteURL.Name = "txtSiteURL";
            this.txtUserID.Name = "txtUserID";
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            DialogLayout.addRow(this, 0, "SelveRen Site:", this.txtSiteURL);
            DialogLayout.addRow(this, 1, "User ID:", this.txtUserID);
            DialogLayout.addRow(this, 2, "Password:", this.txtPassword);
            DialogLayout.finish(this, "SelveRen Configuration", 3, this.lblStatus, this.btnOK, this.btnCancel);
            base.Name = "frmCEConfig";
            base.Load += new EventHandler(this.frmCEConfig_Load);
            base.ResumeLayout(false);
        }
    }
}

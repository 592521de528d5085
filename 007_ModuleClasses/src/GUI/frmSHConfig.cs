/*
 * When the dialog loads, it connects its owning main window to Noah, loads that window's user
 * setup once if it has none, and shows the stored web service address. Any failure there is logged
 * and its message is shown in the status label. OK writes the trimmed address into the owner's
 * shared setup, runs a connection test, and sets DialogResult.OK only when the test throws
 * nothing. Otherwise the dialog stays open with the error text.
 */
namespace Module.Classes.GUI
{
    using Classes.Services;
    using Classes.Utils;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The IxmeTia OMS web service address. OK tests it with a patient search; the address holds
    /// for this session (the user setup saved in Noah keeps only the clinician and clinic).
    /// </summary>
    public class frmSHConfig : Form
    {
        private TextBox txtWebServiceURL;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;

        public frmSHConfig()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The dialog has to be shown with a frmMain as its owner, because both handlers read and
        /// write that owner's state through this cast.
        /// </summary>
        private frmMain main
        {
            get { return (frmMain) base.Owner; }
        }

        private void frmSHConfig_Load(object sender, EventArgs e)
        {
            try
            {
                this.main.connectToNoah();
                if (this.main.userSetup == null)
                {
                    this.main.userSetup = UserSetupHelper.getUserSetup(this.main.moduleAPI);
                }
                this.txtWebServiceURL.Text = this.main.userSetup.ixmeTiaUserSetup.webServiceURL;
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("frmSHConfig_Load", exception);
                this.lblStatus.Text = exception.Message;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The address is stored before the test because testConnection takes the whole setup.
            // It stays stored even when the test fails.
            this.main.userSetup.ixmeTiaUserSetup.webServiceURL = this.txtWebServiceURL.Text.Trim();
            this.Cursor = Cursors.WaitCursor;
            try
            {
                SHServices.testConnection(this.main.userSetup);
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                LogHelper.LOG.Error("IxmeTia configuration test", exception);
                this.lblStatus.Text = "Unable to connect to IxmeTia OMS: " + exception.Message;
            }
            finally
            {
                // The finally block restores the cursor whether the test passes or throws.
                this.Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.txtWebServiceURL = new TextBox();
            this.lblStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.txtWebServiceURL.Name = "txtWebServiceURL";
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            DialogLayout.addRow(this, 0, "Web Service:", this.txtWebServiceURL);
            DialogLayout.finish(this, "IxmeTia OMS Configuration", 1, this.lblStatus, this.btnOK, this.btnCancel);
            base.Name = "frmSHConfig";
            base.Load += new EventHandler(this.frmSHConfig_Load);
            base.ResumeLayout(false);
        }
    }
}

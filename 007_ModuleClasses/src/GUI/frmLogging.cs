/*
 * Reads the log file into a read-only box on load and on Refresh. The check box is tied to the
 * log4net repository threshold: checked means Debug and unchecked means Warn. The threshold
 * changes at once for the whole default repository, and this form does not save it anywhere.
 */
namespace Module.Classes.GUI
{
    using Classes.Utils;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the module's log file (LogHelper.getLogFilePath) and switches detailed (debug)
    /// logging on or off for the running module; LogHelper.initialize logs warnings and errors only.
    /// </summary>
    public class frmLogging : Form
    {
        private Label lblLogFile;
        private TextBox txtLog;
        private CheckBox chkDebug;
        private Button btnRefresh;
        private Button btnClose;

        public frmLogging()
        {
            this.InitializeComponent();
        }

        private void frmLogging_Load(object sender, EventArgs e)
        {
            // The box starts checked only when the threshold is exactly Debug. Setting it here
            // fires CheckedChanged only if the state actually changes.
            this.chkDebug.Checked = log4net.LogManager.GetRepository().Threshold == log4net.Core.Level.Debug;
            this.loadLog();
        }

        private void loadLog()
        {
            string logFile = LogHelper.getLogFilePath();
            this.lblLogFile.Text = "Log file: " + logFile;
            try
            {
                // The appender keeps the file open between writes, so it is read shared.
                using (FileStream stream = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(stream))
                {
                    this.txtLog.Text = reader.ReadToEnd();
                }
                // Moves the caret to the end so the newest entries are in view.
                this.txtLog.SelectionStart = this.txtLog.TextLength;
                this.txtLog.ScrollToCaret();
            }
            catch (Exception exception)
            {
                // A missing or locked file is reported in the text box instead of raising an
                // error.
                this.txtLog.Text = "The log file could not be read: " + exception.Message;
            }
        }

        private void chkDebug_CheckedChanged(object sender, EventArgs e)
        {
            log4net.LogManager.GetRepository().Threshold = this.chkDebug.Checked ? log4net.Core.Level.Debug : log4net.Core.Level.Warn;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.loadLog();
        }

        private void InitializeComponent()
        {
            this.lblLogFile = new Label();
            this.txtLog = new TextBox();
            this.chkDebug = new CheckBox();
            this.btnRefresh = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.lblLogFile.AutoEllipsis = true;
            this.lblLogFile.Location = new Point(12, 9);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Size = new Size(600, 15);
            this.txtLog.Font = new Font(FontFamily.GenericMonospace, 8.25f);
            this.txtLog.Location = new Point(12, 28);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Both;
            this.txtLog.Size = new Size(600, 320);
            this.txtLog.WordWrap = true;
            this.chkDebug.AutoSize = true;
            this.chkDebug.Location = new Point(12, 360);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Text = "Detailed (debug) logging";
            this.chkDebug.CheckedChanged += new EventHandler(this.chkDebug_CheckedChanged);
            this.btnRefresh.Location = new Point(456, 356);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(537, 356);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            base.AcceptButton = this.btnClose;
            base.CancelButton = this.btnClose;
            base.ClientSize = new Size(624, 391);
            base.Controls.Add(this.lblLogFile);
            base.Controls.Add(this.txtLog);
            base.Controls.Add(this.chkDebug);
            base.Controls.Add(this.btnRefresh);
            base.Controls.Add(this.btnClose);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmLogging";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Logging";
            base.Load += new EventHandler(this.frmLogging_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

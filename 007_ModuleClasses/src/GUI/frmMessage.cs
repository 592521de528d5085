/*
 * The constructor builds and places the fixed-size controls first, then shows the caller's title
 * as the caption and the message in the label; Enter or OK returns DialogResult.OK.
 */
namespace Module.Classes.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A message with a title and an OK button.
    /// </summary>
    public class frmMessage : Form
    {
        private Label lblMessage;
        private Button btnOK;

        public frmMessage(string pTitle, string pMessage)
        {
            this.InitializeComponent();
            this.Text = pTitle;
            this.lblMessage.Text = pMessage;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnOK = new Button();
            base.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(396, 84);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(333, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            base.AcceptButton = this.btnOK;
            base.ClientSize = new Size(420, 139);
            base.Controls.Add(this.lblMessage);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmMessage";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }
    }
}

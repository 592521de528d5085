/*
 * A fixed-size yes/no dialog whose title and message come from the constructor. Enter answers Yes
 * and Escape answers No through the accept and cancel buttons, and either button closes it.
 */
namespace Module.Classes.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A question with a title: Yes gives DialogResult.Yes, No gives DialogResult.No.
    /// </summary>
    public class frmConfirm : Form
    {
        private Label lblMessage;
        private Button btnYes;
        private Button btnNo;

        public frmConfirm(string pTitle, string pMessage)
        {
            this.InitializeComponent();
            this.Text = pTitle;
            this.lblMessage.Text = pMessage;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            base.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(396, 84);
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Location = new Point(252, 104);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.Text = "Yes";
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Location = new Point(333, 104);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 23);
            this.btnNo.Text = "No";
            base.AcceptButton = this.btnYes;
            base.CancelButton = this.btnNo;
            base.ClientSize = new Size(420, 139);
            base.Controls.Add(this.lblMessage);
            base.Controls.Add(this.btnYes);
            base.Controls.Add(this.btnNo);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmConfirm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }
    }
}

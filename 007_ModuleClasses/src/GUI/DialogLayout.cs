/*
 * Places controls at fixed pixel positions on a 28-pixel row grid. addRow puts a label in the left
 * column and the input to its right. finish comes after every row, takes the row count, adds the
 * status line and the buttons below, and sets the client size. The count passed to finish must
 * therefore match the rows added.
 */
namespace Module.Classes.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Lays out the settings and search dialogs: one labelled input per row, a status line and
    /// OK/Cancel buttons below.
    /// </summary>
    internal class DialogLayout
    {
        private const int ROW_HEIGHT = 28;
        private const int LABEL_WIDTH = 130;
        private const int INPUT_WIDTH = 260;

        public static void addRow(Form pForm, int pRow, string pLabel, Control pInput)
        {
            Label label = new Label();
            // The label sits 3 pixels below its input so its text lines up with the 21-pixel-high
            // box; for row 2 the label is at y 71 and the input at y 68.
            label.Location = new Point(12, 15 + pRow * ROW_HEIGHT);
            label.Size = new Size(LABEL_WIDTH, 15);
            label.Text = pLabel;
            pInput.Location = new Point(12 + LABEL_WIDTH, 12 + pRow * ROW_HEIGHT);
            pInput.Size = new Size(INPUT_WIDTH, 21);
            pForm.Controls.Add(label);
            pForm.Controls.Add(pInput);
        }

        /// <summary>
        /// Adds the status line and the buttons after pRows rows and sizes the dialog.
        /// </summary>
        public static void finish(Form pForm, string pTitle, int pRows, Label pStatus, Button pOK, Button pCancel)
        {
            // For 3 rows, top is 96 and width is 414. OK lands at x 240 and Cancel at x 327, both
            // at y 148, and Cancel ends 12 pixels from the right edge. The client area is 414 by
            // 183.
            int top = 12 + pRows * ROW_HEIGHT;
            int width = 24 + LABEL_WIDTH + INPUT_WIDTH;
            pStatus.Location = new Point(12, top);
            pStatus.Size = new Size(width - 24, 45);
            pStatus.ForeColor = Color.DarkRed;
            pOK.Location = new Point(width - 174, top + 52);
            pOK.Size = new Size(75, 23);
            pOK.Text = "OK";
            // Only Cancel carries a DialogResult. OK leaves closing to the form's own click
            // handler, which sets DialogResult once the input is accepted.
            pCancel.DialogResult = DialogResult.Cancel;
            pCancel.Location = new Point(width - 87, top + 52);
            pCancel.Size = new Size(75, 23);
            pCancel.Text = "Cancel";
            pForm.Controls.Add(pStatus);
            pForm.Controls.Add(pOK);
            pForm.Controls.Add(pCancel);
            pForm.AcceptButton = pOK;
            pForm.CancelButton = pCancel;
            pForm.ClientSize = new Size(width, top + 87);
            pForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            pForm.MaximizeBox = false;
            pForm.MinimizeBox = false;
            pForm.ShowInTaskbar = false;
            pForm.StartPosition = FormStartPosition.CenterParent;
            pForm.Text = pTitle;
        }
    }
}

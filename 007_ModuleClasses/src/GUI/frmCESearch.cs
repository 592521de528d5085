/*
 * Copies the main form's patientSearchCE fields into the text boxes on load. They are written
 * back, trimmed, only when OK passes the birth-date check, so Cancel leaves the criteria
 * untouched; it closes through the DialogResult set in DialogLayout.finish. The dialog edits that
 * shared object in place and must be shown with the main form as Owner.
 */
namespace Module.Classes.GUI
{
    using Classes.Utils;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the patient search criteria (the main form's patientSearchCE, filled from the Noah
    /// patient). On OK the main form searches the selected practice system with them; the same
    /// criteria are used when a patient is added there.
    /// </summary>
    public class frmCESearch : Form
    {
        private TextBox txtFirstName;
        private TextBox txtMiddleName;
        private TextBox txtLastName;
        private TextBox txtBirthdate;
        private TextBox txtPatientNbr;
        private TextBox txtEmail;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;

        public frmCESearch()
        {
            this.InitializeComponent();
        }

        private frmMain main
        {
            get { return (frmMain) base.Owner; }
        }

        private void frmCESearch_Load(object sender, EventArgs e)
        {
            NordeVia.PatientServices.PatientVO criteria = this.main.patientSearchCE;
            this.txtFirstName.Text = criteria.firstName;
            this.txtMiddleName.Text = criteria.middleName;
            this.txtLastName.Text = criteria.lastName;
            // Stored dates are in the system format and are shown in the user's format. An empty
            // date is left blank rather than converted.
            this.txtBirthdate.Text = string.IsNullOrEmpty(criteria.birthdate) ? string.Empty : DateHelper.convertToUserDateFormat(criteria.birthdate);
            this.txtPatientNbr.Text = criteria.patientNbr;
            this.txtEmail.Text = criteria.email;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string birthdate;
            try
            {
                // The typed date is converted back to the system format before any field is
                // written, so a bad date leaves every criterion as it was.
                birthdate = DateHelper.convertToSystemDateFormat(this.txtBirthdate.Text.Trim());
            }
            catch (FormatException)
            {
                // Today's date in the user's format shows the pattern the user is expected to
                // type.
                this.lblStatus.Text = "The date of birth is not a valid date (" + DateHelper.convertToUserDateFormat(DateTime.Today) + ").";
                return;
            }
            NordeVia.PatientServices.PatientVO criteria = this.main.patientSearchCE;
            criteria.firstName = this.txtFirstName.Text.Trim();
            criteria.middleName = this.txtMiddleName.Text.Trim();
            criteria.lastName = this.txtLastName.Text.Trim();
            criteria.birthdate = birthdate;
            criteria.patientNbr = this.txtPatientNbr.Text.Trim();
            criteria.email = this.txtEmail.Text.Trim();
            base.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtFirstName = new TextBox();
            this.txtMiddleName = new TextBox();
            this.txtLastName = new TextBox();
            this.txtBirthdate = new TextBox();
            this.txtPatientNbr = new TextBox();
            this.txtEmail = new TextBox();
            this.lblStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.txtFirstName.Name = "txtFirstName";
            this.txtMiddleName.Name = "txtMiddleName";
            this.txtLastName.Name = "txtLastName";
            this.txtBirthdate.Name = "txtBirthdate";
            this.txtPatientNbr.Name = "txtPatientNbr";
            this.txtEmail.Name = "txtEmail";
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            DialogLayout.addRow(this, 0, "First Name:", this.txtFirstName);
            DialogLayout.addRow(this, 1, "Middle Name:", this.txtMiddleName);
            DialogLayout.addRow(this, 2, "Last Name:", this.txtLastName);
            DialogLayout.addRow(this, 3, "Date of Birth:", this.txtBirthdate);
            DialogLayout.addRow(this, 4, "Patient Number:", this.txtPatientNbr);
            DialogLayout.addRow(this, 5, "Email:", this.txtEmail);
            DialogLayout.finish(this, "Patient Search", 6, this.lblStatus, this.btnOK, this.btnCancel);
            base.Name = "frmCESearch";
            base.Load += new EventHandler(this.frmCESearch_Load);
            base.ResumeLayout(false);
        }
    }
}

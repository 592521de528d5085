namespace NordeVia.PatientServices {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PatientVO : BaseVO {
        
        private int companyIDField;

        private int referralProviderIDField;

        private int primaryProviderIDField;

        private int primaryUserIDField;

        private int secondaryUserIDField;

        private int portalClinicIDField;

        private int idField;

        private string guidField;

        private string modifyIDField;

        private System.DateTime modifyDtmField;

        private string firstNameField;

        private string middleNameField;

        private string lastNameField;

        private string preferredNameField;

        private string patientNbrField;

        private string serialNumberHashField;

        private string invoiceNumberHashField;

        private bool deletedField;

        private string emailField;

        private bool doNotEmailField;

        private string email2Field;

        private bool doNotEmail2Field;

        private bool optOutEmailMarketingAutomationField;

        private bool optOutBlueWingField;

        private bool optOutReviewField;

        private string primaryContactField;

        private System.DateTime dateOfBirthField;

        private string birthdateField;

        private string referenceIDField;

        private string titleField;

        private string genderField;

        private string sexField;

        private bool portalEnabledField;

        private string portalGUIDField;

        private bool portalShowResultsField;

        private bool portalShowAppointmentField;

        private bool portalShowAppointmentsField;

        private bool portalShowInvoicesField;

        private bool portalShowInvoicePatientDueField;

        private bool portalShowEducationField;

        private bool portalShowProductsField;

        private bool portalShowFormsField;

        private bool portalShowDocumentsField;

        private bool portalShowClinicField;

        private bool portalShowContactField;

        private bool portalShowVideosField;

        private System.Nullable<System.DateTime> portalVerifiedField;

        private string portalPasswordField;

        private string portalUserIDField;

        private string pictureURLField;

        private string guardianField;

        private string statusField;

        private System.Nullable<int> referralTypeIDField;

        private string referralTypeDescriptionField;

        private string qbCustomerNameField;

        private string maritalStatusField;

        private string employmentStatusField;

        private string employerField;

        private string socialSecurityNumberField;

        private string australiaHSPVoucherNumberField;

        private string employeeNumberField;

        private string suffixField;

        private System.Nullable<System.DateTime> waiverSignedDtmField;

        private System.DateTime createdDtmField;

        private string tagsField;

        private string alertField;

        private string ehrIdField;

        private string amptifyIdField;

        private string hl7PCPField;

        private System.Nullable<int> languageIDField;

        private string hispanicField;

        private string raceListField;

        private string[] tagListField;

        private VisitVO[] visitsField;
        
        public int CompanyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
            }
        }
        
        public int ReferralProviderID {
            get {
                return this.referralProviderIDField;
            }
            set {
                this.referralProviderIDField = value;
            }
        }
        
        public int PrimaryProviderID {
            get {
                return this.primaryProviderIDField;
            }
            set {
                this.primaryProviderIDField = value;
            }
        }
        
        public int PrimaryUserID {
            get {
                return this.primaryUserIDField;
            }
            set {
                this.primaryUserIDField = value;
            }
        }
        
        public int SecondaryUserID {
            get {
                return this.secondaryUserIDField;
            }
            set {
                this.secondaryUserIDField = value;
            }
        }
        
        public int PortalClinicID {
            get {
                return this.portalClinicIDField;
            }
            set {
                this.portalClinicIDField = value;
            }
        }
        
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string modifyID {
            get {
                return this.modifyIDField;
            }
            set {
                this.modifyIDField = value;
            }
        }
        
        public System.DateTime modifyDtm {
            get {
                return this.modifyDtmField;
            }
            set {
                this.modifyDtmField = value;
            }
        }
        
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string middleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }
        
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string preferredName {
            get {
                return this.preferredNameField;
            }
            set {
                this.preferredNameField = value;
            }
        }
        
        public string patientNbr {
            get {
                return this.patientNbrField;
            }
            set {
                this.patientNbrField = value;
            }
        }
        
        public string serialNumberHash {
            get {
                return this.serialNumberHashField;
            }
            set {
                this.serialNumberHashField = value;
            }
        }
        
        public string invoiceNumberHash {
            get {
                return this.invoiceNumberHashField;
            }
            set {
                this.invoiceNumberHashField = value;
            }
        }
        
        public bool deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public bool doNotEmail {
            get {
                return this.doNotEmailField;
            }
            set {
                this.doNotEmailField = value;
            }
        }
        
        public string email2 {
            get {
                return this.email2Field;
            }
            set {
                this.email2Field = value;
            }
        }
        
        public bool doNotEmail2 {
            get {
                return this.doNotEmail2Field;
            }
            set {
                this.doNotEmail2Field = value;
            }
        }
        
        public bool optOutEmailMarketingAutomation {
            get {
                return this.optOutEmailMarketingAutomationField;
            }
            set {
                this.optOutEmailMarketingAutomationField = value;
            }
        }
        
        public bool optOutBlueWing {
            get {
                return this.optOutBlueWingField;
            }
            set {
                this.optOutBlueWingField = value;
            }
        }
        
        public bool optOutReview {
            get {
                return this.optOutReviewField;
            }
            set {
                this.optOutReviewField = value;
            }
        }
        
        public string primaryContact {
            get {
                return this.primaryContactField;
            }
            set {
                this.primaryContactField = value;
            }
        }
        
        public System.DateTime dateOfBirth {
            get {
                return this.dateOfBirthField;
            }
            set {
                this.dateOfBirthField = value;
            }
        }
        
        public string birthdate {
            get {
                return this.birthdateField;
            }
            set {
                this.birthdateField = value;
            }
        }
        
        public string referenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        public string sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
        
        public bool portalEnabled {
            get {
                return this.portalEnabledField;
            }
            set {
                this.portalEnabledField = value;
            }
        }
        
        public string portalGUID {
            get {
                return this.portalGUIDField;
            }
            set {
                this.portalGUIDField = value;
            }
        }
        
        public bool portalShowResults {
            get {
                return this.portalShowResultsField;
            }
            set {
                this.portalShowResultsField = value;
            }
        }
        
        public bool portalShowAppointment {
            get {
                return this.portalShowAppointmentField;
            }
            set {
                this.portalShowAppointmentField = value;
            }
        }
        
        public bool portalShowAppointments {
            get {
                return this.portalShowAppointmentsField;
            }
            set {
                this.portalShowAppointmentsField = value;
            }
        }
        
        public bool portalShowInvoices {
            get {
                return this.portalShowInvoicesField;
            }
            set {
                this.portalShowInvoicesField = value;
            }
        }
        
        public bool portalShowInvoicePatientDue {
            get {
                return this.portalShowInvoicePatientDueField;
            }
            set {
                this.portalShowInvoicePatientDueField = value;
            }
        }
        
        public bool portalShowEducation {
            get {
                return this.portalShowEducationField;
            }
            set {
                this.portalShowEducationField = value;
            }
        }
        
        public bool portalShowProducts {
            get {
                return this.portalShowProductsField;
            }
            set {
                this.portalShowProductsField = value;
            }
        }
        
        public bool portalShowForms {
            get {
                return this.portalShowFormsField;
            }
            set {
                this.portalShowFormsField = value;
            }
        }
        
        public bool portalShowDocuments {
            get {
                return this.portalShowDocumentsField;
            }
            set {
                this.portalShowDocumentsField = value;
            }
        }
        
        public bool portalShowClinic {
            get {
                return this.portalShowClinicField;
            }
            set {
                this.portalShowClinicField = value;
            }
        }
        
        public bool portalShowContact {
            get {
                return this.portalShowContactField;
            }
            set {
                this.portalShowContactField = value;
            }
        }
        
        public bool portalShowVideos {
            get {
                return this.portalShowVideosField;
            }
            set {
                this.portalShowVideosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> portalVerified {
            get {
                return this.portalVerifiedField;
            }
            set {
                this.portalVerifiedField = value;
            }
        }
        
        public string portalPassword {
            get {
                return this.portalPasswordField;
            }
            set {
                this.portalPasswordField = value;
            }
        }
        
        public string portalUserID {
            get {
                return this.portalUserIDField;
            }
            set {
                this.portalUserIDField = value;
            }
        }
        
        public string pictureURL {
            get {
                return this.pictureURLField;
            }
            set {
                this.pictureURLField = value;
            }
        }
        
        public string guardian {
            get {
                return this.guardianField;
            }
            set {
                this.guardianField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> referralTypeID {
            get {
                return this.referralTypeIDField;
            }
            set {
                this.referralTypeIDField = value;
            }
        }
        
        public string referralTypeDescription {
            get {
                return this.referralTypeDescriptionField;
            }
            set {
                this.referralTypeDescriptionField = value;
            }
        }
        
        public string qbCustomerName {
            get {
                return this.qbCustomerNameField;
            }
            set {
                this.qbCustomerNameField = value;
            }
        }
        
        public string maritalStatus {
            get {
                return this.maritalStatusField;
            }
            set {
                this.maritalStatusField = value;
            }
        }
        
        public string employmentStatus {
            get {
                return this.employmentStatusField;
            }
            set {
                this.employmentStatusField = value;
            }
        }
        
        public string employer {
            get {
                return this.employerField;
            }
            set {
                this.employerField = value;
            }
        }
        
        public string socialSecurityNumber {
            get {
                return this.socialSecurityNumberField;
            }
            set {
                this.socialSecurityNumberField = value;
            }
        }
        
        public string australiaHSPVoucherNumber {
            get {
                return this.australiaHSPVoucherNumberField;
            }
            set {
                this.australiaHSPVoucherNumberField = value;
            }
        }
        
        public string employeeNumber {
            get {
                return this.employeeNumberField;
            }
            set {
                this.employeeNumberField = value;
            }
        }
        
        public string suffix {
            get {
                return this.suffixField;
            }
            set {
                this.suffixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> waiverSignedDtm {
            get {
                return this.waiverSignedDtmField;
            }
            set {
                this.waiverSignedDtmField = value;
            }
        }
        
        public System.DateTime createdDtm {
            get {
                return this.createdDtmField;
            }
            set {
                this.createdDtmField = value;
            }
        }
        
        public string tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public string alert {
            get {
                return this.alertField;
            }
            set {
                this.alertField = value;
            }
        }
        
        public string ehrId {
            get {
                return this.ehrIdField;
            }
            set {
                this.ehrIdField = value;
            }
        }
        
        public string amptifyId {
            get {
                return this.amptifyIdField;
            }
            set {
                this.amptifyIdField = value;
            }
        }
        
        public string hl7PCP {
            get {
                return this.hl7PCPField;
            }
            set {
                this.hl7PCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> languageID {
            get {
                return this.languageIDField;
            }
            set {
                this.languageIDField = value;
            }
        }
        
        public string hispanic {
            get {
                return this.hispanicField;
            }
            set {
                this.hispanicField = value;
            }
        }
        
        public string raceList {
            get {
                return this.raceListField;
            }
            set {
                this.raceListField = value;
            }
        }
        
        public string[] tagList {
            get {
                return this.tagListField;
            }
            set {
                this.tagListField = value;
            }
        }
        
        public VisitVO[] visits {
            get {
                return this.visitsField;
            }
            set {
                this.visitsField = value;
            }
        }
    }
}

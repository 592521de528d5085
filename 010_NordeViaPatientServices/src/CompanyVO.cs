namespace NordeVia.PatientServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CompanyVO : BaseVO {
        
        private EhrCompanyVO ehrField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string licenseField;
        
        private StatusCode statusField;
        
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string emailField;
        
        private string phoneField;
        
        private string faxField;
        
        private string contactFirstNameField;
        
        private string contactLastNameField;
        
        private System.DateTime signupDtmField;
        
        private Scope templateScopeField;
        
        private Scope physicianScopeField;
        
        private Scope commissionScopeField;
        
        private int discountField;
        
        private bool omsEnabledField;
        
        private bool noahBusinessSystemEnabledField;
        
        private bool googleCalendarEnabledField;
        
        private bool enhancedPasswordSecurityField;
        
        private int passwordResetDaysField;

        private int sessionTimeoutMinsField;

        private bool lineItemSyncField;

        private bool monthlyBillableField;

        private bool ssnDisplayField;

        private bool legacyPricingField;

        private decimal adjustmentAmountField;

        private string reportFooterTypeField;

        private string salesForceAccountField;

        private string billingCommentsField;

        private decimal salesForceBillableField;

        private decimal quickBooksPaidField;

        private string phoneFormatField;

        private string ssnFormatField;

        private string quickBooksFormatField;

        private System.Nullable<int> gatherUpClientIDField;

        private CompanyReferenceVO referenceField;

        private CountryVO countryField;

        private OfficeManagementSystemVO officeManagementSystemField;

        private int defaultClinicIDField;

        private bool universityAllianceField;

        private string profReportVersionField;

        private EhrCompanyVO ehrField1;

        public EhrCompanyVO Ehr {
            get {
                return this.ehrField;
            }
            set {
                this.ehrField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string license {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        public StatusCode status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        public string address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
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
        
        public string phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public string contactFirstName {
            get {
                return this.contactFirstNameField;
            }
            set {
                this.contactFirstNameField = value;
            }
        }
        
        public string contactLastName {
            get {
                return this.contactLastNameField;
            }
            set {
                this.contactLastNameField = value;
            }
        }
        
        public System.DateTime signupDtm {
            get {
                return this.signupDtmField;
            }
            set {
                this.signupDtmField = value;
            }
        }
        
        public Scope templateScope {
            get {
                return this.templateScopeField;
            }
            set {
                this.templateScopeField = value;
            }
        }
        
        public Scope physicianScope {
            get {
                return this.physicianScopeField;
            }
            set {
                this.physicianScopeField = value;
            }
        }
        
        public Scope commissionScope {
            get {
                return this.commissionScopeField;
            }
            set {
                this.commissionScopeField = value;
            }
        }
        
        public int discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        public bool omsEnabled {
            get {
                return this.omsEnabledField;
            }
            set {
                this.omsEnabledField = value;
            }
        }
        
        public bool noahBusinessSystemEnabled {
            get {
                return this.noahBusinessSystemEnabledField;
            }
            set {
                this.noahBusinessSystemEnabledField = value;
            }
        }
        
        public bool googleCalendarEnabled {
            get {
                return this.googleCalendarEnabledField;
            }
            set {
                this.googleCalendarEnabledField = value;
            }
        }
        
        public bool enhancedPasswordSecurity {
            get {
                return this.enhancedPasswordSecurityField;
            }
            set {
                this.enhancedPasswordSecurityField = value;
            }
        }
        
        public int passwordResetDays {
            get {
                return this.passwordResetDaysField;
            }
            set {
                this.passwordResetDaysField = value;
            }
        }
        
        public int sessionTimeoutMins {
            get {
                return this.sessionTimeoutMinsField;
            }
            set {
                this.sessionTimeoutMinsField = value;
            }
        }
        
        public bool lineItemSync {
            get {
                return this.lineItemSyncField;
            }
            set {
                this.lineItemSyncField = value;
            }
        }
        
        public bool monthlyBillable {
            get {
                return this.monthlyBillableField;
            }
            set {
                this.monthlyBillableField = value;
            }
        }
        
        public bool ssnDisplay {
            get {
                return this.ssnDisplayField;
            }
            set {
                this.ssnDisplayField = value;
            }
        }
        
        public bool legacyPricing {
            get {
                return this.legacyPricingField;
            }
            set {
                this.legacyPricingField = value;
            }
        }
        
        public decimal adjustmentAmount {
            get {
                return this.adjustmentAmountField;
            }
            set {
                this.adjustmentAmountField = value;
            }
        }
        
        public string reportFooterType {
            get {
                return this.reportFooterTypeField;
            }
            set {
                this.reportFooterTypeField = value;
            }
        }
        
        public string salesForceAccount {
            get {
                return this.salesForceAccountField;
            }
            set {
                this.salesForceAccountField = value;
            }
        }
        
        public string billingComments {
            get {
                return this.billingCommentsField;
            }
            set {
                this.billingCommentsField = value;
            }
        }
        
        public decimal salesForceBillable {
            get {
                return this.salesForceBillableField;
            }
            set {
                this.salesForceBillableField = value;
            }
        }
        
        public decimal quickBooksPaid {
            get {
                return this.quickBooksPaidField;
            }
            set {
                this.quickBooksPaidField = value;
            }
        }
        
        public string phoneFormat {
            get {
                return this.phoneFormatField;
            }
            set {
                this.phoneFormatField = value;
            }
        }
        
        public string ssnFormat {
            get {
                return this.ssnFormatField;
            }
            set {
                this.ssnFormatField = value;
            }
        }
        
        public string quickBooksFormat {
            get {
                return this.quickBooksFormatField;
            }
            set {
                this.quickBooksFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> gatherUpClientID {
            get {
                return this.gatherUpClientIDField;
            }
            set {
                this.gatherUpClientIDField = value;
            }
        }
        
        public CompanyReferenceVO reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public CountryVO country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        public OfficeManagementSystemVO officeManagementSystem {
            get {
                return this.officeManagementSystemField;
            }
            set {
                this.officeManagementSystemField = value;
            }
        }
        
        public int defaultClinicID {
            get {
                return this.defaultClinicIDField;
            }
            set {
                this.defaultClinicIDField = value;
            }
        }
        
        public bool universityAlliance {
            get {
                return this.universityAllianceField;
            }
            set {
                this.universityAllianceField = value;
            }
        }
        
        public string profReportVersion {
            get {
                return this.profReportVersionField;
            }
            set {
                this.profReportVersionField = value;
            }
        }
        
        public EhrCompanyVO ehr {
            get {
                return this.ehrField1;
            }
            set {
                this.ehrField1 = value;
            }
        }
    }
}

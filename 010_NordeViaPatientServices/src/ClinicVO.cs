namespace NordeVia.PatientServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ClinicVO : BaseVO {
        
        private int companyIDField;
        
        private int idField;

        private CompanyVO companyField;

        private string nameField;
        
        private string descriptionField;
        
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string siteURLField;
        
        private string australiaABNNumberField;
        
        private string timeZoneField;
        
        private string phoneField;
        
        private string faxField;
        
        private string logoURLField;
        
        private string letterHeadURLField;
        
        private string userListField;
        
        private string scheduleListField;
        
        private string invoiceListField;
        
        private string manufacturerListField;
        
        private string referenceIDField;
        
        private string contactEmailField;
        
        private string contactEmailDescriptionField;
        
        private string contactEmailDisclaimerField;
        
        private string portalMenuOrientationField;
        
        private string portalURLField;
        
        private bool enabledField;
        
        private bool hasTemplatesField;
        
        private bool noahCloudEnabledField;
        
        private decimal fteField;
        
        private int invoiceStartNumberField;
        
        private bool invoiceNumberLockField;
        
        private bool schedulePhoneRequiredField;
        
        private string leadEmailsField;
        
        private string invoiceLockTypeField;
        
        private System.Nullable<System.DateTime> invoiceLockDateField;
        
        private string invoiceDueDaysField;
        
        private System.Nullable<int> invoiceStatusIDField;
        
        private bool amclassEnabledField;
        
        private System.Nullable<int> defaultTaxIDField;
        
        private bool applyPaymentsField;
        
        private bool setIsClaimsField;
        
        private bool setInsuranceResponsibilityField;
        
        private bool setQuoteDateField;
        
        private bool ldCostDisplayField;
        
        private bool teleHealthField;
        
        private PatientSettingsVO patientSettingsField;
        
        private QuickBooksVO quickBooksField;
        
        private XeroVO xeroField;
        
        private ChargeItProVO chargeItProField;
        
        private AllWellVO allWellField;
        
        private ReviewWaveVO reviewWaveField;
        
        private GatherUpVO gatherUpField;
        
        private PodiumVO podiumField;
        
        private IdentifierVO identifierField;
        
        private TwilioVO twilioField;
        
        private FaxClinicVO faxClinicField;
        
        private CallTrackingVO callTrackingField;
        
        private ClaimJobVO claimJobField;
        
        private AcuityCalendarVO acuityCalendarField;
        
        private OnlineCalendarClinicVO onlineCalendarField;
        
        private AddressWindowVO invoiceReturnWindowField;
        
        private AddressWindowVO invoiceAddressWindowField;
        
        private CaptionCallClinicVO captionCallField;
        
        private SprintCapTelClinicVO sprintCapTelField;
        
        private HamiltonCapTelClinicVO hamiltonCapTelField;
        
        private ClearCaptionsClinicVO clearCaptionsField;
        
        private FiveKeysVO fiveKeysField;
        
        private string advancedKiosksApiKeyField;
        
        private bool emailLinkClickTrackingEnabledField;
        
        private bool blueWingEnabledField;
        
        private string typeField;
        
        private string claimsClaimMdAccountKeyField;
        
        private string claimsClaimMdLastResponseIdField;
        
        private System.Nullable<int> claimRemittanceAdjustmentItemIDField;
        
        private System.Nullable<int> claimRemittanceAdjustmentTypeIDField;
        
        private System.Nullable<int> claimRemittancePayerTypeIDField;
        
        private bool claimRemittanceSyncEnabledField;
        
        private bool claimRemittanceZeroPaymentsField;
        
        private System.Nullable<System.DateTime> deviceFittingLockDateField;
        
        private string deviceFittingLockTypeField;
        
        private string ehrIdField;
        
        private string appointmentInstructionsField;
        
        private int appointmentReminderField;

        private AmptifyVO amptifyField;

        public override string ToString() {
            return this.name;
        }

        public int CompanyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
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
        
        public CompanyVO company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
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
        
        public string siteURL {
            get {
                return this.siteURLField;
            }
            set {
                this.siteURLField = value;
            }
        }
        
        public string australiaABNNumber {
            get {
                return this.australiaABNNumberField;
            }
            set {
                this.australiaABNNumberField = value;
            }
        }
        
        public string timeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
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
        
        public string logoURL {
            get {
                return this.logoURLField;
            }
            set {
                this.logoURLField = value;
            }
        }
        
        public string letterHeadURL {
            get {
                return this.letterHeadURLField;
            }
            set {
                this.letterHeadURLField = value;
            }
        }
        
        public string userList {
            get {
                return this.userListField;
            }
            set {
                this.userListField = value;
            }
        }
        
        public string scheduleList {
            get {
                return this.scheduleListField;
            }
            set {
                this.scheduleListField = value;
            }
        }
        
        public string invoiceList {
            get {
                return this.invoiceListField;
            }
            set {
                this.invoiceListField = value;
            }
        }
        
        public string manufacturerList {
            get {
                return this.manufacturerListField;
            }
            set {
                this.manufacturerListField = value;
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
        
        public string contactEmail {
            get {
                return this.contactEmailField;
            }
            set {
                this.contactEmailField = value;
            }
        }
        
        public string contactEmailDescription {
            get {
                return this.contactEmailDescriptionField;
            }
            set {
                this.contactEmailDescriptionField = value;
            }
        }
        
        public string contactEmailDisclaimer {
            get {
                return this.contactEmailDisclaimerField;
            }
            set {
                this.contactEmailDisclaimerField = value;
            }
        }
        
        public string portalMenuOrientation {
            get {
                return this.portalMenuOrientationField;
            }
            set {
                this.portalMenuOrientationField = value;
            }
        }
        
        public string portalURL {
            get {
                return this.portalURLField;
            }
            set {
                this.portalURLField = value;
            }
        }
        
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        public bool hasTemplates {
            get {
                return this.hasTemplatesField;
            }
            set {
                this.hasTemplatesField = value;
            }
        }
        
        public bool noahCloudEnabled {
            get {
                return this.noahCloudEnabledField;
            }
            set {
                this.noahCloudEnabledField = value;
            }
        }
        
        public decimal fte {
            get {
                return this.fteField;
            }
            set {
                this.fteField = value;
            }
        }
        
        public int invoiceStartNumber {
            get {
                return this.invoiceStartNumberField;
            }
            set {
                this.invoiceStartNumberField = value;
            }
        }
        
        public bool invoiceNumberLock {
            get {
                return this.invoiceNumberLockField;
            }
            set {
                this.invoiceNumberLockField = value;
            }
        }
        
        public bool schedulePhoneRequired {
            get {
                return this.schedulePhoneRequiredField;
            }
            set {
                this.schedulePhoneRequiredField = value;
            }
        }
        
        public string leadEmails {
            get {
                return this.leadEmailsField;
            }
            set {
                this.leadEmailsField = value;
            }
        }
        
        public string invoiceLockType {
            get {
                return this.invoiceLockTypeField;
            }
            set {
                this.invoiceLockTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> invoiceLockDate {
            get {
                return this.invoiceLockDateField;
            }
            set {
                this.invoiceLockDateField = value;
            }
        }
        
        public string invoiceDueDays {
            get {
                return this.invoiceDueDaysField;
            }
            set {
                this.invoiceDueDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> invoiceStatusID {
            get {
                return this.invoiceStatusIDField;
            }
            set {
                this.invoiceStatusIDField = value;
            }
        }
        
        public bool amclassEnabled {
            get {
                return this.amclassEnabledField;
            }
            set {
                this.amclassEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> defaultTaxID {
            get {
                return this.defaultTaxIDField;
            }
            set {
                this.defaultTaxIDField = value;
            }
        }
        
        public bool applyPayments {
            get {
                return this.applyPaymentsField;
            }
            set {
                this.applyPaymentsField = value;
            }
        }
        
        public bool setIsClaims {
            get {
                return this.setIsClaimsField;
            }
            set {
                this.setIsClaimsField = value;
            }
        }
        
        public bool setInsuranceResponsibility {
            get {
                return this.setInsuranceResponsibilityField;
            }
            set {
                this.setInsuranceResponsibilityField = value;
            }
        }
        
        public bool setQuoteDate {
            get {
                return this.setQuoteDateField;
            }
            set {
                this.setQuoteDateField = value;
            }
        }
        
        public bool ldCostDisplay {
            get {
                return this.ldCostDisplayField;
            }
            set {
                this.ldCostDisplayField = value;
            }
        }
        
        public bool teleHealth {
            get {
                return this.teleHealthField;
            }
            set {
                this.teleHealthField = value;
            }
        }
        
        public PatientSettingsVO patientSettings {
            get {
                return this.patientSettingsField;
            }
            set {
                this.patientSettingsField = value;
            }
        }
        
        public QuickBooksVO quickBooks {
            get {
                return this.quickBooksField;
            }
            set {
                this.quickBooksField = value;
            }
        }
        
        public XeroVO xero {
            get {
                return this.xeroField;
            }
            set {
                this.xeroField = value;
            }
        }
        
        public ChargeItProVO chargeItPro {
            get {
                return this.chargeItProField;
            }
            set {
                this.chargeItProField = value;
            }
        }
        
        public AllWellVO allWell {
            get {
                return this.allWellField;
            }
            set {
                this.allWellField = value;
            }
        }
        
        public ReviewWaveVO reviewWave {
            get {
                return this.reviewWaveField;
            }
            set {
                this.reviewWaveField = value;
            }
        }
        
        public GatherUpVO gatherUp {
            get {
                return this.gatherUpField;
            }
            set {
                this.gatherUpField = value;
            }
        }
        
        public PodiumVO podium {
            get {
                return this.podiumField;
            }
            set {
                this.podiumField = value;
            }
        }
        
        public IdentifierVO identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        public TwilioVO twilio {
            get {
                return this.twilioField;
            }
            set {
                this.twilioField = value;
            }
        }
        
        public FaxClinicVO faxClinic {
            get {
                return this.faxClinicField;
            }
            set {
                this.faxClinicField = value;
            }
        }
        
        public CallTrackingVO callTracking {
            get {
                return this.callTrackingField;
            }
            set {
                this.callTrackingField = value;
            }
        }
        
        public ClaimJobVO claimJob {
            get {
                return this.claimJobField;
            }
            set {
                this.claimJobField = value;
            }
        }
        
        public AcuityCalendarVO acuityCalendar {
            get {
                return this.acuityCalendarField;
            }
            set {
                this.acuityCalendarField = value;
            }
        }
        
        public OnlineCalendarClinicVO onlineCalendar {
            get {
                return this.onlineCalendarField;
            }
            set {
                this.onlineCalendarField = value;
            }
        }
        
        public AddressWindowVO invoiceReturnWindow {
            get {
                return this.invoiceReturnWindowField;
            }
            set {
                this.invoiceReturnWindowField = value;
            }
        }
        
        public AddressWindowVO invoiceAddressWindow {
            get {
                return this.invoiceAddressWindowField;
            }
            set {
                this.invoiceAddressWindowField = value;
            }
        }
        
        public CaptionCallClinicVO captionCall {
            get {
                return this.captionCallField;
            }
            set {
                this.captionCallField = value;
            }
        }
        
        public SprintCapTelClinicVO sprintCapTel {
            get {
                return this.sprintCapTelField;
            }
            set {
                this.sprintCapTelField = value;
            }
        }
        
        public HamiltonCapTelClinicVO hamiltonCapTel {
            get {
                return this.hamiltonCapTelField;
            }
            set {
                this.hamiltonCapTelField = value;
            }
        }
        
        public ClearCaptionsClinicVO clearCaptions {
            get {
                return this.clearCaptionsField;
            }
            set {
                this.clearCaptionsField = value;
            }
        }
        
        public FiveKeysVO fiveKeys {
            get {
                return this.fiveKeysField;
            }
            set {
                this.fiveKeysField = value;
            }
        }
        
        public string advancedKiosksApiKey {
            get {
                return this.advancedKiosksApiKeyField;
            }
            set {
                this.advancedKiosksApiKeyField = value;
            }
        }
        
        public bool emailLinkClickTrackingEnabled {
            get {
                return this.emailLinkClickTrackingEnabledField;
            }
            set {
                this.emailLinkClickTrackingEnabledField = value;
            }
        }
        
        public bool blueWingEnabled {
            get {
                return this.blueWingEnabledField;
            }
            set {
                this.blueWingEnabledField = value;
            }
        }
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string claimsClaimMdAccountKey {
            get {
                return this.claimsClaimMdAccountKeyField;
            }
            set {
                this.claimsClaimMdAccountKeyField = value;
            }
        }
        
        public string claimsClaimMdLastResponseId {
            get {
                return this.claimsClaimMdLastResponseIdField;
            }
            set {
                this.claimsClaimMdLastResponseIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> claimRemittanceAdjustmentItemID {
            get {
                return this.claimRemittanceAdjustmentItemIDField;
            }
            set {
                this.claimRemittanceAdjustmentItemIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> claimRemittanceAdjustmentTypeID {
            get {
                return this.claimRemittanceAdjustmentTypeIDField;
            }
            set {
                this.claimRemittanceAdjustmentTypeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> claimRemittancePayerTypeID {
            get {
                return this.claimRemittancePayerTypeIDField;
            }
            set {
                this.claimRemittancePayerTypeIDField = value;
            }
        }
        
        public bool claimRemittanceSyncEnabled {
            get {
                return this.claimRemittanceSyncEnabledField;
            }
            set {
                this.claimRemittanceSyncEnabledField = value;
            }
        }
        
        public bool claimRemittanceZeroPayments {
            get {
                return this.claimRemittanceZeroPaymentsField;
            }
            set {
                this.claimRemittanceZeroPaymentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> deviceFittingLockDate {
            get {
                return this.deviceFittingLockDateField;
            }
            set {
                this.deviceFittingLockDateField = value;
            }
        }
        
        public string deviceFittingLockType {
            get {
                return this.deviceFittingLockTypeField;
            }
            set {
                this.deviceFittingLockTypeField = value;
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
        
        public string appointmentInstructions {
            get {
                return this.appointmentInstructionsField;
            }
            set {
                this.appointmentInstructionsField = value;
            }
        }
        
        public int appointmentReminder {
            get {
                return this.appointmentReminderField;
            }
            set {
                this.appointmentReminderField = value;
            }
        }
        
        public AmptifyVO amptify {
            get {
                return this.amptifyField;
            }
            set {
                this.amptifyField = value;
            }
        }
    }
}

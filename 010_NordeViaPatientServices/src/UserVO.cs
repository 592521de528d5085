namespace NordeVia.PatientServices {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class UserVO : BaseVO {
        
        private int companyIDField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string passwordField;
        
        private string titleField;
        
        private string emailField;
        
        private string employeeIDField;
        
        private string emailReplyPatientAdminField;
        
        private string emailReplyReportsField;
        
        private string emailReplyQuestionnairesField;
        
        private ProviderTypeVO providerTypeField;
        
        private CompanyVO companyField;
        
        private PhoneCarrierVO smsCarrierField;
        
        private string smsPhoneNbrField;
        
        private int smsNotificationDelayField;
        
        private bool enabledField;
        
        private bool deletedField;
        
        private bool verifiedField;
        
        private string signatureURLField;
        
        private string licenseNbrField;
        
        private string referenceIDField;
        
        private bool hideTemplatesField;
        
        private bool limitVisitAccessField;
        
        private VisitStatusNotificationVO visitStatusNotificationField;
        
        private IdentifierVO renderingProviderField;
        
        private UserInsuranceSettingVO[] insuranceSettingsField;
        
        private string claimsUserIDField;
        
        private string claimsPasswordField;
        
        private string claimsSenderIDField;
        
        private string claimsReceiverIDField;
        
        private string claimsUsageTypeField;
        
        private string financialsAccessField;
        
        private bool notificationPingField;
        
        private string patientDisplayOptionField;
        
        private string skinField;
        
        private string snapshotVersionField;
        
        private string scanVersionField;
        
        private string guidField;
        
        private bool checklistToolbarField;
        
        private bool voipEnabledField;
        
        private System.DateTime createDtmField;
        
        private System.DateTime passwordModifiedDtmField;
        
        private string profilePictureURLField;
        
        private string faxFailEmailField;
        
        private CaptionCallUserVO captionCallField;
        
        private SprintCapTelUserVO sprintCapTelField;
        
        private HamiltonCapTelUserVO hamiltonCapTelField;
        
        private ClearCaptionsUserVO clearCaptionsField;
        
        private FtpUserVO ftpField;
        
        private string ehrIdField;
        
        private OnlineCalendarUserVO onlineCalendarField;
        
        private string twilioIdField;
        
        private System.Nullable<int> userRoleIDField;
        
        private System.Nullable<long> freshDeskContactIDField;
        
        private string australiaHSPPractitionerNumberField;
        
        private System.Nullable<int> localeIDField;
        
        /// <remarks/>
        public int CompanyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
            }
        }
        
        /// <remarks/>
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public string employeeID {
            get {
                return this.employeeIDField;
            }
            set {
                this.employeeIDField = value;
            }
        }
        
        /// <remarks/>
        public string emailReplyPatientAdmin {
            get {
                return this.emailReplyPatientAdminField;
            }
            set {
                this.emailReplyPatientAdminField = value;
            }
        }
        
        /// <remarks/>
        public string emailReplyReports {
            get {
                return this.emailReplyReportsField;
            }
            set {
                this.emailReplyReportsField = value;
            }
        }
        
        /// <remarks/>
        public string emailReplyQuestionnaires {
            get {
                return this.emailReplyQuestionnairesField;
            }
            set {
                this.emailReplyQuestionnairesField = value;
            }
        }
        
        /// <remarks/>
        public ProviderTypeVO providerType {
            get {
                return this.providerTypeField;
            }
            set {
                this.providerTypeField = value;
            }
        }
        
        /// <remarks/>
        public CompanyVO company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        public PhoneCarrierVO smsCarrier {
            get {
                return this.smsCarrierField;
            }
            set {
                this.smsCarrierField = value;
            }
        }
        
        /// <remarks/>
        public string smsPhoneNbr {
            get {
                return this.smsPhoneNbrField;
            }
            set {
                this.smsPhoneNbrField = value;
            }
        }
        
        /// <remarks/>
        public int smsNotificationDelay {
            get {
                return this.smsNotificationDelayField;
            }
            set {
                this.smsNotificationDelayField = value;
            }
        }
        
        /// <remarks/>
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        public bool deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        /// <remarks/>
        public bool verified {
            get {
                return this.verifiedField;
            }
            set {
                this.verifiedField = value;
            }
        }
        
        /// <remarks/>
        public string signatureURL {
            get {
                return this.signatureURLField;
            }
            set {
                this.signatureURLField = value;
            }
        }
        
        /// <remarks/>
        public string licenseNbr {
            get {
                return this.licenseNbrField;
            }
            set {
                this.licenseNbrField = value;
            }
        }
        
        /// <remarks/>
        public string referenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <remarks/>
        public bool hideTemplates {
            get {
                return this.hideTemplatesField;
            }
            set {
                this.hideTemplatesField = value;
            }
        }
        
        /// <remarks/>
        public bool limitVisitAccess {
            get {
                return this.limitVisitAccessField;
            }
            set {
                this.limitVisitAccessField = value;
            }
        }
        
        /// <remarks/>
        public VisitStatusNotificationVO visitStatusNotification {
            get {
                return this.visitStatusNotificationField;
            }
            set {
                this.visitStatusNotificationField = value;
            }
        }
        
        /// <remarks/>
        public IdentifierVO renderingProvider {
            get {
                return this.renderingProviderField;
            }
            set {
                this.renderingProviderField = value;
            }
        }
        
        /// <remarks/>
        public UserInsuranceSettingVO[] insuranceSettings {
            get {
                return this.insuranceSettingsField;
            }
            set {
                this.insuranceSettingsField = value;
            }
        }
        
        /// <remarks/>
        public string claimsUserID {
            get {
                return this.claimsUserIDField;
            }
            set {
                this.claimsUserIDField = value;
            }
        }
        
        /// <remarks/>
        public string claimsPassword {
            get {
                return this.claimsPasswordField;
            }
            set {
                this.claimsPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string claimsSenderID {
            get {
                return this.claimsSenderIDField;
            }
            set {
                this.claimsSenderIDField = value;
            }
        }
        
        /// <remarks/>
        public string claimsReceiverID {
            get {
                return this.claimsReceiverIDField;
            }
            set {
                this.claimsReceiverIDField = value;
            }
        }
        
        /// <remarks/>
        public string claimsUsageType {
            get {
                return this.claimsUsageTypeField;
            }
            set {
                this.claimsUsageTypeField = value;
            }
        }
        
        /// <remarks/>
        public string financialsAccess {
            get {
                return this.financialsAccessField;
            }
            set {
                this.financialsAccessField = value;
            }
        }
        
        /// <remarks/>
        public bool notificationPing {
            get {
                return this.notificationPingField;
            }
            set {
                this.notificationPingField = value;
            }
        }
        
        /// <remarks/>
        public string patientDisplayOption {
            get {
                return this.patientDisplayOptionField;
            }
            set {
                this.patientDisplayOptionField = value;
            }
        }
        
        /// <remarks/>
        public string skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
        
        /// <remarks/>
        public string snapshotVersion {
            get {
                return this.snapshotVersionField;
            }
            set {
                this.snapshotVersionField = value;
            }
        }
        
        /// <remarks/>
        public string scanVersion {
            get {
                return this.scanVersionField;
            }
            set {
                this.scanVersionField = value;
            }
        }
        
        /// <remarks/>
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        /// <remarks/>
        public bool checklistToolbar {
            get {
                return this.checklistToolbarField;
            }
            set {
                this.checklistToolbarField = value;
            }
        }
        
        /// <remarks/>
        public bool voipEnabled {
            get {
                return this.voipEnabledField;
            }
            set {
                this.voipEnabledField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime createDtm {
            get {
                return this.createDtmField;
            }
            set {
                this.createDtmField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime passwordModifiedDtm {
            get {
                return this.passwordModifiedDtmField;
            }
            set {
                this.passwordModifiedDtmField = value;
            }
        }
        
        /// <remarks/>
        public string profilePictureURL {
            get {
                return this.profilePictureURLField;
            }
            set {
                this.profilePictureURLField = value;
            }
        }
        
        /// <remarks/>
        public string faxFailEmail {
            get {
                return this.faxFailEmailField;
            }
            set {
                this.faxFailEmailField = value;
            }
        }
        
        /// <remarks/>
        public CaptionCallUserVO captionCall {
            get {
                return this.captionCallField;
            }
            set {
                this.captionCallField = value;
            }
        }
        
        /// <remarks/>
        public SprintCapTelUserVO sprintCapTel {
            get {
                return this.sprintCapTelField;
            }
            set {
                this.sprintCapTelField = value;
            }
        }
        
        /// <remarks/>
        public HamiltonCapTelUserVO hamiltonCapTel {
            get {
                return this.hamiltonCapTelField;
            }
            set {
                this.hamiltonCapTelField = value;
            }
        }
        
        /// <remarks/>
        public ClearCaptionsUserVO clearCaptions {
            get {
                return this.clearCaptionsField;
            }
            set {
                this.clearCaptionsField = value;
            }
        }
        
        /// <remarks/>
        public FtpUserVO ftp {
            get {
                return this.ftpField;
            }
            set {
                this.ftpField = value;
            }
        }
        
        /// <remarks/>
        public string ehrId {
            get {
                return this.ehrIdField;
            }
            set {
                this.ehrIdField = value;
            }
        }
        
        /// <remarks/>
        public OnlineCalendarUserVO onlineCalendar {
            get {
                return this.onlineCalendarField;
            }
            set {
                this.onlineCalendarField = value;
            }
        }
        
        /// <remarks/>
        public string twilioId {
            get {
                return this.twilioIdField;
            }
            set {
                this.twilioIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> userRoleID {
            get {
                return this.userRoleIDField;
            }
            set {
                this.userRoleIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> freshDeskContactID {
            get {
                return this.freshDeskContactIDField;
            }
            set {
                this.freshDeskContactIDField = value;
            }
        }
        
        /// <remarks/>
        public string australiaHSPPractitionerNumber {
            get {
                return this.australiaHSPPractitionerNumberField;
            }
            set {
                this.australiaHSPPractitionerNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> localeID {
            get {
                return this.localeIDField;
            }
            set {
                this.localeIDField = value;
            }
        }
    }
}

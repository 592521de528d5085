namespace SelveRen.Noah.NoahWebServices {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahActionVO : BaseVO {
        
        private System.Guid actionGUIDField;
        
        /// <remarks/>
        public System.Guid ActionGUID {
            get {
                return this.actionGUIDField;
            }
            set {
                this.actionGUIDField = value;
            }
        }
        
        private int idField;
        
        private int patientIDField;
        
        private int sessionIDField;
        
        private System.Guid actionGUIDField1;
        
        private System.DateTime createDtmField;
        
        private System.DateTime modifyDtmField;
        
        private int userIDField;
        
        private string userInitialsField;
        
        private int moduleIDField;
        
        private short devTypeCodeField;
        
        private short dataTypeCodeField;
        
        private short dataFmtCodeStdField;
        
        private short dataFmtCodePrivField;
        
        private string descriptionField;
        
        private byte[] publicDataField;
        
        private byte[] privateDataField;
        
        private bool removedField;
        
        private bool hiddenField;
        
        private System.DateTime actionGroupDtmField;
        
        private bool isArchivedField;
        
        private bool compressedPublicBlobField;
        
        private bool compressedPrivateBlobField;
        
        private int[] referencesField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int patientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        /// <remarks/>
        public int sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid actionGUID {
            get {
                return this.actionGUIDField1;
            }
            set {
                this.actionGUIDField1 = value;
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
        public System.DateTime modifyDtm {
            get {
                return this.modifyDtmField;
            }
            set {
                this.modifyDtmField = value;
            }
        }
        
        /// <remarks/>
        public int userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public string userInitials {
            get {
                return this.userInitialsField;
            }
            set {
                this.userInitialsField = value;
            }
        }
        
        /// <remarks/>
        public int moduleID {
            get {
                return this.moduleIDField;
            }
            set {
                this.moduleIDField = value;
            }
        }
        
        /// <remarks/>
        public short devTypeCode {
            get {
                return this.devTypeCodeField;
            }
            set {
                this.devTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public short dataTypeCode {
            get {
                return this.dataTypeCodeField;
            }
            set {
                this.dataTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public short dataFmtCodeStd {
            get {
                return this.dataFmtCodeStdField;
            }
            set {
                this.dataFmtCodeStdField = value;
            }
        }
        
        /// <remarks/>
        public short dataFmtCodePriv {
            get {
                return this.dataFmtCodePrivField;
            }
            set {
                this.dataFmtCodePrivField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] publicData {
            get {
                return this.publicDataField;
            }
            set {
                this.publicDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] privateData {
            get {
                return this.privateDataField;
            }
            set {
                this.privateDataField = value;
            }
        }
        
        /// <remarks/>
        public bool removed {
            get {
                return this.removedField;
            }
            set {
                this.removedField = value;
            }
        }
        
        /// <remarks/>
        public bool hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime actionGroupDtm {
            get {
                return this.actionGroupDtmField;
            }
            set {
                this.actionGroupDtmField = value;
            }
        }
        
        /// <remarks/>
        public bool isArchived {
            get {
                return this.isArchivedField;
            }
            set {
                this.isArchivedField = value;
            }
        }
        
        /// <remarks/>
        public bool compressedPublicBlob {
            get {
                return this.compressedPublicBlobField;
            }
            set {
                this.compressedPublicBlobField = value;
            }
        }
        
        /// <remarks/>
        public bool compressedPrivateBlob {
            get {
                return this.compressedPrivateBlobField;
            }
            set {
                this.compressedPrivateBlobField = value;
            }
        }
        
        /// <remarks/>
        public int[] references {
            get {
                return this.referencesField;
            }
            set {
                this.referencesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahUserSetupVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahUnboundActionVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahPreferenceVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahPatientSetupVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahSessionVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahMobileAppVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahManufacturerSetupVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahFastViewVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahDashboardAlertVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahAppPermissionVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoahActionVO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract class BaseVO {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahUserVO {
        
        private System.DateTime createDtmField;
        
        private int idField;
        
        private string initialsField;
        
        private System.DateTime passwordLastChangedDtmField;
        
        private string nameField;
        
        private string passwordField;
        
        private int rightsField;
        
        private bool userActiveField;
        
        private string userNameField;
        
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
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string initials {
            get {
                return this.initialsField;
            }
            set {
                this.initialsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime passwordLastChangedDtm {
            get {
                return this.passwordLastChangedDtmField;
            }
            set {
                this.passwordLastChangedDtmField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        public int rights {
            get {
                return this.rightsField;
            }
            set {
                this.rightsField = value;
            }
        }
        
        /// <remarks/>
        public bool userActive {
            get {
                return this.userActiveField;
            }
            set {
                this.userActiveField = value;
            }
        }
        
        /// <remarks/>
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahPatientResultVO {
        
        private int totalResultsField;
        
        private NoahPatientVO[] patientsField;
        
        /// <remarks/>
        public int totalResults {
            get {
                return this.totalResultsField;
            }
            set {
                this.totalResultsField = value;
            }
        }
        
        /// <remarks/>
        public NoahPatientVO[] patients {
            get {
                return this.patientsField;
            }
            set {
                this.patientsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahPatientVO {
        
        private short activePatientField;
        
        private System.Guid patientGUIDField;
        
        private string patientNoField;
        
        private short genderField;
        
        private System.DateTime birthDateField;
        
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string countryField;
        
        private System.DateTime createDtmField;
        
        private string createdByField;
        
        private System.DateTime modifiedDtmField;
        
        private string titleField;
        
        private string phone1Field;
        
        private string phone2Field;
        
        private string phone3Field;
        
        private string sSNumberField;
        
        private string emailField;
        
        private int idField;
        
        private int companyIDField;
        
        private string firstNameField;
        
        private string middleNameField;
        
        private string lastNameField;
        
        private short activePatientField1;
        
        private System.Guid patientGUIDField1;
        
        private string patientNoField1;
        
        private short genderField1;
        
        private System.DateTime birthDateField1;
        
        private string address1Field1;
        
        private string address2Field1;
        
        private string cityField1;
        
        private string stateField1;
        
        private string zipField1;
        
        private string countryField1;
        
        private System.DateTime createDtmField1;
        
        private string createdByField1;
        
        private System.DateTime modifiedDtmField1;
        
        private string titleField1;
        
        private string phone1Field1;
        
        private string phone2Field1;
        
        private string phone3Field1;
        
        private string ssNumberField;
        
        private string emailField1;
        
        private int totalResultsField;
        
        private NoahSessionVO[] sessionsField;
        
        /// <remarks/>
        public short ActivePatient {
            get {
                return this.activePatientField;
            }
            set {
                this.activePatientField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid PatientGUID {
            get {
                return this.patientGUIDField;
            }
            set {
                this.patientGUIDField = value;
            }
        }
        
        /// <remarks/>
        public string PatientNo {
            get {
                return this.patientNoField;
            }
            set {
                this.patientNoField = value;
            }
        }
        
        /// <remarks/>
        public short Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
            }
        }
        
        /// <remarks/>
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        /// <remarks/>
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        /// <remarks/>
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreateDtm {
            get {
                return this.createDtmField;
            }
            set {
                this.createDtmField = value;
            }
        }
        
        /// <remarks/>
        public string CreatedBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ModifiedDtm {
            get {
                return this.modifiedDtmField;
            }
            set {
                this.modifiedDtmField = value;
            }
        }
        
        /// <remarks/>
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public string Phone1 {
            get {
                return this.phone1Field;
            }
            set {
                this.phone1Field = value;
            }
        }
        
        /// <remarks/>
        public string Phone2 {
            get {
                return this.phone2Field;
            }
            set {
                this.phone2Field = value;
            }
        }
        
        /// <remarks/>
        public string Phone3 {
            get {
                return this.phone3Field;
            }
            set {
                this.phone3Field = value;
            }
        }
        
        /// <remarks/>
        public string SSNumber {
            get {
                return this.sSNumberField;
            }
            set {
                this.sSNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int companyID {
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
        public string middleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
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
        public short activePatient {
            get {
                return this.activePatientField1;
            }
            set {
                this.activePatientField1 = value;
            }
        }
        
        /// <remarks/>
        public System.Guid patientGUID {
            get {
                return this.patientGUIDField1;
            }
            set {
                this.patientGUIDField1 = value;
            }
        }
        
        /// <remarks/>
        public string patientNo {
            get {
                return this.patientNoField1;
            }
            set {
                this.patientNoField1 = value;
            }
        }
        
        /// <remarks/>
        public short gender {
            get {
                return this.genderField1;
            }
            set {
                this.genderField1 = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime birthDate {
            get {
                return this.birthDateField1;
            }
            set {
                this.birthDateField1 = value;
            }
        }
        
        /// <remarks/>
        public string address1 {
            get {
                return this.address1Field1;
            }
            set {
                this.address1Field1 = value;
            }
        }
        
        /// <remarks/>
        public string address2 {
            get {
                return this.address2Field1;
            }
            set {
                this.address2Field1 = value;
            }
        }
        
        /// <remarks/>
        public string city {
            get {
                return this.cityField1;
            }
            set {
                this.cityField1 = value;
            }
        }
        
        /// <remarks/>
        public string state {
            get {
                return this.stateField1;
            }
            set {
                this.stateField1 = value;
            }
        }
        
        /// <remarks/>
        public string zip {
            get {
                return this.zipField1;
            }
            set {
                this.zipField1 = value;
            }
        }
        
        /// <remarks/>
        public string country {
            get {
                return this.countryField1;
            }
            set {
                this.countryField1 = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime createDtm {
            get {
                return this.createDtmField1;
            }
            set {
                this.createDtmField1 = value;
            }
        }
        
        /// <remarks/>
        public string createdBy {
            get {
                return this.createdByField1;
            }
            set {
                this.createdByField1 = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime modifiedDtm {
            get {
                return this.modifiedDtmField1;
            }
            set {
                this.modifiedDtmField1 = value;
            }
        }
        
        /// <remarks/>
        public string title {
            get {
                return this.titleField1;
            }
            set {
                this.titleField1 = value;
            }
        }
        
        /// <remarks/>
        public string phone1 {
            get {
                return this.phone1Field1;
            }
            set {
                this.phone1Field1 = value;
            }
        }
        
        /// <remarks/>
        public string phone2 {
            get {
                return this.phone2Field1;
            }
            set {
                this.phone2Field1 = value;
            }
        }
        
        /// <remarks/>
        public string phone3 {
            get {
                return this.phone3Field1;
            }
            set {
                this.phone3Field1 = value;
            }
        }
        
        /// <remarks/>
        public string ssNumber {
            get {
                return this.ssNumberField;
            }
            set {
                this.ssNumberField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField1;
            }
            set {
                this.emailField1 = value;
            }
        }
        
        /// <remarks/>
        public int totalResults {
            get {
                return this.totalResultsField;
            }
            set {
                this.totalResultsField = value;
            }
        }
        
        /// <remarks/>
        public NoahSessionVO[] sessions {
            get {
                return this.sessionsField;
            }
            set {
                this.sessionsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahSessionVO : BaseVO {
        
        private int idField;
        
        private int companyIDField;
        
        private int patientIDField;
        
        private System.DateTime createDtmField;
        
        private NoahActionVO[] actionsField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int companyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
            }
        }
        
        /// <remarks/>
        public int patientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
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
        public NoahActionVO[] actions {
            get {
                return this.actionsField;
            }
            set {
                this.actionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class NoahUserSetupVO : BaseVO {
        
        private byte[] setupDataField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] setupData {
            get {
                return this.setupDataField;
            }
            set {
                this.setupDataField = value;
            }
        }
    }
}

namespace NordeVia.PatientServices
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EhrCompanyVO
    {
        
        private string typeField;
        
        private string firmField;
        
        private string userIdField;
        
        private string passwordField;
        
        private bool profReportUploadEnabledField;
        
        private bool patientReportUploadEnabledField;
        
        private string profReportUploadPhysTypeField;
        
        private bool chartNoteUploadEnabledField;
        
        private bool chartNoteUploadSummaryField;
        
        private bool formUploadEnabledField;
        
        private bool questionnaireUploadEnabledField;
        
        private bool superBillUploadEnabledField;
        
        private bool staffAIGField;

        private string profReportUploadCategoryField;

        private string patientReportUploadCategoryField;

        private string chartNoteUploadCategoryField;

        private string formUploadCategoryField;

        private string questionnaireUploadCategoryField;

        private bool insurancePoliciesEnabledField;

        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string firm {
            get {
                return this.firmField;
            }
            set {
                this.firmField = value;
            }
        }
        
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public bool profReportUploadEnabled {
            get {
                return this.profReportUploadEnabledField;
            }
            set {
                this.profReportUploadEnabledField = value;
            }
        }
        
        public bool patientReportUploadEnabled {
            get {
                return this.patientReportUploadEnabledField;
            }
            set {
                this.patientReportUploadEnabledField = value;
            }
        }
        
        public string profReportUploadPhysType {
            get {
                return this.profReportUploadPhysTypeField;
            }
            set {
                this.profReportUploadPhysTypeField = value;
            }
        }
        
        public bool chartNoteUploadEnabled {
            get {
                return this.chartNoteUploadEnabledField;
            }
            set {
                this.chartNoteUploadEnabledField = value;
            }
        }
        
        public bool chartNoteUploadSummary {
            get {
                return this.chartNoteUploadSummaryField;
            }
            set {
                this.chartNoteUploadSummaryField = value;
            }
        }
        
        public bool formUploadEnabled {
            get {
                return this.formUploadEnabledField;
            }
            set {
                this.formUploadEnabledField = value;
            }
        }
        
        public bool questionnaireUploadEnabled {
            get {
                return this.questionnaireUploadEnabledField;
            }
            set {
                this.questionnaireUploadEnabledField = value;
            }
        }
        
        public bool superBillUploadEnabled {
            get {
                return this.superBillUploadEnabledField;
            }
            set {
                this.superBillUploadEnabledField = value;
            }
        }
        
        public bool staffAIG {
            get {
                return this.staffAIGField;
            }
            set {
                this.staffAIGField = value;
            }
        }

        public string profReportUploadCategory {
            get {
                return this.profReportUploadCategoryField;
            }
            set {
                this.profReportUploadCategoryField = value;
            }
        }

        public string patientReportUploadCategory {
            get {
                return this.patientReportUploadCategoryField;
            }
            set {
                this.patientReportUploadCategoryField = value;
            }
        }

        public string chartNoteUploadCategory {
            get {
                return this.chartNoteUploadCategoryField;
            }
            set {
                this.chartNoteUploadCategoryField = value;
            }
        }

        public string formUploadCategory {
            get {
                return this.formUploadCategoryField;
            }
            set {
                this.formUploadCategoryField = value;
            }
        }

        public string questionnaireUploadCategory {
            get {
                return this.questionnaireUploadCategoryField;
            }
            set {
                this.questionnaireUploadCategoryField = value;
            }
        }

        public bool insurancePoliciesEnabled {
            get {
                return this.insurancePoliciesEnabledField;
            }
            set {
                this.insurancePoliciesEnabledField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class PatientSettingsVO
    {
        
        private string defaultStatusField;
        
        private string defaultPhoneTypeField;
        
        public string defaultStatus {
            get {
                return this.defaultStatusField;
            }
            set {
                this.defaultStatusField = value;
            }
        }
        
        public string defaultPhoneType {
            get {
                return this.defaultPhoneTypeField;
            }
            set {
                this.defaultPhoneTypeField = value;
            }
        }
    }
}

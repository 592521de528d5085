using System.Xml.Serialization;

namespace NordeVia.PatientServices {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UserSecurityVO {
        
        private bool siteAdminField;
        
        private bool blockWidgetsField;
        
        private string companyAccessField;
        
        private string templateAccessField;
        
        private string patientAccessField;
        
        private string policyAccessField;
        
        private string appointmentAccessField;
        
        private string visitAccessField;
        
        private string questionnaireAccessField;
        
        private int noahAccessField;
        
        private string invoiceAccessField;
        
        private string deviceAccessField;
        
        private string documentAccessField;
        
        private string templateBusinessReportingField;
        
        private string invoiceBusinessReportingField;
        
        private string deviceBusinessReportingField;
        
        private string policyBusinessReportingField;
        
        private string appointmentBusinessReportingField;
        
        /// <remarks/>
        public bool siteAdmin {
            get {
                return this.siteAdminField;
            }
            set {
                this.siteAdminField = value;
            }
        }
        
        /// <remarks/>
        public bool blockWidgets {
            get {
                return this.blockWidgetsField;
            }
            set {
                this.blockWidgetsField = value;
            }
        }
        
        /// <remarks/>
        public string companyAccess {
            get {
                return this.companyAccessField;
            }
            set {
                this.companyAccessField = value;
            }
        }
        
        /// <remarks/>
        public string templateAccess {
            get {
                return this.templateAccessField;
            }
            set {
                this.templateAccessField = value;
            }
        }
        
        /// <remarks/>
        public string patientAccess {
            get {
                return this.patientAccessField;
            }
            set {
                this.patientAccessField = value;
            }
        }
        
        /// <remarks/>
        public string policyAccess {
            get {
                return this.policyAccessField;
            }
            set {
                this.policyAccessField = value;
            }
        }
        
        /// <remarks/>
        public string appointmentAccess {
            get {
                return this.appointmentAccessField;
            }
            set {
                this.appointmentAccessField = value;
            }
        }
        
        /// <remarks/>
        public string visitAccess {
            get {
                return this.visitAccessField;
            }
            set {
                this.visitAccessField = value;
            }
        }
        
        /// <remarks/>
        public string questionnaireAccess {
            get {
                return this.questionnaireAccessField;
            }
            set {
                this.questionnaireAccessField = value;
            }
        }
        
        /// <remarks/>
        public int noahAccess {
            get {
                return this.noahAccessField;
            }
            set {
                this.noahAccessField = value;
            }
        }
        
        /// <remarks/>
        public string invoiceAccess {
            get {
                return this.invoiceAccessField;
            }
            set {
                this.invoiceAccessField = value;
            }
        }
        
        /// <remarks/>
        public string deviceAccess {
            get {
                return this.deviceAccessField;
            }
            set {
                this.deviceAccessField = value;
            }
        }
        
        /// <remarks/>
        public string documentAccess {
            get {
                return this.documentAccessField;
            }
            set {
                this.documentAccessField = value;
            }
        }
        
        /// <remarks/>
        public string templateBusinessReporting {
            get {
                return this.templateBusinessReportingField;
            }
            set {
                this.templateBusinessReportingField = value;
            }
        }
        
        /// <remarks/>
        public string invoiceBusinessReporting {
            get {
                return this.invoiceBusinessReportingField;
            }
            set {
                this.invoiceBusinessReportingField = value;
            }
        }
        
        /// <remarks/>
        public string deviceBusinessReporting {
            get {
                return this.deviceBusinessReportingField;
            }
            set {
                this.deviceBusinessReportingField = value;
            }
        }
        
        /// <remarks/>
        public string policyBusinessReporting {
            get {
                return this.policyBusinessReportingField;
            }
            set {
                this.policyBusinessReportingField = value;
            }
        }
        
        /// <remarks/>
        public string appointmentBusinessReporting {
            get {
                return this.appointmentBusinessReportingField;
            }
            set {
                this.appointmentBusinessReportingField = value;
            }
        }
    }
}

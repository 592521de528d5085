namespace NordeVia.PatientServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class OAEVO {
        
        private int companyIDField;
        
        private int clinicIDField;

        private CompanyVO companyField;

        private ClinicVO clinicField;

        private string modeField;

        private string typeField;

        private string screenField;

        private string[] frequencies6Field;

        private string[] frequencies12Field;

        public int CompanyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
            }
        }
        
        public int ClinicID {
            get {
                return this.clinicIDField;
            }
            set {
                this.clinicIDField = value;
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
        
        public ClinicVO clinic {
            get {
                return this.clinicField;
            }
            set {
                this.clinicField = value;
            }
        }
        
        public string mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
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
        
        public string screen {
            get {
                return this.screenField;
            }
            set {
                this.screenField = value;
            }
        }
        
        public string[] frequencies6 {
            get {
                return this.frequencies6Field;
            }
            set {
                this.frequencies6Field = value;
            }
        }
        
        public string[] frequencies12 {
            get {
                return this.frequencies12Field;
            }
            set {
                this.frequencies12Field = value;
            }
        }

    }
}

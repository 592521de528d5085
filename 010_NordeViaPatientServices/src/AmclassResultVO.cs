namespace NordeVia.PatientServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AmclassResultVO {
        
        private string severityField;
        
        private string configurationField;
        
        private string siteOfLesionField;
        
        private string hearingLossField;
        
        private string speechIntelligibilityIndexPercentField;
        
        private string speechIntelligibilityIndexDBHLField;
        
        private bool setResultsField;
        
        public string severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public string configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        public string siteOfLesion {
            get {
                return this.siteOfLesionField;
            }
            set {
                this.siteOfLesionField = value;
            }
        }
        
        public string hearingLoss {
            get {
                return this.hearingLossField;
            }
            set {
                this.hearingLossField = value;
            }
        }
        
        public string speechIntelligibilityIndexPercent {
            get {
                return this.speechIntelligibilityIndexPercentField;
            }
            set {
                this.speechIntelligibilityIndexPercentField = value;
            }
        }
        
        public string speechIntelligibilityIndexDBHL {
            get {
                return this.speechIntelligibilityIndexDBHLField;
            }
            set {
                this.speechIntelligibilityIndexDBHLField = value;
            }
        }
        
        public bool setResults {
            get {
                return this.setResultsField;
            }
            set {
                this.setResultsField = value;
            }
        }
    }
}

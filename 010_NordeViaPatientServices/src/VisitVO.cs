namespace NordeVia.PatientServices
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class VisitVO : BaseVO
    {
        private int companyIDField;

        private int appointmentIDField;

        private int opportunityReasonIDField;

        private int opportunityInvoiceIDField;

        private int userIDField;

        private int supervisorIDField;

        private int clinicIDField;

        private int secondarySigneeIDField;

        private int idField;

        private CompanyVO companyField;

        private string opportunityStatusField;

        private System.DateTime visitDtmField;

        private string descriptionField;

        private string externalNotesField;

        private string patientSectionField;

        private int patientIDField;

        private PatientVO patientField;

        private UserVO userField;

        private UserVO supervisorField;

        private ClinicVO clinicField;

        private string modifyIDField;

        private System.DateTime modifyDtmField;

        private string historyField;

        private string resultsField;

        private string ccField;

        private AudiogramProfVO leftAudiogramProfField;

        private AudiogramProfVO rightAudiogramProfField;

        private string audiometerField;

        private string profContraTypeField;

        private string scriptStatusField;

        private string calibrationField;

        private string transducerField;

        private string reliabilityField;

        private string testMethodField;

        private string notesField;

        private System.Nullable<System.DateTime> notesSignOffDtmField;

        private System.Nullable<int> notesSignOffUserField;

        private bool wordListBinauralField;

        private bool wordListSpeechBinauralField;

        private string presentationField;

        private string soundFieldSATField;

        private string soundFieldSRTField;

        private string soundFieldMaskingField;

        private string soundFieldMCLField;

        private string soundFieldUCLField;

        private string soundFieldAidedSATField;

        private string soundFieldAidedSRTField;

        private string soundFieldAidedMaskingField;

        private string soundFieldAidedMCLField;

        private string soundFieldAidedUCLField;

        private string speechAudiometrySATField;

        private string speechAudiometrySRTField;

        private string speechAudiometryMaskingField;

        private string speechAudiometryMCLField;

        private string speechAudiometryUCLField;

        private bool quickSINBinauralField;

        private string wordRecognitionStimulus1Field;

        private string wordRecognitionPercent1Field;

        private string wordRecognitionMask1Field;

        private string wordRecognitionStimulus2Field;

        private string wordRecognitionPercent2Field;

        private string wordRecognitionMask2Field;

        private string probeToneField;

        private bool audioField;

        private bool billableField;

        private bool superBillField;

        private bool displayAudiogramProfField;

        private bool displayMaskingProfField;

        private bool displayConfigurationProfField;

        private bool displayTympanometryProfField;

        private string displayTympanogramProfField;

        private bool displaySpeechAudiometryProfField;

        private bool displayAcousticReflexProfField;

        private bool displayWordRecognitionProfField;

        private bool displayPTAProfField;

        private int displayPTAFrequenciesProfField;

        private System.Nullable<decimal> ptaRightField;

        private System.Nullable<decimal> ptaLeftField;

        private bool displayOAEProfField;

        private bool displaySoundFieldProfField;

        private bool displayQuickSINProfField;

        private bool displayDigitalSignatureProfField;

        private bool displayReportDtmProfField;

        private bool displayEmailField;

        private bool displayAudiogramField;

        private bool displayDescriptionField;

        private bool displayRecommendationsField;

        private bool displayNotesField;

        private bool displayDisclaimerField;

        private bool displaySignatureField;

        private bool displayDigitalSignatureField;

        private bool displayPatientInitialsField;

        private bool displayReportDtmField;

        private bool attachmentsDisplayProfField;

        private bool displayEmailProfField;

        private string dateLabelProfField;

        private string displayOrderProfField;

        private bool optimizeRowsProfField;

        private int marginField;

        private int marginProfField;

        private string chartNotesField;

        private string patientReportDtmField;

        private bool patientReportDtmChangedField;

        private string profReportDtmField;

        private bool profReportDtmChangedField;

        private string patientFontField;

        private string profFontField;

        private int patientFontSizeField;

        private int profFontSizeField;

        private string patientTitleField;

        private string profTitleField;

        private string audiogramSizeField;

        private string profAudiogramSizeField;

        private int audiogramTemplateIDField;

        private string patientDisclaimerField;

        private int secondarySigneeTypeIDField;

        private string profAudiogramDisplayModeField;

        private bool displayReportTsField;

        private bool displayReportTsProfField;

        private bool displayPatientSignatureField;

        private string profAnnotationField;

        private string profAnnotationPositionField;

        private string noahActionIDField;

        private bool portalProfReportField;

        private bool portalPatientReportField;

        private bool recordLockedField;

        private bool portalInstructionsDisplayedField;

        private string portalInstructionsField;

        private string patientAudiogramDirectionField;

        private string profAudiogramDirectionField;

        private string characteristicsField;

        private string diagnosisCodesField;

        private string billingCodesField;

        private string quickNotesField;

        private bool medicationsEnteredField;

        private bool pqrsEnabledField;

        private CHECKLIST_STATUS checkListStatusField;

        private bool checkListStatusOverrideField;

        private SENT_STATUS profReportSendStatusField;

        private SENT_STATUS patientReportSendStatusField;

        private SENT_STATUS chartNotesSendStatusField;

        private bool profAudiogramDisplaySplitField;

        private int visitCompareIDField;

        private bool profReportComparisonField;

        private VisitVO[] comparisonVisitsField;

        private string historyTitleField;

        private string resultsTitleField;

        private string recommendationsProfTitleField;

        private string profReportLayoutField;

        private string supervisionModeField;

        private System.Nullable<int> payerTypeIDField;

        /// <remarks/>
        public int CompanyID
        {
            get
            {
                return this.companyIDField;
            }
            set
            {
                this.companyIDField = value;
            }
        }

        /// <remarks/>
        public int AppointmentID
        {
            get
            {
                return this.appointmentIDField;
            }
            set
            {
                this.appointmentIDField = value;
            }
        }

        /// <remarks/>
        public int OpportunityReasonID
        {
            get
            {
                return this.opportunityReasonIDField;
            }
            set
            {
                this.opportunityReasonIDField = value;
            }
        }

        /// <remarks/>
        public int OpportunityInvoiceID
        {
            get
            {
                return this.opportunityInvoiceIDField;
            }
            set
            {
                this.opportunityInvoiceIDField = value;
            }
        }

        /// <remarks/>
        public int UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }

        /// <remarks/>
        public int SupervisorID
        {
            get
            {
                return this.supervisorIDField;
            }
            set
            {
                this.supervisorIDField = value;
            }
        }

        /// <remarks/>
        public int ClinicID
        {
            get
            {
                return this.clinicIDField;
            }
            set
            {
                this.clinicIDField = value;
            }
        }

        /// <remarks/>
        public int SecondarySigneeID
        {
            get
            {
                return this.secondarySigneeIDField;
            }
            set
            {
                this.secondarySigneeIDField = value;
            }
        }

        /// <remarks/>
        public int id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public CompanyVO company
        {
            get
            {
                return this.companyField;
            }
            set
            {
                this.companyField = value;
            }
        }

        /// <remarks/>
        public string opportunityStatus
        {
            get
            {
                return this.opportunityStatusField;
            }
            set
            {
                this.opportunityStatusField = value;
            }
        }

        /// <remarks/>
        public System.DateTime visitDtm
        {
            get
            {
                return this.visitDtmField;
            }
            set
            {
                this.visitDtmField = value;
            }
        }

        /// <remarks/>
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public string externalNotes
        {
            get
            {
                return this.externalNotesField;
            }
            set
            {
                this.externalNotesField = value;
            }
        }

        /// <remarks/>
        public string patientSection
        {
            get
            {
                return this.patientSectionField;
            }
            set
            {
                this.patientSectionField = value;
            }
        }

        /// <remarks/>
        public int patientID
        {
            get
            {
                return this.patientIDField;
            }
            set
            {
                this.patientIDField = value;
            }
        }

        /// <remarks/>
        public PatientVO patient
        {
            get
            {
                return this.patientField;
            }
            set
            {
                this.patientField = value;
            }
        }

        /// <remarks/>
        public UserVO user
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }

        /// <remarks/>
        public UserVO supervisor
        {
            get
            {
                return this.supervisorField;
            }
            set
            {
                this.supervisorField = value;
            }
        }

        /// <remarks/>
        public ClinicVO clinic
        {
            get
            {
                return this.clinicField;
            }
            set
            {
                this.clinicField = value;
            }
        }

        /// <remarks/>
        public string modifyID
        {
            get
            {
                return this.modifyIDField;
            }
            set
            {
                this.modifyIDField = value;
            }
        }

        /// <remarks/>
        public System.DateTime modifyDtm
        {
            get
            {
                return this.modifyDtmField;
            }
            set
            {
                this.modifyDtmField = value;
            }
        }

        /// <remarks/>
        public string history
        {
            get
            {
                return this.historyField;
            }
            set
            {
                this.historyField = value;
            }
        }

        /// <remarks/>
        public string results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }

        /// <remarks/>
        public string cc
        {
            get
            {
                return this.ccField;
            }
            set
            {
                this.ccField = value;
            }
        }

        /// <remarks/>
        public AudiogramProfVO leftAudiogramProf
        {
            get
            {
                return this.leftAudiogramProfField;
            }
            set
            {
                this.leftAudiogramProfField = value;
            }
        }

        /// <remarks/>
        public AudiogramProfVO rightAudiogramProf
        {
            get
            {
                return this.rightAudiogramProfField;
            }
            set
            {
                this.rightAudiogramProfField = value;
            }
        }

        /// <remarks/>
        public string audiometer
        {
            get
            {
                return this.audiometerField;
            }
            set
            {
                this.audiometerField = value;
            }
        }

        /// <remarks/>
        public string profContraType
        {
            get
            {
                return this.profContraTypeField;
            }
            set
            {
                this.profContraTypeField = value;
            }
        }

        /// <remarks/>
        public string scriptStatus
        {
            get
            {
                return this.scriptStatusField;
            }
            set
            {
                this.scriptStatusField = value;
            }
        }

        /// <remarks/>
        public string calibration
        {
            get
            {
                return this.calibrationField;
            }
            set
            {
                this.calibrationField = value;
            }
        }

        /// <remarks/>
        public string transducer
        {
            get
            {
                return this.transducerField;
            }
            set
            {
                this.transducerField = value;
            }
        }

        /// <remarks/>
        public string reliability
        {
            get
            {
                return this.reliabilityField;
            }
            set
            {
                this.reliabilityField = value;
            }
        }

        /// <remarks/>
        public string testMethod
        {
            get
            {
                return this.testMethodField;
            }
            set
            {
                this.testMethodField = value;
            }
        }

        /// <remarks/>
        public string notes
        {
            get
            {
                return this.notesField;
            }
            set
            {
                this.notesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> notesSignOffDtm
        {
            get
            {
                return this.notesSignOffDtmField;
            }
            set
            {
                this.notesSignOffDtmField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> notesSignOffUser
        {
            get
            {
                return this.notesSignOffUserField;
            }
            set
            {
                this.notesSignOffUserField = value;
            }
        }

        /// <remarks/>
        public bool wordListBinaural
        {
            get
            {
                return this.wordListBinauralField;
            }
            set
            {
                this.wordListBinauralField = value;
            }
        }

        /// <remarks/>
        public bool wordListSpeechBinaural
        {
            get
            {
                return this.wordListSpeechBinauralField;
            }
            set
            {
                this.wordListSpeechBinauralField = value;
            }
        }

        /// <remarks/>
        public string presentation
        {
            get
            {
                return this.presentationField;
            }
            set
            {
                this.presentationField = value;
            }
        }

        /// <remarks/>
        public string soundFieldSAT
        {
            get
            {
                return this.soundFieldSATField;
            }
            set
            {
                this.soundFieldSATField = value;
            }
        }

        /// <remarks/>
        public string soundFieldSRT
        {
            get
            {
                return this.soundFieldSRTField;
            }
            set
            {
                this.soundFieldSRTField = value;
            }
        }

        /// <remarks/>
        public string soundFieldMasking
        {
            get
            {
                return this.soundFieldMaskingField;
            }
            set
            {
                this.soundFieldMaskingField = value;
            }
        }

        /// <remarks/>
        public string soundFieldMCL
        {
            get
            {
                return this.soundFieldMCLField;
            }
            set
            {
                this.soundFieldMCLField = value;
            }
        }

        /// <remarks/>
        public string soundFieldUCL
        {
            get
            {
                return this.soundFieldUCLField;
            }
            set
            {
                this.soundFieldUCLField = value;
            }
        }

        /// <remarks/>
        public string soundFieldAidedSAT
        {
            get
            {
                return this.soundFieldAidedSATField;
            }
            set
            {
                this.soundFieldAidedSATField = value;
            }
        }

        /// <remarks/>
        public string soundFieldAidedSRT
        {
            get
            {
                return this.soundFieldAidedSRTField;
            }
            set
            {
                this.soundFieldAidedSRTField = value;
            }
        }

        /// <remarks/>
        public string soundFieldAidedMasking
        {
            get
            {
                return this.soundFieldAidedMaskingField;
            }
            set
            {
                this.soundFieldAidedMaskingField = value;
            }
        }

        /// <remarks/>
        public string soundFieldAidedMCL
        {
            get
            {
                return this.soundFieldAidedMCLField;
            }
            set
            {
                this.soundFieldAidedMCLField = value;
            }
        }

        /// <remarks/>
        public string soundFieldAidedUCL
        {
            get
            {
                return this.soundFieldAidedUCLField;
            }
            set
            {
                this.soundFieldAidedUCLField = value;
            }
        }

        /// <remarks/>
        public string speechAudiometrySAT
        {
            get
            {
                return this.speechAudiometrySATField;
            }
            set
            {
                this.speechAudiometrySATField = value;
            }
        }

        /// <remarks/>
        public string speechAudiometrySRT
        {
            get
            {
                return this.speechAudiometrySRTField;
            }
            set
            {
                this.speechAudiometrySRTField = value;
            }
        }

        /// <remarks/>
        public string speechAudiometryMasking
        {
            get
            {
                return this.speechAudiometryMaskingField;
            }
            set
            {
                this.speechAudiometryMaskingField = value;
            }
        }

        /// <remarks/>
        public string speechAudiometryMCL
        {
            get
            {
                return this.speechAudiometryMCLField;
            }
            set
            {
                this.speechAudiometryMCLField = value;
            }
        }

        /// <remarks/>
        public string speechAudiometryUCL
        {
            get
            {
                return this.speechAudiometryUCLField;
            }
            set
            {
                this.speechAudiometryUCLField = value;
            }
        }

        /// <remarks/>
        public bool quickSINBinaural
        {
            get
            {
                return this.quickSINBinauralField;
            }
            set
            {
                this.quickSINBinauralField = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionStimulus1
        {
            get
            {
                return this.wordRecognitionStimulus1Field;
            }
            set
            {
                this.wordRecognitionStimulus1Field = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionPercent1
        {
            get
            {
                return this.wordRecognitionPercent1Field;
            }
            set
            {
                this.wordRecognitionPercent1Field = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionMask1
        {
            get
            {
                return this.wordRecognitionMask1Field;
            }
            set
            {
                this.wordRecognitionMask1Field = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionStimulus2
        {
            get
            {
                return this.wordRecognitionStimulus2Field;
            }
            set
            {
                this.wordRecognitionStimulus2Field = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionPercent2
        {
            get
            {
                return this.wordRecognitionPercent2Field;
            }
            set
            {
                this.wordRecognitionPercent2Field = value;
            }
        }

        /// <remarks/>
        public string wordRecognitionMask2
        {
            get
            {
                return this.wordRecognitionMask2Field;
            }
            set
            {
                this.wordRecognitionMask2Field = value;
            }
        }

        /// <remarks/>
        public string probeTone
        {
            get
            {
                return this.probeToneField;
            }
            set
            {
                this.probeToneField = value;
            }
        }

        /// <remarks/>
        public bool audio
        {
            get
            {
                return this.audioField;
            }
            set
            {
                this.audioField = value;
            }
        }

        /// <remarks/>
        public bool billable
        {
            get
            {
                return this.billableField;
            }
            set
            {
                this.billableField = value;
            }
        }

        /// <remarks/>
        public bool superBill
        {
            get
            {
                return this.superBillField;
            }
            set
            {
                this.superBillField = value;
            }
        }

        /// <remarks/>
        public bool displayAudiogramProf
        {
            get
            {
                return this.displayAudiogramProfField;
            }
            set
            {
                this.displayAudiogramProfField = value;
            }
        }

        /// <remarks/>
        public bool displayMaskingProf
        {
            get
            {
                return this.displayMaskingProfField;
            }
            set
            {
                this.displayMaskingProfField = value;
            }
        }

        /// <remarks/>
        public bool displayConfigurationProf
        {
            get
            {
                return this.displayConfigurationProfField;
            }
            set
            {
                this.displayConfigurationProfField = value;
            }
        }

        /// <remarks/>
        public bool displayTympanometryProf
        {
            get
            {
                return this.displayTympanometryProfField;
            }
            set
            {
                this.displayTympanometryProfField = value;
            }
        }

        /// <remarks/>
        public string displayTympanogramProf
        {
            get
            {
                return this.displayTympanogramProfField;
            }
            set
            {
                this.displayTympanogramProfField = value;
            }
        }

        /// <remarks/>
        public bool displaySpeechAudiometryProf
        {
            get
            {
                return this.displaySpeechAudiometryProfField;
            }
            set
            {
                this.displaySpeechAudiometryProfField = value;
            }
        }

        /// <remarks/>
        public bool displayAcousticReflexProf
        {
            get
            {
                return this.displayAcousticReflexProfField;
            }
            set
            {
                this.displayAcousticReflexProfField = value;
            }
        }

        /// <remarks/>
        public bool displayWordRecognitionProf
        {
            get
            {
                return this.displayWordRecognitionProfField;
            }
            set
            {
                this.displayWordRecognitionProfField = value;
            }
        }

        /// <remarks/>
        public bool displayPTAProf
        {
            get
            {
                return this.displayPTAProfField;
            }
            set
            {
                this.displayPTAProfField = value;
            }
        }

        /// <remarks/>
        public int displayPTAFrequenciesProf
        {
            get
            {
                return this.displayPTAFrequenciesProfField;
            }
            set
            {
                this.displayPTAFrequenciesProfField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ptaRight
        {
            get
            {
                return this.ptaRightField;
            }
            set
            {
                this.ptaRightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ptaLeft
        {
            get
            {
                return this.ptaLeftField;
            }
            set
            {
                this.ptaLeftField = value;
            }
        }

        /// <remarks/>
        public bool displayOAEProf
        {
            get
            {
                return this.displayOAEProfField;
            }
            set
            {
                this.displayOAEProfField = value;
            }
        }

        /// <remarks/>
        public bool displaySoundFieldProf
        {
            get
            {
                return this.displaySoundFieldProfField;
            }
            set
            {
                this.displaySoundFieldProfField = value;
            }
        }

        /// <remarks/>
        public bool displayQuickSINProf
        {
            get
            {
                return this.displayQuickSINProfField;
            }
            set
            {
                this.displayQuickSINProfField = value;
            }
        }

        /// <remarks/>
        public bool displayDigitalSignatureProf
        {
            get
            {
                return this.displayDigitalSignatureProfField;
            }
            set
            {
                this.displayDigitalSignatureProfField = value;
            }
        }

        /// <remarks/>
        public bool displayReportDtmProf
        {
            get
            {
                return this.displayReportDtmProfField;
            }
            set
            {
                this.displayReportDtmProfField = value;
            }
        }

        /// <remarks/>
        public bool displayEmail
        {
            get
            {
                return this.displayEmailField;
            }
            set
            {
                this.displayEmailField = value;
            }
        }

        /// <remarks/>
        public bool displayAudiogram
        {
            get
            {
                return this.displayAudiogramField;
            }
            set
            {
                this.displayAudiogramField = value;
            }
        }

        /// <remarks/>
        public bool displayDescription
        {
            get
            {
                return this.displayDescriptionField;
            }
            set
            {
                this.displayDescriptionField = value;
            }
        }

        /// <remarks/>
        public bool displayRecommendations
        {
            get
            {
                return this.displayRecommendationsField;
            }
            set
            {
                this.displayRecommendationsField = value;
            }
        }

        /// <remarks/>
        public bool displayNotes
        {
            get
            {
                return this.displayNotesField;
            }
            set
            {
                this.displayNotesField = value;
            }
        }

        /// <remarks/>
        public bool displayDisclaimer
        {
            get
            {
                return this.displayDisclaimerField;
            }
            set
            {
                this.displayDisclaimerField = value;
            }
        }

        /// <remarks/>
        public bool displaySignature
        {
            get
            {
                return this.displaySignatureField;
            }
            set
            {
                this.displaySignatureField = value;
            }
        }

        /// <remarks/>
        public bool displayDigitalSignature
        {
            get
            {
                return this.displayDigitalSignatureField;
            }
            set
            {
                this.displayDigitalSignatureField = value;
            }
        }

        /// <remarks/>
        public bool displayPatientInitials
        {
            get
            {
                return this.displayPatientInitialsField;
            }
            set
            {
                this.displayPatientInitialsField = value;
            }
        }

        /// <remarks/>
        public bool displayReportDtm
        {
            get
            {
                return this.displayReportDtmField;
            }
            set
            {
                this.displayReportDtmField = value;
            }
        }

        /// <remarks/>
        public bool attachmentsDisplayProf
        {
            get
            {
                return this.attachmentsDisplayProfField;
            }
            set
            {
                this.attachmentsDisplayProfField = value;
            }
        }

        /// <remarks/>
        public bool displayEmailProf
        {
            get
            {
                return this.displayEmailProfField;
            }
            set
            {
                this.displayEmailProfField = value;
            }
        }

        /// <remarks/>
        public string dateLabelProf
        {
            get
            {
                return this.dateLabelProfField;
            }
            set
            {
                this.dateLabelProfField = value;
            }
        }

        /// <remarks/>
        public string displayOrderProf
        {
            get
            {
                return this.displayOrderProfField;
            }
            set
            {
                this.displayOrderProfField = value;
            }
        }

        /// <remarks/>
        public bool optimizeRowsProf
        {
            get
            {
                return this.optimizeRowsProfField;
            }
            set
            {
                this.optimizeRowsProfField = value;
            }
        }

        /// <remarks/>
        public int margin
        {
            get
            {
                return this.marginField;
            }
            set
            {
                this.marginField = value;
            }
        }

        /// <remarks/>
        public int marginProf
        {
            get
            {
                return this.marginProfField;
            }
            set
            {
                this.marginProfField = value;
            }
        }

        /// <remarks/>
        public string chartNotes
        {
            get
            {
                return this.chartNotesField;
            }
            set
            {
                this.chartNotesField = value;
            }
        }

        /// <remarks/>
        public string patientReportDtm
        {
            get
            {
                return this.patientReportDtmField;
            }
            set
            {
                this.patientReportDtmField = value;
            }
        }

        /// <remarks/>
        public bool patientReportDtmChanged
        {
            get
            {
                return this.patientReportDtmChangedField;
            }
            set
            {
                this.patientReportDtmChangedField = value;
            }
        }

        /// <remarks/>
        public string profReportDtm
        {
            get
            {
                return this.profReportDtmField;
            }
            set
            {
                this.profReportDtmField = value;
            }
        }

        /// <remarks/>
        public bool profReportDtmChanged
        {
            get
            {
                return this.profReportDtmChangedField;
            }
            set
            {
                this.profReportDtmChangedField = value;
            }
        }

        /// <remarks/>
        public string patientFont
        {
            get
            {
                return this.patientFontField;
            }
            set
            {
                this.patientFontField = value;
            }
        }

        /// <remarks/>
        public string profFont
        {
            get
            {
                return this.profFontField;
            }
            set
            {
                this.profFontField = value;
            }
        }

        /// <remarks/>
        public int patientFontSize
        {
            get
            {
                return this.patientFontSizeField;
            }
            set
            {
                this.patientFontSizeField = value;
            }
        }

        /// <remarks/>
        public int profFontSize
        {
            get
            {
                return this.profFontSizeField;
            }
            set
            {
                this.profFontSizeField = value;
            }
        }

        /// <remarks/>
        public string patientTitle
        {
            get
            {
                return this.patientTitleField;
            }
            set
            {
                this.patientTitleField = value;
            }
        }

        /// <remarks/>
        public string profTitle
        {
            get
            {
                return this.profTitleField;
            }
            set
            {
                this.profTitleField = value;
            }
        }

        /// <remarks/>
        public string audiogramSize
        {
            get
            {
                return this.audiogramSizeField;
            }
            set
            {
                this.audiogramSizeField = value;
            }
        }

        /// <remarks/>
        public string profAudiogramSize
        {
            get
            {
                return this.profAudiogramSizeField;
            }
            set
            {
                this.profAudiogramSizeField = value;
            }
        }

        /// <remarks/>
        public int audiogramTemplateID
        {
            get
            {
                return this.audiogramTemplateIDField;
            }
            set
            {
                this.audiogramTemplateIDField = value;
            }
        }

        /// <remarks/>
        public string patientDisclaimer
        {
            get
            {
                return this.patientDisclaimerField;
            }
            set
            {
                this.patientDisclaimerField = value;
            }
        }

        /// <remarks/>
        public int secondarySigneeTypeID
        {
            get
            {
                return this.secondarySigneeTypeIDField;
            }
            set
            {
                this.secondarySigneeTypeIDField = value;
            }
        }

        /// <remarks/>
        public string profAudiogramDisplayMode
        {
            get
            {
                return this.profAudiogramDisplayModeField;
            }
            set
            {
                this.profAudiogramDisplayModeField = value;
            }
        }

        /// <remarks/>
        public bool displayReportTs
        {
            get
            {
                return this.displayReportTsField;
            }
            set
            {
                this.displayReportTsField = value;
            }
        }

        /// <remarks/>
        public bool displayReportTsProf
        {
            get
            {
                return this.displayReportTsProfField;
            }
            set
            {
                this.displayReportTsProfField = value;
            }
        }

        /// <remarks/>
        public bool displayPatientSignature
        {
            get
            {
                return this.displayPatientSignatureField;
            }
            set
            {
                this.displayPatientSignatureField = value;
            }
        }

        /// <remarks/>
        public string profAnnotation
        {
            get
            {
                return this.profAnnotationField;
            }
            set
            {
                this.profAnnotationField = value;
            }
        }

        /// <remarks/>
        public string profAnnotationPosition
        {
            get
            {
                return this.profAnnotationPositionField;
            }
            set
            {
                this.profAnnotationPositionField = value;
            }
        }

        /// <remarks/>
        public string noahActionID
        {
            get
            {
                return this.noahActionIDField;
            }
            set
            {
                this.noahActionIDField = value;
            }
        }

        /// <remarks/>
        public bool portalProfReport
        {
            get
            {
                return this.portalProfReportField;
            }
            set
            {
                this.portalProfReportField = value;
            }
        }

        /// <remarks/>
        public bool portalPatientReport
        {
            get
            {
                return this.portalPatientReportField;
            }
            set
            {
                this.portalPatientReportField = value;
            }
        }

        /// <remarks/>
        public bool recordLocked
        {
            get
            {
                return this.recordLockedField;
            }
            set
            {
                this.recordLockedField = value;
            }
        }

        /// <remarks/>
        public bool portalInstructionsDisplayed
        {
            get
            {
                return this.portalInstructionsDisplayedField;
            }
            set
            {
                this.portalInstructionsDisplayedField = value;
            }
        }

        /// <remarks/>
        public string portalInstructions
        {
            get
            {
                return this.portalInstructionsField;
            }
            set
            {
                this.portalInstructionsField = value;
            }
        }

        /// <remarks/>
        public string patientAudiogramDirection
        {
            get
            {
                return this.patientAudiogramDirectionField;
            }
            set
            {
                this.patientAudiogramDirectionField = value;
            }
        }

        /// <remarks/>
        public string profAudiogramDirection
        {
            get
            {
                return this.profAudiogramDirectionField;
            }
            set
            {
                this.profAudiogramDirectionField = value;
            }
        }

        /// <remarks/>
        public string characteristics
        {
            get
            {
                return this.characteristicsField;
            }
            set
            {
                this.characteristicsField = value;
            }
        }

        /// <remarks/>
        public string diagnosisCodes
        {
            get
            {
                return this.diagnosisCodesField;
            }
            set
            {
                this.diagnosisCodesField = value;
            }
        }

        /// <remarks/>
        public string billingCodes
        {
            get
            {
                return this.billingCodesField;
            }
            set
            {
                this.billingCodesField = value;
            }
        }

        /// <remarks/>
        public string quickNotes
        {
            get
            {
                return this.quickNotesField;
            }
            set
            {
                this.quickNotesField = value;
            }
        }

        /// <remarks/>
        public bool medicationsEntered
        {
            get
            {
                return this.medicationsEnteredField;
            }
            set
            {
                this.medicationsEnteredField = value;
            }
        }

        /// <remarks/>
        public bool pqrsEnabled
        {
            get
            {
                return this.pqrsEnabledField;
            }
            set
            {
                this.pqrsEnabledField = value;
            }
        }

        /// <remarks/>
        public CHECKLIST_STATUS checkListStatus
        {
            get
            {
                return this.checkListStatusField;
            }
            set
            {
                this.checkListStatusField = value;
            }
        }

        /// <remarks/>
        public bool checkListStatusOverride
        {
            get
            {
                return this.checkListStatusOverrideField;
            }
            set
            {
                this.checkListStatusOverrideField = value;
            }
        }

        /// <remarks/>
        public SENT_STATUS profReportSendStatus
        {
            get
            {
                return this.profReportSendStatusField;
            }
            set
            {
                this.profReportSendStatusField = value;
            }
        }

        /// <remarks/>
        public SENT_STATUS patientReportSendStatus
        {
            get
            {
                return this.patientReportSendStatusField;
            }
            set
            {
                this.patientReportSendStatusField = value;
            }
        }

        /// <remarks/>
        public SENT_STATUS chartNotesSendStatus
        {
            get
            {
                return this.chartNotesSendStatusField;
            }
            set
            {
                this.chartNotesSendStatusField = value;
            }
        }

        /// <remarks/>
        public bool profAudiogramDisplaySplit
        {
            get
            {
                return this.profAudiogramDisplaySplitField;
            }
            set
            {
                this.profAudiogramDisplaySplitField = value;
            }
        }

        /// <remarks/>
        public int visitCompareID
        {
            get
            {
                return this.visitCompareIDField;
            }
            set
            {
                this.visitCompareIDField = value;
            }
        }

        /// <remarks/>
        public bool profReportComparison
        {
            get
            {
                return this.profReportComparisonField;
            }
            set
            {
                this.profReportComparisonField = value;
            }
        }

        /// <remarks/>
        public VisitVO[] comparisonVisits
        {
            get
            {
                return this.comparisonVisitsField;
            }
            set
            {
                this.comparisonVisitsField = value;
            }
        }

        /// <remarks/>
        public string historyTitle
        {
            get
            {
                return this.historyTitleField;
            }
            set
            {
                this.historyTitleField = value;
            }
        }

        /// <remarks/>
        public string resultsTitle
        {
            get
            {
                return this.resultsTitleField;
            }
            set
            {
                this.resultsTitleField = value;
            }
        }

        /// <remarks/>
        public string recommendationsProfTitle
        {
            get
            {
                return this.recommendationsProfTitleField;
            }
            set
            {
                this.recommendationsProfTitleField = value;
            }
        }

        /// <remarks/>
        public string profReportLayout
        {
            get
            {
                return this.profReportLayoutField;
            }
            set
            {
                this.profReportLayoutField = value;
            }
        }

        /// <remarks/>
        public string supervisionMode
        {
            get
            {
                return this.supervisionModeField;
            }
            set
            {
                this.supervisionModeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> payerTypeID
        {
            get
            {
                return this.payerTypeIDField;
            }
            set
            {
                this.payerTypeIDField = value;
            }
        }
    }
}

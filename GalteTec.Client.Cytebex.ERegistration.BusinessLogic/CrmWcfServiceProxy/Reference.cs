namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy {
    using System.Runtime.Serialization;
    using System;
    
    


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreatePatientRegistrationRequest", Namespace="CreatePatientRegistrationRequest")]
    public class CreatePatientRegistrationRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ANAIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CreateAdditionalDeliveryAddressRequest AdditionalDeliveryAddressesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdditionalDetailsField;
        
        private string Address1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AncillariesPayeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BolusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CommunityDieticianIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfirmationBudgetHolderAsAgreedToPayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsentObtainedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsentTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactCarerField;
        
        private string ContactNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactNumberForCallsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerOrderNoAncillariesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerOrderNoFeedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerOrderNoPlasticsField;
        
        private string DateOfBirthField;
        
        private string DateOfDischargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DaysFeedTTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DaysPlasticsTTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DieticianCompletingFormIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DietitianNotesForH2HField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DischargingUnitIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DispensingOptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ERegPatientStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ERegistrationDeliveryInstructionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FeedPayeeIdField;
        
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GPContactedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GPNameIdField;
        
        private string GPSurgeryIdField;
        
        private string GenderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GravityField;
        
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MobileNumberField;
        
        private string NHSNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewAncillariesPayeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewFeedPayeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewPlasticsPayeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NonInventoryProductsField;
        
        private string PaediatricAdultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PatientConsentsToEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PatientConsentsToSMSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CreatePatientProductsRequest PatientProductsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PlasticsPayeeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostcodeInnerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostcodeOuterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PreferredContactLanguageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PreferredContactMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PumpField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CreatePumpScansRequest PumpScansField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReasonForNoPatientConsentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferringDieticianIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferringHospitalIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelationshipToContactField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubmitPatientRegistrationScheduleDeliveryField;
        
        private string TitleField;
        
        private string TrustNameIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WelcomePackReferenceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ANAId {
            get {
                return this.ANAIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ANAIdField, value) != true)) {
                    this.ANAIdField = value;
                    this.RaisePropertyChanged("ANAId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CreateAdditionalDeliveryAddressRequest AdditionalDeliveryAddresses {
            get {
                return this.AdditionalDeliveryAddressesField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalDeliveryAddressesField, value) != true)) {
                    this.AdditionalDeliveryAddressesField = value;
                    this.RaisePropertyChanged("AdditionalDeliveryAddresses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalDetails {
            get {
                return this.AdditionalDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.AdditionalDetailsField, value) != true)) {
                    this.AdditionalDetailsField = value;
                    this.RaisePropertyChanged("AdditionalDetails");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Address1 {
            get {
                return this.Address1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address1Field, value) != true)) {
                    this.Address1Field = value;
                    this.RaisePropertyChanged("Address1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2 {
            get {
                return this.Address2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address2Field, value) != true)) {
                    this.Address2Field = value;
                    this.RaisePropertyChanged("Address2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address3 {
            get {
                return this.Address3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address3Field, value) != true)) {
                    this.Address3Field = value;
                    this.RaisePropertyChanged("Address3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AncillariesPayeeId {
            get {
                return this.AncillariesPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.AncillariesPayeeIdField, value) != true)) {
                    this.AncillariesPayeeIdField = value;
                    this.RaisePropertyChanged("AncillariesPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Bolus {
            get {
                return this.BolusField;
            }
            set {
                if ((object.ReferenceEquals(this.BolusField, value) != true)) {
                    this.BolusField = value;
                    this.RaisePropertyChanged("Bolus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CommunityDieticianId {
            get {
                return this.CommunityDieticianIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CommunityDieticianIdField, value) != true)) {
                    this.CommunityDieticianIdField = value;
                    this.RaisePropertyChanged("CommunityDieticianId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ConfirmationBudgetHolderAsAgreedToPay ")]
        public string ConfirmationBudgetHolderAsAgreedToPay {
            get {
                return this.ConfirmationBudgetHolderAsAgreedToPayField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfirmationBudgetHolderAsAgreedToPayField, value) != true)) {
                    this.ConfirmationBudgetHolderAsAgreedToPayField = value;
                    this.RaisePropertyChanged("ConfirmationBudgetHolderAsAgreedToPay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsentObtained {
            get {
                return this.ConsentObtainedField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsentObtainedField, value) != true)) {
                    this.ConsentObtainedField = value;
                    this.RaisePropertyChanged("ConsentObtained");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsentType {
            get {
                return this.ConsentTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsentTypeField, value) != true)) {
                    this.ConsentTypeField = value;
                    this.RaisePropertyChanged("ConsentType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactCarer {
            get {
                return this.ContactCarerField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactCarerField, value) != true)) {
                    this.ContactCarerField = value;
                    this.RaisePropertyChanged("ContactCarer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ContactNumber {
            get {
                return this.ContactNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactNumberField, value) != true)) {
                    this.ContactNumberField = value;
                    this.RaisePropertyChanged("ContactNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumberForCalls {
            get {
                return this.ContactNumberForCallsField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactNumberForCallsField, value) != true)) {
                    this.ContactNumberForCallsField = value;
                    this.RaisePropertyChanged("ContactNumberForCalls");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryField, value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerOrderNoAncillaries {
            get {
                return this.CustomerOrderNoAncillariesField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerOrderNoAncillariesField, value) != true)) {
                    this.CustomerOrderNoAncillariesField = value;
                    this.RaisePropertyChanged("CustomerOrderNoAncillaries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerOrderNoFeed {
            get {
                return this.CustomerOrderNoFeedField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerOrderNoFeedField, value) != true)) {
                    this.CustomerOrderNoFeedField = value;
                    this.RaisePropertyChanged("CustomerOrderNoFeed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerOrderNoPlastics {
            get {
                return this.CustomerOrderNoPlasticsField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerOrderNoPlasticsField, value) != true)) {
                    this.CustomerOrderNoPlasticsField = value;
                    this.RaisePropertyChanged("CustomerOrderNoPlastics");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DateOfBirth {
            get {
                return this.DateOfBirthField;
            }
            set {
                if ((object.ReferenceEquals(this.DateOfBirthField, value) != true)) {
                    this.DateOfBirthField = value;
                    this.RaisePropertyChanged("DateOfBirth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DateOfDischarge {
            get {
                return this.DateOfDischargeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateOfDischargeField, value) != true)) {
                    this.DateOfDischargeField = value;
                    this.RaisePropertyChanged("DateOfDischarge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DaysFeedTTO {
            get {
                return this.DaysFeedTTOField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysFeedTTOField, value) != true)) {
                    this.DaysFeedTTOField = value;
                    this.RaisePropertyChanged("DaysFeedTTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DaysPlasticsTTO {
            get {
                return this.DaysPlasticsTTOField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysPlasticsTTOField, value) != true)) {
                    this.DaysPlasticsTTOField = value;
                    this.RaisePropertyChanged("DaysPlasticsTTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DieticianCompletingFormId {
            get {
                return this.DieticianCompletingFormIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DieticianCompletingFormIdField, value) != true)) {
                    this.DieticianCompletingFormIdField = value;
                    this.RaisePropertyChanged("DieticianCompletingFormId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DietitianNotesForH2H {
            get {
                return this.DietitianNotesForH2HField;
            }
            set {
                if ((object.ReferenceEquals(this.DietitianNotesForH2HField, value) != true)) {
                    this.DietitianNotesForH2HField = value;
                    this.RaisePropertyChanged("DietitianNotesForH2H");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargingUnitId {
            get {
                return this.DischargingUnitIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DischargingUnitIdField, value) != true)) {
                    this.DischargingUnitIdField = value;
                    this.RaisePropertyChanged("DischargingUnitId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DispensingOption {
            get {
                return this.DispensingOptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DispensingOptionField, value) != true)) {
                    this.DispensingOptionField = value;
                    this.RaisePropertyChanged("DispensingOption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegPatientStatus {
            get {
                return this.ERegPatientStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.ERegPatientStatusField, value) != true)) {
                    this.ERegPatientStatusField = value;
                    this.RaisePropertyChanged("ERegPatientStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegistrationDeliveryInstruction {
            get {
                return this.ERegistrationDeliveryInstructionField;
            }
            set {
                if ((object.ReferenceEquals(this.ERegistrationDeliveryInstructionField, value) != true)) {
                    this.ERegistrationDeliveryInstructionField = value;
                    this.RaisePropertyChanged("ERegistrationDeliveryInstruction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FeedPayeeId {
            get {
                return this.FeedPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FeedPayeeIdField, value) != true)) {
                    this.FeedPayeeIdField = value;
                    this.RaisePropertyChanged("FeedPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPContacted {
            get {
                return this.GPContactedField;
            }
            set {
                if ((object.ReferenceEquals(this.GPContactedField, value) != true)) {
                    this.GPContactedField = value;
                    this.RaisePropertyChanged("GPContacted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPNameId {
            get {
                return this.GPNameIdField;
            }
            set {
                if ((object.ReferenceEquals(this.GPNameIdField, value) != true)) {
                    this.GPNameIdField = value;
                    this.RaisePropertyChanged("GPNameId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string GPSurgeryId {
            get {
                return this.GPSurgeryIdField;
            }
            set {
                if ((object.ReferenceEquals(this.GPSurgeryIdField, value) != true)) {
                    this.GPSurgeryIdField = value;
                    this.RaisePropertyChanged("GPSurgeryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Gender {
            get {
                return this.GenderField;
            }
            set {
                if ((object.ReferenceEquals(this.GenderField, value) != true)) {
                    this.GenderField = value;
                    this.RaisePropertyChanged("Gender");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gravity {
            get {
                return this.GravityField;
            }
            set {
                if ((object.ReferenceEquals(this.GravityField, value) != true)) {
                    this.GravityField = value;
                    this.RaisePropertyChanged("Gravity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobileNumber {
            get {
                return this.MobileNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.MobileNumberField, value) != true)) {
                    this.MobileNumberField = value;
                    this.RaisePropertyChanged("MobileNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string NHSNumber {
            get {
                return this.NHSNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.NHSNumberField, value) != true)) {
                    this.NHSNumberField = value;
                    this.RaisePropertyChanged("NHSNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewAncillariesPayeeId {
            get {
                return this.NewAncillariesPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.NewAncillariesPayeeIdField, value) != true)) {
                    this.NewAncillariesPayeeIdField = value;
                    this.RaisePropertyChanged("NewAncillariesPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewFeedPayeeId {
            get {
                return this.NewFeedPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.NewFeedPayeeIdField, value) != true)) {
                    this.NewFeedPayeeIdField = value;
                    this.RaisePropertyChanged("NewFeedPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewPlasticsPayeeId {
            get {
                return this.NewPlasticsPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.NewPlasticsPayeeIdField, value) != true)) {
                    this.NewPlasticsPayeeIdField = value;
                    this.RaisePropertyChanged("NewPlasticsPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NonInventoryProducts {
            get {
                return this.NonInventoryProductsField;
            }
            set {
                if ((object.ReferenceEquals(this.NonInventoryProductsField, value) != true)) {
                    this.NonInventoryProductsField = value;
                    this.RaisePropertyChanged("NonInventoryProducts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string PaediatricAdult {
            get {
                return this.PaediatricAdultField;
            }
            set {
                if ((object.ReferenceEquals(this.PaediatricAdultField, value) != true)) {
                    this.PaediatricAdultField = value;
                    this.RaisePropertyChanged("PaediatricAdult");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientConsentsToEmail {
            get {
                return this.PatientConsentsToEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.PatientConsentsToEmailField, value) != true)) {
                    this.PatientConsentsToEmailField = value;
                    this.RaisePropertyChanged("PatientConsentsToEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientConsentsToSMS {
            get {
                return this.PatientConsentsToSMSField;
            }
            set {
                if ((object.ReferenceEquals(this.PatientConsentsToSMSField, value) != true)) {
                    this.PatientConsentsToSMSField = value;
                    this.RaisePropertyChanged("PatientConsentsToSMS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CreatePatientProductsRequest PatientProducts {
            get {
                return this.PatientProductsField;
            }
            set {
                if ((object.ReferenceEquals(this.PatientProductsField, value) != true)) {
                    this.PatientProductsField = value;
                    this.RaisePropertyChanged("PatientProducts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlasticsPayeeId {
            get {
                return this.PlasticsPayeeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.PlasticsPayeeIdField, value) != true)) {
                    this.PlasticsPayeeIdField = value;
                    this.RaisePropertyChanged("PlasticsPayeeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeInner {
            get {
                return this.PostcodeInnerField;
            }
            set {
                if ((object.ReferenceEquals(this.PostcodeInnerField, value) != true)) {
                    this.PostcodeInnerField = value;
                    this.RaisePropertyChanged("PostcodeInner");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeOuter {
            get {
                return this.PostcodeOuterField;
            }
            set {
                if ((object.ReferenceEquals(this.PostcodeOuterField, value) != true)) {
                    this.PostcodeOuterField = value;
                    this.RaisePropertyChanged("PostcodeOuter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PreferredContactLanguage {
            get {
                return this.PreferredContactLanguageField;
            }
            set {
                if ((object.ReferenceEquals(this.PreferredContactLanguageField, value) != true)) {
                    this.PreferredContactLanguageField = value;
                    this.RaisePropertyChanged("PreferredContactLanguage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PreferredContactMethod {
            get {
                return this.PreferredContactMethodField;
            }
            set {
                if ((object.ReferenceEquals(this.PreferredContactMethodField, value) != true)) {
                    this.PreferredContactMethodField = value;
                    this.RaisePropertyChanged("PreferredContactMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pump {
            get {
                return this.PumpField;
            }
            set {
                if ((object.ReferenceEquals(this.PumpField, value) != true)) {
                    this.PumpField = value;
                    this.RaisePropertyChanged("Pump");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CreatePumpScansRequest PumpScans {
            get {
                return this.PumpScansField;
            }
            set {
                if ((object.ReferenceEquals(this.PumpScansField, value) != true)) {
                    this.PumpScansField = value;
                    this.RaisePropertyChanged("PumpScans");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReasonForNoPatientConsent {
            get {
                return this.ReasonForNoPatientConsentField;
            }
            set {
                if ((object.ReferenceEquals(this.ReasonForNoPatientConsentField, value) != true)) {
                    this.ReasonForNoPatientConsentField = value;
                    this.RaisePropertyChanged("ReasonForNoPatientConsent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferringDieticianId {
            get {
                return this.ReferringDieticianIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferringDieticianIdField, value) != true)) {
                    this.ReferringDieticianIdField = value;
                    this.RaisePropertyChanged("ReferringDieticianId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferringHospitalId {
            get {
                return this.ReferringHospitalIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferringHospitalIdField, value) != true)) {
                    this.ReferringHospitalIdField = value;
                    this.RaisePropertyChanged("ReferringHospitalId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelationshipToContact {
            get {
                return this.RelationshipToContactField;
            }
            set {
                if ((object.ReferenceEquals(this.RelationshipToContactField, value) != true)) {
                    this.RelationshipToContactField = value;
                    this.RaisePropertyChanged("RelationshipToContact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sip {
            get {
                return this.SipField;
            }
            set {
                if ((object.ReferenceEquals(this.SipField, value) != true)) {
                    this.SipField = value;
                    this.RaisePropertyChanged("Sip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubmitPatientRegistrationScheduleDelivery {
            get {
                return this.SubmitPatientRegistrationScheduleDeliveryField;
            }
            set {
                if ((object.ReferenceEquals(this.SubmitPatientRegistrationScheduleDeliveryField, value) != true)) {
                    this.SubmitPatientRegistrationScheduleDeliveryField = value;
                    this.RaisePropertyChanged("SubmitPatientRegistrationScheduleDelivery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string TrustNameId {
            get {
                return this.TrustNameIdField;
            }
            set {
                if ((object.ReferenceEquals(this.TrustNameIdField, value) != true)) {
                    this.TrustNameIdField = value;
                    this.RaisePropertyChanged("TrustNameId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WelcomePackReference {
            get {
                return this.WelcomePackReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.WelcomePackReferenceField, value) != true)) {
                    this.WelcomePackReferenceField = value;
                    this.RaisePropertyChanged("WelcomePackReference");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CreateAdditionalDeliveryAddressRequest", Namespace="", ItemName="AdditionalDeliveryAddressRequest")]
    public class CreateAdditionalDeliveryAddressRequest : System.Collections.Generic.List<AdditionalDeliveryAddressRequest> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CreatePatientProductsRequest", Namespace="", ItemName="PatientProductRequest")]
    public class CreatePatientProductsRequest : System.Collections.Generic.List<PatientProductRequest> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CreatePumpScansRequest", Namespace="", ItemName="PumpScanRequest")]
    public class CreatePumpScansRequest : System.Collections.Generic.List<PumpScanRequest> {
    }
}

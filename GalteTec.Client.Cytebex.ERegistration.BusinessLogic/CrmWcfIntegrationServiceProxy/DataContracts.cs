namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Patient", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class Patient : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressCountryCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressCountryDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressCountryId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdultPaediatric { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Age { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarerName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarerTelephoneNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarerTypeCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarerTypeDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarerTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comments { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsentObtainedCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsentObtainedDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsentObtainedId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactMethodCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactMethodDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactMethodId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateOfBirth { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeANACrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeANAFirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeANAId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeANALastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillaryInvoiceNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToCytebexAccountNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeAncillarySoldToOrganisationName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDaysFeedTTO { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDaysPlasticTTO { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDeliveryInstructions { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDeliveryOptionCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDeliveryOptionDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDeliveryOptionId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDispensingOptionCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDispensingOptionDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeDispensingOptionId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedInvoiceNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToCytebexAccountNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeFeedSoldToOrganisationName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeIsBudgetHolderAgreedToPay { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsInvoiceNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToCytebexAccountNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargePlasticsSoldToOrganisationName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReceivingTrustName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHcpCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHcpFirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHcpId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHcpLastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringHospitalName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DischargeReferringTrustName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailAddress { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gender { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPContactCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPContactFirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPContactId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPContactLastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPPractice { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HcpCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HcpFirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HcpId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HcpLastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsConsentObtained { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsContactableByEmail { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsContactableBySms { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobileNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientConsentNotObtainedReason { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientHospitalNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientStatusCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientStatusDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientStatusId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientStatusShortcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrefferedLanguageCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrefferedLanguageDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrefferedLanguageId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalutationCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalutationDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalutationId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustAddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustAddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustAddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustAddressPostcode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustAddressTown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PatientMaterialDataRegiment", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class PatientMaterialDataRegiment : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EstimateDeliveryDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FeedCasesPerMonth { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FeedVolumeInformation { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FeedVolumePer24Hours { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsHistoric { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastDeliveryDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManufacturerNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Orderingmultiple { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientAddressTypeDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientAddressTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlasticProductFrequencyTypeCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlasticProductFrequencyTypeDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlasticProductFrequencyTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlasticQuantity { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCategoryCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCategoryDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCategoryId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductIsCytebexProduct { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductListNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductOnHold { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductStatus { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductSubCategoryCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductSubCategoryDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductSubCategoryId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductTypeCrmReference { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PumpDeliveryDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Quantity { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MoreAddressData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class MoreAddressData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressCity { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressCountry { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressPostCode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressTypeDescription { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsMainAddress { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FurtherInformationData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class FurtherInformationData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Notes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotesDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotesHCP { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PumpData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class PumpData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AwaitingCollection { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsPendingUplift { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LocationStatus { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PumpId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PumpType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NewPatientData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class NewPatientData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateOfBirth { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Emailaddress { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gender { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManagingHCPFirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManagingHCPLastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManagingTrust { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NHSNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NewOrderRequest", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class NewOrderRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MoreAddressData[] MoreAddress { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PatientMaterialDataRegiment[] PatientMaterials { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NewPumpUpliftRequest", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class NewPumpUpliftRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MoreAddressData[] MoreAddress { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PumpData[] Pumps { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RejectedAmendmentData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class RejectedAmendmentData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AmednmentDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessedByComment { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessedByCommentName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RequestedBy { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InProgressOrders", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class InProgressOrders : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryLink { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Product { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Quantity { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShipDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelAmendmentResponse", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class CancelAmendmentResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}

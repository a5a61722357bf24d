namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PatientRegistrationResponse", Namespace="PatientRegistrationResponse")]
    public class PatientRegistrationResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PatientProductsResponse PatientProducts { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Status Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PatientProductsResponse", Namespace="", ItemName="PatientProductResponse")]
    public class PatientProductsResponse : System.Collections.Generic.List<PatientProductResponse> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PatientProductResponse", Namespace="PatientProductResponse")]
    public class PatientProductResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegPatientProductId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientProductReferenceId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Status", Namespace="Status")]
    public class Status : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Error> Errors { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Error", Namespace="Error")]
    public class Error : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckPatientExistsRequest", Namespace="CheckPatientExistsRequest")]
    public class CheckPatientExistsRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NHSNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckPatientExistsResponse", Namespace="CheckPatientExistsResponse")]
    public class CheckPatientExistsResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientExists { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Status Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateContactAsMigratedRequest", Namespace="UpdateContactAsMigratedRequest")]
    public class UpdateContactAsMigratedRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactMigratedResponse", Namespace="ContactMigratedResponse")]
    public class ContactMigratedResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Status Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateDieititianRegistrationRequest", Namespace="CreateDieititianRegistrationRequest")]
    public class CreateDieititianRegistrationRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Department { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Extension { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IndividualEmail { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobTitle { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobileNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeInner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeOuter { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustNameId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateDieititianAmendmentRequest", Namespace="CreateDieititianAmendmentRequest")]
    public class CreateDieititianAmendmentRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactReferenceId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Department { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegAmendmentId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Extension { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldChangeSet { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IndividualEmail { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobTitle { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobileNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeInner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeOuter { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrustNameId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DietitianRegistrationResponse", Namespace="DietitianRegistrationResponse")]
    public class DietitianRegistrationResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExistingContactId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Status Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DietitianAmendmentResponse", Namespace="DietitianAmendmentResponse")]
    public class DietitianAmendmentResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Status Status { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckDietitianExistsRequest", Namespace="CheckDietitianExistsRequest")]
    public class CheckDietitianExistsRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckDietitianExistsResponse", Namespace="CheckDietitianExistsResponse")]
    public class CheckDietitianExistsResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PatientProductRequest", Namespace="PatientProductRequest")]
    public class PatientProductRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalPumpReqReason { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryDate { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegPatientProductId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERegistrationOnHold { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldChangeSet { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Frequency { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientProductReferenceId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductListNo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Quantity { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VolumeInformation { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VolumePer24Hours { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdditionalDeliveryAddressRequest", Namespace="AdditionalDeliveryAddressRequest")]
    public class AdditionalDeliveryAddressRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address1 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeInner { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostcodeOuter { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PumpScanRequest", Namespace="PumpScanRequest")]
    public class PumpScanRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [field: System.NonSerializedAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PumpSerialNo { get; set; }
    }
}

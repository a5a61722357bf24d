namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CrmWcfServiceProxy.IERegService")]
    public interface IERegService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreatePatientRegistration", ReplyAction="http://tempuri.org/IERegService/CreatePatientRegistrationResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.PatientRegistrationResponse CreatePatientRegistration(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreatePatientRegistrationRequest createPatientRegistrationRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreatePatientRegistration", ReplyAction="http://tempuri.org/IERegService/CreatePatientRegistrationResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.PatientRegistrationResponse> CreatePatientRegistrationAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreatePatientRegistrationRequest createPatientRegistrationRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreatePatientAmendment", ReplyAction="http://tempuri.org/IERegService/CreatePatientAmendmentResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.PatientAmendmentResponse CreatePatientAmendment(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreatePatientAmendmentRequest createPatientAmendmentRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreatePatientAmendment", ReplyAction="http://tempuri.org/IERegService/CreatePatientAmendmentResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.PatientAmendmentResponse> CreatePatientAmendmentAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreatePatientAmendmentRequest createPatientAmendmentRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/UpdateContactAsMigrated", ReplyAction="http://tempuri.org/IERegService/UpdateContactAsMigratedResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.ContactMigratedResponse UpdateContactAsMigrated(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.UpdateContactAsMigratedRequest updateContactAsMigratedRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/UpdateContactAsMigrated", ReplyAction="http://tempuri.org/IERegService/UpdateContactAsMigratedResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.ContactMigratedResponse> UpdateContactAsMigratedAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.UpdateContactAsMigratedRequest updateContactAsMigratedRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CheckPatientExistence", ReplyAction="http://tempuri.org/IERegService/CheckPatientExistenceResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckPatientExistsResponse CheckPatientExistence(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckPatientExistsRequest checkPatientExistsRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CheckPatientExistence", ReplyAction="http://tempuri.org/IERegService/CheckPatientExistenceResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckPatientExistsResponse> CheckPatientExistenceAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckPatientExistsRequest checkPatientExistsRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreateDietitianRegistration", ReplyAction="http://tempuri.org/IERegService/CreateDietitianRegistrationResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.DietitianRegistrationResponse CreateDietitianRegistration(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreateDieititianRegistrationRequest createDietitianRegistrationRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreateDietitianRegistration", ReplyAction="http://tempuri.org/IERegService/CreateDietitianRegistrationResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.DietitianRegistrationResponse> CreateDietitianRegistrationAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreateDieititianRegistrationRequest createDietitianRegistrationRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreateDietitianAmendment", ReplyAction="http://tempuri.org/IERegService/CreateDietitianAmendmentResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.DietitianAmendmentResponse CreateDietitianAmendment(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreateDieititianAmendmentRequest createDietitianAmendmentRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CreateDietitianAmendment", ReplyAction="http://tempuri.org/IERegService/CreateDietitianAmendmentResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.DietitianAmendmentResponse> CreateDietitianAmendmentAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CreateDieititianAmendmentRequest createDietitianAmendmentRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CheckDietitianExistence", ReplyAction="http://tempuri.org/IERegService/CheckDietitianExistenceResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckDietitianExistsResponse CheckDietitianExistence(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckDietitianExistsRequest checkDietitianExistsRequestEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IERegService/CheckDietitianExistence", ReplyAction="http://tempuri.org/IERegService/CheckDietitianExistenceResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckDietitianExistsResponse> CheckDietitianExistenceAsync(GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.CheckDietitianExistsRequest checkDietitianExistsRequestEntity);
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CrmWcfIntegrationServiceProxy.IEregIntService")]
    public interface IEregIntService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/TestPing", ReplyAction="http://tempuri.org/IEregIntService/TestPingResponse")]
        string TestPing();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/TestPing", ReplyAction="http://tempuri.org/IEregIntService/TestPingResponse")]
        System.Threading.Tasks.Task<string> TestPingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/GetPatientData", ReplyAction="http://tempuri.org/IEregIntService/GetPatientDataResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.PatientData GetPatientData(string PatientCRMReference, string ReferringTrust, string ReceivingTrust);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/GetPatientData", ReplyAction="http://tempuri.org/IEregIntService/GetPatientDataResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.PatientData> GetPatientDataAsync(string PatientCRMReference, string ReferringTrust, string ReceivingTrust);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/CancelAmendment", ReplyAction="http://tempuri.org/IEregIntService/CancelAmendmentResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.CancelAmendmentResponse CancelAmendment(string Id, string Reason, string RejectedByHcpCrmRef);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/CancelAmendment", ReplyAction="http://tempuri.org/IEregIntService/CancelAmendmentResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.CancelAmendmentResponse> CancelAmendmentAsync(string Id, string Reason, string RejectedByHcpCrmRef);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/NewPatientCheck", ReplyAction="http://tempuri.org/IEregIntService/NewPatientCheckResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPatientData[] NewPatientCheck(string NHSNumber, string FirstName, string LastName, string DOB);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/NewPatientCheck", ReplyAction="http://tempuri.org/IEregIntService/NewPatientCheckResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPatientData[]> NewPatientCheckAsync(string NHSNumber, string FirstName, string LastName, string DOB);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/PumpUplift", ReplyAction="http://tempuri.org/IEregIntService/PumpUpliftResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPumpUpliftRequest PumpUplift(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/PumpUplift", ReplyAction="http://tempuri.org/IEregIntService/PumpUpliftResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPumpUpliftRequest> PumpUpliftAsync(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/OrderRequest", ReplyAction="http://tempuri.org/IEregIntService/OrderRequestResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewOrderRequest OrderRequest(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/OrderRequest", ReplyAction="http://tempuri.org/IEregIntService/OrderRequestResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewOrderRequest> OrderRequestAsync(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/RejectedAmendmentDetails", ReplyAction="http://tempuri.org/IEregIntService/RejectedAmendmentDetailsResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.RejectedAmendmentData RejectedAmendmentDetails(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/RejectedAmendmentDetails", ReplyAction="http://tempuri.org/IEregIntService/RejectedAmendmentDetailsResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.RejectedAmendmentData> RejectedAmendmentDetailsAsync(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/IsPumpValid", ReplyAction="http://tempuri.org/IEregIntService/IsPumpValidResponse")]
        bool IsPumpValid(string PumpSerialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/IsPumpValid", ReplyAction="http://tempuri.org/IEregIntService/IsPumpValidResponse")]
        System.Threading.Tasks.Task<bool> IsPumpValidAsync(string PumpSerialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/UpdatePatientHCP", ReplyAction="http://tempuri.org/IEregIntService/UpdatePatientHCPResponse")]
        bool UpdatePatientHCP(string ContactId, string HcpCrmReference);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/UpdatePatientHCP", ReplyAction="http://tempuri.org/IEregIntService/UpdatePatientHCPResponse")]
        System.Threading.Tasks.Task<bool> UpdatePatientHCPAsync(string ContactId, string HcpCrmReference);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/GetInProgressOrders", ReplyAction="http://tempuri.org/IEregIntService/GetInProgressOrdersResponse")]
        GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.InProgressOrders[] GetInProgressOrders(string ContactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEregIntService/GetInProgressOrders", ReplyAction="http://tempuri.org/IEregIntService/GetInProgressOrdersResponse")]
        System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.InProgressOrders[]> GetInProgressOrdersAsync(string ContactId);
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EregIntServiceClient : System.ServiceModel.ClientBase<IEregIntService>, IEregIntService
    {
        
        public EregIntServiceClient()
        {
        }
        
        public EregIntServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName)
        {
        }
        
        public EregIntServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EregIntServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EregIntServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
        {
        }
        
        public string TestPing()
        {
            return base.Channel.TestPing();
        }
        
        public System.Threading.Tasks.Task<string> TestPingAsync()
        {
            return base.Channel.TestPingAsync();
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.PatientData GetPatientData(string PatientCRMReference, string ReferringTrust, string ReceivingTrust)
        {
            return base.Channel.GetPatientData(PatientCRMReference, ReferringTrust, ReceivingTrust);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.PatientData> GetPatientDataAsync(string PatientCRMReference, string ReferringTrust, string ReceivingTrust)
        {
            return base.Channel.GetPatientDataAsync(PatientCRMReference, ReferringTrust, ReceivingTrust);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.CancelAmendmentResponse CancelAmendment(string Id, string Reason, string RejectedByHcpCrmRef)
        {
            return base.Channel.CancelAmendment(Id, Reason, RejectedByHcpCrmRef);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.CancelAmendmentResponse> CancelAmendmentAsync(string Id, string Reason, string RejectedByHcpCrmRef)
        {
            return base.Channel.CancelAmendmentAsync(Id, Reason, RejectedByHcpCrmRef);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPatientData[] NewPatientCheck(string NHSNumber, string FirstName, string LastName, string DOB)
        {
            return base.Channel.NewPatientCheck(NHSNumber, FirstName, LastName, DOB);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPatientData[]> NewPatientCheckAsync(string NHSNumber, string FirstName, string LastName, string DOB)
        {
            return base.Channel.NewPatientCheckAsync(NHSNumber, FirstName, LastName, DOB);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPumpUpliftRequest PumpUplift(string ContactId)
        {
            return base.Channel.PumpUplift(ContactId);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewPumpUpliftRequest> PumpUpliftAsync(string ContactId)
        {
            return base.Channel.PumpUpliftAsync(ContactId);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewOrderRequest OrderRequest(string ContactId)
        {
            return base.Channel.OrderRequest(ContactId);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.NewOrderRequest> OrderRequestAsync(string ContactId)
        {
            return base.Channel.OrderRequestAsync(ContactId);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.RejectedAmendmentData RejectedAmendmentDetails(string ContactId)
        {
            return base.Channel.RejectedAmendmentDetails(ContactId);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.RejectedAmendmentData> RejectedAmendmentDetailsAsync(string ContactId)
        {
            return base.Channel.RejectedAmendmentDetailsAsync(ContactId);
        }
        
        public bool IsPumpValid(string PumpSerialNumber)
        {
            return base.Channel.IsPumpValid(PumpSerialNumber);
        }
        
        public System.Threading.Tasks.Task<bool> IsPumpValidAsync(string PumpSerialNumber)
        {
            return base.Channel.IsPumpValidAsync(PumpSerialNumber);
        }
        
        public bool UpdatePatientHCP(string ContactId, string HcpCrmReference)
        {
            return base.Channel.UpdatePatientHCP(ContactId, HcpCrmReference);
        }
        
        public System.Threading.Tasks.Task<bool> UpdatePatientHCPAsync(string ContactId, string HcpCrmReference)
        {
            return base.Channel.UpdatePatientHCPAsync(ContactId, HcpCrmReference);
        }
        
        public GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.InProgressOrders[] GetInProgressOrders(string ContactId)
        {
            return base.Channel.GetInProgressOrders(ContactId);
        }
        
        public System.Threading.Tasks.Task<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy.InProgressOrders[]> GetInProgressOrdersAsync(string ContactId)
        {
            return base.Channel.GetInProgressOrdersAsync(ContactId);
        }
    }
}

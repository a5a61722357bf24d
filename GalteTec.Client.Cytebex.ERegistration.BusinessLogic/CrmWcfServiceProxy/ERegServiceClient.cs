namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ERegServiceClient : System.ServiceModel.ClientBase<GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.IERegService>, GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy.IERegService {
        /// <summary>
        /// Initializes a new instance of the <see cref="ERegServiceClient"/> class.
        /// </summary>
        public ERegServiceClient() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ERegServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        public ERegServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ERegServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ERegServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ERegServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ERegServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ERegServiceClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ERegServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Creates the patient registration.
        /// </summary>
        /// <param name="createPatientRegistrationRequestEntity">The create patient registration request entity.</param>
        /// <returns></returns>
        public PatientRegistrationResponse CreatePatientRegistration(CreatePatientRegistrationRequest createPatientRegistrationRequestEntity) {
            return base.Channel.CreatePatientRegistration(createPatientRegistrationRequestEntity);
        }

        /// <summary>
        /// Creates the patient registration asynchronous.
        /// </summary>
        /// <param name="createPatientRegistrationRequestEntity">The create patient registration request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<PatientRegistrationResponse> CreatePatientRegistrationAsync(CreatePatientRegistrationRequest createPatientRegistrationRequestEntity) {
            return base.Channel.CreatePatientRegistrationAsync(createPatientRegistrationRequestEntity);
        }

        /// <summary>
        /// Creates the patient amendment.
        /// </summary>
        /// <param name="createPatientAmendmentRequestEntity">The create patient amendment request entity.</param>
        /// <returns></returns>
        public PatientAmendmentResponse CreatePatientAmendment(CreatePatientAmendmentRequest createPatientAmendmentRequestEntity) {
            return base.Channel.CreatePatientAmendment(createPatientAmendmentRequestEntity);
        }

        /// <summary>
        /// Creates the patient amendment asynchronous.
        /// </summary>
        /// <param name="createPatientAmendmentRequestEntity">The create patient amendment request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<PatientAmendmentResponse> CreatePatientAmendmentAsync(CreatePatientAmendmentRequest createPatientAmendmentRequestEntity) {
            return base.Channel.CreatePatientAmendmentAsync(createPatientAmendmentRequestEntity);
        }

        /// <summary>
        /// Updates the contact as migrated.
        /// </summary>
        /// <param name="updateContactAsMigratedRequestEntity">The update contact as migrated request entity.</param>
        /// <returns></returns>
        public ContactMigratedResponse UpdateContactAsMigrated(UpdateContactAsMigratedRequest updateContactAsMigratedRequestEntity) {
            return base.Channel.UpdateContactAsMigrated(updateContactAsMigratedRequestEntity);
        }

        /// <summary>
        /// Updates the contact as migrated asynchronous.
        /// </summary>
        /// <param name="updateContactAsMigratedRequestEntity">The update contact as migrated request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<ContactMigratedResponse> UpdateContactAsMigratedAsync(UpdateContactAsMigratedRequest updateContactAsMigratedRequestEntity) {
            return base.Channel.UpdateContactAsMigratedAsync(updateContactAsMigratedRequestEntity);
        }

        /// <summary>
        /// Checks the patient existence.
        /// </summary>
        /// <param name="checkPatientExistsRequestEntity">The check patient exists request entity.</param>
        /// <returns></returns>
        public CheckPatientExistsResponse CheckPatientExistence(CheckPatientExistsRequest checkPatientExistsRequestEntity) {
            return base.Channel.CheckPatientExistence(checkPatientExistsRequestEntity);
        }

        /// <summary>
        /// Checks the patient existence asynchronous.
        /// </summary>
        /// <param name="checkPatientExistsRequestEntity">The check patient exists request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<CheckPatientExistsResponse> CheckPatientExistenceAsync(CheckPatientExistsRequest checkPatientExistsRequestEntity) {
            return base.Channel.CheckPatientExistenceAsync(checkPatientExistsRequestEntity);
        }

        /// <summary>
        /// Creates the dietitian registration.
        /// </summary>
        /// <param name="createDietitianRegistrationRequestEntity">The create dietitian registration request entity.</param>
        /// <returns></returns>
        public DietitianRegistrationResponse CreateDietitianRegistration(CreateDieititianRegistrationRequest createDietitianRegistrationRequestEntity) {
            return base.Channel.CreateDietitianRegistration(createDietitianRegistrationRequestEntity);
        }

        /// <summary>
        /// Creates the dietitian registration asynchronous.
        /// </summary>
        /// <param name="createDietitianRegistrationRequestEntity">The create dietitian registration request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<DietitianRegistrationResponse> CreateDietitianRegistrationAsync(CreateDieititianRegistrationRequest createDietitianRegistrationRequestEntity) {
            return base.Channel.CreateDietitianRegistrationAsync(createDietitianRegistrationRequestEntity);
        }

        /// <summary>
        /// Creates the dietitian amendment.
        /// </summary>
        /// <param name="createDietitianAmendmentRequestEntity">The create dietitian amendment request entity.</param>
        /// <returns></returns>
        public DietitianAmendmentResponse CreateDietitianAmendment(CreateDieititianAmendmentRequest createDietitianAmendmentRequestEntity) {
            return base.Channel.CreateDietitianAmendment(createDietitianAmendmentRequestEntity);
        }

        /// <summary>
        /// Creates the dietitian amendment asynchronous.
        /// </summary>
        /// <param name="createDietitianAmendmentRequestEntity">The create dietitian amendment request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<DietitianAmendmentResponse> CreateDietitianAmendmentAsync(CreateDieititianAmendmentRequest createDietitianAmendmentRequestEntity) {
            return base.Channel.CreateDietitianAmendmentAsync(createDietitianAmendmentRequestEntity);
        }

        /// <summary>
        /// Checks the dietitian existence.
        /// </summary>
        /// <param name="checkDietitianExistsRequestEntity">The check dietitian exists request entity.</param>
        /// <returns></returns>
        public CheckDietitianExistsResponse CheckDietitianExistence(CheckDietitianExistsRequest checkDietitianExistsRequestEntity) {
            return base.Channel.CheckDietitianExistence(checkDietitianExistsRequestEntity);
        }

        /// <summary>
        /// Checks the dietitian existence asynchronous.
        /// </summary>
        /// <param name="checkDietitianExistsRequestEntity">The check dietitian exists request entity.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<CheckDietitianExistsResponse> CheckDietitianExistenceAsync(CheckDietitianExistsRequest checkDietitianExistsRequestEntity) {
            return base.Channel.CheckDietitianExistenceAsync(checkDietitianExistsRequestEntity);
        }
    }
}

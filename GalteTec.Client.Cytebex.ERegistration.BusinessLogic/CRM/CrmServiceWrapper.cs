/*
 * Sends patient registrations to a Dynamics CRM WCF service on a background thread and records
 * each attempt. The static constructor reads the integration, logging, service-user and credential
 * settings from app settings once; these shared static fields then govern every call.
 * PatientCreate queues CreatePatientInCrm on the thread pool. That method maps the Patient, its
 * addresses and its products onto a CreatePatientRegistrationRequest and calls the service with
 * the configured credentials. It then writes the returned CRM product references back through
 * PatientManagement and saves a SystemApiCallLog row whatever the outcome. LogInFile appends
 * timestamped request and timing text to a file when logging is switched on.
 */
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;
using System.IO;
using System;
using System.Security.Cryptography.X509Certificates;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        #region [ PRIVATE MODULE-LEVEL VARIABLE DECLARATIONS ]

        /// <summary>
        /// Service user id passed to PatientProductSave and PatientProductOnHold when CRM results
        /// are written back. The constructor replaces this default only when the
        /// DynamicsCrm.ERegServiceUserId key exists.
        /// </summary>
        private static string CrmServiceUserId = "1d9b3ba7-8232-42c6-9655-464728a076b4";

        /// <summary>
        /// Gets/Sets the Log File Path for outgoing Dynamics CRM WCF Service calls. Must have write access on the file system. 
        /// </summary>
        private static string DynamicsCrmWcfServiceOutgoingCallLogFilePath;

        /// <summary>
        /// When this application setting value is true, outgoing Crm Service calls are logged to the log file.
        /// When this application setting value is false, outgoing Crm Service calls are NOT logged.
        /// </summary>
        private static bool AppSettingIsDynamicsCrmServiceCallLoggingEnabled;

        /// <summary>
        /// This applicaion setting is used to enables/disables the integration with Dynamics CRM.
        /// When this flag is true, it will allow the user to use the integration Withe Dynamics CRM.
        /// When this flag is false, user will not be able to use the integration with Dynamics CRM.
        /// </summary>
        #region AppSettingIsDynamicsIntegrationEnabled
        private static bool AppSettingIsDynamicsIntegrationEnabled = true;
        #endregion

        /// <summary>
        /// Username put on the WCF client credentials for each CRM call; it stays null when the
        /// DynamicsCrm.ERegServiceUserName key is absent.
        /// </summary>
        private static string AppSettingDynamicsCRMUserName;

        /// <summary>
        /// Password paired with AppSettingDynamicsCRMUserName on each client; it stays null when
        /// DynamicsCrm.ERegServicePassword is absent.
        /// </summary>
        private static string AppSettingDynamicsCRMPassword;

        public static string DefaultSvcDynamicsCRMUserName;

        public static string DefaultSvcDynamicsCRMPassword;
        #endregion

        #region [ STATIC CONSTRUCTOR ]

        /// <summary>
        /// Runs once, before the first use of any member of the class. Each setting is applied only
        /// when its key exists, so missing keys keep the field defaults: integration on, logging
        /// off, the built-in service user id and null credentials. A flag becomes true only for the
        /// exact string "1", so "true" or "yes" turns it off. An exception is handed to
        /// ExceptionHandler, and any setting after the failing one keeps its default.
        /// </summary>
        static CrmServiceWrapper()
        {
            // Get the module-level configuration values from the app settings.
            try
            {
                if (ConfigurationManager.AppSettings["IsDynamicsIntegrationEnabled"]!=null)
                {
                    AppSettingIsDynamicsIntegrationEnabled = (ConfigurationManager.AppSettings["IsDynamicsIntegrationEnabled"].ToString() == "1") ? true : false;
                }

                if (ConfigurationManager.AppSettings["IsDynamicsCrmServiceCallLoggingEnabled"]!=null)
                {
                    AppSettingIsDynamicsCrmServiceCallLoggingEnabled = (ConfigurationManager.AppSettings["IsDynamicsCrmServiceCallLoggingEnabled"].ToString() == "1") ? true : false;
                }

                if (ConfigurationManager.AppSettings["DynamicsCrm.ERegServiceUserId"]!=null)
                {
                    CrmServiceUserId = ConfigurationManager.AppSettings["DynamicsCrm.ERegServiceUserId"].ToString();
                }

                if (ConfigurationManager.AppSettings["DynamicsCrmWcfServiceOutgoingCallLogFilePath"]!=null)
                {
                    DynamicsCrmWcfServiceOutgoingCallLogFilePath = ConfigurationManager.AppSettings["DynamicsCrmWcfServiceOutgoingCallLogFilePath"];

                    // Creates the log file ahead of time. File.Create returns an open FileStream,
                    // and Dispose releases it so LogInFile can open the file later.
                    if (System.IO.File.Exists(ConfigurationManager.AppSettings["DynamicsCrmWcfServiceOutgoingCallLogFilePath"]) == false)
                    {
                        System.IO.File.Create(ConfigurationManager.AppSettings["DynamicsCrmWcfServiceOutgoingCallLogFilePath"]).Dispose();
                    }
                }

                if(ConfigurationManager.AppSettings["DynamicsCrm.ERegServiceUserName"]!=null)
                {
                    AppSettingDynamicsCRMUserName = ConfigurationManager.AppSettings["DynamicsCrm.ERegServiceUserName"].ToString();
                }

                if(ConfigurationManager.AppSettings["DynamicsCrm.ERegServicePassword"]!=null)
                {
                    AppSettingDynamicsCRMPassword = ConfigurationManager.AppSettings["DynamicsCrm.ERegServicePassword"].ToString();
                }
            }
            catch (Exception ex)
            {
                // We do not expect this exception to occur, but if it does, handle it here.
                ExceptionHandler.ProcessException(ex);
            }
        }

        #endregion
        
        #region [ UTILITY METHODS ]

        /// <summary>
        /// Appends one line, prefixed with the local date and time, to the outgoing-call log. It
        /// returns without writing when logging is off or no path is configured. Any I/O error goes
        /// to ExceptionHandler instead of being thrown, so a logging failure does not interrupt the
        /// CRM call that asked for it.
        /// </summary>
        private static void LogInFile(string contents)
        {
            try
            {
                if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled == false)
                {
                    return;
                }

                if (string.IsNullOrEmpty(DynamicsCrmWcfServiceOutgoingCallLogFilePath) == false)
                {
                    // OpenOrCreate with Write access does not truncate the file, so the seek to
                    // the end below is what makes this an append. Without the seek, new text would
                    // overwrite the start of the existing log.
                    using (System.IO.FileStream fs = new System.IO.FileStream(DynamicsCrmWcfServiceOutgoingCallLogFilePath,
                                                                               System.IO.FileMode.OpenOrCreate,
                                                                               System.IO.FileAccess.Write))
                    {
                        using (System.IO.StreamWriter m_StreamWriter = new System.IO.StreamWriter(fs))
                        {
                            m_StreamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);

                            // Write to the file using StreamWriter class
                            m_StreamWriter.WriteLine(DateTime.Now.ToString() + ": " + contents);
                            m_StreamWriter.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Registered on ServicePointManager before each CRM call. It accepts the server
        /// certificate only when the platform reported no SSL policy errors, so a name mismatch or
        /// an untrusted chain fails the request.
        /// </summary>
        private static bool CustomCertificateValidation(object sender, X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }
        #endregion

        #region [ PUBLIC STATIC METHODS ]

        #region [ PATIENT METHODS ]

        /// <summary>
        /// Public entry point for creating a patient in CRM. It returns before the CRM call even
        /// starts, so the caller gets neither a result nor an error from it.
        /// </summary>
        public static void PatientCreate(Patient patient)
        {
            var patientCreateCaller = new DoPatient(CreatePatientInCrm);
            // BeginInvoke runs CreatePatientInCrm on a thread-pool thread and returns at once, with no
            // callback and no EndInvoke. Nothing thrown inside ever reaches the caller, so
            // CreatePatientInCrm catches everything itself and reports through the call log and
            // NotifyAdmin.
            patientCreateCaller.BeginInvoke(patient, null, null);
        }

        /// <summary>
        /// Runs on a worker thread and returns without writing a log row when integration is
        /// disabled. Otherwise it can log the serialized patient, builds the request, calls the
        /// service and stores the CRM reference of each returned product. Every failure, including
        /// a non-OK status turned into a CrmException, is added to the call log's Details and
        /// reported through NotifyAdmin. The log row is saved in the finally block.
        /// </summary>
        private static void CreatePatientInCrm(Patient patient)
        {
            if (AppSettingIsDynamicsIntegrationEnabled == false)
            {
                return;
            }

            // Request logging has its own try block, so a serialization failure skips only the log
            // entry and does not stop the registration.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var strOnCallLog = new StringBuilder();
                    strOnCallLog.AppendLine(" ");
                    strOnCallLog.AppendLine(" ");
                    strOnCallLog.AppendLine(" ===PatientCreate =================");
                    strOnCallLog.AppendLine(UtilityHelper.SerializeObjectToXML(patient));
                    strOnCallLog.AppendLine(" ================ =================");
                    LogInFile(strOnCallLog.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Created outside the try block so the finally block can save it even when mapping or
            // the service call fails.
            var systemApiCallLog = new SystemApiCallLog();

            try
            {
                // Indexing these cached lists throws KeyNotFoundException if the enum name is
                // missing; the general catch then records the failure.
                systemApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTCREATION.ToString()];
                systemApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                systemApiCallLog.AttemptsCount = 1;
                // DateTime.Today keeps only the date, so the time of day is not stored for either
                // the attempt or the processing date.
                systemApiCallLog.DateProcessLastAttempted = DateTime.Today;
                systemApiCallLog.EntityId = patient.PatientId;
                systemApiCallLog.EntityName = patient.NameWithInitial;

                #region [ CREATING PARAMETERS ]
                #region [ 1: Primary data model ]

                var parameters = new CreatePatientRegistrationRequest();
                // #= PROPERTY MAPPING (Start) =#

                parameters.ANAId = patient.DischargeANACrmReference;
                parameters.Address1 = patient.AddressLine1;
                parameters.Address2 = patient.AddressLine2;
                parameters.Address3 = patient.AddressLine3;
                parameters.City = patient.AddressTown;
                parameters.PostcodeOuter = patient.AddressPostcodeOuter;
                parameters.PostcodeInner = patient.AddressPostcodeInner;
                parameters.Country = patient.AddressCountryCrmReference;
                parameters.CommunityDieticianId = patient.DischargeReceivingHcpCrmReference;
                // Only true maps to "1"; any other value sends "0". The boolean fields below
                // follow the same "1"/"0" convention.
                parameters.ConfirmationBudgetHolderAsAgreedToPay = (patient.DischargeIsBudgetHolderAgreedToPay == true) ? "1" : "0";
                parameters.ConsentObtained = (patient.IsConsentObtained) ? "1" : "0";
                parameters.ConsentType = patient.ConsentObtainedCrmReference;
                parameters.ContactCarer = patient.CarerName;
                parameters.ContactNumber = patient.ContactNumber;
                parameters.ContactNumberForCalls = patient.CarerTelephoneNumber;
                parameters.CustomerOrderNoAncillaries = patient.DischargeAncillaryInvoiceNumber;
                parameters.CustomerOrderNoFeed = patient.DischargeFeedInvoiceNumber;
                parameters.CustomerOrderNoPlastics = patient.DischargePlasticsInvoiceNumber;
                // CRM receives dates as day/month/year text; for example, 5 March 2010 becomes
                // "05/03/2010".
                parameters.DateOfBirth = patient.DateOfBirth.ToString("dd/MM/yyyy");
                // A missing discharge date or TTO day count is sent as an empty string rather than
                // left out of the request.
                parameters.DateOfDischarge = (patient.DischargeRegistrationDate == null)?"":patient.DischargeRegistrationDate.Value.ToString("dd/MM/yyyy");
                parameters.DaysFeedTTO = (patient.DischargeDaysFeedTTO == null) ? "" : patient.DischargeDaysFeedTTO.Value.ToString();
                parameters.DaysPlasticsTTO = (patient.DischargeDaysPlasticTTO == null) ? "" : patient.DischargeDaysPlasticTTO.Value.ToString();
                parameters.DieticianCompletingFormId = patient.PatientSubmissionByCrmReference;
                parameters.DietitianNotesForH2H = patient.Comments;
                parameters.ReferringHospitalId = patient.DischargeReferringHospitalCrmReference;
                parameters.DispensingOption = patient.DischargeDispensingOptionCrmReference;
                parameters.Email = patient.EmailAddress;
                parameters.ERegistrationDeliveryInstruction = patient.DischargeDeliveryInstructions;
                parameters.ERegPatientStatus = patient.PatientStatusCrmReference;
                parameters.FirstName = patient.FirstName;
                // "M" maps to "1"; any other value, including null or lower-case "m", maps to "2".
                parameters.Gender = (patient.Gender == "M") ? "1" : "2";
                parameters.GPContacted = (patient.DischargeIsRequestedPrescriptionFromGP != null && patient.DischargeIsRequestedPrescriptionFromGP == true) ? "1" : "0";
                parameters.GPNameId = patient.GPContactCrmReference;
                parameters.GPSurgeryId = patient.GPCrmReference;
                parameters.LastName = patient.LastName;
                parameters.MobileNumber = patient.MobileNumber;
                parameters.NHSNumber = patient.PatientHospitalNumber;
                // Only "A" is sent as adult ("0"); every other value, including null, is sent as
                // paediatric ("1").
                parameters.PaediatricAdult = (patient.AdultPaediatric == "A") ? "0" : "1";
                parameters.PatientConsentsToEmail = (patient.IsContactableByEmail) ? "1" : "0";
                parameters.PatientConsentsToSMS = (patient.IsContactableBySms) ? "1" : "0";
                parameters.PreferredContactLanguage = patient.PrefferedLanguageCrmReference;
                parameters.PreferredContactMethod =  patient.ContactMethodCrmReference;
                parameters.ReasonForNoPatientConsent = patient.PatientConsentNotObtainedReason;
                parameters.ReferringDieticianId = patient.DischargeReferringHcpCrmReference;
                parameters.RelationshipToContact = patient.CarerTypeCrmReference;
                parameters.SubmitPatientRegistrationScheduleDelivery = patient.DischargeDeliveryOptionCrmReference;
                parameters.Title = patient.SalutationCrmReference;
                parameters.TrustNameId = patient.TrustCrmReference;

                parameters.NonInventoryProducts = patient.DischargeNonInventoryProducts;
                parameters.NewAncillariesPayeeId = patient.DischargeAncillarySoldToCrmReference;
                parameters.NewFeedPayeeId = patient.DischargeFeedSoldToCrmReference;
                parameters.NewPlasticsPayeeId = patient.DischargePlasticsSoldToCrmReference;
                parameters.AdditionalDeliveryAddresses = new CreateAdditionalDeliveryAddressRequest();
                // FeedingMethod holds semicolon-separated FeedingMethodId values. Each id is
                // looked up in FeedingMethodList, and its short code sets one of four flags that
                // go to CRM as the strings "true" or "false". For example, two ids whose codes are
                // SIP and PUMP give Sip "true" and Pump "true", while Gravity and Bolus stay
                // "false".
                string[] feedingMethodArray = null;
                string sipValue = "false";
                string gravityValue = "false";
                string bolusValue = "false";
                string pumpValue = "false";
                if (!string.IsNullOrEmpty(patient.FeedingMethod))
                {
                    feedingMethodArray = patient.FeedingMethod.Split(';');
                    if (feedingMethodArray != null && feedingMethodArray.Length > 0)
                    {
                        foreach (string strVal in feedingMethodArray)
                        {
                            // FirstOrDefault yields null for an id that is not in the list, so it
                            // matches no case and leaves the flags unchanged. A repeated id just
                            // sets the same flag again.
                            switch (ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == strVal).Select(x => x.FeedingMethodShortCode).FirstOrDefault())
                            {
                                case "SIP":
                                    sipValue = "true";
                                    break;
                                case "GRAVITY":
                                    gravityValue = "true";
                                    break;
                                case "BOLUS":
                                    bolusValue = "true";
                                    break;
                                case "PUMP":
                                    pumpValue = "true";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        var feedingMethod = ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == patient.FeedingMethod).FirstOrDefault().FeedingMethodShortCode;
                        if (!string.IsNullOrEmpty(feedingMethod))
                        {
                            switch (feedingMethod)
                            {
                                case "SIP":
                                    sipValue = "true";
                                    break;
                                case "GRAVITY":
                                    gravityValue = "true";
                                    break;
                                case "BOLUS":
                                    bolusValue = "true";
                                    break;
                                case "PUMP":
                                    pumpValue = "true";
                                    break;
                            }
                        }
                    }

                }
                
                parameters.Sip = sipValue;
                parameters.Gravity = gravityValue;
                parameters.Bolus = bolusValue;
                parameters.Pump = pumpValue;
                parameters.WelcomePackReference = patient.WelcomePackCrmReference;
                
                // Each saved patient address becomes an additional delivery address, tagged with
                // its type description text. The product rows below send their own AddressType in
                // the same description form.
                foreach (var patientAddress in patient.Addresses.Values)
                {
                    var addressParameter = new AdditionalDeliveryAddressRequest
                    {
                        Address1 = patientAddress.AddressLine1,
                        Address2 = patientAddress.AddressLine2,
                        Address3 = patientAddress.AddressLine3,
                        AddressType = patientAddress.AddressTypeDescription, 
                        City = patientAddress.AddressTown,
                        Country = patientAddress.AddressCountryCrmReference,
                        PostcodeOuter = patientAddress.AddressPostcodeOuter,
                        PostcodeInner = patientAddress.AddressPostcodeInner
                    };
                    parameters.AdditionalDeliveryAddresses.Add(addressParameter);
                }

                #endregion
                #region [ 2: Patient's products ]
                parameters.PatientProducts = new CreatePatientProductsRequest();
                // Each product is sent with its own PatientProductId, so the response can be
                // matched back to it after the call. A pump is added here only when delivery is
                // required. Feeds and every other product type are always added, with the on-hold
                // state sent as "1" or "0".
                foreach (var patientProduct in patient.Products.Values)
                {
                    var productParameter = new PatientProductRequest();
                    productParameter.ERegPatientProductId = patientProduct.PatientProductId;
                    productParameter.PatientProductReferenceId = patientProduct.CrmReference;
                    productParameter.AddressType = patientProduct.PatientAddressTypeDescription;
                    // ProductListNo and ProductType fall back to empty strings when the id is not
                    // in the cached lists, instead of throwing KeyNotFoundException.
                    productParameter.ProductListNo = ListManager.ProductList.ContainsKey(patientProduct.ProductId)?ListManager.ProductList[patientProduct.ProductId].ListNumber:"";
                    productParameter.ProductType = ListManager.ProductTypeList.ContainsKey(patientProduct.ProductTypeId)?ListManager.ProductTypeList[patientProduct.ProductTypeId].CrmReference:"";

                    if (patientProduct.ProductTypeId == ListManager.ProductTypeIdPump)
                    {
                        patientProduct.PumpIsDeliveryRequired = patientProduct.PumpIsDeliveryRequired;
                        patientProduct.PumpSerialNumber = patientProduct.PumpSerialNumber;

                        // The comparison with true means false or null skips the pump here; those
                        // pumps are sent as pump scans further down.
                        if (patientProduct.PumpIsDeliveryRequired == true)
                        {
                            // A pump that needs delivery is always sent as a quantity of one and
                            // never on hold.
                            productParameter.Quantity = "1";
                            productParameter.DeliveryDate = (patientProduct.PumpDeliveryDate == null)?"":patientProduct.PumpDeliveryDate.Value.ToString("dd/MM/yyyy");
                            productParameter.ERegistrationOnHold = "0";

                            productParameter.AdditionalPumpReqReason = string.Empty;
                            if (string.IsNullOrEmpty(patientProduct.AdditionalPumpDeliveryReason) == false)
                            {
                                productParameter.AdditionalPumpReqReason = patientProduct.AdditionalPumpDeliveryReason;
                            }
                                
                            parameters.PatientProducts.Add(productParameter);
                        }
                    }
                    else if (patientProduct.ProductTypeId == ListManager.ProductTypeIdFeed)
                    {
                        // Value throws InvalidOperationException when FeedCasesPerMonth or
                        // FeedVolumePer24Hours is null. That ends the whole registration through
                        // the general catch, so no products are sent.
                        productParameter.Quantity = patientProduct.FeedCasesPerMonth.Value.ToString();
                        productParameter.VolumeInformation = patientProduct.FeedVolumeInformation;
                        productParameter.VolumePer24Hours = patientProduct.FeedVolumePer24Hours.Value.ToString();
                        // Feed frequency is read from PlasticProductFrequencyTypeId; an empty id
                        // or one not in ProductFrequencyTypeList sends an empty string.
                        productParameter.Frequency = (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) &&
                                            ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId))
                                                                 ? ListManager.ProductFrequencyTypeList[
                                                                     patientProduct.PlasticProductFrequencyTypeId].
                                                                       CrmReference
                                                                 : "";

                        productParameter.ERegistrationOnHold = "0";
                        if (patientProduct.IsProductOnHold)
                        {
                            productParameter.ERegistrationOnHold = "1";
                        }
                        parameters.PatientProducts.Add(productParameter);
                    }
                    else
                    {
                        // Any type that is neither pump nor feed takes its quantity from
                        // PlasticQuantity; a null quantity throws and ends the registration in the
                        // same way.
                        productParameter.Quantity = patientProduct.PlasticQuantity.Value.ToString();
                        productParameter.Frequency = (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) &&
                                            ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId))
                                                                 ? ListManager.ProductFrequencyTypeList[
                                                                     patientProduct.PlasticProductFrequencyTypeId].
                                                                       CrmReference
                                                                 : "";
                        productParameter.ERegistrationOnHold = "0";
                        if (patientProduct.IsProductOnHold)
                        {
                            productParameter.ERegistrationOnHold = "1";
                        }
                        parameters.PatientProducts.Add(productParameter);
                    }
                }

                parameters.PumpScans = new CreatePumpScansRequest();
                // These are the pumps skipped above because they need no delivery. They are sent
                // only by serial number as pump scans, so each pump product reaches CRM in exactly
                // one of the two collections.
                var patientProducts = patient.Products.Values.Where(p => (p.ProductTypeId == ListManager.ProductTypeIdPump && p.PumpIsDeliveryRequired != true));
                foreach (var patientProduct in patientProducts)
                {
                    var scanParameter = new PumpScanRequest();
                    scanParameter.PumpSerialNo = patientProduct.PumpSerialNumber;
                    parameters.PumpScans.Add(scanParameter);
                }
                #endregion
                // #= PROPERTY MAPPING (End) =#
                #endregion

                var stopWatch = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                // A new client is built for each registration and closed in the finally block
                // below.
                var svc = new ERegServiceClient();

                svc.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                svc.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // The handler list is process-wide, so removing before adding keeps exactly one
                // copy registered however many registrations have run. Without the removal, every
                // call would add another copy.
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                PatientRegistrationResponse response;
                int timeTaken;
                // The finally block closes the client whether or not the call throws; an exception
                // still goes on to the outer catches.
                try
                {
                    response = svc.CreatePatientRegistration(parameters);

                    // The start stamp is in milliseconds (ticks divided by TicksPerMillisecond)
                    // and is passed to CalcTime; the result is logged below as the total time.
                    timeTaken = CalcTime(stopWatch);
                }
                finally
                {
                    CloseServiceClient(svc);
                }
                var strOnCallTime = new StringBuilder();
                strOnCallTime.AppendLine(" ");
                strOnCallTime.AppendLine(" ");
                strOnCallTime.AppendLine(" ===Patient Create Total Time  =================");
                strOnCallTime.AppendLine(timeTaken.ToString());
                strOnCallTime.AppendLine(" ================ =================");
                // LogInFile checks the logging flag itself, so the timing is written only when
                // logging is enabled.
                LogInFile(strOnCallTime.ToString());

                // These are set as soon as the service answers and before the status check. A
                // CRM-reported error is therefore still saved as processed, with the failure text
                // in Details.
                systemApiCallLog.IsProcessed = true;
                systemApiCallLog.DateProcessed = DateTime.Today;
					 
                // Any status other than OK, compared case-insensitively, becomes a CrmException
                // whose message joins every returned error. For example, two errors give "CRM
                // Error: ***ERROR[E1]:desc1***ERROR[E2]:desc2".
                if (response.Status.Code.ToUpper() != "OK")
                {
                    var errorStr = "";
                    foreach (var error in response.Status.Errors)
                    {
                        errorStr = errorStr + "***ERROR[" + error.Code + "]:" + error.Description;
                    }
                    throw new CrmException("CRM Error: " + errorStr);
                }

                // Update ProductExternal Reference ID with data received from CreatePatientRegistration() method.
                #region NEW CODE

                foreach (var patientProduct in patient.Products.Values)
                {
                    // If returned product in response.PatientProduct
                    if (response.PatientProducts.Where(p => p.ERegPatientProductId.ToLower() == patientProduct.PatientProductId.ToLower()).Count() > 0)
                    {
                        // The match on PatientProductId ignores case. Products that CRM did not
                        // return keep their existing CrmReference and are not saved here.
                        patientProduct.CrmReference = response.PatientProducts.Where(p => p.ERegPatientProductId.ToLower() == patientProduct.PatientProductId.ToLower()).FirstOrDefault().PatientProductReferenceId;
                        PatientManagement.PatientProductSave(patientProduct, CrmServiceUserId);
                    }

                    // The on-hold flag is written through PatientDataProvider for every on-hold
                    // product with an id, whether or not CRM returned that product.
                    if (string.IsNullOrEmpty(patientProduct.PatientProductId)==false)
                    {
                        if (patientProduct.IsProductOnHold)
                        {
                            PatientDataProvider.PatientProductOnHold(patientProduct.PatientProductId,CrmServiceUserId,true);    
                        }  
                    }
                    

                }
                #endregion

                // The success text is appended to whatever Details already holds rather than
                // replacing it.
                systemApiCallLog.Details += "Patient Registration Successful";
            }
            catch (CrmException ce)
            {
                // CRM-reported errors go only to the admin notice and the saved log; unlike the
                // general catch below, they are not passed to ExceptionHandler.
                systemApiCallLog.Details = systemApiCallLog.Details + "Failure: Unable to process CRM Patient Creation. " + ce.Message;
                ListManager.NotifyAdmin("Patient Create Error: " + patient.PatientHospitalNumber + " >>> " + systemApiCallLog.Details);
                // NO Message to user HERE, because this call is async.
            }
            catch (Exception ex)
            {
                systemApiCallLog.Details = systemApiCallLog.Details + "Failure: Unable to process CRM Patient Creation. Error: " + ex.Message;
                ListManager.NotifyAdmin("Patient Create Error: " + patient.PatientHospitalNumber + " >>> " + systemApiCallLog.Details);
                ExceptionHandler.ProcessException(ex);
                // NO Message to user HERE, because this call is async.
            }
            finally
            {
                // Runs after both success and failure, so every attempt made while integration is
                // enabled produces a log row unless this save itself throws.
                LookupDataProvider.SystemApiCallLogSave(systemApiCallLog);
            }
        }

        /// <summary>
        /// Uses the same thread-pool pattern as PatientCreate, dispatching AmendPatientInCrm
        /// without a callback or EndInvoke. The caller learns nothing about the outcome.
        /// </summary>
        public static void PatientAmend(Patient patient)
        {
            var patientAmendCaller = new DoPatient(AmendPatientInCrm);
            patientAmendCaller.BeginInvoke(patient, null, null);
        }
        #endregion
        #endregion
    }
}

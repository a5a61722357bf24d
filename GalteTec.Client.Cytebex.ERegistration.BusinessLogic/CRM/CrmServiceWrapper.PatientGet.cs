/*
 * Fetches one patient from the CRM integration service, merges it with the patient's locally held
 * Ereg data, and returns it in a list that stays empty when a guard, lookup or call fails.
 * PatientGet checks the inputs and the integration switch, optionally writes a trace entry, then
 * opens a WCF client, asks it for the patient and builds a Patient. Demographic, trust and
 * discharge fields on that Patient come from CRM, while submission, audit and clinical-pathway
 * fields come from the Ereg record. CRM addresses get fresh GUID keys, and CRM products are
 * matched by CrmReference against the Ereg product list so existing rows keep their identifiers.
 * Each attempt past the guards is recorded in a SystemApiCallLog that the finally block saves, and
 * the client is released through CloseServiceClient, which CallAndClose also uses around single
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.ServiceModel;
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        #region Patient Get

        /// <summary>
        ///     Patient Get (CRM Patient Update)
        /// </summary>
        /// <param name="patientId">Ereg Patient ID</param>
        /// <param name="patientCRMReferenceId"></param>
        /// <param name="referringTrustId"></param>
        /// <param name="receivingTrustId"></param>
        public static List<Common.Entity.Patient> PatientGet(string patientId, string patientCRMReferenceId, string referringTrustId, string receivingTrustId)
        {
            // Every early exit returns this list empty, so callers test for zero items rather than
            // null; on success it holds exactly one patient.
            var patients = new List<Common.Entity.Patient>();
            // Both identifiers are needed: patientId keys the Ereg lookups and the API call log,
            // and patientCRMReferenceId is what CRM is queried by. If either is null or empty the
            // method returns before any log is written or client created.
            if (string.IsNullOrEmpty(patientId) || string.IsNullOrEmpty(patientCRMReferenceId)) 
                return patients;

            // With integration switched off the method does nothing and leaves no API call log,
            // unlike the failures inside the try block, which are all logged.
            if (!AppSettingIsDynamicsIntegrationEnabled)
                return patients;

            // Trace logging is optional and has its own try block, so a failure to build or write
            // the entry goes to the exception handler and never stops the CRM call.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var logTextBuilderMessage = new StringBuilder();
                    logTextBuilderMessage.AppendLine(" ");
                    logTextBuilderMessage.AppendLine(" ");
                    logTextBuilderMessage.AppendLine(" ===PatientGet ====================");
                    // Only the CRM reference is traced here, under the label patientContactId; the
                    // Ereg patientId is recorded in the API call log instead.
                    logTextBuilderMessage.AppendLine(" patientContactId: " + patientCRMReferenceId);
                    logTextBuilderMessage.AppendLine(" ================ =================");
                    LogInFile(logTextBuilderMessage.ToString());
                }
                catch (Exception ex)
                {
                    Common.CustomException.ExceptionHandler.ProcessException(ex);
                }
            }      

            // Created before the try so the finally block can save it on every path. That includes
            // the early returns after a null CRM reply or a missing Ereg patient, where
            // IsProcessed is left unset.
            var datapatientSyncLogUpdate = new SystemApiCallLog();
            // Starts null so CloseServiceClient can skip it when something before construction
            // throws, such as a failed type id lookup.
            CrmWcfIntegrationServiceProxy.EregIntServiceClient idGenericIntSrv = null;
            try
            {
                // The call type and entity type ids are looked up by enum name in lists held by
                // ListManager. A failing lookup here is inside the try, so it goes through the
                // catch block like any other error.
                datapatientSyncLogUpdate.SystemApiCallTypeId = Web.ListManager.SystemApiCallTypeIdList[Common.Enumeration.EnumSystemApiCallType.CRM_PATIENTGET.ToString()];
                datapatientSyncLogUpdate.SystemApiCallEntityTypeId = Web.ListManager.SystemApiCallEntityTypeIdList[Common.Enumeration.EnumSystemApiCallEntityType.PATIENT.ToString()];
                // Each call of this method is recorded as one attempt; nothing here retries.
                datapatientSyncLogUpdate.AttemptsCount = 1;
                datapatientSyncLogUpdate.EntityId = patientId;
                // DateTime.Today has no time part, so the log records only the day of the attempt,
                // not the moment.
                datapatientSyncLogUpdate.DateProcessLastAttempted = DateTime.Today;

                idGenericIntSrv = new CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                // Credentials are set before the first service call opens the channel, which is
                // when WCF starts using them.
                idGenericIntSrv.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                idGenericIntSrv.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // Removing the handler before adding it keeps at most one subscription of
                // CustomCertificateValidation, so repeated calls do not stack duplicates. The
                // callback lives on the static ServicePointManager, so it applies to every HTTPS
                // request made through it in the application domain, not just this client.
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                // The only remote call in the method; both trust ids are passed through unchanged,
                // and this method places no requirement on them.
                var patientData = idGenericIntSrv.GetPatientData(patientCRMReferenceId, referringTrustId, receivingTrustId);

                // A null reply is treated as not found: the list comes back empty, and through
                // finally the log is still saved and the client closed.
                if (patientData == null) 
                    return patients;

                // check if Patient exsist in Ereg
                var eregPatientDetails = Management.PatientManagement.PatientEregSpecificDataGet(patientId, string.Empty, false);

                // The local Ereg record is required because many fields below come only from it;
                // without one the CRM data is discarded and the empty list returned.
                if (eregPatientDetails == null) 
                    return patients;

                // ReSharper disable once UseObjectOrCollectionInitializer
                var patient = new Common.Entity.Patient();
                // From here CRM supplies address, contact, consent, GP practice, trust and
                // discharge details. Ereg supplies submission status, patient type, audit columns,
                // GP email and telephone, the receiving HCP and the clinical-pathway fields.
                // Changing a field's source changes which system wins when the two disagree.
                patient.AddressLine1 = patientData.PatientDetails.AddressLine1;
                patient.AddressLine2 = patientData.PatientDetails.AddressLine2;
                patient.AddressLine3 = patientData.PatientDetails.AddressLine3;
                patient.AddressTown = patientData.PatientDetails.AddressTown;
                patient.AddressCountryId = patientData.PatientDetails.AddressCountryId;
                patient.AddressPostcode = patientData.PatientDetails.AddressPostcode;
                patient.AddressCountryCrmReference = patientData.PatientDetails.AddressCountryCrmReference;
                patient.AddressCountryDescription = patientData.PatientDetails.AddressCountryDescription;
                // The Ereg id passed in, not a CRM value, becomes the patient key, so the result
                // lines up with local records.
                patient.PatientId = patientId;
                patient.CrmReference = patientData.PatientDetails.CrmReference;
                patient.CarerName = patientData.PatientDetails.CarerName;
                patient.CarerTelephoneNumber = patientData.PatientDetails.CarerTelephoneNumber;
                patient.ContactMethodId = patientData.PatientDetails.ContactMethodId;
                patient.ContactMethodCrmReference = patientData.PatientDetails.ContactMethodCrmReference;
                patient.ContactMethodDescription = patientData.PatientDetails.ContactMethodDescription;
                patient.PrefferedLanguageId = patientData.PatientDetails.PrefferedLanguageId;
                patient.PrefferedLanguageCrmReference = patientData.PatientDetails.PrefferedLanguageCrmReference;
                patient.PrefferedLanguageDescription = patientData.PatientDetails.PrefferedLanguageDescription;
                patient.CarerTypeId = patientData.PatientDetails.CarerTypeId;
                patient.CarerTypeCrmReference = patientData.PatientDetails.CarerTypeCrmReference;
                patient.CarerTypeDescription = patientData.PatientDetails.CarerTypeDescription;
                patient.Comments = patientData.PatientDetails.Comments;
                patient.PatientConsentNotObtainedReason = patientData.PatientDetails.PatientConsentNotObtainedReason;
                patient.ConsentObtainedId = patientData.PatientDetails.ConsentObtainedId;
                patient.ConsentObtainedCrmReference = patientData.PatientDetails.ConsentObtainedCrmReference;
                patient.ConsentObtainedDescription = patientData.PatientDetails.ConsentObtainedDescription;
                // The CRM value is rendered as text and parsed back with the invariant culture, so
                // it must be in an invariant format. For example, "03/04/2001" is read month
                // first, as 4 March 2001. Unparseable text throws FormatException, and the whole
                // get fails through the catch block.
                var dob = Convert.ToDateTime(patientData.PatientDetails.DateOfBirth.ToString(), CultureInfo.InvariantCulture);
                patient.DateOfBirth = dob;
                // Numbers and flags arrive as strings. A null or empty string leaves the property
                // at its default, while a non-empty one must parse: Age "42" becomes 42, and "42a"
                // throws.
                if (!string.IsNullOrEmpty(patientData.PatientDetails.Age))
                {
                    patient.Age = Convert.ToInt32(patientData.PatientDetails.Age);
                }
                patient.EmailAddress = patientData.PatientDetails.EmailAddress;
                patient.FirstName = patientData.PatientDetails.FirstName;
                // Convert.ToBoolean accepts only "True" or "False" in any letter case, with
                // surrounding white space ignored; a value such as "1" throws FormatException and
                // fails the get.
                if (!string.IsNullOrEmpty(patientData.PatientDetails.IsConsentObtained))
                {
                    patient.IsConsentObtained = Convert.ToBoolean(patientData.PatientDetails.IsConsentObtained);
                }
                if (!string.IsNullOrEmpty(patientData.PatientDetails.IsContactableByEmail))
                {
                    patient.IsContactableByEmail = Convert.ToBoolean(patientData.PatientDetails.IsContactableByEmail);
                }
                if (!string.IsNullOrEmpty(patientData.PatientDetails.IsContactableBySms))
                {
                    patient.IsContactableBySms = Convert.ToBoolean(patientData.PatientDetails.IsContactableBySms);
                }
                // The new-NHS-number and new-registration flags are local Ereg state and are not
                // taken from CRM.
                patient.IsNewNhsNumberSupported = eregPatientDetails.IsNewNhsNumberSupported;
                patient.IsNewRegistration = eregPatientDetails.IsNewRegistration;
                patient.Gender = patientData.PatientDetails.Gender;
                patient.AdultPaediatric = patientData.PatientDetails.AdultPaediatric;
                patient.GPContactId = patientData.PatientDetails.GPContactId;
                patient.GPContactCrmReference = patientData.PatientDetails.GPContactCrmReference;
                patient.GPContactFirstName = patientData.PatientDetails.GPContactFirstName;
                patient.GPContactLastName = patientData.PatientDetails.GPContactLastName;
                patient.GPId = patientData.PatientDetails.GPId;
                patient.GPPractice = patientData.PatientDetails.GPPractice;
                patient.GPAddressLine1 = patientData.PatientDetails.GPAddressLine1;
                patient.GPAddressLine2 = patientData.PatientDetails.GPAddressLine2;
                patient.GPAddressLine3 = patientData.PatientDetails.GPAddressLine3;
                patient.GPAddressPostcode = patientData.PatientDetails.GPAddressPostcode;
                patient.GPAddressTown = patientData.PatientDetails.GPAddressTown;
                patient.GPCrmReference = patientData.PatientDetails.GPCrmReference;
                // GP email and telephone come from Ereg, even though the rest of the GP block
                // comes from CRM.
                patient.GPEmailAddress = eregPatientDetails.GPEmailAddress;
                patient.GPTelephoneNumber = eregPatientDetails.GPTelephoneNumber;
                patient.HcpId = patientData.PatientDetails.HcpId;
                // The CRM HCP id wins. Only when it is null or empty does the Ereg HCP id fill in,
                // while the HCP name and CRM reference stay as CRM sent them, even if empty.
                if (string.IsNullOrEmpty(patientData.PatientDetails.HcpId))
                {
                    patient.HcpId = eregPatientDetails.HcpId;
                }
                patient.HcpCrmReference = patientData.PatientDetails.HcpCrmReference;
                patient.HcpFirstName = patientData.PatientDetails.HcpFirstName;
                patient.HcpLastName = patientData.PatientDetails.HcpLastName;
                patient.LastName = patientData.PatientDetails.LastName;
                patient.ContactNumber = patientData.PatientDetails.ContactNumber;
                patient.MobileNumber = patientData.PatientDetails.MobileNumber;
                // The auto number is an Ereg value; CRM data never sets it.
                patient.PatientAutoNumber = eregPatientDetails.PatientAutoNumber;
                patient.PatientHospitalNumber = patientData.PatientDetails.PatientHospitalNumber;
                patient.PatientStatusId = patientData.PatientDetails.PatientStatusId;
                patient.PatientStatusDescription = patientData.PatientDetails.PatientStatusDescription;
                patient.PatientStatusShortcode = patientData.PatientDetails.PatientStatusShortcode;
                patient.PatientStatusCrmReference = patientData.PatientDetails.PatientStatusCrmReference;
                // Submission status and patient type are always taken from Ereg, so a CRM get
                // never changes them.
                patient.PatientSubmissionStatusId = eregPatientDetails.PatientSubmissionStatusId;
                patient.PatientSubmissionStatusDescription = eregPatientDetails.PatientSubmissionStatusDescription;
                patient.PatientSubmissionStatusShortcode = eregPatientDetails.PatientSubmissionStatusShortcode;
                patient.PatientTypeId = eregPatientDetails.PatientTypeId;
                patient.PatientTypeDescription = eregPatientDetails.PatientTypeDescription;
                patient.PatientTypeShortcode = eregPatientDetails.PatientTypeShortcode;
                patient.SalutationId = patientData.PatientDetails.SalutationId;
                patient.SalutationDescription = patientData.PatientDetails.SalutationDescription;
                patient.SalutationCrmReference = patientData.PatientDetails.SalutationCrmReference;
                patient.TrustId = patientData.PatientDetails.TrustId;
                patient.TrustAddressLine1 = patientData.PatientDetails.TrustAddressLine1;
                patient.TrustAddressLine2 = patientData.PatientDetails.TrustAddressLine2;
                patient.TrustAddressLine3 = patientData.PatientDetails.TrustAddressLine3;
                patient.TrustAddressPostcode = patientData.PatientDetails.TrustAddressPostcode;
                patient.TrustAddressTown = patientData.PatientDetails.TrustAddressTown;
                patient.TrustCrmReference = patientData.PatientDetails.TrustCrmReference;
                patient.TrustName = patientData.PatientDetails.TrustName;
                patient.DischargeReferringTrustId = patientData.PatientDetails.DischargeReferringTrustId;
                patient.DischargeReferringTrustAddressLine1 = patientData.PatientDetails.DischargeReferringTrustAddressLine1;
                patient.DischargeReferringTrustAddressLine2 = patientData.PatientDetails.DischargeReferringTrustAddressLine2;
                patient.DischargeReferringTrustAddressLine3 = patientData.PatientDetails.DischargeReferringTrustAddressLine3;
                patient.DischargeReferringTrustAddressPostcode = patientData.PatientDetails.DischargeReferringTrustAddressPostcode;
                patient.DischargeReferringTrustAddressTown = patientData.PatientDetails.DischargeReferringTrustAddressTown;
                patient.DischargeReferringTrustCrmReference = patientData.PatientDetails.DischargeReferringTrustCrmReference;
                patient.DischargeReferringTrustName = patientData.PatientDetails.DischargeReferringTrustName;
                patient.DischargeReceivingTrustId = patientData.PatientDetails.DischargeReceivingTrustId;
                patient.DischargeReceivingTrustAddressLine1 = patientData.PatientDetails.DischargeReceivingTrustAddressLine1;
                patient.DischargeReceivingTrustAddressLine2 = patientData.PatientDetails.DischargeReceivingTrustAddressLine2;
                patient.DischargeReceivingTrustAddressLine3 = patientData.PatientDetails.DischargeReceivingTrustAddressLine3;
                patient.DischargeReceivingTrustAddressPostcode = patientData.PatientDetails.DischargeReceivingTrustAddressPostcode;
                patient.DischargeReceivingTrustAddressTown = patientData.PatientDetails.DischargeReceivingTrustAddressTown;
                patient.DischargeReceivingTrustCrmReference = patientData.PatientDetails.DischargeReceivingTrustCrmReference;
                patient.DischargeReceivingTrustName = patientData.PatientDetails.DischargeReceivingTrustName;
                // The receiving HCP comes from Ereg, while the referring HCP, both trusts and the
                // referring hospital come from CRM.
                patient.DischargeReceivingHcpId = eregPatientDetails.DischargeReceivingHcpId;
                patient.DischargeReceivingHcpFirstName = eregPatientDetails.DischargeReceivingHcpFirstName;
                patient.DischargeReceivingHcpLastName = eregPatientDetails.DischargeReceivingHcpLastName;
                patient.DischargeReceivingHcpCrmReference = eregPatientDetails.DischargeReceivingHcpCrmReference;
                patient.DischargeReferringHcpId = patientData.PatientDetails.DischargeReferringHcpId;
                patient.DischargeReferringHcpFirstName = patientData.PatientDetails.DischargeReferringHcpFirstName;
                patient.DischargeReferringHcpLastName = patientData.PatientDetails.DischargeReferringHcpLastName;
                patient.DischargeReferringHcpCrmReference = patientData.PatientDetails.DischargeReferringHcpCrmReference;
                patient.DischargeReferringHospitalId = patientData.PatientDetails.DischargeReferringHospitalId;
                patient.DischargeReferringHospitalAddressLine1 = patientData.PatientDetails.DischargeReferringHospitalAddressLine1;
                patient.DischargeReferringHospitalAddressLine2 = patientData.PatientDetails.DischargeReferringHospitalAddressLine2;
                patient.DischargeReferringHospitalAddressLine3 = patientData.PatientDetails.DischargeReferringHospitalAddressLine3;
                patient.DischargeReferringHospitalAddressPostcode = patientData.PatientDetails.DischargeReferringHospitalAddressPostcode;
                patient.DischargeReferringHospitalAddressTown = patientData.PatientDetails.DischargeReferringHospitalAddressTown;
                patient.DischargeReferringHospitalCrmReference = patientData.PatientDetails.DischargeReferringHospitalCrmReference;
                patient.DischargeReferringHospitalName = patientData.PatientDetails.DischargeReferringHospitalName;
                patient.DischargeANAId = patientData.PatientDetails.DischargeANAId;
                patient.DischargeANAFirstName = patientData.PatientDetails.DischargeANAFirstName;
                patient.DischargeANALastName = patientData.PatientDetails.DischargeANALastName;
                patient.DischargeANACrmReference = patientData.PatientDetails.DischargeANACrmReference;
                patient.DischargeAncillarySoldToId = patientData.PatientDetails.DischargeAncillarySoldToId;
                patient.DischargeAncillarySoldToAddressLine1 = patientData.PatientDetails.DischargeAncillarySoldToAddressLine1;
                patient.DischargeAncillarySoldToAddressLine2 = patientData.PatientDetails.DischargeAncillarySoldToAddressLine2;
                patient.DischargeAncillarySoldToAddressLine3 = patientData.PatientDetails.DischargeAncillarySoldToAddressLine3;
                patient.DischargeAncillarySoldToAddressPostcode = patientData.PatientDetails.DischargeAncillarySoldToAddressPostcode;
                patient.DischargeAncillarySoldToAddressTown = patientData.PatientDetails.DischargeAncillarySoldToAddressTown;
                patient.DischargeAncillarySoldToCrmReference = patientData.PatientDetails.DischargeAncillarySoldToCrmReference;
                patient.DischargeAncillarySoldToCytebexAccountNumber = patientData.PatientDetails.DischargeAncillarySoldToCytebexAccountNumber;
                patient.DischargeAncillarySoldToOrganisationName = patientData.PatientDetails.DischargeAncillarySoldToOrganisationName;
                patient.DischargePlasticsSoldToId = patientData.PatientDetails.DischargePlasticsSoldToId;
                patient.DischargePlasticsSoldToAddressLine1 = patientData.PatientDetails.DischargePlasticsSoldToAddressLine1;
                patient.DischargePlasticsSoldToAddressLine2 = patientData.PatientDetails.DischargePlasticsSoldToAddressLine2;
                patient.DischargePlasticsSoldToAddressLine3 = patientData.PatientDetails.DischargePlasticsSoldToAddressLine3;
                patient.DischargePlasticsSoldToAddressPostcode = patientData.PatientDetails.DischargePlasticsSoldToAddressPostcode;
                patient.DischargePlasticsSoldToAddressTown = patientData.PatientDetails.DischargePlasticsSoldToAddressTown;
                patient.DischargePlasticsSoldToCrmReference = patientData.PatientDetails.DischargePlasticsSoldToCrmReference;
                patient.DischargePlasticsSoldToCytebexAccountNumber = patientData.PatientDetails.DischargePlasticsSoldToCytebexAccountNumber;
                patient.DischargePlasticsSoldToOrganisationName = patientData.PatientDetails.DischargePlasticsSoldToOrganisationName;
                patient.DischargeFeedSoldToId = patientData.PatientDetails.DischargeFeedSoldToId;
                patient.DischargeFeedSoldToAddressLine1 = patientData.PatientDetails.DischargeFeedSoldToAddressLine1;
                patient.DischargeFeedSoldToAddressLine2 = patientData.PatientDetails.DischargeFeedSoldToAddressLine2;
                patient.DischargeFeedSoldToAddressLine3 = patientData.PatientDetails.DischargeFeedSoldToAddressLine3;
                patient.DischargeFeedSoldToAddressPostcode = patientData.PatientDetails.DischargeFeedSoldToAddressPostcode;
                patient.DischargeFeedSoldToAddressTown = patientData.PatientDetails.DischargeFeedSoldToAddressTown;
                patient.DischargeFeedSoldToCrmReference = patientData.PatientDetails.DischargeFeedSoldToCrmReference;
                patient.DischargeFeedSoldToCytebexAccountNumber = patientData.PatientDetails.DischargeFeedSoldToCytebexAccountNumber;
                patient.DischargeFeedSoldToOrganisationName = patientData.PatientDetails.DischargeFeedSoldToOrganisationName;
                patient.DischargeAncillaryInvoiceNumber = patientData.PatientDetails.DischargeAncillaryInvoiceNumber;
                patient.DischargeFeedInvoiceNumber = patientData.PatientDetails.DischargeFeedInvoiceNumber;
                patient.DischargePlasticsInvoiceNumber = patientData.PatientDetails.DischargePlasticsInvoiceNumber;
                // The days values are integer text: "14" becomes 14, an empty value leaves the
                // default, and "14.5" throws FormatException.
                if (!string.IsNullOrEmpty(patientData.PatientDetails.DischargeDaysFeedTTO))
                {
                    patient.DischargeDaysFeedTTO = Convert.ToInt32(patientData.PatientDetails.DischargeDaysFeedTTO);
                }
                if (!string.IsNullOrEmpty(patientData.PatientDetails.DischargeDaysPlasticTTO))
                {
                    patient.DischargeDaysPlasticTTO = Convert.ToInt32(patientData.PatientDetails.DischargeDaysPlasticTTO);
                }
                patient.DischargeDeliveryOptionId = patientData.PatientDetails.DischargeDeliveryOptionId;
                patient.DischargeDeliveryOptionCrmReference = patientData.PatientDetails.DischargeDeliveryOptionCrmReference;
                patient.DischargeDeliveryOptionDescription = patientData.PatientDetails.DischargeDeliveryOptionDescription;
                patient.DischargeDispensingOptionId = patientData.PatientDetails.DischargeDispensingOptionId;
                patient.DischargeDispensingOptionCrmReference = patientData.PatientDetails.DischargeDispensingOptionCrmReference;
                patient.DischargeDispensingOptionDescription = patientData.PatientDetails.DischargeDispensingOptionDescription;
                if (!string.IsNullOrEmpty(patientData.PatientDetails.DischargeIsBudgetHolderAgreedToPay))
                {
                    patient.DischargeIsBudgetHolderAgreedToPay = Convert.ToBoolean(patientData.PatientDetails.DischargeIsBudgetHolderAgreedToPay);
                }
                // These nullable Ereg values are copied only when present, so a null leaves the
                // new patient's own default in place.
                if (eregPatientDetails.DischargeIsRequestedPrescriptionFromGP != null)
                {
                    patient.DischargeIsRequestedPrescriptionFromGP = eregPatientDetails.DischargeIsRequestedPrescriptionFromGP;
                }
                if (eregPatientDetails.DischargeRegistrationDate != null)
                {
                    patient.DischargeRegistrationDate = eregPatientDetails.DischargeRegistrationDate;
                }
                patient.DischargeDeliveryInstructions = patientData.PatientDetails.DischargeDeliveryInstructions;
                // Regiment pointers are copied from Ereg as they stand, nulls included.
                patient.IsHasPendingRegiment = eregPatientDetails.IsHasPendingRegiment;
                patient.CurrentRegimentId = eregPatientDetails.CurrentRegimentId;
                patient.LastRegimentId = eregPatientDetails.LastRegimentId;
                if (eregPatientDetails.PatientSubmissionDateTimeAccepted != null)
                {
                    patient.PatientSubmissionDateTimeAccepted = eregPatientDetails.PatientSubmissionDateTimeAccepted;
                }
                if (eregPatientDetails.PatientSubmissionDateTimeIssued != null)
                {
                    patient.PatientSubmissionDateTimeIssued = eregPatientDetails.PatientSubmissionDateTimeIssued;
                }
                if (eregPatientDetails.PatientSubmissionDateTimeRejected != null)
                {
                    patient.PatientSubmissionDateTimeRejected = eregPatientDetails.PatientSubmissionDateTimeRejected;
                }
                patient.PatientSubmissionRejectionReason = eregPatientDetails.PatientSubmissionRejectionReason;
                patient.DischargeNonInventoryProducts = eregPatientDetails.DischargeNonInventoryProducts;
                patient.DischargeIsVatExemption = eregPatientDetails.DischargeIsVatExemption;
                patient.PatientSubmissionBy = eregPatientDetails.PatientSubmissionBy;
                patient.PatientSubmissionByCrmReference = eregPatientDetails.PatientSubmissionByCrmReference;
                patient.PatientSubmissionByFirstName = eregPatientDetails.PatientSubmissionByFirstName;
                patient.PatientSubmissionByLastName = eregPatientDetails.PatientSubmissionByLastName;
                patient.CreatedBy = eregPatientDetails.CreatedBy;
                patient.ModifiedBy = eregPatientDetails.ModifiedBy;
                patient.CreatedByFirstName = eregPatientDetails.CreatedByFirstName;
                patient.CreatedByLastName = eregPatientDetails.CreatedByLastName;
                patient.ModifiedByFirstName = eregPatientDetails.ModifiedByFirstName;
                patient.ModifiedByLastName = eregPatientDetails.ModifiedByLastName;
                patient.DateCreated = eregPatientDetails.DateCreated;
                patient.DateModified = eregPatientDetails.DateModified;
                patient.DateHcpDeleted = eregPatientDetails.DateHcpDeleted;
                patient.DateInactive = eregPatientDetails.DateInactive;
                patient.DeletedByHcp = eregPatientDetails.DeletedByHcp;
                patient.IsHcpDeleted = eregPatientDetails.IsHcpDeleted;
                patient.IsH2HPatient = eregPatientDetails.IsH2HPatient;
                patient.H2HPatientType = eregPatientDetails.H2HPatientType;
                patient.ReferringHealthBoardId = eregPatientDetails.ReferringHealthBoardId;
                patient.ReferringHealthBoardName = eregPatientDetails.ReferringHealthBoardName;
                patient.ClinicalTeamId = eregPatientDetails.ClinicalTeamId;
                patient.TubeTypeId = eregPatientDetails.TubeTypeId;
                patient.FeedAdministrationId = eregPatientDetails.FeedAdministrationId;
                patient.ReasonForStoppingId = eregPatientDetails.ReasonForStoppingId;
                patient.DiagnosisCategoryId = eregPatientDetails.DiagnosisCategoryId;
                patient.PatientAreaId = eregPatientDetails.PatientAreaId;
                // The fields from here to the welcome pack block are all Ereg data with no CRM
                // counterpart in this mapping.
                patient.HEFStartDate = eregPatientDetails.HEFStartDate;
                patient.HEFStopDate = eregPatientDetails.HEFStopDate;
                patient.ClinicalTeamName = eregPatientDetails.ClinicalTeamName;
                patient.TubeTypeName = eregPatientDetails.TubeTypeName;
                patient.FeedAdministrationName = eregPatientDetails.FeedAdministrationName;
                patient.ReasonForStoppingName = eregPatientDetails.ReasonForStoppingName;
                patient.DiagnosisCategoryName = eregPatientDetails.DiagnosisCategoryName;
                patient.PatientAreaName = eregPatientDetails.PatientAreaName;
                patient.ACBSIndicatorId = eregPatientDetails.ACBSIndicatorId;
                patient.IsMeetPrescriberGuideline = eregPatientDetails.IsMeetPrescriberGuideline;
                patient.ACBSIndicatorName = eregPatientDetails.ACBSIndicatorName;
                patient.CPPharmacyId = eregPatientDetails.CPPharmacyId;
                patient.CPWeightUnit = eregPatientDetails.CPWeightUnit;
                patient.CPWeightKg = eregPatientDetails.CPWeightKg;
                patient.CPWeightPound = eregPatientDetails.CPWeightPound;
                patient.CPWeightOunce = eregPatientDetails.CPWeightOunce;
                patient.CPContactDate = eregPatientDetails.CPContactDate;
                patient.CPHeight = eregPatientDetails.CPHeight;
                patient.CPBMI = eregPatientDetails.CPBMI;
                patient.CPHealthCareSupportWorker = eregPatientDetails.CPHealthCareSupportWorker;
                patient.CPTherapist = eregPatientDetails.CPTherapist;
                patient.CPOutcomeStatusId = eregPatientDetails.CPOutcomeStatusId;
                patient.CPStartDate = eregPatientDetails.CPStartDate;
                patient.CPEndDate = eregPatientDetails.CPEndDate;
                patient.CPLocationSeenId = eregPatientDetails.CPLocationSeenId;
                patient.CPPharmacyPractice = eregPatientDetails.CPPharmacyPractice;
                patient.CPPharmacyAddressLine1 = eregPatientDetails.CPPharmacyAddressLine1;
                patient.CPPharmacyAddressLine2 = eregPatientDetails.CPPharmacyAddressLine2;
                patient.CPPharmacyAddressLine3 = eregPatientDetails.CPPharmacyAddressLine3;
                patient.CPPharmacyAddressTown = eregPatientDetails.CPPharmacyAddressTown;
                patient.CPPharmacyAddressPostCode = eregPatientDetails.CPPharmacyAddressPostCode;
                patient.CPOutcomeStatusName = eregPatientDetails.CPOutcomeStatusName;
                patient.CPLocationSeenName = eregPatientDetails.CPLocationSeenName;
                patient.IsLegalHold = eregPatientDetails.IsLegalHold;
                patient.FeedingMethod = eregPatientDetails.FeedingMethod;
                patient.WelcomePackPreferenceId = eregPatientDetails.WelcomePackPreferenceId;
                patient.WelcomePackCrmReference = eregPatientDetails.WelcomePackCrmReference;
                patient.WelcomePackPreferShortCode = eregPatientDetails.WelcomePackPreferShortCode;
                patient.WelcomePackPreferDesc = eregPatientDetails.WelcomePackPreferDesc;

                // Copying MoreAddress into a list means a null MoreAddress makes AddRange throw
                // ArgumentNullException, which the catch block reports like any other failure.
                var moreAddressData = new List<CrmWcfIntegrationServiceProxy.MoreAddressData>();
                moreAddressData.AddRange(patientData.MoreAddress);
                foreach (var pmData in moreAddressData)
                {
                    // Each CRM address becomes a new PatientAddress tied to the Ereg patient id,
                    // with no auto number and no country CRM reference.
                    var paNewRecord = new PatientAddress();

                    paNewRecord.PatientAddressId = null;
                    paNewRecord.PatientId = patientId;
                    paNewRecord.AddressLine1 = pmData.AddressLine1;
                    paNewRecord.AddressLine2 = pmData.AddressLine2;
                    paNewRecord.AddressLine3 = pmData.AddressLine3;
                    paNewRecord.AddressPostcode = pmData.AddressPostCode;
                    // The CRM city maps to AddressTown, and the CRM country text maps to
                    // AddressCountryDescription.
                    paNewRecord.AddressTown = pmData.AddressCity;
                    paNewRecord.AddressCountryDescription = pmData.AddressCountry;
                    paNewRecord.AddressCountryId = pmData.CountryId;
                    paNewRecord.AddressTypeDescription = pmData.AddressTypeDescription;
                    paNewRecord.AddressTypeId = pmData.AddressTypeId;

                    paNewRecord.PatientAddressAutoNumber = null; // N/A
                    paNewRecord.AddressCountryCrmReference = null;
                    // The comparison ignores case and the result is stored as a "1" or "0" flag:
                    // "True" or "true" gives "1", while "false", "" or "yes" gives "0". A null
                    // IsMainAddress throws at ToLower.
                    paNewRecord.IsMainAddress = pmData.IsMainAddress.ToLower() == "true" ? "1" : "0";

                    // Create New Id..
                    paNewRecord.PatientAddressId = Guid.NewGuid().ToString();

                    // The key is new each time, so this always adds an entry and never replaces an
                    // earlier address.
                    patient.Addresses[paNewRecord.PatientAddressId] = paNewRecord;
                }


                // Get Current patient's Ereg Specific Product list...
                var eregPatientProductLst = Management.PatientManagement.PatientGetEregSpecificProductsData(patientId, string.Empty);

                // Same pattern as the addresses: a null PatientMaterialData throws in AddRange and
                // ends the whole get.
                var productLst = new List<CrmWcfIntegrationServiceProxy.PatientMaterialDataRegiment>();
                productLst.AddRange(patientData.PatientMaterialData);
                foreach (var pmData in productLst)
                {
                    // Only records whose IsHistoric is exactly "0" are mapped; "1", null, empty or
                    // any other text are skipped.
                    if (string.IsNullOrEmpty(pmData.IsHistoric) || pmData.IsHistoric != "0") continue;

                    var ppRecord = new PatientProduct();
                    ppRecord.ProductId = pmData.ProductId;

                    // The default is set first and replaced only when CRM sent a value.
                    // ProductStatus "True" in any case gives an active product, and any other
                    // non-empty text gives an inactive one.
                    ppRecord.IsActiveProduct = false;
                    if (!string.IsNullOrEmpty(pmData.ProductStatus))
                    {
                        ppRecord.IsActiveProduct = pmData.ProductStatus.ToLower() == "true" ? true : false;
                    }

                    ppRecord.ProductDescription = pmData.ProductDescription;
                    ppRecord.PatientAddressTypeId = pmData.PatientAddressTypeId;
                    ppRecord.CrmReference = pmData.CrmReference;

                    // Optional dates are parsed with the invariant culture only when present, so a
                    // missing date leaves the property unset instead of failing.
                    if (!string.IsNullOrEmpty(pmData.PumpDeliveryDate))
                    {
                        var pumpDeliveryDate = Convert.ToDateTime(pmData.PumpDeliveryDate.ToString(), CultureInfo.InvariantCulture);
                        ppRecord.PumpDeliveryDate = pumpDeliveryDate;
                    }

                    ppRecord.PlasticProductFrequencyTypeDescription = pmData.PlasticProductFrequencyTypeDescription;
                    ppRecord.ProductCategoryDescription = pmData.ProductCategoryDescription;
                    // Quantities, volumes and case counts are integer text: a FeedVolumePer24Hours
                    // of "500" becomes 500, an empty value is skipped, and non-numeric text
                    // throws.
                    if (!string.IsNullOrEmpty(pmData.PlasticQuantity))
                    {
                        ppRecord.PlasticQuantity = Convert.ToInt32(pmData.PlasticQuantity);
                    }
                    ppRecord.FeedVolumeInformation = pmData.FeedVolumeInformation;
                    if (!string.IsNullOrEmpty(pmData.FeedVolumePer24Hours))
                    {
                        ppRecord.FeedVolumePer24Hours = Convert.ToInt32(pmData.FeedVolumePer24Hours);
                    }
                    if (!string.IsNullOrEmpty(pmData.FeedCasesPerMonth))
                    {
                        ppRecord.FeedCasesPerMonth = Convert.ToInt32(pmData.FeedCasesPerMonth);
                    }
                    ppRecord.PatientAddressTypeDescription = pmData.PatientAddressTypeDescription;
                    // The patient names on each product come from the CRM patient details, not
                    // from the product record.
                    ppRecord.PatientFirstName = patientData.PatientDetails.FirstName;
                    ppRecord.PatientId = patientId;
                    ppRecord.PatientLastName = patientData.PatientDetails.LastName;
                    ppRecord.PlasticProductFrequencyTypeCrmReference = pmData.PlasticProductFrequencyTypeCrmReference;
                    ppRecord.PlasticProductFrequencyTypeId = pmData.PlasticProductFrequencyTypeId;
                    ppRecord.ProductCategoryCrmReference = pmData.ProductCategoryCrmReference;
                    ppRecord.ProductCategoryDescription = pmData.ProductCategoryDescription;
                    ppRecord.ProductCategoryId = pmData.ProductCategoryId;
                    ppRecord.ProductCrmReference = pmData.ProductCrmReference;
                    ppRecord.ProductIsCytebexProduct = false;
                    if (!string.IsNullOrEmpty(pmData.ProductIsCytebexProduct))
                    {
                        // This flag treats "1" as true, unlike ProductStatus and ProductOnHold,
                        // which look for "true"; any other non-empty value means false.
                        ppRecord.ProductIsCytebexProduct = pmData.ProductIsCytebexProduct == "1" ? true : false;
                    }
                    ppRecord.ProductListNumber = pmData.ProductListNumber;
                    ppRecord.ProductSubCategoryCrmReference = pmData.ProductSubCategoryCrmReference;
                    ppRecord.ProductSubCategoryDescription = pmData.ProductSubCategoryDescription;
                    ppRecord.ProductSubCategoryId = pmData.ProductSubCategoryId;
                    ppRecord.ProductTypeCrmReference = pmData.ProductTypeCrmReference;
                    ppRecord.ProductTypeId = pmData.ProductTypeId;
                    ppRecord.IsHistoricalProduct = false;
                    if (!string.IsNullOrEmpty(pmData.IsHistoric))
                    {
                        ppRecord.IsHistoricalProduct = pmData.IsHistoric == "1" ? true : false;
                    }
                    if (!string.IsNullOrEmpty(pmData.EstimateDeliveryDate))
                    {
                        var estDelvDate = Convert.ToDateTime(pmData.EstimateDeliveryDate.ToString(), CultureInfo.InvariantCulture);
                        ppRecord.NextEstimatedDeliveryDate = estDelvDate;
                    }
                    if (!string.IsNullOrEmpty(pmData.LastDeliveryDate))
                    {
                        var lastDelvDate = Convert.ToDateTime(pmData.LastDeliveryDate.ToString(), CultureInfo.InvariantCulture);
                        ppRecord.LastDeliveryDate = lastDelvDate;
                    }
                    ppRecord.IsProductOnHold = false;
                    if (!string.IsNullOrEmpty(pmData.ProductOnHold))
                    {
                        // On hold follows the text rule: "TRUE" gives true, and "1" gives false.
                        ppRecord.IsProductOnHold = pmData.ProductOnHold.ToLower() == "true" ? true : false;
                    }

                    //======================
                    // SET: PatientProductId value for Edit Mode
                    //======================
                    if (eregPatientProductLst != null)
                    {
                        // Products are matched to Ereg rows by CrmReference. If several Ereg rows
                        // share a reference, the first in list order wins, and a null reference on
                        // both sides also counts as a match. Two CRM records with the same
                        // reference get the same id, so the later one replaces the earlier when
                        // stored by id.
                        var currPatientProduct = eregPatientProductLst.Where(x => x.CrmReference == pmData.CrmReference).FirstOrDefault();
                        // A match turns the CRM record into an edit of the existing Ereg product.
                        // It keeps the Ereg product id, address, PIP code, pump serial, supplier
                        // number, acceptance and removal flags, and audit data, while CRM still
                        // supplies product, category and delivery fields. Without a match a new
                        // GUID is issued, so the product is treated as new.
                        if (currPatientProduct != null)
                        {
                            // match found..
                            ppRecord.PatientProductId = currPatientProduct.PatientProductId;
                            // IsActive and PumpIsDeliveryRequired are set to true for every
                            // matched product, whatever the Ereg values were.
                            ppRecord.IsActive = true; // default ..
                            ppRecord.IsAwaitingAcceptance = currPatientProduct.IsAwaitingAcceptance;
                            ppRecord.PatientAddressId = currPatientProduct.PatientAddressId;
                            ppRecord.PIPCode = currPatientProduct.PIPCode;
                            ppRecord.ProductIsAwaitingRemoval = currPatientProduct.ProductIsAwaitingRemoval;
                            ppRecord.DateCreated = currPatientProduct.DateCreated;
                            ppRecord.DateModified = currPatientProduct.DateModified;
                            ppRecord.CreatedBy = currPatientProduct.CreatedBy;
                            ppRecord.ModifiedBy = currPatientProduct.ModifiedBy;

                            ppRecord.PumpIsDeliveryRequired = true;
                            ppRecord.PumpSerialNumber = currPatientProduct.PumpSerialNumber;

                            ppRecord.ProductSupplierNumber = currPatientProduct.ProductSupplierNumber;
                        }
                        else
                        {
                            // No match found - create a new one..
                            ppRecord.PatientProductId = Guid.NewGuid().ToString();
                        }
                    }
                    //======================

                    //===
                    // Store..
                    patient.Products[ppRecord.PatientProductId] = ppRecord;
                }

                // The patient is added only after every field and nested record has mapped, so a
                // failure anywhere above leaves the list empty.
                patients.Add(patient);


                //*************************
                // Log the action
                //-------------------------
                datapatientSyncLogUpdate.IsProcessed = true;
                // Success is marked only here. Since the finally block saves the log on every
                // path, IsProcessed separates this path from early returns and failures.
                datapatientSyncLogUpdate.DateProcessed = DateTime.Today;
                // String concatenation treats a null Details as empty, so this text is appended to
                // whatever the log already held.
                datapatientSyncLogUpdate.Details = datapatientSyncLogUpdate.Details + "PatientGet Successful";

            }
            catch (Exception ex)
            {
                // The message and stack trace go into the log details and then, through
                // NotifyAdmin, to the administrator together with the CRM reference.
                datapatientSyncLogUpdate.Details = datapatientSyncLogUpdate.Details +
                    "Failure: Unable to process CRM Patient Get Error: " + ex.Message + ex.StackTrace;

                //*************************
                // Send error to admin
                //-------------------------
                Web.ListManager.NotifyAdmin("Patient Get Notify Error: " + patientCRMReferenceId + " >>> " + datapatientSyncLogUpdate.Details);

                //*************************
                // Throw the error
                //-------------------------
                Common.CustomException.ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                // Make sure that we'll save the log
                DataAccess.LookupDataProvider.SystemApiCallLogSave(datapatientSyncLogUpdate);
                // Releases the client on every path. It is still null when the failure came before
                // construction, which CloseServiceClient ignores.
                CloseServiceClient(idGenericIntSrv);
            }

            // Reached after success, or after the catch block finishes without the exception
            // leaving it; the early returns inside the try skip this line but still pass through
            // finally.
            return patients;
        }

        /// <summary>Makes one call on a CRM client, then closes it (or aborts it) whether the call succeeds or fails.</summary>
        private static TResult CallAndClose<TResult>(ICommunicationObject client, Func<TResult> call)
        {
            // The result of call is produced before finally runs, so the client is closed after
            // the value exists. If call throws, the client is still closed and the exception then
            // propagates to the caller.
            try
            {
                return call();
            }
            finally
            {
                CloseServiceClient(client);
            }
        }

        /// <summary>
        /// Null is ignored, so callers can pass a client that was never created.
        /// </summary>
        private static void CloseServiceClient(ICommunicationObject client)
        {
            if (client == null) return;
            try
            {
                // A faulted channel cannot be closed gracefully, so it is aborted at once. Close
                // on a channel in any other state can still throw, for example on a timeout or a
                // communication error.
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else
                    client.Close();
            }
            catch (Exception)
            {
                // Abort is the fallback when Close throws, so the client is torn down either way,
                // and the exception is swallowed here instead of reaching the caller.
                client.Abort();
            }
        }
        #endregion
    }
}

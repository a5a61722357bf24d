/*
 * Sends an amended patient record to the CRM service and records the outcome. AmendPatientInCrm
 * first maps the patient onto a CreatePatientAmendmentRequest. It then loads the patient's
 * previous regiment and compares the two, building change-set strings for the patient, for each
 * additional address and for each product. Products and addresses that did not change are left out
 * of the request. Products that are no longer present are sent with a quantity of zero, and pumps
 * that need no delivery are sent as pump scans. After the service call, CRM references returned
 * for new products are saved back. A SystemApiCallLog row describing success or failure is saved
 * in every case once the main try block is entered.
 */
#region Using Directives

using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;

using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;

using PatientProduct = GalteTec.Client.Cytebex.ERegistration.Common.Entity.PatientProduct;

#endregion Using Directives

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM {
    public static partial class CrmServiceWrapper {

        private static void AmendPatientInCrm(Patient patient) {
            // stop integration from application server
            if (!AppSettingIsDynamicsIntegrationEnabled) return;

            // Parameter logging sits in its own try so that a failure while serialising or writing
            // the patient only goes to the exception handler and never stops the amendment itself.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled) {
                // 2. Log CRM call parameters
                try {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientAmend =================");
                    sb.AppendLine(UtilityHelper.SerializeObjectToXML(patient));
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception ex) {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // The log row is created before the main try so that the finally block can always save
            // it, whether the call succeeds, returns a CRM error or throws.
            SystemApiCallLog syncActivity = new SystemApiCallLog();
            try
            {
                // Both lookups use the indexer directly, so a missing enum key throws inside the
                // try; that exception lands in the general catch and the partly filled log row is
                // still saved.
                syncActivity.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTAMENDMENT.ToString()];
                syncActivity.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                syncActivity.AttemptsCount = 1;
                // DateTime.Today carries no time of day, so the log keeps only the date of the
                // attempt.
                syncActivity.DateProcessLastAttempted = DateTime.Today;
                syncActivity.EntityId = patient.PatientId;
                syncActivity.EntityName = patient.NameWithInitial;

                // Most lookup fields below follow one pattern: the local id is looked up in a
                // ListManager list and its CrmReference is sent, or an empty string when the id is
                // not in the list. For example, an AddressCountryId missing from CountryList sends
                // Country as "".
                CreatePatientAmendmentRequest request = new CreatePatientAmendmentRequest();
                request.ContactReferenceId = patient.CrmReference;
                request.ERegAmendmentId = patient.CurrentRegimentId;
                request.ANAId = ListManager.ANAList.ContainsKey(patient.DischargeANAId) ? ListManager.ANAList[patient.DischargeANAId].CrmReference : "";
                request.Address1 = patient.AddressLine1;
                request.Address2 = patient.AddressLine2;
                request.Address3 = patient.AddressLine3;
                request.City = patient.AddressTown;
                request.PostcodeOuter = patient.AddressPostcodeOuter;
                request.PostcodeInner = patient.AddressPostcodeInner;
                request.Country = ListManager.CountryList.ContainsKey(patient.AddressCountryId) ? ListManager.CountryList[patient.AddressCountryId].CrmReference : "";
                request.CommunityDieticianId = patient.DischargeReceivingHcpCrmReference;
                // The nullable budget-holder flag is read through .Value, so a patient without
                // this value throws here and ends up in the general catch, and no request is sent.
                request.ConfirmationBudgetHolderAsAgreedToPay = patient.DischargeIsBudgetHolderAgreedToPay.Value ? "1" : "0";
                request.ConsentObtained = patient.IsConsentObtained ? "1" : "0";
                request.ConsentType = ListManager.ConsentObtainedList.ContainsKey(patient.ConsentObtainedId) ? ListManager.ConsentObtainedList[patient.ConsentObtainedId].CrmReference : "";
                request.ContactCarer = patient.CarerName;
                request.ContactNumber = patient.ContactNumber;
                request.ContactNumberForCalls = patient.CarerTelephoneNumber;
                request.CustomerOrderNoAncillaries = patient.DischargeAncillaryInvoiceNumber;
                request.CustomerOrderNoFeed = patient.DischargeFeedInvoiceNumber;
                request.CustomerOrderNoPlastics = patient.DischargePlasticsInvoiceNumber;
                // Dates are sent as day/month/year. The "/" in a custom .NET format string is
                // replaced by the current culture's date separator.
                request.DateOfBirth = patient.DateOfBirth.ToString("dd/MM/yyyy");
                // Optional discharge date and TTO day counts become empty strings when they have
                // no value, rather than being left null in the request.
                request.DateOfDischarge = patient.DischargeRegistrationDate == null ? "" : patient.DischargeRegistrationDate.Value.ToString("dd/MM/yyyy");
                request.DaysFeedTTO = patient.DischargeDaysFeedTTO == null ? "" : patient.DischargeDaysFeedTTO.Value.ToString();
                request.DaysPlasticsTTO = patient.DischargeDaysPlasticTTO == null ? "" : patient.DischargeDaysPlasticTTO.Value.ToString();
                request.DieticianCompletingFormId = patient.PatientSubmissionByCrmReference;
                request.DietitianNotesForH2H = patient.Comments;
                request.ReferringHospitalId = ListManager.HospitalList.ContainsKey(patient.DischargeReferringHospitalId) ? ListManager.HospitalList[patient.DischargeReferringHospitalId].CrmReference : "";
                // The ids of these optional lookups are checked for null or empty first; when the
                // id is blank the field is sent as "" without a lookup.
                request.DispensingOption = !string.IsNullOrEmpty(patient.DischargeDispensingOptionId) && ListManager.DispensingOptionList.ContainsKey(patient.DischargeDispensingOptionId) ? ListManager.DispensingOptionList[patient.DischargeDispensingOptionId].CrmReference : "";
                request.Email = patient.EmailAddress;
                request.ERegistrationDeliveryInstruction = patient.DischargeDeliveryInstructions;
                request.ERegPatientStatus = ListManager.PatientStatusList.ContainsKey(patient.PatientStatusId) ? ListManager.PatientStatusList[patient.PatientStatusId].CrmReference : "";
                request.FirstName = patient.FirstName;
                // Only "M" maps to "1"; any other gender value, including null or an empty value,
                // is sent as "2".
                request.Gender = patient.Gender == "M" ? "1" : "2";
                // The comparison with true makes a null flag send "0", the same as false.
                request.GPContacted = patient.DischargeIsRequestedPrescriptionFromGP == true ? "1" : "0";
                request.GPNameId = ListManager.GPContactList.ContainsKey(patient.GPContactId) ? ListManager.GPContactList[patient.GPContactId].CrmReference : "";
                request.GPSurgeryId = ListManager.GPList.ContainsKey(patient.GPId) ? ListManager.GPList[patient.GPId].CrmReference : "";
                request.LastName = patient.LastName;
                request.MobileNumber = patient.MobileNumber;
                request.NHSNumber = patient.PatientHospitalNumber;
                // Only "A" maps to "0"; every other value, including null, is sent as "1".
                request.PaediatricAdult = patient.AdultPaediatric == "A" ? "0" : "1";
                request.PatientConsentsToEmail = patient.IsContactableByEmail ? "1" : "0";
                request.PatientConsentsToSMS = patient.IsContactableBySms ? "1" : "0";
                request.PreferredContactLanguage = !string.IsNullOrEmpty(patient.PrefferedLanguageId) && ListManager.LanguageList.ContainsKey(patient.PrefferedLanguageId) ? ListManager.LanguageList[patient.PrefferedLanguageId].CrmReference : "";
                request.PreferredContactMethod = !string.IsNullOrEmpty(patient.ContactMethodId) && ListManager.ContactMethodList.ContainsKey(patient.ContactMethodId) ? ListManager.ContactMethodList[patient.ContactMethodId].CrmReference : "";
                request.ReasonForNoPatientConsent = patient.PatientConsentNotObtainedReason;
                request.ReferringDieticianId = patient.DischargeReferringHcpCrmReference;
                request.RelationshipToContact = !string.IsNullOrEmpty(patient.CarerTypeId) && ListManager.CarerTypeList.ContainsKey(patient.CarerTypeId) ? ListManager.CarerTypeList[patient.CarerTypeId].CrmReference : "";
                request.SubmitPatientRegistrationScheduleDelivery = !string.IsNullOrEmpty(patient.DischargeDeliveryOptionId) && ListManager.DeliveryOptionList.ContainsKey(patient.DischargeDeliveryOptionId) ? ListManager.DeliveryOptionList[patient.DischargeDeliveryOptionId].CrmReference : "";
                request.Title = ListManager.SalutationList.ContainsKey(patient.SalutationId) ? ListManager.SalutationList[patient.SalutationId].CrmReference : "";
                request.TrustNameId = ListManager.TrustList.ContainsKey(patient.TrustId) ? ListManager.TrustList[patient.TrustId].CrmReference : "";
                request.NonInventoryProducts = patient.DischargeNonInventoryProducts;
                request.NewAncillariesPayeeId = patient.DischargeAncillarySoldToCrmReference;
                request.NewFeedPayeeId = patient.DischargeFeedSoldToCrmReference;
                request.NewPlasticsPayeeId = patient.DischargePlasticsSoldToCrmReference;
                // The four feeding-method flags are sent as the strings "true" or "false", and
                // each starts as "false".
                string[] feedingMethodList = null;
                string bolus = "false";
                string gravity = "false";
                string pump = "false";
                string sip = "false";
                if (!string.IsNullOrEmpty(patient.FeedingMethod))
                {
                    // FeedingMethod holds ';'-separated feeding method ids. Each id is mapped to
                    // its short code and sets one flag. For example, two ids whose short codes are
                    // SIP and PUMP give sip "true", pump "true", gravity "false" and bolus
                    // "false".
                    feedingMethodList = patient.FeedingMethod.Split(";"[0]);
                    if (feedingMethodList.Length != 0)
                    {
                        foreach (string strVal in feedingMethodList)
                        {
                            // Short codes other than the four listed leave every flag unchanged.
                            switch (ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == strVal).FirstOrDefault().FeedingMethodShortCode)
                            {
                                case "SIP":
                                    sip = "true";
                                    break;
                                case "GRAVITY":
                                    gravity = "true";
                                    break;
                                case "BOLUS":
                                    bolus = "true";
                                    break;
                                case "PUMP":
                                    pump = "true";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        string fm = ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == patient.FeedingMethod).FirstOrDefault().FeedingMethodShortCode;
                        if (!string.IsNullOrEmpty(fm))
                        {
                            switch (fm)
                            {
                                case "SIP":
                                    sip = "true";
                                    break;
                                case "GRAVITY":
                                    gravity = "true";
                                    break;
                                case "BOLUS":
                                    bolus = "true";
                                    break;
                                case "PUMP":
                                    pump = "true";
                                    break;
                            }
                        }
                    }
                }
                request.Sip = sip;
                request.Gravity = gravity;
                request.Bolus = bolus;
                request.Pump = pump;
                request.WelcomePackReference = patient.WelcomePackCrmReference;

                // The change set stays empty when no earlier regiment is found, so the request
                // then goes out with an empty FieldChangeSet.
                string changes = "";
                // LastRegimentId selects the stored previous version of this patient. It is the
                // baseline for every comparison that follows, including the address and product
                // loops.
                Patient originalPatient = PatientDataProvider.PatientRegimentGet(patient.LastRegimentId);
                if (originalPatient != null)
                {
                    // Lookup fields are compared on their local ids rather than on the CRM
                    // references sent in the request. Free-text fields compare the request value
                    // against the original's raw property.
                    changes = AppendChangeSet(changes, "anaid", patient.DischargeANAId, originalPatient.DischargeANAId);
                    changes = AppendChangeSet(changes, "address1", request.Address1, originalPatient.AddressLine1);
                    changes = AppendChangeSet(changes, "address2", request.Address2, originalPatient.AddressLine2);
                    changes = AppendChangeSet(changes, "address3", request.Address3, originalPatient.AddressLine3);
                    changes = AppendChangeSet(changes, "city", request.City, originalPatient.AddressTown);
                    changes = AppendChangeSet(changes, "postcodeouter", request.PostcodeOuter, originalPatient.AddressPostcodeOuter);
                    changes = AppendChangeSet(changes, "postcodeinner", request.PostcodeInner, originalPatient.AddressPostcodeInner);
                    changes = AppendChangeSet(changes, "country", patient.AddressCountryId, originalPatient.AddressCountryId);
                    changes = AppendChangeSet(changes, "communitydieticianid", patient.DischargeReceivingHcpId, originalPatient.DischargeReceivingHcpId);
                    // Nullable booleans are compared through ToString, so null becomes "" and a
                    // change from null to false is seen as a difference.
                    changes = AppendChangeSet(changes, "confirmationbudgetholderasagreedtopay", patient.DischargeIsBudgetHolderAgreedToPay.ToString(), originalPatient.DischargeIsBudgetHolderAgreedToPay.ToString());
                    changes = AppendChangeSet(changes, "consenttype", patient.ConsentObtainedId, originalPatient.ConsentObtainedId);
                    changes = AppendChangeSet(changes, "contactcarer", request.ContactCarer, originalPatient.CarerName);
                    changes = AppendChangeSet(changes, "contactnumber", request.ContactNumber, originalPatient.ContactNumber);
                    changes = AppendChangeSet(changes, "contactnumberforcalls", request.ContactNumberForCalls, originalPatient.CarerTelephoneNumber);
                    changes = AppendChangeSet(changes, "customerordernoancillaries", request.CustomerOrderNoAncillaries, originalPatient.DischargeAncillaryInvoiceNumber);
                    changes = AppendChangeSet(changes, "customerordernofeed", request.CustomerOrderNoFeed, originalPatient.DischargeFeedInvoiceNumber);
                    changes = AppendChangeSet(changes, "customerordernoplastics", request.CustomerOrderNoPlastics, originalPatient.DischargePlasticsInvoiceNumber);
                    // Dates are compared in ddMMyyyy form, so only the calendar day counts and no
                    // separator or culture affects the comparison.
                    changes = AppendChangeSet(changes, "dateofbirth", patient.DateOfBirth.ToString("ddMMyyyy"), originalPatient.DateOfBirth.ToString("ddMMyyyy"));
                    // This comparison reads both discharge dates through .Value, so either one
                    // being null throws into the general catch.
                    changes = AppendChangeSet(changes, "dateofdischarge", patient.DischargeRegistrationDate.Value.ToString("ddMMyyyy"), originalPatient.DischargeRegistrationDate.Value.ToString("ddMMyyyy"));
                    changes = AppendChangeSet(changes, "daysfeedtto", request.DaysFeedTTO, originalPatient.DischargeDaysFeedTTO == null ? "" : originalPatient.DischargeDaysFeedTTO.Value.ToString());
                    changes = AppendChangeSet(changes, "daysplasticstto", request.DaysPlasticsTTO, originalPatient.DischargeDaysPlasticTTO == null ? "" : originalPatient.DischargeDaysPlasticTTO.Value.ToString());
                    changes = AppendChangeSet(changes, "dieticiancompletingformid", patient.PatientSubmissionBy, originalPatient.PatientSubmissionBy);
                    changes = AppendChangeSet(changes, "dietitiannotesforh2h", patient.Comments, originalPatient.Comments);
                    changes = AppendChangeSet(changes, "referringhospitalid", patient.DischargeReferringHospitalId, originalPatient.DischargeReferringHospitalId);
                    changes = AppendChangeSet(changes, "dispensingoption", patient.DischargeDispensingOptionId, originalPatient.DischargeDispensingOptionId);
                    changes = AppendChangeSet(changes, "email", request.Email, originalPatient.EmailAddress);
                    changes = AppendChangeSet(changes, "eregistrationdeliveryinstruction", request.ERegistrationDeliveryInstruction, originalPatient.DischargeDeliveryInstructions);
                    changes = AppendChangeSet(changes, "eregpatientstatus", patient.PatientStatusId, originalPatient.PatientStatusId);
                    changes = AppendChangeSet(changes, "firstname", request.FirstName, originalPatient.FirstName);
                    changes = AppendChangeSet(changes, "gender", patient.Gender, originalPatient.Gender);
                    changes = AppendChangeSet(changes, "gpcontacted", patient.DischargeIsRequestedPrescriptionFromGP.ToString(), originalPatient.DischargeIsRequestedPrescriptionFromGP.ToString());
                    changes = AppendChangeSet(changes, "gpnameid", patient.GPContactId, originalPatient.GPContactId);
                    changes = AppendChangeSet(changes, "gpsurgeryid", patient.GPId, originalPatient.GPId);
                    changes = AppendChangeSet(changes, "lastname", patient.LastName, originalPatient.LastName);
                    changes = AppendChangeSet(changes, "mobilenumber", patient.MobileNumber, originalPatient.MobileNumber);
                    changes = AppendChangeSet(changes, "nhsnumber", patient.PatientHospitalNumber, originalPatient.PatientHospitalNumber);
                    changes = AppendChangeSet(changes, "paediatricadult", patient.AdultPaediatric, originalPatient.AdultPaediatric);
                    changes = AppendChangeSet(changes, "patientconsentstoemail", patient.IsContactableByEmail.ToString(), originalPatient.IsContactableByEmail.ToString());
                    changes = AppendChangeSet(changes, "patientconsentstosms", patient.IsContactableBySms.ToString(), originalPatient.IsContactableBySms.ToString());
                    changes = AppendChangeSet(changes, "preferredcontactlanguage", patient.PrefferedLanguageId, originalPatient.PrefferedLanguageId);
                    changes = AppendChangeSet(changes, "preferredcontactmethod", patient.ContactMethodId, originalPatient.ContactMethodId);
                    changes = AppendChangeSet(changes, "reasonfornopatientconsent", patient.PatientConsentNotObtainedReason, originalPatient.PatientConsentNotObtainedReason);
                    changes = AppendChangeSet(changes, "referringdieticianid", patient.DischargeReferringHcpId, originalPatient.DischargeReferringHcpId);
                    changes = AppendChangeSet(changes, "relationshiptocontact", patient.CarerTypeId, originalPatient.CarerTypeId);
                    changes = AppendChangeSet(changes, "submitpatientregistrationscheduledelivery", patient.DischargeDeliveryOptionId, originalPatient.DischargeDeliveryOptionId);
                    changes = AppendChangeSet(changes, "title", patient.SalutationId, originalPatient.SalutationId);
                    changes = AppendChangeSet(changes, "trustnameid", patient.TrustId, originalPatient.TrustId);
                    changes = AppendChangeSet(changes, "noninventoryproducts", patient.DischargeNonInventoryProducts, originalPatient.DischargeNonInventoryProducts);
                    changes = AppendChangeSet(changes, "newancillariespayeeid", patient.DischargeAncillarySoldToId, originalPatient.DischargeAncillarySoldToId);
                    changes = AppendChangeSet(changes, "newfeedpayeeid", patient.DischargeFeedSoldToId, originalPatient.DischargeFeedSoldToId);
                    changes = AppendChangeSet(changes, "newplasticspayeeid", patient.DischargePlasticsSoldToId, originalPatient.DischargePlasticsSoldToId);

                    // The original patient's feeding flags are rebuilt exactly as the current ones
                    // were, so the sip, gravity, bolus and pump entries compare like-for-like
                    // "true" and "false" strings.
                    string[] originalFeedingMethodList = null;
                    string originalBolus = "false";
                    string originalGravity = "false";
                    string originalPump = "false";
                    string originalSip = "false";
                    if (!string.IsNullOrEmpty(originalPatient.FeedingMethod))
                    {
                        originalFeedingMethodList = originalPatient.FeedingMethod.Split(";"[0]);
                        if (originalFeedingMethodList.Length != 0)
                        {
                            foreach (string strVal in originalFeedingMethodList)
                            {
                                switch (ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == strVal).FirstOrDefault().FeedingMethodShortCode)
                                {
                                    case "SIP":
                                        originalSip = "true";
                                        break;
                                    case "GRAVITY":
                                        originalGravity = "true";
                                        break;
                                    case "BOLUS":
                                        originalBolus = "true";
                                        break;
                                    case "PUMP":
                                        originalPump = "true";
                                        break;
                                }
                            }
                        }
                        else
                        {
                            string fm = ListManager.FeedingMethodList.Values.Where(x => x.FeedingMethodId == originalPatient.FeedingMethod).FirstOrDefault().FeedingMethodShortCode;
                            if (!string.IsNullOrEmpty(fm))
                            {
                                switch (fm)
                                {
                                    case "SIP":
                                        originalSip = "true";
                                        break;
                                    case "GRAVITY":
                                        originalGravity = "true";
                                        break;
                                    case "BOLUS":
                                        originalBolus = "true";
                                        break;
                                    case "PUMP":
                                        originalPump = "true";
                                        break;
                                }
                            }
                        }
                    }

                    // These four entries compare derived flags rather than the raw FeedingMethod
                    // string. Reordering the ids, such as "a;b" against "b;a", therefore records
                    // no change.
                    changes = AppendChangeSet(changes, "sip", sip, originalSip);
                    changes = AppendChangeSet(changes, "gravity", gravity, originalGravity);
                    changes = AppendChangeSet(changes, "bolus", bolus, originalBolus);
                    changes = AppendChangeSet(changes, "pump", pump, originalPump);
                    changes = AppendChangeSet(changes, "welcomepackreference", patient.WelcomePackCrmReference, originalPatient.WelcomePackCrmReference);
                }
                // The patient-level change set is assigned even when it is empty, in which case
                // the CRM receives an empty list of changed fields.
                request.FieldChangeSet = changes;

                // Each additional address is sent when no original address of the same type
                // exists, or when at least one compared field differs. Unchanged addresses are
                // skipped.
                request.AdditionalDeliveryAddresses = new CreateAdditionalDeliveryAddressRequest();
                foreach (PatientAddress address in patient.Addresses.Values)
                {
                    // The shared changes variable is reset for each address so that earlier
                    // patient or address differences cannot leak into this address's decision.
                    changes = "";
                    AdditionalDeliveryAddressRequest additionalAddress = new AdditionalDeliveryAddressRequest();
                    additionalAddress.Address1 = address.AddressLine1;
                    additionalAddress.Address2 = address.AddressLine2;
                    additionalAddress.Address3 = address.AddressLine3;
                    additionalAddress.AddressType = address.AddressTypeDescription;
                    additionalAddress.City = address.AddressTown;
                    additionalAddress.Country = ListManager.CountryList.ContainsKey(address.AddressCountryId) ? ListManager.CountryList[address.AddressCountryId].CrmReference : "";
                    additionalAddress.PostcodeOuter = address.AddressPostcodeOuter;
                    additionalAddress.PostcodeInner = address.AddressPostcodeInner;

                    // Matching is by AddressTypeId, and only the first original address of that
                    // type is compared.
                    if (originalPatient.Addresses.Values.Where(p => p.AddressTypeId == address.AddressTypeId).Count() > 0)
                    {
                        PatientAddress originalAddress = originalPatient.Addresses.Values.Where(p => p.AddressTypeId == address.AddressTypeId)
                            .FirstOrDefault();
                        changes = AppendChangeSet(changes, "country", address.AddressCountryId, originalAddress.AddressCountryId);
                        changes = AppendChangeSet(changes, "addressline1", address.AddressLine1, originalAddress.AddressLine1);
                        changes = AppendChangeSet(changes, "addressline2", address.AddressLine2, originalAddress.AddressLine2);
                        changes = AppendChangeSet(changes, "addressline3", address.AddressLine3, originalAddress.AddressLine3);
                        // The change test uses the combined AddressPostcode, while the request
                        // carries the outer and inner parts separately.
                        changes = AppendChangeSet(changes, "postcode", address.AddressPostcode, originalAddress.AddressPostcode);
                        changes = AppendChangeSet(changes, "city", address.AddressTown, originalAddress.AddressTown);

                        // An empty change string here means the address matches its original, so
                        // it is left out of the request.
                        if (string.IsNullOrEmpty(changes)) continue;
                    }
                    request.AdditionalDeliveryAddresses.Add(additionalAddress);
                }
                changes = "";
                request.PatientProducts = new CreatePatientProductsRequest();

                // Each current product is mapped to a PatientProductRequest. New products are
                // always sent. Existing products are sent only when their change set is non-empty,
                // and pumps follow their own rules below.
                foreach (PatientProduct patientProduct in patient.Products.Values)
                {
                    changes = "";
                    // A null result means the product is new in this amendment; that choice
                    // decides most of the branches below.
                    PatientProduct originalPatientProduct = originalPatient.Products.Values.Where(p => p.PatientProductId == patientProduct.PatientProductId).FirstOrDefault();
                    PatientProductRequest product = new PatientProductRequest();
                    product.ERegPatientProductId = patientProduct.PatientProductId;
                    product.AddressType = patientProduct.PatientAddressTypeDescription;
                    product.PatientProductReferenceId = patientProduct.CrmReference;
                    product.ProductListNo = ListManager.ProductList.ContainsKey(patientProduct.ProductId) ? ListManager.ProductList[patientProduct.ProductId].ListNumber : "";
                    product.ProductType = ListManager.ProductTypeList.ContainsKey(patientProduct.ProductTypeId) ? ListManager.ProductTypeList[patientProduct.ProductTypeId].CrmReference : "";
                    // Pumps already on the original patient are never re-sent as products. New
                    // pumps are sent only when delivery is required, with quantity 1. New pumps
                    // without delivery are sent later as pump scans instead.
                    if (patientProduct.ProductTypeId == ListManager.ProductTypeIdPump)
                    {
                        if (originalPatientProduct != null) continue;
                        patientProduct.PumpIsDeliveryRequired = patientProduct.PumpIsDeliveryRequired;
                        patientProduct.PumpSerialNumber = patientProduct.PumpSerialNumber;
                        if (!patientProduct.PumpIsDeliveryRequired.Value) continue;
                        product.Quantity = "1";
                        // A pump without a delivery date is sent with an empty DeliveryDate rather
                        // than null.
                        product.DeliveryDate = patientProduct.PumpDeliveryDate == null ? "" : patientProduct.PumpDeliveryDate.Value.ToString("dd/MM/yyyy");
                        product.ERegistrationOnHold = "0";
                        // The extra-pump reason defaults to an empty string and is replaced only
                        // when the product carries a non-empty reason.
                        product.AdditionalPumpReqReason = string.Empty;

                        if (!string.IsNullOrEmpty(patientProduct.AdditionalPumpDeliveryReason))
                        {
                            product.AdditionalPumpReqReason = patientProduct.AdditionalPumpDeliveryReason;

                        }
                    }
                    else if (patientProduct.ProductTypeId == ListManager.ProductTypeIdFeed)
                    {
                        // The monthly case count and daily volume are read through .Value, so a
                        // feed product must have both set or the whole amendment fails into the
                        // general catch.
                        product.Quantity = patientProduct.FeedCasesPerMonth.Value.ToString();
                        product.VolumeInformation = patientProduct.FeedVolumeInformation;
                        product.VolumePer24Hours = patientProduct.FeedVolumePer24Hours.Value.ToString();
                        // The feed frequency comes from the same PlasticProductFrequencyTypeId
                        // property that plastic products use.
                        product.Frequency = !string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) && ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId)
                            ? ListManager.ProductFrequencyTypeList[patientProduct.PlasticProductFrequencyTypeId].CrmReference : "";

                        if (originalPatientProduct != null)
                        {
                            // For existing products the quantity is compared as text, with null
                            // shown as "".
                            changes = AppendChangeSet(changes, "quantity",
                                patientProduct.FeedCasesPerMonth == null ? "" : patientProduct.FeedCasesPerMonth.Value.ToString(),
                                originalPatientProduct.FeedCasesPerMonth == null ? "" : originalPatientProduct.FeedCasesPerMonth.Value.ToString());

                            // Fix issue with on hold flag regs where product Id is unknown
                            if (!changes.Contains("quantity"))
                            {
                                changes = AppendChangeSet(changes, "quantity",
                                        patientProduct.IsProductOnHold.ToString(), originalPatientProduct.IsProductOnHold.ToString());
                            }
                            changes = AppendChangeSet(changes, "eregistrationonhold",
                                patientProduct.IsProductOnHold ? "1" : "0",
                                originalPatientProduct.IsProductOnHold ? "1" : "0");
                        }
                        // The on-hold flag is sent as "1" or "0" for every feed product, new or
                        // existing, whatever the change set says.
                        product.ERegistrationOnHold = "0";
                        if (patientProduct.IsProductOnHold)
                        {
                            product.ERegistrationOnHold = "1";
                        }
                    }
                    else
                    {
                        // Every product type that is neither pump nor feed is handled as a plastic
                        // product, and its PlasticQuantity must have a value.
                        product.Quantity = patientProduct.PlasticQuantity.Value.ToString();
                        product.Frequency = !string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) && ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId)
                            ? ListManager.ProductFrequencyTypeList[patientProduct.PlasticProductFrequencyTypeId].CrmReference : "";
                        if (originalPatientProduct != null)
                        {
                            // This applies the same quantity and on-hold comparison as for feeds,
                            // using the plastic quantity instead of cases per month.
                            changes = AppendChangeSet(changes, "quantity",
                                patientProduct.PlasticQuantity == null ? "" : patientProduct.PlasticQuantity.Value.ToString(),
                                originalPatientProduct.PlasticQuantity == null ? "" : originalPatientProduct.PlasticQuantity.Value.ToString());

                            // Fix issue with on hold flag regs where product Id is unknown
                            if (!changes.Contains("quantity"))
                            {
                                changes = AppendChangeSet(changes, "quantity",
                                        patientProduct.IsProductOnHold.ToString(), originalPatientProduct.IsProductOnHold.ToString());
                            }
                            changes = AppendChangeSet(changes, "eregistrationonhold",
                                patientProduct.IsProductOnHold ? "1" : "0",
                                originalPatientProduct.IsProductOnHold ? "1" : "0");
                        }
                        product.ERegistrationOnHold = "0";
                        if (patientProduct.IsProductOnHold)
                        {
                            product.ERegistrationOnHold = "1";
                        }
                    }

                    // These comparisons run for every existing product, whatever its type, so
                    // fields that do not apply to a type are usually empty on both sides.
                    if (originalPatientProduct != null)
                    {
                        changes = AppendChangeSet(changes, "addresstype", patientProduct.PatientAddressTypeDescription, originalPatientProduct.PatientAddressTypeDescription);
                        // For non-pump products, product.DeliveryDate is never assigned and
                        // remains at its default.
                        changes = AppendChangeSet(changes, "deliverydate", product.DeliveryDate, originalPatientProduct.PumpDeliveryDate == null ? "" : originalPatientProduct.PumpDeliveryDate.Value.ToString("dd/MM/yyyy"));
                        changes = AppendChangeSet(changes, "volumeinformation", patientProduct.FeedVolumeInformation, originalPatientProduct.FeedVolumeInformation);
                        changes = AppendChangeSet(changes, "volumeper24hours",
                                patientProduct.FeedVolumePer24Hours == null ? "" : patientProduct.FeedVolumePer24Hours.Value.ToString(),
                                originalPatientProduct.FeedVolumePer24Hours == null ? "" : originalPatientProduct.FeedVolumePer24Hours.Value.ToString());
                        changes = AppendChangeSet(changes, "frequency", patientProduct.PlasticProductFrequencyTypeId, originalPatientProduct.PlasticProductFrequencyTypeId);

                        // Only existing products carry a FieldChangeSet; new products are sent
                        // without one.
                        product.FieldChangeSet = changes;
                    }

                    // An existing product whose change set came out empty has nothing to amend and
                    // is skipped. A new product never matches here and is always added.
                    if (originalPatient.Products.Values.Where(p => p.PatientProductId == patientProduct.PatientProductId).Count() > 0
                        && string.IsNullOrEmpty(changes)) continue;

                    request.PatientProducts.Add(product);
                }

                // Pumps needing no delivery are reported by serial number as scans. A scan is
                // added unless an original product has both the same id and the same serial,
                // compared case-insensitively. For example, "ab12" and "AB12" count as the same
                // serial, so no scan is added.
                request.PumpScans = new CreatePumpScansRequest();
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdPump && !p.PumpIsDeliveryRequired.Value))
                {
                    PumpScanRequest pumpScanRequest = new PumpScanRequest();
                    pumpScanRequest.PumpSerialNo = patientProduct.PumpSerialNumber;
                    if (originalPatient.Products.Values.Where(p => p.PatientProductId == patientProduct.PatientProductId
                        && p.PumpSerialNumber.ToLower() == patientProduct.PumpSerialNumber.ToLower()).Count() <= 0)
                    {
                        request.PumpScans.Add(pumpScanRequest);
                    }
                }

                // Products in the original that are missing from the current patient, and that
                // already have a CRM reference, are sent as removals. Removals carry quantity "0"
                // and a change set of only "quantity". Originals without a CRM reference were
                // never sent to the CRM and are ignored.
                foreach (PatientProduct patientProduct in originalPatient.Products.Values.Where(p => !string.IsNullOrEmpty(p.CrmReference)))
                {
                    if (patient.Products.Values.Where(p => p.PatientProductId == patientProduct.PatientProductId).Count() <= 0 && !string.IsNullOrEmpty(patientProduct.CrmReference))
                    {
                        PatientProductRequest product = new PatientProductRequest();
                        product.AddressType = patientProduct.PatientAddressTypeDescription;
                        product.PatientProductReferenceId = patientProduct.CrmReference;
                        product.ProductListNo = ListManager.ProductList.ContainsKey(patientProduct.ProductId) ? ListManager.ProductList[patientProduct.ProductId].ListNumber : "";
                        product.ProductType = ListManager.ProductTypeList.ContainsKey(patientProduct.ProductTypeId) ? ListManager.ProductTypeList[patientProduct.ProductTypeId].CrmReference : "";
                        // A removal request carries the type-specific descriptive fields, such as
                        // the pump delivery date or the feed volumes, so the CRM can identify the
                        // line being zeroed.
                        if (patientProduct.ProductTypeId == ListManager.ProductTypeIdPump)
                        {
                            product.DeliveryDate = patientProduct.PumpDeliveryDate == null ? "" : patientProduct.PumpDeliveryDate.Value.ToString("dd/MM/yyyy");
                        }
                        else if (patientProduct.ProductTypeId == ListManager.ProductTypeIdFeed)
                        {
                            product.VolumeInformation = patientProduct.FeedVolumeInformation;
                            // A removed feed product must still have a daily volume, because it is
                            // read through .Value.
                            product.VolumePer24Hours = patientProduct.FeedVolumePer24Hours.Value.ToString();
                            product.Frequency = !string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) && ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId)
                                ? ListManager.ProductFrequencyTypeList[patientProduct.PlasticProductFrequencyTypeId].CrmReference : "";
                        }
                        else
                        {
                            product.Frequency = !string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId) && ListManager.ProductFrequencyTypeList.ContainsKey(patientProduct.PlasticProductFrequencyTypeId)
                                ? ListManager.ProductFrequencyTypeList[patientProduct.PlasticProductFrequencyTypeId].CrmReference : "";
                        }
                        product.Quantity = "0";
                        product.FieldChangeSet = "quantity";
                        product.ERegistrationOnHold = "0";
                        if (patientProduct.IsProductOnHold)
                        {
                            product.ERegistrationOnHold = "1";
                        }
                        request.PatientProducts.Add(product);
                    }
                }

                //2. Perform CRM Call
                long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                ERegServiceClient client = new ERegServiceClient();
                // The service client authenticates with the user name and password held in the CRM
                // application settings.
                client.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                client.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // Removing the handler before adding it keeps a single registration on the
                // process-wide ServicePointManager callback, however many times this method runs.
                // Delegates built from the same static method compare equal, so the removal
                // matches an earlier addition.
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);

                PatientAmendmentResponse response;
                int total;
                // The finally block closes the client even when the service call throws. The
                // exception then still reaches the outer catch blocks.
                try
                {
                    response = client.CreatePatientAmendment(request);
                    total = CalcTime(startTime);
                }
                finally
                {
                    CloseServiceClient(client);
                }

                // The timing entry is written even when call logging is switched off, unlike the
                // parameter dump at the start.
                StringBuilder sb1 = new StringBuilder();
                sb1.AppendLine(" ");
                sb1.AppendLine(" ");
                sb1.AppendLine(" ===Patient Amend Total Time  =================");
                sb1.AppendLine(total.ToString());
                sb1.AppendLine(" ================ =================");
                LogInFile(sb1.ToString());

                // IsProcessed and DateProcessed are set as soon as any response arrives, before
                // its status is checked, so a CRM-reported error is still logged as processed.
                syncActivity.IsProcessed = true;
                syncActivity.DateProcessed = DateTime.Today;

                // Any status code other than "OK", in any letter case, is treated as failure.
                // Every returned error is joined into one message. For example, two errors E1 and
                // E2 give "***ERROR[E1]:desc1***ERROR[E2]:desc2".
                if (response.Status.Code.ToUpper() != "OK")
                {
                    string errors = "";
                    foreach (Error error in response.Status.Errors)
                    {
                        errors += "***ERROR[" + error.Code + "]:" + error.Description;
                    }
                    // This exception is caught by the CrmException handler below, so it never
                    // leaves the method.
                    throw new CrmException("CRM Error: " + errors);
                }

                // Only products that had no CRM reference before the call are updated. A returned
                // line is matched to the product by case-insensitive product id, and its reference
                // is saved so that later amendments treat the product as existing.
                foreach (PatientProduct patientProduct in patient.Products.Values)
                {
                    if (string.IsNullOrEmpty(patientProduct.CrmReference))
                    {
                        if (response.PatientProducts.Where(p => p.ERegPatientProductId.ToLower() == patientProduct.PatientProductId.ToLower()).Count() > 0)
                        {
                            patientProduct.CrmReference = response.PatientProducts.Where(p => p.ERegPatientProductId.ToLower() == patientProduct.PatientProductId.ToLower()).FirstOrDefault().PatientProductReferenceId;
                            PatientManagement.PatientProductSave(patientProduct, CrmServiceUserId);
                        }
                        // The on-hold flag is persisted for each such product that is on hold,
                        // whether or not the response contained a matching line.
                        if (!string.IsNullOrEmpty(patientProduct.PatientProductId) && patientProduct.IsProductOnHold)
                        {
                            PatientDataProvider.PatientProductOnHold(patientProduct.PatientProductId, CrmServiceUserId, true);
                        }
                    }
                }
                // Appending to the null Details string yields just the message, because string
                // concatenation treats null as empty.
                syncActivity.Details += "Patient Amendment Successful";
                return;
            }
            catch (CrmException cex)
            {
                syncActivity.Details += "Failure: Unable to process CRM Patient Amendment. " + cex.Message;
                // Notify & save API call log error
                ListManager.NotifyAdmin("Patient Amend Error: " + patient.PatientHospitalNumber + " >>> " + syncActivity.Details);
                return;
            }
            catch (Exception ex) {
                syncActivity.Details += "Failure: Unable to process CRM Patient Amendment. Error: " + ex.Message;
                // Notify & save API call log error
                ListManager.NotifyAdmin("Patient Amend Error: " + patient.PatientHospitalNumber + " >>> " + syncActivity.Details);
                ExceptionHandler.ProcessException(ex);
                return;
            }
            finally
            {
                // This runs on success and on both failure paths, so every attempt that reached
                // the try block leaves exactly one API call log row.
                LookupDataProvider.SystemApiCallLogSave(syncActivity);
            }
        }
    }
}

/*
 * Loads one patient registration record for a regiment id by running the PatientRegimentGet stored
 * procedure against the default Enterprise Library database and mapping the returned result sets
 * onto a new Patient. The first result set supplies the patient row. Personal fields in it go
 * through DecryptPatientData, clinician and user names go through DecryptUserData, and the
 * remaining columns are copied as text or cast to their CLR types. An optional second result set
 * fills the patient's Products collection and an optional third fills its Addresses, each keyed by
 * an id read from the row. The method returns null when the id is null or empty or when the first
 * result set has no rows.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Static entry point, so no PatientDataProvider instance or state is needed. It returns a
        /// fully populated Patient, or null when there is nothing to load. Database errors, missing
        /// columns and bad casts are not caught here and propagate to the caller.
        /// </summary>
        public static Patient PatientRegimentGet(string regimentId)
        {
            // Starts as null and is only replaced once a patient row is confirmed. Every early
            // exit therefore yields null, not a half-filled object.
            Patient patient = null;

            // A null or empty id skips the database call entirely. The method then returns null,
            // so callers must treat null as "no patient" whether the id was blank or simply not
            // found.
            if (!String.IsNullOrEmpty(regimentId))
            {
                // CreateDatabase with no argument resolves the default database from the
                // application's data configuration. Which server and connection string are used is
                // decided by configuration, not by this method.
                Database db = DatabaseFactory.CreateDatabase();

                string sqlCommand = "PatientRegimentGet";
                // The command is built as a stored-procedure call by name. The procedure's
                // result-set order (patient, products, addresses) and its column aliases are what
                // the mapping below depends on.
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // The local starts at zero and is then overwritten from the shared setting. Only
                // the value read from UtilityHelper.SetCommandTimeout matters.
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                // A configured value of zero leaves the provider's own default timeout in place.
                // For example, a setting of 120 makes the command wait up to 120 seconds, because
                // DbCommand.CommandTimeout is measured in seconds.
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                // The id is passed as a typed string parameter, not concatenated into SQL text.
                // The name @regimentId must match the procedure's parameter name exactly.
                db.AddInParameter(dbCommand, "@regimentId", DbType.String, regimentId);
                // ExecuteDataSet reads every result set the procedure returns into separate tables
                // in order: Tables[0] is the patient row, Tables[1] the products and Tables[2] the
                // addresses. The connection is handled by the library around this single call.
                DataSet dataSet = db.ExecuteDataSet(dbCommand);

                // Both checks are needed. A procedure that returns no result set at all would make
                // Tables[0] throw, and an unknown id returns an empty table. Only the first row is
                // ever read, so any extra rows in Tables[0] are ignored.
                if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    // From here on, every column name used must exist in Tables[0]. The DataRow
                    // string indexer throws ArgumentException for a name that is not in the table,
                    // so renaming a column in the procedure breaks this method at runtime.
                    patient = new Patient();

                    // A NULL column comes back as DBNull, whose ToString() is an empty string. For
                    // example, a NULL AddressLine2 reaches DecryptPatientData as "", so the
                    // decryption helper must accept empty input.
                    patient.AddressLine1 = DecryptPatientData(dataSet.Tables[0].Rows[0]["AddressLine1"].ToString());
                    patient.AddressLine2 = DecryptPatientData(dataSet.Tables[0].Rows[0]["AddressLine2"].ToString());
                    patient.AddressLine3 = DecryptPatientData(dataSet.Tables[0].Rows[0]["AddressLine3"].ToString());
                    patient.AddressTown = DecryptPatientData(dataSet.Tables[0].Rows[0]["AddressTown"].ToString());
                    // Country id, CRM reference and description are copied without decryption,
                    // while the free-text address lines and postcode around them are decrypted.
                    // Each new column must be given the same treatment the procedure applies when
                    // storing it.
                    patient.AddressCountryId = dataSet.Tables[0].Rows[0]["AddressCountryId"].ToString();
                    patient.AddressPostcode = DecryptPatientData(dataSet.Tables[0].Rows[0]["AddressPostcode"].ToString());
                    patient.AddressCountryCrmReference = dataSet.Tables[0].Rows[0]["AddressCountryCrmReference"].ToString();
                    patient.AddressCountryDescription = dataSet.Tables[0].Rows[0]["AddressCountryDescription"].ToString();
                    // Id and reference columns are kept as strings via ToString() whatever their
                    // database type. A NULL id becomes "" rather than null, so callers test for
                    // empty strings.
                    patient.PatientId = dataSet.Tables[0].Rows[0]["PatientId"].ToString();
                    patient.CrmReference = dataSet.Tables[0].Rows[0]["CrmReference"].ToString();
                    // Carer name and telephone number are treated as patient personal data and use
                    // the same DecryptPatientData helper as the patient's own name and contact
                    // fields.
                    patient.CarerName = DecryptPatientData(dataSet.Tables[0].Rows[0]["CarerName"].ToString());
                    patient.CarerTelephoneNumber = DecryptPatientData(dataSet.Tables[0].Rows[0]["CarerTelephoneNumber"].ToString());
                    patient.ContactMethodId = dataSet.Tables[0].Rows[0]["ContactMethodId"].ToString();
                    patient.ContactMethodCrmReference = dataSet.Tables[0].Rows[0]["ContactMethodCrmReference"].ToString();
                    patient.ContactMethodDescription = dataSet.Tables[0].Rows[0]["ContactMethodDescription"].ToString();
                    patient.PrefferedLanguageId = dataSet.Tables[0].Rows[0]["PrefferedLanguageId"].ToString();
                    patient.PrefferedLanguageCrmReference = dataSet.Tables[0].Rows[0]["PrefferedLanguageCrmReference"].ToString();
                    patient.PrefferedLanguageDescription = dataSet.Tables[0].Rows[0]["PrefferedLanguageDescription"].ToString();
                    patient.CarerTypeId = dataSet.Tables[0].Rows[0]["CarerTypeId"].ToString();
                    patient.CarerTypeCrmReference = dataSet.Tables[0].Rows[0]["CarerTypeCrmReference"].ToString();
                    patient.CarerTypeDescription = dataSet.Tables[0].Rows[0]["CarerTypeDescription"].ToString();
                    // Comments and the consent-not-obtained reason are copied as stored, with no
                    // decryption, unlike the carer and contact fields above.
                    patient.Comments = dataSet.Tables[0].Rows[0]["Comments"].ToString();
                    patient.PatientConsentNotObtainedReason = dataSet.Tables[0].Rows[0]["PatientConsentNotObtainedReason"].ToString();
                    patient.ConsentObtainedId = dataSet.Tables[0].Rows[0]["ConsentObtainedId"].ToString();
                    patient.ConsentObtainedCrmReference = dataSet.Tables[0].Rows[0]["ConsentObtainedCrmReference"].ToString();
                    patient.ConsentObtainedDescription = dataSet.Tables[0].Rows[0]["ConsentObtainedDescription"].ToString();
                    // Unlike the optional dates further down, DateOfBirth is cast directly. A NULL
                    // date of birth makes this line throw InvalidCastException, so the procedure
                    // must always return a value here.
                    patient.DateOfBirth = (DateTime)dataSet.Tables[0].Rows[0]["DateOfBirth"];
                    patient.EmailAddress = DecryptPatientData(dataSet.Tables[0].Rows[0]["EmailAddress"].ToString());
                    patient.FirstName = DecryptPatientData(dataSet.Tables[0].Rows[0]["FirstName"].ToString());
                    // These four boolean flags are unboxed without a DBNull check. Each column
                    // must be a non-null bit so the boxed value is a bool, otherwise the cast
                    // throws.
                    patient.IsConsentObtained = (bool)dataSet.Tables[0].Rows[0]["IsConsentObtained"];
                    patient.IsContactableByEmail = (bool)dataSet.Tables[0].Rows[0]["IsContactableByEmail"];
                    patient.IsContactableBySms = (bool)dataSet.Tables[0].Rows[0]["IsContactableBySms"];
                    patient.IsNewNhsNumberSupported = (bool)dataSet.Tables[0].Rows[0]["IsNewNhsNumberSupported"];
                    // Gender and adult/paediatric classification are kept as the raw strings
                    // returned, so any interpretation of their values happens elsewhere.
                    patient.Gender = dataSet.Tables[0].Rows[0]["Gender"].ToString();
                    patient.AdultPaediatric = dataSet.Tables[0].Rows[0]["AdultPaediatric"].ToString();
                    // GP contact name and GP practice address fields are copied as plain text.
                    // Only patient, carer and user fields pass through a decryption helper.
                    patient.GPContactId = dataSet.Tables[0].Rows[0]["GPContactId"].ToString();
                    patient.GPContactCrmReference = dataSet.Tables[0].Rows[0]["GPContactCrmReference"].ToString();
                    patient.GPContactFirstName = dataSet.Tables[0].Rows[0]["GPContactFirstName"].ToString();
                    patient.GPContactLastName = dataSet.Tables[0].Rows[0]["GPContactLastName"].ToString();
                    patient.GPId = dataSet.Tables[0].Rows[0]["GPId"].ToString();
                    patient.GPPractice = dataSet.Tables[0].Rows[0]["GPPractice"].ToString();
                    patient.GPAddressLine1 = dataSet.Tables[0].Rows[0]["GPAddressLine1"].ToString();
                    patient.GPAddressLine2 = dataSet.Tables[0].Rows[0]["GPAddressLine2"].ToString();
                    patient.GPAddressLine3 = dataSet.Tables[0].Rows[0]["GPAddressLine3"].ToString();
                    patient.GPAddressPostcode = dataSet.Tables[0].Rows[0]["GPAddressPostcode"].ToString();
                    patient.GPAddressTown = dataSet.Tables[0].Rows[0]["GPAddressTown"].ToString();
                    patient.GPCrmReference = dataSet.Tables[0].Rows[0]["GPCrmReference"].ToString();
                    // The HCP id and CRM reference stay plain, while the HCP first and last names
                    // below go through DecryptUserData rather than DecryptPatientData.
                    patient.HcpId = dataSet.Tables[0].Rows[0]["HcpId"].ToString();
                    patient.HcpCrmReference = dataSet.Tables[0].Rows[0]["HcpCrmReference"].ToString();
                    // User-type names (HCPs, submitters, modifiers) use DecryptUserData. Mixing up
                    // the two helpers would return unreadable text for these fields.
                    patient.HcpFirstName = DecryptUserData(dataSet.Tables[0].Rows[0]["HcpFirstName"].ToString());
                    patient.HcpLastName = DecryptUserData(dataSet.Tables[0].Rows[0]["HcpLastName"].ToString());
                    // The patient's last name, phone numbers and hospital number are read here,
                    // after the HCP fields, but are decrypted the same way as FirstName.
                    patient.LastName = DecryptPatientData(dataSet.Tables[0].Rows[0]["LastName"].ToString());
                    patient.ContactNumber = DecryptPatientData(dataSet.Tables[0].Rows[0]["ContactNumber"].ToString());
                    patient.MobileNumber = DecryptPatientData(dataSet.Tables[0].Rows[0]["MobileNumber"].ToString());
                    patient.PatientHospitalNumber = DecryptPatientData(dataSet.Tables[0].Rows[0]["PatientHospitalNumber"].ToString());
                    // The status and submission-status columns each come as id, description,
                    // shortcode and CRM reference. The ids are strings like the other keys.
                    patient.PatientStatusId = dataSet.Tables[0].Rows[0]["PatientStatusId"].ToString();
                    patient.PatientStatusDescription = dataSet.Tables[0].Rows[0]["PatientStatusDescription"].ToString();
                    patient.PatientStatusShortcode = dataSet.Tables[0].Rows[0]["PatientStatusShortcode"].ToString();
                    patient.PatientStatusCrmReference = dataSet.Tables[0].Rows[0]["PatientStatusCrmReference"].ToString();
                    patient.PatientSubmissionStatusId = dataSet.Tables[0].Rows[0]["PatientSubmissionStatusId"].ToString();
                    patient.PatientSubmissionStatusDescription = dataSet.Tables[0].Rows[0]["PatientSubmissionStatusDescription"].ToString();
                    patient.PatientSubmissionStatusShortcode = dataSet.Tables[0].Rows[0]["PatientSubmissionStatusShortcode"].ToString();
                    patient.SalutationId = dataSet.Tables[0].Rows[0]["SalutationId"].ToString();
                    patient.SalutationDescription = dataSet.Tables[0].Rows[0]["SalutationDescription"].ToString();
                    patient.SalutationCrmReference = dataSet.Tables[0].Rows[0]["SalutationCrmReference"].ToString();
                    // Trust fields are copied as plain text with no decryption. The same layout
                    // repeats below for the discharge referring and receiving trusts.
                    patient.TrustId = dataSet.Tables[0].Rows[0]["TrustId"].ToString();
                    patient.TrustAddressLine1 = dataSet.Tables[0].Rows[0]["TrustAddressLine1"].ToString();
                    patient.TrustAddressLine2 = dataSet.Tables[0].Rows[0]["TrustAddressLine2"].ToString();
                    patient.TrustAddressLine3 = dataSet.Tables[0].Rows[0]["TrustAddressLine3"].ToString();
                    patient.TrustAddressPostcode = dataSet.Tables[0].Rows[0]["TrustAddressPostcode"].ToString();
                    patient.TrustAddressTown = dataSet.Tables[0].Rows[0]["TrustAddressTown"].ToString();
                    patient.TrustCrmReference = dataSet.Tables[0].Rows[0]["TrustCrmReference"].ToString();
                    patient.TrustName = dataSet.Tables[0].Rows[0]["TrustName"].ToString();
                    // Each discharge organisation (referring trust, receiving trust, referring
                    // hospital) follows the same id, three address lines, postcode, town, CRM
                    // reference and name pattern, read from columns with the matching prefix.
                    patient.DischargeReferringTrustId = dataSet.Tables[0].Rows[0]["DischargeReferringTrustId"].ToString();
                    patient.DischargeReferringTrustAddressLine1 = dataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine1"].ToString();
                    patient.DischargeReferringTrustAddressLine2 = dataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine2"].ToString();
                    patient.DischargeReferringTrustAddressLine3 = dataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine3"].ToString();
                    patient.DischargeReferringTrustAddressPostcode = dataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressPostcode"].ToString();
                    patient.DischargeReferringTrustAddressTown = dataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressTown"].ToString();
                    patient.DischargeReferringTrustCrmReference = dataSet.Tables[0].Rows[0]["DischargeReferringTrustCrmReference"].ToString();
                    patient.DischargeReferringTrustName = dataSet.Tables[0].Rows[0]["DischargeReferringTrustName"].ToString();
                    patient.DischargeReceivingTrustId = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustId"].ToString();
                    patient.DischargeReceivingTrustAddressLine1 = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine1"].ToString();
                    patient.DischargeReceivingTrustAddressLine2 = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine2"].ToString();
                    patient.DischargeReceivingTrustAddressLine3 = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine3"].ToString();
                    patient.DischargeReceivingTrustAddressPostcode = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressPostcode"].ToString();
                    patient.DischargeReceivingTrustAddressTown = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressTown"].ToString();
                    patient.DischargeReceivingTrustCrmReference = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustCrmReference"].ToString();
                    patient.DischargeReceivingTrustName = dataSet.Tables[0].Rows[0]["DischargeReceivingTrustName"].ToString();
                    patient.DischargeReceivingHcpId = dataSet.Tables[0].Rows[0]["DischargeReceivingHcpId"].ToString();
                    // Receiving and referring HCP names in the discharge block are user data, so
                    // they use DecryptUserData like HcpFirstName above.
                    patient.DischargeReceivingHcpFirstName = DecryptUserData(dataSet.Tables[0].Rows[0]["DischargeReceivingHcpFirstName"].ToString());
                    patient.DischargeReceivingHcpLastName = DecryptUserData(dataSet.Tables[0].Rows[0]["DischargeReceivingHcpLastName"].ToString());
                    patient.DischargeReceivingHcpCrmReference = dataSet.Tables[0].Rows[0]["DischargeReceivingHcpCrmReference"].ToString();
                    patient.DischargeReferringHcpId = dataSet.Tables[0].Rows[0]["DischargeReferringHcpId"].ToString();
                    patient.DischargeReferringHcpFirstName = DecryptUserData(dataSet.Tables[0].Rows[0]["DischargeReferringHcpFirstName"].ToString());
                    patient.DischargeReferringHcpLastName = DecryptUserData(dataSet.Tables[0].Rows[0]["DischargeReferringHcpLastName"].ToString());
                    patient.DischargeReferringHcpCrmReference = dataSet.Tables[0].Rows[0]["DischargeReferringHcpCrmReference"].ToString();
                    patient.DischargeReferringHospitalId = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalId"].ToString();
                    patient.DischargeReferringHospitalAddressLine1 = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine1"].ToString();
                    patient.DischargeReferringHospitalAddressLine2 = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine2"].ToString();
                    patient.DischargeReferringHospitalAddressLine3 = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine3"].ToString();
                    patient.DischargeReferringHospitalAddressPostcode = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressPostcode"].ToString();
                    patient.DischargeReferringHospitalAddressTown = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressTown"].ToString();
                    patient.DischargeReferringHospitalCrmReference = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalCrmReference"].ToString();
                    patient.DischargeReferringHospitalName = dataSet.Tables[0].Rows[0]["DischargeReferringHospitalName"].ToString();
                    // The DischargeANA name fields are copied as stored, with no decryption helper
                    // applied.
                    patient.DischargeANAId = dataSet.Tables[0].Rows[0]["DischargeANAId"].ToString();
                    patient.DischargeANAFirstName = dataSet.Tables[0].Rows[0]["DischargeANAFirstName"].ToString();
                    patient.DischargeANALastName = dataSet.Tables[0].Rows[0]["DischargeANALastName"].ToString();
                    patient.DischargeANACrmReference = dataSet.Tables[0].Rows[0]["DischargeANACrmReference"].ToString();
                    // The ancillary, plastics and feed sold-to blocks share one column pattern.
                    // Each also carries a Cytebex account number and an organisation name in place
                    // of a trust or hospital name.
                    patient.DischargeAncillarySoldToId = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToId"].ToString();
                    patient.DischargeAncillarySoldToAddressLine1 = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine1"].ToString();
                    patient.DischargeAncillarySoldToAddressLine2 = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine2"].ToString();
                    patient.DischargeAncillarySoldToAddressLine3 = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine3"].ToString();
                    patient.DischargeAncillarySoldToAddressPostcode = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressPostcode"].ToString();
                    patient.DischargeAncillarySoldToAddressTown = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressTown"].ToString();
                    patient.DischargeAncillarySoldToCrmReference = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToCrmReference"].ToString();
                    patient.DischargeAncillarySoldToCytebexAccountNumber = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToCytebexAccountNumber"].ToString();
                    patient.DischargeAncillarySoldToOrganisationName = dataSet.Tables[0].Rows[0]["DischargeAncillarySoldToOrganisationName"].ToString();
                    patient.DischargePlasticsSoldToId = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToId"].ToString();
                    patient.DischargePlasticsSoldToAddressLine1 = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine1"].ToString();
                    patient.DischargePlasticsSoldToAddressLine2 = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine2"].ToString();
                    patient.DischargePlasticsSoldToAddressLine3 = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine3"].ToString();
                    patient.DischargePlasticsSoldToAddressPostcode = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressPostcode"].ToString();
                    patient.DischargePlasticsSoldToAddressTown = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressTown"].ToString();
                    patient.DischargePlasticsSoldToCrmReference = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToCrmReference"].ToString();
                    patient.DischargePlasticsSoldToCytebexAccountNumber = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToCytebexAccountNumber"].ToString();
                    patient.DischargePlasticsSoldToOrganisationName = dataSet.Tables[0].Rows[0]["DischargePlasticsSoldToOrganisationName"].ToString();
                    patient.DischargeFeedSoldToId = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToId"].ToString();
                    patient.DischargeFeedSoldToAddressLine1 = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine1"].ToString();
                    patient.DischargeFeedSoldToAddressLine2 = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine2"].ToString();
                    patient.DischargeFeedSoldToAddressLine3 = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine3"].ToString();
                    patient.DischargeFeedSoldToAddressPostcode = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressPostcode"].ToString();
                    patient.DischargeFeedSoldToAddressTown = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressTown"].ToString();
                    patient.DischargeFeedSoldToCrmReference = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToCrmReference"].ToString();
                    patient.DischargeFeedSoldToCytebexAccountNumber = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToCytebexAccountNumber"].ToString();
                    patient.DischargeFeedSoldToOrganisationName = dataSet.Tables[0].Rows[0]["DischargeFeedSoldToOrganisationName"].ToString();
                    // The three discharge invoice numbers are strings, and a NULL one becomes ""
                    // through ToString().
                    patient.DischargeAncillaryInvoiceNumber = dataSet.Tables[0].Rows[0]["DischargeAncillaryInvoiceNumber"].ToString();
                    patient.DischargeFeedInvoiceNumber = dataSet.Tables[0].Rows[0]["DischargeFeedInvoiceNumber"].ToString();
                    patient.DischargePlasticsInvoiceNumber = dataSet.Tables[0].Rows[0]["DischargePlasticsInvoiceNumber"].ToString();

                    // Nullable integer columns are guarded. When the value is DBNull the property
                    // is not assigned and keeps whatever a new Patient gives it. When present, the
                    // boxed value must be an Int32, because (int) unboxing fails for other numeric
                    // types such as a 64-bit or 16-bit column.
                    if (dataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"] != null && dataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"] != DBNull.Value)
                    {
                        patient.DischargeDaysFeedTTO = (int)dataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"];
                    }

                    if (dataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"] != null && dataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"] != DBNull.Value)
                    {
                        patient.DischargeDaysPlasticTTO = (int)dataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"];
                    }

                    // Delivery and dispensing options follow the id, CRM reference and description
                    // pattern used for other lookup values.
                    patient.DischargeDeliveryOptionId = dataSet.Tables[0].Rows[0]["DischargeDeliveryOptionId"].ToString();
                    patient.DischargeDeliveryOptionCrmReference = dataSet.Tables[0].Rows[0]["DischargeDeliveryOptionCrmReference"].ToString();
                    patient.DischargeDeliveryOptionDescription = dataSet.Tables[0].Rows[0]["DischargeDeliveryOptionDescription"].ToString();
                    patient.DischargeDispensingOptionId = dataSet.Tables[0].Rows[0]["DischargeDispensingOptionId"].ToString();
                    patient.DischargeDispensingOptionCrmReference = dataSet.Tables[0].Rows[0]["DischargeDispensingOptionCrmReference"].ToString();
                    patient.DischargeDispensingOptionDescription = dataSet.Tables[0].Rows[0]["DischargeDispensingOptionDescription"].ToString();

                    // Optional booleans use the same DBNull guard as the day counts, so a NULL in
                    // the database leaves the property at its default instead of throwing.
                    if (dataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"] != null && dataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"] != DBNull.Value)
                    {
                        patient.DischargeIsBudgetHolderAgreedToPay = (bool)dataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"];
                    }

                    if (dataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"] != null && dataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"] != DBNull.Value)
                    {
                        patient.DischargeIsRequestedPrescriptionFromGP = (bool)dataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"];
                    }

                    // The registration date is optional, in contrast to DateOfBirth and
                    // DateModified, which are cast unconditionally.
                    if (dataSet.Tables[0].Rows[0]["DischargeRegistrationDate"] != null && dataSet.Tables[0].Rows[0]["DischargeRegistrationDate"] != DBNull.Value)
                    {
                        patient.DischargeRegistrationDate = (DateTime)dataSet.Tables[0].Rows[0]["DischargeRegistrationDate"];
                    }

                    // Delivery instructions are free text copied as stored, with no decryption.
                    patient.DischargeDeliveryInstructions = dataSet.Tables[0].Rows[0]["DischargeDeliveryInstructions"].ToString();

                    // Each of the accepted, issued and rejected timestamps is set only when its
                    // column holds a value. A submission that was only issued, for example, leaves
                    // the accepted and rejected properties at their defaults.
                    if (dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"] != null && dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeAccepted = (DateTime)dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"];
                    }

                    if (dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"] != null && dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeIssued = (DateTime)dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"];
                    }

                    if (dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"] != null && dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeRejected = (DateTime)dataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"];
                    }

                    // The rejection reason and the non-inventory products text are plain strings
                    // and become "" when NULL.
                    patient.PatientSubmissionRejectionReason = dataSet.Tables[0].Rows[0]["PatientSubmissionRejectionReason"].ToString();
                    patient.DischargeNonInventoryProducts = dataSet.Tables[0].Rows[0]["DischargeNonInventoryProducts"].ToString();

                    // Same guarded boolean pattern as the other optional discharge flags.
                    if (dataSet.Tables[0].Rows[0]["DischargeIsVatExemption"] != null && dataSet.Tables[0].Rows[0]["DischargeIsVatExemption"] != DBNull.Value)
                    {
                        patient.DischargeIsVatExemption = (bool)dataSet.Tables[0].Rows[0]["DischargeIsVatExemption"];
                    }

                    // PatientSubmissionBy holds the submitter's id as text, and the names that
                    // follow are decrypted as user data.
                    patient.PatientSubmissionBy = dataSet.Tables[0].Rows[0]["PatientSubmissionBy"].ToString();
                    patient.PatientSubmissionByCrmReference = dataSet.Tables[0].Rows[0]["PatientSubmissionByCrmReference"].ToString();
                    patient.PatientSubmissionByFirstName = DecryptUserData(dataSet.Tables[0].Rows[0]["PatientSubmissionByFirstName"].ToString());
                    patient.PatientSubmissionByLastName = DecryptUserData(dataSet.Tables[0].Rows[0]["PatientSubmissionByLastName"].ToString());
                    // ModifiedBy is stored as text, and its first and last names are decrypted
                    // with DecryptUserData.
                    patient.ModifiedBy = dataSet.Tables[0].Rows[0]["ModifiedBy"].ToString();
                    patient.ModifiedByFirstName = DecryptUserData(dataSet.Tables[0].Rows[0]["ModifiedByFirstName"].ToString());
                    patient.ModifiedByLastName = DecryptUserData(dataSet.Tables[0].Rows[0]["ModifiedByLastName"].ToString());
                    // DateModified is cast without a DBNull check, so every patient row must carry
                    // a modification date or this line throws.
                    patient.DateModified = (DateTime)dataSet.Tables[0].Rows[0]["DateModified"];
                    patient.FeedingMethod = dataSet.Tables[0].Rows[0]["FeedingMethod"].ToString();
                    // The welcome-pack properties read columns whose names differ from the
                    // property names (PackPreferenceId, PackPreferCrmRef, PackPreferShortCode,
                    // PackPreferDesc). Changes must keep these aliases in step with the procedure.
                    patient.WelcomePackPreferenceId = dataSet.Tables[0].Rows[0]["PackPreferenceId"].ToString();
                    patient.WelcomePackCrmReference = dataSet.Tables[0].Rows[0]["PackPreferCrmRef"].ToString();
                    patient.WelcomePackPreferShortCode = dataSet.Tables[0].Rows[0]["PackPreferShortCode"].ToString();
                    patient.WelcomePackPreferDesc = dataSet.Tables[0].Rows[0]["PackPreferDesc"].ToString();

                    // The product result set is optional. With only one table returned the patient
                    // has an empty Products collection, and an empty second table gives the same
                    // result because the loop does not run.
                    if (dataSet.Tables.Count > 1)
                    {
                        // A single variable is reused, but a new PatientProduct is created on each
                        // iteration, so every stored entry is a distinct object.
                        PatientProduct patientProduct;
                        foreach (DataRow patientProductRow in dataSet.Tables[1].Rows)
                        {
                            patientProduct = new PatientProduct();

                            // Product rows need their own full set of columns. A missing name in
                            // Tables[1] throws in the same way as for the patient row.
                            patientProduct.PatientProductId = patientProductRow["PatientProductId"].ToString();
                            patientProduct.RegimentProductId = patientProductRow["RegimentProductId"].ToString();
                            patientProduct.ProductDescription = patientProductRow["ProductDescription"].ToString();
                            patientProduct.ProductId = patientProductRow["ProductId"].ToString();
                            patientProduct.ProductCrmReference = patientProductRow["ProductCrmReference"].ToString();
                            patientProduct.PatientAddressId = patientProductRow["PatientAddressId"].ToString();
                            patientProduct.PatientAddressTypeDescription = patientProductRow["PatientAddressTypeDescription"].ToString();
                            patientProduct.PatientAddressTypeId = patientProductRow["PatientAddressTypeId"].ToString();
                            patientProduct.ProductCategoryDescription = patientProductRow["ProductCategoryDescription"].ToString();
                            patientProduct.ProductCategoryId = patientProductRow["ProductCategoryId"].ToString();
                            patientProduct.ProductCategoryCrmReference = patientProductRow["ProductCategoryCrmReference"].ToString();
                            patientProduct.ProductSubCategoryDescription = patientProductRow["ProductSubCategoryDescription"].ToString();
                            patientProduct.ProductSubCategoryId = patientProductRow["ProductSubCategoryId"].ToString();
                            patientProduct.ProductSubCategoryCrmReference = patientProductRow["ProductSubCategoryCrmReference"].ToString();
                            // Feed volume information is free text. The numeric feed fields below
                            // are optional and guarded.
                            patientProduct.FeedVolumeInformation = patientProductRow["FeedVolumeInformation"].ToString();

                            // Feed cases per month and volume per 24 hours are set only when
                            // present, and each must unbox as an Int32 when it is.
                            if (patientProductRow["FeedCasesPerMonth"] != null && patientProductRow["FeedCasesPerMonth"] != DBNull.Value)
                            {
                                patientProduct.FeedCasesPerMonth = (int)patientProductRow["FeedCasesPerMonth"];
                            }

                            if (patientProductRow["FeedVolumePer24Hours"] != null && patientProductRow["FeedVolumePer24Hours"] != DBNull.Value)
                            {
                                patientProduct.FeedVolumePer24Hours = (int)patientProductRow["FeedVolumePer24Hours"];
                            }

                            // Plastic product frequency type is kept as id, description and CRM
                            // reference strings.
                            patientProduct.PlasticProductFrequencyTypeId = patientProductRow["PlasticProductFrequencyTypeId"].ToString();
                            patientProduct.PlasticProductFrequencyTypeDescription = patientProductRow["PlasticProductFrequencyTypeDescription"].ToString();
                            patientProduct.PlasticProductFrequencyTypeCrmReference = patientProductRow["PlasticProductFrequencyTypeCrmReference"].ToString();

                            // Plastic quantity is optional and, when present, must be an Int32.
                            if (patientProductRow["PlasticQuantity"] != null && patientProductRow["PlasticQuantity"] != DBNull.Value)
                            {
                                patientProduct.PlasticQuantity = (int)patientProductRow["PlasticQuantity"];
                            }

                            // The list number is text, and a NULL value becomes "".
                            patientProduct.ProductListNumber = patientProductRow["ProductListNumber"].ToString();
                            // ProductIsCytebexProduct is cast without a check, so every product
                            // row must carry a non-null value.
                            patientProduct.ProductIsCytebexProduct = (bool)patientProductRow["ProductIsCytebexProduct"];
                            patientProduct.ProductTypeId = patientProductRow["ProductTypeId"].ToString();
                            patientProduct.ProductTypeCrmReference = patientProductRow["ProductTypeCrmReference"].ToString();

                            // The pump delivery date and the delivery-required flag are both
                            // optional and guarded against DBNull.
                            if (patientProductRow["PumpDeliveryDate"] != null && patientProductRow["PumpDeliveryDate"] != DBNull.Value)
                            {
                                patientProduct.PumpDeliveryDate = (DateTime)patientProductRow["PumpDeliveryDate"];
                            }

                            if (patientProductRow["PumpIsDeliveryRequired"] != null && patientProductRow["PumpIsDeliveryRequired"] != DBNull.Value)
                            {
                                patientProduct.PumpIsDeliveryRequired = (bool)patientProductRow["PumpIsDeliveryRequired"];
                            }

                            // The product's own CRM reference and pump serial number are copied as
                            // plain strings.
                            patientProduct.CrmReference = patientProductRow["CrmReference"].ToString();
                            patientProduct.PumpSerialNumber = patientProductRow["PumpSerialNumber"].ToString();

                            patientProduct.PatientAddressId = patientProductRow["PatientAddressId"].ToString();
                            patientProduct.PatientAddressTypeDescription = patientProductRow["PatientAddressTypeDescription"].ToString();

                            // On-hold status is optional, and a NULL leaves the product's default
                            // in place.
                            if (patientProductRow["IsProductOnHold"] != null && patientProductRow["IsProductOnHold"] != DBNull.Value)
                            {
                                patientProduct.IsProductOnHold = (bool)patientProductRow["IsProductOnHold"];
                            }

                            // Unlike the patient-row fields, this value is decrypted only when
                            // present. A NULL reason is never passed to DecryptPatientData and the
                            // property keeps its default instead of receiving a decrypted empty
                            // string.
                            if (patientProductRow["AdditionalPumpDeliveryReason"] != null && patientProductRow["AdditionalPumpDeliveryReason"] != DBNull.Value)
                            {
                                patientProduct.AdditionalPumpDeliveryReason = DecryptPatientData(patientProductRow["AdditionalPumpDeliveryReason"].ToString());
                            }

                            // Products are stored under their PatientProductId, which comes from
                            // the row as a string. A NULL id would therefore be stored under "".
                            patient.Products[patientProduct.PatientProductId] = patientProduct;
                        }
                    }

                    // The address result set is optional in the same way as products. It is read
                    // only after the products, matching the procedure's result-set order.
                    if (dataSet.Tables.Count > 2)
                    {
                        foreach (DataRow patientAddressRow in dataSet.Tables[2].Rows)
                        {
                            // Each address row produces a new PatientAddress, so entries in the
                            // collection are never shared.
                            PatientAddress patientAddress = new PatientAddress();
                            // The collection key is read from the RegimentAddressId column, not
                            // from a column named PatientAddressId, so the procedure must expose
                            // that alias.
                            patientAddress.PatientAddressId = patientAddressRow["RegimentAddressId"].ToString();
                            // Address-table text fields use DecryptPatientAddressData, a different
                            // helper from the DecryptPatientData used for the patient row's own
                            // address lines above.
                            patientAddress.AddressLine1 = DecryptPatientAddressData(patientAddressRow["AddressLine1"].ToString());
                            patientAddress.AddressLine2 = DecryptPatientAddressData(patientAddressRow["AddressLine2"].ToString());
                            patientAddress.AddressLine3 = DecryptPatientAddressData(patientAddressRow["AddressLine3"].ToString());
                            patientAddress.AddressCountryId = patientAddressRow["AddressCountryId"].ToString();
                            patientAddress.AddressCountryDescription = patientAddressRow["AddressCountryDescription"].ToString();
                            patientAddress.AddressCountryCrmReference = patientAddressRow["AddressCountryCrmReference"].ToString();
                            // IsActive is unboxed without a DBNull check, so every address row
                            // must have a non-null bit value here.
                            patientAddress.IsActive = (bool)patientAddressRow["IsActive"];
                            patientAddress.AddressPostcode = DecryptPatientAddressData(patientAddressRow["AddressPostcode"].ToString());
                            patientAddress.AddressTown = DecryptPatientAddressData(patientAddressRow["AddressTown"].ToString());
                            patientAddress.AddressTypeId = patientAddressRow["AddressTypeId"].ToString();
                            patientAddress.AddressTypeDescription = patientAddressRow["AddressTypeDescription"].ToString();

                            // The address is stored under the id read from RegimentAddressId. A
                            // NULL id would be stored under "".
                            patient.Addresses[patientAddress.PatientAddressId] = patientAddress;
                        }
                    }
                }
            }
            // Returns null when the id was blank or no patient row came back. Otherwise it returns
            // the populated Patient, whose Products and Addresses may be empty when the optional
            // result sets were absent or had no rows.
            return patient;
        }
    }
}

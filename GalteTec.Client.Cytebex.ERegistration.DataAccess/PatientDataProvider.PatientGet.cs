/*
 * Loads one patient's full record by running the PatientGetFullDetail stored procedure and mapping
 * up to three returned result sets onto a Patient object. The first row of the first result set
 * fills the patient's scalar fields. The second result set, when present, fills the Products
 * collection, and the third, when present, fills the Addresses collection. Selected text columns
 * pass through DecryptPatientData, DecryptUserData, DecryptPatientClinicalMasterData or
 * DecryptPatientAddressData before assignment, while the rest are copied as returned. The method
 * returns null when no patient id is given or when the first result set has no rows, so callers
 * must check for null.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Data;
using System.Data.Common;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Patient data provider
    /// </summary>
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Gets the patient.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="trustId">The trust id.</param>
        /// <returns></returns>
        public static Patient PatientGet(string patientId, string trustId)
        {
            // oPatient stays null unless a first-table row is found. Null is therefore the one
            // signal for both an empty patientId and a patient the procedure did not return, and
            // callers cannot tell these two cases apart from the return value.
            Patient oPatient = null;
            // An empty or null patientId skips all database work: PatientGet("", "T1") returns
            // null without creating a Database or a command. trustId is not checked here, so a
            // trust id on its own never triggers a lookup.
            if (!string.IsNullOrEmpty(patientId))
            {
                // CreateDatabase with no name asks the Enterprise Library data block for its
                // configured default database, so configuration decides which connection is used,
                // not this method.
                Database database = DatabaseFactory.CreateDatabase();
                // The command targets a stored procedure by name. The parameter names added below
                // must match that procedure's parameters. The order of the result sets it returns
                // drives the table indexes used later: 0 for the patient, 1 for products and 2 for
                // addresses.
                DbCommand dbCommand = database.GetStoredProcCommand("PatientGetFullDetail");
                // The timeout is read from UtilityHelper on every call, so a changed setting takes
                // effect on the next lookup without any state kept in this class.
                int commandTimeout = UtilityHelper.SetCommandTimeout;
                // Zero means no override, and the command keeps the provider's default timeout.
                // Any non-zero value, such as 120, replaces it, and ADO.NET takes it as seconds.
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                // The patient id is always sent as a DbType.String parameter, so it reaches the
                // procedure exactly as the caller passed it, with no parsing or trimming here.
                database.AddInParameter(dbCommand, "@patientId", DbType.String, patientId);
                // When trustId is null or empty, the @trustId parameter is not added at all rather
                // than sent as DBNull, so the procedure's own handling of an absent @trustId
                // decides how the lookup is scoped. With trustId "T1", both parameters are sent.
                if (!string.IsNullOrEmpty(trustId))
                {
                    database.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
                }

                // ExecuteDataSet runs the command and loads every result set the procedure returns
                // into its own DataTable, in order. All rows are held in memory before any mapping
                // starts, so the mapping below does no further database work.
                DataSet patientDataSet = database.ExecuteDataSet(dbCommand);

                // The Count check comes first, and && short-circuits, so Tables[0] is never
                // indexed on a DataSet with no tables. Only Rows[0] is mapped. If the procedure
                // returned three rows, the second and third are ignored, while products and
                // addresses are still read from tables 1 and 2.
                if (patientDataSet.Tables.Count > 0 && patientDataSet.Tables[0].Rows.Count > 0)
                {
                    // Every column below is read from the same first row. Indexing a DataRow by a
                    // column name the result set lacks throws, so every name used here, including
                    // those inside null guards, must be present in the first result set even when
                    // its value is NULL.
                    oPatient = new Patient();
                    // For plain string fields, DBNull.ToString() yields an empty string, so a NULL
                    // column becomes "" rather than null. Values such as this address line are
                    // passed through DecryptPatientData only after that conversion, so a NULL
                    // column reaches the helper as an empty string.
                    oPatient.AddressLine1 = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["AddressLine1"].ToString());
                    oPatient.AddressLine2 = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["AddressLine2"].ToString());
                    oPatient.AddressLine3 = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["AddressLine3"].ToString());
                    oPatient.AddressTown = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["AddressTown"].ToString());
                    // Country id, CRM reference and description are copied as returned, with no
                    // Decrypt helper. Only the address lines, town and postcode of the patient's
                    // own address go through DecryptPatientData.
                    oPatient.AddressCountryId = patientDataSet.Tables[0].Rows[0]["AddressCountryId"].ToString();
                    oPatient.AddressPostcode = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["AddressPostcode"].ToString());
                    oPatient.AddressCountryCrmReference = patientDataSet.Tables[0].Rows[0]["AddressCountryCrmReference"].ToString();
                    oPatient.AddressCountryDescription = patientDataSet.Tables[0].Rows[0]["AddressCountryDescription"].ToString();
                    oPatient.PatientId = patientDataSet.Tables[0].Rows[0]["PatientId"].ToString();
                    oPatient.CrmReference = patientDataSet.Tables[0].Rows[0]["CrmReference"].ToString();
                    // Carer name and telephone number go through DecryptPatientData, like the
                    // patient's own contact details. The carer type, contact method and language
                    // fields that follow are copied as returned.
                    oPatient.CarerName = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["CarerName"].ToString());
                    oPatient.CarerTelephoneNumber = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["CarerTelephoneNumber"].ToString());
                    oPatient.ContactMethodId = patientDataSet.Tables[0].Rows[0]["ContactMethodId"].ToString();
                    oPatient.ContactMethodCrmReference = patientDataSet.Tables[0].Rows[0]["ContactMethodCrmReference"].ToString();
                    oPatient.ContactMethodDescription = patientDataSet.Tables[0].Rows[0]["ContactMethodDescription"].ToString();
                    // Column names such as PrefferedLanguageId are matched exactly, spelling
                    // included. Renaming either the column or the property means changing this
                    // mapping to match.
                    oPatient.PrefferedLanguageId = patientDataSet.Tables[0].Rows[0]["PrefferedLanguageId"].ToString();
                    oPatient.PrefferedLanguageCrmReference = patientDataSet.Tables[0].Rows[0]["PrefferedLanguageCrmReference"].ToString();
                    oPatient.PrefferedLanguageDescription = patientDataSet.Tables[0].Rows[0]["PrefferedLanguageDescription"].ToString();
                    oPatient.CarerTypeId = patientDataSet.Tables[0].Rows[0]["CarerTypeId"].ToString();
                    oPatient.CarerTypeCrmReference = patientDataSet.Tables[0].Rows[0]["CarerTypeCrmReference"].ToString();
                    oPatient.CarerTypeDescription = patientDataSet.Tables[0].Rows[0]["CarerTypeDescription"].ToString();
                    // Comments and the consent-not-obtained reason are copied as returned, without
                    // a Decrypt helper, unlike the name and contact fields. A NULL in either
                    // becomes an empty string.
                    oPatient.Comments = patientDataSet.Tables[0].Rows[0]["Comments"].ToString();
                    oPatient.PatientConsentNotObtainedReason = patientDataSet.Tables[0].Rows[0]["PatientConsentNotObtainedReason"].ToString();
                    oPatient.ConsentObtainedId = patientDataSet.Tables[0].Rows[0]["ConsentObtainedId"].ToString();
                    oPatient.ConsentObtainedCrmReference = patientDataSet.Tables[0].Rows[0]["ConsentObtainedCrmReference"].ToString();
                    oPatient.ConsentObtainedDescription = patientDataSet.Tables[0].Rows[0]["ConsentObtainedDescription"].ToString();
                    // Direct casts such as (DateTime) here unbox the stored value. DateOfBirth,
                    // Age and the Is... flags that follow must therefore be non-null and of
                    // exactly that .NET type. A DBNull, or for Age a column that is not Int32 (for
                    // example a smallint arriving as Int16), throws InvalidCastException and
                    // aborts the whole lookup.
                    oPatient.DateOfBirth = (DateTime)patientDataSet.Tables[0].Rows[0]["DateOfBirth"];
                    oPatient.Age = (int)patientDataSet.Tables[0].Rows[0]["Age"];
                    // Email address and first name go through DecryptPatientData. The gender and
                    // adult/paediatric values below are copied as returned.
                    oPatient.EmailAddress = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["EmailAddress"].ToString());
                    oPatient.FirstName = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["FirstName"].ToString());
                    oPatient.IsConsentObtained = (bool)patientDataSet.Tables[0].Rows[0]["IsConsentObtained"];
                    oPatient.IsContactableByEmail = (bool)patientDataSet.Tables[0].Rows[0]["IsContactableByEmail"];
                    oPatient.IsContactableBySms = (bool)patientDataSet.Tables[0].Rows[0]["IsContactableBySms"];
                    oPatient.IsNewNhsNumberSupported = (bool)patientDataSet.Tables[0].Rows[0]["IsNewNhsNumberSupported"];
                    oPatient.IsNewRegistration = (bool)patientDataSet.Tables[0].Rows[0]["IsNewRegistration"];
                    oPatient.Gender = patientDataSet.Tables[0].Rows[0]["Gender"].ToString();
                    oPatient.AdultPaediatric = patientDataSet.Tables[0].Rows[0]["AdultPaediatric"].ToString();
                    // GP contact, GP practice and GP address fields are all copied as returned,
                    // with no Decrypt helper. By contrast, the HCP names just below go through
                    // DecryptUserData.
                    oPatient.GPContactId = patientDataSet.Tables[0].Rows[0]["GPContactId"].ToString();
                    oPatient.GPContactCrmReference = patientDataSet.Tables[0].Rows[0]["GPContactCrmReference"].ToString();
                    oPatient.GPContactFirstName = patientDataSet.Tables[0].Rows[0]["GPContactFirstName"].ToString();
                    oPatient.GPContactLastName = patientDataSet.Tables[0].Rows[0]["GPContactLastName"].ToString();
                    oPatient.GPId = patientDataSet.Tables[0].Rows[0]["GPId"].ToString();
                    oPatient.GPPractice = patientDataSet.Tables[0].Rows[0]["GPPractice"].ToString();
                    oPatient.GPAddressLine1 = patientDataSet.Tables[0].Rows[0]["GPAddressLine1"].ToString();
                    oPatient.GPAddressLine2 = patientDataSet.Tables[0].Rows[0]["GPAddressLine2"].ToString();
                    oPatient.GPAddressLine3 = patientDataSet.Tables[0].Rows[0]["GPAddressLine3"].ToString();
                    oPatient.GPAddressPostcode = patientDataSet.Tables[0].Rows[0]["GPAddressPostcode"].ToString();
                    oPatient.GPAddressTown = patientDataSet.Tables[0].Rows[0]["GPAddressTown"].ToString();
                    oPatient.GPCrmReference = patientDataSet.Tables[0].Rows[0]["GPCrmReference"].ToString();
                    oPatient.GPTelephoneNumber = patientDataSet.Tables[0].Rows[0]["GPTelephoneNumber"].ToString();
                    oPatient.GPEmailAddress = patientDataSet.Tables[0].Rows[0]["GPEmailAddress"].ToString();
                    // HCP id and CRM reference are copied as returned. Only the HCP first and last
                    // names are passed to DecryptUserData, the same helper used for the discharge
                    // HCP, submission-by, created-by and modified-by names.
                    oPatient.HcpId = patientDataSet.Tables[0].Rows[0]["HcpId"].ToString();
                    oPatient.HcpCrmReference = patientDataSet.Tables[0].Rows[0]["HcpCrmReference"].ToString();
                    oPatient.HcpFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["HcpFirstName"].ToString());
                    oPatient.HcpLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["HcpLastName"].ToString());
                    // Last name, contact number, mobile number and hospital number go through
                    // DecryptPatientData. PatientAutoNumber, which sits between them, is copied as
                    // returned.
                    oPatient.LastName = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["LastName"].ToString());
                    oPatient.ContactNumber = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["ContactNumber"].ToString());
                    oPatient.MobileNumber = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["MobileNumber"].ToString());
                    oPatient.PatientAutoNumber = patientDataSet.Tables[0].Rows[0]["PatientAutoNumber"].ToString();
                    oPatient.PatientHospitalNumber = DecryptPatientData(patientDataSet.Tables[0].Rows[0]["PatientHospitalNumber"].ToString());
                    // Patient status, submission status, patient type and salutation each arrive
                    // as id, description and shortcode or CRM reference columns, all copied as
                    // plain text, with NULL becoming an empty string.
                    oPatient.PatientStatusId = patientDataSet.Tables[0].Rows[0]["PatientStatusId"].ToString();
                    oPatient.PatientStatusDescription = patientDataSet.Tables[0].Rows[0]["PatientStatusDescription"].ToString();
                    oPatient.PatientStatusShortcode = patientDataSet.Tables[0].Rows[0]["PatientStatusShortcode"].ToString();
                    oPatient.PatientStatusCrmReference = patientDataSet.Tables[0].Rows[0]["PatientStatusCrmReference"].ToString();
                    oPatient.PatientSubmissionStatusId = patientDataSet.Tables[0].Rows[0]["PatientSubmissionStatusId"].ToString();
                    oPatient.PatientSubmissionStatusDescription = patientDataSet.Tables[0].Rows[0]["PatientSubmissionStatusDescription"].ToString();
                    oPatient.PatientSubmissionStatusShortcode = patientDataSet.Tables[0].Rows[0]["PatientSubmissionStatusShortcode"].ToString();
                    oPatient.PatientTypeId = patientDataSet.Tables[0].Rows[0]["PatientTypeId"].ToString();
                    oPatient.PatientTypeDescription = patientDataSet.Tables[0].Rows[0]["PatientTypeDescription"].ToString();
                    oPatient.PatientTypeShortcode = patientDataSet.Tables[0].Rows[0]["PatientTypeShortcode"].ToString();
                    oPatient.SalutationId = patientDataSet.Tables[0].Rows[0]["SalutationId"].ToString();
                    oPatient.SalutationDescription = patientDataSet.Tables[0].Rows[0]["SalutationDescription"].ToString();
                    oPatient.SalutationCrmReference = patientDataSet.Tables[0].Rows[0]["SalutationCrmReference"].ToString();
                    // TrustId here comes from the procedure's row, not from the trustId argument,
                    // so it is filled even when trustId was empty and may differ in form from what
                    // the caller passed.
                    oPatient.TrustId = patientDataSet.Tables[0].Rows[0]["TrustId"].ToString();
                    oPatient.TrustAddressLine1 = patientDataSet.Tables[0].Rows[0]["TrustAddressLine1"].ToString();
                    oPatient.TrustAddressLine2 = patientDataSet.Tables[0].Rows[0]["TrustAddressLine2"].ToString();
                    oPatient.TrustAddressLine3 = patientDataSet.Tables[0].Rows[0]["TrustAddressLine3"].ToString();
                    oPatient.TrustAddressPostcode = patientDataSet.Tables[0].Rows[0]["TrustAddressPostcode"].ToString();
                    oPatient.TrustAddressTown = patientDataSet.Tables[0].Rows[0]["TrustAddressTown"].ToString();
                    oPatient.TrustCrmReference = patientDataSet.Tables[0].Rows[0]["TrustCrmReference"].ToString();
                    oPatient.TrustName = patientDataSet.Tables[0].Rows[0]["TrustName"].ToString();
                    oPatient.FeedingMethod = patientDataSet.Tables[0].Rows[0]["FeedingMethod"].ToString();
                    // The welcome pack properties read columns with different names.
                    // PackPreferenceId feeds WelcomePackPreferenceId, PackPreferCrmRef feeds
                    // WelcomePackCrmReference, PackPreferShortCode feeds
                    // WelcomePackPreferShortCode, and PackPreferDesc feeds WelcomePackPreferDesc.
                    // A rename on either side must keep these pairs in step.
                    oPatient.WelcomePackPreferenceId = patientDataSet.Tables[0].Rows[0]["PackPreferenceId"].ToString();
                    oPatient.WelcomePackCrmReference = patientDataSet.Tables[0].Rows[0]["PackPreferCrmRef"].ToString();
                    oPatient.WelcomePackPreferShortCode = patientDataSet.Tables[0].Rows[0]["PackPreferShortCode"].ToString();
                    oPatient.WelcomePackPreferDesc = patientDataSet.Tables[0].Rows[0]["PackPreferDesc"].ToString();
                    // The discharge block repeats one pattern for the referring and receiving
                    // trusts, the referring hospital and the ancillary, plastics and feed sold-to
                    // parties: id, address parts, CRM reference and name, all copied as text. Only
                    // the discharge HCP first and last names in this block are passed to
                    // DecryptUserData.
                    oPatient.DischargeReferringTrustId = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustId"].ToString();
                    oPatient.DischargeReferringTrustAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine1"].ToString();
                    oPatient.DischargeReferringTrustAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine2"].ToString();
                    oPatient.DischargeReferringTrustAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressLine3"].ToString();
                    oPatient.DischargeReferringTrustAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressPostcode"].ToString();
                    oPatient.DischargeReferringTrustAddressTown = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustAddressTown"].ToString();
                    oPatient.DischargeReferringTrustCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustCrmReference"].ToString();
                    oPatient.DischargeReferringTrustName = patientDataSet.Tables[0].Rows[0]["DischargeReferringTrustName"].ToString();
                    oPatient.DischargeReceivingTrustId = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustId"].ToString();
                    oPatient.DischargeReceivingTrustAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine1"].ToString();
                    oPatient.DischargeReceivingTrustAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine2"].ToString();
                    oPatient.DischargeReceivingTrustAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressLine3"].ToString();
                    oPatient.DischargeReceivingTrustAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressPostcode"].ToString();
                    oPatient.DischargeReceivingTrustAddressTown = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustAddressTown"].ToString();
                    oPatient.DischargeReceivingTrustCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustCrmReference"].ToString();
                    oPatient.DischargeReceivingTrustName = patientDataSet.Tables[0].Rows[0]["DischargeReceivingTrustName"].ToString();
                    oPatient.DischargeReceivingHcpId = patientDataSet.Tables[0].Rows[0]["DischargeReceivingHcpId"].ToString();
                    oPatient.DischargeReceivingHcpFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["DischargeReceivingHcpFirstName"].ToString());
                    oPatient.DischargeReceivingHcpLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["DischargeReceivingHcpLastName"].ToString());
                    oPatient.DischargeReceivingHcpCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeReceivingHcpCrmReference"].ToString();
                    oPatient.DischargeReferringHcpId = patientDataSet.Tables[0].Rows[0]["DischargeReferringHcpId"].ToString();
                    oPatient.DischargeReferringHcpFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["DischargeReferringHcpFirstName"].ToString());
                    oPatient.DischargeReferringHcpLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["DischargeReferringHcpLastName"].ToString());
                    oPatient.DischargeReferringHcpCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeReferringHcpCrmReference"].ToString();
                    oPatient.DischargeReferringHospitalId = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalId"].ToString();
                    oPatient.DischargeReferringHospitalAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine1"].ToString();
                    oPatient.DischargeReferringHospitalAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine2"].ToString();
                    oPatient.DischargeReferringHospitalAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressLine3"].ToString();
                    oPatient.DischargeReferringHospitalAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressPostcode"].ToString();
                    oPatient.DischargeReferringHospitalAddressTown = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalAddressTown"].ToString();
                    oPatient.DischargeReferringHospitalCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalCrmReference"].ToString();
                    oPatient.DischargeReferringHospitalName = patientDataSet.Tables[0].Rows[0]["DischargeReferringHospitalName"].ToString();
                    // Discharge ANA names are copied as returned, without DecryptUserData, unlike
                    // the discharge HCP names above them.
                    oPatient.DischargeANAId = patientDataSet.Tables[0].Rows[0]["DischargeANAId"].ToString();
                    oPatient.DischargeANAFirstName = patientDataSet.Tables[0].Rows[0]["DischargeANAFirstName"].ToString();
                    oPatient.DischargeANALastName = patientDataSet.Tables[0].Rows[0]["DischargeANALastName"].ToString();
                    oPatient.DischargeANACrmReference = patientDataSet.Tables[0].Rows[0]["DischargeANACrmReference"].ToString();
                    oPatient.DischargeAncillarySoldToId = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToId"].ToString();
                    oPatient.DischargeAncillarySoldToAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine1"].ToString();
                    oPatient.DischargeAncillarySoldToAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine2"].ToString();
                    oPatient.DischargeAncillarySoldToAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressLine3"].ToString();
                    oPatient.DischargeAncillarySoldToAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressPostcode"].ToString();
                    oPatient.DischargeAncillarySoldToAddressTown = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToAddressTown"].ToString();
                    oPatient.DischargeAncillarySoldToCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToCrmReference"].ToString();
                    oPatient.DischargeAncillarySoldToCytebexAccountNumber = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToCytebexAccountNumber"].ToString();
                    oPatient.DischargeAncillarySoldToOrganisationName = patientDataSet.Tables[0].Rows[0]["DischargeAncillarySoldToOrganisationName"].ToString();
                    oPatient.DischargePlasticsSoldToId = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToId"].ToString();
                    oPatient.DischargePlasticsSoldToAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine1"].ToString();
                    oPatient.DischargePlasticsSoldToAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine2"].ToString();
                    oPatient.DischargePlasticsSoldToAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressLine3"].ToString();
                    oPatient.DischargePlasticsSoldToAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressPostcode"].ToString();
                    oPatient.DischargePlasticsSoldToAddressTown = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToAddressTown"].ToString();
                    oPatient.DischargePlasticsSoldToCrmReference = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToCrmReference"].ToString();
                    oPatient.DischargePlasticsSoldToCytebexAccountNumber = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToCytebexAccountNumber"].ToString();
                    oPatient.DischargePlasticsSoldToOrganisationName = patientDataSet.Tables[0].Rows[0]["DischargePlasticsSoldToOrganisationName"].ToString();
                    oPatient.DischargeFeedSoldToId = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToId"].ToString();
                    oPatient.DischargeFeedSoldToAddressLine1 = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine1"].ToString();
                    oPatient.DischargeFeedSoldToAddressLine2 = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine2"].ToString();
                    oPatient.DischargeFeedSoldToAddressLine3 = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressLine3"].ToString();
                    oPatient.DischargeFeedSoldToAddressPostcode = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressPostcode"].ToString();
                    oPatient.DischargeFeedSoldToAddressTown = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToAddressTown"].ToString();
                    oPatient.DischargeFeedSoldToCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToCrmReference"].ToString();
                    oPatient.DischargeFeedSoldToCytebexAccountNumber = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToCytebexAccountNumber"].ToString();
                    oPatient.DischargeFeedSoldToOrganisationName = patientDataSet.Tables[0].Rows[0]["DischargeFeedSoldToOrganisationName"].ToString();
                    // The three invoice numbers are copied as text, and a NULL column gives an
                    // empty string rather than leaving the property unset.
                    oPatient.DischargeAncillaryInvoiceNumber = patientDataSet.Tables[0].Rows[0]["DischargeAncillaryInvoiceNumber"].ToString();
                    oPatient.DischargeFeedInvoiceNumber = patientDataSet.Tables[0].Rows[0]["DischargeFeedInvoiceNumber"].ToString();
                    oPatient.DischargePlasticsInvoiceNumber = patientDataSet.Tables[0].Rows[0]["DischargePlasticsInvoiceNumber"].ToString();
                    // Nullable discharge columns use a guard: on DBNull the property is not
                    // assigned and keeps whatever the Patient object already holds. A NULL
                    // DischargeDaysFeedTTO leaves the property untouched, while 14 stored as an
                    // int sets it to 14. The (int) cast still requires an Int32 column, and
                    // Convert.ToInt32 then returns the same number.
                    if (patientDataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"] != null && patientDataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"] != DBNull.Value)
                        oPatient.DischargeDaysFeedTTO = Convert.ToInt32((int)patientDataSet.Tables[0].Rows[0]["DischargeDaysFeedTTO"]);
                    // Plastic TTO days follow the same rule as feed days: skipped on NULL,
                    // otherwise unboxed as Int32.
                    if (patientDataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"] != null && patientDataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"] != DBNull.Value)
                        oPatient.DischargeDaysPlasticTTO = Convert.ToInt32((int)patientDataSet.Tables[0].Rows[0]["DischargeDaysPlasticTTO"]);
                    // Delivery and dispensing options are unguarded string reads, so NULL becomes
                    // an empty string here. The guarded numeric and flag columns around them
                    // instead leave the property alone.
                    oPatient.DischargeDeliveryOptionId = patientDataSet.Tables[0].Rows[0]["DischargeDeliveryOptionId"].ToString();
                    oPatient.DischargeDeliveryOptionCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeDeliveryOptionCrmReference"].ToString();
                    oPatient.DischargeDeliveryOptionDescription = patientDataSet.Tables[0].Rows[0]["DischargeDeliveryOptionDescription"].ToString();
                    oPatient.DischargeDispensingOptionId = patientDataSet.Tables[0].Rows[0]["DischargeDispensingOptionId"].ToString();
                    oPatient.DischargeDispensingOptionCrmReference = patientDataSet.Tables[0].Rows[0]["DischargeDispensingOptionCrmReference"].ToString();
                    oPatient.DischargeDispensingOptionDescription = patientDataSet.Tables[0].Rows[0]["DischargeDispensingOptionDescription"].ToString();
                    // Both discharge flags are assigned only when the column holds a value. A NULL
                    // leaves the property at its existing value rather than forcing false.
                    if (patientDataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"] != null && patientDataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"] != DBNull.Value)
                        oPatient.DischargeIsBudgetHolderAgreedToPay = Convert.ToBoolean((bool)patientDataSet.Tables[0].Rows[0]["DischargeIsBudgetHolderAgreedToPay"]);
                    if (patientDataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"] != null && patientDataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"] != DBNull.Value)
                        oPatient.DischargeIsRequestedPrescriptionFromGP = Convert.ToBoolean((bool)patientDataSet.Tables[0].Rows[0]["DischargeIsRequestedPrescriptionFromGP"]);
                    // DischargeRegistrationDate is set only for a non-NULL value, and the
                    // (DateTime) cast then requires a datetime column.
                    if (patientDataSet.Tables[0].Rows[0]["DischargeRegistrationDate"] != null && patientDataSet.Tables[0].Rows[0]["DischargeRegistrationDate"] != DBNull.Value)
                        oPatient.DischargeRegistrationDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["DischargeRegistrationDate"]);
                    oPatient.DischargeDeliveryInstructions = patientDataSet.Tables[0].Rows[0]["DischargeDeliveryInstructions"].ToString();
                    // IsHasPendingRegiment is cast without a guard, so it must never be NULL. The
                    // current and last regiment ids after it are plain strings, where NULL becomes
                    // empty.
                    oPatient.IsHasPendingRegiment = (bool)patientDataSet.Tables[0].Rows[0]["IsHasPendingRegiment"];
                    oPatient.CurrentRegimentId = patientDataSet.Tables[0].Rows[0]["CurrentRegimentId"].ToString();
                    oPatient.LastRegimentId = patientDataSet.Tables[0].Rows[0]["LastRegimentId"].ToString();
                    // The accepted, issued and rejected submission timestamps are each optional
                    // and filled independently. A record may carry an issued time but no accepted
                    // or rejected time, and the unset ones keep their existing values.
                    if (patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"] != null && patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"] != DBNull.Value)
                        oPatient.PatientSubmissionDateTimeAccepted = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeAccepted"]);
                    if (patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"] != null && patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                        oPatient.PatientSubmissionDateTimeIssued = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeIssued"]);
                    if (patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"] != null && patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"] != DBNull.Value)
                        oPatient.PatientSubmissionDateTimeRejected = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["PatientSubmissionDateTimeRejected"]);
                    // Rejection reason and non-inventory products are unguarded strings, so NULL
                    // gives an empty string.
                    oPatient.PatientSubmissionRejectionReason = patientDataSet.Tables[0].Rows[0]["PatientSubmissionRejectionReason"].ToString();
                    oPatient.DischargeNonInventoryProducts = patientDataSet.Tables[0].Rows[0]["DischargeNonInventoryProducts"].ToString();
                    // VAT exemption is guarded like the other discharge flags and is assigned by
                    // the cast alone. A NULL leaves it unchanged.
                    if (patientDataSet.Tables[0].Rows[0]["DischargeIsVatExemption"] != null && patientDataSet.Tables[0].Rows[0]["DischargeIsVatExemption"] != DBNull.Value)
                        oPatient.DischargeIsVatExemption = (bool)patientDataSet.Tables[0].Rows[0]["DischargeIsVatExemption"];

                    // The submission-by id and CRM reference are copied as returned, while the
                    // matching first and last names go through DecryptUserData.
                    oPatient.PatientSubmissionBy = patientDataSet.Tables[0].Rows[0]["PatientSubmissionBy"].ToString();
                    oPatient.PatientSubmissionByCrmReference = patientDataSet.Tables[0].Rows[0]["PatientSubmissionByCrmReference"].ToString();
                    oPatient.PatientSubmissionByFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["PatientSubmissionByFirstName"].ToString());
                    oPatient.PatientSubmissionByLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["PatientSubmissionByLastName"].ToString());

                    // Audit fields: the creator and modifier ids are copied, and their names go
                    // through DecryptUserData. DateCreated and DateModified are cast without a
                    // guard, so both dates must be non-null.
                    oPatient.CreatedBy = patientDataSet.Tables[0].Rows[0]["CreatedBy"].ToString();
                    oPatient.ModifiedBy = patientDataSet.Tables[0].Rows[0]["ModifiedBy"].ToString();
                    oPatient.CreatedByFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["CreatedByFirstName"].ToString());
                    oPatient.CreatedByLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["CreatedByLastName"].ToString());
                    oPatient.ModifiedByFirstName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["ModifiedByFirstName"].ToString());
                    oPatient.ModifiedByLastName = DecryptUserData(patientDataSet.Tables[0].Rows[0]["ModifiedByLastName"].ToString());
                    oPatient.DateCreated = (DateTime)patientDataSet.Tables[0].Rows[0]["DateCreated"];
                    oPatient.DateModified = (DateTime)patientDataSet.Tables[0].Rows[0]["DateModified"];

                    ///HCP Deleted status
                    oPatient.IsHcpDeleted = (bool)patientDataSet.Tables[0].Rows[0]["IsHcpDeleted"];


                    // IsH2HPatient is the one guarded field with an explicit fallback: a NULL
                    // column sets it to true instead of leaving it alone. A stored 0 gives false,
                    // a stored 1 gives true, and NULL also gives true.
                    if (patientDataSet.Tables[0].Rows[0]["IsH2HPatient"] != null && patientDataSet.Tables[0].Rows[0]["IsH2HPatient"] != DBNull.Value)
                        oPatient.IsH2HPatient = (bool)patientDataSet.Tables[0].Rows[0]["IsH2HPatient"];
                    else
                        oPatient.IsH2HPatient = true;

                    // From here on, the clinical lookup ids and names are guarded strings. A NULL
                    // leaves the property untouched instead of overwriting it with an empty
                    // string, as the unguarded reads above do.
                    if (patientDataSet.Tables[0].Rows[0]["H2HPatientType"] != null && patientDataSet.Tables[0].Rows[0]["H2HPatientType"] != DBNull.Value)
                        oPatient.H2HPatientType = patientDataSet.Tables[0].Rows[0]["H2HPatientType"].ToString();

                    if (patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardId"] != null && patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardId"] != DBNull.Value)
                        oPatient.ReferringHealthBoardId = patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ClinicalTeamId"] != null && patientDataSet.Tables[0].Rows[0]["ClinicalTeamId"] != DBNull.Value)
                        oPatient.ClinicalTeamId = patientDataSet.Tables[0].Rows[0]["ClinicalTeamId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["TubeTypeId"] != null && patientDataSet.Tables[0].Rows[0]["TubeTypeId"] != DBNull.Value)
                        oPatient.TubeTypeId = patientDataSet.Tables[0].Rows[0]["TubeTypeId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["FeedAdministrationId"] != null && patientDataSet.Tables[0].Rows[0]["FeedAdministrationId"] != DBNull.Value)
                        oPatient.FeedAdministrationId = patientDataSet.Tables[0].Rows[0]["FeedAdministrationId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ReasonForStoppingId"] != null && patientDataSet.Tables[0].Rows[0]["ReasonForStoppingId"] != DBNull.Value)
                        oPatient.ReasonForStoppingId = patientDataSet.Tables[0].Rows[0]["ReasonForStoppingId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryId"] != null && patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryId"] != DBNull.Value)
                        oPatient.DiagnosisCategoryId = patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["PatientAreaId"] != null && patientDataSet.Tables[0].Rows[0]["PatientAreaId"] != DBNull.Value)
                        oPatient.PatientAreaId = patientDataSet.Tables[0].Rows[0]["PatientAreaId"].ToString();

                    // The HEF start and stop dates are optional datetimes, each assigned only when
                    // present. A record with a start date and a NULL stop date sets only
                    // HEFStartDate.
                    if (patientDataSet.Tables[0].Rows[0]["HEFStartDate"] != null && patientDataSet.Tables[0].Rows[0]["HEFStartDate"] != DBNull.Value)
                    { oPatient.HEFStartDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["HEFStartDate"]); }


                    if (patientDataSet.Tables[0].Rows[0]["HEFStopDate"] != null && patientDataSet.Tables[0].Rows[0]["HEFStopDate"] != DBNull.Value)
                    { oPatient.HEFStopDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["HEFStopDate"]); }


                    // Of the clinical names, only TubeTypeName and DiagnosisCategoryName pass
                    // through DecryptPatientClinicalMasterData. The health board, clinical team,
                    // feed administration, reason for stopping, patient area and ACBS names are
                    // copied as returned.
                    if (patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardName"] != null && patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardName"] != DBNull.Value)
                        oPatient.ReferringHealthBoardName = patientDataSet.Tables[0].Rows[0]["ReferringHealthBoardName"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ClinicalTeamName"] != null && patientDataSet.Tables[0].Rows[0]["ClinicalTeamName"] != DBNull.Value)
                        oPatient.ClinicalTeamName = patientDataSet.Tables[0].Rows[0]["ClinicalTeamName"].ToString();
                    // The guard runs before the helper, so DecryptPatientClinicalMasterData is
                    // called only with the text of a non-NULL value, never with the empty string a
                    // NULL would produce.
                    if (patientDataSet.Tables[0].Rows[0]["TubeTypeName"] != null && patientDataSet.Tables[0].Rows[0]["TubeTypeName"] != DBNull.Value)
                        oPatient.TubeTypeName = DecryptPatientClinicalMasterData(patientDataSet.Tables[0].Rows[0]["TubeTypeName"].ToString());
                    if (patientDataSet.Tables[0].Rows[0]["FeedAdministrationName"] != null && patientDataSet.Tables[0].Rows[0]["FeedAdministrationName"] != DBNull.Value)
                        oPatient.FeedAdministrationName = patientDataSet.Tables[0].Rows[0]["FeedAdministrationName"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ReasonForStoppingName"] != null && patientDataSet.Tables[0].Rows[0]["ReasonForStoppingName"] != DBNull.Value)
                        oPatient.ReasonForStoppingName = patientDataSet.Tables[0].Rows[0]["ReasonForStoppingName"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryName"] != null && patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryName"] != DBNull.Value)
                        oPatient.DiagnosisCategoryName = DecryptPatientClinicalMasterData(patientDataSet.Tables[0].Rows[0]["DiagnosisCategoryName"].ToString());
                    if (patientDataSet.Tables[0].Rows[0]["PatientAreaName"] != null && patientDataSet.Tables[0].Rows[0]["PatientAreaName"] != DBNull.Value)
                        oPatient.PatientAreaName = patientDataSet.Tables[0].Rows[0]["PatientAreaName"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ACBSIndicatorId"] != null && patientDataSet.Tables[0].Rows[0]["ACBSIndicatorId"] != DBNull.Value)
                        oPatient.ACBSIndicatorId = patientDataSet.Tables[0].Rows[0]["ACBSIndicatorId"].ToString();

                    // The prescriber-guideline flag is optional, and when it is NULL the property
                    // is not assigned.
                    if (patientDataSet.Tables[0].Rows[0]["IsMeetPrescriberGuideline"] != null && patientDataSet.Tables[0].Rows[0]["IsMeetPrescriberGuideline"] != DBNull.Value)
                    { oPatient.IsMeetPrescriberGuideline = Convert.ToBoolean((bool)patientDataSet.Tables[0].Rows[0]["IsMeetPrescriberGuideline"]); }


                    // The column ReasonNotMeetingGuidelines feeds the property
                    // ReasonNotMeetingGuidline. The two names differ, so both sides must be kept
                    // matching by hand.
                    if (patientDataSet.Tables[0].Rows[0]["ReasonNotMeetingGuidelines"] != null && patientDataSet.Tables[0].Rows[0]["ReasonNotMeetingGuidelines"] != DBNull.Value)
                        oPatient.ReasonNotMeetingGuidline = patientDataSet.Tables[0].Rows[0]["ReasonNotMeetingGuidelines"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["ACBSIndicatorName"] != null && patientDataSet.Tables[0].Rows[0]["ACBSIndicatorName"] != DBNull.Value)
                        oPatient.ACBSIndicatorName = patientDataSet.Tables[0].Rows[0]["ACBSIndicatorName"].ToString();
                    // The CP fields, including weight in kg, pounds and ounces, height and BMI,
                    // are all optional strings. Whatever the column type, each value is turned
                    // into text with ToString, so a numeric column is formatted by the current
                    // culture, and no unit conversion happens here.
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyId"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyId"] != DBNull.Value)
                        oPatient.CPPharmacyId = patientDataSet.Tables[0].Rows[0]["CPPharmacyId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPWeightUnit"] != null && patientDataSet.Tables[0].Rows[0]["CPWeightUnit"] != DBNull.Value)
                        oPatient.CPWeightUnit = patientDataSet.Tables[0].Rows[0]["CPWeightUnit"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPWeightKg"] != null && patientDataSet.Tables[0].Rows[0]["CPWeightKg"] != DBNull.Value)
                        oPatient.CPWeightKg = patientDataSet.Tables[0].Rows[0]["CPWeightKg"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPWeightPound"] != null && patientDataSet.Tables[0].Rows[0]["CPWeightPound"] != DBNull.Value)
                        oPatient.CPWeightPound = patientDataSet.Tables[0].Rows[0]["CPWeightPound"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPWeightOunce"] != null && patientDataSet.Tables[0].Rows[0]["CPWeightOunce"] != DBNull.Value)
                        oPatient.CPWeightOunce = patientDataSet.Tables[0].Rows[0]["CPWeightOunce"].ToString();

                    // The CP contact, start and end dates are each optional and are cast as
                    // DateTime only when present.
                    if (patientDataSet.Tables[0].Rows[0]["CPContactDate"] != null && patientDataSet.Tables[0].Rows[0]["CPContactDate"] != DBNull.Value)
                    { oPatient.CPContactDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["CPContactDate"]); }

                    if (patientDataSet.Tables[0].Rows[0]["CPHeight"] != null && patientDataSet.Tables[0].Rows[0]["CPHeight"] != DBNull.Value)
                        oPatient.CPHeight = patientDataSet.Tables[0].Rows[0]["CPHeight"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPBMI"] != null && patientDataSet.Tables[0].Rows[0]["CPBMI"] != DBNull.Value)
                        oPatient.CPBMI = patientDataSet.Tables[0].Rows[0]["CPBMI"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPHealthCareSupportWorker"] != null && patientDataSet.Tables[0].Rows[0]["CPHealthCareSupportWorker"] != DBNull.Value)
                        oPatient.CPHealthCareSupportWorker = patientDataSet.Tables[0].Rows[0]["CPHealthCareSupportWorker"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPTherapist"] != null && patientDataSet.Tables[0].Rows[0]["CPTherapist"] != DBNull.Value)
                        oPatient.CPTherapist = patientDataSet.Tables[0].Rows[0]["CPTherapist"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusId"] != null && patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusId"] != DBNull.Value)
                        oPatient.CPOutcomeStatusId = patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusId"].ToString();

                    if (patientDataSet.Tables[0].Rows[0]["CPStartDate"] != null && patientDataSet.Tables[0].Rows[0]["CPStartDate"] != DBNull.Value)
                    { oPatient.CPStartDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["CPStartDate"]); }

                    if (patientDataSet.Tables[0].Rows[0]["CPEndDate"] != null && patientDataSet.Tables[0].Rows[0]["CPEndDate"] != DBNull.Value)
                    { oPatient.CPEndDate = Convert.ToDateTime((DateTime)patientDataSet.Tables[0].Rows[0]["CPEndDate"]); }

                    // Pharmacy details, the outcome status name and the location-seen name are
                    // copied as returned, with no Decrypt helper applied.
                    if (patientDataSet.Tables[0].Rows[0]["CPLocationSeenId"] != null && patientDataSet.Tables[0].Rows[0]["CPLocationSeenId"] != DBNull.Value)
                        oPatient.CPLocationSeenId = patientDataSet.Tables[0].Rows[0]["CPLocationSeenId"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyPractice"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyPractice"] != DBNull.Value)
                        oPatient.CPPharmacyPractice = patientDataSet.Tables[0].Rows[0]["CPPharmacyPractice"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine1"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine1"] != DBNull.Value)
                        oPatient.CPPharmacyAddressLine1 = patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine1"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine2"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine2"] != DBNull.Value)
                        oPatient.CPPharmacyAddressLine2 = patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine2"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine3"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine3"] != DBNull.Value)
                        oPatient.CPPharmacyAddressLine3 = patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressLine3"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressTown"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressTown"] != DBNull.Value)
                        oPatient.CPPharmacyAddressTown = patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressTown"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressPostCode"] != null && patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressPostCode"] != DBNull.Value)
                        oPatient.CPPharmacyAddressPostCode = patientDataSet.Tables[0].Rows[0]["CPPharmacyAddressPostCode"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusName"] != null && patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusName"] != DBNull.Value)
                        oPatient.CPOutcomeStatusName = patientDataSet.Tables[0].Rows[0]["CPOutcomeStatusName"].ToString();
                    if (patientDataSet.Tables[0].Rows[0]["CPLocationSeenName"] != null && patientDataSet.Tables[0].Rows[0]["CPLocationSeenName"] != DBNull.Value)
                        oPatient.CPLocationSeenName = patientDataSet.Tables[0].Rows[0]["CPLocationSeenName"].ToString();

                    // IsLegalHold is the last first-table field. It is cast without a guard, so
                    // the procedure must return a non-null bit for it.
                    oPatient.IsLegalHold = (bool)patientDataSet.Tables[0].Rows[0]["IsLegalHold"];

                    // The products result set is optional. With only one table, the Products
                    // collection stays as Patient created it. With two or more tables, every row
                    // of Tables[1] is mapped, and an empty second table adds nothing.
                    if (patientDataSet.Tables.Count > 1)
                    {
                        // Products are read only after a patient row was found. A product table
                        // returned alongside an empty first table is never looked at.
                        foreach (DataRow patientProductDataRow in patientDataSet.Tables[1].Rows)
                        {
                            // A fresh PatientProduct is built per row. Its strings follow the same
                            // DBNull-to-empty rule as the patient fields, and only
                            // AdditionalPumpDeliveryReason is passed to a Decrypt helper.
                            PatientProduct patientProduct = new PatientProduct();
                            patientProduct.PatientProductId = patientProductDataRow["PatientProductId"].ToString();
                            patientProduct.ProductDescription = patientProductDataRow["ProductDescription"].ToString();
                            patientProduct.ProductId = patientProductDataRow["ProductId"].ToString();
                            patientProduct.ProductCrmReference = patientProductDataRow["ProductCrmReference"].ToString();
                            patientProduct.ProductCategoryDescription = patientProductDataRow["ProductCategoryDescription"].ToString();
                            patientProduct.ProductCategoryId = patientProductDataRow["ProductCategoryId"].ToString();
                            patientProduct.ProductCategoryCrmReference = patientProductDataRow["ProductCategoryCrmReference"].ToString();
                            patientProduct.ProductSubCategoryDescription = patientProductDataRow["ProductSubCategoryDescription"].ToString();
                            patientProduct.ProductSubCategoryId = patientProductDataRow["ProductSubCategoryId"].ToString();
                            patientProduct.ProductSubCategoryCrmReference = patientProductDataRow["ProductSubCategoryCrmReference"].ToString();
                            patientProduct.PatientId = patientProductDataRow["PatientId"].ToString();
                            patientProduct.PatientAddressId = patientProductDataRow["PatientAddressId"].ToString();
                            patientProduct.PatientAddressTypeDescription = patientProductDataRow["PatientAddressTypeDescription"].ToString();
                            patientProduct.PatientAddressTypeId = patientProductDataRow["PatientAddressTypeId"].ToString();
                            patientProduct.FeedVolumeInformation = patientProductDataRow["FeedVolumeInformation"].ToString();
                            // Feed cases per month and volume per 24 hours are optional Int32
                            // columns. NULL leaves the product property untouched, while a value
                            // such as 6 is unboxed and stored as 6.
                            if (patientProductDataRow["FeedCasesPerMonth"] != null && patientProductDataRow["FeedCasesPerMonth"] != DBNull.Value)
                                patientProduct.FeedCasesPerMonth = Convert.ToInt32((int)patientProductDataRow["FeedCasesPerMonth"]);
                            if (patientProductDataRow["FeedVolumePer24Hours"] != null && patientProductDataRow["FeedVolumePer24Hours"] != DBNull.Value)
                                patientProduct.FeedVolumePer24Hours = Convert.ToInt32((int)patientProductDataRow["FeedVolumePer24Hours"]);
                            patientProduct.PlasticProductFrequencyTypeId = patientProductDataRow["PlasticProductFrequencyTypeId"].ToString();
                            patientProduct.PlasticProductFrequencyTypeDescription = patientProductDataRow["PlasticProductFrequencyTypeDescription"].ToString();
                            patientProduct.PlasticProductFrequencyTypeCrmReference = patientProductDataRow["PlasticProductFrequencyTypeCrmReference"].ToString();
                            // PlasticQuantity follows the same optional Int32 rule as the feed
                            // figures above it.
                            if (patientProductDataRow["PlasticQuantity"] != null && patientProductDataRow["PlasticQuantity"] != DBNull.Value)
                                patientProduct.PlasticQuantity = Convert.ToInt32((int)patientProductDataRow["PlasticQuantity"]);
                            patientProduct.ProductListNumber = patientProductDataRow["ProductListNumber"].ToString();
                            patientProduct.ProductSupplierNumber = patientProductDataRow["ProductSupplierNumber"].ToString();
                            patientProduct.ProductIsCytebexProduct = (bool)patientProductDataRow["ProductIsCytebexProduct"];
                            patientProduct.ProductTypeId = patientProductDataRow["ProductTypeId"].ToString();
                            patientProduct.ProductTypeCrmReference = patientProductDataRow["ProductTypeCrmReference"].ToString();
                            // PumpDeliveryDate is set only when the column holds a value, and that
                            // value must then be a datetime.
                            if (patientProductDataRow["PumpDeliveryDate"] != null && patientProductDataRow["PumpDeliveryDate"] != DBNull.Value)
                                patientProduct.PumpDeliveryDate = Convert.ToDateTime((DateTime)patientProductDataRow["PumpDeliveryDate"]);
                            if (patientProductDataRow["PumpIsDeliveryRequired"] != null && patientProductDataRow["PumpIsDeliveryRequired"] != DBNull.Value)
                                patientProduct.PumpIsDeliveryRequired = Convert.ToBoolean((bool)patientProductDataRow["PumpIsDeliveryRequired"]);
                            // IsAwaitingAcceptance and ProductIsCytebexProduct are cast directly
                            // and must be non-null. IsProductOnHold and PumpIsDeliveryRequired are
                            // guarded and default when null.
                            patientProduct.IsAwaitingAcceptance = (bool)patientProductDataRow["IsAwaitingAcceptance"];
                            patientProduct.CrmReference = patientProductDataRow["CrmReference"].ToString();
                            patientProduct.PumpSerialNumber = patientProductDataRow["PumpSerialNumber"].ToString();
                            patientProduct.PatientAddressId = patientProductDataRow["PatientAddressId"].ToString();
                            patientProduct.PatientAddressTypeDescription = patientProductDataRow["PatientAddressTypeDescription"].ToString();
                            patientProduct.CreatedBy = patientProductDataRow["CreatedBy"].ToString();
                            patientProduct.ModifiedBy = patientProductDataRow["ModifiedBy"].ToString();
                            // Product audit dates are cast without a guard, so both must be
                            // non-null on every product row or the whole lookup throws.
                            patientProduct.DateCreated = (DateTime)patientProductDataRow["DateCreated"];
                            patientProduct.DateModified = (DateTime)patientProductDataRow["DateModified"];
                            if (patientProductDataRow["IsProductOnHold"] != null && patientProductDataRow["IsProductOnHold"] != DBNull.Value)
                                patientProduct.IsProductOnHold = (bool)patientProductDataRow["IsProductOnHold"];
                            // PIPCode is guarded, so a NULL leaves the property untouched rather
                            // than setting it to an empty string.
                            if (patientProductDataRow["PIPCode"] != null && patientProductDataRow["PIPCode"] != DBNull.Value)
                                patientProduct.PIPCode = patientProductDataRow["PIPCode"].ToString();
                            // Because of the guard, DecryptPatientData is called only for a
                            // non-NULL reason. This field uses the patient-field helper, not the
                            // address or user helper.
                            if (patientProductDataRow["AdditionalPumpDeliveryReason"] != null && patientProductDataRow["AdditionalPumpDeliveryReason"] != DBNull.Value)
                            {
                                patientProduct.AdditionalPumpDeliveryReason = DecryptPatientData(patientProductDataRow["AdditionalPumpDeliveryReason"].ToString());
                            }
                            // Products are stored under their PatientProductId through the
                            // collection's indexer, so the Patient must already expose a created
                            // Products collection. For a dictionary-style indexer, a repeated
                            // PatientProductId writes over the earlier entry instead of adding a
                            // second one.
                            oPatient.Products[patientProduct.PatientProductId] = patientProduct;
                        }
                    }

                    // The address result set is likewise optional and is read only when a third
                    // table exists. Each of its rows becomes one PatientAddress.
                    if (patientDataSet.Tables.Count > 2)
                    {
                        foreach (DataRow patientAdressDataRow in patientDataSet.Tables[2].Rows)
                        {
                            // Address lines, postcode and town go through
                            // DecryptPatientAddressData, a different helper from the
                            // DecryptPatientData used for the address columns in the first table.
                            // Country and type fields are copied as returned.
                            PatientAddress patientAddress = new PatientAddress();
                            patientAddress.PatientAddressId = patientAdressDataRow["PatientAddressId"].ToString();
                            patientAddress.AddressLine1 = DecryptPatientAddressData(patientAdressDataRow["AddressLine1"].ToString());
                            patientAddress.AddressLine2 = DecryptPatientAddressData(patientAdressDataRow["AddressLine2"].ToString());
                            patientAddress.AddressLine3 = DecryptPatientAddressData(patientAdressDataRow["AddressLine3"].ToString());
                            patientAddress.AddressCountryId = patientAdressDataRow["AddressCountryId"].ToString();
                            patientAddress.AddressCountryDescription = patientAdressDataRow["AddressCountryDescription"].ToString();
                            patientAddress.AddressCountryCrmReference = patientAdressDataRow["AddressCountryCrmReference"].ToString();
                            // IsActive is cast without a guard and must be non-null. No row is
                            // filtered out here, so inactive addresses are loaded alongside active
                            // ones.
                            patientAddress.IsActive = (bool)patientAdressDataRow["IsActive"];
                            patientAddress.PatientId = patientAdressDataRow["PatientId"].ToString();
                            patientAddress.AddressPostcode = DecryptPatientAddressData(patientAdressDataRow["AddressPostcode"].ToString());
                            patientAddress.AddressTown = DecryptPatientAddressData(patientAdressDataRow["AddressTown"].ToString());
                            patientAddress.AddressTypeId = patientAdressDataRow["AddressTypeId"].ToString();
                            patientAddress.AddressTypeDescription = patientAdressDataRow["AddressTypeDescription"].ToString();
                            patientAddress.AddressTypeShortcode = patientAdressDataRow["AddressTypeShortcode"].ToString();
                            patientAddress.CreatedBy = patientAdressDataRow["CreatedBy"].ToString();
                            patientAddress.ModifiedBy = patientAdressDataRow["ModifiedBy"].ToString();
                            // Address audit dates are required non-null datetimes, as they are for
                            // products.
                            patientAddress.DateCreated = (DateTime)patientAdressDataRow["DateCreated"];
                            patientAddress.DateModified = (DateTime)patientAdressDataRow["DateModified"];
                            // Addresses are keyed by PatientAddressId in the same way products are
                            // keyed by PatientProductId. Each product row also carries a
                            // PatientAddressId value.
                            oPatient.Addresses[patientAddress.PatientAddressId] = patientAddress;
                        }
                    }
                }
            }
            // Returns null for an empty patientId or an empty first result set. Otherwise it
            // returns a Patient filled from the first row plus any products and addresses.
            // Exceptions from the database call or the casts are not caught here and reach the
            // caller.
            return oPatient;
        }
    }
}

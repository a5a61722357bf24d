/*
 * Runs three patient searches against stored procedures and returns each result set as a
 * dictionary of Patient objects keyed by PatientId. Each method follows the same order: get the
 * default Database from DatabaseFactory, build a stored-procedure command, apply the configured
 * timeout, add only the filter parameters the caller supplied, then read every row into a fresh
 * Patient. Columns that hold personal details pass through the class's DecryptPatientData or
 * DecryptUserData before they are stored on the object. Nothing is shared between calls; each call
 * builds its own command and reader, and disposes the reader before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Builds the fullest Patient view of the three searches, covering carer, contact, GP,
        /// consent, discharge and audit columns, from the PatientReportSearch procedure. If no rows
        /// match, the method returns an empty dictionary rather than null. Because rows are added
        /// with Dictionary.Add, the procedure must return at most one row per PatientId, or the
        /// call fails part way through reading.
        /// </summary>
        public static Dictionary<string, Patient> PatientReportSearch(PatientSearch patientSearch)
        {
            Dictionary<string, Patient> patientCollection = new Dictionary<string, Patient>();
            // CreateDatabase with no name resolves the default database from the Enterprise
            // Library data configuration, so every search here uses the same configured
            // connection.
            Database db = DatabaseFactory.CreateDatabase();
            string sSQLCommand = "PatientReportSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sSQLCommand);

            // A timeout of 0 from UtilityHelper.SetCommandTimeout leaves the command's own default
            // in place. Any other value replaces it in seconds; for example, 120 lets the
            // procedure run for two minutes before the command times out.
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
                dbCommand.CommandTimeout = commandTimeout;

            // Each string filter is sent only when it is neither null nor empty. When a filter is
            // left out, the parameter is absent from the call and the procedure falls back on its
            // own default for it. A blank search field therefore means no filter, not a match on
            // an empty value.
            if (!string.IsNullOrEmpty(patientSearch.PatientId))
                db.AddInParameter(dbCommand, "@PatientId", DbType.String, patientSearch.PatientId);

            if (!string.IsNullOrEmpty(patientSearch.PatientStatusId))
                db.AddInParameter(dbCommand, "@PatientStatusId", DbType.String, patientSearch.PatientStatusId);

            if (!string.IsNullOrEmpty(patientSearch.PatientSubmissionStatusId))
                db.AddInParameter(dbCommand, "@PatientSubmissionStatusId", DbType.String, patientSearch.PatientSubmissionStatusId);

            if (!string.IsNullOrEmpty(patientSearch.HcpId))
                db.AddInParameter(dbCommand, "@HcpId", DbType.String, patientSearch.HcpId);

            if (!string.IsNullOrEmpty(patientSearch.TrustId))
                db.AddInParameter(dbCommand, "@TrustId", DbType.String, patientSearch.TrustId);

            if (!string.IsNullOrEmpty(patientSearch.Gender))
                db.AddInParameter(dbCommand, "@Gender", DbType.String, patientSearch.Gender);

            if (!string.IsNullOrEmpty(patientSearch.AdultPaediatric))
                db.AddInParameter(dbCommand, "@AdultPaediatric", DbType.String, patientSearch.AdultPaediatric);

            // The using block disposes the reader, and with it the reader's hold on the
            // connection, even if a cast below throws part way through a row.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    Patient obj = new Patient();
                    // DBNull.Value.ToString() returns an empty string, so a NULL text column
                    // becomes "" on the Patient rather than null. Callers should test these
                    // properties for empty, not for null.
                    obj.PatientId = dr["PatientId"].ToString();
                    // Carer name and telephone are stored encrypted and decrypted here. A NULL
                    // column reaches DecryptPatientData as an empty string.
                    obj.CarerName = DecryptPatientData(dr["CarerName"].ToString());
                    obj.CarerTelephoneNumber = DecryptPatientData(dr["CarerTelephoneNumber"].ToString());
                    obj.ContactMethodId = dr["ContactMethodId"].ToString();
                    obj.PrefferedLanguageId = dr["PrefferedLanguageId"].ToString();
                    obj.CarerTypeId = dr["CarerTypeId"].ToString();
                    obj.Comments = dr["Comments"].ToString();
                    obj.PatientConsentNotObtainedReason = dr["PatientConsentNotObtainedReason"].ToString();
                    obj.ConsentObtainedId = dr["ConsentObtainedId"].ToString();
                    // Direct casts unbox the column value, so they throw InvalidCastException if
                    // the column is NULL or holds a different type. For example, a smallint Age
                    // column arrives boxed as Int16 and cannot be unboxed to int. DateOfBirth, Age
                    // and the boolean flags below must therefore always be non-null in this
                    // procedure's output.
                    obj.DateOfBirth = (DateTime)dr["DateOfBirth"];
                    obj.Age = (int)dr["Age"];
                    // Email, first name, last name, contact number, mobile number and hospital
                    // number are decrypted the same way as the carer fields. Only these fields
                    // pass through DecryptPatientData; the GP, trust and status columns are read
                    // as plain text.
                    obj.EmailAddress = DecryptPatientData(dr["EmailAddress"].ToString());
                    obj.FirstName = DecryptPatientData(dr["FirstName"].ToString());
                    obj.IsConsentObtained = (bool)dr["IsConsentObtained"];                    
                    obj.IsContactableByEmail = (bool)dr["IsContactableByEmail"];
                    obj.IsContactableBySms = (bool)dr["IsContactableBySms"];
                    obj.IsNewNhsNumberSupported = (bool)(dr["IsNewNhsNumberSupported"]);                    
                    obj.Gender = dr["Gender"].ToString();
                    obj.AdultPaediatric = dr["AdultPaediatric"].ToString();
                    obj.GPContactId = dr["GPId"].ToString();
                    obj.GPName = dr["GPName"].ToString();
                    obj.GPAddressLine1 = dr["GPAddressLine1"].ToString();
                    obj.GPAddressLine2 = dr["GPAddressLine2"].ToString();
                    obj.GPAddressLine3 = dr["GPAddressLine3"].ToString();
                    obj.GPAddressPostcode = dr["GPAddressPostcode"].ToString();
                    obj.GPAddressTown = dr["GPAddressTown"].ToString();
                    obj.GPTelephoneNumber = dr["GPTelephoneNumber"].ToString();
                    obj.HcpId = dr["HcpId"].ToString();
                    obj.LastName = DecryptPatientData(dr["LastName"].ToString());
                    obj.ContactNumber = DecryptPatientData(dr["ContactNumber"].ToString());
                    obj.MobileNumber = DecryptPatientData(dr["MobileNumber"].ToString());
                    obj.PatientAutoNumber = dr["PatientAutoNumber"].ToString();
                    obj.PatientHospitalNumber = DecryptPatientData(dr["PatientHospitalNumber"].ToString());
                    obj.PatientStatusId = dr["PatientStatusId"].ToString();
                    obj.PatientStatusDescription = dr["PatientStatusDescription"].ToString();
                    obj.PatientSubmissionStatusId = dr["PatientSubmissionStatusId"].ToString();
                    obj.PatientSubmissionStatusDescription = dr["PatientSubmissionStatusDescription"].ToString();
                    obj.SalutationId = dr["SalutationId"].ToString();
                    obj.TrustId = dr["TrustId"].ToString();
                    obj.TrustName = dr["TrustName"].ToString();
                    obj.DischargeANAId = dr["DischargeANAId"].ToString();
                    obj.DischargeAncillarySoldToId = dr["DischargeAncillarySoldToId"].ToString();

                    // Optional discharge numbers, flags and dates are cast only when the column is
                    // not DBNull. A NULL leaves the property at whatever the Patient constructor
                    // set, rather than throwing on the cast.
                    if (dr["DischargeDaysFeedTTO"] != null && dr["DischargeDaysFeedTTO"] != DBNull.Value)                    
                        obj.DischargeDaysFeedTTO = (int?)dr["DischargeDaysFeedTTO"];

                    if (dr["DischargeDaysPlasticTTO"] != null && dr["DischargeDaysPlasticTTO"] != DBNull.Value)                    
                        obj.DischargeDaysPlasticTTO = (int?)dr["DischargeDaysPlasticTTO"];

                    obj.DischargeDeliveryOptionId = dr["DischargeDeliveryOptionId"].ToString();
                    obj.DischargeDispensingOptionId = dr["DischargeDispensingOptionId"].ToString();
                    obj.DischargeFeedSoldToId = dr["DischargeFeedSoldToId"].ToString();

                    if (dr["DischargeIsBudgetHolderAgreedToPay"] != null && dr["DischargeIsBudgetHolderAgreedToPay"] != DBNull.Value)
                        obj.DischargeIsBudgetHolderAgreedToPay = (bool?)dr["DischargeIsBudgetHolderAgreedToPay"];

                    if (dr["DischargeIsRequestedPrescriptionFromGP"] != null && dr["DischargeIsRequestedPrescriptionFromGP"] != DBNull.Value)
                        obj.DischargeIsRequestedPrescriptionFromGP = (bool?)dr["DischargeIsRequestedPrescriptionFromGP"];

                    obj.DischargePlasticsSoldToId = dr["DischargePlasticsSoldToId"].ToString();
                    obj.DischargeReceivingHcpId = dr["DischargeReceivingHcpId"].ToString();
                    obj.DischargeReferringHospitalId = dr["DischargeReferringHospitalId"].ToString();
                    obj.DischargeReferringHcpId = dr["DischargeReferringHcpId"].ToString();
                    obj.DischargeAncillaryInvoiceNumber = dr["DischargeAncillaryInvoiceNumber"].ToString();
                    obj.DischargeFeedInvoiceNumber = dr["DischargeFeedInvoiceNumber"].ToString();
                    obj.DischargePlasticsInvoiceNumber = dr["DischargePlasticsInvoiceNumber"].ToString();
                    if (dr["DischargeRegistrationDate"] != null && dr["DischargeRegistrationDate"] != DBNull.Value)
                        obj.DischargeRegistrationDate = (DateTime?)dr["DischargeRegistrationDate"];

                    obj.DischargeDeliveryInstructions = dr["DischargeDeliveryInstructions"].ToString();

                    // Audit columns close the record. DateCreated and DateModified are cast
                    // directly, so they must be populated for every returned row.
                    obj.CreatedBy = dr["CreatedBy"].ToString();
                    obj.ModifiedBy = dr["ModifiedBy"].ToString();
                    obj.DateCreated = (DateTime)dr["DateCreated"];
                    obj.DateModified = (DateTime)dr["DateModified"];

                    // Dictionary.Add throws ArgumentException on a repeated PatientId, which ends
                    // the read and discards the rows collected so far.
                    patientCollection.Add(obj.PatientId, obj);
                }
            }
            return patientCollection;
        }

        /// <summary>
        /// Returns a lighter list-style Patient from the PatientSearch procedure, with product
        /// counts, type and submission-status details and address lines. It supports more filters
        /// than the report search, adding patient type and the nullable numeric and boolean
        /// filters.
        /// </summary>
        public static Dictionary<string, Patient> PatientSearch(PatientSearch patientSearch)
        {
            Dictionary<string, Patient> patientCollection = new Dictionary<string, Patient>();
            Database db = DatabaseFactory.CreateDatabase();
            string sSQLCommand = "PatientSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sSQLCommand);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
                dbCommand.CommandTimeout = commandTimeout;

            if (!string.IsNullOrEmpty(patientSearch.PatientId))
                db.AddInParameter(dbCommand, "@PatientId", DbType.String, patientSearch.PatientId);

            if (!string.IsNullOrEmpty(patientSearch.PatientStatusId))
                db.AddInParameter(dbCommand, "@PatientStatusId", DbType.String, patientSearch.PatientStatusId);

            // PatientTypeId is a filter that only this search accepts; PatientReportSearch has no
            // equivalent parameter.
            if (!string.IsNullOrEmpty(patientSearch.PatientTypeId))
                db.AddInParameter(dbCommand, "@PatientTypeId", DbType.String, patientSearch.PatientTypeId);

            if (!string.IsNullOrEmpty(patientSearch.PatientSubmissionStatusId))
                db.AddInParameter(dbCommand, "@PatientSubmissionStatusId", DbType.String, patientSearch.PatientSubmissionStatusId);

            if (!string.IsNullOrEmpty(patientSearch.HcpId))
                db.AddInParameter(dbCommand, "@HcpId", DbType.String, patientSearch.HcpId);

            if (!string.IsNullOrEmpty(patientSearch.TrustId))
                db.AddInParameter(dbCommand, "@TrustId", DbType.String, patientSearch.TrustId);

            if (!string.IsNullOrEmpty(patientSearch.Gender))
                db.AddInParameter(dbCommand, "@Gender", DbType.String, patientSearch.Gender);

            if (!string.IsNullOrEmpty(patientSearch.AdultPaediatric))
                db.AddInParameter(dbCommand, "@AdultPaediatric", DbType.String, patientSearch.AdultPaediatric);

            // Nullable filters are sent whenever HasValue is true, so a value of 0 is still passed
            // to the procedure. Only null leaves the parameter out. For example,
            // DateSubmittedFromDaysAdd = 0 sends @DateSubmittedFromDaysAdd = 0.
            if (patientSearch.DateHcpDeletedFromDaysAdd.HasValue)
                db.AddInParameter(dbCommand, "@DateHcpDeletedFromDaysAdd", DbType.Int32, patientSearch.DateHcpDeletedFromDaysAdd);

            if (patientSearch.DateHcpDeletedToDaysAdd.HasValue)
                db.AddInParameter(dbCommand, "@DateHcpDeletedToDaysAdd", DbType.Int32, patientSearch.DateHcpDeletedToDaysAdd);

            if (patientSearch.DateSubmittedFromDaysAdd.HasValue)
                db.AddInParameter(dbCommand, "@DateSubmittedFromDaysAdd", DbType.Int32, patientSearch.DateSubmittedFromDaysAdd);

            if (patientSearch.DateSubmittedToDaysAdd.HasValue)
                db.AddInParameter(dbCommand, "@DateSubmittedToDaysAdd", DbType.Int32, patientSearch.DateSubmittedToDaysAdd);

            // IsHcpDeleted = false is sent as a real filter value; only a null IsHcpDeleted omits
            // the parameter and so leaves deleted-HCP filtering to the procedure's default.
            if (patientSearch.IsHcpDeleted.HasValue)
                db.AddInParameter(dbCommand, "@IsHcpDeleted", DbType.Boolean, patientSearch.IsHcpDeleted);

            if (patientSearch.DateLastUpdatedInSeconds.HasValue)
                db.AddInParameter(dbCommand, "@DateLastUpdatedInSeconds", DbType.Int32, patientSearch.DateLastUpdatedInSeconds);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    Patient obj = new Patient();
                    obj.PatientId = dr["PatientId"].ToString();
                    // Both product counts are cast directly to int, so the procedure must return
                    // non-null integer counts for every row.
                    obj.ProductCountFeed = (int)dr["ProductCountFeed"];
                    obj.ProductCountPlastic = (int)dr["ProductCountPlastic"];
                    // The postcode is decrypted here, while the report search does not read a
                    // postcode at all.
                    obj.AddressPostcode = DecryptPatientData(dr["AddressPostcode"].ToString());
                    obj.HcpId = dr["HcpId"].ToString();  
                    obj.DischargeReceivingHcpId = dr["DischargeReceivingHcpId"].ToString();
                    obj.TrustId = dr["TrustId"].ToString();
                    obj.FirstName = DecryptPatientData(dr["FirstName"].ToString());
                    obj.Gender = dr["Gender"].ToString();
                    obj.AdultPaediatric = dr["AdultPaediatric"].ToString();
                    obj.LastName = DecryptPatientData(dr["LastName"].ToString());
                    obj.PatientHospitalNumber = DecryptPatientData(dr["PatientHospitalNumber"].ToString());
                    obj.PatientStatusId = dr["PatientStatusId"].ToString();
                    obj.PatientStatusDescription = dr["PatientStatusDescription"].ToString();
                    obj.PatientSubmissionStatusId = dr["PatientSubmissionStatusId"].ToString();
                    obj.PatientSubmissionStatusDescription = dr["PatientSubmissionStatusDescription"].ToString();
                    obj.PatientSubmissionStatusShortcode = dr["PatientSubmissionStatusShortcode"].ToString();
                    // The sequence order is copied only when present. A NULL leaves the property
                    // at its default and does not throw.
                    if (dr["PatientSubmissionStatusSequenceOrder"] != null && dr["PatientSubmissionStatusSequenceOrder"] != DBNull.Value)
                        obj.PatientSubmissionStatusSequenceOrder = (int)dr["PatientSubmissionStatusSequenceOrder"];
                    obj.PatientTypeId = dr["PatientTypeId"].ToString();
                    obj.PatientTypeDescription = dr["PatientTypeDescription"].ToString();
                    obj.PatientTypeShortcode = dr["PatientTypeShortcode"].ToString();
                    // These three flags are unboxed directly, so they must never be NULL in this
                    // result set.
                    obj.IsNewNhsNumberSupported = (bool)(dr["IsNewNhsNumberSupported"]);
                    obj.IsHcpDeleted = (bool)(dr["IsHcpDeleted"]);
                    obj.DischargeIsVatExemption = (bool)(dr["DischargeIsVatExemption"]);
                    // The submission issue time and the on-hold value are optional and are guarded
                    // against DBNull before casting.
                    if (dr["PatientSubmissionDateTimeIssued"] != null && dr["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                        obj.PatientSubmissionDateTimeIssued = (DateTime?)dr["PatientSubmissionDateTimeIssued"];

                    if (dr["PatientProductOnHold"] != null && dr["PatientProductOnHold"] != DBNull.Value)
                        obj.PatientProductOnHold = (int)dr["PatientProductOnHold"];

                    // The reader indexer returns DBNull.Value for a NULL column, not null, so a
                    // NULL address or phone takes the second branch. DecryptPatientData then
                    // receives an empty string. The string.Empty branch is only taken if the
                    // indexer itself yields null.
                    obj.AddressLine1 = dr["AddressLine1"] == null ? string.Empty : DecryptPatientData(dr["AddressLine1"].ToString());
                    obj.AddressLine2 = dr["AddressLine2"] == null ? string.Empty : DecryptPatientData(dr["AddressLine2"].ToString());
                    obj.AddressLine3 = dr["AddressLine3"] == null ? string.Empty : DecryptPatientData(dr["AddressLine3"].ToString());
                    obj.ContactNumber = dr["ContactNumber"] == null ? string.Empty : DecryptPatientData(dr["ContactNumber"].ToString());
                    obj.MobileNumber = dr["MobileNumber"] == null ? string.Empty : DecryptPatientData(dr["MobileNumber"].ToString());
                    // Unlike the report search, DateOfBirth is optional here. A NULL leaves the
                    // property at its default instead of failing the cast.
                    if (dr["DateOfBirth"] != null && dr["DateOfBirth"] != DBNull.Value)
                    {
                        obj.DateOfBirth = (DateTime)dr["DateOfBirth"];
                    }
                    obj.CrmReference = dr["CrmReference"].ToString();

                    // As in the report search, a repeated PatientId makes Add throw and ends the
                    // search.
                    patientCollection.Add(obj.PatientId, obj);
                }
            }
            return patientCollection;
        }

        /// <summary>
        /// Reads rows from the PatientNewPatientRegistrationSearch procedure. Besides the patient
        /// columns, it fills receiving trust, receiving HCP name and notes fields. Only
        /// IsHcpDeleted is taken from patientSearch; the other properties of the search object are
        /// ignored by this method.
        /// </summary>
        public static Dictionary<string, Patient> NewPatientRegistrationSearch(PatientSearch patientSearch,string userId, int dateOfBirthInDays)
        {
            Dictionary<string, Patient> patientCollection = new Dictionary<string, Patient>();
            Database db = DatabaseFactory.CreateDatabase();
            string sSQLCommand = "PatientNewPatientRegistrationSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sSQLCommand);

            // Applies the same zero-means-default timeout rule as the other two searches.
            int commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
                dbCommand.CommandTimeout = commandTimeout;

            if (patientSearch.IsHcpDeleted.HasValue)
                db.AddInParameter(dbCommand, "@IsHcpDeleted", DbType.Boolean, patientSearch.IsHcpDeleted);

            // The logged-in user id is sent only when it is non-empty, so a null or empty userId
            // runs the search without that parameter.
            if (!string.IsNullOrEmpty(userId))
                db.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);

            // dateOfBirthInDays is always sent, including 0 or a negative value. The procedure
            // therefore always receives this parameter, unlike the optional filters above it.
            db.AddInParameter(dbCommand, "@DateOfBirthInDays", DbType.Int32, dateOfBirthInDays);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    Patient obj = new Patient();
                    // CrmReference is read as plain text, whereas the name, postcode and hospital
                    // number fields that follow are decrypted as patient data.
                    obj.PatientId = dr["PatientId"].ToString();
                    obj.CrmReference = dr["CrmReference"].ToString();
                    obj.FirstName = DecryptPatientData(dr["FirstName"].ToString());
                    obj.LastName = DecryptPatientData(dr["LastName"].ToString());
                    obj.AddressPostcode = DecryptPatientData(dr["AddressPostcode"].ToString());
                    obj.HcpId = dr["HcpId"].ToString();
                    obj.DischargeReceivingHcpId = dr["DischargeReceivingHcpId"].ToString();
                    obj.TrustId = dr["TrustId"].ToString();
                    obj.Gender = dr["Gender"].ToString();
                    obj.AdultPaediatric = dr["AdultPaediatric"].ToString();
                    obj.PatientHospitalNumber = DecryptPatientData(dr["PatientHospitalNumber"].ToString());
                    obj.PatientStatusId = dr["PatientStatusId"].ToString();
                    obj.PatientStatusDescription = dr["PatientStatusDescription"].ToString();
                    obj.PatientSubmissionStatusId = dr["PatientSubmissionStatusId"].ToString();
                    obj.PatientSubmissionStatusDescription = dr["PatientSubmissionStatusDescription"].ToString();
                    obj.PatientSubmissionStatusShortcode = dr["PatientSubmissionStatusShortcode"].ToString();
                    if (dr["PatientSubmissionStatusSequenceOrder"] != null && dr["PatientSubmissionStatusSequenceOrder"] != DBNull.Value)
                        obj.PatientSubmissionStatusSequenceOrder = (int)dr["PatientSubmissionStatusSequenceOrder"];
                    obj.PatientTypeId = dr["PatientTypeId"].ToString();
                    obj.PatientTypeDescription = dr["PatientTypeDescription"].ToString();
                    obj.PatientTypeShortcode = dr["PatientTypeShortcode"].ToString();
                    // IsHcpDeleted is unboxed directly and must be non-null for every row.
                    obj.IsHcpDeleted = (bool)(dr["IsHcpDeleted"]);
                    obj.AddressLine1 = dr["AddressLine1"] == null ? string.Empty : DecryptPatientData(dr["AddressLine1"].ToString());
                    obj.AddressLine2 = dr["AddressLine2"] == null ? string.Empty : DecryptPatientData(dr["AddressLine2"].ToString());
                    obj.AddressLine3 = dr["AddressLine3"] == null ? string.Empty : DecryptPatientData(dr["AddressLine3"].ToString());
                    // This search maps only MobileNumber through the null-or-decrypt pattern.
                    // ContactNumber is filled further down by a different routine.
                    obj.MobileNumber = dr["MobileNumber"] == null ? string.Empty : DecryptPatientData(dr["MobileNumber"].ToString());
                    // DateOfBirth is optional here, as in PatientSearch, and is set only when the
                    // column is not DBNull.
                    if (dr["DateOfBirth"] != null && dr["DateOfBirth"] != DBNull.Value)
                    {
                        obj.DateOfBirth = (DateTime)dr["DateOfBirth"];
                    }
                    // ContactNumber and EmailAddress go through DecryptUserData, not
                    // DecryptPatientData, as do the receiving HCP's first and last names below.
                    // Swapping the routine for any of these columns would change the text that
                    // ends up on the Patient.
                    obj.ContactNumber = DecryptUserData(dr["ContactNumber"].ToString());
                    obj.EmailAddress = DecryptUserData(dr["EmailAddress"].ToString());
                    // The receiving trust id and name, and the notes columns, are copied as plain
                    // text; NULL values become empty strings.
                    obj.DischargeReceivingTrustId = dr["DischargeReceivingTrustId"].ToString();
                    obj.DischargeReceivingTrustName = dr["DischargeReceivingTrustName"].ToString();
                    obj.DischargeReceivingHcpFirstName = DecryptUserData(dr["DischargeReceivingHCPFirstName"].ToString());
                    obj.DischargeReceivingHcpLastName = DecryptUserData(dr["DischargeReceivingHCPLastName"].ToString());
                    obj.NotesId = dr["NotesId"].ToString();
                    obj.Notes = dr["Notes"].ToString();
                    // Rows are keyed by PatientId, so the procedure must not return the same
                    // patient twice, for example through a join that yields several notes per
                    // patient.
                    patientCollection.Add(obj.PatientId, obj);
                }
            }
            return patientCollection;
        }
    }
}

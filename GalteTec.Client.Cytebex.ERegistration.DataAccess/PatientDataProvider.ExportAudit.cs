/*
 * Reads patient export data and patient audit history from the database through stored procedures,
 * and writes audit notes. Each method gets the default database from DatabaseFactory, builds a
 * stored-procedure command, applies the shared timeout from UtilityHelper.SetCommandTimeout, adds
 * its parameters and runs the command. Encrypted personal fields are turned back into text as rows
 * are read: patient details go through DecryptPatientData and clinician names through
 * DecryptUserData. The audit search goes the other way and encrypts the hospital number before
 * sending it. The methods share no state of their own, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Runs the export procedure and maps every row to a Patient, keyed by PatientId. TrustId
        /// and IsCurrentOnly are optional filters: a filter left empty or null is not sent as a
        /// parameter at all. A null patientSearch throws when its properties are read. If no rows
        /// come back, the result is an empty dictionary, never null.
        /// </summary>
        public static Dictionary<string, Patient> DataExportGetPatients(PatientSearch patientSearch)
        {
            // Created before the query runs, so an empty result set still returns a usable, empty
            // dictionary.
            Dictionary<string, Patient> patients = new Dictionary<string, Patient>();
            var db = DatabaseFactory.CreateDatabase();
            string storedProcName = "DataExportGetPatients";
            var dbCommandWrapper = db.GetStoredProcCommand(storedProcName);
            // The shared helper supplies the timeout. A value of 0 leaves the command's own
            // default timeout in place, and any other value overrides it.
            int? commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommandWrapper.CommandTimeout = (int)commandTimeout;
            }

            // The trust filter is only added for a non-empty id, so "" and null both mean no trust
            // restriction.
            if(!string.IsNullOrEmpty(patientSearch.TrustId))
                db.AddInParameter(dbCommandWrapper, "@trustId", DbType.String, patientSearch.TrustId);
            // The nullable flag is unwrapped only after the null check, so the cast cannot fail
            // here.
            if (patientSearch.IsCurrentOnly!=null)
                db.AddInParameter(dbCommandWrapper, "@IsCurrentOnly", DbType.Boolean, (bool)patientSearch.IsCurrentOnly);

            // The using block disposes the reader once every row has been read, or when an
            // exception leaves the loop.
            using (IDataReader dataReader = db.ExecuteReader(dbCommandWrapper))
            {
                while (dataReader.Read())
                {
                    Patient patient = new Patient();
                    patient = new Patient();
                    // Calling ToString on a database NULL (DBNull) gives "", so every text column
                    // mapped this way becomes an empty string rather than null when the database
                    // has no value.
                    patient.PatientId = dataReader["PatientId"].ToString();
                    // Patient address lines and postcode are stored encrypted and decrypted one by
                    // one. The country reference and description further down are read as plain
                    // text.
                    patient.AddressLine1 = DecryptPatientData(dataReader["AddressLine1"].ToString());
                    patient.AddressLine2 = DecryptPatientData(dataReader["AddressLine2"].ToString());
                    patient.AddressLine3 = DecryptPatientData(dataReader["AddressLine3"].ToString());
                    patient.AddressTown = DecryptPatientData(dataReader["AddressTown"].ToString());
                    patient.AddressPostcode = DecryptPatientData(dataReader["AddressPostcode"].ToString());
                    patient.AddressCountryCrmReference = dataReader["AddressCountryCrmReference"].ToString();
                    patient.AddressCountryDescription = dataReader["AddressCountryDescription"].ToString();
                    patient.CrmReference = dataReader["CrmReference"].ToString();
                    // Carer name and telephone number are personal data, so they are decrypted
                    // with the patient-data routine.
                    patient.CarerName = DecryptPatientData(dataReader["CarerName"].ToString());
                    patient.CarerTelephoneNumber = DecryptPatientData(dataReader["CarerTelephoneNumber"].ToString());
                    patient.ContactMethodId = dataReader["ContactMethodId"].ToString();
                    patient.ContactMethodCrmReference = dataReader["ContactMethodCrmReference"].ToString();
                    patient.ContactMethodDescription = dataReader["ContactMethodDescription"].ToString();
                    patient.PrefferedLanguageId = dataReader["PrefferedLanguageId"].ToString();
                    patient.PrefferedLanguageCrmReference = dataReader["PrefferedLanguageCrmReference"].ToString();
                    patient.PrefferedLanguageDescription = dataReader["PrefferedLanguageDescription"].ToString();
                    patient.CarerTypeId = dataReader["CarerTypeId"].ToString();
                    patient.CarerTypeCrmReference = dataReader["CarerTypeCrmReference"].ToString();
                    patient.CarerTypeDescription = dataReader["CarerTypeDescription"].ToString();
                    patient.Comments = dataReader["Comments"].ToString();
                    patient.PatientConsentNotObtainedReason = dataReader["PatientConsentNotObtainedReason"].ToString();
                    patient.ConsentObtainedId = dataReader["ConsentObtainedId"].ToString();
                    patient.ConsentObtainedCrmReference = dataReader["ConsentObtainedCrmReference"].ToString();
                    patient.ConsentObtainedDescription = dataReader["ConsentObtainedDescription"].ToString();
                    // This is a direct cast with no DBNull guard, so the procedure must always
                    // return a date of birth. A NULL here would throw InvalidCastException and
                    // abort the whole export.
                    patient.DateOfBirth = (DateTime)dataReader["DateOfBirth"];
                    patient.EmailAddress = DecryptPatientData(dataReader["EmailAddress"].ToString());
                    patient.FirstName = DecryptPatientData(dataReader["FirstName"].ToString());
                    // These flags are cast directly to bool, so each column must be a non-null
                    // bit. The nullable discharge flags further down are guarded instead.
                    patient.IsConsentObtained = (bool)dataReader["IsConsentObtained"];
                    patient.IsContactableByEmail = (bool)dataReader["IsContactableByEmail"];
                    patient.IsContactableBySms = (bool)dataReader["IsContactableBySms"];
                    patient.IsNewNhsNumberSupported = (bool)dataReader["IsNewNhsNumberSupported"];
                    patient.IsNewRegistration = (bool)dataReader["IsNewRegistration"];
                    patient.Gender = dataReader["Gender"].ToString();
                    patient.AdultPaediatric = dataReader["AdultPaediatric"].ToString();
                    patient.GPContactId = dataReader["GPContactId"].ToString();
                    patient.GPContactCrmReference = dataReader["GPContactCrmReference"].ToString();
                    patient.GPContactFirstName = dataReader["GPContactFirstName"].ToString();
                    patient.GPContactLastName = dataReader["GPContactLastName"].ToString();
                    patient.GPId = dataReader["GPId"].ToString();
                    patient.GPPractice = dataReader["GPPractice"].ToString();
                    patient.GPAddressLine1 = dataReader["GPAddressLine1"].ToString();
                    patient.GPAddressLine2 = dataReader["GPAddressLine2"].ToString();
                    patient.GPAddressLine3 = dataReader["GPAddressLine3"].ToString();
                    patient.GPAddressPostcode = dataReader["GPAddressPostcode"].ToString();
                    patient.GPAddressTown = dataReader["GPAddressTown"].ToString();
                    patient.GPCrmReference = dataReader["GPCrmReference"].ToString();
                    patient.HcpId = dataReader["HcpId"].ToString();
                    patient.HcpCrmReference = dataReader["HcpCrmReference"].ToString();
                    // Clinician names use DecryptUserData, not DecryptPatientData, because they
                    // are decrypted with the user-data routine. The HCP id and CRM reference
                    // around them are plain.
                    patient.HcpFirstName = DecryptUserData(dataReader["HcpFirstName"].ToString());
                    patient.HcpLastName = DecryptUserData(dataReader["HcpLastName"].ToString());
                    patient.LastName = DecryptPatientData(dataReader["LastName"].ToString());
                    patient.ContactNumber = DecryptPatientData(dataReader["ContactNumber"].ToString());
                    patient.MobileNumber = DecryptPatientData(dataReader["MobileNumber"].ToString());
                    patient.PatientAutoNumber = dataReader["PatientAutoNumber"].ToString();
                    patient.PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString());
                    patient.PatientStatusId = dataReader["PatientStatusId"].ToString();
                    patient.PatientStatusDescription = dataReader["PatientStatusDescription"].ToString();
                    patient.PatientStatusShortcode = dataReader["PatientStatusShortcode"].ToString();
                    patient.PatientStatusCrmReference = dataReader["PatientStatusCrmReference"].ToString();
                    patient.PatientSubmissionStatusId = dataReader["PatientSubmissionStatusId"].ToString();
                    patient.PatientSubmissionStatusDescription = dataReader["PatientSubmissionStatusDescription"].ToString();
                    patient.PatientSubmissionStatusShortcode = dataReader["PatientSubmissionStatusShortcode"].ToString();
                    patient.PatientTypeId = dataReader["PatientTypeId"].ToString();
                    patient.PatientTypeDescription = dataReader["PatientTypeDescription"].ToString();
                    patient.PatientTypeShortcode = dataReader["PatientTypeShortcode"].ToString();
                    patient.SalutationId = dataReader["SalutationId"].ToString();
                    patient.SalutationDescription = dataReader["SalutationDescription"].ToString();
                    patient.SalutationCrmReference = dataReader["SalutationCrmReference"].ToString();
                    // Trust id, address and name are read as plain text, with no decryption.
                    patient.TrustId = dataReader["TrustId"].ToString();
                    patient.TrustAddressLine1 = dataReader["TrustAddressLine1"].ToString();
                    patient.TrustAddressLine2 = dataReader["TrustAddressLine2"].ToString();
                    patient.TrustAddressLine3 = dataReader["TrustAddressLine3"].ToString();
                    patient.TrustAddressPostcode = dataReader["TrustAddressPostcode"].ToString();
                    patient.TrustAddressTown = dataReader["TrustAddressTown"].ToString();
                    patient.TrustCrmReference = dataReader["TrustCrmReference"].ToString();
                    patient.TrustName = dataReader["TrustName"].ToString();
                    // The referring and receiving trusts have the same shape as the patient's own
                    // trust, and each is mapped field by field as plain text.
                    patient.DischargeReferringTrustId = dataReader["DischargeReferringTrustId"].ToString();
                    patient.DischargeReferringTrustAddressLine1 = dataReader["DischargeReferringTrustAddressLine1"].ToString();
                    patient.DischargeReferringTrustAddressLine2 = dataReader["DischargeReferringTrustAddressLine2"].ToString();
                    patient.DischargeReferringTrustAddressLine3 = dataReader["DischargeReferringTrustAddressLine3"].ToString();
                    patient.DischargeReferringTrustAddressPostcode = dataReader["DischargeReferringTrustAddressPostcode"].ToString();
                    patient.DischargeReferringTrustAddressTown = dataReader["DischargeReferringTrustAddressTown"].ToString();
                    patient.DischargeReferringTrustCrmReference = dataReader["DischargeReferringTrustCrmReference"].ToString();
                    patient.DischargeReferringTrustName = dataReader["DischargeReferringTrustName"].ToString();
                    patient.DischargeReceivingTrustId = dataReader["DischargeReceivingTrustId"].ToString();
                    patient.DischargeReceivingTrustAddressLine1 = dataReader["DischargeReceivingTrustAddressLine1"].ToString();
                    patient.DischargeReceivingTrustAddressLine2 = dataReader["DischargeReceivingTrustAddressLine2"].ToString();
                    patient.DischargeReceivingTrustAddressLine3 = dataReader["DischargeReceivingTrustAddressLine3"].ToString();
                    patient.DischargeReceivingTrustAddressPostcode = dataReader["DischargeReceivingTrustAddressPostcode"].ToString();
                    patient.DischargeReceivingTrustAddressTown = dataReader["DischargeReceivingTrustAddressTown"].ToString();
                    patient.DischargeReceivingTrustCrmReference = dataReader["DischargeReceivingTrustCrmReference"].ToString();
                    patient.DischargeReceivingTrustName = dataReader["DischargeReceivingTrustName"].ToString();
                    patient.DischargeReceivingHcpId = dataReader["DischargeReceivingHcpId"].ToString();
                    // Receiving and referring HCP names go through DecryptUserData like the main
                    // HCP name, while their ids and CRM references are read unchanged.
                    patient.DischargeReceivingHcpFirstName = DecryptUserData(dataReader["DischargeReceivingHcpFirstName"].ToString());
                    patient.DischargeReceivingHcpLastName = DecryptUserData(dataReader["DischargeReceivingHcpLastName"].ToString());
                    patient.DischargeReceivingHcpCrmReference = dataReader["DischargeReceivingHcpCrmReference"].ToString();
                    patient.DischargeReferringHcpId = dataReader["DischargeReferringHcpId"].ToString();
                    patient.DischargeReferringHcpFirstName = DecryptUserData(dataReader["DischargeReferringHcpFirstName"].ToString());
                    patient.DischargeReferringHcpLastName = DecryptUserData(dataReader["DischargeReferringHcpLastName"].ToString());
                    patient.DischargeReferringHcpCrmReference = dataReader["DischargeReferringHcpCrmReference"].ToString();
                    patient.DischargeReferringHospitalId = dataReader["DischargeReferringHospitalId"].ToString();
                    patient.DischargeReferringHospitalAddressLine1 = dataReader["DischargeReferringHospitalAddressLine1"].ToString();
                    patient.DischargeReferringHospitalAddressLine2 = dataReader["DischargeReferringHospitalAddressLine2"].ToString();
                    patient.DischargeReferringHospitalAddressLine3 = dataReader["DischargeReferringHospitalAddressLine3"].ToString();
                    patient.DischargeReferringHospitalAddressPostcode = dataReader["DischargeReferringHospitalAddressPostcode"].ToString();
                    patient.DischargeReferringHospitalAddressTown = dataReader["DischargeReferringHospitalAddressTown"].ToString();
                    patient.DischargeReferringHospitalCrmReference = dataReader["DischargeReferringHospitalCrmReference"].ToString();
                    patient.DischargeReferringHospitalName = dataReader["DischargeReferringHospitalName"].ToString();
                    // The ANA names are read as plain text, unlike the HCP names above, which are
                    // decrypted.
                    patient.DischargeANAId = dataReader["DischargeANAId"].ToString();
                    patient.DischargeANAFirstName = dataReader["DischargeANAFirstName"].ToString();
                    patient.DischargeANALastName = dataReader["DischargeANALastName"].ToString();
                    patient.DischargeANACrmReference = dataReader["DischargeANACrmReference"].ToString();
                    // There are three sold-to organisations (ancillary, plastics, feed), each with
                    // the same nine fields. A change to one block usually needs matching changes
                    // in the other two.
                    patient.DischargeAncillarySoldToId = dataReader["DischargeAncillarySoldToId"].ToString();
                    patient.DischargeAncillarySoldToAddressLine1 = dataReader["DischargeAncillarySoldToAddressLine1"].ToString();
                    patient.DischargeAncillarySoldToAddressLine2 = dataReader["DischargeAncillarySoldToAddressLine2"].ToString();
                    patient.DischargeAncillarySoldToAddressLine3 = dataReader["DischargeAncillarySoldToAddressLine3"].ToString();
                    patient.DischargeAncillarySoldToAddressPostcode = dataReader["DischargeAncillarySoldToAddressPostcode"].ToString();
                    patient.DischargeAncillarySoldToAddressTown = dataReader["DischargeAncillarySoldToAddressTown"].ToString();
                    patient.DischargeAncillarySoldToCrmReference = dataReader["DischargeAncillarySoldToCrmReference"].ToString();
                    patient.DischargeAncillarySoldToCytebexAccountNumber = dataReader["DischargeAncillarySoldToCytebexAccountNumber"].ToString();
                    patient.DischargeAncillarySoldToOrganisationName = dataReader["DischargeAncillarySoldToOrganisationName"].ToString();
                    patient.DischargePlasticsSoldToId = dataReader["DischargePlasticsSoldToId"].ToString();
                    patient.DischargePlasticsSoldToAddressLine1 = dataReader["DischargePlasticsSoldToAddressLine1"].ToString();
                    patient.DischargePlasticsSoldToAddressLine2 = dataReader["DischargePlasticsSoldToAddressLine2"].ToString();
                    patient.DischargePlasticsSoldToAddressLine3 = dataReader["DischargePlasticsSoldToAddressLine3"].ToString();
                    patient.DischargePlasticsSoldToAddressPostcode = dataReader["DischargePlasticsSoldToAddressPostcode"].ToString();
                    patient.DischargePlasticsSoldToAddressTown = dataReader["DischargePlasticsSoldToAddressTown"].ToString();
                    patient.DischargePlasticsSoldToCrmReference = dataReader["DischargePlasticsSoldToCrmReference"].ToString();
                    patient.DischargePlasticsSoldToCytebexAccountNumber = dataReader["DischargePlasticsSoldToCytebexAccountNumber"].ToString();
                    patient.DischargePlasticsSoldToOrganisationName = dataReader["DischargePlasticsSoldToOrganisationName"].ToString();
                    patient.DischargeFeedSoldToId = dataReader["DischargeFeedSoldToId"].ToString();
                    patient.DischargeFeedSoldToAddressLine1 = dataReader["DischargeFeedSoldToAddressLine1"].ToString();
                    patient.DischargeFeedSoldToAddressLine2 = dataReader["DischargeFeedSoldToAddressLine2"].ToString();
                    patient.DischargeFeedSoldToAddressLine3 = dataReader["DischargeFeedSoldToAddressLine3"].ToString();
                    patient.DischargeFeedSoldToAddressPostcode = dataReader["DischargeFeedSoldToAddressPostcode"].ToString();
                    patient.DischargeFeedSoldToAddressTown = dataReader["DischargeFeedSoldToAddressTown"].ToString();
                    patient.DischargeFeedSoldToCrmReference = dataReader["DischargeFeedSoldToCrmReference"].ToString();
                    patient.DischargeFeedSoldToCytebexAccountNumber = dataReader["DischargeFeedSoldToCytebexAccountNumber"].ToString();
                    patient.DischargeFeedSoldToOrganisationName = dataReader["DischargeFeedSoldToOrganisationName"].ToString();
                    patient.DischargeAncillaryInvoiceNumber = dataReader["DischargeAncillaryInvoiceNumber"].ToString();
                    patient.DischargeFeedInvoiceNumber = dataReader["DischargeFeedInvoiceNumber"].ToString();
                    patient.DischargePlasticsInvoiceNumber = dataReader["DischargePlasticsInvoiceNumber"].ToString();
                    
                    // Nullable numeric and date columns are only assigned when the value is not
                    // DBNull. For a NULL DischargeDaysFeedTTO, the property keeps whatever value a
                    // new Patient has, and the cast is never attempted.
                    if (dataReader["DischargeDaysFeedTTO"] != null && dataReader["DischargeDaysFeedTTO"] != DBNull.Value)
                    {
                        patient.DischargeDaysFeedTTO = (int)dataReader["DischargeDaysFeedTTO"];
                    }
                    // The same guard as for the feed days. A non-null value must be an int in the
                    // result set, or the unboxing cast throws.
                    if (dataReader["DischargeDaysPlasticTTO"] != null && dataReader["DischargeDaysPlasticTTO"] != DBNull.Value)
                    {
                        patient.DischargeDaysPlasticTTO = (int)dataReader["DischargeDaysPlasticTTO"];
                    }
                    patient.DischargeDeliveryOptionId = dataReader["DischargeDeliveryOptionId"].ToString();
                    patient.DischargeDeliveryOptionCrmReference = dataReader["DischargeDeliveryOptionCrmReference"].ToString();
                    patient.DischargeDeliveryOptionDescription = dataReader["DischargeDeliveryOptionDescription"].ToString();
                    patient.DischargeDispensingOptionId = dataReader["DischargeDispensingOptionId"].ToString();
                    patient.DischargeDispensingOptionCrmReference = dataReader["DischargeDispensingOptionCrmReference"].ToString();
                    patient.DischargeDispensingOptionDescription = dataReader["DischargeDispensingOptionDescription"].ToString();

                    // Budget-holder and GP-prescription flags may be absent for patients without
                    // discharge data, hence the guards that the earlier flags do not have.
                    if (dataReader["DischargeIsBudgetHolderAgreedToPay"] != null && dataReader["DischargeIsBudgetHolderAgreedToPay"] != DBNull.Value)
                    {
                        patient.DischargeIsBudgetHolderAgreedToPay = (bool)dataReader["DischargeIsBudgetHolderAgreedToPay"];
                    }

                    if (dataReader["DischargeIsRequestedPrescriptionFromGP"] != null && dataReader["DischargeIsRequestedPrescriptionFromGP"] != DBNull.Value)
                    {
                        patient.DischargeIsRequestedPrescriptionFromGP = (bool)dataReader["DischargeIsRequestedPrescriptionFromGP"];
                    }

                    // The registration date is guarded for the same reason. When it is NULL the
                    // Patient keeps its default value for this property.
                    if (dataReader["DischargeRegistrationDate"] != null && dataReader["DischargeRegistrationDate"] != DBNull.Value)
                    {
                        patient.DischargeRegistrationDate = (DateTime)dataReader["DischargeRegistrationDate"];
                    }

                    patient.DischargeDeliveryInstructions = dataReader["DischargeDeliveryInstructions"].ToString();

                    // Accepted, issued and rejected timestamps are each checked on their own, so a
                    // row can carry any combination of them, for example issued and accepted but
                    // not rejected.
                    if (dataReader["PatientSubmissionDateTimeAccepted"] != null && dataReader["PatientSubmissionDateTimeAccepted"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeAccepted = (DateTime)dataReader["PatientSubmissionDateTimeAccepted"];
                    }

                    if (dataReader["PatientSubmissionDateTimeIssued"] != null && dataReader["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeIssued = (DateTime)dataReader["PatientSubmissionDateTimeIssued"];
                    }

                    if (dataReader["PatientSubmissionDateTimeRejected"] != null && dataReader["PatientSubmissionDateTimeRejected"] != DBNull.Value)
                    {
                        patient.PatientSubmissionDateTimeRejected = (DateTime)dataReader["PatientSubmissionDateTimeRejected"];
                    }
                    // The rejection reason needs no guard because ToString turns NULL into an
                    // empty string.
                    patient.PatientSubmissionRejectionReason = dataReader["PatientSubmissionRejectionReason"].ToString();
                    // Assigning through the indexer instead of Add means a repeated PatientId does
                    // not throw. The later row replaces the earlier one, so two rows for patient
                    // "P1" leave a single entry holding the second row's values.
                    patients[patient.PatientId] = patient;
                }
            }
            // Callers get the dictionary after the reader is disposed, so no database resources
            // stay open.
            return patients;
        }

        /// <summary>
        /// Returns the product data for one patient as a DataSet holding the procedure's result
        /// sets. The values are returned as the procedure yields them, with no decryption step,
        /// unlike the patient export.
        /// </summary>
        public static DataSet DataExportGetPatientProducts(string patientId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string storedProcName = "DataExportGetPatientProducts";
            var dbCommandWrapper = db.GetStoredProcCommand(storedProcName);
            int? commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommandWrapper.CommandTimeout = (int)commandTimeout;
            }

            // The patient id is always sent, even when empty. Filtering on an empty or unknown id
            // is left to the procedure.
            db.AddInParameter(dbCommandWrapper, "@patientId", DbType.String, patientId);
            // ExecuteDataSet fills the whole DataSet before returning, so the caller holds
            // disconnected tables and no open reader.
            return db.ExecuteDataSet(dbCommandWrapper);
        }

        /// <summary>
        /// Records one audit note against a patient, together with the id of the user who made it.
        /// The notes text is sent as given, without encryption, which matches PatientAuditSearch
        /// reading AuditNotes back as plain text.
        /// </summary>
        public static void PatientAuditSave(string patientId, string auditNotes, string loggedUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientAuditSave";
            var dbCommandWrapper = db.GetStoredProcCommand(storedProcName);
            int? commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommandWrapper.CommandTimeout = (int)commandTimeout;
            }

            db.AddInParameter(dbCommandWrapper, "@patientId", DbType.String, patientId);
            db.AddInParameter(dbCommandWrapper, "@auditNotes", DbType.String, auditNotes);
            db.AddInParameter(dbCommandWrapper, "@loggedUserId", DbType.String, loggedUserId);
            // The count of affected rows is discarded, so the caller cannot tell whether a row was
            // written. Only an exception signals failure.
            db.ExecuteNonQuery(dbCommandWrapper);
        }

        /// <summary>
        /// Searches a patient's audit trail by patient id, hospital number or both, with optional
        /// date offsets, a visibility flag and a row limit. It returns null when neither identifier
        /// is given, but an empty list when identifiers are given and nothing matches, so callers
        /// must handle both outcomes.
        /// </summary>
        public static List<PatientAudit> PatientAuditSearch(string patientId, string patientHospitalNumber, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd, bool? isDisplayToHCP, int? topRecords)
        {
            // Checked before any database work, so a call such as (null, "", 7, 0, true, 10)
            // returns null without opening a connection.
            if (string.IsNullOrEmpty(patientHospitalNumber) && string.IsNullOrEmpty(patientId))
            {
                return null;
            }

            var db = DatabaseFactory.CreateDatabase();

            // The command is declared and then assigned on the next line, so both steps must stay
            // together if this is reworked.
            DbCommand dbCommand = null;
            dbCommand = db.GetStoredProcCommand("PatientAuditSearch");
            int? commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = (int)commandTimeout;
            }
            
            // The hospital number is upper-cased before it is encrypted, so "ab123" and "AB123"
            // are both encrypted from the same input "AB123". The procedure then compares against
            // the encrypted value, never the plain text.
            if (!string.IsNullOrEmpty(patientHospitalNumber))
                db.AddInParameter(dbCommand, "@PatientHospitalNumber", System.Data.DbType.String, EncryptPatientData(patientHospitalNumber.ToUpper()));
            // When both identifiers are supplied, both parameters are sent, and how they combine
            // is decided by the procedure.
            if (!string.IsNullOrEmpty(patientId))
                db.AddInParameter(dbCommand, "@patientId", System.Data.DbType.String, patientId);
            // The date offsets are passed as Int32 only when present. How each number turns into a
            // date range is decided by the procedure, not here.
            if (dateAuditFromDaysAdd != null)
                db.AddInParameter(dbCommand, "@dateAuditFromDaysAdd", System.Data.DbType.Int32, dateAuditFromDaysAdd);
            if (dateAuditToDaysAdd != null)
                db.AddInParameter(dbCommand, "@dateAuditToDaysAdd", System.Data.DbType.Int32, dateAuditToDaysAdd);
            // The visibility filter is only sent when set, so null means the procedure applies no
            // filter of its own from this argument.
            if (isDisplayToHCP != null)
                db.AddInParameter(dbCommand, "@isDisplayToHCP", System.Data.DbType.Boolean, isDisplayToHCP);
            // A null topRecords sends no limit parameter. A value such as 20 is passed to the
            // procedure as is.
            if (topRecords != null)
                db.AddInParameter(dbCommand, "@topRecords", System.Data.DbType.Int32, topRecords);

            // Created only after the identifier check, so reaching this point always yields a
            // list, even when the reader returns no rows.
            List<PatientAudit> patientAudits = new List<PatientAudit>();
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PatientAudit patientAudit = new PatientAudit();
                    // Patient names in the audit rows are decrypted with the same patient-data
                    // routine used by the export.
                    patientAudit.FirstName = DecryptPatientData(dataReader["FirstName"].ToString());
                    patientAudit.LastName = DecryptPatientData(dataReader["LastName"].ToString());

                    // The notes come back as stored, matching PatientAuditSave, which writes them
                    // without encryption.
                    patientAudit.Notes = dataReader["AuditNotes"].ToString();
                    // The creation date is kept as text via ToString, so its format depends on the
                    // column's type and, for date values, on the current culture.
                    patientAudit.CreatedDate = dataReader["DateCreated"].ToString();
                    // The creator's first and last names are decrypted separately and joined with
                    // one space, giving "First Last". If both are empty the result is a single
                    // space.
                    string createdBy = DecryptUserData(dataReader["CreatedFirstName"].ToString()) + " " + DecryptUserData(dataReader["CreatedLastName"].ToString());
                    // The role is added only when present, turning "First Last" into "First Last
                    // (Role)". Without a role the name stays as it is.
                    if (dataReader["RoleDescription"] != null && dataReader["RoleDescription"] != DBNull.Value)
                    {
                        createdBy += " (" + dataReader["RoleDescription"].ToString() + ")";
                    }
                    patientAudit.CreatedBy = createdBy;
                    // The email audit id becomes an empty string when the database value is NULL,
                    // so "" means the entry has no linked email audit.
                    patientAudit.EmailAuditId = dataReader["EmailAuditId"].ToString();
                    patientAudits.Add(patientAudit);
                }
            }
            // Rows are returned in the order the procedure produced them, because each one is
            // appended as it is read.
            return patientAudits;
        }
    }
}

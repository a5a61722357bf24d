/*
 * Reads, writes and removes patient records through the Enterprise Library Database, with each
 * static method creating its own Database from the default configuration and building a
 * stored-procedure or SQL text command. Each method applies the timeout from UtilityHelper when it
 * is non-zero, binds its parameters and executes. Reads map reader rows into Patient objects or
 * formatted strings, passing name and hospital number columns through DecryptPatientData.
 * PatientSave passes those fields and other contact details through EncryptPatientData before
 * binding, so the two directions must stay paired column by column. No method keeps state between
 * calls, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Runs PatientSearchDeleted with only the filters the caller set and returns the matching
        /// patients keyed by PatientId. Each non-empty string or non-null nullable on patientSearch
        /// becomes one parameter, and unset ones are left off the command rather than sent empty.
        /// patientSearch itself must not be null, because its properties are read unconditionally.
        /// </summary>
        public static Dictionary<string, Patient> PatientSearchDeleted(PatientSearch patientSearch)
        {
            // Keyed by PatientId, and Dictionary.Add below throws ArgumentException if the
            // procedure returns the same PatientId twice, so the result must hold one row per
            // patient.
            Dictionary<string, Patient> patientList = new Dictionary<string, Patient>();

            // Command construction does not touch the database; the connection is only used once
            // the command is executed further down.
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientSearchDeleted";
            var command = database.GetStoredProcCommand(SQL_STRING);

            // A zero value means no override, so the command keeps its own default CommandTimeout;
            // the same rule is repeated in every method below.
            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            if (!string.IsNullOrEmpty(patientSearch.PatientId))
            {
                database.AddInParameter(command, "@PatientId", DbType.String, patientSearch.PatientId);
            }

            if (!string.IsNullOrEmpty(patientSearch.DeletedByHcpId))
            {
                database.AddInParameter(command, "@DeletedByHcpId", DbType.String, patientSearch.DeletedByHcpId);
            }

            if (!string.IsNullOrEmpty(patientSearch.TrustId))
            {
                database.AddInParameter(command, "@TrustId", DbType.String, patientSearch.TrustId);
            }

            // Int32 filters are sent whenever they have a value, so 0 is passed through, unlike
            // the string filters above where an empty string is dropped.
            if (patientSearch.DateHcpDeletedFromDaysAdd.HasValue)
            {
                database.AddInParameter(command, "@DateHcpDeletedFromDaysAdd", DbType.Int32,
                    patientSearch.DateHcpDeletedFromDaysAdd);
            }

            if (patientSearch.DateHcpDeletedToDaysAdd.HasValue)
            {
                database.AddInParameter(command, "@DateHcpDeletedToDaysAdd", DbType.Int32,
                    patientSearch.DateHcpDeletedToDaysAdd);
            }            

            // A value of false is still bound here; only null leaves @IsDeleted off.
            if (patientSearch.IsDeleted.HasValue)
            {
                database.AddInParameter(command, "@IsDeleted", DbType.Boolean, patientSearch.IsDeleted);
            }
            // Disposing the reader at the end of the using block closes it even if mapping a row
            // throws.
            using (IDataReader dr = database.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    Patient patient = new Patient();

                    // PatientId and TrustName are read as plain text, and a DBNull column becomes
                    // an empty string through ToString.
                    patient.PatientId = (dr)["PatientId"].ToString();
                    // Name and hospital number columns are decoded with DecryptPatientData, the
                    // counterpart of the EncryptPatientData calls in PatientSave.
                    patient.FirstName = DecryptPatientData((dr)["FirstName"].ToString());
                    patient.LastName = DecryptPatientData((dr)["LastName"].ToString());
                    patient.PatientHospitalNumber = DecryptPatientData((dr)["PatientHospitalNumber"].ToString());

                    // When the column is DBNull the property keeps the Patient default; the direct
                    // cast needs the column to arrive as a DateTime, otherwise
                    // InvalidCastException is thrown.
                    if ((dr)["DateHcpDeleted"] != null && (dr)["DateHcpDeleted"] != (DBNull.Value))
                    {
                        patient.DateHcpDeleted = (DateTime)(dr)["DateHcpDeleted"];
                    }
                    patient.TrustName = (dr)["TrustName"].ToString();

                    patientList.Add(patient.PatientId, patient);
                }
            }
            return patientList;
        }

        /// <summary>
        /// Lists active patient-product links for any of the given product ids as one formatted
        /// line per distinct hospital number, status, trust and contract, ordered by contract name.
        /// Product ids are bound as numbered parameters instead of being concatenated into the SQL
        /// text.
        /// </summary>
        public static List<string> PatientSearchForProductDeletion(List<string> productIds)
        {
            var QueryString =
                "Select distinct Patient.PatientHospitalNumber, PatientSubmissionStatusDescription, TrustName, ContractName" +
                " from PatientProduct " +
                " inner join Patient on Patient.PatientId = PatientProduct.PatientId " +
                 " inner join PatientSubmissionStatus on Patient.PatientSubmissionStatusId = PatientSubmissionStatus.PatientSubmissionStatusId" +
                  " inner join Trust on Patient.TrustId = trust.TrustId" +
                  " inner join [Contract] on [Contract].ContractId = Trust.ContractId ";

            // A null list is treated as empty, which means no parameters are bound and the IN list
            // has no entries.
            var productIdList = productIds ?? new List<string>();
            // One placeholder per id is derived from its index: for ids P1, P7, P9 this yields
            // @ProductId0, @ProductId1, @ProductId2, and the clause below becomes ProductId in
            // (@ProductId0, @ProductId1, @ProductId2).
            var parameterNames = productIdList.Select((id, index) => "@ProductId" + index).ToList();

            // Only rows where both the link and the patient are not flagged as deleted are kept,
            // and DISTINCT compares the stored hospital number values before any decryption
            // happens here.
            QueryString = QueryString +
                          " WHERE PatientProduct.ProductId in (" +
                          string.Join(", ", parameterNames) +
                          ") and PatientProduct.IsDeleted = 0 and Patient.IsDeleted = 0 order by Contractname";


            var patientListOnProductSearch = new List<string>();

            Database database = DatabaseFactory.CreateDatabase();

            var command = database.GetSqlStringCommand(QueryString);
            // Each value is bound under the name built from the same index, so parameterNames and
            // productIdList must keep the same length and order.
            for (int i = 0; i < productIdList.Count; i++)
            {
                database.AddInParameter(command, parameterNames[i], DbType.String, productIdList[i]);
            }

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }

            using (IDataReader dr = database.ExecuteReader(command))
            {
                while (dr.Read())
                {
                   // The four columns are joined with " : " and only the hospital number is
                   // decrypted, so each row gives "<hospital number> : <status description> :
                   // <trust name> : <contract name>".
                   patientListOnProductSearch.Add(DecryptPatientData((dr)["PatientHospitalNumber"].ToString()) + " : " +  (dr)["PatientSubmissionStatusDescription"].ToString() + " : " + (dr)["TrustName"].ToString() + " : " + (dr)["ContractName"].ToString());
                }
            }

            return patientListOnProductSearch;
        }

        public static List<string> GetPatientAcknowledgeMessages(string sPatientId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            var SQL_STRING = "PatientMessageBoardGet";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            if (!string.IsNullOrEmpty(sPatientId))
                database.AddInParameter(command, "@PatientId", DbType.String, sPatientId);
            List<string> list = new List<string>();

            using (IDataReader dr = database.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    list.Add((dr)["messageboardid"].ToString());
                }
            }

                return list;

               
        }

        /// <summary>
        /// Returns the MessageBoardContents of every row flagged as ticker and not deleted, most
        /// recently modified first. The query takes no input, so plain SQL text with no parameters
        /// is used.
        /// </summary>
        public static List<string> TickerMessages()
        {
            var QueryString = " SELECT MessageBoardContents FROM [MessageBoard] where isTicker = 1 and isdeleted = 0" +
                  " order by datemodified desc ";

            var tickerList = new List<string>();

            Database database = DatabaseFactory.CreateDatabase();

            var command = database.GetSqlStringCommand(QueryString);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }

            using (IDataReader dr = database.ExecuteReader(command))
            {
                while (dr.Read())
                {
                    tickerList.Add((dr)["MessageBoardContents"].ToString());
                }
            }

            return tickerList;
            
        }

      
        /// <summary>
        /// Deletes the PatientProduct rows for the given products, limited to links and patients
        /// not flagged as deleted, using the same numbered-parameter scheme as
        /// PatientSearchForProductDeletion. Success is returned whenever ExecuteReader does not
        /// throw; the affected row count is not read, so a call matching no rows also reports
        /// Success.
        /// </summary>
        public static ResponseCode PatientProductDeletion(List<string> productIds)
        {
            var sqlString = "DELETE  PatientProduct from PatientProduct PP "
                + "inner join Patient P on PP.PatientId = P.PatientId ";

            // Null becomes an empty list, and placeholder names come from each id's index, so two
            // ids give @ProductId0 and @ProductId1.
            var productIdList = productIds ?? new List<string>();
            var parameterNames = productIdList.Select((id, index) => "@ProductId" + index).ToList();

            sqlString = sqlString + " WHERE PP.ProductId in (" +
                          string.Join(", ", parameterNames) + ") and PP.IsDeleted = 0 and P.IsDeleted = 0 ";

            var database = DatabaseFactory.CreateDatabase();

            var command = database.GetSqlStringCommand(sqlString);
            for (int i = 0; i < productIdList.Count; i++)
            {
                database.AddInParameter(command, parameterNames[i], DbType.String, productIdList[i]);
            }

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }

            // The DELETE runs when the command is executed here; Read only advances any result,
            // and the reader is disposed as the return leaves the using block.
            using (IDataReader dr = database.ExecuteReader(command))
            {
                dr.Read();
                return ResponseCode.Success;
            }
        }

        public static ResponseCode PatientSave(Patient patient, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientSave";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }

            // When PatientId is empty the parameter is omitted, and the object only gains an id
            // from the procedure's result row after a successful save.
            if (!string.IsNullOrEmpty(patient.PatientId))
                database.AddInParameter(command, "@PatientId", DbType.String, patient.PatientId);

            database.AddInParameter(command, "@PatientTypeId", DbType.String, patient.PatientTypeId);
            // Contact details, names, address lines and the hospital number go through
            // EncryptPatientData before binding, while ids, flags and dates are bound as they are.
            database.AddInParameter(command, "@CarerName", DbType.String, EncryptPatientData(patient.CarerName));
            database.AddInParameter(command, "@CarerTelephoneNumber", DbType.String,
                EncryptPatientData(patient.CarerTelephoneNumber));
            if (!string.IsNullOrEmpty(patient.CarerTypeId))
                database.AddInParameter(command, "@CarerTypeId", DbType.String, patient.CarerTypeId);
            database.AddInParameter(command, "@Comments", DbType.String, patient.Comments);
            database.AddInParameter(command, "@ConsentObtainedId", DbType.String, patient.ConsentObtainedId);
            database.AddInParameter(command, "@PatientConsentNotObtainedReason", DbType.String,
                patient.PatientConsentNotObtainedReason);
            database.AddInParameter(command, "@DateOfBirth", DbType.DateTime, patient.DateOfBirth);
            database.AddInParameter(command, "@EmailAddress", DbType.String, EncryptPatientData(patient.EmailAddress));
            database.AddInParameter(command, "@FirstName", DbType.String, EncryptPatientData(patient.FirstName));
            database.AddInParameter(command, "@Gender", DbType.String, patient.Gender);
            database.AddInParameter(command, "@AdultPaediatric", DbType.String, patient.AdultPaediatric);
            if (!string.IsNullOrEmpty(patient.GPContactId))
                database.AddInParameter(command, "@GPContactId", DbType.String, patient.GPContactId);
            if (!string.IsNullOrEmpty(patient.GPId))
                database.AddInParameter(command, "@GPId", DbType.String, patient.GPId);
            database.AddInParameter(command, "@TrustId", DbType.String, patient.TrustId);
            database.AddInParameter(command, "@HcpId", DbType.String, patient.HcpId);
            database.AddInParameter(command, "@LastName", DbType.String, EncryptPatientData(patient.LastName));
            database.AddInParameter(command, "@ContactNumber", DbType.String,
                EncryptPatientData(patient.ContactNumber));
            database.AddInParameter(command, "@MobileNumber", DbType.String, EncryptPatientData(patient.MobileNumber));
            // ToUpper runs before encryption, so the hospital number is always stored upper-cased,
            // and the property must not be null or a NullReferenceException is thrown before
            // anything executes.
            database.AddInParameter(command, "@PatientHospitalNumber", DbType.String,
                EncryptPatientData(patient.PatientHospitalNumber.ToUpper()));
            database.AddInParameter(command, "@AddressLine1", DbType.String, EncryptPatientData(patient.AddressLine1));
            database.AddInParameter(command, "@AddressLine2", DbType.String, EncryptPatientData(patient.AddressLine2));
            database.AddInParameter(command, "@AddressLine3", DbType.String, EncryptPatientData(patient.AddressLine3));
            // The postcode is upper-cased before encryption in the same way and must not be null
            // either.
            database.AddInParameter(command, "@AddressPostcode", DbType.String,
                EncryptPatientData(patient.AddressPostcode.ToUpper()));
            database.AddInParameter(command, "@AddressTown", DbType.String,
                EncryptPatientData(patient.AddressTown));
            database.AddInParameter(command, "@AddressCountryId", DbType.String, patient.AddressCountryId);
            database.AddInParameter(command, "@PatientStatusId", DbType.String, patient.PatientStatusId);
            database.AddInParameter(command, "@IsContactableByEmail", DbType.Boolean,
                patient.IsContactableByEmail);
            database.AddInParameter(command, "@IsContactableBySms", DbType.Boolean,
                patient.IsContactableBySms);
            database.AddInParameter(command, "@IsConsentObtained", DbType.Boolean, patient.IsConsentObtained);
            database.AddInParameter(command, "@IsNewNhsNumberSupported", DbType.Boolean,
                patient.IsNewNhsNumberSupported);
            database.AddInParameter(command, "@PatientSubmissionStatusId", DbType.String,
                patient.PatientSubmissionStatusId);
       
            database.AddInParameter(command, "@SalutationId", DbType.String, patient.SalutationId);
            database.AddInParameter(command, "@ContactMethodId", DbType.String, patient.ContactMethodId);
            database.AddInParameter(command, "@FeedingMethod", DbType.String, patient.FeedingMethod);
            // The property is WelcomePackPreferenceId but the parameter is @WelcomePackPreference,
            // and it is the parameter name that has to match the procedure's declaration.
            if (!string.IsNullOrEmpty(patient.WelcomePackPreferenceId))
                database.AddInParameter(command, "@WelcomePackPreference", DbType.String,
                    patient.WelcomePackPreferenceId);
            if (!string.IsNullOrEmpty(patient.PrefferedLanguageId))
                database.AddInParameter(command, "@PrefferedLanguageId", DbType.String,
                    patient.PrefferedLanguageId);


            #region Discharge

            ////AddInParameter for Discharge screen

            if (!string.IsNullOrEmpty(patient.DischargeReceivingHcpId))
                database.AddInParameter(command, "@DischargeReceivingHcpId", DbType.String,
                    patient.DischargeReceivingHcpId);

            if (!string.IsNullOrEmpty(patient.DischargeReferringHospitalId))
                database.AddInParameter(command, "@DischargeReferringHospitalId", DbType.String,
                    patient.DischargeReferringHospitalId);


            if (!string.IsNullOrEmpty(patient.DischargeReceivingTrustId))
                database.AddInParameter(command, "@DischargeReceivingTrustId", DbType.String,
                    patient.DischargeReceivingTrustId);


            if (!string.IsNullOrEmpty(patient.DischargeReferringHcpId))
                database.AddInParameter(command, "@DischargeReferringHcpId", DbType.String,
                    patient.DischargeReferringHcpId);


            if (!string.IsNullOrEmpty(patient.DischargeReferringTrustId))
                database.AddInParameter(command, "@DischargeReferringTrustId", DbType.String,
                    patient.DischargeReferringTrustId);


            if (!string.IsNullOrEmpty(patient.DischargeANAId))
                database.AddInParameter(command, "@DischargeANAId", DbType.String,
                    patient.DischargeANAId);


            if (!string.IsNullOrEmpty(patient.DischargeAncillarySoldToId))
                database.AddInParameter(command, "@DischargeAncillarySoldToId", DbType.String,
                    patient.DischargeAncillarySoldToId);


            if (!string.IsNullOrEmpty(patient.DischargeAncillaryInvoiceNumber))
                database.AddInParameter(command, "@DischargeAncillaryInvoiceNumber", DbType.String,
                    patient.DischargeAncillaryInvoiceNumber);



            // Day counts are bound whenever they have a value, including 0; only null leaves the
            // parameter off.
            if (patient.DischargeDaysFeedTTO.HasValue)
                database.AddInParameter(command, "@DischargeDaysFeedTTO", DbType.Int32,
                    patient.DischargeDaysFeedTTO);


            if (patient.DischargeDaysPlasticTTO.HasValue)
                database.AddInParameter(command, "@DischargeDaysPlasticTTO", DbType.Int32,
                    patient.DischargeDaysPlasticTTO);

            if (!string.IsNullOrEmpty(patient.DischargeDeliveryOptionId))
                database.AddInParameter(command, "@DischargeDeliveryOptionId", DbType.String,
                    patient.DischargeDeliveryOptionId);


            if (!string.IsNullOrEmpty(patient.DischargeDispensingOptionId))
                database.AddInParameter(command, "@DischargeDispensingOptionId", DbType.String,
                    patient.DischargeDispensingOptionId);

            if (!string.IsNullOrEmpty(patient.DischargeFeedSoldToId))
                database.AddInParameter(command, "@DischargeFeedSoldToId", DbType.String,
                    patient.DischargeFeedSoldToId);


            if (!string.IsNullOrEmpty(patient.DischargeFeedInvoiceNumber))
                database.AddInParameter(command, "@DischargeFeedInvoiceNumber", DbType.String,
                    patient.DischargeFeedInvoiceNumber);

            // Nullable flags follow the same rule, so false is sent while null is omitted.
            if (patient.DischargeIsBudgetHolderAgreedToPay.HasValue)
                database.AddInParameter(command, "@DischargeIsBudgetHolderAgreedToPay", DbType.Boolean,
                    patient.DischargeIsBudgetHolderAgreedToPay);


            if (patient.DischargeIsRequestedPrescriptionFromGP.HasValue)
                database.AddInParameter(command, "@DischargeIsRequestedPrescriptionFromGP", DbType.Boolean,
                    patient.DischargeIsRequestedPrescriptionFromGP);


            if (!string.IsNullOrEmpty(patient.DischargePlasticsSoldToId))
                database.AddInParameter(command, "@DischargePlasticsSoldToId", DbType.String,
                    patient.DischargePlasticsSoldToId);

            if (!string.IsNullOrEmpty(patient.DischargePlasticsInvoiceNumber))
                database.AddInParameter(command, "@DischargePlasticsInvoiceNumber", DbType.String,
                    patient.DischargePlasticsInvoiceNumber);

            if (patient.DischargeRegistrationDate.HasValue)
                database.AddInParameter(command, "@DischargeRegistrationDate", DbType.DateTime,
                    patient.DischargeRegistrationDate);


            // Delivery instructions, non-inventory products and the VAT flag are always bound
            // whatever their value, unlike the optional discharge ids above.
            database.AddInParameter(command, "@DischargeDeliveryInstructions", DbType.String,
                patient.DischargeDeliveryInstructions);


            database.AddInParameter(command, "@DischargeNonInventoryProducts", DbType.String,
                patient.DischargeNonInventoryProducts);


            database.AddInParameter(command, "@DischargeIsVatExemption", DbType.Boolean,
                patient.DischargeIsVatExemption);
            //end Discharge
            database.AddInParameter(command, "@UserId", DbType.String, userId);

            #endregion

            //H2H
            database.AddInParameter(command, "@IsH2HPatient", DbType.String, patient.IsH2HPatient);
            // Both H2H values are bound with DbType.String.
            database.AddInParameter(command, "@H2HPatientType", DbType.String, patient.H2HPatientType);

            //Tube Type Change Indicator
            database.AddInParameter(command, "@IsTubeTypeChanges", DbType.Byte, patient.IsTubeTypeChanges);


            #region Clinical
            //Clinical
            if (!string.IsNullOrEmpty(patient.ReferringHealthBoardId))
                database.AddInParameter(command, "@ReferringHealthBoardId", DbType.String, patient.ReferringHealthBoardId);

            // Each clinical lookup id is sent only when non-empty, so the procedure may receive
            // any subset of them.
            if (!string.IsNullOrEmpty(patient.ClinicalTeamId))
                database.AddInParameter(command, "@ClinicalTeamId", DbType.String, patient.ClinicalTeamId);

            if (!string.IsNullOrEmpty(patient.TubeTypeId))
                database.AddInParameter(command, "@TubeTypeId", DbType.String, patient.TubeTypeId);

            if (!string.IsNullOrEmpty(patient.FeedAdministrationId))
                database.AddInParameter(command, "@FeedAdministrationId", DbType.String, patient.FeedAdministrationId);

            if (!string.IsNullOrEmpty(patient.ReasonForStoppingId))
                database.AddInParameter(command, "@ReasonForStoppingId", DbType.String, patient.ReasonForStoppingId);

            if (!string.IsNullOrEmpty(patient.DiagnosisCategoryId))
                database.AddInParameter(command, "@DiagnosisCategoryId", DbType.String, patient.DiagnosisCategoryId);

            if (!string.IsNullOrEmpty(patient.PatientAreaId))
                database.AddInParameter(command, "@PatientAreaId", DbType.String, patient.PatientAreaId);

            //HEF Start Stop
            database.AddInParameter(command, "@HEFStartDate", DbType.DateTime, patient.HEFStartDate);
            // The HEF start and stop dates are always bound, whether or not they hold a value.
            database.AddInParameter(command, "@HEFStopDate", DbType.DateTime, patient.HEFStopDate);

            //ACBS
            if (!string.IsNullOrEmpty(patient.ACBSIndicatorId))
                database.AddInParameter(command, "@ACBSIndicatorId", DbType.String, patient.ACBSIndicatorId);
            // This value is compared with null rather than checked for emptiness, so an empty
            // value is still bound, as a string.
            if (patient.IsMeetPrescriberGuideline != null)
                database.AddInParameter(command, "@IsMeetPrescriberGuideline", DbType.String, patient.IsMeetPrescriberGuideline);
            // The parameter is @ReasonNotMeetGuideline while the property is
            // ReasonNotMeetingGuidline, and only the parameter name is matched by the procedure.
            if (!string.IsNullOrEmpty(patient.ReasonNotMeetingGuidline))
                database.AddInParameter(command, "@ReasonNotMeetGuideline", DbType.String, patient.ReasonNotMeetingGuidline);

            #endregion

            //Profiling
            database.AddInParameter(command, "@IsSnapShot", DbType.String, patient.IsSnapShot);
            //Case Profiling
            if (!string.IsNullOrEmpty(patient.CPPharmacyId))
                database.AddInParameter(command, "@CPPharmacyId", DbType.String, patient.CPPharmacyId);

            if (!string.IsNullOrEmpty(patient.CPWeightUnit))
                database.AddInParameter(command, "@CPWeightUnit", DbType.String, patient.CPWeightUnit);

            // Weight is carried as separate kilogram, pound and ounce strings alongside
            // CPWeightUnit, each sent only when non-empty.
            if (!string.IsNullOrEmpty(patient.CPWeightKg))
                database.AddInParameter(command, "@CPWeightKg", DbType.String, patient.CPWeightKg);

            if (!string.IsNullOrEmpty(patient.CPWeightPound))
                database.AddInParameter(command, "@CPWeightPound", DbType.String, patient.CPWeightPound);

            if (!string.IsNullOrEmpty(patient.CPWeightOunce))
                database.AddInParameter(command, "@CPWeightOunce", DbType.String, patient.CPWeightOunce);

            database.AddInParameter(command, "@CPContactDate", DbType.DateTime, patient.CPContactDate);

            if (!string.IsNullOrEmpty(patient.CPHeight))
                database.AddInParameter(command, "@CPHeight", DbType.String, patient.CPHeight);

            if (!string.IsNullOrEmpty(patient.CPBMI))
                database.AddInParameter(command, "@CPBMI", DbType.String, patient.CPBMI);

            if (!string.IsNullOrEmpty(patient.CPHealthCareSupportWorker))
                database.AddInParameter(command, "@CPHealthCareSupportWorker", DbType.String, patient.CPHealthCareSupportWorker);

            if (!string.IsNullOrEmpty(patient.CPTherapist))
                database.AddInParameter(command, "@CPTherapist", DbType.String, patient.CPTherapist);

            if (!string.IsNullOrEmpty(patient.CPOutcomeStatusId))
                database.AddInParameter(command, "@CPOutcomeStatusId", DbType.String, patient.CPOutcomeStatusId);

            // The case profiling start and end dates, like CPContactDate, are always bound.
            database.AddInParameter(command, "@CPStartDate", DbType.DateTime, patient.CPStartDate);

            database.AddInParameter(command, "@CPEndDate", DbType.DateTime, patient.CPEndDate);

            if (!string.IsNullOrEmpty(patient.CPLocationSeenId))
                database.AddInParameter(command, "@CPLocationSeenId", DbType.String, patient.CPLocationSeenId);

            // The procedure reports its outcome in its first row: a ResponseCode column holding a
            // ResponseCode name or number, plus PatientId on success.
            using (IDataReader dr = database.ExecuteReader(command))
            {
                if (dr.Read())
                {

                    // Enum.Parse is case-sensitive and throws ArgumentException if the text is
                    // neither a ResponseCode member name nor a number.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), (dr)["ResponseCode"].ToString()) ==
                        ResponseCode.Success)
                    {
                        // Only on Success is the returned PatientId written into the caller's
                        // object; any other code leaves patient.PatientId as it was.
                        patient.PatientId = (dr)["PatientId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Any code other than Success is parsed again and returned as is, so a
                        // caller receives the procedure's own code without the patient being
                        // changed.
                        return
                            (ResponseCode)
                                Enum.Parse(typeof(ResponseCode), (dr)["ResponseCode"].ToString());
                    }
                }

                // A result with no rows at all yields ResponseCode.Nothing, which lets callers
                // tell it apart from any code the procedure reports.
                return ResponseCode.Nothing;
            }
        }
       

        /// <summary>
        /// Runs PatientMarkAsMigrated with the patient id and loggedUserId, both bound without any
        /// emptiness check. Nothing is returned, so failures surface only as exceptions from
        /// ExecuteNonQuery.
        /// </summary>
        public static void PatientMarkAsMigrated(string patientId,string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientMarkAsMigrated";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            database.AddInParameter(command, "@PatientId", DbType.String, patientId);
            database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
             database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Runs PatientReassignHcp with the patient id, the HCP id and the acting user, all bound
        /// without any emptiness check. The row count from ExecuteNonQuery is discarded.
        /// </summary>
        public static void PatientReassignHcp(string patientId, string hcpId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientReassignHcp";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            database.AddInParameter(command, "@PatientId", DbType.String, patientId);
            database.AddInParameter(command, "@hcpId", DbType.String, hcpId);
            database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
            database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// Runs PatientReInstate only when both patientId and userId are non-empty; otherwise it
        /// returns without executing anything and the caller gets no sign that nothing ran.
        /// </summary>
        public static void PatientReinstate(string patientId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientReInstate";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }           
            // Because the check sits after the command is built but before execution, a skipped
            // call never reaches the database.
            if (!string.IsNullOrEmpty(patientId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(command, "@PatientId", DbType.String, patientId);
                database.AddInParameter(command, "@UserId", DbType.String, userId);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Runs PatientHcpDelete with the same guard as PatientReinstate: both ids must be
        /// non-empty or the method returns silently.
        /// </summary>
        public static void PatientHcpDelete(string patientId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientHcpDelete";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            if (!string.IsNullOrEmpty(patientId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(command, "@PatientId", DbType.String, patientId);
                database.AddInParameter(command, "@UserId", DbType.String, userId);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Runs PatientDelete under the same guard, so an empty patientId or userId makes the call
        /// a silent no-op rather than an error.
        /// </summary>
        public static void PatientDelete(string patientId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string SQL_STRING = "PatientDelete";
            var command = database.GetStoredProcCommand(SQL_STRING);

            int iTimeout = UtilityHelper.SetCommandTimeout;
            if (iTimeout != 0)
            {
                command.CommandTimeout = iTimeout;
            }
            if (!string.IsNullOrEmpty(patientId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(command, "@PatientId", DbType.String, patientId);
                database.AddInParameter(command, "@UserId", DbType.String, userId);
                database.ExecuteNonQuery(command);
            }
        }

    }
}

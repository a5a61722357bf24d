/*
 * Reads and writes patient transfer and patient share records through named stored procedures,
 * using the default Enterprise Library database. Every static method builds its own Database and
 * stored-procedure command. It applies UtilityHelper.SetCommandTimeout when that value is
 * non-zero, adds parameters, and then either executes the command for its side effect or maps
 * reader rows into entities. Encrypted columns pass through DecryptPatientData or DecryptUserData,
 * while ids, trust names, dates and status text are copied as plain strings. The methods share no
 * state. Within each method, the timeout and the parameters must be set before the command is
 * executed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// 847_patient_Transfer
        /// </summary>
        public static PatientTransfer PatientTransferGetById(string PatientTransferId)
        {
            // Loads a single transfer record by id and returns it as a PatientTransfer, decrypting
            // the personal columns on the way.
            Database vDatabase;
            DbCommand vDbCommand;

            // CreateDatabase with no name resolves the default database from configuration, so
            // every call opens against the same configured connection.
            vDatabase = DatabaseFactory.CreateDatabase();
            vDbCommand = vDatabase.GetStoredProcCommand("PatientTransferGetById");
            int commandTimeOut = 0;

            // A configured value of 0 leaves the command's provider default timeout untouched,
            // because the assignment below is skipped.
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                vDbCommand.CommandTimeout = commandTimeOut;
            }
            // A null or empty id is not sent as a null value; the parameter is left off the
            // command entirely.
            if (!string.IsNullOrEmpty(PatientTransferId))
            {
                vDatabase.AddInParameter(vDbCommand, "@PatientTransferId", DbType.String, PatientTransferId);
            }

            // The object is created before reading, so a lookup that matches no row returns an
            // unfilled PatientTransfer rather than null.
            PatientTransfer returnPatientData = new PatientTransfer();
            using (IDataReader vIDataReader = vDatabase.ExecuteReader(vDbCommand))
            {
                // Only the first row is mapped. Any further rows returned by the procedure are
                // ignored.
                if (vIDataReader.Read())
                {
                    returnPatientData.PatientTransferId = vIDataReader["PatientTransferId"].ToString();
                    // The PatientHospitalNumber column fills NHSCHINumber. Patient columns are
                    // decrypted with DecryptPatientData, while the referring and receiving HCP
                    // columns below use DecryptUserData.
                    returnPatientData.NHSCHINumber = DecryptPatientData(vIDataReader["PatientHospitalNumber"].ToString());
                    returnPatientData.FirstName = DecryptPatientData(vIDataReader["FirstName"].ToString());
                    returnPatientData.LastName = DecryptPatientData(vIDataReader["LastName"].ToString());
                    // This is a direct unboxing cast, so a NULL DateOfBirth makes it throw
                    // InvalidCastException instead of yielding a default date.
                    returnPatientData.DateOfBirth = (DateTime)vIDataReader["DateOfBirth"];
                    returnPatientData.Gender = vIDataReader["Gender"].ToString();
                    // The discharge referring trust maps to the Referring fields, and the
                    // discharge receiving trust and HCP map to the Managing fields.
                    returnPatientData.ReferringTrustName = vIDataReader["DischargeReferringTrust"].ToString();
                    returnPatientData.ReferringHCPFirstName = DecryptUserData(vIDataReader["ReferringHCPFirstName"].ToString());
                    returnPatientData.ReferringHCPLastName = DecryptUserData(vIDataReader["ReferringHCPLastName"].ToString());
                    returnPatientData.ManagingTrustName = vIDataReader["DischargeReceivingTrust"].ToString();
                    returnPatientData.ManagingHCPFirstName = DecryptUserData(vIDataReader["ReceivingHCPFirstName"].ToString());
                    returnPatientData.ManagingHCPLastName = DecryptUserData(vIDataReader["ReceivingHCPLastName"].ToString());
                    returnPatientData.EmailAddress = DecryptPatientData(vIDataReader["EmailAddress"].ToString());
                    // TransferDate is stored as text through ToString, so its format follows the
                    // current culture. A NULL value becomes an empty string, because
                    // DBNull.ToString returns "".
                    returnPatientData.DateOfTransfer = vIDataReader["TransferDate"].ToString();
                    returnPatientData.ContactNumber = DecryptPatientData(vIDataReader["ContactNumber"].ToString());
                    returnPatientData.ManagingHCPTelephone = DecryptUserData(vIDataReader["ReceivingHCPTelephone"].ToString());
                    returnPatientData.ManagingHCPEmailAddress = DecryptUserData(vIDataReader["ReceivingHCPEmail"].ToString());
                }
            }
            return returnPatientData;
        }   

        /// <summary>
        /// 847_patient_Transfer_111
        /// </summary>
        public static ResponseCode PatientTransferDetail(string patientId, string userId)
        {
            // Reports whether the procedure returns any row for this patient and HCP pair. Both
            // parameters are always added, with no emptiness check.
            Database database = DatabaseFactory.CreateDatabase();
            string spName = "PatientTransferDetail";
            DbCommand dbCommand = database.GetStoredProcCommand(spName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            database.AddInParameter(dbCommand, "@HCPId", DbType.String, userId);
            using (var reader = database.ExecuteReader(dbCommand))
            {
                // Only the presence of a first row matters; none of its columns are read.
                if (reader.Read())
                {
                    // Any returned row maps to Warning, and an empty result maps to Success.
                    return ResponseCode.Warning;
                }
                else
                {
                    return ResponseCode.Success;
                }
            }
        }  

        /// <summary>
        /// 847_patient_Transfer_save
        /// </summary>
        public static void PatientTransferSave(Patient patient, string userId)
        {

            // Saves a transfer for the given patient and returns nothing. The userId argument is
            // not passed to the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            string spName = "PatientTransferSave";

            DbCommand dbCommand = database.GetStoredProcCommand(spName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Accessing patient.PatientId throws NullReferenceException when patient is null. Each
            // id below is sent only when it is non-empty.
            if (!string.IsNullOrEmpty(patient.PatientId))
            {
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patient.PatientId);
            }

            // The DischargeReferring ids go to the @Referring parameters and the
            // DischargeReceiving ids go to @Managing. This mirrors how PatientTransferGetById maps
            // the columns back.
            if (!string.IsNullOrEmpty(patient.DischargeReferringTrustId))
            {
                database.AddInParameter(dbCommand, "@ReferringTrustId", DbType.String, patient.DischargeReferringTrustId);
            }
            if (!string.IsNullOrEmpty(patient.DischargeReferringHcpId))
            {
                database.AddInParameter(dbCommand, "@ReferringHCPId", DbType.String, patient.DischargeReferringHcpId);
            }

            if (!string.IsNullOrEmpty(patient.DischargeReceivingTrustId))
            {
                database.AddInParameter(dbCommand, "@ManagingTrustId", DbType.String, patient.DischargeReceivingTrustId);
            }
            if (!string.IsNullOrEmpty(patient.DischargeReceivingHcpId))
            {
                database.AddInParameter(dbCommand, "@ManagingHCPId", DbType.String, patient.DischargeReceivingHcpId);
            }
            // IsActive is always sent, even when all the optional ids were left off.
            database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, patient.IsActive);

            // The affected-row count that ExecuteNonQuery returns is discarded, so a save that
            // changes nothing is not reported to the caller.
            database.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// 847_patient_Transfer_Search
        /// </summary>
        public static List<PatientTransfer> PatientTransferredPatientSearch(int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd, int? topRecords)
        {
            // Lists transferred patients. Each nullable argument is added only when it has a
            // value. For example, (-30, null, 100) sends @dateAuditFromDaysAdd = -30 and
            // @topRecords = 100 and leaves out @dateAuditToDaysAdd.
            Database vDatabase;
            DbCommand vDbCommand;

            vDatabase = DatabaseFactory.CreateDatabase();
            vDbCommand = vDatabase.GetStoredProcCommand("PatientTransferredPatientSearch");
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                vDbCommand.CommandTimeout = commandTimeOut;
            }
            if (dateAuditFromDaysAdd.HasValue)
            {
                vDatabase.AddInParameter(vDbCommand, "@dateAuditFromDaysAdd", DbType.Int32, dateAuditFromDaysAdd);
            }
            if (dateAuditToDaysAdd.HasValue)
            {
                vDatabase.AddInParameter(vDbCommand, "@dateAuditToDaysAdd", DbType.Int32, dateAuditToDaysAdd);
            }
            if (topRecords.HasValue)
            {
                vDatabase.AddInParameter(vDbCommand, "@topRecords", DbType.Int32, topRecords);
            }

            // An empty list, not null, comes back when no rows match.
            List<PatientTransfer> patientTransferredDataList = new List<PatientTransfer>();
            using (var reader = vDatabase.ExecuteReader(vDbCommand))
            {
                while (reader.Read())
                {
                    PatientTransfer ptd = new PatientTransfer();
                    ptd.PatientTransferId = reader["PatientTransferId"].ToString();
                    // The column mapping matches PatientTransferGetById for the shared fields.
                    // Each row produces a new PatientTransfer, so no entity is reused across rows.
                    ptd.NHSCHINumber = DecryptPatientData(reader["PatientHospitalNumber"].ToString());
                    ptd.FirstName = DecryptPatientData(reader["FirstName"].ToString());
                    ptd.LastName = DecryptPatientData(reader["LastName"].ToString());
                    ptd.DateOfBirth = (DateTime)reader["DateOfBirth"];
                    ptd.Gender = reader["Gender"].ToString();
                    ptd.ReferringTrustName = reader["DischargeReferringTrust"].ToString();
                    ptd.ReferringHCPFirstName = DecryptUserData(reader["ReferringHCPFirstName"].ToString());
                    ptd.ReferringHCPLastName = DecryptUserData(reader["ReferringHCPLastName"].ToString());
                    ptd.ManagingTrustName = reader["DischargeReceivingTrust"].ToString();
                    ptd.ManagingHCPFirstName = DecryptUserData(reader["ReceivingHCPFirstName"].ToString());
                    ptd.ManagingHCPLastName = DecryptUserData(reader["ReceivingHCPLastName"].ToString());
                    ptd.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                    ptd.DateOfTransfer = reader["TransferDate"].ToString();
                    // ContactNumber is filled from the TelephoneNumber column in this query, not
                    // from a ContactNumber column.
                    ptd.ContactNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                    ptd.PatientSubmissionStatusDescription = reader["PatientSubmissionStatusDescription"].ToString();
                    // The IsActive column fills IsTransferCycleCompleted through a direct bool
                    // cast, so a NULL value throws InvalidCastException.
                    ptd.IsTransferCycleCompleted = (bool)reader["IsActive"];
                    patientTransferredDataList.Add(ptd);
                }
            }
            return patientTransferredDataList;
        } 

        /// <summary>
        /// 847_patient_Share
        /// </summary>
        public static void PatientShareDetail(PatientShare patientShare)
        {

            // Inserts a share record through the PatientShareSave procedure. All five values are
            // sent unconditionally, with no emptiness checks.
            Database database = DatabaseFactory.CreateDatabase();
            string spName = "PatientShareSave";
            DbCommand dbCommand = database.GetStoredProcCommand(spName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(dbCommand, "@PatientID", DbType.String, patientShare.PatientId);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, patientShare.LoggedUserId);
            database.AddInParameter(dbCommand, "@HCPId", DbType.String, patientShare.HcpId);
            database.AddInParameter(dbCommand, "@TrustId", DbType.String, patientShare.TrustId);
            // The TrustAccess property is what is passed as @TrustAccessTypeId, and it is sent as
            // a string.
            database.AddInParameter(dbCommand, "@TrustAccessTypeId", DbType.String, patientShare.TrustAccess);
            database.ExecuteNonQuery(dbCommand);
        }  

        /// <summary>
        /// 847_patient_Share_update
        /// </summary>
        public static void PatientShareDetailUpdate(PatientShare patientShare)
        {
            // Updates an existing share. Only the share id, patient id and logged-in user are
            // sent; the other PatientShare fields are not used.
            Database database = DatabaseFactory.CreateDatabase();
            string spName = "PatientShareUpdate";
            DbCommand dbCommand = database.GetStoredProcCommand(spName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(dbCommand, "@PatientShareId", DbType.String, patientShare.PatientShareId);
            database.AddInParameter(dbCommand, "@PatientID", DbType.String, patientShare.PatientId);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, patientShare.LoggedUserId);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 847_patient_Share_Search
        /// </summary>
        public static Dictionary<string, PatientShare> PatientShareViewtData(PatientShare PatientId)
        {
            // Results are keyed by PatientShareId. The argument is a PatientShare object, and only
            // its PatientId property is read.
            Dictionary<string, PatientShare> dictPatientShare = new Dictionary<string, PatientShare>();
            Database vDatabase;
            DbCommand vDbCommand;

            vDatabase = DatabaseFactory.CreateDatabase();
            vDbCommand = vDatabase.GetStoredProcCommand("PatientShareGet");
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                vDbCommand.CommandTimeout = commandTimeOut;
            }
            
            // When the PatientId property is empty, @patientid is left off the command.
            if (!string.IsNullOrEmpty(PatientId.PatientId))
            {
                vDatabase.AddInParameter(vDbCommand, "@patientid", DbType.String, PatientId.PatientId);
            }
            
            using (IDataReader vIDataReader = vDatabase.ExecuteReader(vDbCommand))
            {
                while (vIDataReader.Read())
                {
                    PatientShare patientShare = new PatientShare();
                    patientShare.PatientShareId = vIDataReader["PatientShareId"].ToString();
                    patientShare.HcpId = vIDataReader["HCPId"].ToString();
                    // HCP name, email and phone columns are decrypted with DecryptUserData, while
                    // the address columns below use DecryptPatientData.
                    patientShare.FirstName = DecryptUserData(vIDataReader["HCPFirstName"].ToString());
                    patientShare.LastName = DecryptUserData(vIDataReader["HCPLastName"].ToString());
                    patientShare.EmailAddress = DecryptUserData(vIDataReader["EmailAddress"].ToString());
                    patientShare.TrustId = vIDataReader["TrustId"].ToString();//HcpTrustId
                    patientShare.CoreTrustName = vIDataReader["CoreTrustName"].ToString();//HcpTrustName
                    // The TrustAccessTypeId column fills AccessLevel, not the TrustAccess property
                    // that PatientShareDetail sends.
                    patientShare.AccessLevel = vIDataReader["TrustAccessTypeId"].ToString();
                    patientShare.AddressLine1 = DecryptPatientData(vIDataReader["AddressLine1"].ToString());
                    patientShare.AddressLine2 = DecryptPatientData(vIDataReader["AddressLine2"].ToString());
                    patientShare.AddressLine3 = DecryptPatientData(vIDataReader["AddressLine3"].ToString());
                    patientShare.AddressTown = DecryptPatientData(vIDataReader["AddressTown"].ToString());
                    patientShare.AddressPostCode = DecryptPatientData(vIDataReader["AddressPostCode"].ToString());
                    patientShare.CreatedBy = vIDataReader["CreatedBy"].ToString();
                    patientShare.ShareStartDate = vIDataReader["ShareStartDate"].ToString();
                    patientShare.ShareEndDate = vIDataReader["ShareEndDate"].ToString();
                    patientShare.TrustAccessTypeShortcode = vIDataReader["TrustAccessTypeShortCode"].ToString();
                    // TelephoneNumber, MobileNumber and TrustAccessTypeDescription are filled only
                    // in this method; PatientShareSearch leaves them unset.
                    patientShare.TelephoneNumber = DecryptUserData(vIDataReader["TelephoneNumber"].ToString());
                    patientShare.MobileNumber = DecryptUserData(vIDataReader["MobileNumber"].ToString());
                    patientShare.TrustAccessTypeDescription = vIDataReader["TrustAccessTypeDescription"].ToString();
                    // Dictionary.Add throws ArgumentException if two rows share a PatientShareId.
                    // A NULL id becomes the key "", so a second NULL id would also throw.
                    dictPatientShare.Add(patientShare.PatientShareId, patientShare);
                }
            }
            return dictPatientShare;
        }

        /// <summary>
        /// 847_patient_Share_Search
        /// </summary>
        public static Dictionary<string, PatientShare> PatientShareSearch(PatientShare patientShare)
        {
            // This has the same structure as PatientShareViewtData but calls the
            // PatientShareSearch procedure. It also copies PatientId from each row and maps a
            // smaller set of columns.
            Dictionary<string, PatientShare> dictPatientShare = new Dictionary<string, PatientShare>();
            Database vDatabase;
            DbCommand vDbCommand;

            vDatabase = DatabaseFactory.CreateDatabase();
            vDbCommand = vDatabase.GetStoredProcCommand("PatientShareSearch");
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                vDbCommand.CommandTimeout = commandTimeOut;
            }
            
            // The patient filter is sent only when PatientId is non-empty.
            if (!string.IsNullOrEmpty(patientShare.PatientId))
            {
                vDatabase.AddInParameter(vDbCommand, "@patientid", DbType.String, patientShare.PatientId);
            }
            
            using (IDataReader vIDataReader = vDatabase.ExecuteReader(vDbCommand))
            {
                while (vIDataReader.Read())
                {
                    PatientShare patientShares = new PatientShare();
                    patientShares.PatientShareId = vIDataReader["PatientShareId"].ToString();
                    patientShares.PatientId = vIDataReader["PatientId"].ToString();
                    patientShares.HcpId = vIDataReader["HCPId"].ToString();
                    patientShares.FirstName = DecryptUserData(vIDataReader["HCPFirstName"].ToString());
                    patientShares.LastName = DecryptUserData(vIDataReader["HCPLastName"].ToString());
                    patientShares.EmailAddress = DecryptUserData(vIDataReader["EmailAddress"].ToString());
                    patientShares.TrustId = vIDataReader["TrustId"].ToString();//HcpTrustId
                    patientShares.CoreTrustName = vIDataReader["CoreTrustName"].ToString();//HcpTrustName
                    patientShares.AccessLevel = vIDataReader["TrustAccessTypeId"].ToString();
                    patientShares.AddressLine1 = DecryptPatientData(vIDataReader["AddressLine1"].ToString());
                    patientShares.AddressLine2 = DecryptPatientData(vIDataReader["AddressLine2"].ToString());
                    patientShares.AddressLine3 = DecryptPatientData(vIDataReader["AddressLine3"].ToString());
                    patientShares.AddressTown = DecryptPatientData(vIDataReader["AddressTown"].ToString());
                    patientShares.AddressPostCode = DecryptPatientData(vIDataReader["AddressPostCode"].ToString());
                    patientShares.CreatedBy = vIDataReader["CreatedBy"].ToString();
                    patientShares.ShareStartDate = vIDataReader["ShareStartDate"].ToString();
                    patientShares.ShareEndDate = vIDataReader["ShareEndDate"].ToString();
                    patientShares.TrustAccessTypeShortcode = vIDataReader["TrustAccessTypeShortCode"].ToString();
                    // As in PatientShareViewtData, a repeated PatientShareId makes Add throw,
                    // which abandons the whole read.
                    dictPatientShare.Add(patientShares.PatientShareId, patientShares);
                }
            }
            return dictPatientShare;
        }

        /// <summary>
        ///847_PatientViewSharedPatients_List
        /// </summary>
        public static List<PatientViewSharedPatients> PatientViewSharedPatientsGet(string HCPId)
        {
            // Returns the shares visible to an HCP as a flat list, one entry per row. Duplicate
            // share ids are kept, because nothing is keyed here.
            Database vDatabase;
            DbCommand vDbCommand;

            vDatabase = DatabaseFactory.CreateDatabase();
            vDbCommand = vDatabase.GetStoredProcCommand("PatientViewSharedPatientsGet");
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                vDbCommand.CommandTimeout = commandTimeOut;
            }
            // A null or empty HCPId leaves @HCPId off the command, in the same way the other
            // optional filters are handled.
            if (!string.IsNullOrEmpty(HCPId))
            {
                vDatabase.AddInParameter(vDbCommand, "@HCPId", DbType.String, HCPId);
            }
            List<PatientViewSharedPatients> patientviewsharedpatientList = new List<PatientViewSharedPatients>();
            using (var reader = vDatabase.ExecuteReader(vDbCommand))
            {
                while (reader.Read())
                {
                    PatientViewSharedPatients pvsp = new PatientViewSharedPatients();
                    pvsp.PatientShareId = reader["PatientShareId"].ToString();
                    pvsp.PatientId = reader["PatientId"].ToString();
                    // The TrustId column fills HcpTrustId, and the HcpTrustName column fills
                    // HcpTrustName.
                    pvsp.HcpTrustId = reader["TrustId"].ToString();
                    pvsp.HcpId = reader["HCPId"].ToString();
                    pvsp.HcpTrustName = reader["HcpTrustName"].ToString();
                    pvsp.TrustAccessTypeShortCode = reader["TrustAccessTypeShortCode"].ToString();
                    pvsp.TrustAccessTypeId = reader["TrustAccessTypeId"].ToString();
                    pvsp.ShareStartDate = reader["ShareStartDate"].ToString();
                    pvsp.TrustAccessTypeDescription = reader["TrustAccessTypeDescription"].ToString();
                    // The hospital number keeps its column name here, whereas the transfer methods
                    // store it in NHSCHINumber. The patient fields are decrypted with
                    // DecryptPatientData.
                    pvsp.PatientHospitalNumber = DecryptPatientData(reader["PatientHospitalNumber"].ToString());
                    pvsp.FirstName = DecryptPatientData(reader["FirstName"].ToString());
                    pvsp.LastName = DecryptPatientData(reader["LastName"].ToString());
                    // A NULL DateOfBirth makes this unboxing cast throw InvalidCastException.
                    pvsp.DateOfBirth = (DateTime)reader["DateOfBirth"];
                    pvsp.Gender = reader["Gender"].ToString();
                    pvsp.EmailAddress = DecryptPatientData(reader["EmailAddress"].ToString());
                    pvsp.ContactNumber = DecryptPatientData(reader["ContactNumber"].ToString());
                    // Both submission status columns are copied as strings. A NULL value becomes
                    // "".
                    pvsp.PatientSubmissionStatusId = reader["PatientSubmissionStatusId"].ToString();
                    pvsp.PatientSubmissionStatusDescription = reader["PatientSubmissionStatusDescription"].ToString();


                    patientviewsharedpatientList.Add(pvsp);
                }
            }
            // An empty list, not null, is returned when the HCP has no shared patients.
            return patientviewsharedpatientList;
        }

       



    }
}

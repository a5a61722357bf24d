/*
 * Wraps stored procedures for patient addresses, discharge acceptance and rejection, registration
 * submission and the patient data export. Each method gets the default database from Enterprise
 * Library configuration, builds a stored-procedure command, applies
 * UtilityHelper.SetCommandTimeout only when it is non-zero, adds parameters and runs the command.
 * The methods that return a ResponseCode read at most one row, parse its ResponseCode column into
 * the enum, copy an id back to the caller on success, and return None when no row comes back. The
 * accept and reject methods return nothing, so failures reach the caller only as exceptions. The
 * export method hands back an open reader that the caller must dispose.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// Save patient address
        /// </summary>
        /// <param name="patientAddress">Patient address object</param>
        /// <returns>The response code of the save</returns>
        public static ResponseCode PatientCrmAddressDataSave(PatientAddress patientAddress, string userId)
        {
            // CreateDatabase with no name resolves the default database from configuration, so
            // every method here talks to the same configured connection.
            Database database = DatabaseFactory.CreateDatabase();
            string procedureName = "PatientCrmAddressDataSave";
            DbCommand dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            // In ADO.NET a CommandTimeout of 0 means wait indefinitely, so a zero setting is
            // treated as "not configured" and the command keeps its default timeout.
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // Set the patient address table columns
            if (!String.IsNullOrEmpty(patientAddress.PatientAddressId))
            {
                // This parameter is left out when null or empty, so the procedure receives its own
                // default rather than an empty string. The id it returns on success is written
                // back to the object further down.
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientAddress.PatientAddressId);
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientAddress.PatientId);
            // The three address lines, postcode and town go through EncryptPatientAddressData,
            // while ids, type, country and IsActive are sent as they are. AddressPostcode must not
            // be null, because it is upper-cased before encryption.
            database.AddInParameter(dbCommand, "@AddressLine1", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine1));
            database.AddInParameter(dbCommand, "@AddressLine2", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine2));
            database.AddInParameter(dbCommand, "@AddressLine3", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine3));
            // Always write the postcode in upper case
            database.AddInParameter(dbCommand, "@AddressPostcode", DbType.String, EncryptPatientAddressData(patientAddress.AddressPostcode.ToUpper()));
            database.AddInParameter(dbCommand, "@AddressTown", DbType.String, EncryptPatientAddressData(patientAddress.AddressTown));
            database.AddInParameter(dbCommand, "@AddressTypeId", DbType.String, patientAddress.AddressTypeId);
            database.AddInParameter(dbCommand, "@AddressCountryId", DbType.String, patientAddress.AddressCountryId);
            database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, patientAddress.IsActive);
            // Add in the current user id
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            //Check for result
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // Only the first row is examined; any further rows from the procedure are ignored.
                if (reader.Read())
                {
                    // Enum.Parse accepts either a member name or a number in the ResponseCode
                    // column. An unknown name throws ArgumentException, and the reader is still
                    // disposed by the using block.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.CrsRequestSucceeded)
                    {
                        // The saved row's id is copied into the caller's PatientAddress, so later
                        // calls with the same object carry the id that was just saved.
                        patientAddress.PatientAddressId = reader["PatientAddressId"].ToString();
                        return ResponseCode.CrsRequestSucceeded;
                    }
                    else
                    {
                        // A non-success code from the procedure is passed through unchanged; the
                        // address object's id is not touched on this path.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // None means the procedure returned no row at all, which is distinct from any
                    // code it could report itself.
                    return ResponseCode.None;
                }
            }
        }


        /// <summary>
        /// Delete a patient address
        /// </summary>
        /// <param name="patientAddressId">Patient address id</param>
        /// <param name="userId">User id</param>
        /// <returns>The response code of the delete</returns>
        public static ResponseCode PatientAddressDelete(string patientAddressId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string procedureName = "PatientAddressDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // Both ids are required. If either is null or empty, the method returns InvalidId and
            // the command is never executed.
            if (!String.IsNullOrEmpty(patientAddressId) && !String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientAddressId);
                // Add in the current user id
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

                //Check for result
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        // On success the result is the same code the procedure reported; nothing
                        // is read back from the row.
                        if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.CrsRequestSucceeded)
                        {
                            return ResponseCode.CrsRequestSucceeded;
                        }
                        else
                        {
                            return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                        }
                    }
                    else
                    {
                        // No row returned gives None here, as in the save method.
                        return ResponseCode.None;
                    }
                }
            }
            else
            {
                return ResponseCode.InvalidId;
            }
        }

        /// <summary>
        /// Patient registration - updates the CRM reference and dateTimeAccepted
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="crmReference"></param>
        public static void PatientDischargeAccept(string patientId, string crmReference, DateTime dateTimeAccepted, string userId)
        {
            // Nothing comes back from this procedure, so the caller cannot tell whether any row
            // was updated. Only exceptions from ExecuteNonQuery signal failure.
            var database = DatabaseFactory.CreateDatabase();
            var procedureName = "PatientDischargeAccept";
            var dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            database.AddInParameter(dbCommand, "@crmReference", DbType.String, crmReference);
            // The DateTime goes to the database as given, so the caller decides whether it is
            // local or UTC time.
            database.AddInParameter(dbCommand, "@dateTimeAccepted", DbType.DateTime, dateTimeAccepted);
            database.AddInParameter(dbCommand, "@userId", DbType.String, userId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Patient registration - updates the rejection reason and dateTimeRejected
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="rejectionReason"></param>
        public static void PatientDischargeReject(string patientId, string rejectionReason, DateTime dateTimeRejected, string userId)
        {
            // This mirrors PatientDischargeAccept, except that a rejection reason and rejection
            // time take the place of the CRM reference and acceptance time.
            var database = DatabaseFactory.CreateDatabase();
            var procedureName = "PatientDischargeReject";
            var dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            database.AddInParameter(dbCommand, "@rejectionReason", DbType.String, rejectionReason);
            database.AddInParameter(dbCommand, "@dateTimeRejected", DbType.DateTime, dateTimeRejected);
            database.AddInParameter(dbCommand, "@userId", DbType.String, userId);

            database.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// This is the regiment-level version of the patient accept: it identifies a single
        /// regiment of the patient and records a CRM reference and acceptance time for it.
        /// </summary>
        public static void PatientRegimentDischargeAccept(string patientId, string regimentId, string amendmentCrmReference, DateTime dateTimeAccepted, string userId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var procedureName = "PatientRegimentDischargeAccept";
            var dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            database.AddInParameter(dbCommand, "@regimentId", DbType.String, regimentId);
            // The amendment reference is sent under the same @crmReference name that the
            // patient-level accept uses.
            database.AddInParameter(dbCommand, "@crmReference", DbType.String, amendmentCrmReference);
            database.AddInParameter(dbCommand, "@dateTimeAccepted", DbType.DateTime, dateTimeAccepted);
            database.AddInParameter(dbCommand, "@userId", DbType.String, userId);

            database.ExecuteNonQuery(dbCommand);
        }

        public static void PatientRegimentDischargeReject(string patientId, string regimentId, string rejectionReason, DateTime dateTimeRejected, string userId)
        {
            // This is the regiment-level counterpart of PatientDischargeReject. As with the other
            // accept and reject methods, no ResponseCode is returned.
            var database = DatabaseFactory.CreateDatabase();
            var procedureName = "PatientRegimentDischargeReject";
            var dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@regimentId", DbType.String, regimentId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            database.AddInParameter(dbCommand, "@rejectionReason", DbType.String, rejectionReason);
            database.AddInParameter(dbCommand, "@dateTimeRejected", DbType.DateTime, dateTimeRejected);
            database.AddInParameter(dbCommand, "@userId", DbType.String, userId);

            database.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// Patient registration - submits the patient and auto accepts where stipulated
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="isAmendment"></param>
        public static ResponseCode PatientRegistrationSubmit(string patientId, bool isAmendment, string userId, bool isAutoAccept, out string currentRegimentId)
        {
            // The out value is set first, so the caller gets an empty string on every path except
            // success, including InvalidId, None and any failure code.
            currentRegimentId = "";
            Database database = DatabaseFactory.CreateDatabase();
            string procedureName = "PatientRegistrationSubmit";
            DbCommand dbCommand = database.GetStoredProcCommand(procedureName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // Add in the current user id
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            // Add is Amendment flag in
            database.AddInParameter(dbCommand, "@isAmendment", DbType.Boolean, isAmendment);
            // Add is auto accept flag in
            database.AddInParameter(dbCommand, "@isAutoAccept", DbType.Boolean, isAutoAccept);

            // An empty patient id returns InvalidId without executing the procedure.
            if (!String.IsNullOrEmpty(patientId))
            {
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);

                //Check for result
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        // The row is parsed the same way as in the address methods, so an
                        // unrecognised code name throws.
                        if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.CrsRequestSucceeded)
                        {
                            // CurrentRegimentId is read only on success. A caller using
                            // isAutoAccept can pass this id on to the regiment accept or reject
                            // methods.
                            currentRegimentId = reader["CurrentRegimentId"].ToString();

                            return ResponseCode.CrsRequestSucceeded;
                        }
                        else
                        {
                            return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                        }
                    }
                    else
                    {
                        // No row gives None, and currentRegimentId stays empty.
                        return ResponseCode.None;
                    }
                }
            }
            else
            {
                return ResponseCode.InvalidId;
            }
        }


        /// <summary>
        /// Method used to fetch all records.
        /// </summary>
        /// <param name="patientSearch">Search object holding the TrustId.</param>
        /// <returns>Returns the data reader over the records.</returns>
        public static IDataReader DataExportGetAllPatients(PatientSearch patientSearch)
        {
            // Unlike the other methods, this one does not consume the results itself: the reader
            // is returned to the caller while the command is still executing.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "DataExportGetAllPatients";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // When TrustId is null or empty, @trustId is not sent and the procedure's default
            // decides which patients are exported. patientSearch itself must not be null.
            if (!String.IsNullOrEmpty(patientSearch.TrustId))
            {
                database.AddInParameter(dbCommand, "@trustId", DbType.String, patientSearch.TrustId);
            }

            // The reader is returned open. The caller owns it and must dispose it, because in
            // Enterprise Library closing the reader is what closes the connection when no
            // transaction is involved.
            return database.ExecuteReader(dbCommand);
        }
    }
}

/*
 * Static data-access methods that save, delete, flag and look up a patient's products, pump
 * uplifts and addresses by calling stored procedures through the Enterprise Library Database
 * object. Every method creates its own Database from DatabaseFactory.CreateDatabase, builds a
 * stored-procedure command, and applies UtilityHelper.SetCommandTimeout only when that value is
 * not zero. The save methods add optional parameters only when the entity holds a value and run
 * the procedure as a reader. They parse the first row's ResponseCode column into the ResponseCode
 * enum and, on success, copy the key the procedure returned back onto the caller's entity. Address
 * reads decrypt the address text columns, and the saves encrypt selected text fields before they
 * are sent.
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
        /// Saves a patient product through the PatientHistoricalProductSave procedure and returns
        /// the procedure's ResponseCode. On Success, the PatientProductId read from the result row
        /// overwrites the entity's value, so the caller sees the stored key on the same object it
        /// passed in. isMovedHistoricaltoCurrent is always sent as a boolean parameter.
        /// </summary>
        public static ResponseCode PatientProductSave(PatientProduct patientProduct, string userId, bool isMovedHistoricaltoCurrent)
        {
            ResponseCode responseCode;
            // The parameterless CreateDatabase returns the default configured database; a new
            // instance is obtained on each call and nothing is kept between calls.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientHistoricalProductSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            // CommandTimeout is in seconds. A configured value of 0 leaves the command at the
            // provider's default rather than assigning 0, which in ADO.NET means waiting without
            // limit.
            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // A null or empty id leaves @PatientProductId off the command entirely instead of
            // sending DBNull, so the procedure receives no argument for it at all.
            if (!string.IsNullOrEmpty(patientProduct.PatientProductId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProduct.PatientProductId);
            }
            // CrmReference, ProductId and PatientId are added unconditionally, whatever their
            // values.
            database.AddInParameter(dbCommand, "@CrmReference", DbType.String, patientProduct.CrmReference);
           
            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProduct.ProductId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProduct.PatientId);
            // Nullable numbers, dates and flags are added only when HasValue is true. For example,
            // FeedCasesPerMonth of 0 is sent as 0, while a null FeedCasesPerMonth produces no
            // @FeedCasesPerMonth parameter.
            if (patientProduct.FeedCasesPerMonth.HasValue)
                database.AddInParameter(dbCommand, "@FeedCasesPerMonth", DbType.Int32, patientProduct.FeedCasesPerMonth);
            if (patientProduct.FeedVolumePer24Hours.HasValue)
                database.AddInParameter(dbCommand, "@FeedVolumePer24Hours", DbType.Int32, patientProduct.FeedVolumePer24Hours);
            // IsNullOrEmpty treats an empty string the same as null, so an empty
            // FeedVolumeInformation is not sent either.
            if (!string.IsNullOrEmpty(patientProduct.FeedVolumeInformation))
            {
                database.AddInParameter(dbCommand, "@FeedVolumeInformation", DbType.String, patientProduct.FeedVolumeInformation);
            }
            if (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId))
            {
                database.AddInParameter(dbCommand, "@PlasticProductFrequencyTypeId", DbType.String, patientProduct.PlasticProductFrequencyTypeId);
            }
            if (patientProduct.PlasticQuantity.HasValue)
                database.AddInParameter(dbCommand, "@PlasticQuantity", DbType.Int32, patientProduct.PlasticQuantity);
            if (patientProduct.PumpDeliveryDate.HasValue)
                database.AddInParameter(dbCommand, "@PumpDeliveryDate", DbType.DateTime, patientProduct.PumpDeliveryDate);
            if (patientProduct.PumpIsDeliveryRequired.HasValue)
                database.AddInParameter(dbCommand, "@PumpIsDeliveryRequired", DbType.Boolean, patientProduct.PumpIsDeliveryRequired);
            if (!string.IsNullOrEmpty(patientProduct.PumpSerialNumber))
            {
                database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, patientProduct.PumpSerialNumber);
            }
            if (!string.IsNullOrEmpty(patientProduct.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientProduct.PatientAddressId);
            }
            
            // These four parameters are always present, regardless of what the optional fields
            // above contained.
            database.AddInParameter(dbCommand, "@ProductTypeId", DbType.String, patientProduct.ProductTypeId);
            database.AddInParameter(dbCommand, "@IsAwaitingAcceptance", DbType.Boolean, patientProduct.IsAwaitingAcceptance);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(dbCommand, "@IsMovedHistoricaltoCurrent", DbType.Boolean, isMovedHistoricaltoCurrent);

            // Only the first result row is examined. The using block disposes the reader even
            // though the return happens inside it.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Enum.Parse accepts either a member name or a numeric string from the
                    // ResponseCode column, and other text makes it throw. A result row without a
                    // ResponseCode column makes the indexer throw before parsing. The else branch
                    // parses the same value a second time.
                    if ((ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The entity is changed only on Success, so a save that returns any other
                        // code leaves the caller's PatientProductId as it was.
                        patientProduct.PatientProductId = reader["PatientProductId"].ToString();

                        responseCode = ResponseCode.Success;
                    }
                    else
                    {
                        responseCode = (ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // An empty result set yields the ResponseCode whose underlying value is 0.
                    // Callers cannot tell this apart from a row whose ResponseCode column held 0.
                    responseCode = 0;
                }

                return responseCode;
            }
        }

        public static ResponseCode PatientCrmProductDataSave(PatientProduct patientProduct, string userId)
        {
            ResponseCode responseCode;
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientCrmProductDataSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            // As in PatientProductSave, a zero setting keeps the provider's default timeout.
            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // A missing id is omitted rather than sent as null, exactly as in PatientProductSave.
            if (!string.IsNullOrEmpty(patientProduct.PatientProductId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProduct.PatientProductId);
            }
            database.AddInParameter(dbCommand, "@CrmReference", DbType.String, patientProduct.CrmReference);

            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProduct.ProductId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProduct.PatientId);
            if (patientProduct.FeedCasesPerMonth.HasValue)
                database.AddInParameter(dbCommand, "@FeedCasesPerMonth", DbType.Int32, patientProduct.FeedCasesPerMonth);
            if (patientProduct.FeedVolumePer24Hours.HasValue)
                database.AddInParameter(dbCommand, "@FeedVolumePer24Hours", DbType.Int32, patientProduct.FeedVolumePer24Hours);
            if (!string.IsNullOrEmpty(patientProduct.FeedVolumeInformation))
            {
                database.AddInParameter(dbCommand, "@FeedVolumeInformation", DbType.String, patientProduct.FeedVolumeInformation);
            }
            if (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId))
            {
                database.AddInParameter(dbCommand, "@PlasticProductFrequencyTypeId", DbType.String, patientProduct.PlasticProductFrequencyTypeId);
            }
            if (patientProduct.PlasticQuantity.HasValue)
                database.AddInParameter(dbCommand, "@PlasticQuantity", DbType.Int32, patientProduct.PlasticQuantity);
            if (patientProduct.PumpDeliveryDate.HasValue)
                database.AddInParameter(dbCommand, "@PumpDeliveryDate", DbType.DateTime, patientProduct.PumpDeliveryDate);
            if (patientProduct.PumpIsDeliveryRequired.HasValue)
                database.AddInParameter(dbCommand, "@PumpIsDeliveryRequired", DbType.Boolean, patientProduct.PumpIsDeliveryRequired);
            if (!string.IsNullOrEmpty(patientProduct.PumpSerialNumber))
            {
                database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, patientProduct.PumpSerialNumber);
            }
            if (!string.IsNullOrEmpty(patientProduct.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientProduct.PatientAddressId);
            }
            database.AddInParameter(dbCommand, "@ProductTypeId", DbType.String, patientProduct.ProductTypeId);
            database.AddInParameter(dbCommand, "@IsAwaitingAcceptance", DbType.Boolean, patientProduct.IsAwaitingAcceptance);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);            
            // The reason is passed through EncryptPatientData before being sent, so the column
            // receives the encrypted form. An empty or null reason is left off the command and
            // never encrypted.
            if (!string.IsNullOrEmpty(patientProduct.AdditionalPumpDeliveryReason))
                database.AddInParameter(dbCommand, "@AdditionalPumpDeliveryReason", DbType.String, EncryptPatientData(patientProduct.AdditionalPumpDeliveryReason));
            // The ResponseCode handling below, including the 0 result for an empty result set,
            // matches PatientProductSave.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The procedure's PatientProductId replaces the entity's value only on
                        // Success.
                        patientProduct.PatientProductId = reader["PatientProductId"].ToString();

                        responseCode = ResponseCode.Success;
                    }
                    else
                    {
                        responseCode = (ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    responseCode = 0;
                }

                return responseCode;
            }
        }

        /// <summary>
        /// Saves a pump uplift record through PatientUpliftPumpSave. Only the id is conditional;
        /// every other parameter is always added. The ResponseCode handling matches the product
        /// saves, and PatientUpliftPumpId is written back onto the entity on Success.
        /// </summary>
        public static ResponseCode PatientUpliftPumpSave(PatientUpliftPump patientUpliftPump, string userId)
        {
            ResponseCode responseCode;
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientUpliftPumpSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // A null or empty PatientUpliftPumpId leaves @PatientUpliftPumpId off the command.
            if (!string.IsNullOrEmpty(patientUpliftPump.PatientUpliftPumpId))
            {
                database.AddInParameter(dbCommand, "@PatientUpliftPumpId", DbType.String, patientUpliftPump.PatientUpliftPumpId);
            }
            database.AddInParameter(dbCommand, "@PumpCrmReference", DbType.String, patientUpliftPump.PumpCrmReference);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientUpliftPump.PatientId);
            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientUpliftPump.ProductId);
            // UpliftDate is sent as DbType.DateTime with no HasValue-style check, unlike the pump
            // delivery date in the product saves.
            database.AddInParameter(dbCommand, "@UpliftDate", DbType.DateTime, patientUpliftPump.UpliftDate);
            database.AddInParameter(dbCommand, "@UpliftNameAddressId", DbType.String, patientUpliftPump.UpliftNameAddressId);
            // The name-address, product description, serial number and comments are passed through
            // EncryptPatientData before sending. UpliftNameAddressId on the line above is sent as
            // plain text.
            database.AddInParameter(dbCommand, "@UpliftNameAddress", DbType.String, EncryptPatientData(patientUpliftPump.UpliftNameAddress));
            database.AddInParameter(dbCommand, "@ProductDescription", DbType.String, EncryptPatientData(patientUpliftPump.ProductDescription));
            database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, EncryptPatientData(patientUpliftPump.PumpSerialNumber));
            database.AddInParameter(dbCommand, "@Comments", DbType.String, EncryptPatientData(patientUpliftPump.Comments));
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            // The procedure's @UpliftStatusId parameter is filled from the entity's
            // PatientUpliftPumpStatusId property.
            database.AddInParameter(dbCommand, "@UpliftStatusId", DbType.String, patientUpliftPump.PatientUpliftPumpStatusId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The uplift's key is copied back from the result row only when the parsed
                        // code is Success.
                        patientUpliftPump.PatientUpliftPumpId = reader["PatientUpliftPumpId"].ToString();

                        responseCode = ResponseCode.Success;
                    }
                    else
                    {
                        responseCode = (ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // No result row gives the ResponseCode with underlying value 0.
                    responseCode = 0;
                }

                return responseCode;
            }
        }

        /// <summary>
        /// Deletes a patient product through PatientProductDelete and returns nothing. No result is
        /// read, so an exception from the call is the only failure the caller can observe.
        /// </summary>
        public static void PatientProductDelete(string patientProductId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientProductDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // Both parameters are added only when both strings are non-empty. If either is empty,
            // the command still runs with no parameters at all.
            if (!string.IsNullOrEmpty(patientProductId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProductId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            // The affected-row count from ExecuteNonQuery is discarded, so a delete that matched
            // no row looks the same to the caller as one that did.
            database.ExecuteNonQuery(dbCommand);                
        }
        /// <summary>
        /// Returns the first table produced by PatientProductListSearch for a patient. With a null
        /// or empty patientId, the database is not queried and a new DataTable with no columns and
        /// no rows is returned, so callers get a non-null result either way.
        /// </summary>
        public static DataTable PatientProductListSearch(string patientId)
        {
            DataTable dt = new DataTable();
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientProductListSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            if (!string.IsNullOrEmpty(patientId))
            {
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
                // Tables[0] requires the procedure to return at least one result set; with none,
                // indexing the table collection throws.
                dt = database.ExecuteDataSet(dbCommand).Tables[0];
            }            
            return dt;
        }
        public static void PatientProductOnHold(string patientProductId, string userId,bool isonhold)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientProductOnHold";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // The guard matches PatientProductDelete. With an empty id or user id, none of the
            // three parameters is added, including the flag, yet the command is still executed.
            if (!string.IsNullOrEmpty(patientProductId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProductId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(dbCommand, "@IsProductonhold", DbType.Boolean, isonhold);
            }
            // Nothing is read back, so the caller is not told whether any product row was changed.
            database.ExecuteNonQuery(dbCommand);
        }

        #region Patient Address
        /// <summary>
        /// patient address
        /// </summary>
        public static PatientAddress PatientAddressGet(string patientAddressId)
        {
            // Stays null when patientAddressId is null or empty, in which case no database work
            // happens, or when the procedure returns no rows. Callers must check for null.
            PatientAddress patientAddress = null;

            if (!string.IsNullOrEmpty(patientAddressId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "PatientAddressSearch";
                DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
                int SetCommandTimeout = 0;
                SetCommandTimeout = UtilityHelper.SetCommandTimeout;

                if (SetCommandTimeout != 0)
                    dbCommand.CommandTimeout = SetCommandTimeout;

                // Calls the same PatientAddressSearch procedure as the PatientAddressSearch method
                // below, but passes @patientAddressId instead of @patientId.
                database.AddInParameter(dbCommand, "@patientAddressId", DbType.String, patientAddressId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Each row creates a fresh PatientAddress, so if several rows come back, the
                    // last one read is the one returned.
                    while (reader.Read())
                    {
                        patientAddress = new PatientAddress();
                        patientAddress.PatientAddressId = reader["PatientAddressId"].ToString();
                        // Address lines, postcode and town are passed through
                        // DecryptPatientAddressData, while ids, country and type fields are read
                        // as plain text. ToString turns a DBNull column into an empty string
                        // before it reaches decryption.
                        patientAddress.AddressLine1 = DecryptPatientAddressData(reader["AddressLine1"].ToString());
                        patientAddress.AddressLine2 = DecryptPatientAddressData(reader["AddressLine2"].ToString());
                        patientAddress.AddressLine3 = DecryptPatientAddressData(reader["AddressLine3"].ToString());
                        patientAddress.AddressCountryId = reader["AddressCountryId"].ToString();
                        patientAddress.AddressCountryCrmReference = reader["AddressCountryCrmReference"].ToString();
                        // IsActive and the two dates are cast directly, so a DBNull in any of them
                        // throws InvalidCastException instead of producing a default value.
                        patientAddress.IsActive = (bool)reader["IsActive"];
                        patientAddress.PatientId = reader["PatientId"].ToString();
                        patientAddress.AddressPostcode = DecryptPatientAddressData(reader["AddressPostcode"].ToString());
                        patientAddress.AddressTown = DecryptPatientAddressData(reader["AddressTown"].ToString());
                        patientAddress.AddressTypeId = reader["AddressTypeId"].ToString();
                        patientAddress.AddressTypeDescription = reader["AddressTypeDescription"].ToString();
                        patientAddress.AddressTypeShortcode = reader["AddressTypeShortcode"].ToString();
                        patientAddress.CreatedBy = reader["CreatedBy"].ToString();
                        patientAddress.ModifiedBy = reader["ModifiedBy"].ToString();
                        patientAddress.DateCreated = (DateTime)reader["DateCreated"];
                        patientAddress.DateModified = (DateTime)reader["DateModified"];
                    }
                }
            }

            return patientAddress;
        }

        /// <summary>
        /// Get patient address information
        /// </summary>
        public static Dictionary<string, PatientAddress> PatientAddressSearch(string patientId)
        {
            // Returned empty, never null, when the procedure yields no rows.
            var patientAddressCollection = new Dictionary<string, PatientAddress>();
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientAddressSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // patientId is sent without the emptiness check that PatientProductListSearch and
            // PatientAddressGet perform, so the procedure runs even for an empty id.
            database.AddInParameter(dbCommand, "@patientId", DbType.String, patientId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    var patientAddress = new PatientAddress();
                    patientAddress.PatientAddressId = reader["PatientAddressId"].ToString();
                    // Encrypted address columns are decrypted here, and the same
                    // DBNull-to-empty-string and direct-cast rules as PatientAddressGet apply to
                    // this mapping.
                    patientAddress.AddressLine1 = DecryptPatientAddressData(reader["AddressLine1"].ToString());
                    patientAddress.AddressLine2 = DecryptPatientAddressData(reader["AddressLine2"].ToString());
                    patientAddress.AddressLine3 = DecryptPatientAddressData(reader["AddressLine3"].ToString());
                    patientAddress.AddressCountryId = reader["AddressCountryId"].ToString();
                    patientAddress.AddressCountryCrmReference = reader["AddressCountryCrmReference"].ToString();
                    patientAddress.IsActive = (bool)reader["IsActive"];
                    patientAddress.PatientId = reader["PatientId"].ToString();
                    patientAddress.AddressPostcode = DecryptPatientAddressData(reader["AddressPostcode"].ToString());
                    patientAddress.AddressTown = DecryptPatientAddressData(reader["AddressTown"].ToString());
                    patientAddress.AddressTypeId = reader["AddressTypeId"].ToString();
                    patientAddress.AddressTypeDescription = reader["AddressTypeDescription"].ToString();
                    patientAddress.AddressTypeShortcode = reader["AddressTypeShortcode"].ToString();
                    patientAddress.CreatedBy = reader["CreatedBy"].ToString();
                    patientAddress.ModifiedBy = reader["ModifiedBy"].ToString();
                    patientAddress.DateCreated = (DateTime)reader["DateCreated"];
                    patientAddress.DateModified = (DateTime)reader["DateModified"];

                    // The dictionary is keyed by PatientAddressId. A second row with the same id
                    // makes Dictionary.Add throw ArgumentException, so the rows must carry
                    // distinct ids for the call to succeed.
                    patientAddressCollection.Add(patientAddress.PatientAddressId, patientAddress);
                }
            }

            return patientAddressCollection;
        }

        /// <summary>
        /// Get all patient address information
        /// </summary>
        public static Dictionary<string, PatientAddress> PatientAddressSearchAll(string patientId)
        {
            // Uses the same row mapping and keying as PatientAddressSearch, but the rows come from
            // the PatientAddressSearchAll procedure.
            var patientAddressCollection = new Dictionary<string, PatientAddress>();
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientAddressSearchAll";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // As in PatientAddressSearch, patientId is passed through without any emptiness check.
            database.AddInParameter(dbCommand, "@patientId", DbType.String, patientId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    var patientAddress = new PatientAddress();
                    patientAddress.PatientAddressId = reader["PatientAddressId"].ToString();
                    patientAddress.AddressLine1 = DecryptPatientAddressData(reader["AddressLine1"].ToString());
                    patientAddress.AddressLine2 = DecryptPatientAddressData(reader["AddressLine2"].ToString());
                    patientAddress.AddressLine3 = DecryptPatientAddressData(reader["AddressLine3"].ToString());
                    patientAddress.AddressCountryId = reader["AddressCountryId"].ToString();
                    patientAddress.AddressCountryCrmReference = reader["AddressCountryCrmReference"].ToString();
                    patientAddress.IsActive = (bool)reader["IsActive"];
                    patientAddress.PatientId = reader["PatientId"].ToString();
                    patientAddress.AddressPostcode = DecryptPatientAddressData(reader["AddressPostcode"].ToString());
                    patientAddress.AddressTown = DecryptPatientAddressData(reader["AddressTown"].ToString());
                    patientAddress.AddressTypeId = reader["AddressTypeId"].ToString();
                    patientAddress.AddressTypeDescription = reader["AddressTypeDescription"].ToString();
                    patientAddress.AddressTypeShortcode = reader["AddressTypeShortcode"].ToString();
                    patientAddress.CreatedBy = reader["CreatedBy"].ToString();
                    patientAddress.ModifiedBy = reader["ModifiedBy"].ToString();
                    patientAddress.DateCreated = (DateTime)reader["DateCreated"];
                    patientAddress.DateModified = (DateTime)reader["DateModified"];

                    // A duplicate PatientAddressId throws here, just as in PatientAddressSearch,
                    // and no partial dictionary is returned.
                    patientAddressCollection.Add(patientAddress.PatientAddressId, patientAddress);
                }
            }

            return patientAddressCollection;
        }

        /// <summary>
        /// save patient address
        /// </summary>
        public static ResponseCode PatientAddressSave(PatientAddress patientAddress, string userId)
        {
            // Saves an address through PatientAddressSave. A missing PatientAddressId is left off
            // the command, and on Success the procedure's PatientAddressId is copied back onto the
            // entity, following the same pattern as the product saves.
            ResponseCode responseCode;
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "PatientAddressSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int SetCommandTimeout = 0;
            SetCommandTimeout = UtilityHelper.SetCommandTimeout;

            if (SetCommandTimeout != 0)
                dbCommand.CommandTimeout = SetCommandTimeout;

            // A null or empty id leaves @PatientAddressId off the command rather than sending
            // DBNull.
            if (!string.IsNullOrEmpty(patientAddress.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientAddress.PatientAddressId);
            }

            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientAddress.PatientId);
            // The address lines, postcode and town are encrypted with EncryptPatientAddressData;
            // the reads above pass the same columns through DecryptPatientAddressData. Ids, the
            // IsActive flag and the user id are sent as plain values.
            database.AddInParameter(dbCommand, "@AddressLine1", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine1));
            database.AddInParameter(dbCommand, "@AddressLine2", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine2));
            database.AddInParameter(dbCommand, "@AddressLine3", DbType.String, EncryptPatientAddressData(patientAddress.AddressLine3));
            // The postcode is upper-cased before encryption, so "ab1 2cd" is stored as the
            // encrypted form of "AB1 2CD". A null AddressPostcode throws NullReferenceException
            // here, before the procedure runs.
            database.AddInParameter(dbCommand, "@AddressPostcode", DbType.String, EncryptPatientAddressData(patientAddress.AddressPostcode.ToUpper()));
            database.AddInParameter(dbCommand, "@AddressTown", DbType.String, EncryptPatientAddressData(patientAddress.AddressTown));
            database.AddInParameter(dbCommand, "@AddressTypeId", DbType.String, patientAddress.AddressTypeId);
            database.AddInParameter(dbCommand, "@AddressCountryId", DbType.String, patientAddress.AddressCountryId);
            database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, patientAddress.IsActive);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The ResponseCode column is parsed as in the product saves, and any text that
                    // Enum.Parse rejects makes the save throw.
                    if ((ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The stored key is written back only on Success, so a failed save leaves
                        // the caller's PatientAddressId unchanged.
                        patientAddress.PatientAddressId = reader["PatientAddressId"].ToString();

                        responseCode = ResponseCode.Success;
                    }
                    else
                    {
                        responseCode = (ResponseCode)System.Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // An empty result set returns the ResponseCode with underlying value 0, which
                    // callers see in place of Success.
                    responseCode = 0;
                }

                return responseCode;
            }
        }
        #endregion
    }
}

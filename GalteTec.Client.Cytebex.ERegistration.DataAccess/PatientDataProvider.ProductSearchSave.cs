/*
 * Reads and saves patient product records through named stored procedures, using the Enterprise
 * Library Database abstraction. Every method follows the same order: it creates the default
 * database, builds a stored-procedure command, applies the configured timeout when it is nonzero,
 * adds parameters, and then executes a reader. The two search methods map every result row into a
 * PatientProduct and key it by PatientProductId, while the eReg method returns a shorter list. The
 * check-exists and save methods read only the first row's ResponseCode, turn SuccessfullInsert
 * into SuccessSave and return Default when no row comes back. PatientProductSave also writes a
 * newly issued id back into the object it was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Data.Common;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Class to manage data access for patient product
    /// </summary>
    public partial class PatientDataProvider : DataProviderBase
    {
        #region Methods for Patient Product Search

        /// <summary>
        /// Mehtod to search for Patient Products
        /// </summary>
        /// <param name="patientProductSearch">PatientProductSearch</param>
        /// <returns>Dictionary<string, PatientProduct></returns>
        public static Dictionary<string, PatientProduct> PatientProductSearch(PatientProductSearch patientProductSearch)
        {
            // Results are keyed by PatientProductId. Dictionary.Add throws ArgumentException if
            // two rows share an id, so the procedure must return each PatientProductId once. When
            // no rows match, the empty dictionary is returned.
            Dictionary<string, PatientProduct> patientProductDictionary = new Dictionary<string, PatientProduct>();

            // CreateDatabase with no name opens the default database from the application's
            // Enterprise Library configuration. Each call builds its own Database and command, so
            // these static methods share no state between calls.
            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientProductSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            // The timeout comes from UtilityHelper. In ADO.NET providers such as SqlClient, a
            // CommandTimeout of 0 means no limit, so a configured 0 leaves the command's own
            // default in place instead of being copied onto it.
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Each filter is sent only when it is non-empty. A search object with all three fields
            // null or empty therefore calls the procedure with no parameters. A null
            // patientProductSearch throws NullReferenceException here, before the database is
            // contacted.
            if(!string.IsNullOrEmpty(patientProductSearch.ProductId))
            {
                database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProductSearch.ProductId);
            }

            if (!string.IsNullOrEmpty(patientProductSearch.PatientId))
            {
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProductSearch.PatientId);
            }

            if(!string.IsNullOrEmpty(patientProductSearch.ProductTypeId))
            {
                database.AddInParameter(dbCommand, "@ProductTypeId", DbType.String, patientProductSearch.ProductTypeId);
            }

            // The using block disposes the reader even when a cast in the mapping below throws
            // part way through a row.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    PatientProduct patientProduct = new PatientProduct();
                    // DBNull.ToString() returns an empty string, so text columns that are NULL in
                    // the database become "" rather than null. Indexing a column name the result
                    // set does not contain throws IndexOutOfRangeException.
                    patientProduct.PatientProductId = reader["PatientProductId"].ToString();
                    patientProduct.ProductDescription = reader["ProductDescription"].ToString();
                    patientProduct.ProductId = reader["ProductId"].ToString();
                    patientProduct.ProductCrmReference = reader["ProductCrmReference"].ToString();
                    patientProduct.ProductSubCategoryId = reader["ProductSubCategoryId"].ToString();
                    patientProduct.ProductSubCategoryDescription = reader["ProductSubCategoryDescription"].ToString();
                    patientProduct.ProductSubCategoryCrmReference = reader["ProductSubCategoryCrmReference"].ToString();
                    patientProduct.ProductCategoryDescription = reader["ProductCategoryDescription"].ToString();
                    patientProduct.ProductCategoryCrmReference = reader["ProductCategoryCrmReference"].ToString();
                    patientProduct.PatientId = reader["PatientId"].ToString();
                    patientProduct.PatientAddressId = reader["PatientAddressId"].ToString();
                    patientProduct.PatientAddressTypeDescription = reader["PatientAddressTypeDescription"].ToString();
                    patientProduct.PatientAddressTypeId = reader["PatientAddressTypeId"].ToString();
                    patientProduct.FeedVolumeInformation = reader["FeedVolumeInformation"].ToString();
                    // A NULL count leaves the property at its default; PatientProductSave treats
                    // this property as nullable. The direct (int) unboxing works only for a 32-bit
                    // integer column, so a smallint or bigint column would throw
                    // InvalidCastException even when the value fits.
                    if (reader["FeedCasesPerMonth"] != null && reader["FeedCasesPerMonth"] != DBNull.Value)
                    {
                        patientProduct.FeedCasesPerMonth = (int)reader["FeedCasesPerMonth"];
                    }
                    // Same NULL handling as FeedCasesPerMonth; the column must also come back as a
                    // 32-bit integer.
                    if (reader["FeedVolumePer24Hours"] != null && reader["FeedVolumePer24Hours"] != DBNull.Value)
                    {
                        patientProduct.FeedVolumePer24Hours = (int)reader["FeedVolumePer24Hours"];
                    }
                    // These frequency columns use ToString, so a NULL becomes "" instead of being
                    // left unset like the numeric columns.
                    patientProduct.PlasticProductFrequencyTypeId = reader["PlasticProductFrequencyTypeId"].ToString();
                    patientProduct.PlasticProductFrequencyTypeDescription = reader["PlasticProductFrequencyTypeDescription"].ToString();
                    patientProduct.PlasticProductFrequencyTypeCrmReference = reader["PlasticProductFrequencyTypeCrmReference"].ToString();
                    // A NULL quantity is skipped, so PlasticQuantity keeps its default, and
                    // PatientProductSave will then leave @PlasticQuantity out.
                    if (reader["PlasticQuantity"] != null && reader["PlasticQuantity"] != DBNull.Value)
                    {
                        patientProduct.PlasticQuantity = (int)reader["PlasticQuantity"];
                    }
                    patientProduct.ProductListNumber = reader["ProductListNumber"].ToString();
                    patientProduct.ProductSupplierNumber = reader["ProductSupplierNumber"].ToString();
                    // These bool and DateTime columns are cast without a DBNull check. The
                    // procedure must return non-null values for ProductIsCytebexProduct,
                    // IsAwaitingAcceptance, ProductIsAwaitingRemoval, DateCreated and
                    // DateModified, or the cast throws InvalidCastException.
                    patientProduct.ProductIsCytebexProduct = (bool)reader["ProductIsCytebexProduct"];
                    patientProduct.ProductTypeId = reader["ProductTypeId"].ToString();
                    patientProduct.ProductTypeCrmReference = reader["ProductTypeCrmReference"].ToString();
                    // NULL delivery dates are skipped; a non-NULL value must be a datetime column
                    // for the (DateTime) unboxing to succeed.
                    if (reader["PumpDeliveryDate"] != null && reader["PumpDeliveryDate"] != DBNull.Value)
                    {
                        patientProduct.PumpDeliveryDate = (DateTime)reader["PumpDeliveryDate"];
                    }
                    // The pump delivery flag may be NULL, unlike ProductIsCytebexProduct and
                    // IsAwaitingAcceptance, which are cast directly.
                    if (reader["PumpIsDeliveryRequired"] != null && reader["PumpIsDeliveryRequired"] != DBNull.Value)
                    {
                        patientProduct.PumpIsDeliveryRequired = (bool)reader["PumpIsDeliveryRequired"];
                    }
                    patientProduct.IsAwaitingAcceptance = (bool)reader["IsAwaitingAcceptance"];
                    patientProduct.CrmReference = reader["CrmReference"].ToString();
                    patientProduct.PumpSerialNumber = reader["PumpSerialNumber"].ToString();
                    patientProduct.ProductIsAwaitingRemoval = (bool)reader["ProductIsAwaitingRemoval"];
                    patientProduct.CreatedBy = reader["CreatedBy"].ToString();
                    patientProduct.ModifiedBy = reader["ModifiedBy"].ToString();
                    patientProduct.DateCreated = (DateTime)reader["DateCreated"];
                    patientProduct.DateModified = (DateTime)reader["DateModified"];
                    // IsProductOnHold is optional in the result and keeps its property default
                    // when NULL.
                    if (reader["IsProductOnHold"] != null && reader["IsProductOnHold"] != DBNull.Value)
                    {
                        patientProduct.IsProductOnHold = (bool)reader["IsProductOnHold"];
                    }
                    // Unlike the other text columns, PIPCode is assigned only when non-NULL, so a
                    // NULL leaves the property at its default instead of turning it into "".
                    if (reader["PIPCode"] != null && reader["PIPCode"] != DBNull.Value)
                    {
                        patientProduct.PIPCode = reader["PIPCode"].ToString();
                    }
                    // The key is the string form of PatientProductId. If that column were NULL,
                    // the key would be "", and a second such row would throw on Add.
                    patientProductDictionary.Add(patientProduct.PatientProductId, patientProduct);
                }
            }

            // The dictionary is handed to the caller as is; entries appear in the order the reader
            // returned them, though dictionary enumeration order is not guaranteed.
            return patientProductDictionary;
        }

        /// <summary>
        /// Mehtod to search for Patient Products
        /// </summary>
        ///  <param name="patientId">string</param>
        /// <returns>Dictionary<string, PatientProduct></returns>
        public static Dictionary<string, PatientProduct> PatientProductSearchAll(string patientId)
        {
            // Unlike PatientProductSearch, this method takes no optional filters: @PatientId is
            // always sent, even when patientId is null or empty, and it is the only parameter.
            Dictionary<string, PatientProduct> patientProductDictionary = new Dictionary<string, PatientProduct>();

            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientProductSearchAll";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The column mapping matches PatientProductSearch field for field, including
                    // which columns are NULL-checked. A column added to or renamed in one
                    // procedure needs the same change in both loops.
                    PatientProduct patientProduct = new PatientProduct();
                    patientProduct.PatientProductId = reader["PatientProductId"].ToString();
                    patientProduct.ProductDescription = reader["ProductDescription"].ToString();
                    patientProduct.ProductId = reader["ProductId"].ToString();
                    patientProduct.ProductCrmReference = reader["ProductCrmReference"].ToString();
                    patientProduct.ProductSubCategoryId = reader["ProductSubCategoryId"].ToString();
                    patientProduct.ProductSubCategoryDescription = reader["ProductSubCategoryDescription"].ToString();
                    patientProduct.ProductSubCategoryCrmReference = reader["ProductSubCategoryCrmReference"].ToString();
                    patientProduct.ProductCategoryDescription = reader["ProductCategoryDescription"].ToString();
                    patientProduct.ProductCategoryCrmReference = reader["ProductCategoryCrmReference"].ToString();
                    patientProduct.PatientId = reader["PatientId"].ToString();
                    patientProduct.PatientAddressId = reader["PatientAddressId"].ToString();
                    patientProduct.PatientAddressTypeDescription = reader["PatientAddressTypeDescription"].ToString();
                    patientProduct.PatientAddressTypeId = reader["PatientAddressTypeId"].ToString();
                    patientProduct.FeedVolumeInformation = reader["FeedVolumeInformation"].ToString();
                    if (reader["FeedCasesPerMonth"] != null && reader["FeedCasesPerMonth"] != DBNull.Value)
                    {
                        patientProduct.FeedCasesPerMonth = (int)reader["FeedCasesPerMonth"];
                    }
                    if (reader["FeedVolumePer24Hours"] != null && reader["FeedVolumePer24Hours"] != DBNull.Value)
                    {
                        patientProduct.FeedVolumePer24Hours = (int)reader["FeedVolumePer24Hours"];
                    }
                    patientProduct.PlasticProductFrequencyTypeId = reader["PlasticProductFrequencyTypeId"].ToString();
                    patientProduct.PlasticProductFrequencyTypeDescription = reader["PlasticProductFrequencyTypeDescription"].ToString();
                    patientProduct.PlasticProductFrequencyTypeCrmReference = reader["PlasticProductFrequencyTypeCrmReference"].ToString();
                    if (reader["PlasticQuantity"] != null && reader["PlasticQuantity"] != DBNull.Value)
                    {
                        patientProduct.PlasticQuantity = (int)reader["PlasticQuantity"];
                    }
                    patientProduct.ProductListNumber = reader["ProductListNumber"].ToString();
                    patientProduct.ProductSupplierNumber = reader["ProductSupplierNumber"].ToString();
                    patientProduct.ProductIsCytebexProduct = (bool)reader["ProductIsCytebexProduct"];
                    patientProduct.ProductTypeId = reader["ProductTypeId"].ToString();
                    patientProduct.ProductTypeCrmReference = reader["ProductTypeCrmReference"].ToString();
                    if (reader["PumpDeliveryDate"] != null && reader["PumpDeliveryDate"] != DBNull.Value)
                    {
                        patientProduct.PumpDeliveryDate = (DateTime)reader["PumpDeliveryDate"];
                    }
                    if (reader["PumpIsDeliveryRequired"] != null && reader["PumpIsDeliveryRequired"] != DBNull.Value)
                    {
                        patientProduct.PumpIsDeliveryRequired = (bool)reader["PumpIsDeliveryRequired"];
                    }
                    patientProduct.IsAwaitingAcceptance = (bool)reader["IsAwaitingAcceptance"];
                    patientProduct.CrmReference = reader["CrmReference"].ToString();
                    patientProduct.PumpSerialNumber = reader["PumpSerialNumber"].ToString();
                    patientProduct.ProductIsAwaitingRemoval = (bool)reader["ProductIsAwaitingRemoval"];
                    patientProduct.CreatedBy = reader["CreatedBy"].ToString();
                    patientProduct.ModifiedBy = reader["ModifiedBy"].ToString();
                    patientProduct.DateCreated = (DateTime)reader["DateCreated"];
                    patientProduct.DateModified = (DateTime)reader["DateModified"];
                    if (reader["IsProductOnHold"] != null && reader["IsProductOnHold"] != DBNull.Value)
                    {
                        patientProduct.IsProductOnHold = (bool)reader["IsProductOnHold"];
                    }
                    if (reader["PIPCode"] != null && reader["PIPCode"] != DBNull.Value)
                    {
                        patientProduct.PIPCode = reader["PIPCode"].ToString();
                    }
                    // As above, duplicate PatientProductId values in the result throw
                    // ArgumentException from Add.
                    patientProductDictionary.Add(patientProduct.PatientProductId, patientProduct);
                }
            }

            return patientProductDictionary;
        }

        /// <summary>
        /// Mehtod to get the eReg specific data of Patient Products
        /// </summary>
        ///  <param name="patientId">string</param>
        ///  <param name="crmReference">string</param>
        /// <returns>List<PatientProduct></returns>
        public static List<PatientProduct> PatientGetEregSpecificProductsData(string patientId, string crmReference)
        {
            // A list is used here rather than a dictionary, so rows keep the reader's order and a
            // repeated PatientProductId does not throw.
            List<PatientProduct> patientProductDictionary = new List<PatientProduct>();

            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientGetEregSpecificProductsData";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Both filters are optional; with both empty, the procedure is called without
            // parameters.
            if (!string.IsNullOrEmpty(patientId))
            {
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientId);
            }

            if (!string.IsNullOrEmpty(crmReference))
            {
                database.AddInParameter(dbCommand, "@CrmReference", DbType.String, crmReference);
            }



            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Only the fields read below are set; description, category, feed and plastic
                    // fields keep their PatientProduct defaults, so callers must not expect them
                    // on these objects.
                    PatientProduct patientProduct = new PatientProduct();
                    patientProduct.PatientProductId = reader["PatientProductId"].ToString();
                    patientProduct.ProductId = reader["ProductId"].ToString();
                    patientProduct.CrmReference = reader["CrmReference"].ToString();
                    // These two flags, ProductActive, DateCreated and DateModified are cast
                    // without a NULL check, so a NULL in any of them throws InvalidCastException.
                    patientProduct.IsAwaitingAcceptance = (bool)reader["IsAwaitingAcceptance"];
                    patientProduct.ProductIsAwaitingRemoval = (bool)reader["ProductIsAwaitingRemoval"];
                    if (reader["IsProductOnHold"] != null && reader["IsProductOnHold"] != DBNull.Value)
                    {
                        patientProduct.IsProductOnHold = (bool)reader["IsProductOnHold"];
                    }
                    patientProduct.PatientAddressId = reader["PatientAddressId"].ToString();
                    patientProduct.DateCreated = (DateTime)reader["DateCreated"];
                    patientProduct.DateModified = (DateTime)reader["DateModified"];
                    patientProduct.CreatedBy = reader["CreatedBy"].ToString();
                    patientProduct.ModifiedBy = reader["ModifiedBy"].ToString();
                    if (reader["PIPCode"] != null && reader["PIPCode"] != DBNull.Value)
                    {
                        patientProduct.PIPCode = reader["PIPCode"].ToString();
                    }
                    if (reader["PumpIsDeliveryRequired"] != null && reader["PumpIsDeliveryRequired"] != DBNull.Value)
                    {
                        patientProduct.PumpIsDeliveryRequired = (bool)reader["PumpIsDeliveryRequired"];
                    }
                    patientProduct.PumpSerialNumber = reader["PumpSerialNumber"].ToString();
                    // The property is filled from a column named ProductActive, not
                    // IsActiveProduct, so the procedure's column name must stay ProductActive.
                    patientProduct.IsActiveProduct = (bool)reader["ProductActive"];
                    patientProduct.ProductSupplierNumber = reader["ProductSupplierNumber"].ToString();
                    patientProductDictionary.Add(patientProduct);
                }
            }

            return patientProductDictionary;
        }

        /// <summary>
        /// Method to validate if the patient product exists
        /// </summary>
        /// <param name="patientProductSearch"></param>
        /// <returns></returns>
        public static ResponseCode PatientProductCheckExists(PatientProductSearch patientProductSearch)
        {
            // Checks whether a product is already linked to a patient and returns the procedure's
            // verdict as a ResponseCode.
            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientProductCheckExists";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // ProductId and PatientId are always sent; the pump serial number and address narrow
            // the check only when they are non-empty.
            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProductSearch.ProductId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProductSearch.PatientId);
            if (!string.IsNullOrEmpty(patientProductSearch.PumpSerialNumber))
            {
                database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, patientProductSearch.PumpSerialNumber);
            }
            if (!string.IsNullOrEmpty(patientProductSearch.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientProductSearch.PatientAddressId);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {

                // Only the first row is read. Enum.Parse accepts either a member name or a numeric
                // string; an unknown name throws ArgumentException, while a number outside the
                // defined members still parses to an undefined ResponseCode.
                if (reader.Read())
                {
                    // Example: a row whose ResponseCode is "SuccessfullInsert" yields SuccessSave.
                    // Any other parsed code is returned unchanged, and a result with no rows
                    // yields Default.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.SuccessfullInsert)
                    {
                        return ResponseCode.SuccessSave;
                    }

                    // The column is parsed a second time here, so the value returned is the one
                    // already compared above.
                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                }
                else
                {
                    return ResponseCode.Default;
                }
            }

        }

        #endregion

        #region Methods for Patient Save Operations

        /// <summary>
        /// Method to save patient non cytebex product exception
        /// </summary>
        /// <param name="patientNonProduct">patientNonProduct</param>
        /// <param name="userId">userId</param>
        /// <returns>ResponseCode</returns>
        public static ResponseCode PatientNonCytebexProductExceptionSave(PatientNonCytebexProductException patientNonProduct, string userId)
        {
            // Records a product exception for a patient by passing the product id pair, the
            // message and the user to the create procedure.
            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientNonCytebexProductExceptionCreate";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // All five parameters are sent without empty checks, so the procedure receives
            // whatever the entity holds, including null or "".
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientNonProduct.PatientId);
            database.AddInParameter(dbCommand, "@NonCytebexProductId", DbType.String, patientNonProduct.NonCytebexProductId);
            database.AddInParameter(dbCommand, "@CytebexProductId", DbType.String, patientNonProduct.CytebexProductId);
            database.AddInParameter(dbCommand, "@ExceptionMessage", DbType.String, patientNonProduct.ExceptionMessage);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            // The response handling matches PatientProductCheckExists: SuccessfullInsert becomes
            // SuccessSave, other codes pass through, and no row gives Default.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.SuccessfullInsert)
                    {
                        return ResponseCode.SuccessSave;
                    }

                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                }
                else
                {
                    return ResponseCode.Default;
                }
            }
        }

        /// <summary>
        /// Method to save patient product
        /// </summary>
        /// <param name="patientProduct">patientProduct</param>
        /// <param name="userId">userId</param>
        /// <returns>ResponseCode</returns>
        public static ResponseCode PatientProductSave(PatientProduct patientProduct, string userId)
        {
            // Sends one PatientProduct to the save procedure and, when the procedure reports an
            // insert, copies the returned PatientProductId back onto the same object.
            Database database = DatabaseFactory.CreateDatabase();
            string storeProcedureName = "PatientProductSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storeProcedureName);

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // An empty PatientProductId means the parameter is not sent at all. After a
            // SuccessfullInsert response, the id in the result row is written back below.
            if (!string.IsNullOrEmpty(patientProduct.PatientProductId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProduct.PatientProductId);
            }

            // CrmReference, ProductId and PatientId are always sent, even when empty.
            database.AddInParameter(dbCommand, "@CrmReference", DbType.String, patientProduct.CrmReference);
            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProduct.ProductId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProduct.PatientId);

            // Nullable numbers and dates are added only when they hold a value. A product whose
            // FeedCasesPerMonth is null sends no @FeedCasesPerMonth parameter, rather than sending
            // a NULL.
            if (patientProduct.FeedCasesPerMonth.HasValue)
            {
                database.AddInParameter(dbCommand, "@FeedCasesPerMonth", DbType.Int32, patientProduct.FeedCasesPerMonth);
            }

            if (patientProduct.FeedVolumePer24Hours.HasValue)
            {
                database.AddInParameter(dbCommand, "@FeedVolumePer24Hours", DbType.Int32, patientProduct.FeedVolumePer24Hours);
            }

            // Text fields use the same rule on emptiness: "" and null both leave the parameter
            // out.
            if (!string.IsNullOrEmpty(patientProduct.FeedVolumeInformation))
            {
                database.AddInParameter(dbCommand, "@FeedVolumeInformation", DbType.String, patientProduct.FeedVolumeInformation);
            }

            if (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId))
            {
                database.AddInParameter(dbCommand, "@PlasticProductFrequencyTypeId", DbType.String, patientProduct.PlasticProductFrequencyTypeId);
            }

            if (patientProduct.PlasticQuantity.HasValue)
            {
                database.AddInParameter(dbCommand, "@PlasticQuantity", DbType.Int32, patientProduct.PlasticQuantity);
            }

            // The delivery date and delivery flag follow the HasValue rule, the reverse of the
            // NULL checks used when reading them in the searches.
            if (patientProduct.PumpDeliveryDate.HasValue)
            {
                database.AddInParameter(dbCommand, "@PumpDeliveryDate", DbType.DateTime, patientProduct.PumpDeliveryDate);
            }

            if (patientProduct.PumpIsDeliveryRequired.HasValue)
            {
                database.AddInParameter(dbCommand, "@PumpIsDeliveryRequired", DbType.Boolean, patientProduct.PumpIsDeliveryRequired);
            }

            if(!string.IsNullOrEmpty(patientProduct.PumpSerialNumber))
            {
                database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, patientProduct.PumpSerialNumber);
            }

            if(!string.IsNullOrEmpty(patientProduct.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientProduct.PatientAddressId);
            }

            // ProductTypeId, IsAwaitingAcceptance and the user id are sent on every call, whatever
            // their values.
            database.AddInParameter(dbCommand, "@ProductTypeId", DbType.String, patientProduct.ProductTypeId);
            database.AddInParameter(dbCommand, "@IsAwaitingAcceptance", DbType.Boolean, patientProduct.IsAwaitingAcceptance);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            // Only this field is passed through DataProviderBase.EncryptPatientData before it is
            // sent, and only when it is non-empty; every other field goes to the procedure as
            // plain parameter values. None of the search methods in this class read this column
            // back.
            if (!string.IsNullOrEmpty(patientProduct.AdditionalPumpDeliveryReason))
            {
                database.AddInParameter(dbCommand, "@AdditionalPumpDeliveryReason", DbType.String, DataProviderBase.EncryptPatientData(patientProduct.AdditionalPumpDeliveryReason));
            }

            // The reader is read once, and the ResponseCode column decides what is returned.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The PatientProductId column is read only in the SuccessfullInsert case, so
                    // the procedure has to include it in that result row. For every other code the
                    // caller's object keeps the id it came in with.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.SuccessfullInsert)
                    {
                        // Writing the id back changes the caller's object in place, so a caller
                        // that saves the same object twice sends the new @PatientProductId on the
                        // second call.
                        patientProduct.PatientProductId = reader["PatientProductId"].ToString();
                        return ResponseCode.SuccessSave;
                    }

                     // Non-insert codes are parsed and returned unchanged; an unrecognised code
                     // name throws ArgumentException from Enum.Parse.
                     return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                       
                }
                else
                {
                    // An empty result set gives Default, which callers must not treat as a
                    // successful save.
                    return ResponseCode.Default;
                }
            }
        }

        #endregion
    }
}

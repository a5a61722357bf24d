/*
 * Reads lookup tables from stored procedures into dictionaries keyed by each row's id, and also
 * gets, saves and deletes nurse form types. Every method is static and makes its own Database from
 * DatabaseFactory's default configuration. It builds a stored-procedure command, applies the
 * shared timeout from UtilityHelper.SetCommandTimeout when that value is non-zero, executes it and
 * maps result columns by name onto entity objects. Methods share no state, so they can be called
 * in any order. Nurse form type audit names pass through DecryptUserData before they reach the
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using Role = GalteTec.Client.Cytebex.ERegistration.Common.Entity.RoleData;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {

        /// <summary>
        /// Runs UserSubmissionStatusSearch with no parameters and returns one entry per row, keyed
        /// by the id column's string form. If there are no rows, the result is an empty dictionary,
        /// not null.
        /// </summary>
        public static Dictionary<string, UserSubmissionStatus> UserSubmissionStatusSearch()
        {
            Dictionary<string, UserSubmissionStatus> dic = new Dictionary<string, UserSubmissionStatus>();

            // CreateDatabase with no name resolves the default database from configuration, so
            // every method here targets the same configured connection.
            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "UserSubmissionStatusSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            // A timeout of 0 means no value is configured, and the provider's default timeout
            // stays in place. For example, if SetCommandTimeout is 120, the command may run for
            // 120 seconds before it fails.
            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            // The using block disposes the reader, which releases it and its connection even if
            // mapping a row throws part way through.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    UserSubmissionStatus action = new UserSubmissionStatus();
                    // Calling ToString on a DBNull column gives an empty string, so NULL text
                    // columns become "" here, never null.
                    action.UserSubmissionStatusDescription = dataReader["UserSubmissionStatusDescription"].ToString();
                    action.UserSubmissionStatusId = dataReader["UserSubmissionStatusId"].ToString();
                    action.UserSubmissionStatusShortcode = dataReader["UserSubmissionStatusShortcode"].ToString();
                    // Dictionary.Add throws ArgumentException if two rows share an id, so the
                    // procedure must return unique ids or the whole load fails.
                    dic.Add(action.UserSubmissionStatusId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads the email validation patterns from EmailAddressValidationRegExSearch, keyed by
        /// EmailValidationRegExId. Each entry keeps its page and field short codes along with the
        /// pattern text, so callers can pick the pattern for a given form field.
        /// </summary>
        public static Dictionary<string, EmailValidationRegEx> EmailAddressValidationRegExSearch()
        {
            Dictionary<string, EmailValidationRegEx> dic = new Dictionary<string, EmailValidationRegEx>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "EmailAddressValidationRegExSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    EmailValidationRegEx action = new EmailValidationRegEx();
                    action.EmailValidationRegExId = dataReader["EmailValidationRegExId"].ToString();
                    action.PageNameShortCode = dataReader["PageNameShortCode"].ToString();
                    action.FieldNameShortCode = dataReader["FieldNameShortCode"].ToString();
                    action.DomainNameDescription = dataReader["DomainNameDescription"].ToString();
                    // The pattern is stored as plain text and is not compiled or checked here. A
                    // malformed pattern only shows up when a caller builds a Regex from it.
                    action.RegExPattern = dataReader["RegExPattern"].ToString();
                    // The direct bool cast throws InvalidCastException if IsActive comes back
                    // NULL. Inactive rows are kept in the result, so callers have to filter on
                    // IsActive themselves.
                    action.IsActive = (bool)dataReader["IsActive"];
                    dic.Add(action.EmailValidationRegExId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads the patient data comparison settings, keyed by PatientDataComparisonConfigId. Each
        /// row links a patient submission status id to a set of boolean switches that say which
        /// sections are compared or shown.
        /// </summary>
        public static Dictionary<string, PatientDataComparisonConfig> PatientDataComparisonConfigSearch()
        {
            Dictionary<string, PatientDataComparisonConfig> dic = new Dictionary<string, PatientDataComparisonConfig>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "PatientDataComparisonConfigSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PatientDataComparisonConfig action = new PatientDataComparisonConfig();
                    action.PatientDataComparisonConfigId = dataReader["PatientDataComparisonConfigId"].ToString();
                    // This status id is kept as a string like the other ids, so lookups against it
                    // must use the same string form the database returns.
                    action.PatientSubmissionStatusId = dataReader["PatientSubmissionStatusId"].ToString();
                    // Each of these boolean casts needs a non-NULL bit column. A NULL in any of
                    // them stops the whole load with an exception.
                    action.IsEnabledComparison = (bool)dataReader["IsEnabledComparison"];
                    action.IsShowPatientDetails = (bool)dataReader["IsShowPatientDetails"];
                    action.IsShowAddtnAddresses = (bool)dataReader["IsShowAddtnAddresses"];
                    action.IsShowFeeds = (bool)dataReader["IsShowFeeds"];
                    action.IsShowPlasticsAncillaries = (bool)dataReader["IsShowPlasticsAncillaries"];
                    action.IsShowRegistrationInfo = (bool)dataReader["IsShowRegistrationInfo"];
                    action.IsActive = (bool)dataReader["IsActive"];
                    dic.Add(action.PatientDataComparisonConfigId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads product categories keyed by ProductCategoryId. Each category carries its parent
        /// ProductTypeId, so it can be matched against the dictionary from ProductTypeSearch.
        /// </summary>
        public static Dictionary<string,ProductCategory> ProductCategorySearch()
        {
            Dictionary<string,ProductCategory> dic = new Dictionary<string,ProductCategory>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "ProductCategorySearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ProductCategory action = new ProductCategory();
                    action.ProductCategoryDescription = dataReader["ProductCategoryDescription"].ToString();
                    action.ProductCategoryId = dataReader["ProductCategoryId"].ToString();
                    action.ProductCategoryShortcode = dataReader["ProductCategoryShortcode"].ToString();
                    action.ProductTypeId = dataReader["ProductTypeId"].ToString();
                    // CrmReference is trimmed and lower-cased with the current culture, so " ABC "
                    // becomes "abc". Any value compared against it must be normalised the same
                    // way, and a NULL column becomes "".
                    action.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    action.IsActive = (bool)dataReader["IsActive"];
                    dic.Add(action.ProductCategoryId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads product types keyed by ProductTypeId. Unlike categories, no IsActive flag is read,
        /// so every returned row is included with no active state attached.
        /// </summary>
        public static Dictionary<string, ProductType> ProductTypeSearch()
        {
            Dictionary<string,ProductType> dic = new Dictionary<string,ProductType>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "ProductTypeSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ProductType action = new ProductType();
                    action.ProductTypeDescription = dataReader["ProductTypeDescription"].ToString();
                    action.ProductTypeId = dataReader["ProductTypeId"].ToString();
                    action.ProductTypeShortcode = dataReader["ProductTypeShortcode"].ToString();
                    // Same trim and lower-case normalisation as the other CrmReference columns, so
                    // references from types, categories, sub-categories and frequency types can be
                    // compared directly.
                    action.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    dic.Add(action.ProductTypeId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads product frequency types keyed by ProductFrequencyTypeId, including an optional
        /// sequence number that callers can sort on.
        /// </summary>
        public static Dictionary<string, ProductFrequencyType> ProductFrequencyTypeSearch()
        {
            Dictionary<string, ProductFrequencyType> dic = new Dictionary<string,ProductFrequencyType>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "ProductFrequencyTypeSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ProductFrequencyType action = new ProductFrequencyType();
                    action.ProductFrequencyTypeDescription = dataReader["ProductFrequencyTypeDescription"].ToString();
                    action.ProductFrequencyTypeId = dataReader["ProductFrequencyTypeId"].ToString();
                    action.ProductFrequencyTypeShortcode = dataReader["ProductFrequencyTypeShortcode"].ToString();
                    action.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    // SequenceNo may be NULL, and a NULL column arrives as DBNull.Value, not null.
                    // When it is NULL, the property is left at whatever default the entity gives
                    // it. The int unbox only works if the column is a 32-bit integer.
                    if (dataReader["SequenceNo"] != null && dataReader["SequenceNo"] != System.DBNull.Value)
                    {
                        action.SequenceNo = (int)dataReader["SequenceNo"];
                    }  
                    dic.Add(action.ProductFrequencyTypeId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads product sub-categories keyed by ProductSubCategoryId. Each row holds both its
        /// parent category id and its product type id, so it can be joined to either of those
        /// dictionaries without an extra lookup.
        /// </summary>
        public static Dictionary<string, ProductSubCategory> ProductSubCategorySearch()
        {
            Dictionary<string,ProductSubCategory> dic = new Dictionary<string,ProductSubCategory>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "ProductSubCategorySearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ProductSubCategory action = new ProductSubCategory();
                    action.ProductSubCategoryDescription = dataReader["ProductSubCategoryDescription"].ToString();
                    action.ProductSubCategoryId = dataReader["ProductSubCategoryId"].ToString();
                    action.ProductSubCategoryShortcode = dataReader["ProductSubCategoryShortcode"].ToString();
                    action.ProductCategoryId = dataReader["ProductCategoryId"].ToString();
                    action.ProductTypeId = dataReader["ProductTypeId"].ToString();
                    action.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    dic.Add(action.ProductSubCategoryId, action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads roles keyed by RoleId. Role is the alias for RoleData declared in the using list.
        /// </summary>
        public static Dictionary<string,Role> RoleSearch()
        {
            Dictionary<string,Role> dic = new Dictionary<string,Role>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "RoleSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    Role action = new Role();
                    action.RoleDescription = dataReader["RoleDescription"].ToString();
                    action.RoleId = dataReader["RoleId"].ToString();
                    action.RoleShortcode = dataReader["RoleShortcode"].ToString();
                    dic.Add(action.RoleId,action);
                }
            }
            return dic;
        }

        /// <summary>
        /// Loads patient types keyed by PatientTypeId, with description and short code only.
        /// </summary>
        public static Dictionary<string,PatientType> PatientTypeSearch()
        {
            Dictionary<string,PatientType> dic = new Dictionary<string,PatientType>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "PatientTypeSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PatientType action = new PatientType();
                    action.PatientTypeDescription = dataReader["PatientTypeDescription"].ToString();
                    action.PatientTypeId = dataReader["PatientTypeId"].ToString();
                    action.PatientTypeShortcode = dataReader["PatientTypeShortcode"].ToString();
                    dic.Add(action.PatientTypeId,action);
                }
            }
            return dic;
        }

        #region NurseFormType

        public static NurseFormType NurseFormTypeGet(string nurseFormTypeId)
        {
            NurseFormType nurseFormType = null;
            if (!string.IsNullOrEmpty(nurseFormTypeId))
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "NurseFormTypeSearch";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                int cmdTimeOut = default(int);
                cmdTimeOut = UtilityHelper.SetCommandTimeout;
                if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

                // Uses the same procedure as the search method, and the id parameter narrows the
                // result to one type.
                db.AddInParameter(dbCommand, "@nurseFormTypeId", DbType.String, nurseFormTypeId);
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    // Uses if rather than while, so any rows after the first are ignored.
                    if (dataReader.Read())
                    {
                        nurseFormType = new NurseFormType();
                        nurseFormType.NurseFormTypeDescription = dataReader["NurseFormTypeDescription"].ToString();
                        nurseFormType.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                        nurseFormType.NurseFormTypeShortcode = dataReader["NurseFormTypeShortcode"].ToString();
                        nurseFormType.CreatedBy = dataReader["CreatedBy"].ToString();
                        nurseFormType.ModifiedBy = dataReader["ModifiedBy"].ToString();
                        // Both date casts need non-NULL datetime columns, or an
                        // InvalidCastException ends the call.
                        nurseFormType.DateCreated = (DateTime)dataReader["DateCreated"];
                        nurseFormType.DateModified = (DateTime)dataReader["DateModified"];
                        // The name columns are converted with ToString first, so a NULL name
                        // reaches DecryptUserData as an empty string.
                        nurseFormType.CreatedByFirstName = DecryptUserData(dataReader["CreatedByFirstName"].ToString());
                        nurseFormType.CreatedByLastName = DecryptUserData(dataReader["CreatedByLastName"].ToString());
                        nurseFormType.ModifiedByFirstName = DecryptUserData(dataReader["ModifiedByFirstName"].ToString());
                        nurseFormType.ModifiedByLastName = DecryptUserData(dataReader["ModifiedByLastName"].ToString());
                        nurseFormType.IsActive = (bool)dataReader["IsActive"];
                    }
                }
            }
            return nurseFormType;
        }

        public static Dictionary<string, NurseFormType> NurseFormTypeSearch(bool? isActive)
        {
            Dictionary<string, NurseFormType> nurseFormTypes = new Dictionary<string, NurseFormType>();

            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormTypeSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            // When isActive has no value, the parameter is left out entirely, not sent as NULL, so
            // the procedure's own default for it applies.
            if (isActive.HasValue)
            {
                db.AddInParameter(dbCommand, "@isActive", DbType.Boolean, isActive);
            }

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    NurseFormType nurseFormType = new NurseFormType();
                    nurseFormType.NurseFormTypeDescription = dataReader["NurseFormTypeDescription"].ToString();
                    nurseFormType.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                    nurseFormType.NurseFormTypeShortcode = dataReader["NurseFormTypeShortcode"].ToString();
                    nurseFormType.CreatedBy = dataReader["CreatedBy"].ToString();
                    nurseFormType.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    nurseFormType.DateCreated = (DateTime)dataReader["DateCreated"];
                    nurseFormType.DateModified = (DateTime)dataReader["DateModified"];
                    nurseFormType.CreatedByFirstName = DecryptUserData(dataReader["CreatedByFirstName"].ToString());
                    nurseFormType.CreatedByLastName = DecryptUserData(dataReader["CreatedByLastName"].ToString());
                    nurseFormType.ModifiedByFirstName = DecryptUserData(dataReader["ModifiedByFirstName"].ToString());
                    nurseFormType.ModifiedByLastName = DecryptUserData(dataReader["ModifiedByLastName"].ToString());
                    nurseFormType.IsActive = (bool)dataReader["IsActive"];
                    // IsSystemRecord is mapped only in this method, so entities returned by
                    // NurseFormTypeGet leave it at its default.
                    nurseFormType.IsSystemRecord = (bool)dataReader["IsSystemRecord"];
                    nurseFormTypes.Add(nurseFormType.NurseFormTypeId, nurseFormType);
                }
            }
            return nurseFormTypes;
        }

        /// <summary>
        /// Inserts or updates a nurse form type and returns the ResponseCode from the procedure's
        /// first result row. On success, it writes the id from that row back onto the object that
        /// was passed in, so a caller saving a new type gets the assigned id on its own instance.
        /// </summary>
        public static ResponseCode NurseFormTypeSave(NurseFormType nurseFormType, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormTypeSave";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            // An empty id leaves @NurseFormTypeId out of the call, and that absence is how the
            // procedure receives a new record, not an update.
            if (!string.IsNullOrEmpty(nurseFormType.NurseFormTypeId))
            {
                db.AddInParameter(dbCommand, "@NurseFormTypeId", DbType.String, nurseFormType.NurseFormTypeId);
            }
            db.AddInParameter(dbCommand, "@NurseFormTypeDescription", DbType.String, nurseFormType.NurseFormTypeDescription);
            db.AddInParameter(dbCommand, "@NurseFormTypeShortcode", DbType.String, nurseFormType.NurseFormTypeShortcode);
            db.AddInParameter(dbCommand, "@IsActive", DbType.String, nurseFormType.IsActive);
            db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            ResponseCode responseCode;
            // The procedure is expected to return one row whose ResponseCode column holds a
            // ResponseCode name or number. Enum.Parse accepts either form, and it throws
            // ArgumentException for an empty or unknown value.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    responseCode = (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    if (responseCode == ResponseCode.Success)
                    {
                        // For example, a caller that passes a type with an empty id and gets
                        // Success back finds NurseFormTypeId filled in from the result row.
                        nurseFormType.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // On any non-success code, the object passed in is left unchanged and the
                        // parsed code is returned to the caller.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // If the procedure returns no row, the outcome is reported as GeneralError,
                    // not as an exception.
                    return ResponseCode.GeneralError;
                }
            }
        }

        /// <summary>
        /// Runs NurseFormTypeDelete with ExecuteNonQuery and returns nothing. The affected-row
        /// count is discarded, so the caller cannot tell whether a row was removed, and procedure
        /// errors reach it only as exceptions.
        /// </summary>
        public static void NurseFormTypeDelete(string nurseFormTypeId, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormTypeDelete";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if (cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;

            if (!string.IsNullOrEmpty(nurseFormTypeId) && !string.IsNullOrEmpty(userId))
            {
                db.AddInParameter(dbCommand, "@NurseFormTypeId", DbType.String, nurseFormTypeId);
                db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            db.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region NurseFormPriorityType

        /// <summary>
        /// Loads nurse form priority types keyed by NurseFormPriorityTypeId, with description and
        /// short code only. It reads no active flag or audit columns, unlike NurseFormTypeSearch.
        /// </summary>
        public static Dictionary<string, NurseFormPriorityType> NurseFormPriorityTypeSearch()
        {
            Dictionary<string,NurseFormPriorityType> dic = new Dictionary<string,NurseFormPriorityType>();

            Database db = DatabaseFactory.CreateDatabase();

            string sqlCommand = "NurseFormPriorityTypeSearch";

            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

            int cmdTimeOut = default(int);
            cmdTimeOut = UtilityHelper.SetCommandTimeout;
            if(cmdTimeOut != 0) dbCommand.CommandTimeout = cmdTimeOut;
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    NurseFormPriorityType action = new NurseFormPriorityType();
                    action.NurseFormPriorityTypeDescription = dataReader["NurseFormPriorityTypeDescription"].ToString();
                    action.NurseFormPriorityTypeId = dataReader["NurseFormPriorityTypeId"].ToString();
                    action.NurseFormPriorityTypeShortcode = dataReader["NurseFormPriorityTypeShortcode"].ToString();
                    dic.Add(action.NurseFormPriorityTypeId, action);
                }
            }
            return dic;
        }

        #endregion

    }
}

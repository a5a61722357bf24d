/*
 * Reads and writes lookup reference data through stored procedures, using the Enterprise Library
 * data access block. Each method makes a fresh Database from the default configuration and builds
 * a stored-procedure command. It applies the configured timeout when that is non-zero, adds any
 * parameters, executes the command and maps the rows onto entity objects. Search methods return
 * dictionaries keyed by each row's id, Get methods return one object or null, and Save and Delete
 * methods send values to the database. The methods share no state between calls, and each one
 * reads the timeout setting again when it runs.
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
    public partial class LookupDataProvider : DataProviderBase
    {
        #region ActiveStatus
        /// <summary>
        /// Searches Active Status based on specified parameters.
        /// </summary>
        /// <returns>Collection of Active Status.</returns>
        public static Dictionary<string, ActiveStatus> ActiveStatusSearch()
        {
            // Keyed by ActiveStatusId as read from each row; because Add is used, two rows with
            // the same id make the method throw ArgumentException instead of replacing the first,
            // so the procedure must return unique ids.
            Dictionary<string, ActiveStatus> activeStatusCollection = new Dictionary<string, ActiveStatus>();
            // CreateDatabase with no name resolves the default database from the Enterprise
            // Library configuration, so every method here uses the same configured database; a new
            // Database is created per call and nothing is cached.
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("ActiveStatusSearch");

            // The timeout is read on every call; a value of 0 means no timeout is set here and the
            // command keeps its provider default, while for example 120 lets the procedure run up
            // to 120 seconds before timing out.
            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            // The using block disposes the reader even if mapping a row throws, which releases the
            // connection the reader holds open until then.
            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    ActiveStatus activeStatusTemp = new ActiveStatus();
                    // Reading by column name and calling ToString turns a DBNull value into an
                    // empty string, so these string properties are never null even when the column
                    // is NULL.
                    activeStatusTemp.ActiveStatusDescription = reader["ActiveStatusDescription"].ToString();
                    activeStatusTemp.ActiveStatusId = reader["ActiveStatusId"].ToString();
                    activeStatusTemp.ActiveStatusShortcode = reader["ActiveStatusShortcode"].ToString();
                    // The dictionary lets callers look up a status directly by its id string, e.g.
                    // collection["3"] for the row whose ActiveStatusId is 3.
                    activeStatusCollection.Add(activeStatusTemp.ActiveStatusId, activeStatusTemp);
                }
            }

            return activeStatusCollection;
        }
        #endregion

        #region AddressType
        /// <summary>
        /// Gets the Address Type.
        /// </summary>
        /// <param name="addressTypeId">The address type id.</param>
        /// <returns>An Address Type object.</returns>
        public static AddressType AddressTypeGet(string addressTypeId)
        {
            // Stays null when the id is null or empty, in which case no database call is made, and
            // also when the procedure returns no row; callers must check for null.
            AddressType addressType = null;

            if (!string.IsNullOrEmpty(addressTypeId))
            {
                Database appDatabase = DatabaseFactory.CreateDatabase();
                // The single-record lookup reuses the AddressTypeSearch procedure and narrows it
                // with the id parameter rather than calling a separate Get procedure.
                DbCommand appGetCommand = appDatabase.GetStoredProcCommand("AddressTypeSearch");

                int commandTimeout = UtilityHelper.SetCommandTimeout;

                if (commandTimeout != 0)
                {
                    appGetCommand.CommandTimeout = commandTimeout;
                }

                appDatabase.AddInParameter(appGetCommand, "@addressTypeId", DbType.String, addressTypeId);

                using (IDataReader reader = appDatabase.ExecuteReader(appGetCommand))
                {
                    // If is used rather than while, so only the first row is mapped and any
                    // further rows are ignored.
                    if (reader.Read())
                    {
                        addressType = new AddressType();
                        addressType.AddressTypeDescription = reader["AddressTypeDescription"].ToString();
                        addressType.AddressTypeId = reader["AddressTypeId"].ToString();
                        addressType.AddressTypeShortcode = reader["AddressTypeShortcode"].ToString();

                        addressType.CreatedBy = reader["CreatedBy"].ToString();
                        addressType.ModifiedBy = reader["ModifiedBy"].ToString();
                        // These are direct casts, so a NULL DateCreated or DateModified arrives as
                        // DBNull and throws InvalidCastException; the same holds for IsActive
                        // below, so the procedure must return non-null values in these columns.
                        addressType.DateCreated = (DateTime)reader["DateCreated"];
                        addressType.DateModified = (DateTime)reader["DateModified"];
                        // The four name columns go through DecryptUserData from the base class
                        // before being stored, while the CreatedBy and ModifiedBy ids above are
                        // copied as read.
                        addressType.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                        addressType.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                        addressType.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                        addressType.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                        addressType.IsActive = (bool)reader["IsActive"];
                    }
                }
            }
            return addressType;
        }

        /// <summary>
        /// Searches Address Type based on specified parameters.
        /// </summary>
        /// <returns>Collection of Address Type.</returns>
        public static Dictionary<string, AddressType> AddressTypeSearch(bool? isActive)
        {
            // Starts empty and is returned empty when the procedure yields no rows, so callers get
            // an empty dictionary and never null.
            Dictionary<string, AddressType> addressTypeCollection = new Dictionary<string, AddressType>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("AddressTypeSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            // When isActive is null no @isActive parameter is added, so the procedure's own
            // default applies; passing true or false sends that value so the procedure can filter
            // on it.
            if (isActive != null)
            {
                appDatabase.AddInParameter(appSearchCommand, "@isActive", DbType.Boolean, isActive);
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    AddressType addressTypeTemp = new AddressType();
                    addressTypeTemp.AddressTypeDescription = reader["AddressTypeDescription"].ToString();
                    addressTypeTemp.AddressTypeId = reader["AddressTypeId"].ToString();
                    addressTypeTemp.AddressTypeShortcode = reader["AddressTypeShortcode"].ToString();

                    addressTypeTemp.CreatedBy = reader["CreatedBy"].ToString();
                    addressTypeTemp.ModifiedBy = reader["ModifiedBy"].ToString();
                    addressTypeTemp.DateCreated = (DateTime)reader["DateCreated"];
                    addressTypeTemp.DateModified = (DateTime)reader["DateModified"];
                    addressTypeTemp.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                    addressTypeTemp.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                    addressTypeTemp.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                    addressTypeTemp.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                    addressTypeTemp.IsActive = (bool)reader["IsActive"];
                    // IsSystemRecord is mapped here but not in AddressTypeGet, so an object
                    // returned by AddressTypeGet keeps that property's default value.
                    addressTypeTemp.IsSystemRecord = (bool)reader["IsSystemRecord"];

                    // Keyed by AddressTypeId; a repeated id throws ArgumentException and ends the
                    // search with no result.
                    addressTypeCollection.Add(addressTypeTemp.AddressTypeId, addressTypeTemp);
                }
            }

            return addressTypeCollection;
        }

        /// <summary>
        /// Saves Address Type.
        /// </summary>
        /// <param name="addressType">An Address Type object.</param>
        /// <param name="userId">userId.</param>
        /// <returns>Response code of the save.</returns>
        public static ResponseCode AddressTypeSave(AddressType addressType, string userId)
        {
            // The method returns the procedure's response code instead of throwing for business
            // outcomes, and on success it also updates the passed-in object.
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSaveCommand = appDatabase.GetStoredProcCommand("AddressTypeSave");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSaveCommand.CommandTimeout = commandTimeout;
            }

            // A null or empty AddressTypeId sends no @AddressTypeId parameter at all, so the
            // procedure sees the record without an id; the id it produces is read back below on
            // success.
            if (!string.IsNullOrEmpty(addressType.AddressTypeId))
            {
                appDatabase.AddInParameter(appSaveCommand, "@AddressTypeId", DbType.String, addressType.AddressTypeId);
            }

            appDatabase.AddInParameter(appSaveCommand, "@AddressTypeDescription", DbType.String, addressType.AddressTypeDescription);
            appDatabase.AddInParameter(appSaveCommand, "@AddressTypeShortcode", DbType.String, addressType.AddressTypeShortcode);
            appDatabase.AddInParameter(appSaveCommand, "@IsActive", DbType.String, addressType.IsActive);
            // The acting user's id is sent with every save so the procedure can fill in the audit
            // columns that AddressTypeGet later reads back as CreatedBy and ModifiedBy.
            appDatabase.AddInParameter(appSaveCommand, "@UserId", DbType.String, userId);

            // ExecuteReader is used rather than ExecuteNonQuery because the procedure reports its
            // outcome as a result row with ResponseCode and AddressTypeId columns.
            using (IDataReader reader = appDatabase.ExecuteReader(appSaveCommand))
            {
                if (reader.Read())
                {
                    // Enum.Parse accepts either a member name or a numeric string for
                    // ResponseCode; text that is neither throws ArgumentException, so the
                    // procedure must return one of these forms.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // On success the id returned by the procedure is written into the caller's
                        // object, so after saving a new address type the same instance carries its
                        // new id.
                        addressType.AddressTypeId = reader["AddressTypeId"].ToString();
                        return ResponseCode.Success;
                    }

                    // Any other code is returned as parsed and the object's id is left as it was.
                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                }

                // ResponseCode.None is returned only when the procedure produced no result row at
                // all.
                return ResponseCode.None;
            }
        }

        /// <summary>
        /// AddressTypeDelete.
        /// </summary>
        /// <param name="addressTypeId">addressTypeId.</param>
        /// <param name="userId">userId</param>
        public static void AddressTypeDelete(string addressTypeId, string userId)
        {
            // Delete returns nothing; any error raised by the procedure or the connection reaches
            // the caller as an exception.
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appDeleteCommand = appDatabase.GetStoredProcCommand("AddressTypeDelete");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appDeleteCommand.CommandTimeout = commandTimeout;
            }

            if (!string.IsNullOrEmpty(addressTypeId) && !string.IsNullOrEmpty(userId))
            {
                appDatabase.AddInParameter(appDeleteCommand, "@AddressTypeId", DbType.String, addressTypeId);
                appDatabase.AddInParameter(appDeleteCommand, "@UserId", DbType.String, userId);
            }

            // ExecuteNonQuery discards the affected-row count, so the caller cannot tell from this
            // method whether a row was removed.
            appDatabase.ExecuteNonQuery(appDeleteCommand);
        }
        #endregion

        #region CarerType
        /// <summary>
        /// Searches Carer Type based on specified parameters.
        /// </summary>
        /// <returns>Collection of Carer Type.</returns>
        public static Dictionary<string, CarerType> CarerTypeSearch()
        {
            // Carer types are returned without audit columns or an active filter, so every row the
            // procedure returns is included.
            Dictionary<string, CarerType> carerTypeCollection = new Dictionary<string, CarerType>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("CarerTypeSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    CarerType carerTypeTemp = new CarerType();
                    carerTypeTemp.CarerTypeDescription = reader["CarerTypeDescription"].ToString();
                    carerTypeTemp.CarerTypeId = reader["CarerTypeId"].ToString();
                    carerTypeTemp.CarerTypeShortcode = reader["CarerTypeShortcode"].ToString();
                    // CrmReference is trimmed and lower-cased here, e.g. " ABC-12 " becomes
                    // "abc-12", so code comparing against this value must use the same trimmed
                    // lower-case form; ContractSearch stores its CrmReference unchanged.
                    carerTypeTemp.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    // Keyed by CarerTypeId; duplicate ids throw ArgumentException.
                    carerTypeCollection.Add(carerTypeTemp.CarerTypeId, carerTypeTemp);
                }
            }

            return carerTypeCollection;

        }
        #endregion

        #region GPTrust
        /// <summary>
        /// Searches GP based on specified parameters.
        /// </summary>
        /// <returns>Collection of Trust Id, Trust Name, Is Linked Surgery.</returns>
        public static Dictionary<string, GPTrust> GPTrustSearch()
        {
            // Keyed by GPId, so each GP can appear only once; a result with the same GPId on two
            // rows, for example one per trust, makes Add throw.
            Dictionary<string, GPTrust> gpCollection = new Dictionary<string, GPTrust>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("GPTrustSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    GPTrust gpTemp = new GPTrust();
                    gpTemp.GPId = reader["GPId"].ToString();
                    gpTemp.TrustId = reader["TrustId"].ToString();
                    // The IsLinkSurgeries column is stored as text in IsLinkedSugery rather than
                    // cast to bool, so a NULL value becomes an empty string instead of throwing.
                    gpTemp.IsLinkedSugery = reader["IsLinkSurgeries"].ToString();
                    gpTemp.TrustName = reader["TrustName"].ToString();
                    gpCollection.Add(gpTemp.GPId, gpTemp);
                }
            }

            return gpCollection;
        }
        #endregion

        #region Contract
        /// <summary>
        /// Searches Contract based on specified parameters.
        /// </summary>
        /// <returns>Collection of Contract basic details.</returns>
        public static Dictionary<string, Contract> ContractSearch()
        {
            // Only the contract's name, id and CrmReference are mapped; other columns the
            // procedure returns are not read.
            Dictionary<string, Contract> contractCollection = new Dictionary<string, Contract>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("ContractSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    Contract contractTemp = new Contract();
                    contractTemp.ContractName = reader["ContractName"].ToString();
                    contractTemp.ContractId = reader["ContractId"].ToString();
                    // Stored exactly as read, without the trimming and lower-casing applied to
                    // CarerType.CrmReference.
                    contractTemp.CrmReference = reader["CrmReference"].ToString();
                    // Keyed by ContractId; a repeated id throws ArgumentException.
                    contractCollection.Add(contractTemp.ContractId, contractTemp);
                }
            }

            return contractCollection;
        }
        #endregion

        #region SystemNotificationCategory
        /// <summary>
        /// Searches SystemNotificationCategory based on specified parameters.
        /// </summary>
        /// <returns>Collection of SystemNotificationCategory.</returns>
        public static Dictionary<string, SystemNotificationCategory> SystemNotificationCategorySearch()
        {
            // Returns every category the procedure yields, with no filter parameters, keyed by
            // category id.
            Dictionary<string, SystemNotificationCategory> systemNotificationCategoryCollection = new Dictionary<string, SystemNotificationCategory>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("SystemNotificationCategorySearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    SystemNotificationCategory systemNotificationCategoryTemp = new SystemNotificationCategory();
                    systemNotificationCategoryTemp.SystemNotificationCategoryDescription = reader["SystemNotificationCategoryDescription"].ToString();
                    systemNotificationCategoryTemp.SystemNotificationCategoryId = reader["SystemNotificationCategoryId"].ToString();
                    systemNotificationCategoryTemp.SystemNotificationCategoryShortcode = reader["SystemNotificationCategoryShortcode"].ToString();
                    // Duplicate category ids make Add throw ArgumentException.
                    systemNotificationCategoryCollection.Add(systemNotificationCategoryTemp.SystemNotificationCategoryId, systemNotificationCategoryTemp);
                }
            }

            return systemNotificationCategoryCollection;
        }
        #endregion

        #region SystemNotificationType
        /// <summary>
        /// Searches SystemNotificationType based on specified parameters.
        /// </summary>
        /// <returns>Collection of SystemNotificationType.</returns>
        public static Dictionary<string, SystemNotificationType> SystemNotificationTypeSearch()
        {
            // Same shape as the category search: no parameters, and rows are mapped to
            // description, id and shortcode only.
            Dictionary<string, SystemNotificationType> systemNotificationTypeCollection = new Dictionary<string, SystemNotificationType>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("SystemNotificationTypeSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    SystemNotificationType systemNotificationTypeTemp = new SystemNotificationType();
                    systemNotificationTypeTemp.SystemNotificationTypeDescription = reader["SystemNotificationTypeDescription"].ToString();
                    systemNotificationTypeTemp.SystemNotificationTypeId = reader["SystemNotificationTypeId"].ToString();
                    systemNotificationTypeTemp.SystemNotificationTypeShortcode = reader["SystemNotificationTypeShortcode"].ToString();
                    // Keyed by SystemNotificationTypeId; duplicate ids throw.
                    systemNotificationTypeCollection.Add(systemNotificationTypeTemp.SystemNotificationTypeId, systemNotificationTypeTemp);
                }
            }

            return systemNotificationTypeCollection;
        }
        #endregion

        #region SystemNotificationContact
        /// <summary>
        /// Gets the SystemNotificationContact.
        /// </summary>
        /// <param name="systemNotificationContactId">The system notification contact id.</param>
        /// <returns>An SystemNotificationContact object.</returns>
        public static SystemNotificationContact SystemNotificationContactGet(string systemNotificationContactId)
        {
            // Null is returned for a null or empty id without touching the database, and also when
            // no row matches.
            SystemNotificationContact systemNotificationContact = null;

            if (!string.IsNullOrEmpty(systemNotificationContactId))
            {
                Database appDatabase = DatabaseFactory.CreateDatabase();
                // Reuses the SystemNotificationContactSearch procedure, narrowed by the id
                // parameter, and maps only the first row.
                DbCommand appGetCommand = appDatabase.GetStoredProcCommand("SystemNotificationContactSearch");

                int commandTimeout = UtilityHelper.SetCommandTimeout;

                if (commandTimeout != 0)
                {
                    appGetCommand.CommandTimeout = commandTimeout;
                }

                appDatabase.AddInParameter(appGetCommand, "@systemNotificationContactId", DbType.String, systemNotificationContactId);

                using (IDataReader reader = appDatabase.ExecuteReader(appGetCommand))
                {
                    if (reader.Read())
                    {
                        systemNotificationContact = new SystemNotificationContact();
                        systemNotificationContact.ContactInfo = reader["ContactInfo"].ToString();
                        systemNotificationContact.SystemNotificationContactId = reader["SystemNotificationContactId"].ToString();
                        systemNotificationContact.Type = reader["Type"].ToString();

                        systemNotificationContact.CreatedBy = reader["CreatedBy"].ToString();
                        systemNotificationContact.ModifiedBy = reader["ModifiedBy"].ToString();
                        // DBNull in DateCreated, DateModified or IsActive throws
                        // InvalidCastException through these direct casts.
                        systemNotificationContact.DateCreated = (DateTime)reader["DateCreated"];
                        systemNotificationContact.DateModified = (DateTime)reader["DateModified"];
                        // Unlike AddressTypeGet, no creator or modifier name columns are read or
                        // decrypted here, so the contact carries only the audit ids and dates.
                        systemNotificationContact.IsActive = (bool)reader["IsActive"];
                    }
                }
            }
            return systemNotificationContact;
        }

        /// <summary>
        /// Searches SystemNotificationContact based on specified parameters.
        /// </summary>
        /// <returns>Collection of SystemNotificationContact.</returns>
        public static Dictionary<string, SystemNotificationContact> SystemNotificationContactSearch(bool? isActive)
        {
            // Returned empty rather than null when no rows match.
            Dictionary<string, SystemNotificationContact> systemNotificationContactCollection = new Dictionary<string, SystemNotificationContact>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("SystemNotificationContactSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            // A null isActive omits the parameter so the procedure's default applies; true or
            // false is passed through as a Boolean.
            if (isActive != null)
            {
                appDatabase.AddInParameter(appSearchCommand, "@isActive", DbType.Boolean, isActive);
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    SystemNotificationContact systemNotificationContactTemp = new SystemNotificationContact();
                    systemNotificationContactTemp.ContactInfo = reader["ContactInfo"].ToString();
                    systemNotificationContactTemp.SystemNotificationContactId = reader["SystemNotificationContactId"].ToString();
                    systemNotificationContactTemp.Type = reader["Type"].ToString();

                    systemNotificationContactTemp.CreatedBy = reader["CreatedBy"].ToString();
                    systemNotificationContactTemp.ModifiedBy = reader["ModifiedBy"].ToString();
                    systemNotificationContactTemp.DateCreated = (DateTime)reader["DateCreated"];
                    systemNotificationContactTemp.DateModified = (DateTime)reader["DateModified"];
                    systemNotificationContactTemp.IsActive = (bool)reader["IsActive"];

                    // Keyed by SystemNotificationContactId; a repeated id throws
                    // ArgumentException.
                    systemNotificationContactCollection.Add(systemNotificationContactTemp.SystemNotificationContactId, systemNotificationContactTemp);
                }
            }

            return systemNotificationContactCollection;
        }

        /// <summary>
        /// Saves SystemNotificationContact.
        /// </summary>
        /// <param name="systemNotificationContact">An SystemNotificationContact object.</param>
        /// <param name="userId">userId.</param>
        public static void SystemNotificationContactSave(SystemNotificationContact systemNotificationContact, string userId)
        {
            // Unlike AddressTypeSave, this method returns nothing and reads no result back.
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSaveCommand = appDatabase.GetStoredProcCommand("SystemNotificationContactSave");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSaveCommand.CommandTimeout = commandTimeout;
            }

            // A null or empty id sends no @SystemNotificationContactId parameter; because no
            // result is read, the caller's object keeps its empty id after a save.
            if (!string.IsNullOrEmpty(systemNotificationContact.SystemNotificationContactId))
            {
                appDatabase.AddInParameter(appSaveCommand, "@SystemNotificationContactId", DbType.String, systemNotificationContact.SystemNotificationContactId);
            }

            appDatabase.AddInParameter(appSaveCommand, "@ContactInfo", DbType.String, systemNotificationContact.ContactInfo);
            appDatabase.AddInParameter(appSaveCommand, "@Type", DbType.String, systemNotificationContact.Type);
            // IsActive is sent with DbType.Boolean here.
            appDatabase.AddInParameter(appSaveCommand, "@IsActive", DbType.Boolean, systemNotificationContact.IsActive);
            appDatabase.AddInParameter(appSaveCommand, "@UserId", DbType.String, userId);

            // Errors from the procedure surface only as exceptions, since no response code is
            // returned.
            appDatabase.ExecuteNonQuery(appSaveCommand);
        }

        /// <summary>
        /// SystemNotificationContactDelete.
        /// </summary>
        /// <param name="systemNotificationContactId">systemNotificationContactId.</param>
        /// <param name="userId">userId</param>
        public static void SystemNotificationContactDelete(string systemNotificationContactId, string userId)
        {
            // Follows the same pattern as AddressTypeDelete: the procedure is run and nothing is
            // returned to the caller.
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appDeleteCommand = appDatabase.GetStoredProcCommand("SystemNotificationContactDelete");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appDeleteCommand.CommandTimeout = commandTimeout;
            }

            if (!string.IsNullOrEmpty(systemNotificationContactId) && !string.IsNullOrEmpty(userId))
            {
                appDatabase.AddInParameter(appDeleteCommand, "@SystemNotificationContactId", DbType.String, systemNotificationContactId);
                appDatabase.AddInParameter(appDeleteCommand, "@UserId", DbType.String, userId);
            }

            // The affected-row count is discarded, so callers cannot tell whether a contact was
            // actually removed.
            appDatabase.ExecuteNonQuery(appDeleteCommand);
        }
        #endregion

        #region SystemApiCallEntityType
        /// <summary>
        /// Searches SystemApiCallEntityType based on specified parameters.
        /// </summary>
        /// <returns>Collection of SystemApiCallEntityType.</returns>
        public static Dictionary<string, SystemApiCallEntityType> SystemApiCallEntityTypeSearch()
        {
            // Returns every entity type the procedure yields, with no parameters, mapped to
            // description, id and shortcode.
            Dictionary<string, SystemApiCallEntityType> systemApiCallEntityTypeCollection = new Dictionary<string, SystemApiCallEntityType>();
            Database appDatabase = DatabaseFactory.CreateDatabase();
            DbCommand appSearchCommand = appDatabase.GetStoredProcCommand("SystemApiCallEntityTypeSearch");

            int commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                appSearchCommand.CommandTimeout = commandTimeout;
            }

            using (IDataReader reader = appDatabase.ExecuteReader(appSearchCommand))
            {
                while (reader.Read())
                {
                    SystemApiCallEntityType systemApiCallEntityTypeTemp = new SystemApiCallEntityType();
                    systemApiCallEntityTypeTemp.SystemApiCallEntityTypeDescription = reader["SystemApiCallEntityTypeDescription"].ToString();
                    systemApiCallEntityTypeTemp.SystemApiCallEntityTypeId = reader["SystemApiCallEntityTypeId"].ToString();
                    systemApiCallEntityTypeTemp.SystemApiCallEntityTypeShortcode = reader["SystemApiCallEntityTypeShortcode"].ToString();
                    // Keyed by SystemApiCallEntityTypeId; duplicate ids throw ArgumentException.
                    systemApiCallEntityTypeCollection.Add(systemApiCallEntityTypeTemp.SystemApiCallEntityTypeId, systemApiCallEntityTypeTemp);
                }
            }

            return systemApiCallEntityTypeCollection;
        }
        #endregion
    }
}

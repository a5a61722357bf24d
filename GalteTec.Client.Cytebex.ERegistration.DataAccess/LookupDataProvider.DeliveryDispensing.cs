/*
 * Loads lookup reference data through named stored procedures and maps each result row onto an
 * entity; it also saves delivery and dispensing options and deletes dispensing options. Every
 * method follows the same path: get the default Enterprise Library database, build a
 * stored-procedure command, apply the shared timeout from UtilityHelper.SetCommandTimeout when it
 * is non-zero, add any parameters, then read the result. Search methods collect all rows into a
 * dictionary keyed by the row's Id text. Get methods map only the first row, or return null. Save
 * methods return a ResponseCode and write the stored Id back into the entity they were given. The
 * methods are static and keep no state of their own, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        /// <summary>
        /// Searches for all system api call type lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, SystemApiCallType> SystemApiCallTypeSearch()
        {
            // Keyed by SystemApiCallTypeId as text; the dictionary stays empty when the procedure
            // returns no rows, so callers never receive null.
            Dictionary<string, SystemApiCallType> searchResults = new Dictionary<string, SystemApiCallType>();

            // CreateDatabase with no name resolves the default database from Enterprise Library
            // configuration, and a new Database object is built on each call.
            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "SystemApiCallTypeSearch";
            // Apart from the column mapping, the procedure name is the only thing that differs
            // between the parameterless search methods; GetStoredProcCommand makes the command a
            // stored-procedure call.
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            // A zero setting leaves the provider's default timeout in place; any other value, for
            // example 120, becomes a CommandTimeout of 120 seconds.
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            // The using block disposes the reader even when a cast or Add throws part-way through
            // the rows, so the reader is not left open when an exception escapes.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    SystemApiCallType systemApiCallType = new SystemApiCallType();
                    // Indexing the reader by column name and calling ToString turns a DBNull value
                    // into an empty string rather than null, so the description, Id and shortcode
                    // are never null here.
                    systemApiCallType.SystemApiCallTypeDescription = reader["SystemApiCallTypeDescription"].ToString();
                    systemApiCallType.SystemApiCallTypeId = reader["SystemApiCallTypeId"].ToString();
                    systemApiCallType.SystemApiCallTypeShortcode = reader["SystemApiCallTypeShortcode"].ToString();
                    // Dictionary.Add throws ArgumentException if two rows carry the same Id, which
                    // abandons the whole search and returns nothing.
                    searchResults.Add(systemApiCallType.SystemApiCallTypeId, systemApiCallType);
                }
            }

            return searchResults;
        }
        /// <summary>
        /// Searches for all consent obtained lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, ConsentObtained> ConsentObtainedSearch()
        {
            // Keyed by ConsentObtainedId. The mapping matches SystemApiCallTypeSearch, with
            // CrmReference added.
            Dictionary<string, ConsentObtained> searchResults = new Dictionary<string, ConsentObtained>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "ConsentObtainedSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    ConsentObtained consentObtained = new ConsentObtained();
                    consentObtained.ConsentObtainedDescription = reader["ConsentObtainedDescription"].ToString();
                    consentObtained.ConsentObtainedId = reader["ConsentObtainedId"].ToString();
                    consentObtained.ConsentObtainedShortcode = reader["ConsentObtainedShortcode"].ToString();
                    // CrmReference is trimmed and lowercased, so a stored value of "  AB12 "
                    // becomes "ab12"; ToLower uses the current culture. A DBNull becomes an empty
                    // string before Trim, so this line does not throw on a missing value.
                    consentObtained.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    // A repeated ConsentObtainedId throws ArgumentException here, as in the other
                    // searches.
                    searchResults.Add(consentObtained.ConsentObtainedId, consentObtained);
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Searches for all contact method lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, ContactMethod> ContactMethodSearch()
        {
            // Results are keyed by ContactMethodId; an empty result set yields an empty
            // dictionary.
            Dictionary<string, ContactMethod> searchResults = new Dictionary<string, ContactMethod>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "ContactMethodSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    ContactMethod contactMethod = new ContactMethod();
                    contactMethod.ContactMethodDescription = reader["ContactMethodDescription"].ToString();
                    contactMethod.ContactMethodId = reader["ContactMethodId"].ToString();
                    contactMethod.ContactMethodShortcode = reader["ContactMethodShortcode"].ToString();
                    // Normalised the same way as in ConsentObtainedSearch: surrounding spaces
                    // removed, then lowercased.
                    contactMethod.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    searchResults.Add(contactMethod.ContactMethodId, contactMethod);
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Searches for all country lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, Country> CountrySearch()
        {
            // Keyed by CountryId; the dictionary is empty rather than null when no rows come back.
            Dictionary<string, Country> searchResults = new Dictionary<string, Country>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "CountrySearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    Country country = new Country();
                    country.CountryDescription = reader["CountryDescription"].ToString();
                    // CountryId, like the other Ids, is kept as text, so the dictionary's default
                    // string comparer matches keys ordinally and case-sensitively.
                    country.CountryId = reader["CountryId"].ToString();
                    country.CountryShortcode = reader["CountryShortcode"].ToString();
                    // Trimmed and lowercased like every CrmReference in this class.
                    country.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    searchResults.Add(country.CountryId, country);
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Searches for all delivery options in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, DeliveryOption> DeliveryOptionSearch()
        {
            // Maps description, Id, shortcode, CrmReference and notes; IsActive, IsDeleted and the
            // dates are not read here and are left unset on each returned entity.
            Dictionary<string, DeliveryOption> searchResults = new Dictionary<string, DeliveryOption>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DeliveryOptionSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    DeliveryOption deliveryOption = new DeliveryOption();
                    deliveryOption.DeliveryOptionDescription = reader["DeliveryOptionDescription"].ToString();
                    deliveryOption.DeliveryOptionId = reader["DeliveryOptionId"].ToString();
                    deliveryOption.DeliveryOptionShortcode = reader["DeliveryOptionShortcode"].ToString();
                    deliveryOption.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    // Notes are copied as they are, without trimming, and become an empty string
                    // when the column is DBNull.
                    deliveryOption.DeliveryOptionNotes = reader["DeliveryOptionNotes"].ToString();
                    searchResults.Add(deliveryOption.DeliveryOptionId, deliveryOption);
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Searches for all delivery options in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, DeliveryOption> DeliveryOptionAllSearch()
        {
            // Runs DeliveryOptionAllSearch, a different procedure from DeliveryOptionSearch; the
            // mapping is the same except that IsDeleted and IsActive are also filled in.
            Dictionary<string, DeliveryOption> searchResults = new Dictionary<string, DeliveryOption>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DeliveryOptionAllSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    DeliveryOption deliveryOption = new DeliveryOption();
                    deliveryOption.DeliveryOptionDescription = reader["DeliveryOptionDescription"].ToString();
                    deliveryOption.DeliveryOptionId = reader["DeliveryOptionId"].ToString();
                    deliveryOption.DeliveryOptionShortcode = reader["DeliveryOptionShortcode"].ToString();
                    deliveryOption.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    deliveryOption.DeliveryOptionNotes = reader["DeliveryOptionNotes"].ToString();
                    // The unboxing casts need non-null bit columns: a DBNull in IsDeleted or
                    // IsActive throws InvalidCastException and ends the search with nothing
                    // returned.
                    deliveryOption.IsDeleted = (bool)reader["IsDeleted"];
                    deliveryOption.IsActive = (bool)reader["IsActive"];
                    searchResults.Add(deliveryOption.DeliveryOptionId, deliveryOption);
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Searches for a delivery option based on DeliveryOptionId from the system.
        /// </summary>
        /// <returns>Nothing if there are no matching records.</returns>
        public static DeliveryOption DeliveryOptionGet(string deliveryOptionId)
        {
            // Starts as null and stays null both when the Id is null or empty and when the
            // procedure returns no row, so callers must test the result.
            DeliveryOption deliveryOption = null;
            // A null or empty Id returns early, before any database object or command is created.
            if (!string.IsNullOrEmpty(deliveryOptionId))
            {

                Database database = DatabaseFactory.CreateDatabase();
                const string ProcName = "DeliveryOptionGet";
                DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
                var iDbcommandTimeOut = 0;
                iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
                if (iDbcommandTimeOut != 0)
                {
                    dbCommand.CommandTimeout = iDbcommandTimeOut;
                }
                // Sent as a DbType.String parameter named @DeliveryOptionId, the same name
                // DeliveryOptionSave uses.
                database.AddInParameter(dbCommand, "@DeliveryOptionId", DbType.String, deliveryOptionId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped; any further rows are ignored.
                    if (reader.Read() == true)
                    {
                        // The entity is created only once a row is found, which is how a missing
                        // record becomes a null return.
                        deliveryOption = new DeliveryOption();
                        deliveryOption.DeliveryOptionDescription = reader["DeliveryOptionDescription"].ToString();
                        deliveryOption.DeliveryOptionId = reader["DeliveryOptionId"].ToString();
                        deliveryOption.DeliveryOptionShortcode = reader["DeliveryOptionShortcode"].ToString();
                        deliveryOption.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                        deliveryOption.DeliveryOptionNotes = reader["DeliveryOptionNotes"].ToString();
                        deliveryOption.IsDeleted = (bool)reader["IsDeleted"];
                        deliveryOption.IsActive = (bool)reader["IsActive"];
                        // DateCreated is unboxed directly, so a DBNull here throws
                        // InvalidCastException, while DateModified below is guarded.
                        deliveryOption.DateCreated = (DateTime)reader["DateCreated"];
                        // Either a null reference or DBNull.Value leaves DateModified at whatever
                        // value a new DeliveryOption starts with; only an actual date is unboxed.
                        if (reader["DateModified"] != null && reader["DateModified"] != DBNull.Value)
                        {
                            deliveryOption.DateModified = (DateTime)reader["DateModified"];
                        }
                    }
                }
            }
            return deliveryOption;
        }

        /// <summary>
        /// Saves a Delivery Option type to the database. If no Id supplied it creates a new delivery option.
        /// </summary>
        /// <param name="deliveryOption">A delivery option entity.</param>
        /// <param name="userId">User Id for the logged in user</param>
        public static ResponseCode DeliveryOptionSave(DeliveryOption deliveryOption, string userId)
        {
            // The entity must not be null, since its properties are read without a check. On
            // success it is also changed, because the Id the procedure reports is written into it.
            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DeliveryOptionSave";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            // With no Id on the entity, @DeliveryOptionId is left out entirely, which is the case
            // the summary describes as creating a new delivery option; when an Id is present it is
            // passed through.
            if (!string.IsNullOrEmpty(deliveryOption.DeliveryOptionId))
            {
                database.AddInParameter(dbCommand, "@DeliveryOptionId", DbType.String, deliveryOption.DeliveryOptionId);
            }

            database.AddInParameter(dbCommand, "@DeliveryOptionDescription", DbType.String, deliveryOption.DeliveryOptionDescription);
            database.AddInParameter(dbCommand, "@DeliveryOptionShortCode", DbType.String, deliveryOption.DeliveryOptionShortcode);
            // IsActive and IsDeleted are bool values declared as DbType.String, so they reach the
            // procedure as string parameters rather than as booleans.
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, deliveryOption.IsActive);
            database.AddInParameter(dbCommand, "@IsDeleted", DbType.String, deliveryOption.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            // Null or empty notes leave out @DeliveryNotes altogether, so the procedure receives
            // no notes value rather than an empty string.
            if (!string.IsNullOrEmpty(deliveryOption.DeliveryOptionNotes))
            {
                database.AddInParameter(dbCommand, "@DeliveryNotes", DbType.String, deliveryOption.DeliveryOptionNotes);
            }

            // ExecuteReader is used rather than ExecuteNonQuery because the outcome comes back as
            // a result row with ResponseCode and DeliveryOptionId columns.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read() == true)
                {
                    // Enum.Parse accepts a ResponseCode member name or its underlying number
                    // written as text, and throws ArgumentException for text that matches neither.
                    // The same column is parsed again on the failure branch.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The Id returned by the procedure is written back into the caller's
                        // entity, so after a create the same object carries its new Id.
                        deliveryOption.DeliveryOptionId = reader["DeliveryOptionId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Any other parsed code is returned as it is, and DeliveryOptionId on the
                        // entity is left untouched.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // No result row at all is reported as NoRecord, which is separate from any
                    // failure code the procedure returns itself.
                    return ResponseCode.NoRecord;
                }
            }
        }

         /// <summary>
        /// Searches for all delivery options in the database based on the trust Id sent.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, DeliveryOption> DeliveryOptionSearchBasedonTrust(string trustId)
        {
            // Keyed by DeliveryOptionId; a trust with no matching options yields an empty
            // dictionary.
            Dictionary<string, DeliveryOption> searchResults = new Dictionary<string, DeliveryOption>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "TrustDeliveryOptionSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }
            // trustId is sent as given. Unlike the Get methods, there is no early return for a
            // null or empty value, so the procedure always runs.
            database.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
            // @IsIncluded is fixed at true; this method offers no way to send the other value.
            database.AddInParameter(dbCommand, "@IsIncluded", DbType.Boolean, true);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    DeliveryOption deliveryOption = new DeliveryOption();
                    deliveryOption.DeliveryOptionDescription = reader["DeliveryOptionDescription"].ToString();
                    deliveryOption.DeliveryOptionId = reader["DeliveryOptionId"].ToString();
                    deliveryOption.DeliveryOptionShortcode = reader["DeliveryOptionShortCode"].ToString();
                    deliveryOption.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    deliveryOption.DeliveryOptionNotes = reader["DeliveryOptionNotes"].ToString();
                    searchResults.Add(deliveryOption.DeliveryOptionId, deliveryOption);
                }
            }

            return searchResults;
        }

        #region Dispensing Options

        /// <summary>
        /// Gets a dispensing option.
        /// </summary>
        /// <returns>Nothing if there are no matching records.</returns>
        public static GalteTec.Client.Cytebex.ERegistration.Common.Entity.DispensingOption DispensingOptionGet(string dispensingOptionId)
        {
            // As in DeliveryOptionGet, null is returned both for a null or empty Id and when no
            // row comes back.
            DispensingOption dispensingOption = null;
            if (!string.IsNullOrEmpty(dispensingOptionId))
            {

                Database database = DatabaseFactory.CreateDatabase();
                // This single-record lookup runs the same DispensingOptionSearch procedure as the
                // list method below, narrowed by @dispensingOptionId and with no @isActive
                // parameter; only the first returned row is mapped.
                const string ProcName = "DispensingOptionSearch";
                DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
                var iDbcommandTimeOut = 0;
                iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
                if (iDbcommandTimeOut != 0)
                {
                    dbCommand.CommandTimeout = iDbcommandTimeOut;
                }
                database.AddInParameter(dbCommand, "@dispensingOptionId", DbType.String, dispensingOptionId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read() == true)
                    {
                        dispensingOption = new DispensingOption();
                        dispensingOption.DispensingOptionDescription = reader["DispensingOptionDescription"].ToString();
                        dispensingOption.DispensingOptionId = reader["DispensingOptionId"].ToString();
                        dispensingOption.DispensingOptionShortcode = reader["DispensingOptionShortcode"].ToString();
                        dispensingOption.CreatedBy = reader["CreatedBy"].ToString();
                        // As in DeliveryOptionGet, a DBNull DateModified is left unset, while a
                        // DBNull ModifiedBy becomes an empty string.
                        dispensingOption.ModifiedBy = reader["ModifiedBy"].ToString();
                        // DateCreated is unboxed without a check, so a DBNull value would throw
                        // InvalidCastException.
                        dispensingOption.DateCreated = (DateTime)reader["DateCreated"];
                        if (reader["DateModified"] != null && reader["DateModified"] != DBNull.Value)
                        {
                            dispensingOption.DateModified = (DateTime)reader["DateModified"];
                        }
                        // Each name goes through DataProviderBase.DecryptUserData before it
                        // reaches the entity; a DBNull column is handed to it as an empty string.
                        dispensingOption.CreatedByFirstName = DataProviderBase.DecryptUserData(reader["CreatedByFirstName"].ToString());
                        dispensingOption.CreatedByLastName = DataProviderBase.DecryptUserData(reader["CreatedByLastName"].ToString());
                        dispensingOption.ModifiedByFirstName = DataProviderBase.DecryptUserData(reader["ModifiedByFirstName"].ToString());
                        dispensingOption.ModifiedByLastName = DataProviderBase.DecryptUserData(reader["ModifiedByLastName"].ToString());
                        // Unlike DispensingOptionSearch, this mapping leaves CrmReference and
                        // IsSystemRecord unset, but fills CreatedBy, ModifiedBy and the four
                        // decrypted names.
                        dispensingOption.IsActive = (bool)reader["IsActive"];
                    }
                }
            }
            return dispensingOption;
        }

        /// <summary>
        /// Searches for all dispensing option lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, DispensingOption> DispensingOptionSearch(bool? isActive)
        {
            // Keyed by DispensingOptionId; an empty dictionary means no rows matched.
            Dictionary<string, DispensingOption> searchResults = new Dictionary<string, DispensingOption>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DispensingOptionSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }
            // A null isActive sends no @isActive parameter, so the procedure runs with whatever it
            // does when that parameter is absent; true or false is sent as a DbType.Boolean value.
            if (isActive != null)
            {
                database.AddInParameter(dbCommand, "@isActive", DbType.Boolean, isActive);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    DispensingOption dispensingOption = new DispensingOption();
                    dispensingOption.DispensingOptionDescription = reader["DispensingOptionDescription"].ToString();
                    dispensingOption.DispensingOptionId = reader["DispensingOptionId"].ToString();
                    dispensingOption.DispensingOptionShortcode = reader["DispensingOptionShortcode"].ToString();
                    dispensingOption.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    // DateCreated, IsActive and IsSystemRecord are unboxed without DBNull checks,
                    // so each must be filled in for every row the procedure returns.
                    dispensingOption.DateCreated = (DateTime)reader["DateCreated"];
                    dispensingOption.IsActive = (bool)reader["IsActive"];
                    dispensingOption.IsSystemRecord = (bool)reader["IsSystemRecord"];
                    searchResults.Add(dispensingOption.DispensingOptionId, dispensingOption);

                }
            }
            return searchResults;
        }

        /// <summary>
        /// Saves a dispensing option.
        /// </summary>
        /// <returns>The response code of the save.</returns>
        public static ResponseCode DispensingOptionSave(DispensingOption dispensingOption, string userId)
        {
            // Works like DeliveryOptionSave: the entity must be non-null, the parsed ResponseCode
            // is returned, and the stored Id is written back on success.
            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DispensingOptionSave";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }
            // An entity without an Id sends no @DispensingOptionId parameter; when one is present
            // it is passed through.
            if (!string.IsNullOrEmpty(dispensingOption.DispensingOptionId))
            {
                database.AddInParameter(dbCommand, "@DispensingOptionId", DbType.String, dispensingOption.DispensingOptionId);
            }
            database.AddInParameter(dbCommand, "@DispensingOptionDescription", DbType.String, dispensingOption.DispensingOptionDescription);
            database.AddInParameter(dbCommand, "@DispensingOptionShortcode", DbType.String, dispensingOption.DispensingOptionShortcode);
            // IsActive is declared as DbType.String, as in DeliveryOptionSave. This method sends
            // no IsDeleted or notes parameters.
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, dispensingOption.IsActive);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read() == true)
                {
                    // The same Enum.Parse rules apply: a member name or numeric text is accepted,
                    // and anything else throws ArgumentException.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // Only the Success branch updates the entity's Id.
                        dispensingOption.DispensingOptionId = reader["DispensingOptionId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // An empty result set is reported as NoRecord.
                    return ResponseCode.NoRecord;
                }
            }
        }

        /// <summary>
        /// Runs DispensingOptionDelete with ExecuteNonQuery. It returns nothing and reads no
        /// response, so the caller learns of the outcome only through any exception the call
        /// raises.
        /// </summary>
        public static void DispensingOptionDelete(string dispensingOptionId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "DispensingOptionDelete";

            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }
            // The two parameters are added together or not at all: if either value is null or
            // empty, the command is still executed below but carries no parameters.
            if (!string.IsNullOrEmpty(dispensingOptionId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@DispensingOptionId", DbType.String, dispensingOptionId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            // The affected-row count that ExecuteNonQuery returns is discarded.
            database.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// Searches for all favourite type lookup items in the database.
        /// </summary>
        /// <returns>An empty dictionary if there are no matching records.</returns>
        public static Dictionary<string, FavouriteType> FavouriteTypeSearch()
        {
            // Keyed by FavouriteTypeId; no rows yields an empty dictionary.
            Dictionary<string, FavouriteType> searchResults = new Dictionary<string, FavouriteType>();

            Database database = DatabaseFactory.CreateDatabase();
            const string ProcName = "FavouriteTypeSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(ProcName);
            var iDbcommandTimeOut = 0;
            iDbcommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (iDbcommandTimeOut != 0)
            {
                dbCommand.CommandTimeout = iDbcommandTimeOut;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read() == true)
                {
                    FavouriteType favouriteType = new FavouriteType();
                    favouriteType.FavouriteTypeDescription = reader["FavouriteTypeDescription"].ToString();
                    favouriteType.FavouriteTypeId = reader["FavouriteTypeId"].ToString();
                    favouriteType.FavouriteTypeShortcode = reader["FavouriteTypeShortcode"].ToString();
                    // IsExcludedForUser must be a non-null bit column, since DBNull would throw
                    // InvalidCastException. No user Id is passed to this procedure.
                    favouriteType.IsExcludedForUser = (bool)reader["IsExcludedForUser"];
                    searchResults.Add(favouriteType.FavouriteTypeId, favouriteType);
                }
            }

            // Never null: callers get an empty dictionary when the procedure returns no rows.
            return searchResults;
        }

        #endregion
    }
}

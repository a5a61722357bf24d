/*
 * Reads and writes user guides, user guide folders, their role links, feedback and directory
 * records (ANA, GP, pharmacy) through stored procedures called via Enterprise Library's Database
 * class. Each method builds its own Database and a stored-procedure command named after the
 * method, and all but PharmacySearch apply the shared timeout from UtilityHelper when it is
 * nonzero. Optional filters are added as parameters only when they hold a value. Results then take
 * one of four paths: reader rows mapped into dictionaries keyed by record id, a raw DataSet, a
 * single result row turned into a ResponseCode, or no result at all. No state is kept between
 * calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {

        /// <summary>
        /// Returns folders from the UserGuideFolderGet procedure, keyed by folder id. A null or
        /// empty id sends no id parameter, so which rows come back is left to the procedure. No
        /// rows gives an empty dictionary, never null.
        /// </summary>
        public static Dictionary<string, UserGuideFolder> UserGuideFolderGet(string userGuideFolderId)
        {
            Dictionary<string, UserGuideFolder> dictionary = new Dictionary<string, UserGuideFolder>();
            // CreateDatabase with no name resolves the default database from configuration, and
            // each call gets its own instance.
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideFolderGet";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            // Zero from UtilityHelper.SetCommandTimeout leaves the command at its default timeout.
            // Any other value, for example 120, becomes the command timeout in seconds.
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // An empty string is treated like null: the parameter is left off rather than sent as
            // an empty value.
            if (!string.IsNullOrEmpty(userGuideFolderId))
            {
                database.AddInParameter(dbCommand, "@UserGuideFolderId", DbType.String, userGuideFolderId);
            }
            // The using block disposes the reader when it ends, including when the return inside
            // it or an exception leaves it early.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    UserGuideFolder userGuideFolder = new UserGuideFolder();
                    // Calling ToString on a DBNull column gives an empty string, so null text
                    // columns arrive as "" rather than null.
                    userGuideFolder.UserGuideFolderName = dataReader["UserGuideFolderName"].ToString();
                    userGuideFolder.UserGuideFolderId = dataReader["UserGuideFolderId"].ToString();
                    userGuideFolder.UserGuideFolderAutoNumber = dataReader["UserGuideFolderAutoNumber"].ToString();
                    userGuideFolder.CreatedBy = dataReader["CreatedBy"].ToString();
                    userGuideFolder.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    // The direct DateTime and bool casts need non-null columns. A DBNull value
                    // throws InvalidCastException and aborts the whole read.
                    userGuideFolder.DateCreated = (DateTime)dataReader["DateCreated"];
                    userGuideFolder.DateModified = (DateTime)dataReader["DateModified"];
                    // Only the four name columns pass through DecryptUserData. The CreatedBy and
                    // ModifiedBy id columns are kept exactly as read.
                    userGuideFolder.CreatedByFirstName = DecryptUserData(dataReader["CreatedByFirstName"].ToString());
                    userGuideFolder.CreatedByLastName = DecryptUserData(dataReader["CreatedByLastName"].ToString());
                    userGuideFolder.ModifiedByFirstName = DecryptUserData(dataReader["ModifiedByFirstName"].ToString());
                    userGuideFolder.ModifiedByLastName = DecryptUserData(dataReader["ModifiedByLastName"].ToString());
                    userGuideFolder.IsDeleted = (bool)dataReader["IsDeleted"];
                    // Dictionary.Add throws ArgumentException when two rows share an id, so the
                    // procedure must return unique ids. A DBNull id becomes the key "".
                    dictionary.Add(userGuideFolder.UserGuideFolderId, userGuideFolder);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Runs the UserGuideSearch procedure with whichever filters are set and returns the guides
        /// keyed by UserGuideId. The search object's properties are read directly, so it must not
        /// be null.
        /// </summary>
        public static Dictionary<string, UserGuide> UserGuideSearch(UserGuideSearch userGuideSearch)
        {
            Dictionary<string, UserGuide> dictionary = new Dictionary<string, UserGuide>();
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // A null IsActive means no active filter. True or false is sent as a Boolean
            // parameter.
            if (userGuideSearch.IsActive.HasValue)
            {
                database.AddInParameter(dbCommand, "@isActive", DbType.Boolean, userGuideSearch.IsActive);
            }
            // As with the description filter below, an empty string is omitted just like null
            // instead of being sent as a filter value.
            if (!string.IsNullOrEmpty(userGuideSearch.FileFormatId))
            {
                database.AddInParameter(dbCommand, "@FileFormatId", DbType.String, userGuideSearch.FileFormatId);
            }
            if (!string.IsNullOrEmpty(userGuideSearch.UserGuideDescription))
            {
                database.AddInParameter(dbCommand, "@UserGuideDescription", DbType.String, userGuideSearch.UserGuideDescription);
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    UserGuide userGuide = new UserGuide();
                    // All text columns follow the same rule: DBNull maps to "".
                    userGuide.UserGuideDescription = dataReader["UserGuideDescription"].ToString();
                    userGuide.UserGuideAutoNumber = dataReader["UserGuideAutoNumber"].ToString();
                    userGuide.UserGuideId = dataReader["UserGuideId"].ToString();
                    userGuide.UserGuideInformation = dataReader["UserGuideInformation"].ToString();
                    userGuide.FileFormatShortcode = dataReader["FileFormatShortcode"].ToString();
                    userGuide.FileFormatDescription = dataReader["FileFormatDescription"].ToString();
                    userGuide.FileFormatId = dataReader["FileFormatId"].ToString();
                    userGuide.CreatedBy = dataReader["CreatedBy"].ToString();
                    userGuide.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    userGuide.DateCreated = (DateTime)dataReader["DateCreated"];
                    userGuide.DateModified = (DateTime)dataReader["DateModified"];
                    // The creator and modifier names are decrypted before they are stored on the
                    // entity, as in UserGuideFolderGet.
                    userGuide.CreatedByFirstName = DecryptUserData(dataReader["CreatedByFirstName"].ToString());
                    userGuide.CreatedByLastName = DecryptUserData(dataReader["CreatedByLastName"].ToString());
                    userGuide.ModifiedByFirstName = DecryptUserData(dataReader["ModifiedByFirstName"].ToString());
                    userGuide.ModifiedByLastName = DecryptUserData(dataReader["ModifiedByLastName"].ToString());
                    userGuide.IsActive = (bool)dataReader["IsActive"];
                    // A guide whose folder column is DBNull gets "" as its UserGuideFolderId, not
                    // null.
                    userGuide.UserGuideFolderId = dataReader["UserGuideFolderId"].ToString();
                    // A duplicate UserGuideId in the result throws and discards the rows read so
                    // far.
                    dictionary.Add(userGuide.UserGuideId, userGuide);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Saves a guide and reports the outcome from the first row the procedure returns. On
        /// success, the id and auto number from that row are written back into the passed object,
        /// so the caller's instance carries the values the procedure produced.
        /// </summary>
        public static ResponseCode UserGuideSave(UserGuide userGuide, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // The id is sent only when present. Every other field is always added, whatever its
            // value.
            if (!string.IsNullOrEmpty(userGuide.UserGuideId))
            {
                database.AddInParameter(dbCommand, "@UserGuideId", DbType.String, userGuide.UserGuideId);
            }
            database.AddInParameter(dbCommand, "@FileFormatId", DbType.String, userGuide.FileFormatId);
            database.AddInParameter(dbCommand, "@UserGuideDescription", DbType.String, userGuide.UserGuideDescription);
            database.AddInParameter(dbCommand, "@UserGuideInformation", DbType.String, userGuide.UserGuideInformation);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, userGuide.IsActive);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(dbCommand, "@UserGuideFolderId", DbType.String, userGuide.UserGuideFolderId);
            // The command is run as a reader because the procedure reports its outcome as a result
            // row, not as a return value.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Only the first row is examined, and any further rows are ignored.
                if (dataReader.Read())
                {
                    // Enum.Parse accepts either a member name or numeric text. An empty or
                    // unrecognised name throws ArgumentException. The parsed code is compared with
                    // Success as an int.
                    if ((int)(ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == (int)ResponseCode.Success)
                    {
                        // The write-back happens only on success. For any other code the object
                        // keeps whatever id and auto number it had before.
                        userGuide.UserGuideId = dataReader["UserGuideId"].ToString();
                        userGuide.UserGuideAutoNumber = dataReader["UserGuideAutoNumber"].ToString();
                        return ResponseCode.Success;
                    }
                    // Any code other than Success is parsed again and returned unchanged, so the
                    // caller sees exactly what the procedure reported.
                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                }
                // An empty result set is reported as Failed.
                return ResponseCode.Failed;
            }
        }

        /// <summary>
        /// Same contract as UserGuideSave, but for folders: it sends only the name, the active flag
        /// and the acting user. On success it writes UserGuideFolderId and
        /// UserGuideFolderAutoNumber back into the passed folder.
        /// </summary>
        public static ResponseCode UserGuideFolderSave(UserGuideFolder userGuideFolder, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideFolderSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // An empty folder id is left off, so the procedure receives only the name, flag and
            // user.
            if (!string.IsNullOrEmpty(userGuideFolder.UserGuideFolderId))
            {
                database.AddInParameter(dbCommand, "@UserGuideFolderId", DbType.String, userGuideFolder.UserGuideFolderId);
            }
            database.AddInParameter(dbCommand, "@UserGuideFolderName", DbType.String, userGuideFolder.UserGuideFolderName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, userGuideFolder.IsActive);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    if ((int)(ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == (int)ResponseCode.Success)
                    {
                        userGuideFolder.UserGuideFolderId = dataReader["UserGuideFolderId"].ToString();
                        userGuideFolder.UserGuideFolderAutoNumber = dataReader["UserGuideFolderAutoNumber"].ToString();
                        return ResponseCode.Success;
                    }
                    // A non-success code is returned unchanged, and the folder's id stays as it
                    // was.
                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                }
                // Failed is returned when the procedure gives back no row.
                return ResponseCode.Failed;
            }
        }

        /// <summary>
        /// Runs UserGuideDelete and returns nothing. Both ids must be non-empty for either
        /// parameter to be added. When one is empty, neither is added and the procedure is still
        /// executed without them.
        /// </summary>
        public static void UserGuideDelete(string userGuideId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            if (!string.IsNullOrEmpty(userGuideId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@UserGuideId", DbType.String, userGuideId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            // The affected-row count from ExecuteNonQuery is discarded, so the caller cannot tell
            // whether any row matched.
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Mirrors UserGuideDelete for folders, with the same rule that both ids must be non-empty
        /// before any parameter is sent.
        /// </summary>
        public static void UserGuideFolderDelete(string userGuideFolderId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideFolderDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            if (!string.IsNullOrEmpty(userGuideFolderId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@UserGuideFolderId", DbType.String, userGuideFolderId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            // The row count is discarded here as well.
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs UserGuideFolderUpdate with a guide id, a folder id and the acting user. The check
        /// covers only the guide and folder ids, so userId is sent even when it is null or empty,
        /// as long as both ids are set.
        /// </summary>
        public static void UserGuideFolderUpdate(string userGuideId, string userGuideFolderId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideFolderUpdate";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // If either id is empty, none of the three parameters is added, but the command still
            // runs.
            if (!string.IsNullOrEmpty(userGuideId) && !string.IsNullOrEmpty(userGuideFolderId))
            {
                database.AddInParameter(dbCommand, "@UserGuideId", DbType.String, userGuideId);
                database.AddInParameter(dbCommand, "@UserGuideFolderId", DbType.String, userGuideFolderId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the raw DataSet from UserGuideRoleSearch. Its tables and columns are whatever
        /// the procedure selects, and nothing is mapped here. A null isIncluded omits that filter,
        /// and an empty guide id omits the id.
        /// </summary>
        public static DataSet UserGuideRoleSearch(string userGuideId, bool? isIncluded)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideRoleSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            if (!string.IsNullOrEmpty(userGuideId))
            {
                database.AddInParameter(dbCommand, "@userGuideId", DbType.String, userGuideId);
            }
            if (isIncluded.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsIncluded", DbType.Boolean, isIncluded);
            }
            // ExecuteDataSet loads every result set into memory before returning, so no reader is
            // left open for the caller.
            return database.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Saves one guide-to-role link. All four parameters are always sent, with isDeleted as a
        /// Boolean, and no result is read back.
        /// </summary>
        public static void UserGuideRoleSave(string userGuideId, string roleId, bool isDeleted, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "UserGuideRoleSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@UserGuideId", DbType.String, userGuideId);
            database.AddInParameter(dbCommand, "@roleId", DbType.String, roleId);
            database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, loggedUserId);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Stores a feedback entry made of the comments text, the sent flag and the acting user.
        /// The feedback object must not be null because its properties are read directly.
        /// </summary>
        public static void FeedbackSave(Feedback feedback, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "FeedbackSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            database.AddInParameter(dbCommand, "@Comments", DbType.String, feedback.Comments);
            database.AddInParameter(dbCommand, "@IsSent", DbType.Boolean, feedback.IsSent);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            // No outcome is read back; the method returns as soon as the procedure completes.
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Searches ANA records by an optional name and returns them keyed by ANAId. An empty name
        /// sends no filter.
        /// </summary>
        public static Dictionary<string, ANA> ANASearch(ANASearch anaSearch)
        {
            Dictionary<string, ANA> dictionary = new Dictionary<string, ANA>();
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ANASearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // Only the name filter exists for this search.
            if (!string.IsNullOrEmpty(anaSearch.ANAName))
            {
                database.AddInParameter(dbCommand, "@ANAName", DbType.String, anaSearch.ANAName);
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    ANA ana = new ANA();
                    ana.ANAEmailAddress = dataReader["ANAEmailAddress"].ToString();
                    ana.ANATelephoneNumber = dataReader["ANATelephoneNumber"].ToString();
                    ana.ANAId = dataReader["ANAId"].ToString();
                    ana.ANAFirstName = dataReader["ANAFirstName"].ToString();
                    ana.ANALastName = dataReader["ANALastName"].ToString();
                    // CrmReference is trimmed and lowercased, for example " AB12 " becomes "ab12".
                    // ToLower uses the current culture.
                    ana.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    // The IsActive and date casts throw if those columns are DBNull.
                    ana.IsActive = (bool)dataReader["IsActive"];
                    ana.DateCreated = (DateTime)dataReader["DateCreated"];
                    ana.DateModified = (DateTime)dataReader["DateModified"];
                    // A duplicate ANAId throws ArgumentException.
                    dictionary.Add(ana.ANAId, ana);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Searches GP records with up to four optional filters and returns them keyed by GPId.
        /// </summary>
        public static Dictionary<string, GP> GPSearch(GPSearch gpSearch)
        {
            Dictionary<string, GP> dictionary = new Dictionary<string, GP>();
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "GPSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            if (!string.IsNullOrEmpty(gpSearch.GPAddressTown))
            {
                database.AddInParameter(dbCommand, "@GPAddressTown", DbType.String, gpSearch.GPAddressTown);
            }
            // The CrmReference filter is sent exactly as the caller typed it. Only the values read
            // back are trimmed and lowercased.
            if (!string.IsNullOrEmpty(gpSearch.CrmReference))
            {
                database.AddInParameter(dbCommand, "@CrmReference", DbType.String, gpSearch.CrmReference);
            }
            if (!string.IsNullOrEmpty(gpSearch.GPName))
            {
                database.AddInParameter(dbCommand, "@GPName", DbType.String, gpSearch.GPName);
            }
            if (!string.IsNullOrEmpty(gpSearch.GPPractice))
            {
                database.AddInParameter(dbCommand, "@GPPractice", DbType.String, gpSearch.GPPractice);
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    GP gp = new GP();
                    gp.GPAddressLine1 = dataReader["GPAddressLine1"].ToString();
                    gp.GPAddressLine2 = dataReader["GPAddressLine2"].ToString();
                    gp.GPAddressLine3 = dataReader["GPAddressLine3"].ToString();
                    gp.GPAddressPostcode = dataReader["GPAddressPostcode"].ToString();
                    gp.GPId = dataReader["GPId"].ToString();
                    gp.GPAddressTown = dataReader["GPAddressTown"].ToString();
                    // The same normalisation as in ANASearch, so " XY9 " comes back as "xy9".
                    gp.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    gp.GPPractice = dataReader["GPPractice"].ToString();
                    gp.GPTelephoneNumber = dataReader["GPTelephoneNumber"].ToString();
                    gp.GPEmailAddress = dataReader["GPEmailAddress"].ToString();
                    // The bool cast throws InvalidCastException if IsActive is DBNull.
                    gp.IsActive = (bool)dataReader["IsActive"];
                    // A duplicate GPId throws and ends the search.
                    dictionary.Add(gp.GPId, gp);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Searches pharmacy records with up to four optional filters and returns them keyed by
        /// PharmacyId.
        /// </summary>
        public static Dictionary<string, Pharmacy> PharmacySearch(PharmacySearch pharmacySearch)
        {
            Dictionary<string, Pharmacy> dictionary = new Dictionary<string, Pharmacy>();
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "PharmacySearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            // No timeout step comes before the filters, so the command keeps the timeout it was
            // created with.
            if (!string.IsNullOrEmpty(pharmacySearch.PharmacyAddressTown))
            {
                database.AddInParameter(dbCommand, "@PharmacyAddressTown", DbType.String, pharmacySearch.PharmacyAddressTown);
            }
            if (!string.IsNullOrEmpty(pharmacySearch.CrmReference))
            {
                // As in GPSearch, the CrmReference filter is passed as given, without trimming or
                // lowercasing.
                database.AddInParameter(dbCommand, "@CrmReference", DbType.String, pharmacySearch.CrmReference);
            }
            if (!string.IsNullOrEmpty(pharmacySearch.PharmacyName))
            {
                database.AddInParameter(dbCommand, "@PharmacyName", DbType.String, pharmacySearch.PharmacyName);
            }
            if (!string.IsNullOrEmpty(pharmacySearch.PharmacyPractice))
            {
                database.AddInParameter(dbCommand, "@PharmacyPractice", DbType.String, pharmacySearch.PharmacyPractice);
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    Pharmacy pharmacy = new Pharmacy();
                    pharmacy.PharmacyAddressLine1 = dataReader["PharmacyAddressLine1"].ToString();
                    pharmacy.PharmacyAddressLine2 = dataReader["PharmacyAddressLine2"].ToString();
                    pharmacy.PharmacyAddressLine3 = dataReader["PharmacyAddressLine3"].ToString();
                    pharmacy.PharmacyAddressPostcode = dataReader["PharmacyAddressPostcode"].ToString();
                    pharmacy.PharmacyId = dataReader["PharmacyId"].ToString();
                    pharmacy.PharmacyAddressTown = dataReader["PharmacyAddressTown"].ToString();
                    // The returned CrmReference is trimmed and lowercased, for example " Ph01 "
                    // becomes "ph01".
                    pharmacy.CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower();
                    pharmacy.PharmacyPractice = dataReader["PharmacyPractice"].ToString();
                    pharmacy.PharmacyTelephoneNumber = dataReader["PharmacyTelephoneNumber"].ToString();
                    pharmacy.IsActive = (bool)dataReader["IsActive"];
                    // A duplicate PharmacyId throws ArgumentException, and a DBNull id becomes the
                    // key "".
                    dictionary.Add(pharmacy.PharmacyId, pharmacy);
                }
                return dictionary;
            }
        }
    }
}

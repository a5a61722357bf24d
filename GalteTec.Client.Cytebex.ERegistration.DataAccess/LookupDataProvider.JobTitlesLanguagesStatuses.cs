/*
 * Loads reference lists from stored procedures into dictionaries keyed by each row's id, and gets,
 * saves and deletes job titles and languages. Each static method works the same way. It opens the
 * default configured database through Enterprise Library and builds a stored-procedure command. It
 * applies the shared timeout from UtilityHelper when that value is non-zero, then maps reader
 * columns onto entity properties by column name. Search methods return every row, Get methods
 * return the first matching row or null, Save methods return a ResponseCode read from the
 * procedure's result row and write the stored id back onto the entity, and Delete methods run a
 * non-query. Methods keep no state between calls, so they can be called in any order.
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
    // lookup data provider
    public partial class LookupDataProvider : DataProviderBase
    {
        /// <summary>
        /// Searches the FileFormat
        /// </summary>
        /// <returns>Returns the FileFormat object collection</returns>
        public static Dictionary<string, FileFormat> FileFormatSearch()
        {
            // Keyed by FileFormatId. Dictionary.Add throws ArgumentException if the procedure
            // returns two rows with the same id, so the method depends on ids being unique in the
            // result.
            Dictionary<string, FileFormat> fileFormats = new Dictionary<string, FileFormat>();

            // CreateDatabase with no name resolves the default database from Enterprise Library
            // configuration, so every method in this class targets that same connection.
            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "FileFormatSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);
            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            // A timeout of zero leaves the provider's default command timeout in place. Any other
            // value replaces it; for example, 120 gives the command a 120-second limit.
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // The using block disposes the reader even if mapping throws, and Enterprise Library
            // closes the connection it opened for the reader when the reader is closed.
            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    FileFormat fileFormat = new FileFormat();
                    // ToString on a column holding DBNull yields an empty string, so null columns
                    // in these string mappings arrive as "" rather than null. A null id column
                    // becomes the dictionary key "".
                    fileFormat.FileFormatDescription = resultSet["FileFormatDescription"].ToString();
                    fileFormat.FileFormatId = resultSet["FileFormatId"].ToString();
                    fileFormat.FileFormatShortcode = resultSet["FileFormatShortcode"].ToString();
                    fileFormat.FileFormatBrowseContentType = resultSet["FileFormatBrowseContentType"].ToString();

                    fileFormats.Add(fileFormat.FileFormatId, fileFormat);
                }
            }
            // When the procedure yields no rows, the method returns an empty dictionary, not null.
            return fileFormats;
        }

        /// <summary>
        /// Retrieves the JobTitle object
        /// </summary>
        /// <param name="jobTitleId">JobTitle id correstponding to JobTitle object</param>
        /// <returns>Returns the JobTitle object.</returns>
        public static JobTitle JobTitleGet(string jobTitleId)
        {
            // Stays null when the id is null or empty, in which case no database call is made, or
            // when the procedure returns no row. Callers must check for null.
            JobTitle jobTitle = null;

            if (!string.IsNullOrEmpty(jobTitleId))
            {
                Database db = DatabaseFactory.CreateDatabase();
                // Reuses the JobTitleSearch procedure filtered by @jobTitleId instead of a
                // separate get procedure. Only the first row read is mapped, and any further rows
                // are ignored.
                const string SQL_COMMAND = "JobTitleSearch";
                DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

                int commadnTimeout = 0;
                commadnTimeout = UtilityHelper.SetCommandTimeout;
                if (commadnTimeout != 0)
                    command.CommandTimeout = commadnTimeout;

                db.AddInParameter(command, "@jobTitleId", DbType.String, jobTitleId);
                using (IDataReader resultSet = db.ExecuteReader(command))
                {
                    if (resultSet.Read())
                    {
                        jobTitle = new JobTitle();
                        jobTitle.JobTitleDescription = resultSet["JobTitleDescription"].ToString();
                        jobTitle.JobTitleId = resultSet["JobTitleId"].ToString();
                        jobTitle.JobTitleShortcode = resultSet["JobTitleShortcode"].ToString();
                        jobTitle.CreatedBy = resultSet["CreatedBy"].ToString();
                        jobTitle.ModifiedBy = resultSet["ModifiedBy"].ToString();
                        // These direct casts throw InvalidCastException if the column is DBNull,
                        // so DateCreated, DateModified and IsActive must come back non-null for
                        // the mapping to succeed.
                        jobTitle.DateCreated = (DateTime)resultSet["DateCreated"];
                        jobTitle.DateModified = (DateTime)resultSet["DateModified"];
                        // The four audit name columns pass through DecryptUserData before being
                        // stored on the entity. All other string columns are copied exactly as
                        // read.
                        jobTitle.CreatedByFirstName = DecryptUserData(resultSet["CreatedByFirstName"].ToString());
                        jobTitle.CreatedByLastName = DecryptUserData(resultSet["CreatedByLastName"].ToString());
                        jobTitle.ModifiedByFirstName = DecryptUserData(resultSet["ModifiedByFirstName"].ToString());
                        jobTitle.ModifiedByLastName = DecryptUserData(resultSet["ModifiedByLastName"].ToString());
                        // Unlike the mapping in JobTitleSearch, this one does not set
                        // IsSystemRecord, so an entity loaded here keeps that property's default
                        // value.
                        jobTitle.IsActive = (bool)resultSet["IsActive"];
                    }
                }
            }

            return jobTitle;
        }

        /// <summary>
        /// Searches the JobTitle
        /// </summary>
        /// <returns>Returns the JobTitle object collection</returns>
        public static Dictionary<string, JobTitle> JobTitleSearch(bool? isActive)
        {
            // Keyed by JobTitleId. A duplicate id in the result makes Add throw, and everything
            // read so far is lost to the caller.
            Dictionary<string, JobTitle> jobTitles = new Dictionary<string, JobTitle>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "JobTitleSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // When isActive is null, no filter parameter is sent and the procedure's own default
            // applies. When it is true or false, @isActive is passed so the procedure can filter
            // on that value.
            if (isActive.HasValue)
                db.AddInParameter(command, "@isActive", DbType.Boolean, isActive);

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    JobTitle jobTitle = new JobTitle();
                    jobTitle.JobTitleDescription = resultSet["JobTitleDescription"].ToString();
                    jobTitle.JobTitleId = resultSet["JobTitleId"].ToString();
                    jobTitle.JobTitleShortcode = resultSet["JobTitleShortcode"].ToString();
                    jobTitle.CreatedBy = resultSet["CreatedBy"].ToString();
                    jobTitle.ModifiedBy = resultSet["ModifiedBy"].ToString();
                    jobTitle.DateCreated = (DateTime)resultSet["DateCreated"];
                    jobTitle.DateModified = (DateTime)resultSet["DateModified"];
                    jobTitle.CreatedByFirstName = DecryptUserData(resultSet["CreatedByFirstName"].ToString());
                    jobTitle.CreatedByLastName = DecryptUserData(resultSet["CreatedByLastName"].ToString());
                    jobTitle.ModifiedByFirstName = DecryptUserData(resultSet["ModifiedByFirstName"].ToString());
                    jobTitle.ModifiedByLastName = DecryptUserData(resultSet["ModifiedByLastName"].ToString());
                    jobTitle.IsActive = (bool)resultSet["IsActive"];
                    // IsSystemRecord is read only in this search mapping. The cast requires the
                    // column to be present and non-null in every row.
                    jobTitle.IsSystemRecord = (bool)resultSet["IsSystemRecord"];
                    jobTitles.Add(jobTitle.JobTitleId, jobTitle);
                }
            }

            return jobTitles;
        }


        /// <summary>
        /// Saves the validated job title object
        /// </summary>
        /// <param name="jobTitle">jobtitle object to be saved</param>
        /// <returns>Returns the response code on save</returns>
        public static ResponseCode JobTitleSave(JobTitle jobTitle, string userId)
        {

            // The caller's entity is updated in place. On success its JobTitleId is overwritten
            // with the id the procedure returns, so after the call the object carries the stored
            // id.
            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "JobTitleSave";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // jobTitle is dereferenced here without a null check, so a null argument throws
            // NullReferenceException. A null or empty JobTitleId leaves @JobTitleId off the
            // command entirely, and the id is then taken from the result row on success.
            if (!string.IsNullOrEmpty(jobTitle.JobTitleId))
                db.AddInParameter(command, "@JobTitleId", DbType.String, jobTitle.JobTitleId);

            db.AddInParameter(command, "@JobTitleDescription", DbType.String, jobTitle.JobTitleDescription);
            db.AddInParameter(command, "@JobTitleShortcode", DbType.String, jobTitle.JobTitleShortcode);
            db.AddInParameter(command, "@IsActive", DbType.String, jobTitle.IsActive);
            db.AddInParameter(command, "@UserId", DbType.String, userId);

            // ExecuteReader is used instead of ExecuteNonQuery because the procedure reports its
            // outcome as a result row carrying ResponseCode and JobTitleId columns.
            using (IDataReader resultSet = db.ExecuteReader(command))
            {

                // If the procedure returns no row at all, the method falls through to the else
                // branch and returns ResponseCode.Invalid without touching the entity.
                if (resultSet.Read())
                {
                    // Enum.Parse accepts a ResponseCode member name or its numeric value as text,
                    // matched case-sensitively. It throws ArgumentException for anything it cannot
                    // match, including the empty string produced from a null column.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), resultSet["ResponseCode"].ToString()) == ResponseCode.Success)
                    {

                        // The id is read before returning. The using block still disposes the
                        // reader when the return statement leaves it.
                        jobTitle.JobTitleId = resultSet["JobTitleId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Any code other than Success is passed back to the caller unchanged, and
                        // the entity's JobTitleId is left as it was before the call.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), resultSet["ResponseCode"].ToString());
                    }
                }
                else
                    return ResponseCode.Invalid;
            }
        }


        /// <summary>
        /// Deletes the supplied JobTitle id by making the dateDeleted field value 
        /// in the database to the current system time
        /// </summary>
        /// <param name="jobTitleId">The JobTitle id to be deleted</param>
        public static void JobTitleDelete(string jobTitleId, string userId)
        {
            // Returns nothing, so the caller gets no indication of whether a row was affected.
            // Exceptions thrown by ExecuteNonQuery propagate to the caller.
            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "JobTitleDelete";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // Both parameters are added only when both strings are non-empty. If either one is
            // null or empty, the procedure is still executed, but with neither parameter supplied.
            if (!string.IsNullOrEmpty(jobTitleId) && !string.IsNullOrEmpty(userId))
            {
                db.AddInParameter(command, "@JobTitleId", DbType.String, jobTitleId);
                db.AddInParameter(command, "@UserId", DbType.String, userId);
            }

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Retrieves the Language object
        /// </summary>
        /// <param name="languageId">Language id correstponding to Language object</param>
        /// <returns>Returns the Language object.</returns>
        public static Language LanguageGet(string languageId)
        {
            // Stays null when languageId is null or empty, in which case no database call is made,
            // or when the procedure returns no row.
            Language language = null;

            if (!string.IsNullOrEmpty(languageId))
            {
                Database db = DatabaseFactory.CreateDatabase();
                // Reuses the LanguageSearch procedure filtered by @languageId. Only the first row
                // returned is mapped.
                const string SQL_COMMAND = "LanguageSearch";
                DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

                int commadnTimeout = 0;
                commadnTimeout = UtilityHelper.SetCommandTimeout;
                if (commadnTimeout != 0)
                    command.CommandTimeout = commadnTimeout;

                db.AddInParameter(command, "@languageId", DbType.String, languageId);
                using (IDataReader resultSet = db.ExecuteReader(command))
                {
                    if (resultSet.Read())
                    {
                        language = new Language();
                        language.LanguageDescription = resultSet["LanguageDescription"].ToString();
                        language.LanguageId = resultSet["LanguageId"].ToString();
                        language.LanguageShortcode = resultSet["LanguageShortcode"].ToString();
                        language.CreatedBy = resultSet["CreatedBy"].ToString();
                        language.ModifiedBy = resultSet["ModifiedBy"].ToString();
                        language.DateCreated = (DateTime)resultSet["DateCreated"];
                        language.DateModified = (DateTime)resultSet["DateModified"];
                        // As with job titles, only the four audit name columns pass through
                        // DecryptUserData. The remaining columns are copied as read or cast
                        // directly.
                        language.CreatedByFirstName = DecryptUserData(resultSet["CreatedByFirstName"].ToString());
                        language.CreatedByLastName = DecryptUserData(resultSet["CreatedByLastName"].ToString());
                        language.ModifiedByFirstName = DecryptUserData(resultSet["ModifiedByFirstName"].ToString());
                        language.ModifiedByLastName = DecryptUserData(resultSet["ModifiedByLastName"].ToString());
                        // LanguageGet maps the audit fields but not CrmReference, while
                        // LanguageSearch maps CrmReference but none of the audit fields. A
                        // Language from either method therefore lacks the other method's fields.
                        language.IsActive = (bool)resultSet["IsActive"];
                    }
                }
            }

            return language;
        }

        /// <summary>
        /// Searches the Language
        /// </summary>
        /// <returns>Returns the Language object collection</returns>
        public static Dictionary<string, Language> LanguageSearch(bool? isActive)
        {
            // Keyed by LanguageId. A duplicate id in the result makes Add throw.
            Dictionary<string, Language> languages = new Dictionary<string, Language>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "LanguageSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // A null isActive sends no filter parameter. A value of true or false is passed as
            // @isActive.
            if (isActive.HasValue)
                db.AddInParameter(command, "@isActive", DbType.Boolean, isActive);

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    Language language = new Language();
                    language.LanguageDescription = resultSet["LanguageDescription"].ToString();
                    language.LanguageId = resultSet["LanguageId"].ToString();
                    language.LanguageShortcode = resultSet["LanguageShortcode"].ToString();
                    // CrmReference is trimmed and lower-cased; for example, " EN-GB " is stored as
                    // "en-gb". Lookups against this value should normalise their input the same
                    // way. A null column becomes "".
                    language.CrmReference = resultSet["CrmReference"].ToString().Trim().ToLower();

                    language.IsActive = (bool)resultSet["IsActive"];

                    languages.Add(language.LanguageId, language);
                }
            }
            return languages;
        }


        /// <summary>
        /// Saves the validated Language object
        /// </summary>
        /// <param name="language">Language object to be saved</param>
        /// <returns>Returns the response code on save</returns>
        public static ResponseCode LanguageSave(Language language, string userId)
        {

            // Works like JobTitleSave. The Language passed in is updated in place, and its
            // LanguageId is replaced by the id the procedure returns on success.
            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "LanguageSave";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // language is dereferenced without a null check. An empty or null LanguageId omits
            // @LanguageId from the command.
            if (!string.IsNullOrEmpty(language.LanguageId))
                db.AddInParameter(command, "@LanguageId", DbType.String, language.LanguageId);
            
            db.AddInParameter(command, "@LanguageDescription", DbType.String, language.LanguageDescription);
            db.AddInParameter(command, "@LanguageShortcode", DbType.String, language.LanguageShortcode);
            db.AddInParameter(command, "@IsActive", DbType.String, language.IsActive);
            db.AddInParameter(command, "@UserId", DbType.String, userId);

            // The procedure's outcome arrives as a single result row. If no row is returned, the
            // method returns ResponseCode.Invalid.
            using (IDataReader resultSet = db.ExecuteReader(command))
            {

                if (resultSet.Read())
                {
                    // Enum.Parse throws ArgumentException if the ResponseCode text matches no
                    // member, so the procedure must return a member name or a numeric value.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), resultSet["ResponseCode"].ToString()) == ResponseCode.Success)
                    {

                        // The stored id is written back only on success, so after a failed save
                        // the entity keeps its earlier LanguageId.
                        language.LanguageId = resultSet["LanguageId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Non-success codes are returned as parsed, and the entity's fields are
                        // left untouched.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), resultSet["ResponseCode"].ToString());
                    }
                }
                else
                    return ResponseCode.Invalid;
            }
        }


        /// <summary>
        /// Deletes the supplied Language id by making the dateDeleted field value 
        /// in the database to the current system time
        /// </summary>
        /// <param name="languageId">The Language id to be deleted</param>
        public static void LanguageDelete(string languageId, string userId)
        {
            // Executes the delete without reading any result. The caller learns only that no
            // exception was thrown.
            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "LanguageDelete";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            // Parameters are added only when both strings are non-empty. Otherwise the procedure
            // runs with no parameters at all.
            if (!string.IsNullOrEmpty(languageId) && !string.IsNullOrEmpty(userId))
            {
                db.AddInParameter(command, "@LanguageId", DbType.String, languageId);
                db.AddInParameter(command, "@UserId", DbType.String, userId);
            }

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Searches the Migration Task Status's
        /// </summary>
        /// <returns>Returns the Migration Task Status  object collection</returns>
        public static Dictionary<string, MigrationTaskStatus> MigrationTaskStatusSearch()
        {
            // Takes no filter, so every row the procedure returns is mapped. The result is keyed
            // by MigrationTaskStatusId, and a duplicate id makes Add throw.
            Dictionary<string, MigrationTaskStatus> migrationTaskStatus = new Dictionary<string, MigrationTaskStatus>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "MigrationTaskStatusSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);
            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    MigrationTaskStatus ms = new MigrationTaskStatus();
                    ms.MigrationTaskStatusDescription = resultSet["MigrationTaskStatusDescription"].ToString();
                    ms.MigrationTaskStatusId = resultSet["MigrationTaskStatusId"].ToString();
                    ms.MigrationTaskStatusShortcode = resultSet["MigrationTaskStatusShortcode"].ToString();

                    migrationTaskStatus.Add(ms.MigrationTaskStatusId, ms);
                }
            }
            return migrationTaskStatus;
        }

        /// <summary>
        /// Searches the Patient Status's
        /// </summary>
        /// <returns>Returns the Patient Status  object collection</returns>
        public static Dictionary<string, PatientStatus> PatientStatusSearch()
        {
            // Keyed by PatientStatusId, with every returned row included. A duplicate id makes Add
            // throw.
            Dictionary<string, PatientStatus> patientStatus = new Dictionary<string, PatientStatus>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "PatientStatusSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    PatientStatus ps = new PatientStatus();
                    ps.PatientStatusDescription = resultSet["PatientStatusDescription"].ToString();
                    ps.PatientStatusId = resultSet["PatientStatusId"].ToString();
                    ps.PatientStatusShortcode = resultSet["PatientStatusShortcode"].ToString();
                    // CrmReference is trimmed and lower-cased the same way as in LanguageSearch,
                    // so comparisons against it should use normalised input.
                    ps.CrmReference = resultSet["CrmReference"].ToString().Trim().ToLower();

                    patientStatus.Add(ps.PatientStatusId, ps);
                }
            }
            return patientStatus;
        }


        /// <summary>
        /// Searches the Patient Submission Status
        /// </summary>
        /// <returns>Returns the Patient Submission Status Description object collection</returns>
        public static Dictionary<string, PatientSubmissionStatus> PatientSubmissionStatusSearch()
        {
            // Keyed by PatientSubmissionStatusId, with no filter parameter. An empty result gives
            // an empty dictionary.
            Dictionary<string, PatientSubmissionStatus> patientSubmissionStatus = new Dictionary<string, PatientSubmissionStatus>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "PatientSubmissionStatusSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    PatientSubmissionStatus pss = new PatientSubmissionStatus();
                    pss.PatientSubmissionStatusDescription = resultSet["PatientSubmissionStatusDescription"].ToString();
                    pss.PatientSubmissionStatusId = resultSet["PatientSubmissionStatusId"].ToString();
                    pss.PatientSubmissionStatusShortcode = resultSet["PatientSubmissionStatusShortcode"].ToString();

                    patientSubmissionStatus.Add(pss.PatientSubmissionStatusId, pss);
                }
            }
            return patientSubmissionStatus;
        }

        /// <summary>
        /// Searches the Feeding Methods
        /// </summary>
        /// <returns>Returns the Feeding Methods object collection</returns>
        public static Dictionary<string, FeedingMethod> FeedingMethodSearch()
        {
            // Keyed by FeedingMethodId. Every row returned by the procedure is added, and a
            // duplicate id makes Add throw.
            Dictionary<string, FeedingMethod> feedingMethods = new Dictionary<string, FeedingMethod>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "FeedingMethodSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    FeedingMethod feedingMethod = new FeedingMethod();
                    feedingMethod.FeedingMethodDescription = resultSet["FeedingMethodDescription"].ToString();
                    feedingMethod.FeedingMethodId = resultSet["FeedingMethodId"].ToString();
                    feedingMethod.FeedingMethodShortCode = resultSet["FeedingMethodShortCode"].ToString();
                    // Trimmed and lower-cased; for example, " ABC " becomes "abc". A null column
                    // becomes "".
                    feedingMethod.CrmReference = resultSet["CrmReference"].ToString().Trim().ToLower();

                    feedingMethods.Add(feedingMethod.FeedingMethodId, feedingMethod);
                }
            }
            return feedingMethods;
        }

        /// <summary>
        /// Searches the Delivery Couriers
        /// </summary>
        /// <returns>Returns the Delivery Couriers object collection</returns>
        public static Dictionary<string, DeliveryCourier> DeliveryCourierSearch()
        {
            // Keyed by DeliveryCourierId. Each row is mapped into a new entity and then added to
            // this dictionary.
            Dictionary<string, DeliveryCourier> deliveryCourier = new Dictionary<string, DeliveryCourier>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "DeliveryCourierSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;

            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    DeliveryCourier deliveryCouriers = new DeliveryCourier();
                    deliveryCouriers.DeliveryCourierURL = resultSet["DeliveryCourierURL"].ToString();
                    deliveryCouriers.DeliveryCourierId = resultSet["DeliveryCourierId"].ToString();
                    deliveryCouriers.DeliveryCourierShortCode = resultSet["DeliveryCourierShortCode"].ToString();
                    // CrmCourierId is normalised by trimming and lower-casing, while
                    // DeliveryCourierURL and the other columns are copied exactly as read.
                    deliveryCouriers.CrmCourierId = resultSet["CrmCourierId"].ToString().Trim().ToLower();

                    deliveryCourier.Add(deliveryCouriers.DeliveryCourierId, deliveryCouriers);
                }
            }
            return deliveryCourier;
        }

        /// <summary>
        /// Searches the Patient Uplift Pump Statuses
        /// </summary>
        /// <returns>Returns the Patient Uplift Pump Status object collection</returns>
        public static Dictionary<string, PatientUpliftPumpStatus> PatientUpliftPumpStatusSearch()
        {
            // Keyed by PatientUpliftPumpStatusId, with no filter parameter. A duplicate id makes
            // Add throw.
            Dictionary<string, PatientUpliftPumpStatus> patientUpliftPumpStatus = new Dictionary<string, PatientUpliftPumpStatus>();

            Database db = DatabaseFactory.CreateDatabase();
            const string SQL_COMMAND = "PatientUpliftPumpStatusSearch";
            DbCommand command = db.GetStoredProcCommand(SQL_COMMAND);

            int commadnTimeout = 0;
            commadnTimeout = UtilityHelper.SetCommandTimeout;
            if (commadnTimeout != 0)
                command.CommandTimeout = commadnTimeout;


            using (IDataReader resultSet = db.ExecuteReader(command))
            {
                while (resultSet.Read())
                {
                    PatientUpliftPumpStatus pus = new PatientUpliftPumpStatus();
                    pus.PatientUpliftPumpStatusDescription = resultSet["PatientUpliftPumpStatusDescription"].ToString();
                    pus.PatientUpliftPumpStatusId = resultSet["PatientUpliftPumpStatusId"].ToString();
                    pus.PatientUpliftPumpStatusShortcode = resultSet["PatientUpliftPumpStatusShortCode"].ToString();

                    patientUpliftPumpStatus.Add(pus.PatientUpliftPumpStatusId, pus);
                }
            }
            // When the procedure yields no rows, the method returns an empty dictionary rather
            // than null.
            return patientUpliftPumpStatus;
        }
    }// end class: LookupDataProvider
}// end namespace

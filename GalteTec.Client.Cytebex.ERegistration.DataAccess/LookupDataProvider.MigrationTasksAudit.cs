/*
 * Runs named stored procedures against the default Enterprise Library database and maps their
 * results for migration tasks, the patients attached to them, the migration audit trail, system
 * API call records and several entity audit searches. Every method is static and self-contained:
 * it creates its own Database and DbCommand, applies the shared timeout setting, adds parameters
 * and executes, so no state carries between calls. Command methods read a single ResponseCode row
 * into Enumeration.ResponseCode, search methods copy rows into dictionaries keyed by id, and the
 * audit and API-call searches return the raw DataSet. Patient names and audit references pass
 * through the inherited encryption helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using Enumeration = GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// <para>The class that contains the SQL data access state for Lookup.</para>
    /// </summary>
	public partial class LookupDataProvider : DataProviderBase
    {
        #region Patient


        #region MigrationTaskPatientSave
        /// <summary>
        /// Saves the migration task patient.
        /// </summary>
        /// <param name="migrationTaskPatient">The migration task patient.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        public static Enumeration.ResponseCode MigrationTaskPatientSave(MigrationTaskPatient migrationTaskPatient, string userId)
        {
            // DatabaseFactory.CreateDatabase with no name resolves the default database from
            // configuration; a new Database is built on every call, so nothing is shared with the
            // other methods here.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskPatientSave";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            // The shared UtilityHelper setting is applied only when it is non-zero, because a
            // CommandTimeout of 0 would remove the time limit entirely; with 0 the command keeps
            // its provider default. Every method below repeats this step.
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            // The entity is not checked first, so a null migrationTaskPatient throws
            // NullReferenceException here, before any command runs.
            database.AddInParameter(dbCommand, "@MigrationTaskId", DbType.String, migrationTaskPatient.MigrationTaskId);
            database.AddInParameter(dbCommand, "@PatientCrmReference", DbType.String, migrationTaskPatient.PatientCrmReference);
            // The patient name is encrypted with the inherited EncryptPatientData before it
            // reaches the procedure; MigrationTaskPatientSearch reads the same column back through
            // DecryptPatientData, so the two helpers have to stay paired.
            database.AddInParameter(dbCommand, "@PatientName", DbType.String, DataProviderBase.EncryptPatientData(migrationTaskPatient.PatientName));
            database.AddInParameter(dbCommand, "@IsMigrated", DbType.Boolean, migrationTaskPatient.IsMigrated);
            // The reader is disposed when the using block ends, and that includes the early
            // returns inside it.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Only the first row is read. Enum.Parse accepts either a member name or its
                // numeric value, so a ResponseCode column holding either maps onto the enum, while
                // any other text throws ArgumentException. A parsed Success returns Success, any
                // other parsed code is returned unchanged, and a procedure that returns no row at
                // all yields ResponseCode.None.
                if (dataReader.Read())
                    if ((Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Enumeration.ResponseCode.Success)
                        return Enumeration.ResponseCode.Success;
                    else
                        return (Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                else
                    return Enumeration.ResponseCode.None;
            }

        }
        #endregion

        #endregion

        #region Task


        #region MigrationTaskCreate
        /// <summary>
        /// Creates the migration task.
        /// </summary>
        /// <param name="migrationTask">The migration task.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        public static Enumeration.ResponseCode MigrationTaskCreate(MigrationTask migrationTask, string userId)
        {
            // Same open, timeout and parameter steps as MigrationTaskPatientSave, against the
            // MigrationTaskCreate procedure.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskCreate";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            // The description, the four migrate flags, TrustId and IsActive are all read from the
            // caller's migrationTask; a null migrationTask throws NullReferenceException here.
            database.AddInParameter(dbCommand, "@MigrationTaskDescription", DbType.String, migrationTask.MigrationTaskDescription);
            database.AddInParameter(dbCommand, "@IsMigrateAncillary", DbType.String, migrationTask.IsMigrateAncillary);
            database.AddInParameter(dbCommand, "@IsMigrateFeed", DbType.String, migrationTask.IsMigrateFeed);
            database.AddInParameter(dbCommand, "@IsMigratePlastic", DbType.String, migrationTask.IsMigratePlastic);
            database.AddInParameter(dbCommand, "@IsMigratePump", DbType.String, migrationTask.IsMigratePump);
            database.AddInParameter(dbCommand, "@TrustId", DbType.String, migrationTask.TrustId);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, migrationTask.IsActive);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // No row gives ResponseCode.None and a non-Success code is parsed and returned,
                // exactly as in the other command methods.
                if (dataReader.Read())
                    if ((Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Enumeration.ResponseCode.Success)
                    {
                        // On success the result row also carries the new MigrationTaskId, which is
                        // written back into the caller's migrationTask object; callers read the id
                        // from that object after a Success return. On any other outcome
                        // MigrationTaskId is left as it was.
                        migrationTask.MigrationTaskId = dataReader["MigrationTaskId"].ToString();
                        return (Enumeration.ResponseCode)Enumeration.ResponseCode.Success;
                    }
                    else
                        return (Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                else
                    return Enumeration.ResponseCode.None;
            }

        }
        #endregion

        #region MigrationTaskCancel
        /// <summary>
        /// Cancels the migration task.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        public static Enumeration.ResponseCode MigrationTaskCancel(string migrationTaskId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskCancel";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            // The task is identified only by its id string; no entity is loaded or checked before
            // the procedure runs.
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Same result contract as the other command methods: Success, another parsed
                // ResponseCode, or None when the procedure returns no row.
                if (dataReader.Read())
                    if ((Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Enumeration.ResponseCode.Success)
                        return Enumeration.ResponseCode.Success;
                    else
                        return (Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                else
                    return Enumeration.ResponseCode.None;
            }

        }
        #endregion

        #region MigrationTaskFail
        /// <summary>
        /// Fails the migration task.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <param name="comments">The comments.</param>
        /// <param name="userId">The user identifier.</param>
        public static void MigrationTaskFail(string migrationTaskId, string comments, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskFail";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            // The comments text is passed through UtilityHelper.GetSubString with a limit of 200
            // before it is sent, rather than being passed as it stands.
            database.AddInParameter(dbCommand, "@comments", DbType.String, UtilityHelper.GetSubString(comments, 200));
            // @LoggedUserId is added only for a non-null, non-empty userId; otherwise the
            // parameter is left off the command altogether instead of being sent as null.
            if (!string.IsNullOrEmpty(userId))
                database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            // This method returns nothing and uses ExecuteNonQuery, so any outcome the procedure
            // reports is not read; a problem reaches the caller only as an exception from the
            // database call.
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region MigrationTaskProcess
        /// <summary>
        /// Processes the migration task.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <param name="userId">The user identifier.</param>
        public static void MigrationTaskProcess(string migrationTaskId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskProcess";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            // As in MigrationTaskFail, the user parameter is optional: null and empty userId are
            // treated alike and both omit @LoggedUserId.
            if (!string.IsNullOrEmpty(userId))
                database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            // No result is read here either; the caller gets no ResponseCode, only an exception if
            // the call fails.
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region MigrationTaskComplete
        /// <summary>
        /// Completes the migration task.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        public static Enumeration.ResponseCode MigrationTaskComplete(string migrationTaskId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskComplete";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            // Here userId is always added, even when null or empty, unlike MigrationTaskFail and
            // MigrationTaskProcess.
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Same first-row ResponseCode handling: Success, another parsed code, or None for
                // an empty result.
                if (dataReader.Read())
                    if ((Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Enumeration.ResponseCode.Success)
                        return Enumeration.ResponseCode.Success;
                    else
                        return (Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                else
                    return Enumeration.ResponseCode.None;
            }

        }
        #endregion

        #region MigrationTaskSchedule
        /// <summary>
        /// Schedules the migration task.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        public static Enumeration.ResponseCode MigrationTaskSchedule(string migrationTaskId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskSchedule";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            // @LoggedUserId is added unconditionally, as in Cancel and Complete.
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, userId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Same first-row ResponseCode handling as the other command methods, with None
                // meaning the procedure returned no row.
                if (dataReader.Read())
                    if ((Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Enumeration.ResponseCode.Success)
                        return Enumeration.ResponseCode.Success;
                    else
                        return (Enumeration.ResponseCode)Enum.Parse(typeof(Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                else
                    return Enumeration.ResponseCode.None;
            }

        }
        #endregion

        #region MigrationTaskSearch
        /// <summary>
        /// Searches the migration task.
        /// </summary>
        /// <param name="migrationTaskSearch">The migration task search.</param>
        /// <returns></returns>
        public static Dictionary<string, MigrationTask> MigrationTaskSearch(MigrationTaskSearch migrationTaskSearch)
        {
            // Results are keyed by MigrationTaskId. Dictionary.Add throws ArgumentException if two
            // rows share an id, and a Dictionary's enumeration order is not guaranteed to follow
            // the procedure's row order.
            Dictionary<string, MigrationTask> dicTerritory = new Dictionary<string, MigrationTask>();
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;

            // A null migrationTaskSearch throws NullReferenceException here. Each filter is added
            // only when set: IsActive only when it has a value, and the string filters only when
            // non-null and non-empty, so null and empty are treated alike. Example: a search with
            // only TrustId filled in sends just @TrustId.
            if (migrationTaskSearch.IsActive.HasValue)
                database.AddInParameter(dbCommand, "@isActive", DbType.Boolean, migrationTaskSearch.IsActive);

            if (!string.IsNullOrEmpty(migrationTaskSearch.TrustId))
                database.AddInParameter(dbCommand, "@TrustId", DbType.String, migrationTaskSearch.TrustId);

            if (!string.IsNullOrEmpty(migrationTaskSearch.MigrationTaskStatusId))
                database.AddInParameter(dbCommand, "@MigrationTaskStatusId", DbType.String, migrationTaskSearch.MigrationTaskStatusId);

            if (!string.IsNullOrEmpty(migrationTaskSearch.MigrationTaskDescription))
                database.AddInParameter(dbCommand, "@MigrationTaskDescription", DbType.String, migrationTaskSearch.MigrationTaskDescription);

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Each row becomes a new MigrationTask. String columns go through ToString, so a
                // database NULL arrives as an empty string, while the bool and DateTime columns
                // are cast directly, so a NULL in any of them throws InvalidCastException.
                while (dataReader.Read())
                {
                    MigrationTask MigrationTask = new MigrationTask();
                    MigrationTask.MigrationTaskDescription = dataReader["MigrationTaskDescription"].ToString();
                    MigrationTask.MigrationTaskAutoNumber = dataReader["MigrationTaskAutoNumber"].ToString();
                    MigrationTask.MigrationTaskId = dataReader["MigrationTaskId"].ToString();
                    MigrationTask.TrustId = dataReader["TrustId"].ToString();
                    MigrationTask.MigrationTaskStatusId = dataReader["MigrationTaskStatusId"].ToString();
                    MigrationTask.MigrationTaskStatusDescription = dataReader["MigrationTaskStatusDescription"].ToString();
                    MigrationTask.IsMigrateAncillary = (bool)dataReader["IsMigrateAncillary"];
                    MigrationTask.IsMigrateFeed = (bool)dataReader["IsMigrateFeed"];
                    MigrationTask.IsMigratePlastic = (bool)dataReader["IsMigratePlastic"];
                    MigrationTask.IsMigratePump = (bool)dataReader["IsMigratePump"];
                    MigrationTask.TrustName = dataReader["TrustName"].ToString();
                    MigrationTask.CreatedBy = dataReader["CreatedBy"].ToString();
                    MigrationTask.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    MigrationTask.DateCreated = (DateTime)dataReader["DateCreated"];
                    MigrationTask.DateModified = (DateTime)dataReader["DateModified"];
                    MigrationTask.IsActive = (bool)dataReader["IsActive"];
                    // Add, not the indexer, is used, so a repeated MigrationTaskId stops the
                    // search with an exception instead of overwriting the earlier entry.
                    dicTerritory.Add(MigrationTask.MigrationTaskId, MigrationTask);
                }
            }
            // When no rows match, an empty dictionary is returned, never null.
            return dicTerritory;
        }
        #endregion

        #region MigrationTaskGet
        /// <summary>
        /// Returns null when the procedure yields no row; otherwise it maps only the first row,
        /// using the same columns as MigrationTaskSearch plus CreatedByFirstName and
        /// CreatedByLastName, which the Get procedure's result therefore has to include.
        /// </summary>
        public static MigrationTask MigrationTaskGet(string migrationTaskId)
        {
            // Stays null unless a row is read, which is how callers detect an unknown id.
            MigrationTask MigrationTask = null;
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskGet";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // An if rather than a while: any rows after the first are ignored.
                if (dataReader.Read())
                {
                    MigrationTask = new MigrationTask();
                    MigrationTask.MigrationTaskDescription = dataReader["MigrationTaskDescription"].ToString();
                    MigrationTask.MigrationTaskAutoNumber = dataReader["MigrationTaskAutoNumber"].ToString();
                    MigrationTask.MigrationTaskId = dataReader["MigrationTaskId"].ToString();
                    MigrationTask.TrustId = dataReader["TrustId"].ToString();
                    MigrationTask.MigrationTaskStatusId = dataReader["MigrationTaskStatusId"].ToString();
                    MigrationTask.MigrationTaskStatusDescription = dataReader["MigrationTaskStatusDescription"].ToString();
                    MigrationTask.IsMigrateAncillary = (bool)dataReader["IsMigrateAncillary"];
                    MigrationTask.IsMigrateFeed = (bool)dataReader["IsMigrateFeed"];
                    MigrationTask.IsMigratePlastic = (bool)dataReader["IsMigratePlastic"];
                    MigrationTask.IsMigratePump = (bool)dataReader["IsMigratePump"];
                    MigrationTask.TrustName = dataReader["TrustName"].ToString();
                    MigrationTask.CreatedBy = dataReader["CreatedBy"].ToString();
                    MigrationTask.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    MigrationTask.DateCreated = (DateTime)dataReader["DateCreated"];
                    MigrationTask.DateModified = (DateTime)dataReader["DateModified"];
                    // These two columns are read only here, not in MigrationTaskSearch; a result
                    // set without them makes the reader's indexer throw.
                    MigrationTask.CreatedByFirstName = dataReader["CreatedByFirstName"].ToString();
                    MigrationTask.CreatedByLastName = dataReader["CreatedByLastName"].ToString();
                    MigrationTask.IsActive = (bool)dataReader["IsActive"];
                }
            }
            return MigrationTask;
        }


        #endregion

        #region MigrationTaskPatientSearch
        /// <summary>
        /// Searches the migration task patient.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <returns></returns>
        public static Dictionary<string, MigrationTaskPatient> MigrationTaskPatientSearch(string migrationTaskId)
        {
            // Keyed by MigrationTaskPatientId rather than PatientCrmReference, so one CRM
            // reference can appear under several entries, while a repeated MigrationTaskPatientId
            // throws ArgumentException from Add.
            Dictionary<string, MigrationTaskPatient> dicTerritory = new Dictionary<string, MigrationTaskPatient>();
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "MigrationTaskPatientSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            // migrationTaskId is always sent, even when null or empty; there are no optional
            // filters in this search.
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    MigrationTaskPatient MigrationTaskPatient = new MigrationTaskPatient();
                    MigrationTaskPatient.MigrationTaskPatientId = dataReader["MigrationTaskPatientId"].ToString();
                    MigrationTaskPatient.PatientCrmReference = dataReader["PatientCrmReference"].ToString();
                    // PatientName is stored encrypted by MigrationTaskPatientSave and is decrypted
                    // here with the matching DataProviderBase helper before it reaches the entity.
                    MigrationTaskPatient.PatientName = DataProviderBase.DecryptPatientData(dataReader["PatientName"].ToString());
                    MigrationTaskPatient.MigrationTaskId = dataReader["MigrationTaskId"].ToString();
                    // A NULL IsMigrated column throws InvalidCastException on this cast; the
                    // string columns above turn NULL into an empty string instead.
                    MigrationTaskPatient.IsMigrated = (bool)dataReader["IsMigrated"];
                    dicTerritory.Add(MigrationTaskPatient.MigrationTaskPatientId, MigrationTaskPatient);
                }
            }
            // An empty dictionary comes back when the task has no patients.
            return dicTerritory;
        }
        #endregion

        #region MigrationTaskAuditSearch
        /// <summary>
        /// Searches the migration task audit.
        /// </summary>
        /// <param name="migrationTaskId">The migration task identifier.</param>
        /// <returns></returns>
        public static DataSet MigrationTaskAuditSearch(string migrationTaskId)
        {
            // No entity mapping here: the caller receives the procedure's results as they come.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = null;
            dbCommand = database.GetStoredProcCommand("MigrationTaskAuditSearch");
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            database.AddInParameter(dbCommand, "@migrationTaskId", DbType.String, migrationTaskId);
            // ExecuteDataSet fills a DataSet with every result set the procedure returns and
            // manages the connection itself, so no reader has to be disposed in this method.
            return database.ExecuteDataSet(dbCommand);
        }
        #endregion


        #endregion

        #region System


        #region SystemApiCallSearch
        /// <summary>
        /// Searches the system API call.
        /// </summary>
        /// <param name="systemApiCallTypeId">The system API call type identifier.</param>
        /// <param name="dateCreatedFromDaysAdd">The date created from days add.</param>
        /// <param name="dateCreatedToDaysAdd">The date created to days add.</param>
        /// <returns></returns>
        public static DataSet SystemApiCallSearch(string systemApiCallTypeId, int? dateCreatedFromDaysAdd, int? dateCreatedToDaysAdd)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = null;
            dbCommand = database.GetStoredProcCommand("SystemApiCallSearch");
            int CommandTimeoutSetting = 0;
            CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
            if (CommandTimeoutSetting != 0)
                dbCommand.CommandTimeout = CommandTimeoutSetting;
            // Each filter is optional. The type id is skipped when null or empty, and the two day
            // values are skipped only when null, so 0 counts as a value and is sent. Example:
            // dateCreatedFromDaysAdd = 0 with dateCreatedToDaysAdd = null sends only
            // @dateCreatedFromDaysAdd.
            if (!string.IsNullOrEmpty(systemApiCallTypeId))
                database.AddInParameter(dbCommand, "@systemApiCallTypeId", DbType.String, systemApiCallTypeId);
            if (dateCreatedFromDaysAdd != null)
                database.AddInParameter(dbCommand, "@dateCreatedFromDaysAdd", DbType.Int32, dateCreatedFromDaysAdd);
            if (dateCreatedToDaysAdd != null)
                database.AddInParameter(dbCommand, "@dateCreatedToDaysAdd", DbType.Int32, dateCreatedToDaysAdd);
            // The DataSet is returned without any mapping, so callers read its columns by name.
            return database.ExecuteDataSet(dbCommand);
        }
        #endregion
        #endregion



        #region Audit
        #region AuditSearch
        /// <summary>
        /// Searches the audit.
        /// </summary>
        /// <param name="auditType">Type of the audit.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="dateAuditFromDaysAdd">The date audit from days add.</param>
        /// <param name="dateAuditToDaysAdd">The date audit to days add.</param>
        /// <returns></returns>
        public static DataSet AuditSearch(string auditType, string reference, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = null;
            // Starts at 0 and is only read inside a matching case, so an unmatched audit type
            // never reads the shared setting.
            int CommandTimeoutSetting = 0;
            // auditType is upper-cased so the match ignores case: "TrustAudit" and "trustaudit"
            // both reach the TRUSTAUDIT case. A null auditType throws NullReferenceException here.
            auditType = auditType.ToUpper();
            // Each case chooses one audit procedure and binds reference to that procedure's single
            // key parameter; the date filters are added after the switch, so they apply to every
            // case alike.
            switch (auditType)
            {
                case "DISCHARGEUNITAUDIT":
                    dbCommand = database.GetStoredProcCommand("DischargeUnitAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@DischargeUnitAutoNumber", DbType.String, reference);
                    break;
                case "EMAILAUDIT":
                    dbCommand = database.GetStoredProcCommand("EmailAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@EmailAddress", DbType.String, reference);
                    break;
                case "FEEDAUDIT":
                    // FEEDAUDIT is served by ProductAuditSearch, with the reference bound to
                    // @CytebexListNumber.
                    dbCommand = database.GetStoredProcCommand("ProductAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@CytebexListNumber", DbType.String, reference);
                    break;
                case "GPAUDIT":
                    dbCommand = database.GetStoredProcCommand("GPAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@GPExternalReference", DbType.String, reference);
                    break;
                case "INVOICEADDRESSAUDIT":
                    dbCommand = database.GetStoredProcCommand("InvoiceAddressAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@InvoiceAddressAutoNumber", DbType.String, reference);
                    break;
                case "PATIENTAUDIT":
                    dbCommand = database.GetStoredProcCommand("PatientAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    // For patient audits the reference is upper-cased and then encrypted, so
                    // "ab123" and "AB123" are both encrypted from "AB123". The null-conditional
                    // hands a null reference on to EncryptPatientData instead of throwing at
                    // ToUpper.
                    database.AddInParameter(dbCommand, "@PatientHospitalNumber", DbType.String, EncryptPatientData(reference?.ToUpper()));
                    break;
                case "SYSTEMCONFIGURATIONAUDIT":
                    dbCommand = database.GetStoredProcCommand("SystemConfigurationAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@SystemConfigurationShortCode", DbType.String, reference);
                    break;
                case "TRUSTAUDIT":
                    dbCommand = database.GetStoredProcCommand("TrustAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    database.AddInParameter(dbCommand, "@TrustAutoNumber", DbType.String, reference);
                    break;
                case "USERAUDIT":
                    dbCommand = database.GetStoredProcCommand("UserAuditSearch");
                    CommandTimeoutSetting = UtilityHelper.SetCommandTimeout;
                    if (CommandTimeoutSetting != 0)
                        dbCommand.CommandTimeout = CommandTimeoutSetting;
                    // User audits lower-case the reference and encrypt it with EncryptUserData
                    // rather than EncryptPatientData, so "JSmith" and "jsmith" are encrypted from
                    // the same text.
                    database.AddInParameter(dbCommand, "@Username", DbType.String, EncryptUserData(reference?.ToLower()));
                    break;
            }
            // dbCommand is still null only when auditType matched no case; the date filters are
            // then skipped and null is returned instead of an empty DataSet, so callers have to
            // check for null.
            if (dbCommand != null)
            {
                // Each date value is added only when it is non-null; 0 is sent like any other
                // value.
                if (dateAuditFromDaysAdd != null)
                    database.AddInParameter(dbCommand, "@dateAuditFromDaysAdd", DbType.Int32, dateAuditFromDaysAdd);
                if (dateAuditToDaysAdd != null)
                    database.AddInParameter(dbCommand, "@dateAuditToDaysAdd", DbType.Int32, dateAuditToDaysAdd);
                return database.ExecuteDataSet(dbCommand);
            }
            else
            {
                return null;
            }
        }
        #endregion
        #endregion

    }
}

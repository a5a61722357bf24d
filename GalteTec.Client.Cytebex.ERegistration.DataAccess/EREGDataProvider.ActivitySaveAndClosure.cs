/*
 * Stored-procedure data access for activities, lookups, user preferences and monthly activity
 * closure, written as a static partial class over Enterprise Library's Database. Every method
 * builds its own Database from DatabaseFactory.CreateDatabase(), wraps a named stored procedure in
 * a DbCommand, adds typed parameters and executes it. Most of them first apply the shared
 * UtilityHelper.SetCommandTimeout value. SaveManageActivity converts the string fields of an
 * activity into GUID, date, time and boolean parameters and saves them. It then rewrites the
 * activity's task timings unless the database reports a data conflict, and maps the returned
 * result sets to an ActivityOutput. The remaining methods read lookup sets or single values, or
 * save or delete records and report the procedure's ResponseCode. No state is kept between calls.
 */
#pragma warning disable

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Linq;
    using Common.CustomException;
    using Common.Domain;
    using Common.Entity;
    using Common.Enumeration;
    using Common.Helper;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    public static partial class EREGDataProvider
    {

        /// <summary>
        /// Saves one managed activity through p_SaveManagedActivity, then replaces its stored task
        /// timings, and reports the outcome in an ActivityOutput. The order matters. The main save
        /// runs first, and its first result table decides whether the task-list rewrite happens at
        /// all. A conflict answer leaves the stored timings as they were. Any exception from
        /// parsing, GUID conversion or the database is logged through ExceptionHandler and
        /// rethrown, so a caller never gets a partly filled output on failure.
        /// </summary>
        public static ActivityOutput SaveManageActivity(ManageActivityInput input)
        {
            // The activity fields come from input.manageactivity, and the task list further down
            // is read from the same object.
            ActivityInput activity = input.manageactivity;
            ActivityOutput activityOutput = new ActivityOutput();
            try
            {
                UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1257");
                // CreateDatabase with no name returns the default database from configuration, so
                // each method connects to the same configured store.
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_SaveManagedActivity");
                // A timeout of zero leaves the command's own default in place. Any other value
                // overrides it for this call only.
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                // Both IDs are required. new Guid throws FormatException for text that is not a
                // GUID and ArgumentNullException for null, and either one ends up in the catch
                // block below.
                database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activity.activityid));
                database.AddInParameter(dbCommand, "@receivinganaid", DbType.Guid, new Guid(activity.receivinganaid));
                database.AddInParameter(dbCommand, "@iskpirealated", DbType.Boolean, Convert.ToBoolean(activity.isactivitykpirelated));
                database.AddInParameter(dbCommand, "@iskpiwithintimeframe", DbType.Boolean, Convert.ToBoolean(activity.iswithinkpitimeframe));
                database.AddInParameter(dbCommand, "@kpireason", DbType.String, activity.kpireason);
                // These optional GUIDs are left out of the command entirely when empty, so the
                // procedure sees a missing parameter. Later fields instead send null or an empty
                // string when blank.
                if (!string.IsNullOrEmpty(activity.activityreferralid))
                {
                    database.AddInParameter(dbCommand, "@activityrefferalid", DbType.Guid, new Guid(activity.activityreferralid));
                }

                if (!string.IsNullOrEmpty(activity.activitylocationid))
                {
                    database.AddInParameter(dbCommand, "@activitylocationid", DbType.Guid, new Guid(activity.activitylocationid));
                }

                if (!string.IsNullOrEmpty(activity.activitystatusid))
                {
                    database.AddInParameter(dbCommand, "@activitystatusid", DbType.Guid, new Guid(activity.activitystatusid));
                }

                // These flags are passed as they are, without the Convert.ToBoolean step used for
                // the two KPI flags above.
                database.AddInParameter(dbCommand, "@ishospitalprevented", DbType.Boolean, activity.ishospitalreferralprevented);
                database.AddInParameter(dbCommand, "@isdischargevisit", DbType.Boolean, activity.isvisitwithin30daysofdischarge);
                database.AddInParameter(dbCommand, "@didnotattend", DbType.Boolean, activity.didnotattend);
                database.AddInParameter(dbCommand, "@isafridayvisit", DbType.Boolean, activity.isafridayvisit);
                database.AddInParameter(dbCommand, "@isweekendorbankholidayvisit", DbType.Boolean, activity.isweekendorbankholidayvisit);
                database.AddInParameter(dbCommand, "@iscancelled", DbType.Boolean, activity.iscancelled);
                // ParseExact accepts only day/month/four-digit-year, a space, then 24-hour hours
                // and minutes. Any other shape, for example a value with seconds appended, throws
                // FormatException. This date is omitted when empty instead of being sent as null.
                if (!string.IsNullOrEmpty(activity.daterequiredby))
                {
                    database.AddInParameter(dbCommand, "@daterequiredby", DbType.DateTime, DateTime.ParseExact(activity.daterequiredby, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }

                if (!string.IsNullOrEmpty(activity.dateacknowledged))
                {
                    database.AddInParameter(dbCommand, "@dateacknowledged", DbType.DateTime, DateTime.ParseExact(activity.dateacknowledged, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    // An explicit null keeps the parameter present in the call, unlike
                    // daterequiredby above, which is left out when blank.
                    database.AddInParameter(dbCommand, "@dateacknowledged", DbType.DateTime, null);
                }

                if (!string.IsNullOrEmpty(activity.datevisitbooked))
                {
                    database.AddInParameter(dbCommand, "@datevisitbooked", DbType.DateTime, DateTime.ParseExact(activity.datevisitbooked, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    database.AddInParameter(dbCommand, "@datevisitbooked", DbType.DateTime, null);
                }

                // Time values are handed over as the raw client string with DbType.Time. No
                // parsing happens here, so any conversion is left to the provider.
                if (!string.IsNullOrEmpty(activity.datevisittimings))
                {
                    database.AddInParameter(dbCommand, "@datevisittimings", DbType.Time, activity.datevisittimings);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@datevisittimings", DbType.Time, null);
                }

                if (!string.IsNullOrEmpty(activity.traveltime))
                {
                    database.AddInParameter(dbCommand, "@traveltime", DbType.Time, activity.traveltime);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@traveltime", DbType.Time, null);
                }

                if (!string.IsNullOrEmpty(activity.datevisitcompleted))
                {
                    // The parameter name must match the procedure's declaration character for
                    // character. Renaming it here alone would break the call.
                    database.AddInParameter(dbCommand, "@datevisitvompleted", DbType.DateTime, DateTime.ParseExact(activity.datevisitcompleted, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    database.AddInParameter(dbCommand, "@datevisitvompleted", DbType.DateTime, null);
                }

                database.AddInParameter(dbCommand, "@cancellationreason", DbType.String, activity.cancellationreason);
                if (!string.IsNullOrEmpty(activity.activitycancelledby))
                {
                    database.AddInParameter(dbCommand, "@cancelaltionby", DbType.Guid, new Guid(activity.activitycancelledby));
                }

                if (!string.IsNullOrEmpty(activity.statuscancelledby))
                {
                    database.AddInParameter(dbCommand, "@statuscancellationby", DbType.Guid, new Guid(activity.statuscancelledby));
                }

                if (!string.IsNullOrEmpty(activity.totalvisittime))
                {
                    database.AddInParameter(dbCommand, "@totalvisittime", DbType.Time, activity.totalvisittime);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@totalvisittime", DbType.Time, null);
                }

                // Blank text fields in this group are sent as an empty string rather than null, so
                // the procedure receives '' for them.
                if (!string.IsNullOrEmpty(activity.anafollowoutcomeother))
                {
                    database.AddInParameter(dbCommand, "@followupoutcomeother", DbType.String, activity.anafollowoutcomeother);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@followupoutcomeother", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(activity.anafollowupactivity))
                {
                    database.AddInParameter(dbCommand, "@followupactivity", DbType.String, activity.anafollowupactivity);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@followupactivity", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(activity.anafollowupoutcomeid))
                {
                    database.AddInParameter(dbCommand, "@followupoutcome", DbType.Guid, new Guid(activity.anafollowupoutcomeid));
                }
                else
                {
                    database.AddInParameter(dbCommand, "@followupoutcome", DbType.Guid, null);
                }

                if (!string.IsNullOrEmpty(activity.anafollowupdate))
                {
                    database.AddInParameter(dbCommand, "@followupdate", DbType.DateTime, DateTime.ParseExact(activity.anafollowupdate, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    database.AddInParameter(dbCommand, "@followupdate", DbType.DateTime, null);
                }

                if (!string.IsNullOrEmpty(activity.nmreason))
                {
                    database.AddInParameter(dbCommand, "@nmreason", DbType.String, activity.nmreason);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@nmreason", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(activity.locationothertext))
                {
                    database.AddInParameter(dbCommand, "@locationothertext", DbType.String, activity.locationothertext);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@locationothertext", DbType.String, string.Empty);
                }

                // additionalinfo is passed as received, without the empty-string substitution used
                // for the neighbouring text fields.
                database.AddInParameter(dbCommand, "@additionalinfo", DbType.String, activity.additionalinfo);

                if (!string.IsNullOrEmpty(activity.locationDetails))
                {
                    database.AddInParameter(dbCommand, "@locationdetails", DbType.String, activity.locationDetails);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@locationdetails", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(activity.followoutcomeother))
                {
                    database.AddInParameter(dbCommand, "@followoutcomeother", DbType.String, activity.followoutcomeother);
                }
                else
                {
                    database.AddInParameter(dbCommand, "@followoutcomeother", DbType.String, string.Empty);
                }

                // ExecuteDataSet collects every result set the procedure returns. The number of
                // tables is what the outcome checks below branch on.
                DataSet result = database.ExecuteDataSet(dbCommand);
                // A conflict is a reply of exactly one table whose first row's ResponseCode parses
                // to DataConflictOccuredPleaseTryAgain. Enum.Parse accepts either the member name
                // or its numeric text.
                bool isDataConflict = result != null && result.Tables.Count == 1 && (ResponseCode)Enum.Parse(typeof(ResponseCode), result.Tables[0].Rows[0]["ResponseCode"].ToString()) == ResponseCode.DataConflictOccuredPleaseTryAgain;

                //add activity tasklist to DB
                List<ActivityTaslkList> at = input.manageactivity.activitytasklist.Where(m => m.timings != null).Select(m => m).ToList();

                UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1368");

                // The task list is replaced, not merged. All stored rows for the activity are
                // deleted, then each entry that has timings is inserted again. For example, three
                // client entries where one has null timings give one delete followed by two
                // inserts, so the third task disappears from the database. On a conflict neither
                // branch runs and the stored list is left alone.
                if (!isDataConflict && at != null && at.Count > 0)
                {
                    var atdb = DatabaseFactory.CreateDatabase();
                    DbCommand deletecommand = database.GetStoredProcCommand("p_DeleteActivityTasklist");
                    atdb.AddInParameter(deletecommand, "@ActivityId", DbType.Guid, new Guid(activity.activityid));
                    database.ExecuteNonQuery(deletecommand);
                    // Each insert is a separate call with its own Database. If one fails partway,
                    // the delete and any earlier inserts have already run, and the exception goes
                    // to the catch below.
                    foreach (var item in at)
                    {
                        var activityTask = DatabaseFactory.CreateDatabase();
                        DbCommand dbCommand1 = database.GetStoredProcCommand("p_SaveActivityTimings");
                        activityTask.AddInParameter(dbCommand1, "@ActivityId", DbType.Guid, new Guid(activity.activityid));
                        activityTask.AddInParameter(dbCommand1, "@ActivityTaskId", DbType.Guid, new Guid(item.activitytaskid));
                        activityTask.AddInParameter(dbCommand1, "@IsInclude", DbType.Boolean, Convert.ToBoolean(item.isinlcude));
                        activityTask.AddInParameter(dbCommand1, "@ActivityTaskTimings", DbType.Time, item.timings);
                        activityTask.AddInParameter(dbCommand1, "@IsActive", DbType.Boolean, Convert.ToBoolean(item.isactive));
                        activityTask.ExecuteNonQuery(dbCommand1);
                    }
                }
                else if (!isDataConflict && (at == null || at.Count == 0))
                {
                    // With no timed entries the existing rows are still deleted, so clearing every
                    // timing on the client empties the stored task list.
                    var atdb = DatabaseFactory.CreateDatabase();
                    DbCommand deletecommand = database.GetStoredProcCommand("p_DeleteActivityTasklist");
                    atdb.AddInParameter(deletecommand, "@ActivityId", DbType.Guid, new Guid(activity.activityid));
                    database.ExecuteNonQuery(deletecommand);
                    UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1397");
                }

                // Two or more tables is the success shape. Table 0 holds the ResponseCode, and row
                // 0 of table 1 holds the id copied into masterdatachangelog. If table 0 carries
                // any other code, the output is left as constructed.
                if (result != null && result.Tables.Count > 1)
                {
                    UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1403");
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), result.Tables[0].Rows[0]["ResponseCode"].ToString())) == ResponseCode.SuccessfullySubmitted)
                    {
                        // Status is a string flag, "0" here and "1" on a conflict. Callers compare
                        // the text, not a number.
                        activityOutput.status = "0";
                        activityOutput.message = "success";
                        activityOutput.masterdatachangelog = result.Tables[1].Rows[0]["id"].ToString();
                    }
                }
                else if (result != null && result.Tables.Count == 1)
                {
                    UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1415");
                    // A single table whose code is not the conflict code sets nothing, and the
                    // output comes back as constructed.
                    if (isDataConflict)
                    {
                        activityOutput.status = "1";
                        activityOutput.message = "Error while updating the data";
                    }
                }
            }
            catch (Exception ex)
            {
                UtilityHelper.LoggerForTracking("EREGDataProvider Line number : 1426");
                // ProcessException handles logging, and the bare throw then rethrows the original
                // exception with its stack trace intact, so callers still see the failure.
                ExceptionHandler.ProcessException(ex);
                throw;
            }

            // When no branch above set a status, this is the ActivityOutput exactly as its
            // constructor left it.
            return activityOutput;
        }

        /// <summary>
        /// Returns every result set from p_GetStatusTypedata as one DataSet. The catch rethrows
        /// unchanged, so errors reach the caller as they are.
        /// </summary>
        public static DataSet GetActivityStatusTypeData()
        {
            try
            {
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetStatusTypedata");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                return database.ExecuteDataSet(dbCommand);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the status-type lookup, reading p_GetRegiondata and returning the whole
        /// DataSet.
        /// </summary>
        public static DataSet GetRegionData()
        {
            try
            {
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetRegiondata");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                return database.ExecuteDataSet(dbCommand);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Save HCP user`s Preference (DE2210)
        public static ResponseCode SaveHCPPreference(PreferenceData prefData)
        {
            // Saves whether the HCP has view-task access. There is no try/catch, so database and
            // parse errors skip ExceptionHandler and propagate directly.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_SaveHCPPreference");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            database.AddInParameter(dbCommand, "@HCPId", DbType.String, prefData.HCPId);
            database.AddInParameter(dbCommand, "@HasViewAccess", DbType.Boolean, prefData.IsHCPHasViewTaskAccess);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, prefData.UserId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Both branches return the parsed code: SuccessfullySubmitted when it matches,
                    // otherwise whatever other member the row's text parses to.
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString())) == ResponseCode.SuccessfullySubmitted)
                    {
                        return ResponseCode.SuccessfullySubmitted;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                // If the procedure returns no row, the result is the enum's zero value.
                return default(ResponseCode);
            }
        }

        // Get the ANA Name for logged In Id (DE2603)
        public static string GetANANameByUserId(string UserId)
        {
            // When several rows come back, the last one read wins. With no rows the result is an
            // empty string. Each name column goes through DataProviderBase.DecryptUserData
            // separately before the two are joined with one space, so two empty columns give a
            // single space.
            String _ANAName = string.Empty;
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetANAByUserId");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            database.AddInParameter(dbCommand, "@UserId", DbType.String, UserId);
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    _ANAName = DataProviderBase.DecryptUserData(dataReader["FirstName"].ToString()) + " " + DataProviderBase.DecryptUserData(dataReader["LastName"].ToString());
                }
            }

            return _ANAName;
        }

        // Get ANA List (DE2603)
        public static DataTable GetANAList()
        {
            try
            {
                // This lookup sets no command timeout, so the provider default applies. Only the
                // first result table is returned.
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetANAList");
                return database.ExecuteDataSet(dbCommand).Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Save ANA`s Preference (DE2603)
        public static ResponseCode SaveANAPreference(PreferenceData prefData)
        {
            // Saves an ANA's alert preference and optional mapped ANA, returning the procedure's
            // ResponseCode in the same way as the HCP preference save.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_SaveANAPreference");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            database.AddInParameter(dbCommand, "@ANAId", DbType.String, prefData.ANAId);
            // When MappingANAId is empty the parameter is left out of the call, rather than being
            // sent as null.
            if (!string.IsNullOrEmpty(prefData.MappingANAId))
                database.AddInParameter(dbCommand, "@MappingANAId", DbType.String, prefData.MappingANAId);
            database.AddInParameter(dbCommand, "@IsReceiveAlerts", DbType.Boolean, prefData.IsReceiveAlerts);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, prefData.UserId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString())) == ResponseCode.SuccessfullySubmitted)
                    {
                        return ResponseCode.SuccessfullySubmitted;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                return default(ResponseCode);
            }
        }
        public static string GetCreatedByIdForAnActivity(string activityid)
        {
            try
            {
                // The activity id is sent as a string, not a GUID. If several rows come back the
                // last one wins. No row, or a database NULL, which DBNull.ToString turns into "",
                // gives an empty string.
                string userid = "";
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetCreatedByIdForAnActivity");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                database.AddInParameter(dbCommand, "@activityid", DbType.String, activityid);
                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        userid = (dataReader["createdbyId"]).ToString();
                    }
                }

                return userid;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetPreStatusIdForAnActivity(string activityid)
        {
            try
            {
                // Same single-value read as the creator lookup, taking PreActivityStatusId from
                // the last row returned, or "" when there is none.
                string userid = "";
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetPreStatusIdForAnActivity");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                database.AddInParameter(dbCommand, "@activityid", DbType.String, activityid);
                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        userid = (dataReader["PreActivityStatusId"]).ToString();
                    }
                }

                return userid;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetPreReceivingAnaIdForAnActivity(string activityid)
        {
            try
            {
                // Same single-value read again, taking PreReceivingAnaIdForAnActivity from the
                // last row, or "" when no row comes back.
                string userid = "";
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetPreReceivingAnaIdForAnActivity");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                database.AddInParameter(dbCommand, "@activityid", DbType.String, activityid);
                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    while (dataReader.Read())
                    {
                        userid = (dataReader["PreReceivingAnaIdForAnActivity"]).ToString();
                    }
                }

                return userid;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteActivity(string ActivityId, string userId)
        {
            // Deletes an activity on behalf of a user through p_DeleteActivity. Nothing is read
            // back, and errors propagate uncaught.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_DeleteActivity");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            if (!string.IsNullOrEmpty(ActivityId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@ActivityId", DbType.String, ActivityId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            database.ExecuteNonQuery(dbCommand);
        }

        // Status Report
        public static DataSet GetActivityMonth(int year)
        {
            try
            {
                // Returns the month rows of the status report for the given year as a DataSet. The
                // year is passed as Int32 without a range check.
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetMonthdata");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                database.AddInParameter(dbCommand, "@Year", DbType.Int32, year);
                return database.ExecuteDataSet(dbCommand);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static ResponseCode SaveActivityClosure(int year, int month, string user)
        {
            // Records a month closure for a year and month. Neither value is checked here, so
            // range checks are left to the procedure. The response is handled like the preference
            // saves: the first row's parsed code, or the enum's zero value when no row comes back.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_SaveActivityClosure");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            database.AddInParameter(dbCommand, "@Year", DbType.Int32, year);
            database.AddInParameter(dbCommand, "@Month", DbType.Int32, month);
            database.AddInParameter(dbCommand, "@UserID", DbType.String, user);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString())) == ResponseCode.SuccessfullySubmitted)
                    {
                        return ResponseCode.SuccessfullySubmitted;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                return default(ResponseCode);
            }
        }

        public static Dictionary<string, ClosureData> GetClosureDetails()
        {
            // Keys come from ClosureId, falling back to the running row counter as text when that
            // column is empty. The counter advances on every row, so rows "A", "" give keys "A"
            // and "2". Dictionary.Add throws ArgumentException if two rows produce the same key.
            Dictionary<string, ClosureData> dictClosure = new Dictionary<string, ClosureData>();

            try
            {
                var database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetClosureMonth");
                int timeOut = 0;
                timeOut = UtilityHelper.SetCommandTimeout;
                if (timeOut != 0)
                {
                    dbCommand.CommandTimeout = timeOut;
                }

                int i = 1;
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        ClosureData data = new ClosureData();
                        // All four values are kept as strings from ToString, including IsClosed,
                        // so a database NULL becomes "".
                        data.ClosureId = string.IsNullOrEmpty(reader["ClosureId"].ToString()) ? i.ToString() : reader["ClosureId"].ToString();
                        data.ActivityYear = reader["ActivityYear"].ToString();
                        data.ActivityMonth = reader["ActivityMonth"].ToString();
                        data.IsClosed = reader["isClosed"].ToString();
                        dictClosure.Add(data.ClosureId, data);
                        i = i + 1;
                    }
                }

                return dictClosure;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ClosureDelete(string ClosureId, string userId)
        {
            // Deletes a closure month for a user through p_DeleteClosureMonth. Nothing is
            // returned, and errors propagate uncaught.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_DeleteClosureMonth");
            int timeOut = 0;
            timeOut = UtilityHelper.SetCommandTimeout;
            if (timeOut != 0)
            {
                dbCommand.CommandTimeout = timeOut;
            }

            if (!string.IsNullOrEmpty(ClosureId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@ClosureId", DbType.String, ClosureId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            database.ExecuteNonQuery(dbCommand);
        }
    }
}

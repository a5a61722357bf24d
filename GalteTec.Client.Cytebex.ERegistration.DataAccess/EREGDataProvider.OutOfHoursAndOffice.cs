/*
 * Saves and reads out-of-hours activity, training requests, working hours, out-of-office leave and
 * holiday data through SQL Server-style stored procedures called via Enterprise Library's
 * DatabaseFactory. Every method follows the same path: it creates a Database from the default
 * configuration, builds a stored procedure command, overrides the command timeout when
 * UtilityHelper.SetCommandTimeout is non-zero, adds parameters from the input object, and
 * executes. No state is shared between the methods, and none of them must be called before
 * another. Error handling differs: SaveOutofHoursActivity turns any exception into a status "1"
 * result, the Get methods rethrow, and the other save and delete methods let exceptions reach the
 * caller.
 */
namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    #region Namespaces

    using Microsoft.Practices.EnterpriseLibrary.Data;
    using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
    using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
    using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
    using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
    using GalteTec.Client.Cytebex.ERegistration.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Data Provider - E Reg Mobile
    /// </summary>
    public static partial class EREGDataProvider
    {
        #region OutOfHoursData

        /// <summary>
        /// Save Out Of Hours Data
        /// </summary>
        /// <param name="inputobj"></param>
        /// <returns></returns>
        public static OutofhoursOutput SaveOutofHoursActivity(OutofHoursInput inputobj)
        {
            // Only the success branch and the catch block fill in status and message. When the
            // procedure reports a code other than Success, or returns no tables, the caller gets
            // this object exactly as newly constructed.
            OutofhoursOutput output = new OutofhoursOutput();
            try
            {
                // The forms folder path is read from configuration on every call and sent later as
                // @pathname, with an empty string used when it is null or empty.
                var pathName = ConfigurationHelper.AppSettingeRegNurseFormsFolderPath;
                var db = DatabaseFactory.CreateDatabase();
                // Dashes become slashes so that a value typed as dd-MM-yyyy HH:mm fits the
                // dd/MM/yyyy HH:mm pattern used by ParseExact below; a null value stays null and
                // the parameter is then skipped.
                inputobj.daterequested = inputobj.daterequested != null ? inputobj.daterequested.Replace('-', '/') : null;
                DbCommand dbCommand = db.GetStoredProcCommand("p_SaveOutofHoursActivity");

                // A timeout of zero leaves the command at the provider's default; any other value
                // replaces it in seconds. The same block is repeated in every method here.
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }

                // ParseExact needs two-digit day and month, a four-digit year, and 24-hour hours
                // and minutes separated by single spaces and colons. Any other shape throws
                // FormatException, which the catch below turns into status "1" with the parse
                // message.
                if (!string.IsNullOrEmpty(inputobj.daterequested))
                {
                    db.AddInParameter(dbCommand, "@daterequested", DbType.DateTime, DateTime.ParseExact(inputobj.daterequested, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }

                // Optional GUID fields are added only when present, so the procedure receives no
                // value for them at all. The parameter name is used exactly as spelled, because it
                // must match the stored procedure's declaration.
                if (!string.IsNullOrEmpty(inputobj.activitysourceid))
                {
                    // The Guid constructor throws FormatException on text that is not a recognised
                    // GUID format, so one malformed id fails the whole save through the catch
                    // block.
                    db.AddInParameter(dbCommand, "@actvitysourceid", DbType.Guid, new Guid(inputobj.activitysourceid));
                }

                if (!string.IsNullOrEmpty(inputobj.activitytypeid))
                {
                    db.AddInParameter(dbCommand, "@activitytypeid", DbType.Guid, new Guid(inputobj.activitytypeid));
                }

                if (!string.IsNullOrEmpty(inputobj.activityrecipientid))
                {
                    db.AddInParameter(dbCommand, "@activityrecipientid", DbType.Guid, new Guid(inputobj.activityrecipientid));
                }

                if (!string.IsNullOrEmpty(inputobj.dateofdischarge))
                {
                    db.AddInParameter(dbCommand, "@dateofdischarge", DbType.String, inputobj.dateofdischarge);
                }

                // The three call-time fields are passed as raw strings tagged DbType.Time, without
                // any conversion in this method.
                if (!string.IsNullOrEmpty(inputobj.jamcalltimings))
                {
                    db.AddInParameter(dbCommand, "@jamcalltimings", DbType.Time, inputobj.jamcalltimings);
                }

                if (!string.IsNullOrEmpty(inputobj.anacallstarttime))
                {
                    db.AddInParameter(dbCommand, "@anacallstarttime", DbType.Time, inputobj.anacallstarttime);
                }

                if (!string.IsNullOrEmpty(inputobj.anacallendtime))
                {
                    db.AddInParameter(dbCommand, "@anacallendtime", DbType.Time, inputobj.anacallendtime);
                }

                // Unlike the other optional GUIDs, the reason is always sent, and it is set to
                // null when missing.
                if (!string.IsNullOrEmpty(inputobj.reasonforproblemid))
                {
                    db.AddInParameter(dbCommand, "@reasonforproblemid", DbType.Guid, new Guid(inputobj.reasonforproblemid));
                }
                else
                {
                    db.AddInParameter(dbCommand, "@reasonforproblemid", DbType.Guid, null);
                }

                // The free-text fields in this method are always sent, and they become empty
                // strings when missing, so the procedure never gets null or an absent value for
                // them.
                if (!string.IsNullOrEmpty(inputobj.otherproblemtext))
                {
                    db.AddInParameter(dbCommand, "@otherproblemtext", DbType.String, inputobj.otherproblemtext);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@otherproblemtext", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(inputobj.phonecalloutcomeid))
                {
                    db.AddInParameter(dbCommand, "@phonecalloutcomeid", DbType.Guid, new Guid(inputobj.phonecalloutcomeid));
                }

                if (!string.IsNullOrEmpty(inputobj.outcomedetail))
                {
                    db.AddInParameter(dbCommand, "@outcomedetail", DbType.String, inputobj.outcomedetail);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@outcomedetail", DbType.String, string.Empty);
                }

                // The string value is passed unconverted under DbType.Boolean, and the parameter
                // is omitted entirely when empty.
                if (!string.IsNullOrEmpty(inputobj.gastrostomytubeforpatient))
                {
                    db.AddInParameter(dbCommand, "@gastrostomytubeforpatient", DbType.Boolean, inputobj.gastrostomytubeforpatient);
                }

                if (!string.IsNullOrEmpty(inputobj.datetubeinserted))
                {
                    db.AddInParameter(dbCommand, "@datetubeinserted", DbType.String, inputobj.datetubeinserted);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@datetubeinserted", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(inputobj.redflagadvice))
                {
                    db.AddInParameter(dbCommand, "@redflagadvice", DbType.String, inputobj.redflagadvice);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@redflagadvice", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(inputobj.receivinganaid))
                {
                    db.AddInParameter(dbCommand, "@receivinganaid", DbType.Guid, new Guid(inputobj.receivinganaid));
                }

                if (!string.IsNullOrEmpty(inputobj.followupby))
                {
                    db.AddInParameter(dbCommand, "@followupby", DbType.String, inputobj.followupby);
                }

                // These three flags are always sent and default to false when missing. Without the
                // else branches they would behave like @gastrostomytubeforpatient and be absent.
                if (!string.IsNullOrEmpty(inputobj.ishospitalreferralprevented))
                {
                    db.AddInParameter(dbCommand, "@ishospitalreferralprevented", DbType.Boolean, inputobj.ishospitalreferralprevented);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ishospitalreferralprevented", DbType.Boolean, false);
                }

                if (!string.IsNullOrEmpty(inputobj.isvisitwithin30daysofdischarge))
                {
                    db.AddInParameter(dbCommand, "@isvisitwithin30daysofdischarge", DbType.Boolean, inputobj.isvisitwithin30daysofdischarge);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@isvisitwithin30daysofdischarge", DbType.Boolean, false);
                }

                if (!string.IsNullOrEmpty(inputobj.isweekendorbankholidayvisit))
                {
                    db.AddInParameter(dbCommand, "@isweekendorbankholidayvisit", DbType.Boolean, inputobj.isweekendorbankholidayvisit);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@isweekendorbankholidayvisit", DbType.Boolean, false);
                }

                if (!string.IsNullOrEmpty(inputobj.natureofproblemid))
                {
                    db.AddInParameter(dbCommand, "@natureofproblemid", DbType.Guid, new Guid(inputobj.natureofproblemid));
                }

                if (!string.IsNullOrEmpty(inputobj.followupoutcome))
                {
                    db.AddInParameter(dbCommand, "@followupoutcome", DbType.Guid, new Guid(inputobj.followupoutcome));
                }

                if (!string.IsNullOrEmpty(inputobj.advisedby))
                {
                    db.AddInParameter(dbCommand, "@advisedby", DbType.String, inputobj.advisedby);
                }

                if (!string.IsNullOrEmpty(inputobj.createdby))
                {
                    db.AddInParameter(dbCommand, "@createdby", DbType.Guid, new Guid(inputobj.createdby));
                }

                // The configured folder path is always sent, with an empty string standing in for
                // a null or empty setting.
                if (!string.IsNullOrEmpty(pathName))
                {
                    db.AddInParameter(dbCommand, "@pathname", DbType.String, pathName);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@pathname", DbType.String, "");
                }

                if (!string.IsNullOrEmpty(inputobj.trustid))
                {
                    db.AddInParameter(dbCommand, "@trustid", DbType.Guid, new Guid(inputobj.trustid));
                }

                // Both call dates use the same dd/MM/yyyy HH:mm pattern as @daterequested, but
                // dashes are only replaced in daterequested, so these two must already use
                // slashes.
                if (!string.IsNullOrEmpty(inputobj.dateofcallfromjamcoordinator))
                {
                    db.AddInParameter(dbCommand, "@dateofcallfromjamcoordinator", DbType.DateTime, DateTime.ParseExact(inputobj.dateofcallfromjamcoordinator, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }

                if (!string.IsNullOrEmpty(inputobj.dateofanacalltopatient))
                {
                    db.AddInParameter(dbCommand, "@dateofanacalltopatient", DbType.DateTime, DateTime.ParseExact(inputobj.dateofanacalltopatient, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
                }

                // @daterequiredby is always sent as null, whatever the input holds.
                db.AddInParameter(dbCommand, "@daterequiredby", DbType.DateTime, null);

                if (!string.IsNullOrEmpty(inputobj.advisedbytext))
                {
                    db.AddInParameter(dbCommand, "@advisedbyext", DbType.String, inputobj.advisedbytext);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@advisedbyext", DbType.String, string.Empty);
                }

                if (!string.IsNullOrEmpty(inputobj.phonecalloutcomeothertext))
                {
                    db.AddInParameter(dbCommand, "@phonecalloutcomeothertext", DbType.String, inputobj.phonecalloutcomeothertext);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@phonecalloutcomeothertext", DbType.String, string.Empty);
                }

                // The isactivityassigned text fills @isoutofoffice. Convert.ToBoolean accepts
                // "true" or "false" in any letter case and throws FormatException on other text,
                // which the catch reports as status "1".
                if (!string.IsNullOrEmpty(inputobj.isactivityassigned))
                {
                    db.AddInParameter(dbCommand, "@isoutofoffice", DbType.Boolean, Convert.ToBoolean(inputobj.isactivityassigned));
                }
                else
                {
                    db.AddInParameter(dbCommand, "@isoutofoffice", DbType.Boolean, false);
                }
                // Priority, requestor and requestor position are added with no empty check, so
                // whatever the input holds is passed straight through.
                db.AddInParameter(dbCommand, "@priority", DbType.String, inputobj.formpriority);
                db.AddInParameter(dbCommand, "@requestor", DbType.String, inputobj.requestor);
                db.AddInParameter(dbCommand, "@requestorposition", DbType.String, inputobj.requestorposition);

                if (!string.IsNullOrEmpty(inputobj.requestorid))
                {
                    // The id is lower-cased before parsing, and the parameter is omitted when the
                    // text is empty.
                    db.AddInParameter(dbCommand, "@requestorid", DbType.Guid, new Guid(inputobj.requestorid.ToLower()));
                }
                if (!string.IsNullOrEmpty(inputobj.requestortrustid))
                {
                    db.AddInParameter(dbCommand, "@requestortrustid", DbType.Guid, new Guid(inputobj.requestortrustid.ToLower()));
                }

                // The procedure is expected to return up to three result sets: table 0 row 0
                // carries ResponseCode, table 1 row 0 carries the change-log id, and table 2 may
                // carry the new ActivityId.
                DataSet ds = db.ExecuteDataSet(dbCommand);

                if (ds != null && ds.Tables.Count > 0)
                {
                    // Enum.Parse accepts either a member name or its numeric text. If table 0 has
                    // no rows, Rows[0] throws, and the catch turns that into status "1".
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), ds.Tables[0].Rows[0]["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        output.status = "0";
                        output.message = "success";
                        // Table 1 is indexed directly, so on the success path a missing table or
                        // row throws and the result is reported as status "1" instead of "0".
                        output.masterdatachangelog = ds.Tables[1].Rows[0]["id"].ToString();
                        // activityid is filled only when table 2 has at least one row; otherwise
                        // it stays at its initial value while status is still "0".
                        if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                        {
                            output.activityid = ds.Tables[2].Rows[0]["ActivityId"].ToString();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is handed to the shared handler first, and only then is the
                // failure recorded in the output, which is then returned normally.
                Common.CustomException.ExceptionHandler.ProcessException(exception);
                output.status = "1";
                output.message = exception.Message;
            }
            return output;
        }
        /// <summary>
        /// Get Out of Hours
        /// </summary>
        /// <returns></returns>
        public static DataSet GetOutofHours()
        {
            // The procedure's data set is returned unchanged for the caller to read. The bare
            // throw rethrows with the original stack trace, so any failure reaches the caller.
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_OutofHoursInitialData");

                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                return db.ExecuteDataSet(dbCommand);
            }
            catch (Exception)
            {
                throw;
            }
        }


        #endregion


        //people who are coming for training
        #region KB : HLM6-081
        /// <summary>
        /// Save Training request for HCP
        /// </summary>
        /// <param name="hcpobj">HCPTrainingInput class</param>
        /// <returns></returns>
        public static ResponseCode SaveHCPRequest(HCPTrainingInput hcpobj)
        {
            // There is no try/catch here, so parse errors, database errors and enum parse errors
            // all propagate to the caller.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_SaveHCPRequest");

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Any daterequested the caller supplied is replaced with the current local time; the
            // input object itself is changed as well. Formatting to minutes and parsing back drops
            // the seconds, so a request at 14:30:59 is stored as 14:30.
            hcpobj.daterequested = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
            // These GUID fields have no empty check, so a missing or malformed value throws before
            // the procedure runs. Note that activitytypeid feeds the @recipienttypeid parameter.
            db.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(hcpobj.activityid));
            db.AddInParameter(dbCommand, "@daterequested", DbType.DateTime, DateTime.ParseExact(hcpobj.daterequested, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
            db.AddInParameter(dbCommand, "@requestor", DbType.String, hcpobj.requestor);
            db.AddInParameter(dbCommand, "@receivinganaid", DbType.Guid, new Guid(hcpobj.receivinganaid));
            db.AddInParameter(dbCommand, "@recipienttypeid", DbType.Guid, new Guid(hcpobj.activitytypeid));
            // The recipient is the only optional parameter in this request; it is omitted when
            // empty.
            if (!string.IsNullOrEmpty(hcpobj.activityrecipientid))
            {
                db.AddInParameter(dbCommand, "@activityrecipientid", DbType.Guid, new Guid(hcpobj.activityrecipientid));
            }
            db.AddInParameter(dbCommand, "@trainingtype", DbType.Guid, new Guid(hcpobj.trainingtype));
            // Convert.ToBoolean turns the three yes/no fields into bools; text other than "true"
            // or "false" in any case throws FormatException.
            db.AddInParameter(dbCommand, "@isexistingpatient", DbType.Boolean, Convert.ToBoolean(hcpobj.isexistingpatient));
            db.AddInParameter(dbCommand, "@isthispersontobetrained", DbType.Boolean, Convert.ToBoolean(hcpobj.isthispersontobetrained));
            db.AddInParameter(dbCommand, "@isthistraininglocation", DbType.Boolean, Convert.ToBoolean(hcpobj.isthistraininglocation));
            db.AddInParameter(dbCommand, "@trainingrequirements", DbType.String, hcpobj.trainingrequirements);
            db.AddInParameter(dbCommand, "@persontobetrained", DbType.String, hcpobj.persontobetrained);
            db.AddInParameter(dbCommand, "@traininglocation", DbType.String, hcpobj.traininglocation);
            db.AddInParameter(dbCommand, "@createdby", DbType.Guid, new Guid(hcpobj.createdby));
            // Only the first row is read. On a Success code the method returns Success; for any
            // other code it parses the column again and returns that code, so either branch yields
            // the code the procedure reported.
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // When the procedure returns no row, 0 is converted to whichever ResponseCode
                    // member has the value zero.
                    return 0;
                }
            }
        }
        #endregion

        #region HLM6-10744
        /// <summary>
        /// WorkingHourSave
        /// </summary>
        /// <param name="workinghour"></param>
        public static void WorkingHourSave(WorkingHoursData workinghour)
        {
            // Nothing is returned and there is no try/catch, so callers learn of failure only
            // through an exception. Every value is sent as a string.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_SaveWorkingHours");

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Trust, contract, weekday cutoff and Monday to Friday times are always sent, while
            // the weekend cutoff and the Saturday and Sunday times are omitted when empty.
            db.AddInParameter(dbCommand, "@TrustId", DbType.String, workinghour.TrustId);
            db.AddInParameter(dbCommand, "@Contract", DbType.String, workinghour.Contract);
            db.AddInParameter(dbCommand, "@WeekDay", DbType.String, workinghour.WeekDayTime);

            if (!string.IsNullOrEmpty(workinghour.WeekEndTime))
            {
                db.AddInParameter(dbCommand, "@WeekEnd", DbType.String, workinghour.WeekEndTime);
            }

            db.AddInParameter(dbCommand, "@MonStart", DbType.String, workinghour.MonStartTime);
            db.AddInParameter(dbCommand, "@MonEnd", DbType.String, workinghour.MonEndTime);
            db.AddInParameter(dbCommand, "@TueStart", DbType.String, workinghour.TueStartTime);
            db.AddInParameter(dbCommand, "@TueEnd", DbType.String, workinghour.TueEndTime);
            db.AddInParameter(dbCommand, "@WedStart", DbType.String, workinghour.WedStartTime);
            db.AddInParameter(dbCommand, "@WedEnd", DbType.String, workinghour.WedEndTime);
            db.AddInParameter(dbCommand, "@ThuStart", DbType.String, workinghour.ThuStartTime);
            db.AddInParameter(dbCommand, "@ThuEnd", DbType.String, workinghour.ThuEndTime);
            db.AddInParameter(dbCommand, "@FriStart", DbType.String, workinghour.FriStartTime);
            db.AddInParameter(dbCommand, "@FriEnd", DbType.String, workinghour.FriEndTime);

            // Each weekend start and end is checked on its own, so a start can be sent without its
            // matching end.
            if (!string.IsNullOrEmpty(workinghour.SatStartTime))
            {
                db.AddInParameter(dbCommand, "@SatStart", DbType.String, workinghour.SatStartTime);
            }
            if (!string.IsNullOrEmpty(workinghour.SatEndTime))
            {
                db.AddInParameter(dbCommand, "@SatEnd", DbType.String, workinghour.SatEndTime);
            }
            if (!string.IsNullOrEmpty(workinghour.SunStartTime))
            {
                db.AddInParameter(dbCommand, "@SunStart", DbType.String, workinghour.SunStartTime);
            }
            if (!string.IsNullOrEmpty(workinghour.SunEndTime))
            {
                db.AddInParameter(dbCommand, "@SunEnd", DbType.String, workinghour.SunEndTime);
            }
            db.AddInParameter(dbCommand, "@UserId", DbType.String, workinghour.UserId);

            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Get Working Hours by Id
        /// </summary>
        /// <param name="TrustId"></param>
        /// <returns></returns>
        public static WorkingHoursData GetWorkingHoursById(string TrustId)
        {
            // If the procedure returns no rows, the caller gets this empty object rather than
            // null.
            WorkingHoursData workinghour = new WorkingHoursData();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_GetWorkingHoursById");

                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }

                db.AddInParameter(dbCommand, "@TrustId", DbType.String, TrustId);
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Each row overwrites every field, so when several rows come back the last one
                    // wins. DBNull columns become empty strings through ToString.
                    while (reader.Read())
                    {
                        // Column names differ from property names in three places: ContractDays
                        // fills Contract, WeekDayCutOff fills WeekDayTime and WeekEndCutOff fills
                        // WeekEndTime.
                        workinghour.TrustId = reader["TrustId"].ToString();
                        workinghour.Contract = reader["ContractDays"].ToString();
                        workinghour.WeekDayTime = reader["WeekDayCutOff"].ToString();
                        workinghour.WeekEndTime = reader["WeekEndCutOff"].ToString();
                        workinghour.MonStartTime = reader["MonStartTime"].ToString();
                        workinghour.MonEndTime = reader["MonEndTime"].ToString();
                        workinghour.TueStartTime = reader["TueStartTime"].ToString();
                        workinghour.TueEndTime = reader["TueEndTime"].ToString();
                        workinghour.WedStartTime = reader["WedStartTime"].ToString();
                        workinghour.WedEndTime = reader["WedEndTime"].ToString();
                        workinghour.ThuStartTime = reader["ThuStartTime"].ToString();
                        workinghour.ThuEndTime = reader["ThuEndTime"].ToString();
                        workinghour.FriStartTime = reader["FriStartTime"].ToString();
                        workinghour.FriEndTime = reader["FriEndTime"].ToString();
                        workinghour.SatStartTime = reader["SatStartTime"].ToString();
                        workinghour.SatEndTime = reader["SatEndTime"].ToString();
                        workinghour.SunStartTime = reader["SunStartTime"].ToString();
                        workinghour.SunEndTime = reader["SunEndTime"].ToString();
                    }
                }
                return workinghour;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Out of Office
        /// <summary>
        /// Get Out of Office Details
        /// </summary>
        /// <param name="ANAId"></param>
        /// <returns></returns>
        public static Dictionary<string, OutofOfficeData> GetOutofOfficeDetails(string ANAId)
        {
            // Results are keyed by LeaveId. A repeated LeaveId makes Dictionary.Add throw
            // ArgumentException, which is rethrown to the caller.
            Dictionary<string, OutofOfficeData> res = new Dictionary<string, OutofOfficeData>();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_GetOutofOfficeDet");

                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }

                // When ANAId is empty the parameter is omitted, so the procedure runs without any
                // ANA filter value.
                if (!string.IsNullOrEmpty(ANAId))
                {
                    db.AddInParameter(dbCommand, "@ANAId", DbType.String, ANAId);
                }
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        OutofOfficeData Outoffice = new OutofOfficeData();
                        Outoffice.LeaveId = reader["LeaveId"].ToString();
                        Outoffice.ANAId = reader["ANAId"].ToString();
                        // First and last names are stored encrypted. Each one is decrypted
                        // separately and then joined with a single space, so two empty names give
                        // a single space.
                        Outoffice.ANAName = DataProviderBase.DecryptUserData(reader["FirstName"].ToString()) + " " + DataProviderBase.DecryptUserData(reader["LastName"].ToString());
                        // Leave dates are kept as the text produced by ToString on the database
                        // value, without any formatting applied here.
                        Outoffice.LeaveStart = reader["LeaveStart"].ToString();
                        Outoffice.LeaveEnd = reader["LeaveEnd"].ToString();
                        Outoffice.Reason = reader["Reason"].ToString();
                        res.Add(Outoffice.LeaveId, Outoffice);
                    }
                }
                return res;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Out of Office Save
        /// </summary>
        /// <param name="outofOffice"></param>
        /// <returns></returns>
        public static ResponseCode OutofOfficeSave(OutofOfficeData outofOffice)
        {
            // Uses the same response handling as SaveHCPRequest: the first row's ResponseCode is
            // returned, and zero is returned when no row comes back.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_SaveOutofOffice");

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            db.AddInParameter(dbCommand, "@ANAId", DbType.String, outofOffice.ANAId);
            // The start and end dates are sent as DbType.Date, so only the date part is meant to
            // be stored.
            db.AddInParameter(dbCommand, "@startDate", DbType.Date, outofOffice.startDate);
            db.AddInParameter(dbCommand, "@endDate", DbType.Date, outofOffice.endDate);
            db.AddInParameter(dbCommand, "@Reason", DbType.String, outofOffice.Reason);
            db.AddInParameter(dbCommand, "@UserId", DbType.String, outofOffice.UserId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Out of Office Delete
        /// </summary>
        /// <param name="LeaveId"></param>
        /// <param name="userId"></param>
        public static void OutofOfficeDelete(string LeaveId, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_DeleteOutofOffice");

            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // Both ids must be present for the parameters to be added. Otherwise the procedure
            // still runs, but with no parameters at all.
            if (!String.IsNullOrEmpty(LeaveId) && !string.IsNullOrEmpty(userId))
            {
                db.AddInParameter(dbCommand, "@LeaveId", DbType.String, LeaveId);
                db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }
            db.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Get Holiday Details
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, HolidayData> GetHolidayDetails()
        {
            // Holidays are keyed by HolidayId, and a duplicate id throws from Dictionary.Add.
            // CountryDescription fills the Region property.
            Dictionary<string, HolidayData> res = new Dictionary<string, HolidayData>();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_GetHolidayDet");

                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        HolidayData Holiday = new HolidayData();
                        Holiday.HolidayId = reader["HolidayId"].ToString();
                        Holiday.HolidayName = reader["HolidayName"].ToString();
                        Holiday.HolidayDate = reader["HolidayDate"].ToString();
                        Holiday.Region = reader["CountryDescription"].ToString();
                        res.Add(Holiday.HolidayId, Holiday);
                    }
                }
                return res;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}

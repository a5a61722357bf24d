/*
 * Static data-access helpers that call SQL Server stored procedures through Enterprise Library's
 * DatabaseFactory, plus an appSettings reader and two text-file loggers. Each database method
 * builds a fresh Database and stored-procedure command and applies the shared
 * UtilityHelper.SetCommandTimeout when it is nonzero. It then adds parameters, executes into a
 * DataSet and maps the first row of the first table into a domain object. Date strings from
 * callers are parsed strictly as dd/MM/yyyy with the invariant culture. Error handling differs by
 * method: UpdateReceivingANA and GetTubeFeedDetails let exceptions propagate, CheckPerformance
 * rethrows, and the rest swallow them and return false or null. Both loggers share
 * ExceptionHandler.LogFileLock with other code and append to hourly-named files under the
 * configured WebAPILoggingFilePath.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.IO;
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using Lucene.Net.Index;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Store;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using Enumeration = GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

using Directory = Lucene.Net.Store.Directory;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public static partial class EREGDataProvider
    {
        #region UpdateReceivingANA
        /// <summary>
        /// Sets the receiving ANA of an activity through p_UpdateRecevingANA and copies the first
        /// row's "result" column into status. Both ids must be Guid strings, and new Guid throws on
        /// null or badly formed input; nothing here catches that. When the table exists but has no
        /// rows, FirstOrDefault makes the return value null rather than the empty object created
        /// below.
        /// </summary>
        public static UpdateANA UpdateReceivingANA(string activityid, string anaid)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_UpdateRecevingANA");

            int cmdtimeout;
            cmdtimeout = UtilityHelper.SetCommandTimeout;

            // Zero means no timeout is configured, so the command keeps its provider default; the
            // same check appears in every database method here.
            if (cmdtimeout != 0)
            {
                dbCommand.CommandTimeout = cmdtimeout;
            }

            db.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
            db.AddInParameter(dbCommand, "@receivinganaid", DbType.Guid, new Guid(anaid));
            DataSet returnObj = db.ExecuteDataSet(dbCommand);
            UpdateANA outputObj = new UpdateANA();
            if (returnObj != null && returnObj.Tables[0] != null)
            {
                outputObj = (from row in returnObj.Tables[0].AsEnumerable()
                             select new UpdateANA
                             {
                                 status = row["result"].ToString()
                             }).FirstOrDefault();
                return outputObj;
            }
            else
            {
                return outputObj;
            }

        }
        #endregion

        #region IsNonBusinessDay
        /// <summary>
        /// Returns true only when p_IsBusinessDay puts the string "1" in the "result" column of its
        /// first row. No rows, any other value or any exception gives false. That includes a date
        /// that does not match dd/MM/yyyy exactly, such as one written with dashes, and a
        /// recipientid that is not a Guid.
        /// </summary>
        public static bool IsNonBusinessDay(string date, string type, string recipientid)
        {
            bool returnObj = false;

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_IsBusinessDay");

                int cmdtimeout;
                cmdtimeout = UtilityHelper.SetCommandTimeout;

                if (cmdtimeout != 0)
                {
                    dbCommand.CommandTimeout = cmdtimeout;
                }

                db.AddInParameter(dbCommand, "@date", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(dbCommand, "@recipientid", DbType.Guid, new Guid(recipientid));
                db.AddInParameter(dbCommand, "@type", DbType.String, type);
                DataSet returnData = (db.ExecuteDataSet(dbCommand));
                UpdateANA resOut = new UpdateANA();

                if (returnData != null && returnData.Tables.Count > 0)
                {
                    if (returnData.Tables[0] != null && returnData.Tables[0].Rows.Count > 0)
                    {
                        // This is a string comparison, so a result read back as "True" or "1.0"
                        // counts as false.
                        returnObj = ((returnData.Tables[0].Rows[0]["result"].ToString() == "1") ? true : false);
                    }
                    else
                    {
                        returnObj = false;
                    }
                }

                return returnObj;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region GetOutofOfficedataforHCPTrainingRequest
        /// <summary>
        /// Looks up an ANA's out-of-office period for a date through P_CheckANAOutofOffice. On a
        /// match it returns status "true" and the row's start, end and next business dates as
        /// strings. With no row, or after any exception, it returns null, so callers test for null
        /// rather than read status.
        /// </summary>
        public static Outofoffice GetOutofOfficedataforHCPTrainingRequest(string type, string recipientid, string anaid, string date, string recipienttrustid)
        {
            Outofoffice outOfficeObj = new Outofoffice();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("P_CheckANAOutofOffice");

                int cmdtimeout;
                cmdtimeout = UtilityHelper.SetCommandTimeout;

                if (cmdtimeout != 0)
                {
                    dbCommand.CommandTimeout = cmdtimeout;
                }

                db.AddInParameter(dbCommand, "@type", DbType.String, type);
                // Exactly one of the two recipient parameters is sent: recipientid when it is
                // non-empty, otherwise recipienttrustid below.
                if (!string.IsNullOrEmpty(recipientid))
                {
                    db.AddInParameter(dbCommand, "@recipientid", DbType.Guid, new Guid(recipientid));
                }
                db.AddInParameter(dbCommand, "@anaid", DbType.Guid, new Guid(anaid));
                db.AddInParameter(dbCommand, "@date", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                if (string.IsNullOrEmpty(recipientid))
                {
                    // Reached only when recipientid is null or empty, so recipienttrustid must
                    // then be a valid Guid or the catch turns the call into a null result.
                    db.AddInParameter(dbCommand, "@recipienttrustid", DbType.Guid, new Guid(recipienttrustid));
                }
                DataSet dsReturn = (db.ExecuteDataSet(dbCommand));

                if (dsReturn != null && dsReturn.Tables[0] != null && dsReturn.Tables[0].Rows.Count > 0)
                {
                    outOfficeObj = (from row in dsReturn.Tables[0].AsEnumerable()
                                    select new Outofoffice
                                    {
                                        // status is fixed at "true"; a missing period shows up
                                        // only as a null return.
                                        status = "true",
                                        startdate = row["StartDate"].ToString(),
                                        enddate = row["EndDate"].ToString(),
                                        nextdate = row["NextBusinessDate"].ToString()
                                    }).FirstOrDefault();
                }
                else
                {
                    outOfficeObj = null;
                }
                return outOfficeObj;
            }
            catch (Exception)
            {
                outOfficeObj = null;
                return outOfficeObj;
            }

        }
        #endregion

        #region GetOutofOfficedata
        public static Outofoffice GetOutofOfficedata(string type, string recipientid, string anaid, string date)
        {
            Outofoffice outOfficeObj = new Outofoffice();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("P_CheckANAOutofOffice");

                int cmdtimeout;
                cmdtimeout = UtilityHelper.SetCommandTimeout;

                if (cmdtimeout != 0)
                {
                    dbCommand.CommandTimeout = cmdtimeout;
                }

                db.AddInParameter(dbCommand, "@type", DbType.String, type);
                if (!string.IsNullOrEmpty(recipientid))
                {
                    db.AddInParameter(dbCommand, "@recipientid", DbType.Guid, new Guid(recipientid));
                }
                db.AddInParameter(dbCommand, "@anaid", DbType.Guid, new Guid(anaid));
                db.AddInParameter(dbCommand, "@date", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));

                DataSet dsReturn = (db.ExecuteDataSet(dbCommand));

                if (dsReturn != null && dsReturn.Tables[0] != null && dsReturn.Tables[0].Rows.Count > 0)
                {
                    outOfficeObj = (from row in dsReturn.Tables[0].AsEnumerable()
                                    select new Outofoffice
                                    {
                                        status = "true",
                                        startdate = row["StartDate"].ToString(),
                                        enddate = row["EndDate"].ToString(),
                                        nextdate = row["NextBusinessDate"].ToString()
                                    }).FirstOrDefault();
                }
                else
                {
                    outOfficeObj = null;
                }
                return outOfficeObj;
            }
            catch (Exception)
            {
                outOfficeObj = null;
                return outOfficeObj;
            }

        }
        #endregion

        #region Tube Feed

        /// <summary>
        /// This method is used to get the tube feed data.
        /// </summary>
        public static TubeData GetTubeFeedDetails(string activityid)
        {
            // When the procedure returns no rows, this empty TubeData comes back with unset fields
            // rather than null. Exceptions from parsing or execution are not caught here.
            TubeData tubeObj = new TubeData();

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("p_GetTubeFeed");

            int cmdtimeout;
            cmdtimeout = UtilityHelper.SetCommandTimeout;

            if (cmdtimeout != 0)
            {
                dbCommand.CommandTimeout = cmdtimeout;
            }

            // With an empty activityid no parameter is added at all, and the procedure is called
            // without @activityid.
            if (!string.IsNullOrEmpty(activityid))
            {
                db.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
            }
            DataSet dsReturn = (db.ExecuteDataSet(dbCommand));

            if (dsReturn != null && dsReturn.Tables[0] != null && dsReturn.Tables[0].Rows.Count > 0)
            {
                tubeObj = (from row in dsReturn.Tables[0].AsEnumerable()
                           select new TubeData
                           {
                               // Every column is read through ToString, so dateInserted follows
                               // the runtime formatting of whatever type the column holds, in the
                               // current culture.
                               tubeFeed = row["TubeFeed"].ToString(),
                               size = row["Size"].ToString(),
                               manufacturer = row["Manufacturer"].ToString(),
                               site = row["Site"].ToString(),
                               dateInserted = row["DateInserted"].ToString()
                           }).FirstOrDefault();
            }

            return tubeObj;
        }

        /// <summary>
        /// This method is used to save the tube feed data.
        /// </summary>
        public static bool SaveTubeFeed(TubeData inputobj)
        {
            // Saves tube feed data through p_SetTubeFeed. Each field is sent only when it is
            // non-empty, so blank fields reach the procedure as missing parameters rather than
            // empty strings. The result is true only when the procedure reports
            // ResponseCode.Success; every failure, including parse errors, ends as false.
            bool result = false;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("p_SetTubeFeed");

                int cmdtimeout;
                cmdtimeout = UtilityHelper.SetCommandTimeout;

                if (cmdtimeout != 0)
                {
                    dbCommand.CommandTimeout = cmdtimeout;
                }

                if (!string.IsNullOrEmpty(inputobj.activityId))
                {
                    db.AddInParameter(dbCommand, "@ActivityId", DbType.Guid, new Guid(inputobj.activityId));
                }

                if (!string.IsNullOrEmpty(inputobj.tubeFeed))
                {
                    db.AddInParameter(dbCommand, "@TubeFeed", DbType.String, inputobj.tubeFeed);
                }

                if (!string.IsNullOrEmpty(inputobj.size))
                {
                    db.AddInParameter(dbCommand, "@Size", DbType.String, inputobj.size);
                }

                if (!string.IsNullOrEmpty(inputobj.manufacturer))
                {
                    db.AddInParameter(dbCommand, "@Manufacturer", DbType.String, inputobj.manufacturer);
                }

                if (!string.IsNullOrEmpty(inputobj.site))
                {
                    db.AddInParameter(dbCommand, "@Site", DbType.String, inputobj.site);
                }

                if (!string.IsNullOrEmpty(inputobj.dateInserted))
                {
                    // Dash-separated input is rewritten to slashes, so "dd-MM-yyyy" and
                    // "dd/MM/yyyy" both parse. The rewrite is stored back into the caller's
                    // object, which keeps the slash form after the call.
                    inputobj.dateInserted = inputobj.dateInserted.Replace('-', '/');
                    db.AddInParameter(dbCommand, "@DateInserted",DbType.DateTime, DateTime.ParseExact(inputobj.dateInserted, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                }

                DataSet dsReturn = (db.ExecuteDataSet(dbCommand));
                // Enum.Parse accepts either a member name or a numeric string. An unknown value, a
                // missing ResponseCode column or a first table with no rows throws, and the catch
                // below turns that into false.
                if (dsReturn != null && dsReturn.Tables.Count > 0 && (int)Enum.Parse(typeof(Enumeration.ResponseCode), dsReturn.Tables[0].Rows[0]["ResponseCode"].ToString()) == (int)Enumeration.ResponseCode.Success)
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region GetConfigurationValue
        /// <summary>
        /// Never returns null: a missing key yields an empty string, which the logging methods
        /// treat as "not enabled" or as an empty base path.
        /// </summary>
        public static string GetConfigurationValue(string configurationKey)
        {
            if (System.Configuration.ConfigurationManager.AppSettings[configurationKey] != null)
            {
                return System.Configuration.ConfigurationManager.AppSettings[configurationKey].ToString();
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region LogAPIMesagesToFile
        /// <summary>
        /// Writes only when the EnableMessageLogging setting is exactly "1". The file name is the
        /// configured path, "\APIMessages_", the current time as yyyyMMddhh, and ".txt". Because
        /// "hh" is the 12-hour clock, hour 14 gives "02", so the morning and afternoon of one day
        /// share each hourly file.
        /// </summary>
        public static void LogAPIMessagesToFile(string Message)
        {
            if (GetConfigurationValue("EnableMessageLogging") == "1")
            {

                string strLoggingFilePath = GetConfigurationValue("WebAPILoggingFilePath");
                string prefix = "\\APIMessages_";
                // The lock is shared with ExceptionHandler, so writes from threads in this process
                // never interleave within the same files. OpenOrCreate keeps existing content
                // instead of truncating it.
                lock (ExceptionHandler.LogFileLock)
                using (FileStream fileStream = new FileStream(strLoggingFilePath + prefix + DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    StreamWriter log = new StreamWriter(fileStream);
                    // OpenOrCreate leaves the position at the start of the file, so without this
                    // seek each message would overwrite earlier text instead of appending.
                    log.BaseStream.Seek(0, SeekOrigin.End);
                    log.WriteLine(DateTime.Now.ToString() + ": " + Message);
                    // Closing the writer flushes its buffer and closes the underlying stream; the
                    // using block then disposes the already closed stream.
                    log.Close();
                }
            }
        }
        #endregion

        #region LogAPIErrorToFile
        /// <summary>
        /// Unlike the message log, errors are always written and no setting turns them off. Naming,
        /// locking and appending match LogAPIMessagesToFile with the "\APIError_" prefix. If
        /// WebAPILoggingFilePath is missing, the path starts with a backslash and resolves against
        /// the root of the current drive.
        /// </summary>
        public static void LogAPIErrorToFile(string Message)
        {
            string strLoggingFilePath = GetConfigurationValue("WebAPILoggingFilePath");
            string prefix = "\\APIError_";
            lock (ExceptionHandler.LogFileLock)
            using (FileStream fileStream = new FileStream(strLoggingFilePath + prefix + DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                StreamWriter log = new StreamWriter(fileStream);
                log.BaseStream.Seek(0, SeekOrigin.End);
                log.WriteLine(DateTime.Now.ToString() + ": " + Message);
                log.Close();
            }
        }
        #endregion
        #region Check SQL Performance
        /// <summary>
        /// Runs the CheckPerformance procedure and returns its whole DataSet without mapping, so
        /// callers read tables and columns themselves. SqlText and PredefinedQueryValue are each
        /// sent only when non-empty. Any exception is rethrown to the caller.
        /// </summary>
        public static DataSet CheckPerformance(string sqlText, string PredefinedQueryValue)
        {
            DataSet returnObj = new DataSet();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = db.GetStoredProcCommand("CheckPerformance");

                int cmdtimeout;
                cmdtimeout = UtilityHelper.SetCommandTimeout;

                if (cmdtimeout != 0)
                {
                    dbCommand.CommandTimeout = cmdtimeout;
                }

                if (!string.IsNullOrEmpty(sqlText))
                {
                    db.AddInParameter(dbCommand, "@SqlText", DbType.String, sqlText);
                }

                if (!string.IsNullOrEmpty(PredefinedQueryValue))
                {
                    db.AddInParameter(dbCommand, "@PredefinedQueryValue", DbType.String, PredefinedQueryValue);
                }
                returnObj = (db.ExecuteDataSet(dbCommand));

                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}

/*
 * Wraps stored procedures that save and delete holidays, read, save and delete activity tasks,
 * search patients, save training requests, link forms to activities and list them, load HCP
 * details and read patient feed data. Each method follows the same path: get a database from
 * DatabaseFactory, build a stored-procedure command, apply the configured timeout, add parameters
 * only for inputs that are present, then execute and map the rows or result codes. Names are run
 * through DataProviderBase encryption helpers on the way in and decryption helpers on the way out.
 * The methods hold no fields, so calls can come in any order. Error handling differs by method:
 * most let exceptions propagate, while SearchPatient and SaveFormAssociation catch them and return
 * a default result.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Configuration;
using System.Data.SqlClient;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Store;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    ///     This class contains the methods or function relating to the Registration Data access
    /// </summary>
    public static partial class EREGDataProvider
    {
        #region Holiday CRUD

        /// <summary>
        ///     Holiday SaveOrUpdate method
        /// </summary>
        /// <param name="holidayList">HolidayData</param>
        /// <returns>Enumeration Response Code</returns>
        public static Common.Enumeration.ResponseCode HolidaySave(Common.Entity.HolidayData holidayList)
        {
            // Uses the default database from Enterprise Library configuration; the braces below
            // only group statements and dispose nothing.
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_SaveHolidayDet");
                // The timeout comes from UtilityHelper.SetCommandTimeout; a value of zero leaves
                // the command's own default timeout in place, so zero cannot be used to mean "no
                // limit" here.
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }
                // When HolidayId is null or empty, no @HolidayId parameter is sent at all, rather
                // than a null value.
                if (!string.IsNullOrEmpty(holidayList.HolidayId))
                {
                    dbEreg.AddInParameter(cmd, "@HolidayId", DbType.String, holidayList.HolidayId);
                }
                dbEreg.AddInParameter(cmd, "@HolidayName", DbType.String, holidayList.HolidayName);
                // Sent as DbType.Date, a date-only type, so the procedure gets the day of
                // HolidayDateTime.
                dbEreg.AddInParameter(cmd, "@HolidayDate", DbType.Date, holidayList.HolidayDateTime);
                dbEreg.AddInParameter(cmd, "@Region", DbType.String, holidayList.Region);
                dbEreg.AddInParameter(cmd, "@UserId", DbType.String, holidayList.UserId);

                // The procedure reports its outcome as a result row, not through an output
                // parameter, so a reader is used even though this is a write.
                using (IDataReader dataReader = dbEreg.ExecuteReader(cmd))
                {
                    if (dataReader.Read())
                    {
                        // Enum.Parse accepts either a member name or a numeric string, so
                        // "Success" and its numeric value both map to ResponseCode.Success. Both
                        // branches of the conditional return the parsed value. Text that is
                        // neither a name nor a number throws ArgumentException, which is not
                        // caught here.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success ? ResponseCode.Success : (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                    // When the procedure returns no row, the result is the ResponseCode member
                    // with value 0, whatever that member is.
                    return 0;
                }
            }
        }

        /// <summary>
        ///     Holiday delete method
        /// </summary>
        /// <param name="HolidayId">HolidayId</param>
        /// <param name="userId">logged in user id</param>
        public static void HolidayDelete(string HolidayId, string userId)
        {
            // Runs p_DeleteHolidayDet and returns nothing, so the caller gets no result code for
            // the delete.
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_DeleteHolidayDet");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }
                // Both ids must be non-empty for either to be sent; if one is missing, the
                // procedure runs with neither @HolidayId nor @UserId.
                if (!string.IsNullOrEmpty(HolidayId) && !string.IsNullOrEmpty(userId))
                {
                    dbEreg.AddInParameter(cmd, "@HolidayId", DbType.String, HolidayId);
                    dbEreg.AddInParameter(cmd, "@UserId", DbType.String, userId);
                }
                // Any database error from the procedure surfaces here as an exception to the
                // caller.
                dbEreg.ExecuteNonQuery(cmd);
            }
        }
        #endregion Holiday CRUD

        #region MaintainTask Crud
        /// <summary>
        /// Get Activity Task list
        /// </summary>
        /// <returns>Dictionary activity task list</returns>
        public static Dictionary<string, MaintainTask> GetActivityTasks()
        {
            // Tasks are keyed by TaskId. The dictionary is filled in the order the procedure
            // returns rows.
            Dictionary<string, MaintainTask> dictActivityTask = new Dictionary<string, MaintainTask>();
            try
            {
                var dbEreg = DatabaseFactory.CreateDatabase();
                {
                    DbCommand cmd = dbEreg.GetStoredProcCommand("p_GetMaintTask");
                    var commandTimeout2 = 0;
                    commandTimeout2 = UtilityHelper.SetCommandTimeout;
                    if (commandTimeout2 != 0)
                    {
                        cmd.CommandTimeout = commandTimeout2;
                    }
                    using (IDataReader dataReader = dbEreg.ExecuteReader(cmd))
                    {
                        // Unlike GetActivityTaskById, this list does not read ActivityTypeId or
                        // the created and modified dates, so those stay at their defaults on each
                        // entry.
                        while (dataReader.Read())
                        {
                            MaintainTask mt = new MaintainTask();
                            mt.TaskId = dataReader["TaskId"].ToString();
                            mt.ActivityType = dataReader["ActivityType"].ToString();
                            mt.ActivityTask = dataReader["ActivityTask"].ToString();
                            // A direct cast: a DBNull IsFavourite throws InvalidCastException.
                            mt.IsFavourite = (bool)dataReader["IsFavourite"];
                            // Dictionary.Add throws ArgumentException if two rows share a TaskId,
                            // so the procedure must return unique ids.
                            dictActivityTask.Add(mt.TaskId, mt);
                        }
                    }
                }
                return dictActivityTask;
            }
            catch (Exception)
            {
                // The catch rethrows with the original stack, so callers see the same exception
                // they would without the try block.
                throw;
            }
        }

        /// <summary>
        /// Get Activity Task by identifier
        /// </summary>
        /// <param name="TaskId">task id</param>
        /// <returns>Maintain task</returns>
        public static MaintainTask GetActivityTaskById(string TaskId)
        {
            // Stays null when no row matches, so callers must check for null before using the
            // result.
            MaintainTask mt = null;
            try
            {
                var dbEreg = DatabaseFactory.CreateDatabase();
                {
                    DbCommand cmd = dbEreg.GetStoredProcCommand("p_GetMaintTaskById");
                    var commandTimeout2 = 0;
                    commandTimeout2 = UtilityHelper.SetCommandTimeout;
                    if (commandTimeout2 != 0)
                    {
                        cmd.CommandTimeout = commandTimeout2;
                    }
                    // TaskId is sent even when null or empty; the procedure decides what to return
                    // in that case.
                    dbEreg.AddInParameter(cmd, "@TaskId", DbType.String, TaskId);
                    using (IDataReader dataReader = dbEreg.ExecuteReader(cmd))
                    {
                        // Only the first row is read; any further rows with the same id are
                        // ignored.
                        if (dataReader.Read())
                        {
                            mt = new MaintainTask();
                            mt.TaskId = dataReader["TaskId"].ToString();
                            mt.ActivityTypeId = dataReader["ActivityTypeId"].ToString();
                            mt.ActivityType = dataReader["ActivityType"].ToString();
                            mt.ActivityTask = dataReader["ActivityTask"].ToString();
                            mt.IsFavourite = (bool)dataReader["IsFavourite"];
                            // CreatedDate and ModifiedDate are cast directly, so a DBNull in
                            // either column throws InvalidCastException.
                            mt.Created = (DateTime)dataReader["CreatedDate"];
                            mt.Modified = (DateTime)dataReader["ModifiedDate"];
                        }
                    }
                }
                // Returns the populated task, or null when the reader had no rows.
                return mt;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        ///     Maintain Task SaveOrUpdate method
        /// </summary>
        /// <param name="maintainTask">Maintain Task</param>
        /// <returns>Enumeration Response Code</returns>
        public static Common.Enumeration.ResponseCode MaintainTaskSave(Common.Entity.MaintainTask maintainTask)
        {
            // Same result-row pattern as HolidaySave: the outcome comes back as a ResponseCode
            // column in the first row.
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_SaveMaintTask");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }
                // An empty TaskId sends no @ActivityTaskId, so the procedure receives only the
                // type, name, favourite flag and user.
                if (!string.IsNullOrEmpty(maintainTask.TaskId))
                {
                    dbEreg.AddInParameter(cmd, "@ActivityTaskId", DbType.String, maintainTask.TaskId);
                }
                dbEreg.AddInParameter(cmd, "@ActivityTypeId", DbType.String, maintainTask.ActivityTypeId);
                dbEreg.AddInParameter(cmd, "@ActivityTaskName", DbType.String, maintainTask.ActivityTask);
                // The bool IsFavourite is passed with DbType.String, so the provider converts the
                // bool value when binding the parameter.
                dbEreg.AddInParameter(cmd, "@IsFavourite", DbType.String, maintainTask.IsFavourite);
                dbEreg.AddInParameter(cmd, "@UserId", DbType.String, maintainTask.UserId);

                using (IDataReader dataReader = dbEreg.ExecuteReader(cmd))
                {
                    if (dataReader.Read())
                    {
                        // Returns the parsed ResponseCode from the first row. Non-enum text throws
                        // ArgumentException out of this method.
                        return (ResponseCode)Enum.Parse(typeof(Common.Enumeration.ResponseCode), dataReader["ResponseCode"].ToString()) == Common.Enumeration.ResponseCode.Success ? Common.Enumeration.ResponseCode.Success : (ResponseCode)Enum.Parse(typeof(Common.Enumeration.ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                    // No result row yields the ResponseCode member with value 0.
                    return 0;
                }
            }
        }
        /// <summary>
        /// delete maintain task
        /// </summary>
        /// <param name="TaskId">task id</param>
        /// <param name="userId"> logged in user id</param>
        public static void MaintTaskDelete(string TaskId, string userId)
        {
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                // Runs p_DeleteMaintTask and returns no result code to the caller.
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_DeleteMaintTask");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }
                // As in HolidayDelete, a missing TaskId or userId means neither parameter is added
                // before the procedure runs.
                if (!string.IsNullOrEmpty(TaskId) && !string.IsNullOrEmpty(userId))
                {
                    dbEreg.AddInParameter(cmd, "@TaskId", DbType.String, TaskId);
                    dbEreg.AddInParameter(cmd, "@UserId", DbType.String, userId);
                }
                dbEreg.ExecuteNonQuery(cmd);
            }
        }
        #endregion

        /// <summary>
        /// Search the Patient
        /// </summary>
        public static PatientSearchOutput SearchPatient(string patienttypeid)
        {
            // Created up front so the catch block can return it; after an early failure it holds
            // whatever was filled in before the exception.
            PatientSearchOutput patientSearchOutput = new PatientSearchOutput();
            try
            {
                // Progress is written through LogAPIMessagesToFile at each stage, which helps
                // trace how far a failed search got.
                LogAPIMessagesToFile("Eregdata Provider Start : ");

                var dbEreg = DatabaseFactory.CreateDatabase();
                {
                    DbCommand cmd = dbEreg.GetStoredProcCommand("p_searchPatient");

                    var commandTimeout2 = 0;
                    commandTimeout2 = UtilityHelper.SetCommandTimeout;
                    if (commandTimeout2 != 0)
                    {
                        cmd.CommandTimeout = commandTimeout2;
                    }

                    // A non-empty patienttypeid must be a valid Guid string, or new Guid throws
                    // FormatException, which the catch turns into an empty result. An empty value
                    // sends no filter parameter.
                    if (!string.IsNullOrEmpty(patienttypeid))
                    {
                        dbEreg.AddInParameter(cmd, "@patienttypeid", DbType.Guid, new Guid(patienttypeid));
                    }

                    // The procedure returns several result sets: table 0 holds patient rows, and
                    // tables 1 and 2 each hold a change-log id in their first row.
                    DataSet masterdataset = dbEreg.ExecuteDataSet(cmd);

                    DataTable dtpatients = dbEreg.ExecuteDataSet(cmd).Tables[0];

                    // This is the row cap used when the searchrecordcount app setting is absent.
                    int numberofrecords = 45700;
                    if (ConfigurationManager.AppSettings["searchrecordcount"] != null)
                    {
                        // int.Parse throws on a non-numeric setting; the catch then logs the error
                        // and returns an empty result.
                        numberofrecords = int.Parse(ConfigurationManager.AppSettings["searchrecordcount"]);
                    }

                    List<PatientResults> patients = new List<PatientResults>();

                    // With no patient rows, patients is left null on the output rather than set to
                    // an empty list.
                    if (dtpatients != null && dtpatients.Rows.Count > 0)
                    {
                        LogAPIMessagesToFile("Eregdata Provider dtpatients count : " + dtpatients.Rows.Count.ToString());
                        LogAPIMessagesToFile("build with only search keys are decrypted");
                        LogAPIMessagesToFile("searchable field count configured as : " + numberofrecords.ToString());

                        // Take applies after projection, in the order the procedure returned rows.
                        // For example, 250 rows with searchrecordcount set to "100" gives the
                        // first 100. The username field is always set to empty.
                        patients = dtpatients.AsEnumerable()
                            .Select(row => new PatientResults
                            {
                                id = row["PatientId"].ToString(),
                                firstname = row["FirstName"].ToString(),
                                lastname = row["LastName"].ToString(),
                                email = row["EmailAddress"].ToString(),
                                username = string.Empty,
                                patienttypeid = row["PatientTypeId"].ToString(),
                                gender = row["Gender"].ToString(),
                                adultpaediatric = row["AdultPaediatric"].ToString(),
                                postalcode = row["AddressPostcode"].ToString(),
                                nhsnumber = row["PatientHospitalNumber"].ToString(),
                                addressline1 = row["AddressLine1"].ToString(),
                                addressline2 = row["AddressLine2"].ToString(),
                                addressline3 = row["AddressLine3"].ToString(),
                                dob = row["DateOfBirth"].ToString(),
                                mobilenumber = row["MobileNumber"].ToString(),
                                contactnumber = row["ContactNumber"].ToString(),
                                trustid = row["Trustid"].ToString(),
                                isnewnhsnumbersupported = row["IsNewNhsNumberSupported"].ToString()
                            }).Take(numberofrecords)
                            .ToList();

                        // Only the first and last names are decrypted; every other field is passed
                        // back exactly as stored.
                        patients.ForEach(p => p.firstname = DataProviderBase.DecryptPatientData(p.firstname));
                        patients.ForEach(p => p.lastname = DataProviderBase.DecryptPatientData(p.lastname));

                        patientSearchOutput.patients = patients;

                        LogAPIMessagesToFile("Eregdata Provider -- after decryption data");
                    }

                    // Indexing Tables[1] throws IndexOutOfRangeException if the procedure returns
                    // fewer tables. The catch handles that, but patients already set on the output
                    // are kept.
                    if (masterdataset.Tables[1] != null && masterdataset.Tables[1].Rows.Count > 0)
                    {
                        patientSearchOutput.masterdatachangelog = masterdataset.Tables[1].Rows[0]["id"].ToString();

                        LogAPIMessagesToFile("Eregdata Provider -- masterdatachangelog : " + masterdataset.Tables[1].Rows[0]["id"].ToString());
                    }

                    // The user-data change-log id is taken from the first row of the third result
                    // set, in the same way as the master-data id.
                    if (masterdataset.Tables[2] != null && masterdataset.Tables[2].Rows.Count > 0)
                    {
                        patientSearchOutput.userdatachangelog = masterdataset.Tables[2].Rows[0]["id"].ToString();

                        LogAPIMessagesToFile("Eregdata Provider -- userdatachangelog : " + masterdataset.Tables[2].Rows[0]["id"].ToString());
                    }
                }
                return patientSearchOutput;
            }
            catch (Exception ex)
            {
                // Every exception is logged with its full text and swallowed, so callers cannot
                // tell a failed search from an empty one except by the missing fields.
                LogAPIErrorToFile("Error :" + ex.ToString());
                return patientSearchOutput;
            }
        }

        #region HCP Training for initial getting CRUD

        /// <summary>
        ///  HCP Training save method
        /// </summary>
        /// <param name="inputobj">HCPTrainingInput</param>
        /// <returns>HCPTrainingOutput</returns>
        public static HCPTrainingOutput SaveHCPTraining(HCPTrainingInput inputobj)
        {
            // Starts with default status and message; they are set only when the procedure reports
            // Success, so a non-success result comes back with those fields unset.
            HCPTrainingOutput HCPTrainingOutput = new HCPTrainingOutput();

            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_SaveHCPTrainingRequest");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }

                // Dates must match "dd/MM/yyyy HH:mm" exactly: day and month with two digits and a
                // 24-hour time. Any other shape throws FormatException, which is not caught in
                // this method.
                if (!string.IsNullOrEmpty(inputobj.daterequested))
                {
                    dbEreg.AddInParameter(cmd, "@daterequested", DbType.DateTime, DateTime.ParseExact( inputobj.daterequested, "dd/MM/yyyy HH:mm",
                                       CultureInfo.InvariantCulture));
                }
                    
                dbEreg.AddInParameter(cmd, "@requestor", DbType.String, inputobj.requestor);
                dbEreg.AddInParameter(cmd, "@requestorposition", DbType.String, inputobj.requestorposition);

                // Each id string below must parse as a Guid when present. A malformed one throws
                // FormatException before the procedure runs.
                if (!string.IsNullOrEmpty(inputobj.requestorid))
                {
                    // Guid parsing ignores letter case, so ToLower does not change the resulting
                    // value.
                    dbEreg.AddInParameter(cmd, "@requestorid", DbType.Guid,  new Guid(inputobj.requestorid.ToLower()));
                }

                if (!string.IsNullOrEmpty(inputobj.requestinghcptrustid))
                {
                    // requestinghcptrustid is sent twice: here as @requestortrustid and again
                    // further down as @requestinghcptrustid.
                    dbEreg.AddInParameter(cmd, "@requestortrustid", DbType.Guid, new Guid(inputobj.requestinghcptrustid.ToLower()));
                }

                if (!string.IsNullOrEmpty(inputobj.receivinganaid))
                {
                    dbEreg.AddInParameter(cmd, "@receivinganaid", DbType.Guid, new Guid(inputobj.receivinganaid));
                }

                if (!string.IsNullOrEmpty(inputobj.activitysourceid))
                {
                    dbEreg.AddInParameter(cmd, "@actvitysourceid", DbType.Guid, new Guid(inputobj.activitysourceid));
                }

                if (!string.IsNullOrEmpty(inputobj.activityrecipientid))
                {
                    dbEreg.AddInParameter(cmd, "@activityrecipientid", DbType.Guid, new Guid(inputobj.activityrecipientid));
                }

                if (!string.IsNullOrEmpty(inputobj.activitytypeid))
                {
                    dbEreg.AddInParameter(cmd, "@activitytypeid", DbType.Guid, new Guid(inputobj.activitytypeid));
                }

                if (!string.IsNullOrEmpty(inputobj.daterequiredby))
                {
                    dbEreg.AddInParameter(cmd, "@daterequiredby", DbType.DateTime, DateTime.ParseExact(inputobj.daterequiredby, "dd/MM/yyyy HH:mm",
                                                      CultureInfo.InvariantCulture));
                }

                if (!string.IsNullOrEmpty(inputobj.trainingtype))
                {
                    dbEreg.AddInParameter(cmd, "@trainingtype", DbType.Guid, new Guid(inputobj.trainingtype));
                }

                if (!string.IsNullOrEmpty(inputobj.createdby))
                {
                    dbEreg.AddInParameter(cmd, "@createdby", DbType.Guid, new Guid(inputobj.createdby));
                }

                dbEreg.AddInParameter(cmd, "@additionalinfo", DbType.String, inputobj.additionalinfo);
                // The KPI reason is always sent as empty text. The two KPI flags below are always
                // sent as false, whatever the input holds.
                dbEreg.AddInParameter(cmd, "@kpireason", DbType.String, string.Empty);

                if (!string.IsNullOrEmpty(inputobj.issendsms))
                {
                    // Convert.ToBoolean on a string accepts only "true" or "false" in any case,
                    // with surrounding spaces allowed. Text such as "1" or "yes" throws
                    // FormatException. The same applies to each Boolean flag below.
                    dbEreg.AddInParameter(cmd, "@issendsms", DbType.Boolean, Convert.ToBoolean(inputobj.issendsms));
                }
                   
                if (!string.IsNullOrEmpty(inputobj.isexistingpatient))
                {
                    dbEreg.AddInParameter(cmd, "@isexistingpatient", DbType.Boolean, Convert.ToBoolean(inputobj.isexistingpatient));
                }
                   
                if (!string.IsNullOrEmpty(inputobj.isthispersontobetrained))
                {
                    dbEreg.AddInParameter(cmd, "@isthispersontobetrained", DbType.Boolean, Convert.ToBoolean(inputobj.isthispersontobetrained));
                }
                   
                if (!string.IsNullOrEmpty(inputobj.isthistraininglocation))
                {
                    dbEreg.AddInParameter(cmd, "@isthistraininglocation", DbType.Boolean, Convert.ToBoolean(inputobj.isthistraininglocation));
                }
                  
                // These three text fields send an empty string instead of being left out, so the
                // procedure always receives them.
                if (!string.IsNullOrEmpty(inputobj.trainingrequirements))
                {
                    dbEreg.AddInParameter(cmd, "@trainingrequirements", DbType.String, inputobj.trainingrequirements);
                }
                else
                {
                    dbEreg.AddInParameter(cmd, "@trainingrequirements", DbType.String, "");
                }
                    
                if (!string.IsNullOrEmpty(inputobj.persontobetrained))
                {
                    dbEreg.AddInParameter(cmd, "@persontobetrained", DbType.String, inputobj.persontobetrained);
                }
                else
                {
                    dbEreg.AddInParameter(cmd, "@persontobetrained", DbType.String, "");
                }
                    
                if (!string.IsNullOrEmpty(inputobj.traininglocation))
                {
                    dbEreg.AddInParameter(cmd, "@traininglocation", DbType.String, inputobj.traininglocation);
                }
                else
                {
                    dbEreg.AddInParameter(cmd, "@traininglocation", DbType.String, "");
                }

                dbEreg.AddInParameter(cmd, "@isactivitykpirelated", DbType.Boolean, false);
                dbEreg.AddInParameter(cmd, "@iswithinkpitimeframe", DbType.Boolean, false);

                if (!string.IsNullOrEmpty(inputobj.isrequestinghcpabbott))
                {
                    dbEreg.AddInParameter(cmd, "@isrequestinghcpabbott", DbType.Boolean, Convert.ToBoolean(inputobj.isrequestinghcpabbott));
                }

                if (!string.IsNullOrEmpty(inputobj.requestinghcptrustid))
                {
                    dbEreg.AddInParameter(cmd, "@requestinghcptrustid", DbType.Guid, new Guid(inputobj.requestinghcptrustid));
                }
                 
                if (!string.IsNullOrEmpty(inputobj.isrecipienthcpabbott))
                {
                    dbEreg.AddInParameter(cmd, "@isrecipienthcpabbott", DbType.Boolean, Convert.ToBoolean(inputobj.isrecipienthcpabbott));
                }

                if (!string.IsNullOrEmpty(inputobj.recipienthcptrustid))
                {
                    dbEreg.AddInParameter(cmd, "@recipienthcptrustid", DbType.Guid, new Guid(inputobj.recipienthcptrustid));
                }

                // The recipient name is encrypted with EncryptPatientData before it is stored,
                // matching the DecryptPatientData calls used when patient names are read back.
                if (!string.IsNullOrEmpty(inputobj.activityrecipientname))
                {
                    dbEreg.AddInParameter(cmd, "@activityrecipientname", DbType.String, DataProviderBase.EncryptPatientData(inputobj.activityrecipientname));
                }

                if (!string.IsNullOrEmpty(inputobj.activitytaskids))
                {
                    // activitytaskids is passed through as one string; any splitting into separate
                    // tasks happens in the procedure.
                    dbEreg.AddInParameter(cmd, "@activitytaskids", DbType.String, inputobj.activitytaskids);
                }

                // ExecuteDataSet buffers all result sets. On success the procedure is expected to
                // return four tables: the response code, the two change-log ids and the new
                // activity id.
                DataSet ds = dbEreg.ExecuteDataSet(cmd);

                // Rows[0] is read without a row-count check, so an empty first table throws
                // IndexOutOfRangeException. A code other than Success leaves the output at its
                // defaults.
                if (ds != null && ds.Tables.Count > 0 &&
                   (ResponseCode)Enum.Parse(typeof(Common.Enumeration.ResponseCode), ds.Tables[0].Rows[0]["ResponseCode"].ToString()) == Common.Enumeration.ResponseCode.Success)
                {
                    HCPTrainingOutput.status = "0";
                    HCPTrainingOutput.message = "success";
                    // Tables 1 to 3 are indexed without checks; if the procedure reports Success
                    // but returns fewer tables, an exception reaches the caller.
                    HCPTrainingOutput.masterdatachangelog = ds.Tables[1].Rows[0]["id"].ToString();

                    HCPTrainingOutput.userdatachangelog= ds.Tables[2].Rows[0]["id"].ToString();

                    HCPTrainingOutput.activityid = ds.Tables[3].Rows[0]["ActivityId"].ToString();
                }
            }
            // On a non-success code the caller gets an output with no status, message or ids set.
            return HCPTrainingOutput;
        }

        #endregion

        #region Printform functions

        /// <summary>
        /// FormAssociation save method
        /// </summary>
        /// <param name="inputobj">PDFInput</param>
        /// <returns>bool</returns>
        public static bool SaveFormAssociation(PDFInput inputobj)
        {
            // Defaults to false so that both a non-success code and a caught exception return
            // false.
            var iscreatedforms = false;
            try
            {

                var dbEreg = DatabaseFactory.CreateDatabase();
                {
                    DbCommand cmd = dbEreg.GetStoredProcCommand("p_saveformassociation");
                    var commandTimeout2 = 0;
                    commandTimeout2 = UtilityHelper.SetCommandTimeout;
                    if (commandTimeout2 != 0)
                    {
                        cmd.CommandTimeout = commandTimeout2;
                    }

                    // Parameters are added only when present. activityid and formid must be Guid
                    // strings, and a bad one throws FormatException into the catch below.
                    if (!string.IsNullOrEmpty(inputobj.activityid))
                    {
                        dbEreg.AddInParameter(cmd, "@activityid", DbType.Guid, new Guid(inputobj.activityid));
                    }

                    if (!string.IsNullOrEmpty(inputobj.formid))
                    {
                        dbEreg.AddInParameter(cmd, "@formid", DbType.Guid, new Guid(inputobj.formid));
                    }

                    if (!string.IsNullOrEmpty(inputobj.filepath))
                    {
                        dbEreg.AddInParameter(cmd, "@formpath", DbType.String, inputobj.filepath);
                    }

                    if (!string.IsNullOrEmpty(inputobj.numberofattendees))
                    {
                        // Convert.ToInt32 throws FormatException on non-numeric text such as
                        // "two", and OverflowException beyond the Int32 range. Both end up in the
                        // catch.
                        dbEreg.AddInParameter(cmd, "@noofattendees", DbType.Int32, Convert.ToInt32(inputobj.numberofattendees));
                    }

                    if (!string.IsNullOrEmpty(inputobj.replacementtype))
                    {
                        dbEreg.AddInParameter(cmd, "@replacementtype", DbType.String, inputobj.replacementtype);
                    }

                    DataSet ds = dbEreg.ExecuteDataSet(cmd);

                    // Success requires at least one table, a first row and a ResponseCode that
                    // parses to Success.
                    if (ds != null && ds.Tables.Count > 0 && (ResponseCode)Enum.Parse(typeof(Common.Enumeration.ResponseCode), ds.Tables[0].Rows[0]["ResponseCode"].ToString()) == Common.Enumeration.ResponseCode.Success)
                    {
                        iscreatedforms = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions go to ExceptionHandler.ProcessException instead of the caller, so the
                // only signal of failure is the false return value.
                ExceptionHandler.ProcessException(ex);

                iscreatedforms = false;
            }

            return iscreatedforms;
        }


        /// <summary>
        /// get created form data based on activityId
        /// </summary>
        /// <param name="activityid">activity id</param>
        /// <returns>form association list</returns>
        public static List<FormAssociationOutput> GetFormassociationData(string activityid)
        {
            // This method has no try block, so database errors and a malformed activityid reach
            // the caller directly.
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_getformassociationdata");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }

                // An empty activityid sends no @activityid parameter, leaving the filtering to the
                // procedure.
                if (!string.IsNullOrEmpty(activityid))
                {
                    dbEreg.AddInParameter(cmd, "@activityid", DbType.Guid, new Guid(activityid));
                }

                DataSet ds = dbEreg.ExecuteDataSet(cmd);

                List<FormAssociationOutput> lstFormassociationResult = new List<FormAssociationOutput>();

                // With no rows, an empty list is returned rather than null.
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    // filename is built as a viewer link from the stored path's file name without
                    // extension. For example, a formpath of "C:\forms\abc123.pdf" gives
                    // "/eNurseForms/EregNurseFormViewer.aspx?id=abc123". The column name
                    // FromassociationId is read exactly as spelled.
                    lstFormassociationResult = ds.Tables[0].AsEnumerable()
                               .Select(row => new FormAssociationOutput
                               {
                                   activityid = row["activityid"].ToString(),
                                   formid = row["formid"].ToString(),
                                   filename = row["formpath"] != null ? "/eNurseForms/EregNurseFormViewer.aspx?id=" + Path.GetFileNameWithoutExtension(row["formpath"].ToString()) : string.Empty,
                                   formname = row["formname"].ToString(),
                                   datecreated = row["createddate"].ToString(),
                                   datemodified = row["modifieddate"].ToString(),
                                   formpath = row["formpath"].ToString(),
                                   displayname = row["DisplayName"].ToString(),
                                   formassociationid = row["FromassociationId"].ToString(),
                                   activitystatusid = row["ActivityStatusId"].ToString(),
                                   activitytypeid = row["ActivityTypeId"].ToString()
                               }).ToList();
                }
                // Returns one FormAssociationOutput per row of the first result set, with dates
                // passed through as text.
                return lstFormassociationResult;
            }
        }
        #endregion Printform functions

        #region EmailService

        /// <summary>
        /// Get HCP details
        /// </summary>
        /// <returns>Dictionary of HCP details</returns>
        public static Dictionary<string, HCPData> GetHCPDetails()
        {
            // HCP details are keyed by HCPId, so duplicate ids from the procedure make Add throw
            // ArgumentException.
            Dictionary<string, HCPData> dictHCPDetails = new Dictionary<string, HCPData>();
            try
            {
                var dbEreg = DatabaseFactory.CreateDatabase();
                {
                    DbCommand cmd = dbEreg.GetStoredProcCommand("p_GetHCPData");
                    var commandTimeout2 = 0;
                    commandTimeout2 = UtilityHelper.SetCommandTimeout;
                    if (commandTimeout2 != 0)
                    {
                        cmd.CommandTimeout = commandTimeout2;
                    }
                    using (IDataReader dataReader = dbEreg.ExecuteReader(cmd))
                    {
                        while (dataReader.Read())
                        {
                            HCPData hp = new HCPData();
                            hp.HCPId = dataReader["HCPId"].ToString();
                            // First and last names are decrypted separately with DecryptUserData,
                            // not the patient helper, and then joined with one space. Title is
                            // read without decryption.
                            hp.Name = DataProviderBase.DecryptUserData(dataReader["FirstName"].ToString()) + " " + DataProviderBase.DecryptUserData(dataReader["LastName"].ToString());
                            hp.Location = DataProviderBase.DecryptUserData(dataReader["Location"].ToString());
                            hp.Title = dataReader["Title"].ToString();
                            dictHCPDetails.Add(hp.HCPId, hp);
                        }
                    }
                }
                return dictHCPDetails;
            }
            catch (Exception)
            {
                // The catch rethrows unchanged, so callers handle any database, decryption or
                // duplicate-key error.
                throw;
            }
        }

        #endregion EmailService

        /// <summary>
        /// Get Patient Feed data
        /// </summary>
        /// <param name="patientId">Patient identifier</param>
        /// <param name="prodType">prod type</param>
        /// <returns>Datatable patient data </returns>
        public static DataTable PatientFeedSearch(string patientId, string prodType)
        {
            // Starts as an empty table with no columns, which is what callers get when no patient
            // id is given.
            DataTable dtPatientFeedData = new DataTable();
            var dbEreg = DatabaseFactory.CreateDatabase();
            {
                DbCommand cmd = dbEreg.GetStoredProcCommand("p_GetPatientFeed");
                var commandTimeout2 = 0;
                commandTimeout2 = UtilityHelper.SetCommandTimeout;
                if (commandTimeout2 != 0)
                {
                    cmd.CommandTimeout = commandTimeout2;
                }
                // Without a patientId the procedure is never called. prodType is sent only
                // together with a patient id.
                if (!string.IsNullOrEmpty(patientId))
                {
                    dbEreg.AddInParameter(cmd, "@PatientId", DbType.String, patientId);
                    dbEreg.AddInParameter(cmd, "@ProdType", DbType.String, prodType);

                    // Only the first result set is kept; any further tables the procedure returns
                    // are discarded.
                    dtPatientFeedData=  dbEreg.ExecuteDataSet(cmd).Tables[0];
                }
            }
            // Returns either the feed rows or the empty placeholder table, so callers can always
            // read Rows without a null check.
            return dtPatientFeedData;
        }
    }
}

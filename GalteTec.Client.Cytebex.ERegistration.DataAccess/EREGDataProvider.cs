/*
 * Reads reference and user data through stored procedures using Enterprise Library's Database, and
 * turns the DataSet rows into DTOs. Each method creates its own Database from the default
 * configuration, builds a stored-procedure command, and sets UtilityHelper.SetCommandTimeout only
 * when it is nonzero. Each then executes into a DataSet and projects the rows. Names, usernames
 * and mobile numbers pass through DataProviderBase.DecryptUserData before they are returned.
 * GetMasterdata also calls GetMasterdataChangeLog for change-log ids, and reads its own twenty
 * result tables by position, so the procedure's result order must match the indexes used here. The
 * two out-of-office methods share p_checkOutOfOffice but parse the incoming date in different
 * formats.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using System.Data.Common;
using System.Data;
using System.Globalization;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public static partial class EREGDataProvider
    {

        /// <summary>
        /// Runs p_GetNMList and returns a UserDTO whose anaadminlist is filled only when the first
        /// result table has rows; otherwise the list keeps whatever default UserDTO gives it. The
        /// code reads Tables[0] directly, so the procedure must return at least one result table.
        /// </summary>
        public static UserDTO GetANAAdminList()
        {
            UserDTO anaadminlist = new UserDTO();
            Database db = DatabaseFactory.CreateDatabase();
            string sp = "p_GetNMList";
            DbCommand cmd = db.GetStoredProcCommand(sp);
            var tmpCmdTimeout = 0;
            // A value of 0 means no override: the command keeps the provider's default timeout.
            // The same pattern repeats in every method below.
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }

            DataSet ds = db.ExecuteDataSet(cmd);
            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                // Each row becomes one ANAAdminList. The id is copied as text, while the four
                // personal fields are stored encrypted and are decrypted per row.
                anaadminlist.anaadminlist = ds.Tables[0].AsEnumerable().Select(row => new ANAAdminList
                {
                    id = row["UserId"].ToString(),
                    firstname = DataProviderBase.DecryptUserData(Convert.ToString(row["FirstName"].ToString())),
                    lastname = DataProviderBase.DecryptUserData(Convert.ToString(row["LastName"].ToString())),
                    username = DataProviderBase.DecryptUserData(Convert.ToString(row["Username"].ToString())),
                    mobilenumber = DataProviderBase.DecryptUserData(Convert.ToString(row["MobileNumber"].ToString()))
                }).ToList();
            }
            return anaadminlist;
        }
        /// <summary>
        /// Builds the full lookup payload for clients. It returns a fixed success status together
        /// with lists from twenty positional result tables and the change-log ids.
        /// </summary>
        public static MasterOutput GetMasterdata()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sp = "p_GetMasterdata";
            DbCommand cmd = db.GetStoredProcCommand(sp);
            var tmpCmdTimeout = 0;
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }
            DataSet ds = db.ExecuteDataSet(cmd);
            // Status "0" and message "success" are set before any data is read and are never
            // changed afterwards, so callers see success whenever no exception is thrown.
            MasterOutput masteroutput = new MasterOutput()
            {
                status = "0",
                message = "success",
            };
            // The change-log result must have at least two tables, each with a row. An empty table
            // makes Rows[0] throw before any master data is mapped.
            DataSet dslog = GetMasterdataChangeLog();
            masteroutput.masterdatachangelog = dslog.Tables[0].Rows[0]["id"].ToString();
            masteroutput.userdatachangelog = dslog.Tables[1].Rows[0]["id"].ToString();
            #region
            // This guard only confirms that the first table exists. The indexes below run up to
            // Tables[19], so the procedure must return all twenty tables in this exact order.
            if (ds != null && ds.Tables.Count > 0)
            {
                masteroutput.activitylocation = ds.Tables[0].AsEnumerable().Select(row => new ActivityLocation
                {
                    id = Convert.ToString(row["ActivityLocationId"]),
                    name = row["ActivityLocationName"].ToString()
                }).ToList();
                masteroutput.activitysoruce = ds.Tables[1].AsEnumerable().Select(row => new ActivitySource
                {
                    id = Convert.ToString(row["ActivitySourceId"]),
                    name = row["ActivitySourceName"].ToString(),
                    orderid = row["orderid"].ToString()
                }).ToList();

                masteroutput.activitystatus = ds.Tables[2].AsEnumerable().Select(row => new ActivityStatus
                {
                    id = Convert.ToString(row["ActivityStatusId"]),
                    name = row["ActivityStatusName"].ToString(),
                    orderid = row["orderid"].ToString()
                }).ToList();

                // Each activity type carries its parent main type id and name, which match the
                // entries mapped from Tables[15] into activitymaintype.
                masteroutput.activitytype = ds.Tables[3].AsEnumerable().Select(row => new ActivityType
                {
                    id = Convert.ToString(row["ActivityTypeId"]),
                    name = row["ActivityTypeName"].ToString(),
                    activitymaintypeid = row["ActivityMainTypeId"].ToString(),
                    activitymaintypename = row["ActivityMainTypeName"].ToString(),
                }).ToList();
                masteroutput.activityrecipientype = ds.Tables[4].AsEnumerable().Select(row => new ActivityRecipientType
                {
                    id = Convert.ToString(row["ActivityRecipientTypeId"]),
                    name = row["ActivityRecipientTypeName"].ToString()
                }).ToList(); ;
                // Tasks point to their activity type through activitytypeid. IsFavourite is passed
                // on as its string form rather than as a bool.
                masteroutput.activitytasks = ds.Tables[5].AsEnumerable().Select(row => new ActivityTasks
                {
                    id = Convert.ToString(row["ActivityTasksId"]),
                    name = row["ActivityTasksName"].ToString(),
                    activitytypeid = row["ActivityTypeId"].ToString(),
                    isfavourite =row["IsFavourite"].ToString()
                }).ToList(); ;
                masteroutput.kpireason = ds.Tables[6].AsEnumerable().Select(row => new KPIReason
                {
                    id = Convert.ToString(row["ReasonId"]),
                    name = row["Reason"].ToString()
                }).ToList();
                masteroutput.activityreferral = ds.Tables[7].AsEnumerable().Select(row => new ActivityReferral
                {
                    id = row["ActivityReferralId"].ToString(),
                    name = row["ActivityReferralName"].ToString()
                }).ToList();
                masteroutput.cancellationby = ds.Tables[8].AsEnumerable().Select(row => new ActivityCancellationBy
                {
                    id = row["Id"].ToString(),
                    name = row["Cancellationby"].ToString()
                }).ToList();
                masteroutput.followupoutcome = ds.Tables[9].AsEnumerable().Select(row => new FollowupOutcome
                {
                    id = row["FollowupOutcomeid"].ToString(),
                    name = row["FollowupOutcome"].ToString()
                }).ToList();
                masteroutput.natureofproblem = ds.Tables[10].AsEnumerable().Select(row => new NatureofProblem
                {
                    id = row["NatureOfProblemId"].ToString(),
                    name = row["NatureOfProblemName"].ToString()
                }).ToList();
                // Each reason keeps natureofproblemid, which links it to an entry in
                // natureofproblem from Tables[10], so clients can filter reasons by the chosen
                // problem.
                masteroutput.reasonforproblem = ds.Tables[11].AsEnumerable().Select(row => new ReasonForProblem
                {
                    id = row["ReasonForProblemId"].ToString(),
                    name = row["Reason"].ToString(),
                    natureofproblemid = row["NatureOfProblemId"].ToString()
                }).ToList();
                masteroutput.phonecalloutcome = ds.Tables[12].AsEnumerable().Select(row => new PhoneCallOutCome
                {
                    id = row["PhoneCallOutcomeId"].ToString(),
                    name = row["PhoneCallOutcome"].ToString()
                }).ToList();
                masteroutput.formpriority = ds.Tables[13].AsEnumerable().Select(row => new FormPriority
                {
                    id = row["PriorityId"].ToString(),
                    name = row["PriorityName"].ToString()
                }).ToList();
                masteroutput.patienttype = ds.Tables[14].AsEnumerable().Select(row => new PatienTypes
                {
                    id = row["PatientTypeId"].ToString(),
                    name = row["PatientTypeDescription"].ToString()
                }).ToList();

                masteroutput.activitymaintype = ds.Tables[15].AsEnumerable().Select(row => new ActivityMainType
                {
                    id = row["ActivityMainTypeId"].ToString(),
                    name = row["ActivityMainTypeName"].ToString()
                }).ToList();

                // This overwrites the userdatachangelog value taken from the change-log procedure
                // above. When the master data set is present, the id from Tables[16] wins, and
                // that table needs at least one row.
                masteroutput.userdatachangelog = ds.Tables[16].Rows[0]["id"].ToString();
                masteroutput.hcptrainingtype= ds.Tables[17].AsEnumerable().Select(row=>new HCPTrainingType
                {
                    id=row["HCPTrainingTypeId"].ToString(),
                    name=row["HCPTrainingTypeName"].ToString()
                }).ToList();
                // nurseformtypeid is always set to an empty string here; nothing in the result set
                // supplies it.
                masteroutput.formtype = ds.Tables[18].AsEnumerable().Select(row => new FormTypes
                {
                    id = row["Formid"].ToString(),
                    name = row["FormName"].ToString(),
                    shortcode = row["FormCode"].ToString(),
                    nurseformtypeid = string.Empty
                }).ToList();
                masteroutput.jobtitle = ds.Tables[19].AsEnumerable().Select(row => new JobTitles
                {
                    id = row["JobTitleId"].ToString(),
                    name = row["JobTitleDescription"].ToString(),
                    shortcode = row["JobTitleShortCode"].ToString()
                }).ToList();
            }
            #endregion
            return masteroutput;
        }

        /// <summary>
        /// Returns the raw DataSet from p_getDataChangeLog without mapping it. GetMasterdata
        /// expects the first table to hold the master-data id and the second the user-data id.
        /// </summary>
        public static DataSet GetMasterdataChangeLog()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sp = "p_getDataChangeLog";
            DbCommand cmd = db.GetStoredProcCommand(sp);
            var tmpCmdTimeout = 0;
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }
            DataSet ds = db.ExecuteDataSet(cmd);
            return ds;
        }


        /// <summary>
        /// Returns true whenever the procedure yields any result table, even an empty one, so the
        /// answer depends on how many tables come back, not on how many rows. ANAId must be a GUID
        /// string, or new Guid throws.
        /// </summary>
        public static bool CheckOutofOffice(string date, string ANAId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sp = "p_checkOutOfOffice";
            DbCommand cmd = db.GetStoredProcCommand(sp);
            var tmpCmdTimeout = 0;
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }
            db.AddInParameter(cmd, "@anaid", DbType.Guid, new Guid(ANAId));
            // The date must match "dd/MM/yyyy HH:mm" exactly: day first, then month, then a
            // 24-hour time. Any other shape makes ParseExact throw a FormatException before the
            // procedure runs.
            db.AddInParameter(cmd, "@date", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture));

            DataSet ds = db.ExecuteDataSet(cmd);
            
            if(ds != null)
            {
                if (ds.Tables.Count > 0)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same procedure as CheckOutofOffice, but the date has no time part, so it
        /// reaches the procedure as midnight of that day.
        /// </summary>
        public static Outofoffice GetOutofOfficedata(string ANAId, string date)
        {
            Outofoffice outofOffice = new Outofoffice();
            Database db = DatabaseFactory.CreateDatabase();
            string sp = "p_checkOutOfOffice";
            DbCommand cmd = db.GetStoredProcCommand(sp);
            var tmpCmdTimeout = 0;
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }
            db.AddInParameter(cmd, "@anaid", DbType.Guid, new Guid(ANAId));
            db.AddInParameter(cmd, "@date", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));

            DataSet ds = db.ExecuteDataSet(cmd);
            // There are three outcomes. With no result table the method returns null; with a table
            // but no rows it returns the empty Outofoffice created at the start; otherwise it
            // returns a populated object.
            if (ds.Tables.Count > 0)
            {
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is kept. Its status is always the string "true", and the
                    // three dates are passed on in the text form their column values give.
                    outofOffice = ds.Tables[0].AsEnumerable().Select(row => new Outofoffice
                    {
                        status = "true",
                        startdate = row["StartDate"].ToString(),
                        enddate = row["EndDate"].ToString(),
                        nextdate = row["NextBusinessDate"].ToString()
                    }).FirstOrDefault();
                }
                }
            else
            {
                outofOffice = null;
            }
            return outofOffice;
        }

        /// <summary>
        /// Fetches the SMS alert flag and decrypted contact details for one user, and returns an
        /// empty User rather than null when nothing is found.
        /// </summary>
        public static User GetUserDataForSMS(string userid)
        {
            User user = new User();
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "UserDetailForSMS";
            DbCommand cmd = db.GetStoredProcCommand(sql);
            var tmpCmdTimeout = 0;
            tmpCmdTimeout = UtilityHelper.SetCommandTimeout;
            if (tmpCmdTimeout != 0)
            {
                cmd.CommandTimeout = tmpCmdTimeout;
            }
            // When userid is null or empty, no @userid parameter is added and the command runs
            // without it. A non-empty value must parse as a GUID.
            if(!string.IsNullOrEmpty(userid))
            {
                db.AddInParameter(cmd, "@userid", DbType.Guid, new Guid(userid));
            }

            DataSet ds = db.ExecuteDataSet(cmd);
            if (ds.Tables.Count > 0)
            {
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    // The direct bool cast requires IsReceiveAlerts to hold a bit value; a DBNull
                    // there throws InvalidCastException. Only the first row is used, and the name
                    // and mobile fields are decrypted.
                    user = ds.Tables[0].AsEnumerable().Select(row => new User
                    {
                        IsReceiveSMSAlerts = (bool)row["IsReceiveAlerts"],
                        FirstName = DataProviderBase.DecryptUserData(Convert.ToString(row["FirstName"])),
                        LastName = DataProviderBase.DecryptUserData(Convert.ToString(row["LastName"])),
                        MobileNumber = DataProviderBase.DecryptUserData(Convert.ToString(row["MobileNumber"]))
                    }).FirstOrDefault();
                }
            }
            // Callers receive the default User when no table or row came back, unlike
            // GetOutofOfficedata, which can return null.
            return user;
        }
    }
}

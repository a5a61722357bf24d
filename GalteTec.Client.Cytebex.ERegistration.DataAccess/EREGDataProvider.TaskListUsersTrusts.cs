/*
 * Reads and writes task-list, user, trust and activity data through SQL Server stored procedures.
 * Each method builds its own Enterprise Library Database from the default configuration and
 * applies UtilityHelper.SetCommandTimeout when it is nonzero. It then binds parameters, runs the
 * procedure and maps the returned DataSet. Encrypted columns are decrypted in place before the
 * task list is returned, and the activity recipient name is encrypted on save with the same
 * patient-data key that the task list later uses to decrypt it. Users come from the
 * UserLuceneSearch index rather than the database, and only role ids and trusts are fetched from
 * the database. The methods share no state beyond the static helpers they read, and none depends
 * on another having run first.
 */
using System;
using System.Collections.Generic;

using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;

using System.Linq;

using System.Security.Cryptography;
using GalteTec.Client.Cytebex.ERegistration.DataAccess.Search;
using System.Collections;
using System.Data.SqlTypes;
using System.Globalization;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public static partial class EREGDataProvider
    {
        #region ViewTaskListData
        /// <summary>
        /// Returns the first table of p_ViewTaskListData for the filters in objview, with name and
        /// hospital-number columns decrypted. objview.userid must be a GUID string: new Guid throws
        /// on null or on a badly formed value before any database call is made.
        /// </summary>
        public static DataTable ViewTaskListData(ViewTaskList objview)
        {
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_ViewTaskListData");
                // A configured value of zero leaves the command's default timeout in place,
                // because ADO.NET treats a CommandTimeout of 0 as no limit.
                if (UtilityHelper.SetCommandTimeout != 0)
                {
                    dbCommand.CommandTimeout = UtilityHelper.SetCommandTimeout;
                }
                database.AddInParameter(dbCommand, "@userid", DbType.Guid, new Guid(objview.userid));
                database.AddInParameter(dbCommand, "@role", DbType.String, objview.role);
                database.AddInParameter(dbCommand, "@status", DbType.String, objview.activitystatusname);
                database.AddInParameter(dbCommand, "@type", DbType.String, objview.activitytypename);
                database.AddInParameter(dbCommand, "@today", DbType.String, objview.showtoday);
                database.AddInParameter(dbCommand, "@fromdate", DbType.Date, objview.fromdatefilter);
                database.AddInParameter(dbCommand, "@todate", DbType.Date, objview.todatefilter);
                database.AddInParameter(dbCommand, "@leave", DbType.String, objview.leavetask);
                // When anaid is null or empty the parameter is left off entirely, so the procedure
                // receives no @anaid argument at all.
                if (!string.IsNullOrEmpty(objview.anaid))
                {
                    database.AddInParameter(dbCommand, "@anaid", DbType.String, objview.anaid);
                }
                DataSet dsresult = database.ExecuteDataSet(dbCommand);


                // Decryption only runs when the first table has rows; an empty result is returned
                // as it came from the database.
                if (dsresult != null && dsresult.Tables[0] != null && dsresult.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drowOne in dsresult.Tables[0].AsEnumerable())
                    {
                        // The recipient type picks the key. Patient rows use DecryptPatientData,
                        // HCP and "ANA Administration" rows use DecryptUserData, and any other
                        // type keeps the raw FirstName value unchanged.
                        string type = drowOne["ActivityRecipientTypeName"].ToString();
                        string name = drowOne["FirstName"].ToString();
                        if (type == "Patient")
                        {
                            name = DataProviderBase.DecryptPatientData(drowOne["FirstName"].ToString()) + " " + DataProviderBase.DecryptPatientData(drowOne["LastName"].ToString());
                        }
                        if (type == "HCP" || type == "ANA Administration")
                        {
                            name = DataProviderBase.DecryptUserData(drowOne["FirstName"].ToString()) + " " + DataProviderBase.DecryptUserData(drowOne["LastName"].ToString());
                        }
                        // Trim drops the joining space when one half decrypts to nothing, so "Ann"
                        // plus an empty last name is stored as "Ann" rather than "Ann ".
                        drowOne["FirstName"] = name.Trim();
                        // ANAFirstName is overwritten with the full decrypted ANA name, so callers
                        // read the whole name from that one column. ANALastName still holds its
                        // original value.
                        drowOne["ANAFirstName"] = DataProviderBase.DecryptUserData(drowOne["ANAFirstName"].ToString()) + " " + DataProviderBase.DecryptUserData(drowOne["ANALastName"].ToString());
                        drowOne["PatientHospitalNumber"] = DataProviderBase.DecryptPatientData(Convert.ToString(drowOne["PatientHospitalNumber"]));
                    }
                    // AcceptChanges marks the edited rows as unchanged, so the returned table
                    // carries no pending modifications from the decryption.
                    dsresult.AcceptChanges();
                }


                // This second pass must follow the first, because it tests the FirstName that the
                // first pass wrote. Rows whose name is still empty fall back to the activity's own
                // recipient name, which SaveAnaActivity stores encrypted with the patient key.
                if (dsresult != null && dsresult.Tables[0] != null && dsresult.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drowOne in dsresult.Tables[0].AsEnumerable())
                    {
                        if (drowOne["FirstName"] == null || drowOne["FirstName"].ToString() == string.Empty)
                        {
                            drowOne["FirstName"] = DataProviderBase.DecryptPatientData(drowOne["ActivityRecipientname"].ToString());
                        }
                    }
                    dsresult.AcceptChanges();
                }
                return dsresult.Tables[0];
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }
        #endregion
        #region GetUserList
        /// <summary>
        /// Builds the lookup lists a client needs: ANA, HCP and administrator users plus all
        /// trusts, together with the current master-data and user-data change-log ids.
        /// p_getUserlist supplies trusts in table 0 and role rows in table 1, while the users
        /// themselves come from the search index.
        /// </summary>
        public static UserDTO GetUserList()
        {
            UserDTO lstdata = new UserDTO();
            IList<User> datauserlist = UserLuceneSearch.GetAllIndexRecords();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_getUserlist");
            if (UtilityHelper.SetCommandTimeout != 0)
            {
                dbCommand.CommandTimeout = UtilityHelper.SetCommandTimeout;
            }

            // The two change-log ids come from the first row of each of the two tables returned by
            // GetMasterdataChangeLog.
            DataSet datachangelog = GetMasterdataChangeLog();
            lstdata.masterdatachangelog = datachangelog.Tables[0].Rows[0]["id"].ToString();
            lstdata.userdatachangelog = datachangelog.Tables[1].Rows[0]["id"].ToString();
            DataSet resultset = database.ExecuteDataSet(dbCommand);
            {
                // Status and message are set to success without inspecting resultset.
                lstdata.status = "0";
                lstdata.message = "success";
                // Each query selects the lower-cased RoleId of every row whose RoleShortCode
                // equals the enum member's name. These are deferred queries, so Contains
                // re-enumerates the role table for each user tested. Both sides are lower-cased,
                // so GUID text case does not affect matching.
                var ANARoleId = from myRow in resultset.Tables[1].Rows.Cast<DataRow>()
                                where (string)myRow["RoleShortCode"] == Role.ANA.ToString()
                                select myRow["RoleId"].ToString().ToLower();

                var HCPRoleId = from myRow in resultset.Tables[1].Rows.Cast<DataRow>()
                                where (string)myRow["RoleShortCode"] == Role.HCP.ToString()
                                select myRow["RoleId"].ToString().ToLower();
                //AA
                var ABBOTTADMINRoleId = from myRow in resultset.Tables[1].Rows.Cast<DataRow>()
                                        where (string)myRow["RoleShortCode"] == Role.ABBOTTADMIN.ToString()
                                        select myRow["RoleId"].ToString().ToLower();


                // ANA users are those whose lower-cased RoleId appears in the ANA role ids.
                // formattedresult reads "First Last : email", and signature is always empty.
                lstdata.analist = datauserlist.Where(p => ANARoleId.Contains(p.RoleId.ToLower())).Select(user => new ANAList
                {
                    id = user.UserId,
                    firstname = user.FirstName,
                    lastname = user.LastName,
                    middlename = user.MiddleName,
                    username = user.Username,
                    email = user.EmailAddress,
                    jobtitledescription = user.JobTitleDescription,
                    jobtitleshortcode = user.JobTitleShortCode,
                    signature = string.Empty,
                    mobilenumber = user.MobileNumber,
                    formattedresult = user.FirstName + " " + user.LastName + " : " + user.EmailAddress
                }).ToList();


                // HCP entries also carry trust and hospital fields. The trust name sits between
                // the name and the email, as in "First Last : Trust : email".
                lstdata.hcplist = datauserlist.Where(p => HCPRoleId.Contains(p.RoleId.ToLower())).Select(user => new HCPList
                {
                    id = user.UserId,
                    firstname = user.FirstName,
                    lastname = user.LastName,
                    middlename = user.MiddleName,
                    username = user.Username,
                    email = user.EmailAddress,
                    jobtitledescription = user.JobTitleDescription,
                    jobtitleshortcode = user.JobTitleShortCode,
                    signature = string.Empty,
                    mobilenumber = user.MobileNumber,
                    trustid = user.TrustId,
                    hospitalid = user.HospitalId,
                    hospitalname = user.HospitalName,
                    formattedresult = user.FirstName + " " + user.LastName + " : " + user.TrustName + " : " + user.EmailAddress
                }).ToList();


                // Trusts are mapped straight from table 0 of p_getUserlist, with formattedresult
                // built as "name : postcode".
                lstdata.trustlist = resultset.Tables[0].AsEnumerable().Select(row => new TrustList
                {
                    id = row["TRUSTID"].ToString(),
                    name = row["TRUSTNAME"].ToString(),
                    addressline1 = row["ADDRESSLINE1"].ToString(),
                    addressline2 = row["ADDRESSLINE2"].ToString(),
                    addressline3 = row["ADDRESSLINE3"].ToString(),
                    formattedresult = row["TRUSTNAME"].ToString() + " : " + row["AddressPostcode"].ToString()
                }).ToList();


                // Administrator users are filtered by the role short code from the third query and
                // mapped with the same fields as ANA users.
                lstdata.anaadminlist = datauserlist.Where(p => ABBOTTADMINRoleId.Contains(p.RoleId.ToLower())).Select(user => new ANAAdminList
                {
                    id = user.UserId,
                    firstname = user.FirstName,
                    lastname = user.LastName,
                    middlename = user.MiddleName,
                    username = user.Username,
                    email = user.EmailAddress,
                    jobtitledescription = user.JobTitleDescription,
                    jobtitleshortcode = user.JobTitleShortCode,
                    signature = string.Empty,
                    mobilenumber = user.MobileNumber,
                    formattedresult = user.FirstName + " " + user.LastName + " : " + user.EmailAddress
                }).ToList();


            }
            return lstdata;
        }

        #endregion
        #region SaveAnaActivity

        /// <summary>
        /// Normalises the string fields of inputobj, saves the activity with p_ActivitySave, and
        /// returns success details only when the procedure reports an insert. inputobj is modified
        /// in place, so the caller sees the adjusted flags and dates afterwards.
        /// </summary>
        public static ActivityOutput SaveAnaActivity(ActivityInput inputobj)
        {
            // The comparison is exact, so only "True" counts as sending an SMS, and "true" takes
            // the else branch. The two flags are always set to opposite values, giving
            // Convert.ToBoolean below a valid string in either case.
            if (inputobj.issendsms == "True")
            {
                inputobj.isactivityassigned = "False";
                inputobj.isoutofoffice = "True";
            }
            else
            {
                inputobj.isactivityassigned = "True";
                inputobj.isoutofoffice = "False";
            }
            // Dashes become slashes so that a dash-separated day-month-year value matches the
            // "dd/MM/yyyy HH:mm" layout that ParseExact requires. daterequiredby gets no such
            // replacement, so it must already use slashes.
            inputobj.daterequested = inputobj.daterequested.Replace('-', '/');

            // When no requestor trust is given, the requesting HCP's trust is used instead,
            // lower-cased.
            if (!string.IsNullOrEmpty(inputobj.requestinghcptrustid) && string.IsNullOrEmpty(inputobj.requestortrustid))
            {
                inputobj.requestortrustid = inputobj.requestinghcptrustid.ToLower();
            }


            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_ActivitySave");

            if (UtilityHelper.SetCommandTimeout != 0)
            {
                dbCommand.CommandTimeout = UtilityHelper.SetCommandTimeout;
            }

            // ParseExact with the invariant culture throws FormatException for any other layout,
            // before the procedure is run.
            database.AddInParameter(dbCommand, "@daterequested", DbType.DateTime, DateTime.ParseExact(inputobj.daterequested, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
            database.AddInParameter(dbCommand, "@requestor", DbType.String, inputobj.requestor);
            database.AddInParameter(dbCommand, "@requestorposition", DbType.String, inputobj.requestorposition);
            // Optional GUID inputs are bound only when they are non-empty; otherwise the parameter
            // is omitted from the call.
            if (!string.IsNullOrEmpty(inputobj.requestorid))
            {
                database.AddInParameter(dbCommand, "@requestorid", DbType.Guid, new Guid(inputobj.requestorid.ToLower()));
            }
            if (!string.IsNullOrEmpty(inputobj.requestortrustid))
            {
                database.AddInParameter(dbCommand, "@requestortrustid", DbType.Guid, new Guid(inputobj.requestortrustid.ToLower()));
            }

            database.AddInParameter(dbCommand, "@receivinganaid", DbType.Guid, new Guid(inputobj.receivinganaid));
            database.AddInParameter(dbCommand, "@activitysourceid", DbType.Guid, new Guid(inputobj.activitysourceid));
            database.AddInParameter(dbCommand, "@activityrecipienttypeid", DbType.Guid, new Guid(inputobj.activityrecipienttypeid));
            if (!string.IsNullOrEmpty(inputobj.activityrecipientid))
            {
                database.AddInParameter(dbCommand, "@activityrecipientid", DbType.Guid, new Guid(inputobj.activityrecipientid));
            }

            database.AddInParameter(dbCommand, "@activitytypeid", DbType.Guid, new Guid(inputobj.activitytypeid));
            // The KPI fields are always saved as false, false and empty text, whatever the input
            // holds.
            database.AddInParameter(dbCommand, "@iskpirelated", DbType.Boolean, false);
            database.AddInParameter(dbCommand, "@iswithinkpitimeframe", DbType.Boolean, false);
            database.AddInParameter(dbCommand, "@kpireason", DbType.String, string.Empty);

            // An empty date string is sent as null and any other string is passed through for the
            // provider to convert. Empty times default to "00:00". A null input is not equal to
            // string.Empty, so it is passed through unchanged.
            database.AddInParameter(dbCommand, "@datevistbooked", DbType.DateTime, inputobj.datevisitbooked == string.Empty ? null : inputobj.datevisitbooked);
            database.AddInParameter(dbCommand, "@datevisittimings", DbType.Time, inputobj.datevisittimings == string.Empty ? "00:00" : inputobj.datevisittimings);
            database.AddInParameter(dbCommand, "@traveltime", DbType.Time, inputobj.traveltime == string.Empty ? "00:00" : inputobj.traveltime);

            database.AddInParameter(dbCommand, "@activitylocationid", DbType.Guid, null);
            database.AddInParameter(dbCommand, "@activitystatusid", DbType.Guid, new Guid(inputobj.activitystatusid));
            // Each flag arrives as text. An empty value becomes "false" and anything else is
            // passed as given, such as "True", for the provider to convert to a bit.
            database.AddInParameter(dbCommand, "@ishospitalreferralprevented", DbType.Boolean, inputobj.ishospitalreferralprevented == string.Empty ? "false" : inputobj.ishospitalreferralprevented);
            database.AddInParameter(dbCommand, "@isvisitwithin30daysofdischarge", DbType.Boolean, inputobj.isvisitwithin30daysofdischarge == string.Empty ? "false" : inputobj.isvisitwithin30daysofdischarge);
            database.AddInParameter(dbCommand, "@didnotattend", DbType.Boolean, inputobj.didnotattend == string.Empty ? "false" : inputobj.didnotattend);
            database.AddInParameter(dbCommand, "@isafridayvisit", DbType.Boolean, inputobj.isafridayvisit == string.Empty ? "false" : inputobj.isafridayvisit);
            database.AddInParameter(dbCommand, "@isweekendorbankholidayvisit", DbType.Boolean, inputobj.isweekendorbankholidayvisit == string.Empty ? "false" : inputobj.isweekendorbankholidayvisit);
            database.AddInParameter(dbCommand, "@iscancelled", DbType.Boolean, inputobj.iscancelled == string.Empty ? "false" : inputobj.iscancelled);
            database.AddInParameter(dbCommand, "@daterequiredby", DbType.DateTime, DateTime.ParseExact(inputobj.daterequiredby, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
            database.AddInParameter(dbCommand, "@datevisitcompleted", DbType.DateTime, inputobj.datevisitcompleted == string.Empty ? null : inputobj.datevisitcompleted);
            database.AddInParameter(dbCommand, "@activityreferralid", DbType.Guid, null);
            // These two flags were set to "True" or "False" at the top of the method, so the
            // conversion cannot fail.
            database.AddInParameter(dbCommand, "@isactivityassigned", DbType.Boolean, Convert.ToBoolean(inputobj.isactivityassigned));
            database.AddInParameter(dbCommand, "@createdby", DbType.Guid, new Guid(inputobj.createdby));
            database.AddInParameter(dbCommand, "@isoutofoffice", DbType.Boolean, Convert.ToBoolean(inputobj.isoutofoffice));
            database.AddInParameter(dbCommand, "@locationdetails", DbType.String, inputobj.locationDetails);
            database.AddInParameter(dbCommand, "@additionalinfo", DbType.String, inputobj.additionalinfo);
            database.AddInParameter(dbCommand, "@isrequestinghcpabbott", DbType.Boolean, inputobj.isrequestinghcpabbott == string.Empty ? "false" : inputobj.isrequestinghcpabbott);
            database.AddInParameter(dbCommand, "@isrecipienthcpabbott", DbType.Boolean, inputobj.isrecipienthcpabbott == string.Empty ? "false" : inputobj.isrecipienthcpabbott);
            if (!string.IsNullOrEmpty(inputobj.requestinghcptrustid))
            {
                database.AddInParameter(dbCommand, "@requestinghcptrustid", DbType.Guid, new Guid(inputobj.requestinghcptrustid));
            }
            if (!string.IsNullOrEmpty(inputobj.recipienthcptrustid))
            {
                database.AddInParameter(dbCommand, "@recipienthcptrustid", DbType.Guid, new Guid(inputobj.recipienthcptrustid));
            }
            // The recipient name is stored encrypted with the patient key, matching the
            // DecryptPatientData call in ViewTaskListData.
            database.AddInParameter(dbCommand, "@activityrecipientname", DbType.String, DataProviderBase.EncryptPatientData(inputobj.activityrecipientname));
            if (!string.IsNullOrEmpty(inputobj.activitytaskids))
            {
                database.AddInParameter(dbCommand, "@activitytaskids", DbType.String, inputobj.activitytaskids);
            }
            ActivityOutput opactivity = new ActivityOutput();
            DataSet datasetresult = database.ExecuteDataSet(dbCommand);
            // Table 0 carries a ResponseCode that Enum.Parse accepts as a member name or a number.
            // Only InsertSuccessful fills the output, taking the change-log id from table 1 and
            // the new ActivityId from table 2. Any other code returns an ActivityOutput with no
            // fields set.
            if (datasetresult != null && datasetresult.Tables.Count > 0)
            {
                ResponseCode responsecode = (ResponseCode)(Enum.Parse(typeof(ResponseCode), datasetresult.Tables[0].Rows[0]["ResponseCode"].ToString()));
                if (responsecode == ResponseCode.InsertSuccessful)
                {
                    opactivity.status = "0";
                    opactivity.message = "success";
                    opactivity.masterdatachangelog = datasetresult.Tables[1].Rows[0]["id"].ToString();
                    opactivity.activityid = datasetresult.Tables[2].Rows[0]["ActivityId"].ToString();
                }
            }
            return opactivity;
        }

        #endregion
        #region TRUST SEARCH DATA
        /// <summary>
        /// Runs p_searchdata for searchkey and maps each returned trust into a TrustSearchDTO.
        /// </summary>
        public static List<TrustSearchDTO> TrustSearchData(string searchkey)
        {
            List<TrustSearchDTO> lsttrusts = new List<TrustSearchDTO>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_searchdata");
            if (UtilityHelper.SetCommandTimeout != 0)
            {
                dbCommand.CommandTimeout = UtilityHelper.SetCommandTimeout;
            }
            // The parameter name must match the procedure's parameter character for character.
            database.AddInParameter(dbCommand, "@searrchkey", DbType.String, searchkey);
            DataSet datasettrusts = database.ExecuteDataSet(dbCommand);
            if (datasettrusts != null && datasettrusts.Tables[0] != null && datasettrusts.Tables[0].Rows.Count > 0)
            {
                // IsActive and IsSetup are cast directly to bool, so these columns must never be
                // DBNull. quickdetails passes the trust name and postcode, in that order, with the
                // " : " separator to UtilityHelper.ConvertListToGenericDelimited.
                lsttrusts = datasettrusts.Tables[0].AsEnumerable().Select(row => new TrustSearchDTO
                {
                    id = row["trustid"].ToString(),
                    trustname = row["trustname"].ToString(),
                    postcode = row["AddressPostcode"].ToString(),
                    addressline1 = row["AddressLine1"].ToString(),
                    addressline2 = row["AddressLine2"].ToString(),
                    addressline3 = row["AddressLine3"].ToString(),
                    isactive = (bool)row["IsActive"],
                    issetup = (bool)row["IsSetup"],
                    quickdetails = UtilityHelper.ConvertListToGenericDelimited(new List<string> { row["trustname"].ToString(), row["AddressPostcode"].ToString() }, " : ")
                }).ToList();
            }
            // When the procedure returns no rows, the caller receives an empty list rather than
            // null.
            return lsttrusts;
        }
        #endregion
        #region GET TRUST
        /// <summary>
        /// Same mapping as TrustSearchData, but p_GetTrustdata takes no parameters and the trusts
        /// come back unfiltered. An empty result again yields an empty list.
        /// </summary>
        public static List<TrustSearchDTO> GetTrustData()
        {
            List<TrustSearchDTO> lsttrusts = new List<TrustSearchDTO>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetTrustdata");
            if (UtilityHelper.SetCommandTimeout != 0)
            {
                dbCommand.CommandTimeout = UtilityHelper.SetCommandTimeout;
            }
            DataSet datasettrusts = database.ExecuteDataSet(dbCommand);
            if (datasettrusts != null && datasettrusts.Tables[0] != null && datasettrusts.Tables[0].Rows.Count > 0)
            {
                lsttrusts = datasettrusts.Tables[0].AsEnumerable().Select(row => new TrustSearchDTO
                {
                    id = row["trustid"].ToString(),
                    trustname = row["trustname"].ToString(),
                    postcode = row["AddressPostcode"].ToString(),
                    addressline1 = row["AddressLine1"].ToString(),
                    addressline2 = row["AddressLine2"].ToString(),
                    addressline3 = row["AddressLine3"].ToString(),
                    isactive = (bool)row["IsActive"],
                    issetup = (bool)row["IsSetup"],
                    quickdetails = UtilityHelper.ConvertListToGenericDelimited(new List<string> { row["trustname"].ToString(), row["AddressPostcode"].ToString() }, " : ")
                }).ToList();
            }
            return lsttrusts;
        }
        #endregion
    }
}

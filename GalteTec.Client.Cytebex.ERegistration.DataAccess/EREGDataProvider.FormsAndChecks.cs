/*
 * Runs one stored procedure per method through the Enterprise Library Database and turns the
 * result sets into domain objects, strings or DataTables. Each method builds its own Database and
 * command, applies UtilityHelper.SetCommandTimeout when it is non-zero, and mostly adds a Guid
 * parameter only when the id text is non-empty. GetFormData assembles one FormInput from up to
 * three result sets and decrypts patient and clinician fields on the way. CheckUsers chains a
 * patient-type lookup into SearchPatient and then filters the patients by name and date of birth.
 * Error handling differs: some methods catch everything and return an empty or partly filled
 * result, CheckActivityClosed rethrows, and others let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public static partial class EREGDataProvider
    {
        /// <summary>
        /// Loads the form for one activity from p_GetFormData: table 0 gives patient, trust and
        /// clinician fields, table 1 gives visit and referral timings, and table 2 gives the
        /// out-of-hours details. When table 0 has no rows, the blank FormInput created first is
        /// returned, not null.
        /// </summary>
        public static FormInput GetFormData(string activityid)
        {
            FormInput lstForminput = new FormInput();
            // CreateDatabase with no name uses the default database from the Enterprise Library
            // data configuration.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetFormData");
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
			// A timeout of 0 leaves the command at the provider default, which is 30 seconds for
			// SqlCommand.
			if (commandTimeout != 0)
			{
				dbCommand.CommandTimeout = commandTimeout;
			}
			// new Guid throws FormatException for text that is not a GUID, and there is no catch
			// here. For empty input the parameter is left off, and the call then depends on how
			// the procedure treats a missing @activityid.
			if (!string.IsNullOrEmpty(activityid))	
			{
				database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
			}
            DataSet ds = database.ExecuteDataSet(dbCommand);
            if (ds!=null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is used. Most personal columns go through DecryptPatientData,
                // and the clinician's names go through DecryptUserData. The object built here
                // replaces the blank one from above.
                lstForminput = ds.Tables[0].AsEnumerable().Select(row => new FormInput
                {
                    patientid = row["patientid"].ToString(),
                    patientfirstname = DataProviderBase.DecryptPatientData(row["FirstName"].ToString()),
                    patientlastname = DataProviderBase.DecryptPatientData(row["LastName"].ToString()),
                    dob = DataProviderBase.DecryptPatientData(row["DateOfBirth"].ToString()),
                    gender = DataProviderBase.DecryptPatientData(row["Gender"].ToString()),
                    addressline1 = DataProviderBase.DecryptPatientData(row["AddressLine1"].ToString()),
                    addressline2 = DataProviderBase.DecryptPatientData(row["AddressLine2"].ToString()),
                    addressline3 = DataProviderBase.DecryptPatientData(row["AddressLine3"].ToString()),
                    addresstown = DataProviderBase.DecryptPatientData(row["AddressTown"].ToString()),
                    nhsnumber = DataProviderBase.DecryptPatientData(row["PatientHospitalNumber"].ToString()),
                    postcode = DataProviderBase.DecryptPatientData(row["AddressPostcode"].ToString()),
                    contactnumber = DataProviderBase.DecryptPatientData(row["Contactnumber"].ToString()),
                    mobilenumber = DataProviderBase.DecryptPatientData(row["MobileNumber"].ToString()),
                    trustid = row["trustid"].ToString(),
                    adultorpaediatric = row["AdultPaediatric"].ToString(),
                    trustname = row["trustname"].ToString(),
                    jobtitle = row["JobTitleDescription"].ToString(),
                    Ishcpdeleted = (bool)row["IsHcpDeleted"],
                    hcpfirstname = DataProviderBase.DecryptUserData(row["hcpfirstname"].ToString()),
                    hcplastname = DataProviderBase.DecryptUserData(row["hcplastname"].ToString()),
                    isnewnhsnumberformatted = row["IsNewNhsNumberSupported"].ToString(),
                    activitysource = row["activitySource"].ToString(),
                    additionalinfo = row["additionalInfo"].ToString()

                }).FirstOrDefault();

                // The flag is carried as the text of the column value, so a bit column gives
                // "True" or "False", and Convert.ToBoolean reads that back.
                if (lstForminput!=null && Convert.ToBoolean(lstForminput.isnewnhsnumberformatted))
                {
                    // Regroups the digits for display. For example, "1234567890" becomes "123 456
                    // 7890". The number must parse as a long, or long.Parse throws.
                    lstForminput.nhsnumber = long.Parse(lstForminput.nhsnumber).ToString("### ### ####");
                }
              
                // Only the first row of table 1 is read. If that table has no rows, these fields
                // keep whatever FormInput sets by default.
                if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                {
                    lstForminput.datevisitcompleted = ds.Tables[1].Rows[0]["DateVistiCompleted"].ToString();
                    lstForminput.timeofvisit = ds.Tables[1].Rows[0]["VisitTimings"].ToString();
                    lstForminput.referraldate = ds.Tables[1].Rows[0]["ReferralDate"].ToString();
                    lstForminput.referraltime = ds.Tables[1].Rows[0]["ReferralTime"].ToString();
                    lstForminput.requiredbydate = ds.Tables[1].Rows[0]["RequiredByDate"].ToString();
                    lstForminput.requiredbytime = ds.Tables[1].Rows[0]["RequiredByTime"].ToString();
                    lstForminput.activitytypeid = ds.Tables[1].Rows[0]["ActivityTypeId"].ToString();
                    lstForminput.activitystatusid = ds.Tables[1].Rows[0]["ActivityStatusId"].ToString();
                }
                // Table 2 is copied into outofhoursinput, which this method never creates. That
                // object must already exist on FormInput, and the fields set through the cast need
                // it to be an OutofHoursInput.
                if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                {
                    (lstForminput.outofhoursinput as OutofHoursInput).advisedby = ds.Tables[2].Rows[0]["AdvisedBy"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).advisedbytext = ds.Tables[2].Rows[0]["advisedbyothertext"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).natureofproblemid = ds.Tables[2].Rows[0]["NatureOfProblemId"].ToString();
                    lstForminput.outofhoursinput.natureofproblemname = ds.Tables[2].Rows[0]["NatureOfProblemName"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).reasonforproblemid = ds.Tables[2].Rows[0]["ReasonForProblemId"].ToString();
                    lstForminput.outofhoursinput.reasonforproblem = ds.Tables[2].Rows[0]["Reason"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).phonecalloutcomeid = ds.Tables[2].Rows[0]["PhoneCallOutcomeId"].ToString();
                    lstForminput.outofhoursinput.phonecalloutcomename = ds.Tables[2].Rows[0]["PhoneCallOutcome"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).phonecalloutcomeothertext = ds.Tables[2].Rows[0]["PhoneCallOutcomeOtherText"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).otherproblemtext = ds.Tables[2].Rows[0]["OtherProblemText"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).gastrostomytubeforpatient = ds.Tables[2].Rows[0]["GastrostomyTubeForPatient"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).datetubeinserted = ds.Tables[2].Rows[0]["DateTubeInserted"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).redflagadvice = ds.Tables[2].Rows[0]["RedFlagAdvice"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).followupby = ds.Tables[2].Rows[0]["FollowUpBy"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).ishospitalreferralprevented = ds.Tables[2].Rows[0]["IsHospitalReferralPrevented"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).isvisitwithin30daysofdischarge = ds.Tables[2].Rows[0]["IsVisitWithin30daysofDischarge"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).isweekendorbankholidayvisit = ds.Tables[2].Rows[0]["IsWeekendOrBankHolidayVisit"].ToString();
                    lstForminput.outofhoursinput.followupoutcomename = ds.Tables[2].Rows[0]["FollowupOutComeName"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).followupoutcome = ds.Tables[2].Rows[0]["followupoutcome"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).followoutcomeother = ds.Tables[2].Rows[0]["followupoutcomeother"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).dateofcallfromjamcoordinator = ds.Tables[2].Rows[0]["dateofcallfromjamcoordinator"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).dateofanacalltopatient = ds.Tables[2].Rows[0]["dateofanacalltopatient"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).anafollowupdate = ds.Tables[2].Rows[0]["followupdate"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).dateofdischarge = ds.Tables[2].Rows[0]["DateOfDischarge"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).jamcalltimings = ds.Tables[2].Rows[0]["JAMCallTimings"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).anacallstarttime = ds.Tables[2].Rows[0]["ANACallStartTime"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).anacallendtime = ds.Tables[2].Rows[0]["ANACallEndTime"].ToString();
                    lstForminput.outofhoursinput.followupoutcomeother = ds.Tables[2].Rows[0]["Followoutcomeother"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).anafollowupactivity = ds.Tables[2].Rows[0]["followupactivity"].ToString();
                    lstForminput.outofhoursinput.trustname = ds.Tables[2].Rows[0]["TrustName"].ToString();
                    // Reads the same JAMCallTimings column that was already copied into
                    // jamcalltimings, so both fields hold the same text.
                    lstForminput.outofhoursinput.timeofcallfromjamcoordinator = ds.Tables[2].Rows[0]["JAMCallTimings"].ToString();
                    lstForminput.outofhoursinput.timeofanacalltopatient = ds.Tables[2].Rows[0]["timeofanacalltopatient"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).receivinganaid = ds.Tables[2].Rows[0]["ReceivingANAId"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).outcomedetail = ds.Tables[2].Rows[0]["OutComeDetail"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).formpriority = ds.Tables[2].Rows[0]["Priority"].ToString();
                    (lstForminput.outofhoursinput as OutofHoursInput).datevisitbooked = ds.Tables[2].Rows[0]["DateVisitBooked"].ToString();
                }
                // Joins the names with one space. If both names are empty, the result is " ".
                lstForminput.patientname = lstForminput.patientfirstname + " " + lstForminput.patientlastname;
                lstForminput.hcpname = lstForminput.hcpfirstname + " " + lstForminput.hcplastname;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(lstForminput.addressline1);
                sb.AppendLine(lstForminput.addressline2);
                sb.AppendLine(lstForminput.addressline3);
                sb.AppendLine(lstForminput.addresstown);
                lstForminput.address = sb.ToString();
            }
            return lstForminput;
        }


        /// <summary>
        /// Lists every form type from the first result set of p_GetFormNames, copying the id, name,
        /// code and nurse form type id as text. There is no null or row check, so an empty table
        /// gives an empty list.
        /// </summary>
        public static List<FormTypes> GetFormDetails()
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetFormNames");
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
			if (commandTimeout != 0)
			{
				dbCommand.CommandTimeout = commandTimeout;
			}
            DataSet ds = database.ExecuteDataSet(dbCommand);
            List<FormTypes> lstforms = new List <FormTypes>();
            List<FormTypes> lstFormtypes = ds.Tables[0].AsEnumerable().Select(row => new FormTypes
            {
                id = row["Formid"].ToString(),
                name = row["FormName"].ToString(),
                shortcode = row["FormCode"].ToString(),
                nurseformtypeid = row["NurseFormTypeId"].ToString()
            }).ToList();

            return lstFormtypes;
        }

        /// <summary>
        /// Looks up the stored file name for an activity and form pair. Any failure returns an
        /// empty string, including a null inputobj, id text that is not a GUID, or a database
        /// error. So does a result with no rows, and callers cannot tell these cases apart.
        /// </summary>
        public static string Getfilename(PDFInput inputobj)
        {
            string filename = string.Empty;
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetFileName");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				// Each id is added only when present, so the procedure may be called with one,
				// both or neither parameter.
				if (!string.IsNullOrEmpty(inputobj.activityid))
				{
					database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(inputobj.activityid));
				}
				if (!string.IsNullOrEmpty(inputobj.formid))
				{
					database.AddInParameter(dbCommand, "@formid", DbType.Guid, new Guid(inputobj.formid));
				}
                DataSet ds = database.ExecuteDataSet(dbCommand);
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    filename = ds.Tables[0].Rows[0]["filename"].ToString();
                }
                return filename;
            }
            catch (Exception ex)
            {
                filename = string.Empty;
                return filename;
            }


        }

        /// <summary>
        /// Finds patients matching a typed name and date of birth. The activity source first gives
        /// a patient type id, SearchPatient then loads that type's patients, and two passes narrow
        /// the list. The first pass keeps patients by substring match, and the second keeps only
        /// exact matches. When nothing matches, or the type lookup returns no row, patients stays
        /// null rather than an empty list.
        /// </summary>
        public static PatientSearchOutput CheckUsers(string activitysourceid, string dob, string name)
        {
            PatientSearchOutput matchedPatients = new PatientSearchOutput();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_getpatientypeid");
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
			if (commandTimeout != 0)
			{
				dbCommand.CommandTimeout = commandTimeout;
			}
			if (!string.IsNullOrEmpty(activitysourceid))
			{
				database.AddInParameter(dbCommand, "@ActivitySourceId", DbType.Guid, new Guid(activitysourceid));
			}
			DataSet ds = database.ExecuteDataSet(dbCommand);
            if (ds!=null && ds.Tables[0]!=null && ds.Tables[0].Rows.Count>0)
            {
                var patienttype_id = ds.Tables[0].Rows[0]["patienttypeid"].ToString();
                // The whole patient list for the type is filtered in memory, and name must not be
                // null, since name.Contains is called on it.
                var retVal = SearchPatient(patienttype_id);
                var patients = retVal.patients;

                List<PatientResults> tempresult = new List<PatientResults>();
                foreach (var patient in patients)
                {
                    // For names with spaces, each word is tested against the first and last names,
                    // and the date of birth is ignored in this pass. A patient who matches two
                    // words is added twice, and Distinct below then removes repeats using the
                    // type's equality. Two spaces in a row produce an empty word, which every name
                    // contains.
                    if (name.Contains(" "))
                    {
                        var result = name.Split(' ');
                        foreach (var person in result)
                        {
                            if (patient.firstname.ToLower().Contains(person.ToLower()) || patient.lastname.ToLower().Contains(person.ToLower()))
                            {
                                tempresult.Add(patient);
                            }
                        }

                    }
                    else
                    {
                        // For a single word, a case-insensitive substring hit on either name, or a
                        // hit of dob inside the patient's dob text, keeps the patient. An empty
                        // name matches every patient here, but the check below then adds none of
                        // them.
                        if (patient.firstname.ToLower().Contains(name.ToLower()) || patient.lastname.ToLower().Contains(name.ToLower()) || patient.dob.ToLower().Contains(dob.ToLower()))
                        {
                            tempresult.Add(patient);
                        }
                    }
                }

                if (tempresult != null)
                {
                    foreach (var tempPatient in tempresult.Distinct().ToList())
                    {
                        // Example: for input "Ann Lee", a patient Annabel Smith passes the first
                        // pass on "Ann". Here "annabel smith" differs from "ann lee", so she is
                        // kept only if her dob equals dob.
                        var fullname = tempPatient.firstname + " " + tempPatient.lastname;
                        if (!string.IsNullOrEmpty(name))
                        {
                            // Each match is added to the list, which is created on the first
                            // match. So the result holds every patient whose full name equals the
                            // input ignoring case, or whose dob text equals dob exactly.
                            if (fullname.ToLower() == name.ToLower())
                            {
                                if (matchedPatients.patients == null)
                                    matchedPatients.patients = new List<PatientResults>();
                                matchedPatients.patients.Add((tempPatient));
                            }
                            else if (tempPatient.dob == dob)
                            {
                                if (matchedPatients.patients == null)
                                    matchedPatients.patients = new List<PatientResults>();
                                matchedPatients.patients.Add((tempPatient));
                            }
                        }
                    }
                }
            }
            return matchedPatients;
        }

        /// <summary>
        /// Asks p_CheckActivityClosure about the given date and returns the "val" column of the
        /// first row as text. The catch rethrows, so callers see every failure, including an empty
        /// result where Rows[0] throws.
        /// </summary>
        public static string CheckActivityClosed(DateTime daterequested)
        {
            string isclosed = string.Empty;
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_CheckActivityClosure");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				database.AddInParameter(dbCommand, "@date", DbType.DateTime, daterequested);
                DataSet ds = database.ExecuteDataSet(dbCommand);
                isclosed = ds.Tables[0].Rows[0]["val"].ToString();
                return isclosed;
            }
            catch (Exception ex)
            {                
                throw;
            }
        }

        /// <summary>
        /// Builds the task list for one activity. The "id" in the first row of table 0 chooses
        /// which tables to read: "1" takes the rows of table 1 followed by those of table 2, "0"
        /// takes table 1 only, and any other value gives an empty list. All flag values are kept as
        /// text.
        /// </summary>
        public static List<ActivityTaslkListFormatted> GetActivityTaskList(string activityid)
        {
            DataSet ds=new DataSet();
            List<ActivityTaslkListFormatted> lstActivitytasklists = new List<ActivityTaslkListFormatted>();
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetActivityTaskList");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				// This Guid is always built, so a null or malformed activityid throws and lands in
				// the catch, which returns the empty list.
				database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
				ds = database.ExecuteDataSet(dbCommand);
                if (ds !=null)
                {
                    if (ds.Tables[0].Rows[0]["id"].ToString() == "1")
                    {
                        DataTable dt1 = ds.Tables[1];
                        DataTable dt2 = ds.Tables[2];
                        foreach (DataRow dataRow in dt1.AsEnumerable())
                        {
                            ActivityTaslkListFormatted lstActivitytasklist = new ActivityTaslkListFormatted();
                            lstActivitytasklist.activitytaskid = dataRow["ActivityTaskId"].ToString();
                            lstActivitytasklist.activitytaskname = dataRow["ActivityTaskName"].ToString();
                            lstActivitytasklist.timings = dataRow["ActivityTaskTimings"].ToString();
                            lstActivitytasklist.isfavourite = dataRow["IsFavourite"].ToString();
                            lstActivitytasklist.isselected = dataRow["IsSelected"].ToString();
                            lstActivitytasklist.isdeletedisabled = dataRow["IsDisabled"].ToString();
                            lstActivitytasklists.Add(lstActivitytasklist);
                        }
                        foreach (DataRow dataRow in dt2.AsEnumerable())
                        {
                            ActivityTaslkListFormatted lstActivitytasklist = new ActivityTaslkListFormatted();
                            lstActivitytasklist.activitytaskid = dataRow["ActivityTaskId"].ToString();
                            lstActivitytasklist.activitytaskname = dataRow["ActivityTaskName"].ToString();
                            lstActivitytasklist.timings = dataRow["ActivityTaskTimings"].ToString();
                            lstActivitytasklist.isfavourite = dataRow["IsFavourite"].ToString();
                            lstActivitytasklist.isselected = dataRow["IsSelected"].ToString();
                            lstActivitytasklist.isdeletedisabled = dataRow["IsDisabled"].ToString();
                            lstActivitytasklists.Add(lstActivitytasklist);
                        }
                    }
                    if (ds.Tables[0].Rows[0]["id"].ToString() == "0")
                    {
                        foreach (DataRow dataRow in ds.Tables[1].AsEnumerable())
                        {
                            ActivityTaslkListFormatted lstActivitytasklist = new ActivityTaslkListFormatted();
                            lstActivitytasklist.activitytaskid = dataRow["ActivityTaskId"].ToString();
                            lstActivitytasklist.activitytaskname = dataRow["ActivityTaskName"].ToString();
                            lstActivitytasklist.timings = dataRow["ActivityTaskTimings"].ToString();
                            lstActivitytasklist.isfavourite = dataRow["IsFavourite"].ToString();
                            lstActivitytasklist.isselected = dataRow["IsSelected"].ToString();
                            lstActivitytasklist.isdeletedisabled = dataRow["IsDisabled"].ToString();
                            lstActivitytasklists.Add(lstActivitytasklist);
                        }
                    }
                }
                // Sorts by the flag text, with disabled rows first and then selected rows. For bit
                // columns the text is "True" or "False", and descending order puts "True" first.
                // LINQ ordering is stable, so rows with equal flags keep their table order.
                lstActivitytasklists = lstActivitytasklists.OrderByDescending(m => m.isdeletedisabled).ThenByDescending(m => m.isselected).ToList();
            }
            catch (Exception ex)
            {
                // If a row fails partway, for example because a column is missing, the rows added
                // so far are returned unsorted.
                return lstActivitytasklists;
            }
            return lstActivitytasklists;
        }

        /// <summary>
        /// Returns the tasks for an activity type from table 0, filling only the task id and name.
        /// The other fields of each item keep their defaults. A bad id or a database error returns
        /// the empty or partly filled list.
        /// </summary>
        public static List<ActivityTaslkListFormatted> GetActivityTaskListByActivitytype(string activitytypeid)
        {
            DataSet ds = new DataSet();
            List<ActivityTaslkListFormatted> lstActivitytasklists = new List<ActivityTaslkListFormatted>();
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_GetActivityTaskListByActivityType");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				database.AddInParameter(dbCommand, "@activitytypeid", DbType.Guid, new Guid(activitytypeid));
				ds = database.ExecuteDataSet(dbCommand);
                if (ds != null)
                {
                    foreach (DataRow dataRow in ds.Tables[0].AsEnumerable())
                    {
                        ActivityTaslkListFormatted lstActivitytasklist = new ActivityTaslkListFormatted();
                        lstActivitytasklist.activitytaskid = dataRow["ActivityTaskId"].ToString();
                        lstActivitytasklist.activitytaskname = dataRow["ActivityTaskName"].ToString();
                        lstActivitytasklists.Add(lstActivitytasklist);
                    }
                }
                return lstActivitytasklists;
            }
            catch (Exception ex)
            {
                return lstActivitytasklists;
            }
        }

        /// <summary>
        /// Returns the raw DataSet from p_CheckOOHActivity. On any exception the result is an empty
        /// DataSet with no tables, so callers must check Tables.Count before indexing.
        /// </summary>
        public static DataSet CheckOOHActivity()
        {
            DataSet ds = new DataSet();
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_CheckOOHActivity");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				ds = database.ExecuteDataSet(dbCommand);
                return ds;
            }
            catch (Exception ex)
            {               
                return ds;
            }
        }

        /// <summary>
        /// Returns the form association rows for an activity, with three text columns added.
        /// "filename" is the last part of "formpath", so "C:\forms\x.pdf" gives "x.pdf". The two
        /// date columns are copied as ToString text in the current culture.
        /// </summary>
        public static System.Data.DataTable GetFormassociationDataTable(string activityid)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_getformassociationdata");
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
			if (commandTimeout != 0)
			{
				dbCommand.CommandTimeout = commandTimeout;
			}
			if (!string.IsNullOrEmpty(activityid))
			{
				database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
			}
			DataSet ds = database.ExecuteDataSet(dbCommand);
			System.Data.DataTable dt = new System.Data.DataTable();
            if (ds != null & ds.Tables[0] != null)
            {
                dt = ds.Tables[0];
                // Columns.Add throws DuplicateNameException if the procedure already returns a
                // column with one of these names, so the added names must stay unique in the
                // result set.
                dt.Columns.Add("filename", typeof(string));
                dt.Columns.Add("datecreated", typeof(string));
                dt.Columns.Add("datemodified", typeof(string));
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    row["filename"] = Path.GetFileName(row["formpath"].ToString());
                    row["datecreated"] = row["CreatedDate"].ToString();
                    row["datemodified"] = row["ModifiedDate"].ToString();
                }
                return dt;
            }
            return dt;
        }

        /// <summary>
        /// Runs p_CheckSyncActivity for an activity and a sync time and returns its first table.
        /// Any failure, including a date that does not parse, returns an empty DataTable with no
        /// columns.
        /// </summary>
        public static System.Data.DataTable CheckSyncActivity(string date, string activityid)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand dbCommand = database.GetStoredProcCommand("p_CheckSyncActivity");
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
				if (commandTimeout != 0)
				{
					dbCommand.CommandTimeout = commandTimeout;
				}
				if (!string.IsNullOrEmpty(activityid))
				{
					database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
				}
				if (!string.IsNullOrEmpty(date))
				{
					// The text must match exactly: day first, two-digit day and month, four-digit
					// year, a 24-hour clock and no seconds. Any other shape throws
					// FormatException, which the catch turns into an empty table.
					database.AddInParameter(dbCommand, "@syncdatetime", DbType.DateTime, DateTime.ParseExact(date, "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture));
				}
                DataSet ds = database.ExecuteDataSet(dbCommand);
                if (ds != null && ds.Tables[0] != null)
                {
                    dt = ds.Tables[0];
                }
                return dt;
            }
            catch (Exception ex)
            {
                return dt;
            }
        }

        /// <summary>
        /// Returns the first table from p_GetCallTimeDiff unchanged. There is no catch, so database
        /// and GUID parsing errors reach the caller.
        /// </summary>
        public static System.Data.DataTable GetCallTimeDiff(string activityid)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetCallTimeDiff");
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
			if (commandTimeout != 0)
			{
				dbCommand.CommandTimeout = commandTimeout;
			}
			if (!string.IsNullOrEmpty(activityid))
			{
				database.AddInParameter(dbCommand, "@activityid", DbType.Guid, new Guid(activityid));
			}
			DataSet ds = database.ExecuteDataSet(dbCommand);
			System.Data.DataTable dt = new System.Data.DataTable();
            if (ds != null & ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return dt;
        }
    }
}

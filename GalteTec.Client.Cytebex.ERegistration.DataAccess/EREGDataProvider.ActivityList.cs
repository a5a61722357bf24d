/*
 * Reads one ANA's activity list for a date range from a single stored procedure and shapes it into
 * an ActivitylistOutput. The procedure returns a dataset whose result sets are read by position.
 * Table 0 holds the activities. Tables 6 to 9 and 11 hold child rows that are joined to each
 * activity by activity id. Tables 1 to 3 hold patient, HCP-user and trust recipients. Tables 4 and
 * 5 each supply a change-log id. Activities are first projected from table 0, and then the
 * recipient tables overwrite names, addresses and related fields on those same objects, depending
 * on the recipient type.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Data;
using System.Data.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// EREG Get/Insert/Update/Delete data against database.
    /// </summary>
    public static partial class EREGDataProvider
    {
        #region Public Methods

        /// <summary>
        /// Getting task 
        /// </summary>
        /// <param name="input">Activity list filter</param>
        public static ActivitylistOutput GetActivityList(ActivitylistInput input)
        {
            // CreateDatabase is called with no name, so the Enterprise Library factory returns the
            // default database configured for the application, and every call opens against that
            // one connection setting.
            Database database = DatabaseFactory.CreateDatabase();
            // Every result set below is read by its index, so the order of result sets returned by
            // this procedure must stay fixed for the method to keep working.
            DbCommand cmd = database.GetStoredProcCommand("p_ViewTaskList");

            // A value of zero from SetCommandTimeout means the command keeps its provider default
            // timeout. Any other value, in seconds, replaces that default for this call only.
            int time = UtilityHelper.SetCommandTimeout;

            if (time != 0)
            {
                // Nothing in this method catches exceptions, so a timeout raised by the database
                // during ExecuteDataSet reaches the caller directly.
                cmd.CommandTimeout = time;
            }

            // Pass Store Procedure parameter
            database.AddInParameter(cmd, "@anaid", DbType.Guid, new Guid(input.anaid));
            // The dates must be exact day-first strings in the dd/MM/yyyy form, so "02/01/..."
            // means the second of January. Any other form throws a FormatException from
            // ParseExact, just as a non-GUID anaid throws from the Guid constructor on the line
            // above. Neither exception is caught here.
            database.AddInParameter(cmd, "@FromDate", DbType.DateTime, DateTime.ParseExact(input.daterequestedfrom, "dd/MM/yyyy", CultureInfo.InvariantCulture));
            // Neither input carries a time part, so the parsed ToDate is midnight at the start of
            // that day when it is passed to the procedure.
            database.AddInParameter(cmd, "@ToDate", DbType.DateTime, DateTime.ParseExact(input.daterequestedto, "dd/MM/yyyy", CultureInfo.InvariantCulture));

            // Execute SP and get dataset
            DataSet ds_activitylist = database.ExecuteDataSet(cmd);

            // Declaring output class object
            ActivitylistOutput output = new ActivitylistOutput();

            // object of viewtask list
            List<ViewTaskList> activities = new List<ViewTaskList>();

            // get patient null object
            PatientInformation Patientinfo = new PatientInformation();

            // Every public string property of this placeholder patient is set to an empty string
            // by reflection, so readers of it see empty strings instead of null. Properties of any
            // other type keep their defaults. This single instance is shared by reference by every
            // activity that is not matched to a patient row, so a change made to it through one
            // activity shows in all of them.
            foreach (PropertyInfo prop in Patientinfo.GetType().GetProperties())
            {
                // The test is an exact type match, so only properties declared as string are
                // reset.
                if (prop.PropertyType == typeof(string))
                {
                    prop.SetValue(Patientinfo, string.Empty, null);
                }
            }

            GetMasterdata();

            // Checking if dataset have tables in it or not
            if (ds_activitylist != null && ds_activitylist.Tables[0] != null && ds_activitylist.Tables[0].Rows.Count > 0)
            {
                // "0" with "success" is reported in both branches, so a range with no activities
                // is also a success, only with an empty list.
                output.status = "0";
                output.message = "success";
                // Tables 4 and 5 are read at their first row with no row-count check, and this
                // happens in both branches. The procedure must therefore return at least one row
                // in each, or indexing throws. Each id is passed back as a string.
                output.masterdatachangelog = ds_activitylist.Tables[4].Rows[0]["id"].ToString();
                // In the projection below, each row of table 0 becomes a ViewTaskList. Fields the
                // procedure does not supply get empty strings, or DateTime.Now for the two filter
                // dates. A column holding DBNull gives an empty string from ToString. Formpath is
                // cut to its file name, so "C:\forms\a.pdf" becomes "a.pdf". DateVistiCompleted
                // fills both datevisitcompleted and datecompleted. The recipient name from table 0
                // is passed through DecryptPatientData before any recipient table is consulted.
                output.userdatachangelog = ds_activitylist.Tables[5].Rows[0]["id"].ToString();

                // get all activities which is added in activity table
                output.activities = ds_activitylist.Tables[0].AsEnumerable().Select(row => new ViewTaskList
                {
                    // we are not getting values
                    anaid = string.Empty,
                    role = string.Empty,
                    userid = string.Empty,
                    showtoday = string.Empty,
                    fromdatefilter = DateTime.Now,
                    todatefilter = DateTime.Now,
                    datefilter = string.Empty,
                    patientinformation = Patientinfo,

                    // get from database
                    activityid = row["activityid"].ToString(),
                    activitysourceid = row["ActivitySourceId"].ToString(),
                    activitysourcename = row["ActivitySourceName"].ToString(),
                    activityrecipienttypid = row["ActivityRecipientTypeId"].ToString(),
                    activityrecipienttypename = row["ActivityRecipientTypeName"].ToString(),
                    activitytypeid = row["ActivityTypeId"].ToString(),
                    activitytypename = row["ActivityTypeName"].ToString(),
                    activityrecipientid = row["ActivityRecipientId"] != null ? row["ActivityRecipientId"].ToString() : string.Empty,
                    activityrecipientname = row["ActivityRecipientName"] != null ? DataProviderBase.DecryptPatientData(row["ActivityRecipientName"].ToString()) : string.Empty,
                    activitystatusid = row["ActivityStatusId"].ToString(),
                    activitystatusname = row["ActivityStatusName"].ToString(),
                    dob = row["DOB"].ToString(),
                    address = row["ADDRESS"].ToString(),
                    daterequested = row["DateRequested"].ToString(),
                    dateacknowledged = row["DateAcknowledged"].ToString(),
                    datevisitbooked = row["DateVisitBooked"].ToString(),
                    datevisitcompleted = row["DateVistiCompleted"].ToString(),
                    isactivitykpirelated = row["IsActivityKPIRelated"].ToString(),
                    reason = row["KPIReason"].ToString(),
                    daterequiredby = row["DateRequiredBy"].ToString(),
                    receivinganaid = row["ReceivingANAId"].ToString(),
                    requestor = row["requestor"].ToString(),
                    requestorposition = row["requestorposition"].ToString(),
                    requestorid = row["RequestorId"].ToString(),
                    requestortrustid = row["RequestorTrustId"].ToString(),
                    cancellationby = row["CancellationBy"].ToString(),
                    totalvisittime = row["TotalVisitTime"].ToString(),
                    iswithinkpitimeframe = row["IsWithinKPITimeFrame"].ToString(),
                    iscancelled = row["IsCancelled"].ToString(),
                    isweekendorbankholidayvisit = row["IsWeekendOrBankHolidayVisit"].ToString(),
                    isafridayvisit = row["IsAFridayVisit"].ToString(),
                    didnotattend = row["DidNotAttend"].ToString(),
                    isvisitwithin30daysofdischarge = row["IsVisitWithin30daysOfDischarge"].ToString(),
                    ishospitalreferralprevented = row["IsHospitalReferralPrevented"].ToString(),
                    traveltime = row["TravelTime"].ToString(),
                    datevisittimings = row["DateVisitTimings"].ToString(),
                    activitylocationid = row["ActivityLocationId"].ToString(),
                    activityreferralid = row["ActivityReferralId"].ToString(),
                    datecompleted = row["DateVistiCompleted"].ToString(),
                    cancellationreason = row["CancellationReason"].ToString(),
                    nmreason = row["NMReason"].ToString(),
                    statuscancellationby = row["StatusCancellationBy"] == null ? string.Empty :
                                    row["StatusCancellationBy"].ToString(),
                    filename = row["Formpath"] != null ? Path.GetFileName(row["Formpath"].ToString()) : string.Empty,
                    isoutofoffice = row["IsOutofOffice"].ToString(),
                    locationothertext = row["LocationOtherText"].ToString(),
                    locationDetails = row["LocationDetails"].ToString(),
                    additionalinfo = row["AdditionalInfo"].ToString(),
                    activitytaskids = row["activitytaskids"].ToString(),
                    leavetask = string.Empty,
                    // activity task list is getting from the database.
                    activitytasklist = ds_activitylist.Tables[6].AsEnumerable().Where(row1 => row1["ActivityId"].ToString() == row["activityid"].ToString())
                                            .Select(row1 => new ActivityTaslkList
                                            {
                                                activityid = row1["ActivityId"].ToString(),
                                                activitytaskid = row1["ActivityTaskId"].ToString(),
                                                timings = row1["ActivityTaskTimings"].ToString(),
                                                name = row1["ActivityTasksName"].ToString(),
                                                isactive = string.Empty,
                                                isinlcude = string.Empty
                                            }).ToList(),

                    // out of hours matched with activity id
                    outofhours = ds_activitylist.Tables[7].AsEnumerable().Where(row1 => row1["activityid"].ToString() == row["activityid"].ToString())
                         .Select(row1 => new OutofHoursInput
                         {
                             hcpusers = new List<string>(),
                             issendsms = string.Empty,
                             dob = string.Empty,
                             offlineid = string.Empty,

                             activityoutofhoursid = row1["ActivityOutOfHoursId"].ToString(),
                             daterequested = row1["DateRequested"].ToString(),
                             activitysourceid = row1["ActvitySourceId"].ToString(),
                             activityrecipienttypeid = row1["ActivityRecipientTypeId"].ToString(),
                             activityrecipientid = row1["ActivityRecipientId"].ToString(),
                             activityrecipientname = string.Empty,
                             activitytypeid = row1["ActivityTypeId"].ToString(),
                             dateofdischarge = row1["DateOfDischarge"].ToString(),
                             jamcalltimings = row1["JAMCallTimings"].ToString(),
                             anacallstarttime = row1["ANACallStartTime"].ToString(),
                             anacallendtime = row1["ANACallEndTime"].ToString(),
                             natureofproblemid = row1["NatureOfProblemId"].ToString(),
                             reasonforproblemid = row1["ReasonForProblemId"].ToString(),
                             otherproblemtext = row1["OtherProblemText"].ToString(),
                             phonecalloutcomeid = row1["PhoneCallOutComeId"].ToString(),
                             outcomedetail = row1["OutComeDetail"].ToString(),
                             gastrostomytubeforpatient = row1["GastrostomyTubeForPatient"].ToString(),
                             datetubeinserted = row1["DateTubeInserted"].ToString(),
                             redflagadvice = row1["RedFlagAdvice"].ToString(),
                             receivinganaid = row1["ReceivingANAId"].ToString(),

                             followupby = row1["FollowUpBy"].ToString(),
                             ishospitalreferralprevented = row1["IsHospitalReferralPrevented"].ToString(),
                             isvisitwithin30daysofdischarge = row1["IsVisitWithin30daysofDischarge"].ToString(),
                             isweekendorbankholidayvisit = row1["IsWeekendOrBankHolidayVisit"].ToString(),
                             followupoutcome = row1["followupoutcome"].ToString(),
                             advisedby = row1["AdvisedBy"].ToString(),
                             trustid = row1["trustid"].ToString(),
                             dateofcallfromjamcoordinator = row1["dateofcallfromjamcoordinator"].ToString(),

                             dateofanacalltopatient = row1["dateofanacalltopatient"].ToString(),
                             anafollowoutcomeother = row1["Followoutcomeother"].ToString(),
                             anafollowupactivity = row1["followupactivity"].ToString(),
                             anafollowupdate = row1["followupdate"].ToString(),

                             activityid = row1["activityid"].ToString(),
                             createdby = string.Empty,
                             phonecalloutcomeothertext = row1["PhoneCallOutcomeOtherText"].ToString(),

                             advisedbytext = row1["advisedbyothertext"].ToString(),
                             daterequiredby = row1["DateRequiredBy"].ToString(),
                             isactivityassigned = string.Empty,
                             followoutcomeother = row1["FollowupOutcomeOther"].ToString(),
                             formpriority = row1["Priority"].ToString()
                         })
                         .ToList(),

                    formlist = ds_activitylist.Tables[8].AsEnumerable().Where(row1 => row1["activityid"].ToString() == row["activityid"].ToString())
                           .Select(row1 => new FormAssociationOutput
                           {
                               activityid = row1["activityid"].ToString(),
                               formid = row1["formid"].ToString(),
                               formname = row1["formname"].ToString(),
                               filename = row1["formpath"] != null ? Path.GetFileName(row1["formpath"].ToString()) : string.Empty,
                               datecreated = row1["createddate"].ToString(),
                               datemodified = row1["modifieddate"].ToString(),
                               displayname = row1["DisplayName"].ToString(),
                               formpath = string.Empty,
                               formassociationid = row1["FromassociationId"].ToString(),
                               activitystatusid = string.Empty,
                               activitytypeid = string.Empty
                           })
                           .ToList(),

                    TrainingRequests = ds_activitylist.Tables[9].AsEnumerable().Where(row1 => row1["activityid"].ToString() == row["activityid"].ToString())
                          .Select(row1 => new HCPTrainingInput
                          {
                              activityid = row1["activityid"].ToString(),
                              daterequested = row1["DateRequested"] != null ? row1["DateRequested"].ToString() : string.Empty,
                              requestor = "",
                              requestorHCPtrust = row1["RequestorHCPTrust"] != null ? row1["RequestorHCPTrust"].ToString() : string.Empty,
                              receivinganaid = row1["ReceivingANAId"] != null ? row1["ReceivingANAId"].ToString() : string.Empty,
                              activitysourceid = row["ActivitySourceId"].ToString(),
                              activityrecipientid = row1["ActivityRecipientId"] != null ? row1["ActivityRecipientId"].ToString() : string.Empty,
                              activitytypeid = row["ActivityTypeId"].ToString(),
                              daterequiredby = row["DateRequiredBy"].ToString(),
                              trainingtype = row1["TrainingType"] != null ? row1["TrainingType"].ToString() : string.Empty,
                              kpireason = row["KPIReason"].ToString(),
                              isactivitykpirelated = row["IsActivityKPIRelated"].ToString(),
                              iswithinkpitimeframe = row["IsWithinKPITimeFrame"].ToString(),
                              issendsms = string.Empty,
                              createdby = row1["createdby"] != null ? row1["createdby"].ToString() : string.Empty,
                              isexistingpatient = row1["IsExistingPatient"] != null ? row1["IsExistingPatient"].ToString() : string.Empty,
                              isthispersontobetrained = row1["IsThisPersonToBeTrained"] != null ? row1["IsThisPersonToBeTrained"].ToString() : string.Empty,
                              isthistraininglocation = row1["IsThisTrainingLocation"] != null ? row1["IsThisTrainingLocation"].ToString() : string.Empty,
                              trainingrequirements = row1["TrainingRequirements"] != null ? row1["TrainingRequirements"].ToString() : string.Empty,
                              persontobetrained = row1["PersonToBeTrained"] != null ? row1["PersonToBeTrained"].ToString() : string.Empty,
                              traininglocation = row1["TrainingLocation"] != null ? row1["TrainingLocation"].ToString() : string.Empty,
                              offlineid = string.Empty,
                              dob = string.Empty,

                              activityrecipientname = row1["ActivityRecipientId"] == null ? string.Empty : DataProviderBase.DecryptPatientData(row1["ActivityRecipientName"].ToString()),
                              isrequestinghcpabbott = row1["isRequestorHCPCytebex"] == null ? string.Empty : row1["isRequestorHCPCytebex"].ToString(),
                              isrecipienthcpabbott = row1["isRecipientHCPCytebex"] == null ? string.Empty : row1["isRecipientHCPCytebex"].ToString(),
                              requestinghcptrustid = row1["RequestorHCPTrustid"] == null ? string.Empty : row1["RequestorHCPTrustid"].ToString(),
                              recipienthcptrustid = row1["RecipientHCPTrustid"] == null ? string.Empty : row1["RecipientHCPTrustid"].ToString()
                          })
                          .ToList(),

                    newpatientrefferal = ds_activitylist.Tables[11].AsEnumerable().Where(row1 => row1["ActivityId"].ToString() == row["activityid"].ToString())
                          .Select(row1 => new NewPatientRefferal
                          {
                              patientreferralid = row1["PatientReferralId"].ToString(),
                              activityid = row1["ActivityId"].ToString(),
                              patientid = row1["PatientId"].ToString(),
                              feedproductname = row1["FeedProductName"].ToString(),
                              feedproductlist = row1["FeedProductList"].ToString(),
                              feedvolume24hrs = row1["FeedVolume24Hrs"].ToString(),
                              feedrate24hrs = row1["FeedRate24Hrs"].ToString(),
                              enternalfeedingtubeoption = row1["EnteralFeedingTubeOption"].ToString(),
                              reasonforreferral = row1["ReasonForReferral"].ToString(),
                              enternalfeedingtubeactivity = row1["EnteralFeedingTubeActivity"].ToString(),
                              enternalfeedingtube = row1["EnteralFeedingTube"].ToString(),

                              tubetype = row1["TubeType"].ToString(),
                              tubemanufacturer = row1["TubeManufacturer"].ToString(),
                              tubesize = row1["TubeSize"].ToString(),
                              tubesite = row1["TubeSite"].ToString(),
                              dateinserted = row1["DateInserted"].ToString(),

                              datetobeinserted = row1["DateToBeInserted"].ToString(),
                              typeofwater = row1["TypeOfWater"].ToString(),
                              syringepolicy = row1["SyringePolicy"].ToString(),
                              gravityfeeding = row1["GravityFeeding"].ToString(),
                              bolusfeeding = row1["BolusFeeding"].ToString(),

                              pumpfeeding = row1["PumpFeeding"].ToString(),
                              gravitybolustrainingrequired = row1["GravityBolusTrainingRequired"].ToString(),
                              pumptrainingrequired = row1["PumpTrainingRequired"].ToString(),
                              tubecaretrainingrequired = row1["TubeCareTrainingRequired"].ToString(),
                              npsaredflagadvicerequired = row1["NPSARedFlagAdviceRequired"].ToString(),
                              stomasitecheck = row1["StomaSiteCheck"].ToString(),
                              tubecheck = row1["TubeCheck"].ToString(),

                              reviewvisit = row1["ReviewVisit"].ToString(),
                              troubleshootvisit = row1["TroubleShootVisit"].ToString(),
                              troubleshootvisitfor = row1["TroubleShootVisitFor"].ToString(),
                              devicechange = row1["DeviceChange"].ToString(),
                              firsttubechange = row1["FirstTubeChange"].ToString(),

                              newtubetype = row1["NewTubeType"].ToString(),
                              newtubemanufacturer = row1["NewTubeManufacturer"].ToString(),
                              newtubesize = row1["NewTubeSize"].ToString(),
                              datechangerequired = row1["DateChangeRequired"].ToString(),
                              othercauseforpatientvisit = row1["OtherCauseForPatientVisit"].ToString(),
                              additionalinfo = row1["AdditionalInfo"].ToString()
                          })
                          .ToList(),

                }).ToList();

                // In the projection above, each child list (tasks, out-of-hours, forms, training
                // requests, new patient referrals) is built by comparing activity ids as strings.
                // The whole child table is scanned once per activity, so the work grows with
                // activities times child rows. Training requests take their source, type,
                // required-by and KPI fields from the parent activity row, not from table 9. Table
                // 10 is not read anywhere in this method.
                if (ds_activitylist.Tables[1] != null && ds_activitylist.Tables[1].Rows.Count > 0)
                {
                    // filtering activity which have activity recipient is patient
                    List<ViewTaskList> viewtask_patient = output.activities.Where(act => act.activityrecipienttypename == "Patient").ToList();

                    // changing data table to list
                    List<DataRow> patient_data = ds_activitylist.Tables[1].AsEnumerable().ToList();

                    // getting patient details and setting to viewtaskpatientlist
                    foreach (ViewTaskList activity in viewtask_patient)
                    {
                        // Finds the first patient row whose PatientId, as a string, equals the
                        // recipient id. FirstOrDefault gives null when there is none. The name
                        // joins the decrypted first and last names with one space. DOB is
                        // reformatted to dd/MM/yyyy when it is not DBNull and is empty otherwise.
                        // Address lines, postcode, phone and hospital number are each run through
                        // DecryptPatientData.
                        PatientInformation patient = ds_activitylist.Tables[1].AsEnumerable().Where(row => row["PatientId"].ToString() == activity.activityrecipientid)
                             .Select(row => new PatientInformation
                             {
                                 patientid = row["patientid"].ToString(),
                                 name = DataProviderBase.DecryptPatientData(row["FirstName"].ToString()) + " " + DataProviderBase.DecryptPatientData(row["LastName"].ToString()),
                                 dob = row["DateOfBirth"] != null && row["DateOfBirth"] != DBNull.Value ? Convert.ToDateTime(row["DateOfBirth"]).ToString("dd/MM/yyyy") : string.Empty,
                                 gender = row["Gender"].ToString(),
                                 postcode = row["AddressPostcode"] != null ? DataProviderBase.DecryptPatientData(row["AddressPostcode"].ToString()) : string.Empty,
                                 phone = row["ContactNumber"] != null ? DataProviderBase.DecryptPatientData(row["ContactNumber"].ToString()) : string.Empty,
                                 addressline1 = row["AddressLine1"] != null ? DataProviderBase.DecryptPatientData(row["AddressLine1"].ToString()) : string.Empty,
                                 addressline2 = row["AddressLine2"] != null ? DataProviderBase.DecryptPatientData(row["AddressLine2"].ToString()) : string.Empty,
                                 addressline3 = row["AddressLine3"] != null ? DataProviderBase.DecryptPatientData(row["AddressLine3"].ToString()) : string.Empty,
                                 addresstown = row["AddressTown"] != null ? DataProviderBase.DecryptPatientData(row["AddressTown"].ToString()) : string.Empty,
                                 trustid = row["TrustId"].ToString(),
                                 patienttypeid = row["patienttypeid"].ToString(),
                                 nhsnumber = DataProviderBase.DecryptPatientData(row["PatientHospitalNumber"].ToString()),
                                 isnewnhsnumbersupported = row["IsNewNhsNumberSupported"].ToString(),
                                 adultpaediatric = row["AdultPaediatric"] != null ? row["AdultPaediatric"].ToString() : string.Empty,
                             }).FirstOrDefault();

                        if (patient != null && !string.IsNullOrEmpty(patient.addresstown))
                        {
                            patient.addressline3 = patient.addressline3 + " " + patient.addresstown;
                        }

                        // The id test repeats the Where condition, because DataRow column lookup
                        // falls back to a case-insensitive match and "patientid" therefore reads
                        // the same column. In practice only a null patient is skipped, and that
                        // activity is left as projected.
                        if (patient != null && patient.patientid == activity.activityrecipientid)
                        {
                            var nhsnumber = string.Empty;
                            // Only the exact string "True" takes the formatting path. That is what
                            // a boolean column gives from ToString. Any other value, including the
                            // empty string from DBNull, is used as it is.
                            if (patient.isnewnhsnumbersupported == "True")
                            {
                                try
                                {
                                    // The decrypted number must parse as a long. For example,
                                    // "1234567890" becomes "123 456 7890". A leading zero does not
                                    // survive the parse. Non-numeric text or an overflow throws,
                                    // and the empty catch leaves nhsnumber empty.
                                    long numb = long.Parse(patient.nhsnumber);
                                    nhsnumber = numb.ToString("### ### ####");
                                }
                                catch (Exception) { }

                            }
                            else
                            {
                                // When the newer NHS number format is not supported, the decrypted
                                // hospital number is used exactly as stored, with no grouping.
                                nhsnumber = patient.nhsnumber;
                            }
                            // formattedresult is set only when an NHS number is available, so a
                            // failed parse or an empty number leaves it at its default. When set,
                            // it joins name, number, DOB and postcode with " : " between them.
                            if (!string.IsNullOrEmpty(nhsnumber))
                            {
                                patient.formattedresult = patient.name + " : " + nhsnumber + " : " + patient.dob + " : " + patient.postcode;
                            }

                            // Copies the patient's name, DOB and postcode onto the activity and
                            // attaches this patient's own object in place of the shared
                            // placeholder. contractname is cleared here because, in this method,
                            // only the trust branch fills it.
                            activity.activityrecipientname = patient.name;
                            activity.dob = patient.dob;
                            activity.patientinformation = patient;
                            activity.contractname = string.Empty;
                            activity.postcode = patient.postcode;

                            activities.Add(activity);

                        }
                    }
                }

                // HCP and ANA Administration recipients are both looked up in table 2 by UserId.
                if (ds_activitylist.Tables[2] != null && ds_activitylist.Tables[2].Rows.Count > 0)
                {
                    // filtering activitlist based on its recipient type either hcp or ANA Administration
                    List<ViewTaskList> viewtask_hcp = output.activities.Where(act => act.activityrecipienttypename == "HCP" ||
                                                                                act.activityrecipienttypename == "ANA Administration").ToList();

                    // filter for list of hcp users
                    List<DataRow> hcpuser_data = ds_activitylist.Tables[2].AsEnumerable().ToList();


                    foreach (ViewTaskList activity in viewtask_hcp)
                    {
                        // The inner loop has no break. If several rows share a UserId, each one
                        // overwrites the fields, and the values from the last matching row remain.
                        foreach (DataRow row in hcpuser_data)
                        {
                            if (activity.activityrecipientid == row["UserId"].ToString())
                            {
                                // User addresses go through DecryptUserData rather than the
                                // patient decryption. The three lines are joined with "?" as the
                                // separator, and it is kept even around empty parts, so "1 Main
                                // St" with two empty lines gives "1 Main St??".
                                var address1 = row["AddressLine1"] != null ? DataProviderBase.DecryptUserData(row["AddressLine1"].ToString()) : string.Empty;
                                var address2 = row["AddressLine2"] != null ? DataProviderBase.DecryptUserData(row["AddressLine2"].ToString()) : string.Empty;
                                var address3 = row["AddressLine3"] != null ? DataProviderBase.DecryptUserData(row["AddressLine3"].ToString()) : string.Empty;
                                var addressresult = address1 + "?" + address2 + "?" + address3;
                                activity.address = addressresult;
                                // DOB is cleared and the shared placeholder is reattached, so
                                // patient-style values projected from table 0 do not stay on a
                                // user recipient.
                                activity.dob = string.Empty;
                                activity.postcode = row["AddressPostcode"] != null ? DataProviderBase.DecryptUserData(row["AddressPostcode"].ToString()) : string.Empty;
                                activity.patientinformation = Patientinfo;
                                activity.contractname = string.Empty;
                                // The user's name is built as "First, Last" with a comma, unlike
                                // the space-joined patient name.
                                activity.activityrecipientname = DataProviderBase.DecryptUserData(row["FirstName"].ToString()) + ", " + DataProviderBase.DecryptUserData(row["LastName"].ToString());
                                activities.Add(activity);
                            }
                        }
                    }
                }

                // Trust recipients are matched against table 3 by TrustId. Like the HCP branch,
                // every matching row overwrites the fields in turn.
                if (ds_activitylist.Tables[3] != null && ds_activitylist.Tables[3].Rows.Count > 0)
                {
                    // filtering activitlist based for activity recipient type as trust
                    List<ViewTaskList> viewtask_trust = output.activities.Where(act => act.activityrecipienttypename == "Trust").ToList();

                    // filter for list of trust users
                    List<DataRow> trustuser_data = ds_activitylist.Tables[3].AsEnumerable().ToList();

                    foreach (ViewTaskList activity in viewtask_trust)
                    {
                        foreach (DataRow row in trustuser_data)
                        {
                            if (activity.activityrecipientid == row["TrustId"].ToString())
                            {
                                // Trust address lines, postcode and name are used as stored, with no
                                // decryption (trusts come from the CRM in plain text).
                                var address1 = row["AddressLine1"] != null ? row["AddressLine1"].ToString() : string.Empty;
                                var address2 = row["AddressLine2"] != null ? row["AddressLine2"].ToString() : string.Empty;
                                var address3 = row["AddressLine3"] != null ? row["AddressLine3"].ToString() : string.Empty;
                                // The same "?" joining as in the HCP branch is used, so empty
                                // lines still leave their separators.
                                var addressresult = address1 + "?" + address2 + "?" + address3;
                                activity.address = addressresult;
                                activity.dob = string.Empty;
                                // The postcode is taken as stored, and DBNull becomes an empty
                                // string through ToString.
                                activity.postcode = row["AddressPostcode"].ToString();
                                activity.patientinformation = Patientinfo;
                                // This is the only branch that gives contractname a value from the
                                // database. The patient and HCP branches set it to an empty
                                // string.
                                activity.contractname = row["contractname"] == null ? string.Empty : row["contractname"].ToString();
                                // The trust's recipient name is its TrustName column exactly as
                                // stored.
                                activity.activityrecipientname = row["TrustName"].ToString();
                                activities.Add(activity);
                            }
                        }
                    }
                }
            }
            else
            {
                // This branch runs when table 0 has no rows. It returns the empty list created
                // earlier, and the change-log ids must still be present in tables 4 and 5.
                output.activities = activities;
                output.status = "0";
                output.message = "success";
                output.masterdatachangelog = ds_activitylist.Tables[4].Rows[0]["id"].ToString();
                output.userdatachangelog = ds_activitylist.Tables[5].Rows[0]["id"].ToString();
            }

            // Apart from the swallowed NHS number parse, every exception raised here, from input
            // parsing, the database or a result set with too few tables or rows, propagates to the
            // caller instead of producing an output.
            return output;
        }



        #endregion
    }
}

/*
 * Loads one activity by running the p_GetActivityData stored procedure and flattening its result
 * sets into a ManageActivityOutput. The first result set holds the activity itself. The second
 * holds the recipient, whose fields are copied or decrypted according to the recipient type named
 * on the activity row. The third and fourth hold the available tasks and the tasks recorded
 * against the activity, and the fifth to eighth hold follow-up, referral and patient referral
 * details, of which only the first row is read. Every value is stored as a string, and names,
 * addresses and postcodes go through the DataProviderBase decryption helpers before being stored.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Text;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public static partial class EREGDataProvider
    {
        /// <summary>
        /// The caller always gets a non-null output. If the first result set has no rows, the
        /// output's members stay as its constructor leaves them.
        /// </summary>
        public static ManageActivityOutput ManageActivityDta(string activityid)
        {
            // These objects are created once and shared by every pass of the loops below, so each
            // row overwrites what the previous row wrote instead of producing a new entry.
            ManageActivityOutput output = new ManageActivityOutput();
            List<ManageActivityData> list = new List<ManageActivityData>();
            ManageReferralData refdata = new ManageReferralData();
            ManagePatientReferralData patreferraldata = new ManagePatientReferralData();
            ManageActivityData data = new ManageActivityData();
            try
            {
                // CreateDatabase with no argument uses the default database configured for the
                // Enterprise Library data block.
                Database database = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand command = database.GetStoredProcCommand("p_GetActivityData");
                // A configured timeout of 0 means no override, so the command keeps its provider
                // default. Any other value replaces it.
                int setCommandTimeout = 0;
                setCommandTimeout = UtilityHelper.SetCommandTimeout;
                if (setCommandTimeout != 0)
                {
                    command.CommandTimeout = setCommandTimeout;
                }
                // The id is sent as a Guid parameter. new Guid throws for null or for text not in
                // Guid format, so a bad id fails before the procedure is executed.
                database.AddInParameter(command, "@activityid", DbType.Guid, new Guid(activityid));

                // ExecuteDataSet loads the result sets into ds.Tables in the order the procedure
                // returns them. The indexes below expect at least eight tables, and indexing a
                // table that was not returned throws instead of giving null.
                DataSet ds = database.ExecuteDataSet(command);

                if (ds != null)
                {
                    // Nothing is assembled unless the activity query found a row. An unknown id
                    // therefore returns an output with no activities instead of failing.
                    if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // If several activity rows come back, each one overwrites the same data
                        // object, so only the last row's values reach the output.
                        foreach (DataRow row in ds.Tables[0].AsEnumerable())
                        {
                            // Plain columns are copied with ToString, which turns DBNull into an
                            // empty string. Callers therefore see "" rather than null for missing
                            // values.
                            data.activityrecipienttid = row["ActivityRecipientId"].ToString();
                            data.activityid = row["activityid"].ToString();
                            data.activitysourceid = row["ActivitySourceId"].ToString();
                            data.activitysourcename = row["ActivitySourceName"].ToString();
                            data.activityrecipientypetid = row["ActivityRecipientTypeId"].ToString();
                            data.activityrecipienttypename = row["ActivityRecipientTypeName"].ToString();
                            data.activitytypeid = row["ActivityTypeId"].ToString();
                            data.activitytypename = row["ActivityTypeName"].ToString();
                            data.activitystatusid = row["ActivityStatusId"].ToString();
                            data.activitystatusname = row["ActivityStatusName"].ToString();
                            data.daterequested = row["DateRequested"].ToString();
                            data.daterequiredby = row["DateRequiredBy"].ToString();
                            data.iskpirelated = row["IsActivityKPIRelated"].ToString();
                            data.iskpiwithimtimeframe = row["IsWithinKPITimeFrame"].ToString();
                            data.receivinganaid = row["ReceivingANAId"].ToString();
                            // The receiving name is decrypted part by part and joined with one
                            // space. When both parts are missing, the result is a single space,
                            // not an empty string.
                            string receivingananame = DataProviderBase.DecryptUserData(row["ANAFirstname"].ToString()) + " " + DataProviderBase.DecryptUserData(row["ANALastname"].ToString());
                            data.receivingananame = receivingananame;
                            data.reason = row["KPIReason"].ToString();
                            // DateVisitBooked is the only column here given a placeholder: DBNull
                            // becomes the text N/A, while other null dates stay empty strings.
                            data.datevisitbooked = row["DateVisitBooked"] == DBNull.Value ? "N/A" : row["DateVisitBooked"].ToString();
                            data.dateacknowledged = row["DateAcknowledged"].ToString();
                            data.datevisittimings = row["DateVisitTimings"].ToString();
                            data.traveltime = row["TravelTime"].ToString();
                            data.ishospitalreferralprevented = row["IsHospitalReferralPrevented"].ToString();
                            data.isvisitwithin30daysofdischarge = row["IsVisitWithin30daysOfDischarge"].ToString();
                            data.didnotattend = row["DidNotAttend"].ToString();
                            data.isafridayvisit = row["IsAFridayVisit"].ToString();
                            data.isweekendorbankholidayvisit = row["IsWeekendOrBankHolidayVisit"].ToString();
                            data.iscancelled = row["IsCancelled"].ToString();
                            data.cancellationby = row["CancellationBy"].ToString();
                            data.cancellationreason = row["CancellationReason"].ToString();
                            data.statuscancellatioby = row["StatusCancellationBy"].ToString();
                            data.activityreffralid = row["ActivityReferralId"].ToString();
                            data.activitylocationid = row["ActivityLocationId"].ToString();
                            data.requestor = row["Requestor"].ToString();
                            data.requestorposition = row["RequestorPosition"].ToString();
                            data.requestorid = row["RequestorId"].ToString();
                            data.requestortrust = row["Requestortrustid"].ToString();
                            data.totalvistitimngs = row["TotalVisitTime"].ToString();
                            data.formpath = row["FormPath"].ToString();
                            data.datevisitcompleted = row["DateVistiCompleted"].ToString();
                            data.createdby = row["CreatedBy"].ToString();
                            data.nmreason = row["NMReason"].ToString();
                            data.locationothertext = row["LocationOtherText"].ToString();
                            data.locationdetails = row["LocationDetails"].ToString();
                            data.additionaldetails = row["AdditionalInfo"].ToString();
                            data.activitytaskids = row["ActivityTaskIds"].ToString();

                            // The follow-up, referral and patient referral tables are read from
                            // their first row only. They are re-read on every activity row and
                            // give the same values each time.
                            if (ds.Tables[4] != null && ds.Tables[4].Rows.Count > 0)
                            {
                                data.followupactivity = ds.Tables[4].Rows[0]["followupactivity"].ToString();
                                data.followupdate = ds.Tables[4].Rows[0]["formattedfollowupdate"].ToString();
                                data.followupoutcomeothertext = ds.Tables[4].Rows[0]["Followoutcomeother"].ToString();
                                data.followupoutcome = ds.Tables[4].Rows[0]["FollowupOutcomeName"].ToString();
                            }
                            // The sixth result set supplies only the other-outcome text, which is
                            // stored apart from the similar Followoutcomeother column read above.
                            if (ds.Tables[5] != null && ds.Tables[5].Rows.Count > 0)
                            {
                                data.followoutcomeother = ds.Tables[5].Rows[0]["FollowupOutcomeOther"].ToString();
                            }
                            // Referral details go into a separate object, not the activity record.
                            // After the loop that object is attached to the output even if this
                            // table was empty.
                            if (ds.Tables[6] != null && ds.Tables[6].Rows.Count > 0)
                            {
                                refdata.iscreatereferral = ds.Tables[6].Rows[0]["iscreatereferral"].ToString();
                                refdata.requestortrust = ds.Tables[6].Rows[0]["RequestorHCPTrust"].ToString();
                                refdata.istraininglocation = ds.Tables[6].Rows[0]["IsThisTrainingLocation"].ToString();
                                refdata.traininglocationdetails = ds.Tables[6].Rows[0]["TrainingLocation"].ToString();
                                refdata.istrainingperson = ds.Tables[6].Rows[0]["IsThisPersonToBeTrained"].ToString();
                                refdata.trainingpersondetails = ds.Tables[6].Rows[0]["PersonToBeTrained"].ToString();
                                refdata.trainingrequirements = ds.Tables[6].Rows[0]["TrainingRequirements"].ToString();
                            }
                            // Feed and tube details for a patient referral come from a single row.
                            // The Concatenated members take the procedure's feed product, volume
                            // and rate columns as they stand.
                            if (ds.Tables[7] != null && ds.Tables[7].Rows.Count > 0)
                            {
                                patreferraldata.ConcatenatedProductName = ds.Tables[7].Rows[0]["FeedProductName"].ToString();
                                patreferraldata.ConcatenatedFeedProductList = ds.Tables[7].Rows[0]["FeedProductList"].ToString();
                                patreferraldata.ConcatenatedFeedVolume24Hrs = ds.Tables[7].Rows[0]["FeedVolume24Hrs"].ToString();
                                patreferraldata.ConcatenatedFeedRate24Hrs = ds.Tables[7].Rows[0]["FeedRate24Hrs"].ToString();
                                patreferraldata.EnteralFeedingTubeOption = ds.Tables[7].Rows[0]["EnteralFeedingTubeOption"].ToString();
                                patreferraldata.EnteralFeedingTubeActivity = ds.Tables[7].Rows[0]["EnteralFeedingTubeActivity"].ToString();
                                patreferraldata.EnteralFeedingTube = ds.Tables[7].Rows[0]["EnteralFeedingTube"].ToString();
                                patreferraldata.TubeType = ds.Tables[7].Rows[0]["TubeType"].ToString();
                                patreferraldata.TubeManufacturer = ds.Tables[7].Rows[0]["TubeManufacturer"].ToString();
                                patreferraldata.TubeSize = ds.Tables[7].Rows[0]["TubeSize"].ToString();
                                patreferraldata.TubeSite = ds.Tables[7].Rows[0]["TubeSite"].ToString();
                                patreferraldata.DateInserted = ds.Tables[7].Rows[0]["DateInserted"].ToString();
                                patreferraldata.DateToBeInserted = ds.Tables[7].Rows[0]["DateToBeInserted"].ToString();
                                patreferraldata.TypeOfWater = ds.Tables[7].Rows[0]["TypeOfWater"].ToString();
                                patreferraldata.IsGravityFeeding = ds.Tables[7].Rows[0]["GravityFeeding"].ToString();
                                patreferraldata.IsBolusFeeding = ds.Tables[7].Rows[0]["BolusFeeding"].ToString();
                                patreferraldata.IsPumpFeeding = ds.Tables[7].Rows[0]["PumpFeeding"].ToString();
                                patreferraldata.IsGravityBolusTrainingRequired = ds.Tables[7].Rows[0]["GravityBolusTrainingRequired"].ToString();
                                patreferraldata.IsPumpTrainingRequired = ds.Tables[7].Rows[0]["PumpTrainingRequired"].ToString();
                                patreferraldata.IsTubeCareTrainingRequired = ds.Tables[7].Rows[0]["TubeCareTrainingRequired"].ToString();
                                patreferraldata.IsNPSARedFlagAdviceRequired = ds.Tables[7].Rows[0]["NPSARedFlagAdviceRequired"].ToString();
                                patreferraldata.IsStomaSiteCheck = ds.Tables[7].Rows[0]["StomaSiteCheck"].ToString();
                                patreferraldata.IsTubeCheck = ds.Tables[7].Rows[0]["TubeCheck"].ToString();
                                patreferraldata.IsReviewVisit = ds.Tables[7].Rows[0]["ReviewVisit"].ToString();
                                patreferraldata.IsTroubleShootVisit = ds.Tables[7].Rows[0]["TroubleShootVisit"].ToString();
                                patreferraldata.TroubleShootVisitFor = ds.Tables[7].Rows[0]["TroubleShootVisitFor"].ToString();
                                patreferraldata.IsDeviceChange = ds.Tables[7].Rows[0]["DeviceChange"].ToString();
                                patreferraldata.IsFirstTubeChange = ds.Tables[7].Rows[0]["FirstTubeChange"].ToString();
                                patreferraldata.NewTubeType = ds.Tables[7].Rows[0]["NewTubeType"].ToString();
                                patreferraldata.NewTubeManufacturer = ds.Tables[7].Rows[0]["NewTubeManufacturer"].ToString();
                                patreferraldata.NewTubeSize = ds.Tables[7].Rows[0]["NewTubeSize"].ToString();
                                patreferraldata.DateChangeRequired = ds.Tables[7].Rows[0]["DateChangeRequired"].ToString();
                                patreferraldata.OtherCauseForPatientVisit = ds.Tables[7].Rows[0]["OtherCauseForPatientVisit"].ToString();
                                patreferraldata.DateRequiredBy = ds.Tables[7].Rows[0]["DateRequiredBy"].ToString();
                                patreferraldata.ConfirmReferralReason = ds.Tables[7].Rows[0]["ReasonForReferral"].ToString();
                            }

                            // Available tasks replace output.activitytasks on each activity row.
                            // If this table has no rows, the member keeps its default.
                            if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                            {
                                output.activitytasks = ds.Tables[2].AsEnumerable().Select(datarow => new ActivityTasksData
                                {
                                    id = datarow["ActivityTasksId"].ToString(),
                                    name = datarow["ActivityTasksName"].ToString(),
                                    isfavourite = datarow["IsFavourite"].ToString()
                                }).ToList();
                            }

                            // Recipient fields are chosen by the recipient type name on the
                            // activity row, not on the recipient row. A type other than Trust,
                            // HCP, ANA Administration or Patient matches none of the branches and
                            // leaves the recipient fields unset.
                            if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                            {
                                // Each recipient row overwrites the same fields, so with several
                                // rows the last one wins.
                                foreach (DataRow row1 in ds.Tables[1].AsEnumerable())
                                {
                                    //Trust
                                    if (row["ActivityRecipientTypeName"].ToString() == "Trust")
                                    {
                                        // Trust recipients are stored without decryption and with
                                        // an empty date of birth. Because AppendLine adds a line
                                        // break after each line, lines A, empty and B give A, a
                                        // blank line, B and a trailing line break.
                                        data.dob = "";
                                        StringBuilder address = new StringBuilder();
                                        address.AppendLine(row1["addressline1"].ToString());
                                        address.AppendLine(row1["addressline2"].ToString());
                                        address.AppendLine(row1["addressline3"].ToString());
                                        data.address = address.ToString();
                                        data.activityrecipienttname = row1["firstname"].ToString();
                                        // For a Trust the firstname field holds the contract name,
                                        // while the recipient name comes from the row's firstname
                                        // column.
                                        data.firstname = row1["ContractName"].ToString(); //It's for Trust
                                        data.postcode = row1["postcode"].ToString();
                                    }
                                    //HCP
                                    if (row["ActivityRecipientTypeName"].ToString() == "HCP" || row["ActivityRecipientTypeName"].ToString() == "ANA Administration")
                                    {
                                        // HCP and ANA Administration recipients share one branch,
                                        // and their personal fields are decrypted with
                                        // DecryptUserData.
                                        string dob = string.Empty;
                                        if (!string.IsNullOrEmpty(row1["dob"].ToString()))
                                        {
                                            // The dob value is rendered to text and parsed back
                                            // with Convert.ToDateTime, both under the current
                                            // culture, then reformatted. A stored date of 5 March
                                            // 1980 becomes 05/03/1980, and an empty dob stays an
                                            // empty string.
                                            dob = Convert.ToDateTime(row1["dob"].ToString()).ToString("dd/MM/yyyy");
                                        }
                                        data.dob = dob;
                                        StringBuilder address = new StringBuilder();
                                        address.AppendLine(DataProviderBase.DecryptUserData(row1["addressline1"].ToString()));
                                        address.AppendLine(DataProviderBase.DecryptUserData(row1["addressline2"].ToString()));
                                        address.AppendLine(DataProviderBase.DecryptUserData(row1["addressline3"].ToString()));
                                        data.address = address.ToString();
                                        data.jobtitle = row1["JobTitleDescription"].ToString();
                                        // This recipient name puts the last name first, unlike the
                                        // name field set below, which puts the first name first.
                                        data.activityrecipienttname = DataProviderBase.DecryptUserData(row1["lastname"].ToString()) + " " + DataProviderBase.DecryptUserData(row1["firstname"].ToString()); ;
                                        // When both parts decrypt to empty, the joined text is a
                                        // single space, which trims to empty. That triggers a
                                        // fallback to the ActivityRecipientname column, decrypted
                                        // with DecryptPatientData rather than DecryptUserData.
                                        if (data.activityrecipienttname.Trim() == string.Empty)
                                        {
                                            data.activityrecipienttname = DataProviderBase.DecryptPatientData(row1["ActivityRecipientname"].ToString());
                                        }
                                        data.postcode = DataProviderBase.DecryptUserData(row1["postcode"].ToString());
                                        data.firstname = DataProviderBase.DecryptUserData(row1["firstname"].ToString());
                                        data.lastname = DataProviderBase.DecryptUserData(row1["lastname"].ToString());
                                        data.name = DataProviderBase.DecryptUserData(row1["firstname"].ToString()) + " " + DataProviderBase.DecryptUserData(row1["lastname"].ToString());
                                        // The same blank-name fallback applies to the
                                        // first-name-first form.
                                        if (data.name.Trim() == string.Empty)
                                        {
                                            data.name = DataProviderBase.DecryptPatientData(row1["ActivityRecipientname"].ToString());
                                        }
                                    }
                                    //Patient
                                    if (row["ActivityRecipientTypeName"].ToString() == "Patient")
                                    {
                                        // Patient recipients use DecryptPatientData throughout.
                                        // Unlike HCPs, they get no job title and no fallback when
                                        // the decrypted name is blank.
                                        string dob = string.Empty;
                                        if (!string.IsNullOrEmpty(row1["dob"].ToString()))
                                        {
                                            dob = Convert.ToDateTime(row1["dob"].ToString()).ToString("dd/MM/yyyy");
                                        }
                                        data.dob = dob;
                                        StringBuilder address = new StringBuilder();
                                        address.AppendLine(DataProviderBase.DecryptPatientData(row1["addressline1"].ToString()));
                                        address.AppendLine(DataProviderBase.DecryptPatientData(row1["addressline2"].ToString()));
                                        address.AppendLine(DataProviderBase.DecryptPatientData(row1["addressline3"].ToString()));
                                        data.address = address.ToString();
                                        // For patients, both the recipient name and the name field
                                        // put the first name first, joined by one space.
                                        data.activityrecipienttname = DataProviderBase.DecryptPatientData(row1["firstname"].ToString()) + " " + DataProviderBase.DecryptPatientData(row1["lastname"].ToString());
                                        data.postcode = DataProviderBase.DecryptPatientData(row1["postcode"].ToString());
                                        data.firstname = DataProviderBase.DecryptPatientData(row1["firstname"].ToString());
                                        data.lastname = DataProviderBase.DecryptPatientData(row1["lastname"].ToString());
                                        data.name = DataProviderBase.DecryptPatientData(row1["firstname"].ToString()) + " " + DataProviderBase.DecryptPatientData(row1["lastname"].ToString());
                                    }
                                }
                            }
                        }

                        // Exactly one activity record is added. It holds the last activity row's
                        // values together with the recipient fields set above.
                        list.Add(data);
                        output.activities = list;
                        // The referral and patient referral objects are attached even when their
                        // tables were empty, in which case their members keep their defaults.
                        output.referraldata = refdata;
                        output.patientreferraldata = patreferraldata;
                        if (ds.Tables[3] != null && ds.Tables[3].Rows.Count > 0)
                        {
                            // Tasks recorded against this activity, with their timings and
                            // inclusion flags, come from the fourth result set. The lambda
                            // parameter row is separate from the loop variable used earlier.
                            output.activitiytasklist = ds.Tables[3].AsEnumerable().Select(row => new ActivityTaslkList
                            {
                                activityid = row["ActivityId"].ToString(),
                                activitytaskid = row["ActivityTaskId"].ToString(),
                                timings = row["ActivityTaskTimings"].ToString(),
                                isinlcude = row["IsInclude"].ToString(),
                                name = row["ActivityTasksName"].ToString(),

                            }).ToList();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // parse, connection and indexing errors reach the caller unchanged.
                throw;
            }
            return output;
        }
    }
}

/*
 * Data carriers for viewing and saving one activity. ManageActivityOutput returns activity rows,
 * available tasks, task rows with timings, referral data and feeding regimens. ManageActivityInput
 * sends back one activity with its task rows. Every value is a string, including ids, dates and
 * yes/no flags, so any parsing or format check falls to the code that fills or reads these
 * objects.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class ManageActivityOutput
    {
        public List<ActivityTasksData> activitytasks { get; set; }
        public List<ManageActivityData> activities { get; set; }
        public List<ActivityTaslkList> activitiytasklist { get; set; }
        public ManageReferralData referraldata { get; set; }
        public ManagePatientReferralData patientreferraldata { get; set; }
        public List<FeedingRegimen> feedingregimenlist { get; set; }
        /// <summary>
        /// Only the three lists are created here. referraldata, patientreferraldata and
        /// feedingregimenlist stay null until assigned, so readers must check them before use.
        /// </summary>
        public ManageActivityOutput()
        {
            activitiytasklist = new List<ActivityTaslkList>(); 
            activitytasks = new List<ActivityTasksData>();
            activities = new List<ManageActivityData>();
        }
    }

    public class ManageActivityInput
    {
        public List<ActivityTaslkList> activitytasklist { get; set; }
        public ActivityInput manageactivity { get; set; }
        /// <summary>
        /// Both members start non-null, so a caller can fill manageactivity and add task rows
        /// directly; manageactivity is built with ActivityInput's parameterless constructor.
        /// </summary>
        public ManageActivityInput()
        {
            activitytasklist = new List<ActivityTaslkList>();
            manageactivity = new ActivityInput();
        }
    }

    /// <summary>
    /// Flat record for one activity. Names such as activityrecipientypetid, activityreffralid and
    /// totalvistitimngs differ from the matching ViewTaskList members (activityrecipienttypid,
    /// activityreferralid, totalvisittime), so copying between the two types needs an explicit
    /// member-by-member mapping.
    /// </summary>
    public class ManageActivityData
    {
        public String activityid { get; set; }
        public String requestor { get; set; }
        public String requestorposition { get; set; }
        public String requestorid { get; set; }
        public String requestortrust { get; set; }
        public String activitysourcename { get; set; }
        public String activitysourceid { get; set; }
        public String activitytypeid { get; set; }
        public String activitytypename { get; set; }
        public String activitystatusid { get; set; }
        public String activitystatusname { get; set; }
        public String activityrecipientypetid { get; set; }
        public String activityrecipienttypename { get; set; }
        public String receivinganaid { get; set; }
        public String receivingananame { get; set; }
        /// <summary>
        /// All date members are text in whatever format the producer writes, so comparing them as
        /// strings only gives chronological order if that format puts the year first.
        /// </summary>
        public String daterequested { get; set; }
        public String daterequiredby { get; set; }
        public String dateacknowledged { get; set; }
        public String datevisitbooked { get; set; }
        public String datecompleted { get; set; }
        /// <summary>
        /// Yes/no members like this one are strings too, so the reader decides which text counts as
        /// true.
        /// </summary>
        public String iskpirelated { get; set; }
        public String iskpiwithimtimeframe { get; set; }
        public String reason { get; set; }
        public String activityrecipienttid { get; set; }
        public String activityrecipienttname { get; set; }
        public String dob { get; set; }
        public String address { get; set; }
        public String postcode { get; set; }
        public String jobtitle { get; set; }
        public String firstname { get; set; }
        public String lastname { get; set; }
        public String name { get; set; }
        public String traveltime { get; set; }
        public String datevisittimings { get; set; }
        public String ishospitalreferralprevented { get; set; }
        public String isvisitwithin30daysofdischarge { get; set; }
        public String didnotattend { get; set; }
        public String isafridayvisit { get; set; }
        public String isweekendorbankholidayvisit { get; set; }
        public String iscancelled { get; set; }
        public String statuscancellatioby { get; set; }
        public String cancellationby { get; set; }
        public String cancellationreason { get; set; }
        public String activityreffralid { get; set; }
        public String activitylocationid { get; set; }
        public String totalvistitimngs { get; set; }
        public String formpath { get; set; }
        public String datevisitcompleted { get; set; }
        public String followupdate { get; set; }
        public String followupactivity { get; set; }
        public String followupoutcome { get; set; }
        public String followupoutcomeothertext { get; set; }
        public String createdby { get; set; }
        public String nmreason { get; set; }
        public String locationothertext { get; set; }
        public String locationdetails { get; set; }
        public String additionaldetails { get; set; }
        public String notifyusers { get; set; }
        public String followoutcomeother { get; set; }
        public String activityrecipientname { get; set; }
        public string activitytaskids { get; set; }
    }

    /// <summary>
    /// One selectable task; isfavourite is text like the other flags.
    /// </summary>
    public class ActivityTasksData
    {
        public String id { get; set; }
        public String name { get; set; }
        public String isfavourite { get; set; }
    }

    /// <summary>
    /// Links one task to one activity and is used in both the input and the output. timings is
    /// text, so any total of timings needs parsing first; isinlcude and isactive are text flags.
    /// </summary>
    public class ActivityTaslkList
    {
        public String activityid { get; set; }
        public String activitytaskid { get; set; }
        public String timings { get; set; }
        public String isinlcude { get; set; }
        public String name { get; set; }
        public String isactive { get; set; }

    }

    /// <summary>
    /// Display form of a task row: it renames name to activitytaskname, drops activityid and adds
    /// favourite, selected and delete-disabled flags. It does not derive from ActivityTaslkList, so
    /// converting between the two needs a copy of each member.
    /// </summary>
    public class ActivityTaslkListFormatted
    {
        public String activitytaskid { get; set; }
        public String activitytaskname { get; set; }
        public String timings { get; set; }
        public string isfavourite { get; set; }

        public String isselected { get; set; }
        public String isdeletedisabled { get; set; }

    }

    /// <summary>
    /// Pairs each training flag with its details text: istrainingperson with trainingpersondetails,
    /// and istraininglocation with traininglocationdetails.
    /// </summary>
    public class ManageReferralData
    {
        public String iscreatereferral { get; set; }
        public String requestortrust { get; set; }
        public String trainingpersondetails { get; set; }
        public String istrainingperson { get; set; }
        public String traininglocationdetails { get; set; }
        public String istraininglocation { get; set; }
        public String trainingrequirements { get; set; }
    }

    /// <summary>
    /// Patient referral details with Pascal-case names. The four Concatenated members line up with
    /// FeedingRegimen's four members but hold one string each. Most tube, visit and feeding members
    /// match lower-case members of NewPatientRefferal by name (IsTubeCheck and tubecheck, for
    /// example), so moving data between the two types is a manual mapping.
    /// </summary>
    public class ManagePatientReferralData
    {
        public String ConcatenatedProductName { get; set; }
        public String ConcatenatedFeedProductList { get; set; }
        public String ConcatenatedFeedVolume24Hrs { get; set; }
        public String ConcatenatedFeedRate24Hrs { get; set; }
        public String EnteralFeedingTubeOption { get; set; }
        public String EnteralFeedingTubeActivity { get; set; }
        public String EnteralFeedingTube { get; set; }
        public String TubeType { get; set; }
        public String TubeManufacturer { get; set; }
        public String TubeSite { get; set; }
        public String TubeSize { get; set; }
        public String DateToBeInserted { get; set; }
        public String DateInserted { get; set; }
        public String TypeOfWater { get; set; }
        public String IsNPSARedFlagAdviceRequired { get; set; }
        public String IsStomaSiteCheck { get; set; }
        public String IsTubeCheck { get; set; }
        public String IsReviewVisit { get; set; }
        public String IsTroubleShootVisit { get; set; }
        public String TroubleShootVisitFor { get; set; }
        public String IsDeviceChange { get; set; }
        public String NewTubeManufacturer { get; set; }
        public String NewTubeType { get; set; }
        public String NewTubeSize { get; set; }
        public String DateChangeRequired { get; set; }
        public String IsFirstTubeChange { get; set; }
        public String OtherCauseForPatientVisit { get; set; }
        public string IsPumpFeeding { get; set; }
        public string IsBolusFeeding { get; set; }
        public string IsGravityFeeding { get; set; }
        public string IsPumpTrainingRequired { get; set; }
        public string IsTubeCareTrainingRequired { get; set; }
        public string IsGravityBolusTrainingRequired { get; set; }
        /// <summary>
        /// DateRequiredBy has no member of the same name in NewPatientRefferal.
        /// </summary>
        public String DateRequiredBy { get; set; }
        public string ConfirmReferralReason { get; set; }
    }

    /// <summary>
    /// One feed product row, held one per product in feedingregimenlist; volume and rate are text
    /// like the rest.
    /// </summary>
    public class FeedingRegimen
    {
        public string ProductName { get; set; }
        public string ProductList { get; set; }
        public string FeedVolume24Hrs { get; set; }
        public string FeedRatemlperHr { get; set; }
    }
}

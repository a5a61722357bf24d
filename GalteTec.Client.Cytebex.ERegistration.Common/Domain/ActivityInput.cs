/*
 * Data shapes for creating or updating an activity and for the reply. Apart from the task list,
 * every ActivityInput field is a string, so ids, dates, times and yes/no flags all travel as text,
 * and any parsing or checking happens wherever these objects are read. ActivityInput is also
 * reused by the sync request shapes, once for new activities and once for existing ones.
 * ActivityOutput returns the activity id with a date window and a message code, on top of what
 * CommonDTO supplies.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class ActivityInput
    {
        /// <summary>
        /// offlineid sits beside activityid, so a record can carry an id of its own before a server
        /// activityid exists; nothing in this class requires either one to be set.
        /// </summary>
        public string offlineid { get; set; }
        public string activityid { get; set; }
        public string daterequested { get; set; }
        public string requestor { get; set; }
        public string requestorid { get; set; }
        public string requestorposition { get; set; }
        public string requestortrustid { get; set; }
        public string receivinganaid { get; set; }
        public string activitysourceid { get; set; }
        public string activityrecipienttypeid { get; set; }
        public string activityrecipientid { get; set; }
        public string activityrecipientname { get; set; }
        public string activitytypeid { get; set; }
        /// <summary>
        /// Flags such as this one are strings rather than bools, so no value format is enforced
        /// here; a reader must agree with the writer on the text used for true and false.
        /// </summary>
        public string isactivitykpirelated { get; set; }
        public string datevisitbooked { get; set; }
        public string datevisittimings { get; set; }
        public string traveltime { get; set; }
        public string activitylocationid { get; set; }
        public string activitystatusid { get; set; }
        public string ishospitalreferralprevented { get; set; }
        public string isvisitwithin30daysofdischarge { get; set; }
        public string didnotattend { get; set; }
        public string isafridayvisit { get; set; }
        public string isweekendorbankholidayvisit { get; set; }
        public string iscancelled { get; set; }
        public string daterequiredby { get; set; }
        public string datevisitcompleted { get; set; }
        public string activityreferralid { get; set; }
        public string kpireason { get; set; }
        public string isactivityassigned { get; set; }
        public string isoutofoffice { get; set; }
        public string iswithinkpitimeframe { get; set; }
        public string issendsms { get; set; }
        public string createdby { get; set; }
        public string dateacknowledged { get; set; }
        public string cancellationreason { get; set; }
        public string statuscancelledby { get; set; }
        public string activitycancelledby { get; set; }
        public string totalvisittime { get; set; }
        public string visitcompleteddate { get; set; }
        public string visitcompletetime { get; set; }
        /// <summary>
        /// The constructor fills this with an empty list, so a default-constructed input can take
        /// Add calls at once; the setter can still replace it with null.
        /// </summary>
        public List<ActivityTaslkList> activitytasklist { get; set; }
        public string anafollowupactivity { get; set; }
        public string anafollowupdate { get; set; }
        public string anafollowupoutcomeid { get; set; }
        public string anafollowoutcomeother { get; set; }
        public string dob { get; set; }
        public string nmreason { get; set; }
        public string synctime { get; set; }
        public string locationothertext { get; set; }
        public string locationDetails { get; set; }
        public string additionalinfo { get; set; }
        public string followoutcomeother { get; set; }
        public string isrequestinghcpabbott { get; set; }
        public string isrecipienthcpabbott { get; set; }
        public string requestinghcptrustid { get; set; }
        public string recipienthcptrustid { get; set; }
        /// <summary>
        /// activitytaskids is kept apart from activitytasklist, and nothing in this class keeps the
        /// two in step.
        /// </summary>
        public string activitytaskids { get; set; }

        /// <summary>
        /// Only the task list is created here; every string property starts as null.
        /// </summary>
        public ActivityInput()
        {
            activitytasklist = new List<ActivityTaslkList>();
        }
    }

    /// <summary>
    /// Has the same five string fields as HCPTrainingOutput, so both create paths return the same
    /// shape of reply.
    /// </summary>
    public class ActivityOutput : CommonDTO
    {
        public string activityid { get; set; }
        public string startdate { get; set; }
        public string enddate { get; set; }
        public string nextavailablebusinessdate { get; set; }
        public string messagecode { get; set; }
    }

    /// <summary>
    /// startdate, enddate and nextdate are all plain text, with no ordering between them checked
    /// here.
    /// </summary>
    public class Outofoffice
    {
        public string status { get; set; }
        public string startdate { get; set; }
        public string enddate { get; set; }
        public string nextdate { get; set; }
    }

    public class UpdateANA
    {
        public string status { get; set; }
    }

    public class Test
    {
        public string id { get; set; }
    }
}

/*
 * Request and reply shapes for an out-of-hours call activity. Apart from hcpusers, every input
 * field is a string, including call times, dates and flags, so formats are whatever the sender
 * writes. Form11Input derives from OutofHoursInput, so a field added here also appears on
 * Form11Input and on FormInput.outofhoursinput. OutofHoursInput is also the out-of-hours slot in
 * the sync request entries.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class OutofHoursInput
    {
        public string activityid { get; set; }
        public string offlineid { get; set; }
        /// <summary>
        /// activityoutofhoursid is held apart from activityid, so a record can carry the
        /// out-of-hours row id and the parent activity id together.
        /// </summary>
        public string activityoutofhoursid { get; set; }
        public string daterequested { get; set; }
        public string activitysourceid { get; set; }
        public string activityrecipienttypeid { get; set; }
        public string activityrecipientid { get; set; }
        public string activityrecipientname { get; set; }
        public string activitytypeid { get; set; }
        public string dateofdischarge { get; set; }
        /// <summary>
        /// The call timings and the start and end times are separate strings, and no
        /// start-before-end rule is checked here.
        /// </summary>
        public string jamcalltimings { get; set; }
        public string anacallstarttime { get; set; }
        public string anacallendtime { get; set; }
        public string natureofproblemid { get; set; }
        public string reasonforproblemid { get; set; }
        public string otherproblemtext { get; set; }
        public string phonecalloutcomeid { get; set; }
        public string outcomedetail { get; set; }
        public string phonecalloutcomeothertext { get; set; }
        /// <summary>
        /// The tube answer and datetubeinserted are independent; a date can be present whatever the
        /// answer says.
        /// </summary>
        public string gastrostomytubeforpatient { get; set; }
        public string datetubeinserted { get; set; }
        public string redflagadvice { get; set; }
        public string receivinganaid { get; set; }
        public string followupby { get; set; }
        public string ishospitalreferralprevented { get; set; }
        public string isvisitwithin30daysofdischarge { get; set; }
        public string isweekendorbankholidayvisit { get; set; }
        public string followupoutcome { get; set; }
        public string createdby { get; set; }
        public string advisedby { get; set; }
        public string trustid { get; set; }
        public string dateofcallfromjamcoordinator { get; set; }
        public string dateofanacalltopatient { get; set; }
        public string anafollowupactivity { get; set; }
        public string anafollowupdate { get; set; }
        public string anafollowoutcomeother { get; set; }
        /// <summary>
        /// advisedbytext travels beside advisedby, and problem and outcome have similar "other"
        /// text fields; nothing here requires the text when an id is set.
        /// </summary>
        public string advisedbytext { get; set; }
        public string daterequiredby { get; set; }
        public string issendsms { get; set; }
        public string dob { get; set; }
        public string isactivityassigned { get; set; }
        public string formpriority { get; set; }
        /// <summary>
        /// Unlike ActivityInput's task list, this list is never created by the class, so it stays
        /// null unless it is assigned.
        /// </summary>
        public List<string> hcpusers { get; set; }
        public string notifyusers { get; set; }
        public string followoutcomeother { get; set; }
        public string datevisitbooked { get; set; }
        public string requestor { get; set; }
        public string requestorid { get; set; }
        public string requestorposition { get; set; }
        public string requestortrustid { get; set; }
    }

    /// <summary>
    /// Returns only an activity id and a message code, with none of the date window fields that
    /// ActivityOutput carries.
    /// </summary>
    public class OutofhoursOutput : CommonDTO
    {
        public string activityid { get; set; }
        public string messagecode { get; set; }
       
    }
}

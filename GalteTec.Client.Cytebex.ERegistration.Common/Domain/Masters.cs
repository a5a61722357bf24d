/*
 * Master-data request and response. MasterInput carries only a token, and MasterOutput returns
 * every lookup list in one response. Each lookup holds an id and a name as strings. Some lookups
 * point to another list through an id member: ActivityType to ActivityMainType, ActivityTasks to
 * ActivityType, and ReasonForProblem to NatureofProblem, so one list can be filtered by a choice
 * made in another.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    /// <summary>
    /// Holds the same single token member as CommonInput, but is declared separately rather than
    /// derived from it.
    /// </summary>
    public class MasterInput
    {
        public String token { get; set; }
    }

    /// <summary>
    /// Member names such as activitysoruce and activityrecipientype are the public names callers
    /// use, so renaming one breaks every caller that reads it by that name.
    /// </summary>
    public class MasterOutput : CommonDTO
    {
        public List<ActivityLocation> activitylocation { get; set; }
        public List<ActivityStatus> activitystatus { get; set; }
        public List<ActivitySource> activitysoruce { get; set; }
        public List<ActivityRecipientType> activityrecipientype { get; set; }
        public List<ActivityType> activitytype { get; set; }
        public List<ActivityTasks> activitytasks { get; set; }
        public List<KPIReason> kpireason { get; set; }
        public List<ActivityReferral> activityreferral { get; set; }
        public List<ActivityCancellationBy> cancellationby { get; set; }
        public List<FollowupOutcome> followupoutcome { get; set; }
        public List<NatureofProblem> natureofproblem { get; set; }
        /// <summary>
        /// reasonforproblem starts empty like the other lists.
        /// </summary>
        public List<ReasonForProblem> reasonforproblem { get; set; }
        public List<PhoneCallOutCome> phonecalloutcome { get; set; }
        public List<FormPriority> formpriority { get; set; }
        public List<PatienTypes> patienttype { get; set; }
        public List<ActivityMainType> activitymaintype { get; set; }
        public List<HCPTrainingType> hcptrainingtype { get; set; }
        public List<FormTypes> formtype { get; set; }
        public List<JobTitles> jobtitle { get; set; }

        /// <summary>
        /// Starts every list empty so a response with no data serialises as empty arrays, not
        /// nulls.
        /// </summary>
        public MasterOutput()
        {
            activitylocation = new List<ActivityLocation>();
            activitystatus = new List<ActivityStatus>();
            activitysoruce = new List<ActivitySource>();
            activityrecipientype = new List<ActivityRecipientType>();
            activitytype = new List<ActivityType>();
            activitytasks = new List<ActivityTasks>();
            kpireason = new List<KPIReason>();
            activityreferral = new List<ActivityReferral>();
            cancellationby = new List<ActivityCancellationBy>();
            followupoutcome = new List<FollowupOutcome>();
            natureofproblem = new List<NatureofProblem>();
            reasonforproblem = new List<ReasonForProblem>();
            phonecalloutcome = new List<PhoneCallOutCome>();
            formpriority = new List<FormPriority>();
            patienttype = new List<PatienTypes>();
            activitymaintype = new List<ActivityMainType>();
            hcptrainingtype = new List<HCPTrainingType>();
            formtype = new List<FormTypes>();
            jobtitle = new List<JobTitles>();
        }

    }

    /// <summary>
    /// Location lookup; an activity's activitylocationid holds one of these ids.
    /// </summary>
    public class ActivityLocation
    {
        public String id { get; set; }
        public String name { get; set; }

    }

    public class FollowupOutcome
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class KPIReason
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    /// <summary>
    /// orderid is text, so sorting on it directly is lexical and puts "10" before "2"; parse it to
    /// a number to get display order.
    /// </summary>
    public class ActivityStatus
    {
        public String id { get; set; }
        public String name { get; set; }
        public String orderid { get; set; }
    }

    /// <summary>
    /// orderid is text here too, so the same sorting rule as ActivityStatus applies.
    /// </summary>
    public class ActivitySource
    {
        public String id { get; set; }
        public String name { get; set; }
        public String orderid { get; set; }
    }

    public class ActivityRecipientType
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    /// <summary>
    /// activitymaintypeid holds an ActivityMainType id, and activitymaintypename repeats that
    /// type's name so a row can be shown without a second lookup.
    /// </summary>
    public class ActivityType
    {
        public String id { get; set; }
        public String name { get; set; }
        public String activitymaintypeid { get; set; }
        public String activitymaintypename { get; set; }
    }

    /// <summary>
    /// activitytypeid holds an ActivityType id, so this list can be grouped or filtered by type;
    /// isfavourite is a text flag.
    /// </summary>
    public class ActivityTasks
    {
        public String id { get; set; }
        public String name { get; set; }
        public String activitytypeid { get; set; }
        public String isfavourite { get; set; }
    }

    public class ActivityReferral
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class NatureofProblem
    {
        public String id { get; set; }
        public String name { get; set; }

    }

    public class ActivityCancellationBy
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    /// <summary>
    /// natureofproblemid holds a NatureofProblem id and links each reason to one nature of problem.
    /// </summary>
    public class ReasonForProblem
    {
        public String id { get; set; }
        public String name { get; set; }
        public String natureofproblemid { get; set; }
    }

    public class PhoneCallOutCome
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class FormPriority
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class PatienTypes
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class ActivityMainType
    {
        public String id { get; set; }
        public String name { get; set; }
    }

    public class HCPTrainingType
    {
        public String id { get; set; }
        public String name { get; set; }
    }
    /// <summary>
    /// shortcode is a short text code kept next to the display name, and nurseformtypeid holds a
    /// further id as text.
    /// </summary>
    public class FormTypes
    {
        public String id { get; set; }
        public String name { get; set; }
        public String shortcode { get; set; }
        public String nurseformtypeid { get; set; }
    }

    /// <summary>
    /// Job title lookup with id, name and shortcode, all as text.
    /// </summary>
    public class JobTitles
    {
        public String id { get; set; }
        public String name { get; set; }
        public String shortcode { get; set; }
    }
}

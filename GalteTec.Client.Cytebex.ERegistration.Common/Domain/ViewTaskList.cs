/*
 * Full activity record for the task list, with nested patient details, task rows and several
 * related lists, plus the NewPatientRefferal and PatientInformation shapes for the referral and
 * patient parts. The constructor creates the nested object and all five lists, so code filling an
 * instance can add to them at once. Nearly every value is a string; only the two date filters are
 * typed.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class ViewTaskList
    {
        public string anaid { get; set; }
        public string userid { get; set; }
        public string role { get; set; }
        public string activityid { get; set; }
        public string activitysourceid { get; set; }
        public string activitysourcename { get; set; }
        public string activityrecipienttypid { get; set; }
        public string activityrecipienttypename { get; set; }
        public string activitytypeid { get; set; }
        public string activitytypename { get; set; }
        public string activitystatusid { get; set; }
        public string activitystatusname { get; set; }
        public string activityrecipientid { get; set; }
        public string activityrecipientname { get; set; }
        public string dob { get; set; }
        public string address { get; set; }
        public string postcode { get; set; }
        public string leavetask { get; set; }
        public string showtoday { get; set; }
        public string datefilter { get; set; }
        /// <summary>
        /// fromdatefilter and todatefilter are the only typed dates here, and null means no bound
        /// is set; daterequested and the other dates stay as text.
        /// </summary>
        public DateTime? fromdatefilter { get; set; }
        public DateTime? todatefilter { get; set; }
        public string daterequested { get; set; }
        public string dateacknowledged { get; set; }
        public string datevisitbooked { get; set; }
        public string datecompleted { get; set; }
        public string datevisitcompleted { get; set; }
        public string isactivitykpirelated { get; set; }
        public string reason { get; set; }
        public string requestor { get; set; }
        public string requestorposition { get; set; }
        public string requestorid { get; set; }
        public string requestortrustid { get; set; }
        public string daterequiredby { get; set; }
        public string receivinganaid { get; set; }
        public string totalvisittime { get; set; }
        public string iswithinkpitimeframe { get; set; }
        public string iscancelled { get; set; }
        public string cancellationby { get; set; }
        public string cancellationreason { get; set; }
        public string isweekendorbankholidayvisit { get; set; }
        public string isafridayvisit { get; set; }
        public string didnotattend { get; set; }
        public string isvisitwithin30daysofdischarge { get; set; }
        public string ishospitalreferralprevented { get; set; }
        public string traveltime { get; set; }
        public string datevisittimings { get; set; }
        public string filename { get; set; }
        public string activitylocationid { get; set; }
        public string activityreferralid { get; set; }
        public string statuscancellationby { get; set; }
        public string nmreason { get; set; }
        public string isoutofoffice { get; set; }
        public string locationothertext { get; set; }
        /// <summary>
        /// locationDetails is the only camel-case member here, so a case-sensitive mapper treats it
        /// as different from locationdetails.
        /// </summary>
        public string locationDetails { get; set; }
        public string additionalinfo { get; set; }
        /// <summary>
        /// activitytaskids is a single string, while activitytasklist holds task rows as objects;
        /// nothing in this type keeps the two in step.
        /// </summary>
        public string activitytaskids { get; set; }
        public string contractname { get; set; }
        /// <summary>
        /// The constructor creates patientinformation empty, so its members start null while the
        /// object itself does not.
        /// </summary>
        public PatientInformation patientinformation { get; set; }
        public List<ActivityTaslkList> activitytasklist { get; set; }
        public List<OutofHoursInput> outofhours { get; set; }
        public List<FormAssociationOutput> formlist { get; set; }
        /// <summary>
        /// TrainingRequests is Pascal case, unlike the members around it; code that binds by exact
        /// name must use that spelling.
        /// </summary>
        public List<HCPTrainingInput> TrainingRequests { get; set; }
        public List<NewPatientRefferal> newpatientrefferal { get; set; }

        /// <summary>
        /// Creating the nested object and lists here lets readers iterate without null checks, but
        /// any of them can still be set to null by a later assignment.
        /// </summary>
        public ViewTaskList()
        {
            patientinformation = new PatientInformation();
            activitytasklist = new List<ActivityTaslkList>();
            outofhours = new List<OutofHoursInput>();
            formlist = new List<FormAssociationOutput>();
            TrainingRequests = new List<HCPTrainingInput>();
            newpatientrefferal = new List<NewPatientRefferal>();
        }
    }

    /// <summary>
    /// Patient referral record with lower-case names. patientreferralid, activityid and patientid
    /// tie it to an activity and a patient, and flags such as tubecheck and devicechange are text
    /// without an Is prefix.
    /// </summary>
    public class NewPatientRefferal
    {
        public string patientreferralid { get; set; }
        public string activityid { get; set; }
        public string patientid { get; set; }
        public string feedproductname { get; set; }
        public string feedproductlist { get; set; }
        public string feedvolume24hrs { get; set; }
        public string feedrate24hrs { get; set; }
        /// <summary>
        /// "enternal" appears in three member names and must be spelled that way wherever these
        /// members are referenced.
        /// </summary>
        public string enternalfeedingtubeoption { get; set; }
        public string reasonforreferral { get; set; }
        public string enternalfeedingtubeactivity { get; set; }
        public string enternalfeedingtube { get; set; }
        public string tubetype { get; set; }
        public string tubemanufacturer { get; set; }
        public string tubesize { get; set; }
        public string tubesite { get; set; }
        public string dateinserted { get; set; }
        public string datetobeinserted { get; set; }
        public string typeofwater { get; set; }
        /// <summary>
        /// syringepolicy has no member of a matching name in ManagePatientReferralData.
        /// </summary>
        public string syringepolicy { get; set; }
        public string gravityfeeding { get; set; }
        public string bolusfeeding { get; set; }
        public string pumpfeeding { get; set; }
        public string gravitybolustrainingrequired { get; set; }
        public string pumptrainingrequired { get; set; }
        public string tubecaretrainingrequired { get; set; }
        public string npsaredflagadvicerequired { get; set; }
        public string stomasitecheck { get; set; }
        public string tubecheck { get; set; }
        public string reviewvisit { get; set; }
        public string troubleshootvisit { get; set; }
        public string troubleshootvisitfor { get; set; }
        public string devicechange { get; set; }
        public string firsttubechange { get; set; }
        public string newtubetype { get; set; }
        public string newtubemanufacturer { get; set; }
        public string newtubesize { get; set; }
        public string datechangerequired { get; set; }
        public string othercauseforpatientvisit { get; set; }
        public string additionalinfo { get; set; }
    }

    /// <summary>
    /// The patient an activity is for. Only string properties, because the data access code fills
    /// an empty one by setting every string property through reflection.
    /// </summary>
    public class PatientInformation
    {
        public string patientid { get; set; }
        public string name { get; set; }
        public string dob { get; set; }
        public string gender { get; set; }
        public string postcode { get; set; }
        public string phone { get; set; }
        public string addressline1 { get; set; }
        public string addressline2 { get; set; }
        public string addressline3 { get; set; }
        public string addresstown { get; set; }
        public string trustid { get; set; }
        public string patienttypeid { get; set; }
        /// <summary>
        /// nhsnumber and isnewnhsnumbersupported are both text, like the same pair on
        /// PatientResults.
        /// </summary>
        public string nhsnumber { get; set; }
        public string isnewnhsnumbersupported { get; set; }
        public string adultpaediatric { get; set; }
        /// <summary>
        /// formattedresult is display text stored next to the raw fields; no code in this type
        /// builds it from them, so it can disagree with them after they change.
        /// </summary>
        public string formattedresult { get; set; }
    }
}

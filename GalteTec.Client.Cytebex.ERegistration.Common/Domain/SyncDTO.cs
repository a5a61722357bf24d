/*
 * Batch sync shapes. A request holds two lists, new activities and existing ones. Each entry
 * carries an activity id and one slot for each of three activity kinds, reusing the create and
 * update input types. The reply keeps two lists of SyncArrayMessage, each holding a per-entry
 * status, message and date window.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class SyncDTO
    {

        public List<NewActivity> newactivities { get; set; }
        public List<OldActivity> oldactivities { get; set; }

        /// <summary>
        /// Creating both lists up front means a default-constructed request holds empty lists
        /// rather than nulls.
        /// </summary>
        public SyncDTO()
        {
            newactivities = new List<NewActivity>();
            oldactivities = new List<OldActivity>();
        }
    }

    public class NewActivity
    {
        /// <summary>
        /// All three slots are independent, so nothing here stops an entry from having none of them
        /// set, or more than one.
        /// </summary>
        public string activityid { get; set; }
        public ActivityInput createactivity  { get; set; }
        public OutofHoursInput outofhoursactivity  { get; set; }
        public HCPTrainingInput hcptraining { get; set; }
    }

    public class OldActivity
    {
        public string activityid { get; set; }
        public ActivityInput manageactivity { get; set; }
        public OutofHoursInput manageoutofhoursactivity { get; set; }
        public HCPTrainingInput managehcptraining { get; set; }
    }

    public class SyncOutput : CommonDTO
    {
        /// <summary>
        /// These reply lists are not created by the class, so they stay null until assigned.
        /// </summary>
        public List<SyncArrayMessage> newactivities { get; set; }
        public List<SyncArrayMessage> oldactivities { get; set; }
        public string messagecode { get; set; }
    }

    public class SyncArrayMessage 
    {
        public string id { get; set; }
        public string activityid { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string message { get; set; }
        public string startdate { get; set; }
        public string enddate { get; set; }
        public string nextavailablebusinessdate { get; set; }
        public string messagecode { get; set; }
    }
}

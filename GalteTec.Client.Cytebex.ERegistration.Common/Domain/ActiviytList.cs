/*
 * Request and response shapes for listing activities. The input filters by ANA id, status id and a
 * requested-date range, all as strings, and the output carries ViewTaskList rows.
 */
using System.Collections.Generic;

namespace  GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class ActivitylistInput
    {
        public string anaid { get; set; }
        public string activitystatusid { get; set; }
        public string daterequestedfrom { get; set; }
        public string daterequestedto { get; set; }
    }

    public class ActivitylistOutput : CommonDTO
    {
        public List<ViewTaskList> activities { get; set; }
        /// <summary>
        /// Starts with an empty list so callers can add rows without a null check.
        /// </summary>
        public ActivitylistOutput()
        {
            activities = new List<ViewTaskList>();
        }
    }
}

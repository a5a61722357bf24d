/*
 * Working hours for a trust and contract: a weekday and a weekend summary, plus a start and an end
 * string for each day from Monday to Sunday.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class WorkingHoursData : EntityBase
    {
       public String TrustId { get; set; }
       public String Contract { get; set; }
       public String WeekDayTime { get; set; }
       public String WeekEndTime { get; set; }
       /// <summary>
       /// Each day's times are free text. Nothing checks their format or that the end follows the
       /// start, and the summaries are not derived from them.
       /// </summary>
       public String MonStartTime { get; set; }
       public String MonEndTime { get; set; }
       public String TueStartTime { get; set; }
       public String TueEndTime{ get; set; }
       public String WedStartTime { get; set; }
       public String WedEndTime { get; set; }
       public String ThuStartTime { get; set; }
       public String ThuEndTime { get; set; }
       public String FriStartTime { get; set; }
       public String FriEndTime { get; set; }
       public String SatStartTime { get; set; }
       public String SatEndTime { get; set; }
       public String SunStartTime { get; set; }
       public String SunEndTime { get; set; }
       public String UserId { get; set; }

    }
}

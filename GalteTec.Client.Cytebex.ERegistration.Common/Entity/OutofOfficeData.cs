/*
 * A leave period for an ANA. startDate and endDate hold typed values while LeaveStart and LeaveEnd
 * hold text, and the class neither syncs them nor checks that the end follows the start.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;


namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class OutofOfficeData :EntityBase
    {
       public String LeaveId { get; set; }
       public String ANAId { get; set; }
       public String ANAName { get; set; }
       public DateTime startDate { get; set; }
       public DateTime endDate { get; set; }

       public String LeaveStart { get; set; }
       public String LeaveEnd { get; set; }
       public String Reason { get; set; }
       public String UserId { get; set; }
      

    }
}

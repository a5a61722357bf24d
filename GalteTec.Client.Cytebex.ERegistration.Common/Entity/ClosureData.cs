/*
 * Plain closure record: the period appears both as strings (ActivityYear, ActivityMonth) and as
 * ints (Year, Month), and nothing here keeps the two in step.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class ClosureData : EntityBase
    {
       public String ClosureId { get; set; }
       public String ActivityYear { get; set; }
       public String ActivityMonth { get; set; }
       public int Year { get; set; }
       public int Month { get; set; }
       public String UserId { get; set; }
       public String IsClosed { get; set; }
    }
}

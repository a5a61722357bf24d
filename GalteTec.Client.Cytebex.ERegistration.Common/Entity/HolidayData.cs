/*
 * A holiday entry with a Region, in which HolidayDateTime and HolidayDate both describe the day,
 * one typed and one as text, and nothing here keeps them equal.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;


namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class HolidayData : EntityBase
    {
       public String HolidayId { get; set; }
       public String HolidayName { get; set; }
       public DateTime HolidayDateTime { get; set; }
       public String HolidayDate { get; set; }
       public String Region { get; set; }
       public String UserId { get; set; }

    }
}

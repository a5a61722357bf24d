/*
 * SMS contact entry for an ANA: name and number as text, plus the owning UserId.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class SMSDet : EntityBase
    {
       public String ANAId { get; set; }
       public String Name { get; set; }
       public String SMSNumber { get; set; }
       public String UserId { get; set; }
    }
}

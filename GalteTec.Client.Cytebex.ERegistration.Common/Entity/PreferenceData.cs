/*
 * A per-ANA preference row linking an HCP and a mapped ANA, with access and alert switches that
 * default to false.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class PreferenceData : EntityBase   
    {
       public String ANAId { get; set; }
       public String HCPId { get; set; }
       public String MappingANAId { get; set; }
       public bool IsHCPHasViewTaskAccess { get; set; }
       public bool IsReceiveAlerts { get; set; }
       public String UserId { get; set; }
    }
}

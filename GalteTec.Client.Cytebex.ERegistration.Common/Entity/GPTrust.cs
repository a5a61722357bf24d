/*
 * Link row between a GP and a trust, carrying the trust name alongside; IsLinkedSugery is text,
 * not bool.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class GPTrust : EntityBase
    {
        public String GPId { get; set; }
        public String TrustId { get; set; }
        public String IsLinkedSugery { get; set; }
        public String TrustName { get; set; }
    }
}

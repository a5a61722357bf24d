/*
 * Lookup row for a trust access type, holding its id, short code and description as unchecked
 * strings.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class TrustAccessType : EntityBase
    {
        public String TrustAccessTypeId { get; set; }
        public String TrustAccessTypeShortcode { get; set; }
        public String TrustAccessTypeDescription { get; set; }
    }
}

/*
 * Lookup row for a quick tip: id, short code and description text, all strings with no validation.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemQuickTip : EntityBase
    {
        public String SystemQuickTipId { get; set; }
        public String SystemQuickTipShortcode { get; set; }
        public String SystemQuickTipDescription { get; set; }
    }
}

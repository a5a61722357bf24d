/*
 * An extra item attached to a nurse form through NurseFormId, naming its file format by id and
 * shortcode, with an int Sequence that defaults to 0.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseFormExtra : EntityBase
    {
        public String NurseFormExtraId { get; set; }
        public String NurseFormId { get; set; }
        public String NurseFormExtraAutoNumber { get; set; }
        public String FileFormatId { get; set; }
        public String FileFormatShortcode { get; set; }
        public int Sequence { get; set; }
    }
}

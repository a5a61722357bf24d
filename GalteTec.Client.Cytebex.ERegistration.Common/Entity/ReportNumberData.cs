/*
 * Monthly adult and paediatric counts for a trust and status, with Ref as a composite key.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ReportNumberData
    {
        /// <summary>
        /// Ref hands Status, Year and Month, in that order, to ConvertListToGenericDelimited with
        /// ":". int.ToString adds no padding, so Month 4 goes in as "4", not "04".
        /// </summary>
        public string Ref { get { return (new List<string> { Status, Year.ToString(), Month.ToString() }).ConvertListToGenericDelimited(":"); } }
        public string TrustId { get; set; }
        public string Status { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Adult { get; set; }
        public int Paediatric { get; set; }
        public int Total { get; set; }
    }
}

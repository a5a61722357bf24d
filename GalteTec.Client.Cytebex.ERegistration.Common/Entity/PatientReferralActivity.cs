/*
 * Header fields for a referral activity: who requested it, when it is needed, who receives it, and
 * KPI and out-of-office markers.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientReferralActivity : EntityBase
    {
        public string Requestor { get; set; }
        public string RequestorPosition { get; set; }
        public string requestorid { get; set; }
        public string requestortrustid { get; set; }
        public string DateRequiredBy { get; set; }
        public string ReceivingANAId { get; set; }
        public string ActivitySource { get; set; }
        public string ActivityRecipientType { get; set; }
        public string ActivityRecipientId { get; set; }
        public string ActivityType { get; set; }
        /// <summary>
        /// IsKPIRelated, IsWithinKPITimeFrame and IsOutOfOffice are strings rather than bools, so
        /// callers compare text, and an unset value is null rather than false.
        /// </summary>
        public string IsKPIRelated { get; set; }
        public string IsWithinKPITimeFrame { get; set; }
        public string KPIReason { get; set; }
        public string IsOutOfOffice { get; set; }
        public string ReasonForReferral { get; set; }
        public string AdditionalInfo { get; set; }
    }
}

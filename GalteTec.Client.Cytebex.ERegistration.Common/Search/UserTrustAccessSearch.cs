/*
 * User trust access search criteria: access record, trust, user, logged user and contract ids,
 * with nullable flags for patient access, report access and inclusion.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class UserTrustAccessSearch : SearchBase
    {
        public string UserTrustAccessId { get; set; }
        public string TrustId { get; set; }
        public string UserId { get; set; }
        public string LoggedUserId { get; set; }
        public string ContractId { get; set; }
        public bool? IsPatientAccessAllowed { get; set; }
        public bool? IsReportAccessAllowed { get; set; }
        public bool? IsIncluded { get; set; }
    }
}

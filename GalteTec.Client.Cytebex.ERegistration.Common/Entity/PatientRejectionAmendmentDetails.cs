/*
 * Plain record of one amendment or rejection step: a CRMReferenceId, the amendment date held as a
 * string, who processed and requested it, comment fields and a status.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientRejectionAmendmentDetails : EntityBase
    {
        #region properties

        public string CRMReferenceId { get; set; }

        public string AmendmentDate { get; set; }

        public string ProcessedBy { get; set; }

        public string ProcessedByComment { get; set; }

        public string ProcessedByCommentName { get; set; }

        public string RequestedBy { get; set; }
        public string Status { get; set; }

        #endregion properties
    }
}

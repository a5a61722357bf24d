/*
 * Nurse form search criteria. They include single-value and list forms for both form type and
 * priority type, nullable flags, day-count date range bounds, and paging and sort settings.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class NurseFormSearch : SearchBase
    {
        public string NurseFormId { get; set; }
        public string PatientHospitalNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AcknowledgedHcpId { get; set; }
        public string PatientId { get; set; }
        public string NurseFormTypeId { get; set; }
        /// <summary>
        /// This list form sits beside the single NurseFormTypeId, and both can be set at once. The
        /// same pairing exists for priority types.
        /// </summary>
        public List<string> NurseFormTypeIds { get; set; }
        public string NurseFormPriorityTypeId { get; set; }
        public List<string> NurseFormPriorityTypeIds { get; set; }
        public string TrustId { get; set; }
        public string ByAccessUserId { get; set; }
        public string DischargeReceivingHcpId { get; set; }
        public bool? IsTroubleshoot { get; set; }
        public bool? IsOutOfHours { get; set; }
        public bool? IsAcknowledged { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// The date bounds are integer day counts rather than dates, and they are nullable so
        /// either end can be left unset.
        /// </summary>
        public int? DateCreatedFromDaysAdd { get; set; }
        public int? DateCreatedToDaysAdd { get; set; }
        public bool? IsHcpDeleted { get; set; }
        /// <summary>
        /// Paging and sorting values travel with the criteria. The sort expression and direction
        /// are plain strings.
        /// </summary>
        public int? SearchDisplayPerPage { get; set; }
        public int? SearchCurrentPage { get; set; }
        public string SearchSortExpression { get; set; }
        public string SearchSortDirection { get; set; }
    }
}

/*
 * Patient search criteria, the largest of these classes. They cover free text and name fields,
 * status and type ids with list forms, and paired day-count range bounds for created, HCP-deleted
 * and submitted dates. They also hold paging and sorting settings and a date of birth split into
 * day, month and year. Every value-type property is nullable, so each filter can be left unset.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class PatientSearch : SearchBase
    {
        #region Properties

        public string SearchTerm { get; set; }
        public string CrmReference { get; set; }
        public string PatientHospitalNumber { get; set; }
        public string PatientId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string AddressPostcode { get; set; }
        public string HcpId { get; set; }
        public string DischargeReceivingHcpId { get; set; }
        public string PatientTypeId { get; set; }
        public string PatientStatusId { get; set; }
        public string PatientSubmissionStatusId { get; set; }
        public string Gender { get; set; }
        public string AdultPaediatric { get; set; }
        /// <summary>
        /// Each From/To pair holds integer day counts. There is one pair each for created,
        /// HCP-deleted and submitted dates.
        /// </summary>
        public int? DateCreatedFromDaysAdd { get; set; }
        public int? DateCreatedToDaysAdd { get; set; }
        public int? DateHcpDeletedFromDaysAdd { get; set; }
        public int? DateHcpDeletedToDaysAdd { get; set; }
        public int? DateSubmittedFromDaysAdd { get; set; }
        public int? DateSubmittedToDaysAdd { get; set; }
        public bool? IsHcpDeleted { get; set; }
        public bool? DischargeIsVatExemption { get; set; }
        public string DeletedByHcpId { get; set; }
        public string TrustId { get; set; }        
        public string ContractId { get; set; }
        /// <summary>
        /// These list forms sit alongside the single PatientTypeId and PatientSubmissionStatusId
        /// values.
        /// </summary>
        public List<string> PatientTypeList { get; set; }
        public bool? IncludePatientSubmissionStatusRejected { get; set; }
        public bool? IsCurrentOnly { get; set; }
        /// <summary>
        /// Measured in seconds, unlike the day-count range bounds above.
        /// </summary>
        public int? DateLastUpdatedInSeconds { get; set; }

        /// <summary>
        /// Page size and current page are nullable ints, so a search can be sent without paging
        /// values.
        /// </summary>
        public int? SearchDisplayPerPage { get; set; }
        public bool? IsDeleted { get; set; }
        public int? SearchCurrentPage { get; set; }
        public string SearchSortExpression { get; set; }
        public string SearchSortDirection { get; set; }
        public List<string> PatientSubmissionStatusList { get; set; }
        /// <summary>
        /// This flag is an int? rather than a bool?, unlike the other flags in this class.
        /// </summary>
        public int? PatientProductOnHold { get; set; }

        /// <summary>
        /// The date of birth parts are separate nullable ints, so a search can carry just a year,
        /// or a day and month, without a full date.
        /// </summary>
        public int? PatientDOBDay { get; set; }
        public int? PatientDOBMonth { get; set; }
        public int? PatientDOBYear { get; set; }

        public bool? IsIncludeDeceasedPatient { get; set; }

        #endregion
    }

}

/*
 * User search criteria. They cover identity, role, trust, hospital and contract filters, account
 * state flags, day-count ranges for submission and deletion, paging and sorting, and a list of
 * trust ids to exclude.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class UserSearch : SearchBase
    {
        public string SearchTerm { get; set; }
        /// <summary>
        /// LoggedUserId is kept separate from UserId and ExcludeUserId, so the caller's id and the
        /// searched user's id travel separately.
        /// </summary>
        public string LoggedUserId { get; set; }
        public string UserId { get; set; }
        public string ExcludeUserId { get; set; }
        public string TrustId { get; set; }
        public string HospitalId { get; set; }
        public string ContractId { get; set; }
        public string RoleId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Username { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// These two flags are plain bool, not bool?, so they default to false and cannot be left
        /// unset, unlike every other flag here.
        /// </summary>
        public bool IsAllowHcpSearchAll { get; set; }
        public bool IsANAHospitalSearch { get; set; }
        public bool? IsIncludeSecurity { get; set; }
        public bool? IsAccountLocked { get; set; }
        public bool? IsRegistrationComplete { get; set; }
        public bool? IsReceiveNurseFormAlert { get; set; }
        public bool? IsHasCrmReference { get; set; }
        public string UserSubmissionStatusId { get; set; }
        /// <summary>
        /// Counted in seconds, while the From/To pairs count days.
        /// </summary>
        public int? DateLastUpdatedInSeconds { get; set; }
        public int? DateSubmittedFromDaysAdd { get; set; }
        public int? DateSubmittedToDaysAdd { get; set; }

        /// <summary>
        /// Paging and sort settings match the PatientSearch ones in name and type.
        /// </summary>
        public int? SearchDisplayPerPage { get; set; }
        public int? SearchCurrentPage { get; set; }
        public string SearchSortExpression { get; set; }
        public string SearchSortDirection { get; set; }
        public List<string> ExcludeTrustIds { get; set; }
        public int? DateUserDeletedFromDaysAdd { get; set; }
        public int? DateUserDeletedToDaysAdd { get; set; }
        
        public bool? IsDeleted { get; set; }
    }
}

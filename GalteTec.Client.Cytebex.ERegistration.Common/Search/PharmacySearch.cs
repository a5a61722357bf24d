/*
 * Pharmacy search criteria with the same shape as GPSearch: id, free text, CrmReference, first,
 * last and full name, practice, town and a nullable active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class PharmacySearch : SearchBase
    {
        public string PharmacyId { get; set; }
        public string SearchText { get; set; }
        public string CrmReference { get; set; }
        public string PharmacyFirstName { get; set; }
        public string PharmacyLastName { get; set; }
        public string PharmacyName { get; set; }
        public string PharmacyPractice { get; set; }
        public string PharmacyAddressTown { get; set; }
        public bool? IsActive { get; set; }
    }
}

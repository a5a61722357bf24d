/*
 * Sold-to search criteria with the same fields as InvoiceAddressSearch under a different id name,
 * and three nullable flags that can each stay unset.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class SoldToSearch : SearchBase
    {        
        public string SoldToId { get; set; }
        public string TrustId { get; set; }
        public string DepartmentName { get; set; }
        public string OrganisationName { get; set; }
        public bool? IsCytebexFeedAddress { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsAssociatedWithTrust { get; set; }
    }
}

/*
 * Letter search criteria that filter by letter id, description, trust, contract and an optional
 * active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class LetterSearch : SearchBase
    {
        public string LetterId { get; set; }
        public string LetterDescription { get; set; }
        public string TrustId { get; set; }
        public string ContractId { get; set; }
        public bool? IsActive { get; set; }
    }
}

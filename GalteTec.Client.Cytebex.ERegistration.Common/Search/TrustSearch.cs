/*
 * Trust search criteria: free text, trust and contract ids, name, three nullable flags and a list
 * of trust ids to exclude.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class TrustSearch : SearchBase
    {
        public string SearchText { get; set; }
        public string TrustId { get; set; }
        public string ContractId { get; set; }
        public string TrustName { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsScottishTrust { get; set; }
        public bool? IsSetup { get; set; }
        public List<string> ExcludeTrustIds { get; set; }
    }
}

/*
 * Search criteria for ANA records: ids, free text, name and town fields, a discharge unit id and a
 * nullable IsActive that can stay unset.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class ANASearch : SearchBase
    {
        public string ANAId { get; set; }
        public string SearchText { get; set; }
        public string CrmReference { get; set; }
        public string ANAFirstName { get; set; }
        public string ANALastName { get; set; }
        public string ANAName { get; set; }
        public string ANAAddressTown { get; set; }
        public string DischargeUnitId { get; set; }
        public bool? IsActive { get; set; }
    }
}

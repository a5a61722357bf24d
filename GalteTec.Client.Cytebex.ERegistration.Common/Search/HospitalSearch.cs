/*
 * Carries hospital search criteria by id, free text, name and an optional active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class HospitalSearch : SearchBase
    {
        public string HospitalId { get; set; }
        public string SearchText { get; set; }
        public string HospitalName { get; set; }
        public bool? IsActive { get; set; }
    }
}

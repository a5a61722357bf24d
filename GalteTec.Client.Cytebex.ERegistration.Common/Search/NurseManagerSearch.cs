/*
 * Nurse manager search criteria by id, name and an optional active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class NurseManagerSearch : SearchBase
    {
        public string NurseManagerId { get; set; }        
        public string Name { get; set; }
        public bool? IsActive { get; set; }
    }
}

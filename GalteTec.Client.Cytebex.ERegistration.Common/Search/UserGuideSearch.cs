/*
 * User guide search criteria by guide id, description, file format id and an optional active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class UserGuideSearch : SearchBase
    {
        public string UserGuideId { get; set; }
        public string UserGuideDescription { get; set; }
        public string FileFormatId { get; set; }
        public bool? IsActive { get; set; }
    }
}

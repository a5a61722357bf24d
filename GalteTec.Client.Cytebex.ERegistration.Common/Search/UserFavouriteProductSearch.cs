/*
 * User favourite product search criteria by favourite id, product type, user and trust, with a
 * nullable IsIncluded flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class UserFavouriteProductSearch : SearchBase
    {
        public string UserFavouriteProductId { get; set; }
        public string ProductTypeId { get; set; }
        public string UserId { get; set; }
        public string TrustId { get; set; }
        public bool? IsIncluded { get; set; }
    }
}

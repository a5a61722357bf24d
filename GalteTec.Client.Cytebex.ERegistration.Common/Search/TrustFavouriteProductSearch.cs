/*
 * Trust favourite product search criteria: favourite id, product type, favourite type and trust
 * ids, with a nullable IsIncluded flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class TrustFavouriteProductSearch : SearchBase
    {
        public string TrustFavouriteProductId { get; set; }
        public string ProductTypeId { get; set; }
        public string FavouriteTypeId { get; set; }
        public string TrustId { get; set; }
        public bool? IsIncluded { get; set; }
    }
}

/*
 * Four favourite kinds valued 0 to 3, with UNAVAILABLE as default 0.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum FavouriteTypeEnum
    {
        UNAVAILABLE,
        FAVOURITE,
        FAVOURITEADULT,
        FAVOURITEPAEDIATRIC
    }
}

/*
 * Holds one favourite type record (id, short code and description) plus an IsExcludedForUser flag
 * that is false until set.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class FavouriteType : EntityBase
    {
        //Table fields 
        public string FavouriteTypeId { get; set; }
        public string FavouriteTypeShortcode { get; set; }
        public string FavouriteTypeDescription { get; set; }

        //value fields
        public bool IsExcludedForUser { get; set; }

        public FavouriteType()
        {

        }
    }
}

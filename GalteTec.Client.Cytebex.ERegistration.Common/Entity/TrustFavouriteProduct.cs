/*
 * Holds a product in a trust's favourites, with its product type, favourite type, and include and
 * delete flags. It also exposes a lazily computed flag for ancillary or plastic product types. The
 * flag is worked out once on first read and cached in a nullable field. ProductTypeShortcode must
 * therefore be set before IsAncillaryPlastic is first read.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class TrustFavouriteProduct : EntityBase
    {
        /// <summary>
        /// Null means not yet computed; after the first read it holds the result.
        /// </summary>
        private Nullable<bool> isAncillaryPlastic ;
        //Table fields 
        public string TrustFavouriteProductId { get; set; }
        public string TrustId { get; set; }
        public string ProductId { get; set; }
        public string ProductDescription { get; set; }
        public string ProductTypeId { get; set; }
        public string ProductTypeShortcode { get; set; }
        public bool IsAncillaryPlastic
        {
            get
            {
                if (!isAncillaryPlastic.HasValue)
                {
                    // Starts as false, so any shortcode other than the two enum member names
                    // caches false. This includes null and lower-case "ancillary", because enum
                    // ToString gives the exact member name and == is case-sensitive.
                    isAncillaryPlastic = false;
                    //check the product type value, for: 'ANCILLARY' or 'PLASTIC'
                    if (ProductTypeShortcode == ProductTypeEnum.ANCILLARY.ToString() ||
                        ProductTypeShortcode == ProductTypeEnum.PLASTIC.ToString())
                    {
                        isAncillaryPlastic = true;
                    }
                }
                return isAncillaryPlastic.Value ;
            }
        }
        public string FavouriteTypeId { get; set; }
        public string FavouriteTypeShortcode { get; set; }
        public bool IsIncluded { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsCytebexProduct { get; set; }

        public TrustFavouriteProduct()
        {

        }
    }
}

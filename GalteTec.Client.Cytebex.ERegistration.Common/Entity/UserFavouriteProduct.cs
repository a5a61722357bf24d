#region Using Directives

using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

#endregion

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// This class represents the UserFavouriteProduct class.
    /// </summary>
    public class UserFavouriteProduct : EntityBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the UserFavouriteProductId.
        /// </summary>
        /// <value>The UserFavouriteProductId.</value>
        public string UserFavouriteProductId { get; set; }

        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        /// <value>The UserId.</value>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the ProductId.
        /// </summary>
        /// <value>The ProductId.</value>
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or sets the Trust Id.
        /// </summary>
        /// <value>The Trust Id.</value>
        public string TrustId { get; set; }

        /// <summary>
        /// Gets or sets the ProductDescription.
        /// </summary>
        /// <value>The ProductDescription.</value>
        public string ProductDescription { get; set; }

        /// <summary>
        /// Gets or sets the ProductTypeId.
        /// </summary>
        /// <value>The ProductTypeId.</value>
        public string ProductTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ProductTypeShortcode.
        /// </summary>
        /// <value>The ProductTypeShortcode.</value>
        public string ProductTypeShortcode { get; set; }

        /// <summary>
        /// Gets or sets the FavouriteTypeId.
        /// </summary>
        /// <value>The FavouriteTypeId.</value>
        public string FavouriteTypeId { get; set; }

        /// <summary>
        /// Gets or sets the FavouriteTypeShortcode.
        /// </summary>
        /// <value>The FavouriteTypeShortcode.</value>
        public string FavouriteTypeShortcode { get; set; }

        /// <summary>
        /// Gets or sets the FavouriteTypeDescription.
        /// </summary>
        /// <value>The FavouriteTypeDescription.</value>
        public string FavouriteTypeDescription { get; set; }

        /// <summary>
        /// Gets or sets the IsIncluded flag.
        /// </summary>
        /// <value>The IsIncluded.</value>
        public bool IsIncluded { get; set; }

        /// <summary>
        /// Gets or sets the IsDeleted flag.
        /// </summary>
        /// <value>The IsDeleted.</value>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the IsInherited flag.
        /// </summary>
        /// <value>The IsInherited.</value>
        public bool IsInherited { get; set; }

        #endregion
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for ProductCategory.
    /// </summary>
    public class ProductCategory : EntityBase
    {
        #region Properties
        /// <summary>
        /// Gets/sets the ProductCategoryId value.
        /// </summary>
        public string ProductCategoryId { get; set; }

        /// <summary>
        /// Gets/sets the ProductTypeId value.
        /// </summary>
        public string ProductTypeId { get; set; }

        /// <summary>
        /// Gets/sets the ProductCategoryShortcode value.
        /// </summary>
        public string ProductCategoryShortcode { get; set; }

        /// <summary>
        /// Gets/sets the ProductCategoryDescription value.
        /// </summary>
        public string ProductCategoryDescription { get; set; }

        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }
        #endregion
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for ProductSubCategory.
    /// </summary>
    public class ProductSubCategory : EntityBase
    {
        #region Properties
        /// <summary>
        /// Gets/sets the ProductSubCategoryId value.
        /// </summary>
        public string ProductSubCategoryId { get; set; }

        

        /// <summary>
        /// Gets/sets the ProductCategoryId value.
        /// </summary>
        public string ProductCategoryId { get; set; }

        /// <summary>
        /// Gets/sets the ProductSubCategoryShortcode value.
        /// </summary>
        public string ProductSubCategoryShortcode { get; set; }

        /// <summary>
        /// Gets/sets the ProductSubCategoryDescription value.
        /// </summary>
        public string ProductSubCategoryDescription { get; set; }

        /// <summary>
        /// Gets/sets the ProductTypeId value.
        /// </summary>
        public string ProductTypeId { get; set; }


        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }
        #endregion
    }
}

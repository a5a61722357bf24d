namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for ProductFrequencyType.
    /// </summary>
    public class ProductFrequencyType : EntityBase
    {
        #region Properties
        /// <summary>
        /// Gets/sets the ProductFrequencyTypeId value.
        /// </summary>
        public string ProductFrequencyTypeId { get; set; }

        /// <summary>
        /// Gets/sets the ProductFrequencyTypeShortcode value.
        /// </summary>
        public string ProductFrequencyTypeShortcode { get; set; }

        /// <summary>
        /// Gets/sets the ProductFrequencyTypeDescription value.
        /// </summary>
        public string ProductFrequencyTypeDescription { get; set; }

        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }

        /// <summary>
        /// Gets the SequenceNo value.
        /// </summary>
        public int SequenceNo { get; set; }
        #endregion
    }
}

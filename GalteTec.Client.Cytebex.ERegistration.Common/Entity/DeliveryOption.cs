namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for DeliveryOption.
    /// </summary>
    public class DeliveryOption : EntityBase
    {
       #region Properties
        /// <summary>
        /// Gets/sets the DeliveryOptionId value.
        /// </summary>
        public string DeliveryOptionId { get; set; }

        /// <summary>
        /// Gets/sets the DeliveryOptionShortcode value.
        /// </summary>
        public string DeliveryOptionShortcode { get; set; }

        /// <summary>
        /// Gets/sets the DeliveryOptionDescription value.
        /// </summary>
        public string DeliveryOptionDescription { get; set; }

        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }

        /// <summary>
        /// Gets/sets the DeliveryOptionNotes value.
        /// </summary>
        public string DeliveryOptionNotes { get; set; }

        /// <summary>
        /// Gets/sets the IsDeleted value.
        /// </summary>
        public bool IsDeleted { get; set; }
        #endregion
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for DispensingOption.
    /// </summary>
    public class DispensingOption : EntityBase
    {
        #region Properties
        /// <summary>
        /// Gets/sets the DispensingOptionId value.
        /// </summary>
        public string DispensingOptionId { get; set; }

        /// <summary>
        /// Gets/sets the DispensingOptionShortcode value.
        /// </summary>
        public string DispensingOptionShortcode { get; set; }

        /// <summary>
        /// Gets/sets the DispensingOptionDescription value.
        /// </summary>
        public string DispensingOptionDescription { get; set; }

        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }

        /// <summary>
        /// Gets/sets the IsSystemRecord value.
        /// </summary>
        public bool IsSystemRecord { get; set; }
        #endregion
    }
}

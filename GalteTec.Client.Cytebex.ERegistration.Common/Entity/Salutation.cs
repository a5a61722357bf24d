namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for Salutation.
    /// </summary>
    public class Salutation : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets/sets the SalutationId value.
        /// </summary>
        public string SalutationId { get; set; }

        /// <summary>
        /// Gets/sets the SalutationShortcode value.
        /// </summary>
        public string SalutationShortcode { get; set; }        

        /// <summary>
        /// Gets/sets the SalutationDescription value.
        /// </summary>
        public string SalutationDescription { get; set; }

        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public string CrmReference { get; set; }
        #endregion
    }
}

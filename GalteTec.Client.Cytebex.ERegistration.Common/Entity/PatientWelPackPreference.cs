namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A pack preference lookup linked to the CRM through CrmReference.
    /// </summary>
    public class PatientWelPackPreference : EntityBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the pack preference id.
        /// </summary>
        /// <value>The pack preference id.</value>
        public string PackPreferenceId { get; set; }

        public string CrmReference { get; set; }

        /// <summary>
        /// Gets or sets the pack preference short code.
        /// </summary>
        /// <value>The pack preference short code</value>
        public string PackPreferenceShortCode { get; set; }

        /// <summary>
        /// Gets or sets the pack preference description.
        /// </summary>
        /// <value>The pack preference description.</value>
        public string PackPreferenceDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pack preference deleted.
        /// </summary>
        /// <value><c>true</c> if this instance is pack preference deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleted { get; set; }

        #endregion properties
    }
}

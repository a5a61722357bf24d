namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for Language.
    /// </summary>
    public class Language : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets/sets the LanguageId value.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets/sets the LanguageShortcode value.
        /// </summary>
        public string LanguageShortcode { get; set; }        

        /// <summary>
        /// Gets/sets the LanguageDescription value.
        /// </summary>
        public string LanguageDescription { get; set; }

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

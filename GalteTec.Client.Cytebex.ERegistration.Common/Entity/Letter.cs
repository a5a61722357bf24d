namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for Letter.
    /// </summary>
    public class Letter : EntityBase
    {
        #region "Properties"
        /// <summary>
        /// Gets/sets the LetterId value.
        /// </summary>
        public string LetterId { get; set; }

        /// <summary>
        /// Gets/sets the LetterTemplateAutoNumber value.
        /// </summary>
        public string LetterTemplateAutoNumber { get; set; }

        /// <summary>
        /// Gets/sets the LetterDescription value.
        /// </summary>
        public string LetterDescription { get; set; }

        /// <summary>
        /// Gets/sets the ContractId value.
        /// </summary>
        public string ContractId { get; set; }

        /// <summary>
        /// Gets/sets the Contract Name.
        /// </summary>
        public string ContractName { get; set; }

        /// <summary>
        /// Gets/sets the TrustCount.
        /// </summary>
        public int TrustCount { get; set; }
        #endregion

        #region Members
        /// <summary>
        /// Gets the TrustIds list value.
        /// </summary>
        public System.Collections.Generic.List<string> TrustIds = new System.Collections.Generic.List<string>();
        #endregion

    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for LetterTag.
    /// </summary>
    public class LetterTag : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets/sets the LetterTagId value.
        /// </summary>
        public string LetterTagId { get; set; }

        /// <summary>
        /// Gets/sets the LetterTagShortcode value.
        /// </summary>
        public string LetterTagShortcode { get; set; }

        /// <summary>
        /// Gets/sets the LetterTagDescription value.
        /// </summary>
        public string LetterTagDescription { get; set; }       

        /// <summary>
        /// Gets/sets the LetterTagCategoryId value.
        /// </summary>
        public string LetterTagCategoryId { get; set; }

        /// <summary>
        /// Gets/sets the LetterTagCategoryShortcode value.
        /// </summary>
        public string LetterTagCategoryShortcode { get; set; }

        /// <summary>
        /// Gets/sets the LetterTagCategoryDescription value.
        /// </summary>
        public string LetterTagCategoryDescription { get; set; }

        #endregion
    }
}

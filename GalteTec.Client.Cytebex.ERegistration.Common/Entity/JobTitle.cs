namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for JobTitle.
    /// </summary>
    public class JobTitle : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets/sets the JobTitleId value.
        /// </summary>
        public string JobTitleId { get; set; }

        /// <summary>
        /// Gets/sets the JobTitleShortcode value.
        /// </summary>
        public string JobTitleShortcode { get; set; }        

        /// <summary>
        /// Gets/sets the JobTitleDescription value.
        /// </summary>
        public string JobTitleDescription { get; set; }

        /// <summary>
        /// Gets/sets the IsSystemRecord value.
        /// </summary>
        public bool IsSystemRecord { get; set; }
        #endregion
    }
}

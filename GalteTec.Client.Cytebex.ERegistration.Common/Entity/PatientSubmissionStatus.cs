namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for PatientSubmissionStatus.
    /// </summary>
    public class PatientSubmissionStatus : EntityBase
    {
        #region "Properties"
        /// <summary>
        /// Gets/sets the PatientSubmissionStatusId value.
        /// </summary>
        public string PatientSubmissionStatusId { get; set; }

        /// <summary>
        /// Gets/sets the PatientSubmissionStatusShortcode value.
        /// </summary>
        public string PatientSubmissionStatusShortcode { get; set; }

        /// <summary>
        /// Gets/sets the PatientSubmissionStatusDescription value.
        /// </summary>
        public string PatientSubmissionStatusDescription { get; set; }
        #endregion
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumPatientSubmissionStatus
    {
        /// <summary>
        /// Implicit values 0 to 7. Reordering changes any stored numbers.
        /// </summary>
        SUBMITTED,
        ACTIVE,
        REJECTED,
        SAVEDNOTSUBMITTED,
        INACTIVE,
        NEW,
        TRANSFERINCOMPLETE,
        SUBMISSION
    }
}

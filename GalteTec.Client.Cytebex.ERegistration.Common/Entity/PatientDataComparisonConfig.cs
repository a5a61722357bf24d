namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Which parts of the patient data comparison are shown for a submission status; IsActive comes
    /// from EntityBase.
    /// </summary>
    public class PatientDataComparisonConfig : EntityBase
    {
        //Table fields 
        public string PatientDataComparisonConfigId { get; set; }
        public string PatientSubmissionStatusId { get; set; }
        public bool IsEnabledComparison { get; set; }
        public bool IsShowPatientDetails { get; set; }
        public bool IsShowRegistrationInfo { get; set; }
        public bool IsShowAddtnAddresses { get; set; }
        public bool IsShowFeeds { get; set; }
        public bool IsShowPlasticsAncillaries { get; set; }

        public PatientDataComparisonConfig()
        {

        }
    }
}

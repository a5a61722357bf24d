using System;
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A patient product that has not yet been passed on to the customer-relationship system,
    /// together with the patient, trust and clinician details needed to follow it up.
    /// </summary>
    public class CRMNotSyncedPatientProduct : EntityBase
    {
        #region Properties

        /// <summary>
        /// Identifies the patient product record that is still waiting to be passed on.
        /// </summary>
        public string PatientProductId { get; set; }
        /// <summary>
        // Gets or sets the PatientHospitalNumber.
        /// </summary>
        public string PatientHospitalNumber { get; set; }
        /// <summary>
        // Gets or sets the PatientName.
        /// </summary>
        public string PatientName { get; set; }
        /// <summary>
        // Gets or sets the ProductDescription.
        /// </summary>
        public string ProductDescription { get; set; }
        /// <summary>
        // Gets or sets the crmReference.
        /// </summary>
        public string crmReference { get; set; }
        /// <summary>
        // Gets or sets the PatientId.
        /// </summary>
        public string PatientId { get; set; }
        /// <summary>
        // Gets or sets the PatientSubmissionStatusDescription.
        /// </summary>
        public string PatientSubmissionStatusDescription { get; set; }
        /// <summary>
        // Gets or sets the TrustName.
        /// </summary>
        public string TrustName { get; set; }
        /// <summary>
        // Gets or sets the HCPName.
        /// </summary>
        public string HCPName { get; set; }
        /// <summary>
        // Gets or sets the HCPEMail.
        /// </summary>
        public string HCPEMail { get; set; }
        /// <summary>
        // Gets or sets the PatientModifiedBy.
        /// </summary>
        public string PatientModifiedBy { get; set; }
        /// <summary>
        // Gets or sets the ModifiedDate.
        /// </summary>
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        // Gets or sets the PatientStatus.
        /// </summary>
        public string PatientStatus { get; set; }
        /// <summary>
        // Gets or sets the PatientTrustName.
        /// </summary>
        public string PatientTrustName { get; set; }

        /// <summary>
        // Gets or sets the UserName.
        /// </summary>
        public string UserName { get; set; }

        #endregion

    }
}

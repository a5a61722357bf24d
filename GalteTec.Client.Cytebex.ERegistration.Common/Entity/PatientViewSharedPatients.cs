using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A patient seen through a share with a clinician and trust, with the access level granted.
    /// </summary>
    [Serializable]
    public class PatientViewSharedPatients : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the patient share id.
        /// </summary>
        /// <value>The patient share id.</value>
        public string PatientShareId { get; set; }

        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        /// <value>The patient id.</value>
        public string PatientId { get; set; }

        /// <summary>
        /// Gets or sets the hcp trust.
        /// </summary>
        /// <value>The hcp trust.</value>
        public string HcpTrustId { get; set; }

        /// <summary>
        /// Gets or sets the hcp user.
        /// </summary>
        /// <value>The hcp user.</value>
        public string HcpId { get; set; }

        /// <summary>
        /// Gets or sets the hcp trust name.
        /// </summary>
        /// <value>The hcp trust name.</value>
        public string HcpTrustName { get; set; }

        /// <summary>
        /// Gets or sets the trust access type shortcode.
        /// </summary>
        /// <value>The trust access type shortcode.</value>
        public string TrustAccessTypeShortCode { get; set; }

        /// <summary>
        /// Gets or sets the trust access type id.
        /// </summary>
        /// <value>The trust access type id.</value>
        public string TrustAccessTypeId { get; set; }

        /// <summary>
        /// Gets or sets the shared start date.
        /// </summary>
        /// <value>The shared start date.</value>
        public string ShareStartDate { get; set; }

        /// <summary>
        /// Gets or sets the trust access type description.
        /// </summary>
        /// <value>The trust access type description.</value>
        public string TrustAccessTypeDescription { get; set; }

        /// <summary>
        /// Gets or sets the patient hospital number.
        /// </summary>
        /// <value>The patient hospital number.</value>
        public string PatientHospitalNumber { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>The date of birth.</value>
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the contact number.
        /// </summary>
        /// <value>The contact number.</value>
        public string ContactNumber { get; set; }

        /// <summary>
        /// Gets or sets the patient submission status id.
        /// </summary>
        /// <value>The patient submission status id.</value>
        public string PatientSubmissionStatusId { get; set; }

        /// <summary>
        /// Gets or sets the patient submission status description.
        /// </summary>
        /// <value>The patient submission status description.</value>
        public string PatientSubmissionStatusDescription { get; set; }

        /// <summary>
        /// The two known short codes get fixed wording, and any other code falls back to the stored
        /// description. The match is exact and case-sensitive, so "patientonly" uses the fallback.
        /// </summary>
        public string ShareAccessTypeDescription
        {
            get 
            {
                string shareaccesstypedesc = string.Empty;

                if (TrustAccessTypeShortCode == "PATIENTREADONLY")
                {
                    shareaccesstypedesc = "Read only access";
                }
                else if (TrustAccessTypeShortCode == "PATIENTONLY")
                {
                    shareaccesstypedesc = "Read and write access";
                }
                else
                {
                    shareaccesstypedesc = TrustAccessTypeDescription;
                }
                return shareaccesstypedesc; 
            }
        }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture, so the stored text must be in a form
        /// that culture reads. Bad text throws FormatException. Null or empty gives "". For
        /// example, 2014-03-05 14:07:33 gives "05/03/2014 14:07".
        /// </summary>
        public string ShareStartDateWithoutSecs
        {
            get 
            {
                string sharestartdate = string.Empty;

                if (!string.IsNullOrEmpty(ShareStartDate))
                {
                    sharestartdate = Convert.ToDateTime(ShareStartDate.ToString()).ToString("dd/MM/yyyy HH:mm");
                }

                return sharestartdate;
            }
        }

        #endregion Properties
    }
}

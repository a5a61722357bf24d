using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A patient moved between a referring and a managing clinician and trust, with the state of
    /// the transfer.
    /// </summary>
    public class PatientTransfer : EntityBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the patient transfer id.
        /// </summary>
        /// <value>The patient transfer id.</value>
        public string PatientTransferId { get; set; }

        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        /// <value>The patient id.</value>
        public string PatientId { get; set; }

        /// <summary>
        /// Gets or sets NHS Chi number.
        /// </summary>
        /// <value>NHSCHINumber.</value>
        public string NHSCHINumber { get; set; }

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
        /// Gets or sets the referring trust name.
        /// </summary>
        /// <value>The referring trust name.</value>
        public string ReferringTrustName { get; set; }

        /// <summary>
        /// Gets or sets the referring hcp firstname.
        /// </summary>
        /// <value>The referring hcp firstname.</value>
        public string ReferringHCPFirstName { get; set; }

        /// <summary>
        /// Gets or sets the referring hcp lastname.
        /// </summary>
        /// <value>The referring hcp lastname.</value>
        public string ReferringHCPLastName { get; set; }

        /// <summary>
        /// Gets the referring HCP full name.
        /// </summary>
        /// <value>The referring HCP full name.</value>
        public string ReferringHCPFullName
        {
            // Null names count as empty, so an unset referring clinician gives " ".
            get { return ReferringHCPFirstName + " " + ReferringHCPLastName; }
        }

        /// <summary>
        /// Gets or sets the managing trust name.
        /// </summary>
        /// <value>The managing trust name.</value>
        public string ManagingTrustName { get; set; }

        /// <summary>
        /// Gets or sets the managing hcp firstname.
        /// </summary>
        /// <value>The managing hcp firstname.</value>
        public string ManagingHCPFirstName { get; set; }

        /// <summary>
        /// Gets or sets the managing hcp lastname.
        /// </summary>
        /// <value>The managing hcp lastname.</value>
        public string ManagingHCPLastName { get; set; }

        /// <summary>
        /// Gets the managing HCP full name.
        /// </summary>
        /// <value>The managing HCP full name.</value>
        public string ManagingHCPFullName
        {
            // Null names count as empty, so an unset managing clinician gives " ".
            get { return ManagingHCPFirstName + " " + ManagingHCPLastName; }
        }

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
        /// Gets or sets the Date of Transfer.
        /// </summary>
        /// <value>The DateOfTransfer.</value>
        public string DateOfTransfer { get; set; }

        /// <summary>
        /// Gets or sets the Patient Submission Status.
        /// </summary>
        /// <value>The PatientSubmissionStatusDescription.</value>
        public string PatientSubmissionStatusDescription { get; set; }

        public bool IsTransferCycleCompleted { get; set; }

        /// <summary>
        /// The text shown depends only on IsTransferCycleCompleted: true gives "Completed".
        /// </summary>
        public string TransferCycleStatusAsString
        {
            get
            {
                if (IsTransferCycleCompleted)
                {
                    return "Completed";
                }
                else
                {
                    return "Pending";
                }
            }
        }

        /// <summary>
        /// Parsing uses the current culture, and unparsable text throws FormatException. Null or
        /// empty gives "". Seconds are dropped, as in "05/03/2014 14:07".
        /// </summary>
        public string DateofTransferWithoutSecs
        {
            get
            {
                string dateoftransfer = string.Empty;
                if (!string.IsNullOrEmpty(DateOfTransfer))
                {
                    dateoftransfer = Convert.ToDateTime(DateOfTransfer.ToString()).ToString("dd/MM/yyyy HH:mm");
                }
                return dateoftransfer;
            }
        }

        public string ManagingHCPTelephone { get; set; }

        public string ManagingHCPEmailAddress { get; set; }

        #endregion properties
    }
}

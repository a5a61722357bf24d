using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Share details between a patient and a clinician, including the clinician's base address and
    /// the access granted.
    /// </summary>
    [Serializable]
    public class PatientShare : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the patient share id.
        /// </summary>
        /// <value>The patient share id.</value>
        public string PatientShareId { get; set; }

        /// <summary>
        /// Gets or sets the hcp search term.
        /// </summary>
        /// <value>The hcp search term.</value>
        public string HCPSearchTerm { get; set; }

        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        /// <value>The patient id.</value>
        public string PatientId { get; set; }

        /// <summary>
        /// Gets or sets the hcp user.
        /// </summary>
        /// <value>The hcp user.</value>
        public string HcpId { get; set; }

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
        /// Gets the hcp name.
        /// </summary>
        /// <value>The hcp name.</value>
        public string HcpName
        {
            // Null names count as empty, so with both unset this returns " ".
            get { return FirstName + " " + LastName; }
        }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the trust id.
        /// </summary>
        /// <value>The trust id.</value>
        public string TrustId { get; set; }

        /// <summary>
        /// Gets or sets the name of the trust.
        /// </summary>
        /// <value>The name of the trust.</value>
        public string CoreTrustName { get; set; }

        /// <summary>
        /// Gets or sets the address line1.
        /// </summary>
        /// <value>The address line1.</value>
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the address line2.
        /// </summary>
        /// <value>The address line2.</value>
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the address line3.
        /// </summary>
        /// <value>The address line3.</value>
        public string AddressLine3 { get; set; }

        /// <summary>
        /// Gets or sets the address town.
        /// </summary>
        /// <value>The address town.</value>
        public string AddressTown { get; set; }

        /// <summary>
        /// Gets or sets the address post code.
        /// </summary>
        /// <value>The address post code.</value>
        public string AddressPostCode { get; set; }

        /// <summary>
        /// Gets the base location.
        /// </summary>
        /// <value>The base location.</value>
        public string BaseLocation
        {
            // Empty or null parts still leave their separators. For example, with only line 1 "1
            // High St", town "Leeds" and postcode "LS1" set, this gives "1 High St, , , Leeds
            // ,LS1". The space sits before the comma that comes before the postcode.
            get { return AddressLine1 + ", " + AddressLine2 + ", " + AddressLine3 + ", " + AddressTown + " ," + AddressPostCode; }
        }

        /// <summary>
        /// Gets or sets the trust access type id.
        /// </summary>
        /// <value>The trust access type id.</value>
        public string TrustAccessTypeId { get; set; }

        /// <summary>
        /// Gets or sets the trust access type shortcode.
        /// </summary>
        /// <value>The trust access type shortcode.</value>
        public string TrustAccessTypeShortcode { get; set; }

        /// <summary>
        /// Gets or sets the trust access type description.
        /// </summary>
        /// <value>The trust access type description.</value>
        public string TrustAccessTypeDescription { get; set; }

        /// <summary>
        /// Gets or sets the trust access.
        /// </summary>
        /// <value>The trust access.</value>
        public string TrustAccess { get; set; }

        /// <summary>
        /// Gets or sets the access level.
        /// </summary>
        /// <value>The access level.</value>
        public string AccessLevel { get; set; }

        /// <summary>
        /// Gets or sets the logged user id.
        /// </summary>
        /// <value>The logged user id.</value>
        public string LoggedUserId { get; set; }

        /// <summary>
        /// Gets or sets the shared start date.
        /// </summary>
        /// <value>The shared start date.</value>
        public string ShareStartDate { get; set; }

        /// <summary>
        /// Gets or sets the shared end date.
        /// </summary>
        /// <value>The shared end date.</value>
        public string ShareEndDate { get; set; }

        /// <summary>
        /// Gets or sets the telephone number.
        /// </summary>
        /// <value>The telephone number.</value>
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the mobile number.
        /// </summary>
        /// <value>The mobile number.</value>
        public string MobileNumber { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        public string RoleId { get; set; }

        /// <summary>
        /// This mirrors PatientViewSharedPatients, but reads the property spelled
        /// TrustAccessTypeShortcode. Known codes are matched exactly, and others use the stored
        /// description.
        /// </summary>
        public string ShareAccessTypeDescription
        {
            get 
            {
                string shareaccesstypedesc = string.Empty;

                if (TrustAccessTypeShortcode == "PATIENTREADONLY")
                {
                    shareaccesstypedesc = "Read only access";
                }
                else if (TrustAccessTypeShortcode == "PATIENTONLY")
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

        #endregion Properties
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A named contact with email, telephone and CRM reference. IsSystemRecord flags rows that the
    /// system supplies.
    /// </summary>
    public class ANA : EntityBase
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ANAId
        /// </summary>
        /// <value>ANAId</value>
        public string ANAId { get; set; }

        /// <summary>
        /// Gets or sets the FirstName
        /// </summary>
        /// <value>The FirstName</value>
        public string ANAFirstName { get; set; }

        /// <summary>
        /// Gets or sets the LastName
        /// </summary>
        /// <value>The LastName</value>
        public string ANALastName { get; set; }

        /// <summary>
        /// Gets ANAName
        /// </summary>
        /// <value>ANAName</value>
        public string ANAName
        {
            // Null names count as empty, so with both unset this gives " ".
            get { return ANAFirstName + " " + ANALastName; }
        }

        /// <summary>
        /// Gets or sets the Email address.
        /// </summary>
        /// <value>The Email address</value>
        public string ANAEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the telephone number.
        /// </summary>
        /// <value>The telephone number.</value>
        public string ANATelephoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the crm reference.
        /// </summary>
        /// <value>The crm reference.</value>
        public string CrmReference { get; set; }

        /// <summary>
        /// Gets or sets the Is System Record
        /// </summary>
        /// <value>The IsSystemRecord</value>
        public bool IsSystemRecord { get; set; }
        #endregion Properties
    }
}

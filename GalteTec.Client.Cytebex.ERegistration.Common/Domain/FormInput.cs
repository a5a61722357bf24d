namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    /// <summary>
    /// This class represents the Form input class.
    /// </summary>
    public class FormInput
    {
        #region Public Properties
        #region patient details
        /// <summary>
        /// Gets or Sets PatientId
        /// </summary>
        public string patientid { get; set; }

        /// <summary>
        /// Gets or Sets patient first name
        /// </summary>
        public string patientfirstname { get; set; }

        /// <summary>
        /// Gets or Sets patient last name
        /// </summary>
        public string patientlastname { get; set; }

        /// <summary>
        /// Gets or Sets patient name
        /// </summary>
        public string patientname { get; set; }

        /// <summary>
        /// Gets or Sets patient gender
        /// </summary>
        public string gender { get; set; }

        /// <summary>
        /// Gets or Sets patient date of birth
        /// </summary>
        public string dob { get; set; }

        /// <summary>
        /// Gets or Sets patient address line1
        /// </summary>
        public string addressline1 { get; set; }

        /// <summary>
        /// Gets or Sets patient address line2
        /// </summary>
        public string addressline2 { get; set; }

        /// <summary>
        /// Gets or Sets patient address line 3
        /// </summary>
        public string addressline3 { get; set; }

        /// <summary>
        /// Gets or Sets patient address town
        /// </summary>
        public string addresstown { get; set; }

        /// <summary>
        /// Gets or Sets patient complete address
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// Gets or Sets patient NHS number
        /// </summary>
        public string nhsnumber { get; set; }

        /// <summary>
        /// Gets or Sets patient post code
        /// </summary>
        public string postcode { get; set; }

        /// <summary>
        /// Gets or Sets patient contact number
        /// </summary>
        public string contactnumber { get; set; }

        /// <summary>
        /// Gets or Sets patient mobile no.
        /// </summary>
        public string mobilenumber { get; set; }

        /// <summary>
        /// Gets or Sets the trustid
        /// </summary>
        public string trustid { get; set; }

        /// <summary>
        /// Gets or Sets trust name
        /// </summary>
        public string trustname { get; set; }
        #endregion

        #region HCP details
        /// <summary>
        /// Gets or sets whether the HCP is deleted or not
        /// </summary>
        public bool Ishcpdeleted { get; set; }

        /// <summary>
        /// hcp first name
        /// </summary>
        public string hcpfirstname { get; set; }

        /// <summary>
        /// hcp last name
        /// </summary>
        public string hcplastname { get; set; }

        /// <summary>
        /// hcp name
        /// </summary>
        public string hcpname { get; set; }

        /// <summary>
        /// date of visit completed
        /// </summary>
        public string datevisitcompleted { get; set; }

        /// <summary>
        /// Time of visit
        /// </summary>
        public string timeofvisit { get; set; }

        /// <summary>
        /// date of referral
        /// </summary>
        public string referraldate { get; set; }

        /// <summary>
        /// time of referral
        /// </summary>
        public string referraltime { get; set; }

        /// <summary>
        /// required by date
        /// </summary>
        public string requiredbydate { get; set; }

        /// <summary>
        /// required by time
        /// </summary>
        public string requiredbytime { get; set; }

        /// <summary>
        /// Job title
        /// </summary>
        public string jobtitle { get; set; }

        /// <summary>
        /// adult or paediatric flag
        /// </summary>
        public string adultorpaediatric { get; set; }

        /// <summary>
        /// activitytypename
        /// </summary>
        public string activitytypename { get; set; }

        /// <summary>
        /// activity source
        /// </summary>
        public string activitysource { get; set; }

        /// <summary>
        /// isnewnhsnumberformatted
        /// </summary>
        public string isnewnhsnumberformatted { get; set; }

        #endregion
        /// <summary>
        ///Gets or Sets the activitytypeid
        /// </summary>
        public string activitytypeid { get;  set; }

        /// <summary>
        /// Gets or Sets the activity status
        /// </summary>
        public string activitystatusid { get; set; }

        /// <summary>
        /// Gets or Sets the Additional Info
        /// </summary>
        public string additionalinfo { get; set; }

        /// <summary>
        /// OutOfHours Input
        /// </summary>
        public Form11Input outofhoursinput { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public FormInput() 
        {
            // Created up front so that form code can set out-of-hours fields without a null check.
            outofhoursinput = new Form11Input();
        }
    }

    /// <summary>
    /// Tube insertion details shared by form data input and output. Note that activityId here is
    /// camel-cased, unlike the lower-case activityid used elsewhere.
    /// </summary>
    public class TubeData
    {
        public string activityId { get; set; }
        public string tubeFeed { get; set; }
        public string size { get; set; }
        public string site { get; set; }
        public string dateInserted { get; set; }
        public string manufacturer { get; set; }
    }
}

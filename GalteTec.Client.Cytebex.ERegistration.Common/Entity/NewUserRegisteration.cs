/*
 * Holds one access request as string properties that stay null until set, with no validation or
 * derived values. EmailAddress, IndividualEmailAddress and ServiceLeadEmailAddress are kept as
 * three separate fields, and nothing here links or checks them against each other.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A request for a new user account, sent from the access request form.
    /// </summary>
    public class NewUserRegisteration : EntityBase
    {
        //Table fields 
        public string UserRegRequestID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string IndividualEmailAddress { get; set; }
        public string ServiceLeadEmailAddress { get; set; }
        public string ContactNumber { get; set; }
        public string ColleagueName { get; set; }
        public string JobTitle { get; set; }
        public string PatientType { get; set; }
        public string RoleDescription { get; set; }
        public string TrustRequestedAccess { get; set; }
        public string Comments { get; set; }

        public NewUserRegisteration()
        {

        }
    }
}

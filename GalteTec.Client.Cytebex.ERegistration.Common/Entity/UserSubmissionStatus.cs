/*
 * Holds one user submission status as id, short code and description.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class UserSubmissionStatus : EntityBase
    {
        //Table fields 
        public string UserSubmissionStatusId { get; set; }
        public string UserSubmissionStatusShortcode { get; set; }
        public string UserSubmissionStatusDescription { get; set; }

        public UserSubmissionStatus()
        {

        }
    }
}

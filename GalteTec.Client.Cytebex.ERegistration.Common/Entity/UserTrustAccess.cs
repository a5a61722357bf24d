/*
 * Links a user to a trust with a trust access type and a paediatric/adult access type. It also
 * carries flags for default trust, inclusion, deletion and preventing patient transfers.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class UserTrustAccess : EntityBase
    {
        //Table fields 
       
        public string UserTrustAccessId { get; set; }
        public string UserId { get; set; }
        public string TrustId { get; set; }
        public string TrustName { get; set; }
        public string TrustAccessTypeId { get; set; }
        public string TrustAccessTypeShortcode { get; set; }
        public bool IsDefaultTrust { get; set; }
        /// <summary>
        /// IsIncluded and IsDeleted are independent booleans, and nothing in this class combines or
        /// checks them together.
        /// </summary>
        public bool IsIncluded { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsPreventPatientTransfers { get; set; }
        public string PaediatricAdultAccessTypeId { get; set; }
        public string PaedAdultAccessTypeShortCode { get; set; }

        public UserTrustAccess()
        {

        }

    }
}

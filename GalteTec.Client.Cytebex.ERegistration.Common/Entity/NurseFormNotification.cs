/*
 * Records, for one nurse form and one HCP recipient, whether the form was notified and
 * acknowledged. It also holds the recipient's name, e-mail address and an optional acknowledgement
 * date.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseFormNotification : EntityBase
    {
        //Table fields 
        public string NurseFormNotificationId { get; set; }
        public string NurseFormId { get; set; }
        public bool IsNotified { get; set; }
        public bool IsAcknowledged { get; set; }

        public string HCPId { get; set; }
        public string HCPFirstName { get; set; }
        public string HCPLastName { get; set; }
        public string HCPEmailAddress { get; set; }
        public DateTime? DateAcknowledged { get; set; }

        public NurseFormNotification()
        {

        }
    }
}

/*
 * Serializable record of one notification contact, holding its contact details and a free-text
 * Type string.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class SystemNotificationContact : EntityBase
    {
        //Table fields 
        public string SystemNotificationContactId { get; set; }
        public string ContactInfo { get; set; }
        public string Type { get; set; }

        public SystemNotificationContact()
        {

        }
    }
}

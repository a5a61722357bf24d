/*
 * Holds one system notification type as id, short code and description, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemNotificationType : EntityBase
    {
        //Table fields 
        public string SystemNotificationTypeId { get; set; }
        public string SystemNotificationTypeShortcode { get; set; }
        public string SystemNotificationTypeDescription { get; set; }

        public SystemNotificationType()
        {

        }
    }
}

/*
 * Holds one system notification category as id, short code and description, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemNotificationCategory : EntityBase
    {
        //Table fields 
        public string SystemNotificationCategoryId { get; set; }
        public string SystemNotificationCategoryShortcode { get; set; }
        public string SystemNotificationCategoryDescription { get; set; }

        public SystemNotificationCategory()
        {

        }
    }
}

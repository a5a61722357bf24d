namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    // Do not rename this entity from Feedback, as entity name used in Entity Configuration
    public class Feedback : EntityBase
    {
        // Table Fields
        public string FeedbackId { get; set; }
        public string Comments { get; set; }
        public bool IsSent { get; set; }
        public Feedback()
        {

        }
    }
}

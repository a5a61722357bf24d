namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Lookup of user account active statuses, matched by shortcode.
    /// </summary>
    public class ActiveStatus : EntityBase
    {
        //Table fields 
        public string ActiveStatusId { get; set; }
        public string ActiveStatusShortcode { get; set; }
        public string ActiveStatusDescription { get; set; }

        public ActiveStatus()
        {

        }
    }
}

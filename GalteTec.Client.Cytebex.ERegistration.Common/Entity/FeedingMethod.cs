namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Lookup of feeding methods, matched by shortcode; CrmReference links it to the CRM value.
    /// </summary>
    public class FeedingMethod : EntityBase
    {
        //Table fields 
        public string FeedingMethodId { get; set; }
        public string FeedingMethodShortCode { get; set; }
        public string FeedingMethodDescription { get; set; }
        public string CrmReference { get; set; }

        public FeedingMethod()
        {

        }
    }
}

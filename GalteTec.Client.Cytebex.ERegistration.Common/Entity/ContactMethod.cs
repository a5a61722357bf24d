/*
 * Holds one contact method option as an id, a short code, a description and a CrmReference, with
 * only plain properties.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ContactMethod : EntityBase
    {
        #region Properties

        public string ContactMethodId { get; set; }

        public string ContactMethodShortcode { get; set; }

        public string ContactMethodDescription { get; set; }

        public string CrmReference { get; set; }

        #endregion Properties
    }
}

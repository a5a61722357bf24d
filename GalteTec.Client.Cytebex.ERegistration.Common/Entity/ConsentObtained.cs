/*
 * Holds one consent-obtained option as an id, a short code, a description and a CrmReference
 * string, with only plain properties and no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ConsentObtained : EntityBase
    {
        #region Properties

        public string ConsentObtainedId { get; set; }

        public string ConsentObtainedShortcode { get; set; }

        public string ConsentObtainedDescription { get; set; }

        public string CrmReference { get; set; }

        #endregion Properties
    }
}

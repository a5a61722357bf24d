/*
 * Holds one country record as plain settable properties: id, short code, description and CRM
 * reference, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Country : EntityBase
    {
        //Table fields 
        public string CountryId { get; set; }
        public string CountryShortcode { get; set; }
        public string CountryDescription { get; set; }
        public string CrmReference { get; set; }

        public Country()
        {

        }
    }
}

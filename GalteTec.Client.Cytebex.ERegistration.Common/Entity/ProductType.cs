/*
 * Holds one product type as id, short code, description and CRM reference.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ProductType : EntityBase
    {
        //Table fields 
        public string ProductTypeId { get; set; }
        public string ProductTypeShortcode { get; set; }
        public string ProductTypeDescription { get; set; }
        public string CrmReference { get; set; }

        public ProductType()
        {

        }
    }
}

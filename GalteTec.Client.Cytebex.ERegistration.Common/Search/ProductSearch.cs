/*
 * Product search criteria: id, description, supplier and list numbers, category, subcategory and
 * type ids, and four nullable flags that can each be left unset.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class ProductSearch : SearchBase
    {
        public string ProductId { get; set; }
        public string ProductDescription { get; set; }
        public string SupplierNumber { get; set; }        
        public string ListNumber { get; set; }
        public string ProductSubCategoryId { get; set; }
        public string ProductCategoryId { get; set; }
        public string ProductTypeId { get; set; }
        public bool? IsCytebexProduct { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsAvailableToUser { get; set; }
        public bool? IsAwaitingRemoval { get; set; }
    }
}

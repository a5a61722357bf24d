/*
 * Holds GP search criteria: id, free text, name, practice and town fields, and a nullable IsActive
 * that can stay unset, plus MaxResults inherited from SearchBase.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class GPSearch : SearchBase
    {
        public string GPId { get; set; }
        public string SearchText { get; set; }
        public string CrmReference { get; set; }
        public string GPFirstName { get; set; }
        public string GPLastName { get; set; }
        public string GPName { get; set; }
        public string GPPractice { get; set; }
        public string GPAddressTown { get; set; }
        public bool? IsActive { get; set; }
    }
}

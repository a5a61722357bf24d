/*
 * Holds one API call entity type as id, short code, description and CRM reference, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemApiCallEntityType : EntityBase
    {
        //Table fields 
        public string SystemApiCallEntityTypeId { get; set; }
        public string SystemApiCallEntityTypeShortcode { get; set; }
        public string SystemApiCallEntityTypeDescription { get; set; }
        public string CrmReference { get; set; }

        public SystemApiCallEntityType()
        {

        }
    }
}

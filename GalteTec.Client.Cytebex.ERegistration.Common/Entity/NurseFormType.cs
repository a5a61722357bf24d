/*
 * Holds one nurse form type as id, short code and description, plus a system-record flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseFormType : EntityBase
    {
        //Table fields 
        public string NurseFormTypeId { get; set; }
        public string NurseFormTypeShortcode { get; set; }
        public string NurseFormTypeDescription { get; set; }
        public bool IsSystemRecord { get; set; }

        public NurseFormType()
        {

        }


    }
}

/*
 * Holds one nurse form priority type as id, short code and description, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseFormPriorityType : EntityBase
    {
        //Table fields 
        public string NurseFormPriorityTypeId { get; set; }
        public string NurseFormPriorityTypeShortcode { get; set; }
        public string NurseFormPriorityTypeDescription { get; set; }

        public NurseFormPriorityType()
        {

        }
    }
}

/*
 * Holds a nurse manager's name, e-mail address and system-record flag. NurseManagerName joins
 * first and last name with a space on each read.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseManager: EntityBase
    {
        //Table fields 
        public string NurseManagerId { get; set; }
        public string NurseManagerFirstName { get; set; }
        public string NurseManagerLastName { get; set; }
        public string NurseManagerName { get { return NurseManagerFirstName + " " + NurseManagerLastName; } }
        public string NurseManagerEmailAddress { get; set; }
        public bool IsSystemRecord { get; set; }
        public NurseManager()
        {

        }
    }
}

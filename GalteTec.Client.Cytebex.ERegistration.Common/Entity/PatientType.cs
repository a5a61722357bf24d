/*
 * Holds one patient type as id, short code and description.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientType : EntityBase
    {
        //Table fields 
        public string PatientTypeId { get; set; }
        public string PatientTypeShortcode { get; set; }
        public string PatientTypeDescription { get; set; }

        public PatientType()
        {

        }
    }
}

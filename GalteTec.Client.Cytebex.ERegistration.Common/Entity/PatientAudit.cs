namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// One audit note on a patient. CreatedBy (from EntityBase) holds the author's name and role, and
    /// CreatedDate the date as text.
    /// </summary>
    public class PatientAudit : EntityBase
    {
        //Table fields 
        public string EmailAuditId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Notes { get; set; }
        public string CreatedDate { get; set; }

        public PatientAudit()
        {

        }
    }
}

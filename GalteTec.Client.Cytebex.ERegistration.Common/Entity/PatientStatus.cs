namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Lookup of patient statuses, matched by shortcode; CrmReference links it to the CRM value.
    /// </summary>
    public class PatientStatus : EntityBase
    {
        //Table fields 
        public string PatientStatusId { get; set; }
        public string PatientStatusShortcode { get; set; }
        public string PatientStatusDescription { get; set; }
        public string CrmReference { get; set; }

        public PatientStatus()
        {

        }
    }
}

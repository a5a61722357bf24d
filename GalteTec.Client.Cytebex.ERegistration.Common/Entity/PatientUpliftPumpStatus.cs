/*
 * Plain lookup row for an uplift pump status: an id, a short code and a description, matching the
 * status fields on PatientUpliftPump.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientUpliftPumpStatus : EntityBase
    {
        #region properties

        public string PatientUpliftPumpStatusId { get; set; }

        public string PatientUpliftPumpStatusShortcode { get; set; }

        public string PatientUpliftPumpStatusDescription { get; set; }

        #endregion properties
    }
}

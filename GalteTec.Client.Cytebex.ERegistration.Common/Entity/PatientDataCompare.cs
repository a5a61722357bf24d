/*
 * Holds one row of a field-by-field comparison: a field name and label, the eRegistration and CRM
 * values, and an IsChanged flag that is set, not computed, here.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientDataCompare : EntityBase
    {
        #region properties
        public string FieldName { get; set; }

        public string FieldText { get; set; }

        public string eRegistrationValue { get; set; }

        public string CRMValue { get; set; }

        public bool IsChanged { get; set; }

        #endregion properties
    }
}

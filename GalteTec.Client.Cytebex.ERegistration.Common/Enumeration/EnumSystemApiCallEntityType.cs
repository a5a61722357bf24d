namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumSystemApiCallEntityType
    {
        /// <summary>
        /// Implicit values 0 to 4. Reordering changes any stored numbers.
        /// </summary>
        DIETICIAN,
        PATIENT,
        NURSEFORM,
        AMENDMENT,
        Client
    }
}

/*
 * Three patient types valued 0 to 2; PATIENT is the default.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumPatientType
    {
        PATIENT,
        NONREGISTERED,
        PREREGISTERED
    }
}

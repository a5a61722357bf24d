/*
 * Six trust access levels, valued 0 to 5 in declaration order, with PATIENTREADONLY as the default
 * 0.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumTrustAccessType
    {
        PATIENTREADONLY = 0,
        PATIENTREPORTS,
        PATIENTONLY,
        PATIENTREPORTSREADONLY,
        REQUESTORDERONLY,
        PROPOSEAMENDMENTS
    }
}

/*
 * MONTH is 0 and the default; ONEOFF is 1.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumProductFrequencyType
    {
        MONTH,
        ONEOFF
    }
}

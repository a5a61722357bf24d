/*
 * Four feeding methods with implicit values 0 to 3, so SIP is the default.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumFeedingMethod
    {
        SIP,
        GRAVITY,
        BOLUS,
        PUMP
    }
}

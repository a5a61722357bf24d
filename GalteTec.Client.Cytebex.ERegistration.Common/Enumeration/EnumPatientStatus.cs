/*
 * Nine patient statuses with implicit values 0 to 8; MOVED, not ACTIVE, is the default value, and
 * the trailing comma adds no member.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumPatientStatus
    {
        MOVED,
        TRANSFFEREDTOOTHERHCP,
        INACTIVE,
        TUBEREMOVAL,
        ONHOLD,
        ACTIVE,
        DECEASED,
        DUPLICATE,
        NOLONGERFEEDING,
        
    }
}

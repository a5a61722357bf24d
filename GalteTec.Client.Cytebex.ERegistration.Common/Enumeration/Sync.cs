/*
 * Six activity kinds with explicit values 1 to 6, so no member equals 0, the enum default.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum Sync
    {
        CREATEACTIVITY = 1,
        OUTOFHOURSACTIVITY = 2,
        HCPTRAININGACTIVITY = 3,
        MANAGEACTIVITY = 4,
        MANAGEHCPTRAININGACTIVITY = 5,
        MANAGEOUTOFHOURSACTIVITY = 6
    }
}

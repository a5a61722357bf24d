/*
 * Seven roles valued 0 to 6 in order; SystemAdmin is 6.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum Role
    {
        ABBOTTADMIN,
        HCP,
        HCPADMIN,
        ANA,
        NM,
        Admin,
        SystemAdmin
    }
}

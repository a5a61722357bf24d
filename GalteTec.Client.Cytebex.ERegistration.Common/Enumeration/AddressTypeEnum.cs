/*
 * Has one member, DEFAULT, whose value 0 is also what an unset AddressTypeEnum field holds.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum AddressTypeEnum
    {
        DEFAULT = 0
    }
}

/*
 * Five product kinds valued 0 to 4, with ANCILLARY as default 0.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum ProductTypeEnum
    {
        ANCILLARY,
        PLASTIC,
        FEED,
        PUMP,
        PLASTICANCILLARY
    }
}

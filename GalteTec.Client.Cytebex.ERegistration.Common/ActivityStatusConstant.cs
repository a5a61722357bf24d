/*
 * Exposes one GUID-formatted constant, INPROGRESS, typed as string rather than System.Guid.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class ActivityStatusConstant
    {
        public const string INPROGRESS = "f79ac75f-d7a5-4f28-9ea0-8363a5993f0e";
    }
}

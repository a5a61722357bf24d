/*
 * Seven counter names with implicit values 0 to 6, from Login to MigrationTask.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum EnumPerformanceCounter
    {
        Login,
        PatientRead,
        PatientSubmission,
        PatientMigration,
        UserRead,
        UserSubmission,
        MigrationTask
    }
}

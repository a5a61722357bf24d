/*
 * Holds one migration task for a trust. It carries a description, status id and description, and
 * four independent flags selecting whether ancillary, feed, pump and plastic data are migrated.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class MigrationTask : EntityBase
    {
        //Table fields 
        public string MigrationTaskId { get; set; }
        public string MigrationTaskAutoNumber { get; set; }
        public string MigrationTaskDescription { get; set; }
        public string TrustId { get; set; }
        public string TrustName { get; set; }
        public string MigrationTaskStatusId { get; set; }
        public string MigrationTaskStatusDescription { get; set; }
        public bool IsMigrateAncillary { get; set; }
        public bool IsMigrateFeed { get; set; }
        public bool IsMigratePump { get; set; }
        public bool IsMigratePlastic { get; set; }

        public MigrationTask()
        {

        }
    }
}

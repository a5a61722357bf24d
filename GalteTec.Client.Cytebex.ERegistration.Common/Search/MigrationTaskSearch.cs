/*
 * Migration task search criteria: task id, description, status id, trust id and a nullable active
 * flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class MigrationTaskSearch : SearchBase
    {
        public string MigrationTaskId { get; set; }
        public string MigrationTaskDescription { get; set; }
        public string MigrationTaskStatusId { get; set; }
        public string TrustId { get; set; }
        public bool? IsActive { get; set; }
    }
}

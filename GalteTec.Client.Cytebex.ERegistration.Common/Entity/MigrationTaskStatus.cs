/*
 * Lookup row for a migration task status: an id, a short code and a description, all strings with
 * no checks.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class MigrationTaskStatus : EntityBase
    {
        public String MigrationTaskStatusId { get; set; }
        public String MigrationTaskStatusShortcode { get; set; }
        public String MigrationTaskStatusDescription { get; set; }
    }
}

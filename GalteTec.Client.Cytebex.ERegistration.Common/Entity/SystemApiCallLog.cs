/*
 * Logs one API call about an entity. It records the call type and entity type with their
 * descriptions, free-text details, an attempt counter, a processed flag, and optional processed
 * and last-attempt dates.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemApiCallLog : EntityBase
    {
        //Table fields 
        public string SystemApiCallLogId { get; set; }
        public string SystemApiCallLogAutoNumber { get; set; }
        public string SystemApiCallTypeId { get; set; }
        public string SystemApiCallTypeDescription { get; set; }
        public string SystemApiCallEntityTypeId { get; set; }
        public string SystemApiCallEntityTypeDescription { get; set; }
        public string EntityId { get; set; }
        public string EntityName { get; set; }
        public string Details { get; set; }
        /// <summary>
        /// Starts at 0 and changes only when a caller sets it. The two nullable dates stay null
        /// until assigned.
        /// </summary>
        public int AttemptsCount { get; set; }
        public bool IsProcessed { get; set; }
        public DateTime? DateProcessed { get; set; }
        public DateTime? DateProcessLastAttempted { get; set; }

        public SystemApiCallLog()
        {

        }
    }
}

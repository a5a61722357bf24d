/*
 * System-wide settings in one object: email footer and sender text, default feed invoice and
 * sold-to ids, a language id, data migration job timing, a CRM retry limit, a performance monitor
 * switch and an unknown-HCP id.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemConfiguration : EntityBase
    {
        public String SystemConfigurationId { get; set; }
        public String SystemConfigurationShortcode { get; set; }
        public String SystemConfigurationDescription { get; set; }
        public String EmailFooterName { get; set; }
        public String EmailFooterJobTitle { get; set; }
        public String EmailFooterDepartment { get; set; }
        public String EmailFooterAddress { get; set; }
        public String EmailFooterMobileNumber { get; set; }
        public String EmailFooterOfficeNumber { get; set; }
        public String EmailFooterEmailAddress { get; set; }
        public String EmailFooterLegalNotice { get; set; }
        public String EmailSenderName { get; set; }
        public String EmailCCAddress { get; set; }
        public String CytebexDefaultFeedInvoiceAddressId { get; set; }
        public String CytebexDefaultFeedSoldToId { get; set; }
        public String CytebexDefaultFeedInvoiceNumber { get; set; }
        public String EnglishLanguageId { get; set; }
        /// <summary>
        /// The migration job hour, minute and threshold and CrmMaximumAutoReTry are plain ints with
        /// no range checks, and all of them read 0 when not set.
        /// </summary>
        public int DataMigrationJobHour { get; set; }
        public int DataMigrationJobMinute { get; set; }
        public int DataMigrationJobThreshold { get; set; }
        public int CrmMaximumAutoReTry { get; set; }
        public bool IsEnablePerformanceMonitor { get; set; }
        public String CrmUnknownHcpId { get; set; }
    }
}

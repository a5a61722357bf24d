/*
 * Holds the audit data for one e-mail. Recipients, sender, subject and content are stored as
 * strings. Alongside them sit MailAddress and Attachment arrays, a MailPriority, and an audit type
 * with a record id.
 */
using System.Net.Mail;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    // Do not rename this entity from EmailAudit, as entity name used in Entity Configuration
    public class EmailAudit : EntityBase
    {
        // Table Fields
        public string EmailAuditId { get; set; }
        public string MailToUserId { get; set; }
        public string MailToUserName { get; set; }
        public string MailSubject { get; set; }
        public string MailTo { get; set; }
        public string MailCc { get; set; }
        public string MailBcc { get; set; }
        public string MailFrom { get; set; }
        public string MailContent { get; set; }
        public bool IsInternalUrl { get; set; }

        // Value fields
        public MailAddress[] EmailTO { get; set; }
        public MailAddress[] EmailCC { get; set; }
        public MailAddress[] EmailBCC { get; set; }
        public Attachment[] EmailAttachment { get; set; }
        /// <summary>
        /// When not set, this defaults to MailPriority.Normal, the enum's zero value.
        /// </summary>
        public MailPriority EmailPriority { get; set; }
        public string AuditType { get; set; }
        public string RecordId { get; set; }
        public EmailAudit()
        {

        }       
    }
}

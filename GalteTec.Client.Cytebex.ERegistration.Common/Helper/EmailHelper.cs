/*
 * Builds a mail message from an EmailAudit record and sends it through SmtpClient, attaching a
 * logo image to the HTML view and writing progress lines to an optional log file. SendEmail
 * returns false when configuration turns sending off or when the SMTP send throws. It returns true
 * only after Send completes. Earlier failures, such as a bad address, are rethrown.
 * LogAPIMessagesToFile reads its switch and folder through GetConfigurationValue, which turns a
 * missing app setting into an empty string. The logo resource is held in a static field, so it is
 * built on first use and then shared by every later message.
 */
using System;
using System.Net.Mail;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using System.Net.Mime;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public static class EmailHelper
    {
        /// <summary>
        /// Cached inline image, created lazily by the property. If construction throws, the
        /// exception goes to ProcessException and the property returns whatever the field holds,
        /// which is null when the constructor failed.
        /// </summary>
        private static LinkedResource logoImage; private static LinkedResource LogoImage
        {
            get
            {
                try
                {
                    if (logoImage == null)
                    {
                        const string mediaType = MediaTypeNames.Image.Gif;
                        logoImage = new LinkedResource(ConfigurationHelper.AppSettingConfigurationFolderPath + @"TemplateEmail\" + "CytebexPromise.gif", mediaType);
                        // The HTML body in MailContent must reference this same content id through
                        // a cid: link for the image to show inline.
                        logoImage.ContentId = "abbottlogo";
                        logoImage.ContentType.MediaType = mediaType;
                        logoImage.TransferEncoding = TransferEncoding.Base64;
                        logoImage.ContentType.Name = logoImage.ContentId;
                        logoImage.ContentLink = new Uri("cid:" + logoImage.ContentId);
                    }
                }
                catch (Exception ex)
                {
                    CustomException.ExceptionHandler.ProcessException(ex);
                }
                return logoImage;
            }
        }

        public static bool SendEmail(EmailAudit emailAudit)
        {
            try
            {
                LogAPIMessagesToFile("emailhelper, function start:");
                // The check runs before any message object is built, so a disabled setting costs
                // nothing and sends nothing.
                if (!ConfigurationHelper.AppSettingEnableEmailSending)
                    return false;

                LogAPIMessagesToFile("emailhelper, MailMessage assignment:");


                MailMessage msg = new MailMessage();

                // Only a value equal to true picks the internal disclaimer; any other value gets
                // the external one appended.
                string mailBody = emailAudit.MailContent + (emailAudit.IsInternalUrl == true ? ConfigurationHelper.AppSettingDisclaimerEmailBodyInternal : ConfigurationHelper.AppSettingDisclaimerEmailBodyExternal);
                // Both views carry the same body. The HTML view is added after the plain one, so
                // clients that render HTML prefer it.
                AlternateView plainView = AlternateView.CreateAlternateViewFromString(mailBody, null, "text/plain");
                AlternateView htmlView = AlternateView.CreateAlternateViewFromString(mailBody, null, "text/html");

                // The logo is linked only to the HTML view, because the plain view cannot
                // reference it.
                htmlView.LinkedResources.Add(LogoImage);

                msg.AlternateViews.Add(plainView);
                msg.AlternateViews.Add(htmlView);
                msg.Priority = emailAudit.EmailPriority;

                // Each recipient and attachment list is optional; a null list is skipped rather
                // than failing.
                if (emailAudit.EmailAttachment != null)
                {
                    foreach (var attachment in emailAudit.EmailAttachment)
                    {
                        msg.Attachments.Add(attachment);
                    }
                }
                if (emailAudit.EmailCC != null)
                {
                    foreach (var address in emailAudit.EmailCC)
                    {
                        // Only the address string is copied, so display names in the source
                        // MailAddress objects are dropped.
                        msg.CC.Add(address.Address);
                    }
                }
                if (emailAudit.EmailTO != null)
                {
                    foreach (var address in emailAudit.EmailTO)
                    {
                        msg.To.Add(address.Address);
                    }
                }
                if (emailAudit.EmailBCC != null)
                {
                    foreach (var address in emailAudit.EmailBCC)
                    {
                        msg.Bcc.Add(address.Address);
                    }
                }

                msg.Subject = emailAudit.MailSubject;


                msg.From = new MailAddress(ConfigurationHelper.AppSettingEmailFrom, ConfigurationHelper.AppSettingEmailFromFriendlyName);


                LogAPIMessagesToFile("emailhelper, SmtpClient:");
                // The parameterless SmtpClient takes its host, port and credentials from the
                // application's mailSettings configuration.
                SmtpClient mailserver = new SmtpClient();
                LogAPIMessagesToFile("emailhelper, after SmtpClient:");
                // Send failures are logged and turned into a false result instead of propagating
                // to the caller.
                try
                {
                    LogAPIMessagesToFile("emailhelper, before mailserver.send:");
                    mailserver.Send(msg);
                    LogAPIMessagesToFile("emailhelper, after mailserver.send:");

                    return true;

                }
                catch (Exception ex)
                {
                    LogAPIMessagesToFile(ex.ToString());
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string GetConfigurationValue(string configurationKey)
        {
            if (System.Configuration.ConfigurationManager.AppSettings[configurationKey] != null)
                return System.Configuration.ConfigurationManager.AppSettings[configurationKey].ToString();
            else
                return "";
        }

        public static void LogAPIMessagesToFile(string Message)
        {
            // Logging happens only when the setting is exactly "1"; a missing key yields "" and
            // disables it.
            if (GetConfigurationValue("EnableMessageLogging") == "1")
            {
                string WebAPILoggingFilePath = GetConfigurationValue("WebAPILoggingFilePath");

                string LoggingFilename = "\\APIMessages_";
                // The hour-stamped name gives one file per clock hour. Because hh is the 12-hour
                // hour, the same hour before and after noon on a day share a file.
                using (System.IO.FileStream fs = new System.IO.FileStream(WebAPILoggingFilePath + LoggingFilename + DateTime.Now.ToString("yyyyMMddhh") + ".txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                {
                    System.IO.StreamWriter swrite = new System.IO.StreamWriter(fs);
                    // OpenOrCreate starts at position zero, so seeking to the end makes each write
                    // append instead of overwriting the start.
                    swrite.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                    swrite.WriteLine(DateTime.Now.ToString() + ": " + Message);
                    // Close flushes the writer's buffer into the stream before the using block
                    // disposes it.
                    swrite.Close();
                }
            }
        }


    }
}

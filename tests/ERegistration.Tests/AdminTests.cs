/*
 * Exercises the administration and messaging managers against a fresh test context, checking each
 * result through the managers' own getters, raw SQL scalar counts, captured mail found by
 * MailWith, and files on disk. Each test instance puts a generated user in the session;
 * FeedbackSave stores that user's id as CreatedBy, as one test checks. A short random tag is added
 * to every description, address and subject, so searches and counts only match rows the current
 * test wrote. Tests that change a static setting keep the old value and put it back in a finally
 * block, so later tests see the normal configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>Administration and messaging: migration tasks, audits, API call log, ad-hoc SQL, e-mail, SMS, logs.</summary>
    public class AdminTests
    {
        /// <summary>
        /// Eight hex characters from a new GUID. xUnit builds a new class instance for each test,
        /// so each test has its own tag, and a search by substring such as MigrationTaskDescription
        /// = tag only sees that test's rows.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly User user;

        public AdminTests()
        {
            // This has to come first, because the next lines write to HttpContext.Current.Session,
            // which only exists once the context is set up.
            TestHost.NewContext();
            user = new User { UserId = Guid.NewGuid().ToString(), FirstName = "Ada", LastName = "Admin", Username = "admin" + tag,
                EmailAddress = "admin" + tag + "@localhost", TrustId = Guid.NewGuid().ToString() };
            // Stored under the "user" key; FeedbackSave takes its CreatedBy value from here, as
            // FeedbackIsMailedAndSaved checks.
            System.Web.HttpContext.Current.Session["user"] = user;
        }

        private static MigrationTask NewTask(string description)
        {
            // Each task gets a new trust id, so there is never an earlier pending task for that
            // trust to block the create.
            var task = new MigrationTask { MigrationTaskDescription = description, TrustId = Guid.NewGuid().ToString(), IsMigrateFeed = true, IsActive = true };
            // MigrationTaskCreate fills in MigrationTaskId on the object it is given, and callers
            // read that id from the returned task.
            LookupManagement.MigrationTaskCreate(task);
            return task;
        }

        private string Status(string migrationTaskId)
        {
            // Turns the stored status id into its short code through the cached status list, so
            // tests can compare codes such as COMPLETED instead of ids.
            return ListManager.MigrationTaskStatusList[LookupManagement.MigrationTaskGet(migrationTaskId).MigrationTaskStatusId].MigrationTaskStatusShortcode;
        }

        [Fact]
        public void MigrationTasksAreCreatedScheduledCancelledCompletedAndAudited()
        {
            MigrationTask a = NewTask("Migration A " + tag), b = NewTask("Migration B " + tag);
            // The search matches the tag anywhere in the description, so "Migration A tag" and
            // "Migration B tag" both match, giving 2.
            Assert.Equal(2, LookupManagement.MigrationTaskSearch(new MigrationTaskSearch { MigrationTaskDescription = tag }).Count);

            // Task A is scheduled, given two patients and then completed, while B is cancelled
            // straight away without being scheduled.
            LookupManagement.MigrationTaskSchedule(a.MigrationTaskId);
            LookupManagement.MigrationTaskCancel(b.MigrationTaskId);
            LookupManagement.MigrationTaskPatientSave(new MigrationTaskPatient { MigrationTaskId = a.MigrationTaskId, PatientCrmReference = "c1" + tag, PatientName = "Ann Smith" }, user.UserId);
            LookupManagement.MigrationTaskPatientSave(new MigrationTaskPatient { MigrationTaskId = a.MigrationTaskId, PatientCrmReference = "c2" + tag, PatientName = "Bob Jones" }, user.UserId);
            LookupManagement.MigrationTaskComplete(a.MigrationTaskId, user.UserId);

            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, LookupManagement.MigrationTaskPatientSearch(a.MigrationTaskId).Values.Select(p => p.PatientName).OrderBy(n => n));
            Assert.Equal("COMPLETED", Status(a.MigrationTaskId));
            Assert.Equal("CANCELLED", Status(b.MigrationTaskId));
            Assert.True(LookupManagement.MigrationTaskGet(a.MigrationTaskId).IsMigrateFeed);
            // The audit count is exact, so adding or removing an audit write in any of A's steps
            // above changes this number.
            Assert.Equal(3, LookupManagement.MigrationTaskAuditSearch(a.MigrationTaskId).Tables[0].Rows.Count);
        }

        [Fact]
        public void MigrationTaskRefusesASecondPendingTaskForATrustAndCancellingAnEndedTask()
        {
            MigrationTask a = NewTask("Migration C " + tag);
            // This task uses the same trust as A while A is still pending, so the create must be
            // refused.
            var second = new MigrationTask { MigrationTaskDescription = "Migration D " + tag, TrustId = a.TrustId };

            Assert.Throws<UserException>(() => LookupManagement.MigrationTaskCreate(second));
            LookupManagement.MigrationTaskComplete(a.MigrationTaskId, user.UserId);
            Assert.Throws<UserException>(() => LookupManagement.MigrationTaskCancel(a.MigrationTaskId));
            // Scheduling a task that has ended throws ApplicationException, which is a different
            // type from the UserException that the cancel throws.
            Assert.Throws<ApplicationException>(() => LookupManagement.MigrationTaskSchedule(a.MigrationTaskId));
            // Once A is completed the trust has no pending task left, so the same object that was
            // refused above is now accepted.
            LookupManagement.MigrationTaskCreate(second);
            // An unknown id returns null instead of throwing.
            Assert.Null(LookupManagement.MigrationTaskGet(Guid.NewGuid().ToString()));
        }

        [Fact]
        public void SendEmailWritesTheMessageAndTheAuditRows()
        {
            User recipient = ActivityTests.NewUser("mail", Role.HCP);
            var email = new EmailAudit { EmailTO = new[] { new MailAddress("to1" + tag + "@localhost"), new MailAddress("to2" + tag + "@localhost") },
                MailSubject = "Admin test " + tag, MailContent = "Hello", MailToUserId = recipient.UserId };

            Assert.True(WebManager.SendEmail(email));

            Assert.NotNull(MailWith("Admin test " + tag));
            // SendEmail sets EmailAuditId on the object passed to it, and that id is used to read
            // the saved audit back.
            EmailAudit saved = LookupManagement.EmailAuditGet(email.EmailAuditId);
            Assert.Contains("to1" + tag + "@localhost", saved.MailTo);
            Assert.Contains("to2" + tag + "@localhost", saved.MailTo);
            Assert.Equal(recipient.Username, saved.MailToUserName);
            // AuditType is never set on this message, yet its one log row has type 'User', so User
            // is the type used when none is given.
            Assert.Equal("1", LookupManagement.ExecuteScalarQuery("SELECT COUNT(*) FROM EmailAuditLog WHERE AuditType = 'User' AND EmailAuditId = '" + email.EmailAuditId + "'"));
        }

        [Fact]
        public void SendEmailSendsNothingWhenSendingIsSwitchedOff()
        {
            // SetStatic replaces the private static field and returns the old value, which the
            // finally block puts back.
            object sending = SetStatic(typeof(ConfigurationHelper), "appSettingEnableEmailSending", false);
            try
            {
                var email = new EmailAudit { EmailTO = new[] { new MailAddress("off" + tag + "@localhost") }, MailSubject = "Off " + tag, MailToUserId = user.UserId };
                // With sending off, SendEmail returns false, no mail is captured and no EmailAudit
                // row is written for the subject.
                Assert.False(WebManager.SendEmail(email));
                Assert.Null(MailWith("Off " + tag));
                Assert.Equal("0", LookupManagement.ExecuteScalarQuery("SELECT COUNT(*) FROM EmailAudit WHERE MailSubject = 'Off " + tag + "'"));
            }
            finally
            {
                SetStatic(typeof(ConfigurationHelper), "appSettingEnableEmailSending", sending);
            }
        }

        [Fact]
        public void NotifyAdminMailsTheNotificationContacts()
        {
            LookupManagement.SystemNotificationContactSave(new SystemNotificationContact { ContactInfo = "n1" + tag + "@localhost", Type = "E", IsActive = true });
            LookupManagement.SystemNotificationContactSave(new SystemNotificationContact { ContactInfo = "n2" + tag + "@localhost", Type = "E", IsActive = true });
            // The contact list is cached, so it has to be refreshed before NotifyAdmin can see the
            // two contacts just saved.
            ListManager.RefreshNotificationContactsList();

            ListManager.NotifyAdmin("Failure " + tag);

            // Both contacts get one and the same message: the mail found by the first address also
            // contains the second address.
            string mail = MailWith("n1" + tag + "@localhost");
            Assert.Contains("n2" + tag + "@localhost", mail);
            Assert.Contains("Cytebex eRegistration Error Notification", mail);
        }

        [Fact]
        public void FeedbackIsMailedAndSaved()
        {
            LookupManagement.FeedbackSave(new Feedback { Comments = "Feedback " + tag });

            // Exactly one row must exist, with IsSent true and CreatedBy set to the session user
            // from the constructor.
            Assert.Equal("1", LookupManagement.ExecuteScalarQuery("SELECT COUNT(*) FROM Feedback WHERE IsSent AND Comments = 'Feedback " + tag + "' AND CreatedBy = '" + user.UserId + "'"));
            string mail = MailWith("Feedback " + tag);
            Assert.Contains(ConfigurationHelper.AppSettingFeedbackEmail, mail);
            Assert.Contains("Cytebex eRegistration Feedback", mail);
        }

        [Fact]
        public void FeedbackWithAnEmptyFeedbackAddressFailsAndSavesNothing()
        {
            // Both the raw app setting and the static field that caches it are cleared, and the
            // old values are kept for the finally block.
            string address = ConfigurationManager.AppSettings["FeedbackEmail"];
            SetAppSetting("FeedbackEmail", "");
            object feedbackEmail = SetStatic(typeof(ConfigurationHelper), "appSettingFeedbackEmail", null);
            try
            {
                // ThrowsAny also accepts subtypes of ArgumentException. The count that follows
                // shows that no Feedback row is kept when mailing to the empty address fails.
                Assert.ThrowsAny<ArgumentException>(() => LookupManagement.FeedbackSave(new Feedback { Comments = "Lost " + tag }));
                Assert.Equal("0", LookupManagement.ExecuteScalarQuery("SELECT COUNT(*) FROM Feedback WHERE Comments = 'Lost " + tag + "'"));
            }
            finally
            {
                SetAppSetting("FeedbackEmail", address);
                SetStatic(typeof(ConfigurationHelper), "appSettingFeedbackEmail", feedbackEmail);
            }
        }

        [Fact]
        public void SmsMessagesReachTheGatewayWithUkNumbersInTheInternationalForm()
        {
            // A number with a leading 0 has the 0 replaced by 44, and a ten-digit number without
            // the 0 gets 44 added in front: 07700900123 becomes 447700900123 and 7700900124
            // becomes 447700900124.
            H2HSMSHelper.SendSMSMessage("07700900123", "Code " + tag);
            H2HSMSHelper.SendSMSMessage("7700900124", "Again " + tag);

            // Each sent request is one line in this file, matched here by its JSON Phonenumber
            // field together with the message text.
            string[] sent = File.ReadAllLines(".data/run/sms/messages.txt");
            Assert.Contains(sent, l => l.Contains("\"Phonenumber\":\"447700900123\"") && l.Contains("Code " + tag));
            Assert.Contains(sent, l => l.Contains("\"Phonenumber\":\"447700900124\"") && l.Contains("Again " + tag));
        }

        [Fact]
        public void AnaSmsNumbersAreSavedAndListed()
        {
            string ana1 = Guid.NewGuid().ToString(), ana2 = Guid.NewGuid().ToString();
            foreach (string id in new[] { ana1, ana2 })
            {
                // The users are inserted with raw SQL, and their names are encrypted with the same
                // call the data layer uses, so the SMS list can decrypt them.
                LookupManagement.ExecuteDatasetQuery("INSERT INTO [User] (UserId, Username, RoleId, FirstName, LastName, IsReceiveAlerts, DateCreated, DateModified) VALUES ('"
                    + id + "', '" + id + "', '" + Guid.NewGuid() + "', '" + DataProviderBase.EncryptUserData("Ann") + "', '" + DataProviderBase.EncryptUserData("Lee") + "', TRUE, NOW(), NOW())");
            }

            // The first record has no ANAId and is keyed by its UserId. The second has ANAId ana2,
            // and later lookups use that id, while UserId holds the session user.
            WebManagement.SMSDataSave(new SMSDet { UserId = ana1, SMSNumber = "07700900001" });
            WebManagement.SMSDataSave(new SMSDet { ANAId = ana2, UserId = user.UserId, SMSNumber = "07700900002" });

            // The list name is the last name followed by the first name, so first name Ann and
            // last name Lee give "Lee Ann".
            Assert.Equal("Lee Ann", ListManager.SMSList[ana1].Name);
            Assert.Equal("07700900001", ListManager.SMSList[ana1].SMSNumber);
            Assert.Equal("07700900002", WebManagement.GetSMSDataById(ana2).SMSNumber);
            // The user loaded for SMS comes back with SMS alerts switched on and the saved number
            // as the mobile number.
            User smsUser = WebManagement.GetUserDataForSMS(ana2);
            Assert.True(smsUser.IsReceiveSMSAlerts);
            Assert.Equal("07700900002", smsUser.MobileNumber);
        }

        [Fact]
        public void AuditSearchFindsTheEmailsToAnAddressAndTheSystemConfiguration()
        {
            // The same address is in To for the first message and in CC for the second, so a
            // search by that address has to find both.
            WebManager.SendEmail(new EmailAudit { EmailTO = new[] { new MailAddress("audit" + tag + "@localhost") }, MailSubject = "Audit 1 " + tag, MailToUserId = user.UserId });
            WebManager.SendEmail(new EmailAudit { EmailCC = new[] { new MailAddress("audit" + tag + "@localhost") }, MailSubject = "Audit 2 " + tag, MailToUserId = user.UserId, AuditType = WebManager.AuditType.User.ToString() });
            // The subject is stored in AuditNotes, and the AuditType given explicitly is kept as
            // it is.
            Assert.Equal("User", LookupManagement.ExecuteScalarQuery("SELECT AuditType FROM EmailAuditLog WHERE AuditNotes = 'Audit 2 " + tag + "'"));

            // With -1 and 0 both matching rows are returned. With 1 and 2, the same search returns
            // no rows for these two matches. An unknown audit name returns null instead of an
            // empty set.
            Assert.Equal(2, LookupManagement.AuditSearch("EmailAudit", "audit" + tag + "@localhost", -1, 0).Tables[0].Rows.Count);
            Assert.NotEmpty(LookupManagement.AuditSearch("SystemConfigurationAudit", "", -1, 0).Tables[0].Rows);
            Assert.Empty(LookupManagement.AuditSearch("EmailAudit", "audit" + tag + "@localhost", 1, 2).Tables[0].Rows);
            Assert.Null(LookupManagement.AuditSearch("NoSuchAudit", tag, null, null));
        }

        [Fact]
        public void ApiCallsAreLoggedAndSearchedByTypeButOnlyWithBothTypes()
        {
            // The first entry of each cached type list is used. The third log below is saved
            // without a call type.
            string typeId = ListManager.SystemApiCallTypeList.Values.First().SystemApiCallTypeId;
            string entityTypeId = ListManager.SystemApiCallEntityTypeList.Values.First().SystemApiCallEntityTypeId;
            foreach (string name in new[] { "First ", "Second " })
            {
                LookupDataProvider.SystemApiCallLogSave(new SystemApiCallLog { SystemApiCallTypeId = typeId, SystemApiCallEntityTypeId = entityTypeId, EntityName = name + tag, Details = "Sent", AttemptsCount = 1 });
            }
            LookupDataProvider.SystemApiCallLogSave(new SystemApiCallLog { SystemApiCallEntityTypeId = entityTypeId, EntityName = "Untyped " + tag });

            // Searching by call type returns only the two typed logs and not the untyped one. They
            // are counted by tag suffix with DataTable.Select, because other rows of that type may
            // exist.
            DataTable calls = LookupManagement.SystemApiCallSearch(typeId, -1, 0).Tables[0];
            Assert.Equal(2, calls.Select("EntityName LIKE '%" + tag + "'").Length);
            Assert.Equal(0, LookupManagement.SystemApiCallSearch(typeId, 1, 2).Tables[0].Rows.Count);
        }

        [Fact]
        public void AdHocQueriesAndThePerformanceCheckRunOnTheDatabase()
        {
            // The status table has exactly six rows, and ordered by SortOrder the first one is
            // NEW.
            DataSet statuses = LookupManagement.ExecuteDatasetQuery("SELECT MigrationTaskStatusShortcode FROM MigrationTaskStatus ORDER BY SortOrder");
            Assert.Equal(6, statuses.Tables[0].Rows.Count);
            Assert.Equal("NEW", statuses.Tables[0].Rows[0][0]);

            // Given a query, the first table holds its rows and the second table has an
            // ElapsedMilliseconds column. Given a null query and "3", the first column of the
            // result is TrustCount.
            DataSet check = WebManagement.CheckPerformance("SELECT 1 AS A UNION ALL SELECT 2", null);
            Assert.Equal(2, check.Tables[0].Rows.Count);
            Assert.True(check.Tables[1].Columns.Contains("ElapsedMilliseconds"));
            Assert.Equal("TrustCount", WebManagement.CheckPerformance(null, "3").Tables[0].Columns[0].ColumnName);
        }

        [Fact]
        public void ApiMessagesErrorsAndExceptionsAreWrittenToTheirLogFiles()
        {
            APIManagement.LogAPIMessagesToFile("Message " + tag);
            APIManagement.LogAPIErrorToFile("Error " + tag);
            ExceptionHandler.ProcessException(new InvalidOperationException("Exception " + tag));

            // The API log files are named by hour with "hh", which in .NET is the 12-hour clock,
            // while the exception log is named by day. The test builds both names from the current
            // time.
            string folder = APIManagement.GetConfigurationValue("WebAPILoggingFilePath"), hour = DateTime.Now.ToString("yyyyMMddhh");
            Assert.Contains("Message " + tag, File.ReadAllText(Path.Combine(folder, "APIMessages_" + hour + ".txt")));
            Assert.Contains("Error " + tag, File.ReadAllText(Path.Combine(folder, "APIError_" + hour + ".txt")));
            Assert.Contains("Exception " + tag, File.ReadAllText(ConfigurationHelper.AppSettingConfigurationFolderPath + "Log/"
                + APIManagement.GetConfigurationValue("ErrorLogFileName") + DateTime.Today.ToString("yyyyMMdd") + ".txt"));
            // An unknown key returns an empty string, not null.
            Assert.Equal("", APIManagement.GetConfigurationValue("NoSuchKey" + tag));

            // One properties dictionary logged twice: both entries are written, the caller's dictionary stays as given.
            var properties = new Dictionary<string, object> { { "Page", "Admin" } };
            LogManager.Log("Logged " + tag, "u1", properties);
            LogManager.Log("Logged again " + tag, "u2", properties);
            // Single requires exactly one line ending with the second message, and that line
            // carries the second caller's user id.
            Assert.Contains("User ID=u2", File.ReadAllLines(ConfigurationManager.AppSettings["EnterpriseLibraryLogFile"]).Single(l => l.EndsWith("Logged again " + tag)));
            Assert.Equal(new[] { "Page" }, properties.Keys);
        }
    }
}

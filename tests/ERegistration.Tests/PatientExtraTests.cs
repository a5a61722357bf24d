/*
 * Runs PatientDataProvider against a database through xUnit facts covering patient transfers,
 * shares, access and expenditure reports, monthly patient counts, audit notes, referral activities
 * and message-board reads. xUnit builds a new instance of the class for each fact, so each test
 * starts from TestHost.NewContext and has its own random userId. Patients come from
 * NurseFormOrderTests.NewPatient, and the assertions show what it seeds: first name "Ann", birth
 * date 1950-02-03 and hospital number "H" plus the first eight characters of the id. Where the
 * data could hold other rows, results are filtered to this test's ids or compared after sorting,
 * because row order is not relied on.
 */
using System;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>Transfer, sharing, reports, audit, referrals and messages of a patient through PatientDataProvider.</summary>
    public class PatientExtraTests
    {
        /// <summary>
        /// Each fact gets a fresh GUID here, so rows saved by one test never share a user id with
        /// another's; GetRecentlyWorkedItem(userId) therefore sees only this test's accesses.
        /// </summary>
        private readonly string userId = Guid.NewGuid().ToString();

        public PatientExtraTests()
        {
            TestHost.NewContext();
        }

        [Fact]
        public void TransfersWaitForTheReceivingHcpUntilCompleted()
        {
            string hcp = Guid.NewGuid().ToString();
            // Both patients name the same receiving HCP, so the waiting view for hcp lists two
            // transfers.
            var first = new Patient { PatientId = NurseFormOrderTests.NewPatient(), DischargeReceivingHcpId = hcp };
            var second = new Patient { PatientId = NurseFormOrderTests.NewPatient(), DischargeReceivingHcpId = hcp };
            PatientDataProvider.PatientTransferSave(first, userId);
            PatientDataProvider.PatientTransferSave(second, userId);

            var waiting = PatientDataProvider.PatientViewTransferGet(hcp);
            Assert.Equal(2, waiting.Count);
            Assert.All(waiting, t => Assert.Equal("Ann", t.FirstName));
            // The birth date read back through the transfer is the one NewPatient seeded, so
            // transfer rows carry patient details.
            Assert.Equal(new DateTime(1950, 2, 3), PatientDataProvider.PatientTransferGetById(waiting[0].PatientTransferId).DateOfBirth);
            // While the transfer is not active the detail check answers Warning; after IsActive is
            // saved below it answers Success.
            Assert.Equal(ResponseCode.Warning, PatientDataProvider.PatientTransferDetail(first.PatientId, hcp));

            first.IsActive = true;
            // Saving the same patient again with IsActive true completes its cycle, which is why
            // only the second transfer is still waiting on the next line.
            PatientDataProvider.PatientTransferSave(first, userId);
            string stillWaiting = PatientDataProvider.PatientViewTransferGet(hcp).Single().PatientTransferId;
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientTransferDetail(first.PatientId, hcp));
            // The search is not narrowed to this test, so its rows are filtered to the two
            // transfer ids returned above.
            var recent = PatientDataProvider.PatientTransferredPatientSearch(-1, 0, null).Where(t => waiting.Any(w => w.PatientTransferId == t.PatientTransferId)).ToList();
            Assert.Equal(new[] { false, true }, recent.Select(t => t.IsTransferCycleCompleted).OrderBy(c => c).ToArray());
            // OrderBy on a bool puts false first, so the completed transfer (not stillWaiting)
            // comes before the pending one, giving "Completed" then "Pending".
            Assert.Equal(new[] { "Completed", "Pending" }, recent.OrderBy(t => t.PatientTransferId == stillWaiting).Select(t => t.TransferCycleStatusAsString));
        }

        [Fact]
        public void SharesAreListedForThePatientAndTheHcpUntilEnded()
        {
            string patientId = NurseFormOrderTests.NewPatient(), hcp1 = Guid.NewGuid().ToString(), hcp2 = Guid.NewGuid().ToString();
            PatientDataProvider.PatientShareDetail(new PatientShare { PatientId = patientId, HcpId = hcp1, LoggedUserId = userId });
            PatientDataProvider.PatientShareDetail(new PatientShare { PatientId = patientId, HcpId = hcp2, LoggedUserId = userId });
            var open = PatientDataProvider.PatientShareViewtData(new PatientShare { PatientId = patientId });
            // The result is keyed (Values), so HCP ids are compared after sorting instead of by
            // position.
            Assert.Equal(new[] { hcp1, hcp2 }.OrderBy(h => h), open.Values.Select(s => s.HcpId).OrderBy(h => h));
            var shared = PatientDataProvider.PatientViewSharedPatientsGet(hcp1);
            // Only hcp1's share lists this patient, and its hospital number is the seeded "H" plus
            // the first eight id characters.
            Assert.Equal("H" + patientId.Substring(0, 8), shared.Single().PatientHospitalNumber);

            // Updating by PatientShareId ends hcp1's share; the checks that follow show it leaves
            // the open list and hcp1's view, yet still counts in PatientShareSearch, which returns
            // both shares.
            PatientDataProvider.PatientShareDetailUpdate(new PatientShare { PatientShareId = shared[0].PatientShareId, PatientId = patientId, LoggedUserId = userId });
            Assert.Equal(hcp2, PatientDataProvider.PatientShareViewtData(new PatientShare { PatientId = patientId }).Values.Single().HcpId);
            Assert.Empty(PatientDataProvider.PatientViewSharedPatientsGet(hcp1));
            Assert.Equal(2, PatientDataProvider.PatientShareSearch(new PatientShare { PatientId = patientId }).Count);
        }

        [Fact]
        public void AccessesAndOrdersAreReported()
        {
            // A fresh trust id scopes the reports below to just these two patients.
            string trustId = Guid.NewGuid().ToString(), first = NurseFormOrderTests.NewPatient(trustId), second = NurseFormOrderTests.NewPatient(trustId);
            // A null visit id starts a new access and returns its id; passing that id back returns
            // the same id, yet the report below counts it as a second access.
            string visit = PatientDataProvider.PatientAccessSave(null, first, userId);
            Assert.Equal(visit, PatientDataProvider.PatientAccessSave(visit, first, userId));
            PatientDataProvider.PatientAccessSave(null, second, userId);
            Assert.Equal(new[] { first, second }.OrderBy(p => p), PatientDataProvider.GetRecentlyWorkedItem(userId).Keys.OrderBy(p => p));
            var accesses = PatientDataProvider.ReportPatientAccess(trustId, DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Year, DateTime.Today.Month);
            // first was accessed twice and second once, hence counts 1 and 2 after sorting.
            Assert.Equal(new[] { 1, 2 }, accesses.Select(a => a.AccessCounter).OrderBy(c => c).ToArray());

            foreach (var patientId in new[] { first, second })
            {
                // Each patient gets one order line of cost 9, which the expenditure report returns
                // as the double 9d.
                OrderManagement.OrderLineCreate(new OrderLine { PatientId = patientId, OrderNumber = "SO-" + patientId, CrmDeliveryLineId = "L1",
                    Quantity = 2, CostPerLine = 9m, DispatchDate = DateTime.Today });
            }
            var spend = PatientDataProvider.ReportPatientExpenditure(trustId, -1, 0);
            Assert.Equal(2, spend.Count);
            Assert.All(spend, s => Assert.Equal(9d, s.CostPerLine));
        }

        [Fact]
        public void NewPatientsAreCountedPerMonth()
        {
            string trustId = Guid.NewGuid().ToString(), first = NurseFormOrderTests.NewPatient(trustId), second = NurseFormOrderTests.NewPatient(trustId);
            // @p0 is first and @p1 the trust; both patients get a May 2031 registration date, and
            // IF marks first as adult 'A' and second as paediatric 'P'.
            TestHost.Sql("UPDATE Patient SET DischargeRegistrationDate = '2031-05-06', AdultPaediatric = IF(PatientId = @p0, 'A', 'P') WHERE TrustId = @p1", first, trustId);

            var figures = PatientDataProvider.ReportPatientNumber(trustId, 2031, 5);
            var added = figures.Single(f => f.Status == "New");
            // One adult plus one paediatric gives a New total of 2.
            Assert.Equal(new[] { 1, 1, 2 }, new[] { added.Adult, added.Paediatric, added.Total });
            Assert.Equal(0, figures.Single(f => f.Status == "Inactive").Total);
            Assert.Equal(new[] { first, second }.OrderBy(p => p), PatientDataProvider.ReportPatientNumberPatients("New", trustId, 2031, 5).Select(p => p.PatientId).OrderBy(p => p));
            // June 2031 to January 2032 leaves out May, so no patients are exported.
            Assert.Empty(PatientDataProvider.ReportPatientNumberPatientsExport("New", trustId, 2031, 6, 2032, 1));
        }

        [Fact]
        public void AuditNotesAndAuditedEmailsAreFound()
        {
            string patientId = NurseFormOrderTests.NewPatient();
            PatientDataProvider.PatientAuditSave(patientId, "Address changed", userId);
            PatientDataProvider.PatientAuditSave(patientId, "Product added", userId);
            var notes = PatientDataProvider.PatientAuditSearch(patientId, null, null, null, null, null);
            Assert.Equal(new[] { "Address changed", "Product added" }, notes.Select(n => n.Notes).OrderBy(n => n));
            // With no criteria at all the search returns null rather than an empty list.
            Assert.Null(PatientDataProvider.PatientAuditSearch(null, null, null, null, null, null));
            // The number is saved upper-cased (as PatientSave does) and searched as typed; the audit search finds it too.
            string number = "hn" + patientId.Substring(0, 8);
            // The hospital number is stored encrypted, so the test writes it through
            // EncryptPatientData to match what the search compares against.
            TestHost.Sql("UPDATE Patient SET PatientHospitalNumber = @p1 WHERE PatientId = @p0", patientId, DataProviderBase.EncryptPatientData(number.ToUpper()));
            // The lower-case number as typed still finds both audit notes of the upper-cased
            // stored value.
            Assert.Equal(2, PatientDataProvider.PatientAuditSearch(null, number, null, null, null, null).Count);
            Assert.Equal(2, LookupManagement.AuditSearch("PatientAudit", number, -1, 0).Tables[0].Rows.Count);

            // The email audit is created through LookupManagement and read back by id through
            // PatientDataProvider.
            string emailId = LookupManagement.EmailAuditCreate(new EmailAudit { MailSubject = "Transfer", MailTo = "hcp@example.org", MailContent = "body" });
            Assert.Equal("Transfer", PatientDataProvider.PatientEmailAuditGet(emailId).MailSubject);
        }

        [Fact]
        public void ReferralActivitiesCarryTheirReferralAndListForThePatient()
        {
            string patientId = NurseFormOrderTests.NewPatient();
            foreach (var reason in new[] { "Tube change", "Review" })
            {
                // Dates and KPI flags are passed as strings here, in the forms "01/02/2030 10:00"
                // and "true"/"false".
                var activity = new PatientReferralActivity { Requestor = "Dr Who", ActivityRecipientId = patientId, DateRequiredBy = "01/02/2030 10:00",
                    IsKPIRelated = "true", IsWithinKPITimeFrame = "false", IsOutOfOffice = "false", ReasonForReferral = reason, CreatedBy = userId };
                string activityId = PatientDataProvider.PatientReferralActivitySave(activity);
                Assert.False(string.IsNullOrEmpty(activityId));
                Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientReferralCreate(new PatientReferralData { ActivityId = activityId, PatientId = patientId, ReasonForReferral = reason, TubeCheck = true }));
                Assert.Equal(reason, PatientDataProvider.GetPatientReferralDetails(activityId).Rows[0]["ReasonForReferral"]);
                // No receiving HCP was given for the activity, so the lookup yields an empty
                // string rather than null.
                Assert.Equal("", PatientDataProvider.GetReceivingHCPForActivity(activityId));
            }
            // Both activities created in the loop appear in the patient's task list.
            Assert.Equal(2, PatientDataProvider.PatientTaskListData(patientId).Rows.Count);
            // A referral for an unknown activity id is refused with RecordNotFound.
            Assert.Equal(ResponseCode.RecordNotFound, PatientDataProvider.PatientReferralCreate(new PatientReferralData { ActivityId = Guid.NewGuid().ToString(), PatientId = patientId }));
            Assert.Equal(0, PatientDataProvider.GetTrustTimings(Guid.NewGuid().ToString()).Rows.Count);
            Assert.Equal(0, PatientDataProvider.GetUserIdForANA(Guid.NewGuid().ToString()).Rows.Count);
        }

        [Fact]
        public void AcknowledgedMessagesAndTickerMessagesAreRead()
        {
            // The random suffix makes each title unique, so the ticker checks match this test's
            // messages among any others.
            string patientId = NurseFormOrderTests.NewPatient(), suffix = Guid.NewGuid().ToString("N");
            var ids = new[] { "Closure", "Delays" }.Select(title =>
            {
                var message = new MessageBoard { MessageBoardTitle = title + " " + suffix, MessageBoardContents = title + " " + suffix, IsTicker = true, IsGlobal = true };
                Assert.Equal(ResponseCode.Success, LookupDataProvider.MessageBoardSave(message, userId));
                // MessageBoardSave fills in MessageBoardId on the object, which is linked to the
                // patient and collected for the comparison below.
                LookupDataProvider.PatientMessageBoardSave(patientId, message.MessageBoardId);
                return message.MessageBoardId;
            }).ToList();
            // Acknowledged messages come back as message ids, matching the two linked above.
            Assert.Equal(ids.OrderBy(i => i), PatientDataProvider.GetPatientAcknowledgeMessages(patientId).OrderBy(i => i));
            // Both messages were saved with IsTicker and IsGlobal set, so their titles appear in
            // the ticker list.
            var ticker = PatientDataProvider.TickerMessages();
            Assert.Contains("Closure " + suffix, ticker);
            Assert.Contains("Delays " + suffix, ticker);
        }
    }
}

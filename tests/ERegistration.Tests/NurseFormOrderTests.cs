/*
 * Integration tests that drive nurse forms, their notifications and extras through
 * NurseFormDataProvider, and patient orders, order lines, order requests and holiday checks
 * through OrderManagement and WebManagement. Each test builds its own patient, form type or user
 * with fresh GUIDs, so searches can be narrowed to that patient and do not see rows from other
 * tests. Tests assert on the returned ResponseCode and then read the data back. The constructor
 * resets the test context before each test, and NewPatient and NewForm are internal static so
 * other test classes can reuse them.
 */
using System;
using System.Data;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>Nurse forms through NurseFormDataProvider; orders through OrderManagement.</summary>
    public class NurseFormOrderTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test passes its own GUID as the
        /// acting user to saves and deletes.
        /// </summary>
        private readonly string userId = Guid.NewGuid().ToString();

        public NurseFormOrderTests()
        {
            // Runs before every test body, because xUnit constructs the class once per test.
            TestHost.NewContext();
        }

        /// <summary>A patient row for the jobs to hang on (names stored encrypted, as the patient area stores them).</summary>
        internal static string NewPatient(string trustId = null)
        {
            // The first eight characters of this id make the last name and hospital number differ
            // between patients, e.g. id "3f2a9c1e-…" gives "Lee 3f2a9c1e" and "H3f2a9c1e".
            string id = Guid.NewGuid().ToString();
            // The names and hospital number are encrypted with EncryptPatientData so that reads
            // which decrypt return plain text, as the "Ann" check in the first test relies on. A
            // null trustId gets a random GUID, and callers use the result as the patient id.
            return TestHost.Sql("INSERT INTO Patient (PatientId, FirstName, LastName, PatientHospitalNumber, " +
                "DateOfBirth, TrustId, IsDeleted, IsHcpDeleted, DateCreated, DateModified) VALUES (@p0, @p1, @p2, @p3, " +
                "'1950-02-03', @p4, FALSE, FALSE, NOW(), NOW())", id, DataProviderBase.EncryptPatientData("Ann"),
                DataProviderBase.EncryptPatientData("Lee " + id.Substring(0, 8)), DataProviderBase.EncryptPatientData("H" + id.Substring(0, 8)),
                trustId ?? Guid.NewGuid().ToString());
        }

        internal static NurseForm NewForm(string patientId, string typeId, bool troubleshoot)
        {
            // Builds an unsaved form. File format and priority take the first key of each
            // ListManager list so both point at existing lookup values.
            return new NurseForm
            {
                PatientId = patientId, NurseFormTypeId = typeId, IsTroubleshoot = troubleshoot, VisitType = "HOME",
                FileFormatId = ListManager.FileFormatList.Keys.First(), VisitDate = DateTime.Today,
                NurseFormPriorityTypeId = ListManager.NurseFormPriorityTypeList.Keys.First(),
                EmailAddressesOfNurseManagers = "nm@example.org"
            };
        }

        private string NewFormType()
        {
            // Eight hex characters keep the description and shortcode distinct across tests and
            // runs.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            var type = new NurseFormType { NurseFormTypeDescription = "Visit " + suffix, NurseFormTypeShortcode = "V" + suffix, IsActive = true };
            Assert.Equal(ResponseCode.Success, LookupDataProvider.NurseFormTypeSave(type, userId));
            // NurseFormTypeSave fills in the id on the passed object, and that id is read back
            // here.
            return type.NurseFormTypeId;
        }

        [Fact]
        public void NurseFormsAreSavedFoundReportedAndDeleted()
        {
            string patientId = NewPatient(), typeId = NewFormType();
            NurseForm first = NewForm(patientId, typeId, true), second = NewForm(patientId, typeId, false);
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(first, userId));
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(second, userId));
            // Each save of a new form receives its own auto number.
            Assert.NotEqual(first.NurseFormAutoNumber, second.NurseFormAutoNumber);

            // Saving a form that already has an id updates it. The patient search below still
            // finds only two forms, so no third row was added.
            first.VisitType = "CLINIC";
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(first, userId));
            NurseForm got = NurseFormDataProvider.NurseFormGet(first.NurseFormId);
            Assert.Equal("CLINIC", got.VisitType);
            Assert.Equal("Ann", got.PatientFirstName);

            var byPatient = NurseFormDataProvider.NurseFormSearch(new NurseFormSearch { PatientId = patientId });
            Assert.Equal(2, byPatient.Count);
            // DateCreatedFromDaysAdd -1 limits creation dates to a window starting a day before
            // today. Together with IsTroubleshoot it matches only the first form.
            var troubleshoot = NurseFormDataProvider.NurseFormSearch(new NurseFormSearch { PatientId = patientId, IsTroubleshoot = true, DateCreatedFromDaysAdd = -1 });
            Assert.Equal(new[] { first.NurseFormId }, troubleshoot.Keys.ToArray());
            var report = NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { PatientId = patientId, NurseFormTypeIds = new[] { typeId }.ToList() });
            Assert.Equal(2, report.Count);
            // With IsTroubleshoot false, the report returns only the second form.
            Assert.Single(NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { PatientId = patientId, IsTroubleshoot = false }));

            NurseFormDataProvider.NurseFormDelete(second.NurseFormId, userId);
            // After delete, NurseFormGet returns null and the patient search drops the form.
            Assert.Null(NurseFormDataProvider.NurseFormGet(second.NurseFormId));
            Assert.Single(NurseFormDataProvider.NurseFormSearch(new NurseFormSearch { PatientId = patientId }));
        }

        [Fact]
        public void NurseFormNotificationsAreAcknowledgedByTheirHcp()
        {
            NurseForm form = NewForm(NewPatient(), NewFormType(), false);
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(form, userId));
            User acknowledging = ActivityTests.NewUser("ack", Role.HCP);
            // hcp1 is a real user, so the acknowledger's names can be joined in. hcp2 is a random
            // GUID with no user row.
            string hcp1 = acknowledging.UserId, hcp2 = Guid.NewGuid().ToString();
            NurseFormDataProvider.NurseFormNotificationCreate(new NurseFormNotification { NurseFormId = form.NurseFormId, HCPId = hcp1, IsNotified = true }, userId);
            NurseFormDataProvider.NurseFormNotificationCreate(new NurseFormNotification { NurseFormId = form.NurseFormId, HCPId = hcp2, IsNotified = true }, userId);
            Assert.Equal(2, NurseFormDataProvider.NurseFormNotificationSearch(form.NurseFormId).Tables[0].Rows.Count);
            Assert.False(NurseFormDataProvider.NurseFormNotificationIsHcpAcknowledged(form.NurseFormId, hcp1));

            // Acknowledging as hcp1 marks only hcp1's notification. It also fills the form's
            // AcknowledgedBy fields from that user's record.
            NurseFormDataProvider.NurseFormAcknowledge(form.NurseFormId, hcp1);
            Assert.True(NurseFormDataProvider.NurseFormNotificationIsHcpAcknowledged(form.NurseFormId, hcp1));
            Assert.False(NurseFormDataProvider.NurseFormNotificationIsHcpAcknowledged(form.NurseFormId, hcp2));
            NurseForm got = NurseFormDataProvider.NurseFormGet(form.NurseFormId);
            Assert.True(got.IsAcknowledged);
            Assert.Equal(new[] { hcp1, acknowledging.FirstName, acknowledging.LastName }, new[] { got.AcknowledgedBy, got.AcknowledgedByFirstName, got.AcknowledgedByLastName });
            // Search by AcknowledgedHcpId returns exactly this form, with the acknowledger's names
            // filled in.
            NurseForm found = NurseFormDataProvider.NurseFormSearch(new NurseFormSearch { AcknowledgedHcpId = hcp1 }).Values.Single();
            Assert.Equal(new[] { form.NurseFormId, acknowledging.FirstName, acknowledging.LastName }, new[] { found.NurseFormId, found.AcknowledgedByFirstName, found.AcknowledgedByLastName });
            Assert.Single(NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { AcknowledgedHcpId = hcp1 }));
        }

        [Fact]
        public void NurseFormExtrasAreSavedListedAndDeleted()
        {
            NurseForm form = NewForm(NewPatient(), NewFormType(), false);
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(form, userId));
            // Extras are saved in the order 2 then 1. The search below must still list them by
            // Sequence.
            var page2 = new NurseFormExtra { NurseFormId = form.NurseFormId, FileFormatId = form.FileFormatId, Sequence = 2 };
            var page1 = new NurseFormExtra { NurseFormId = form.NurseFormId, FileFormatId = form.FileFormatId, Sequence = 1 };
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormExtraSave(page2, userId));
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormExtraSave(page1, userId));
            Assert.Equal(new[] { 1, 2 }, NurseFormDataProvider.NurseFormExtraSearch(form.NurseFormId).Values.Select(e => e.Sequence).ToArray());

            // Deleting by extra id leaves only page2.
            NurseFormDataProvider.NurseFormExtraDelete(page1.NurseFormExtraId, userId);
            Assert.Equal(new[] { page2.NurseFormExtraId }, NurseFormDataProvider.NurseFormExtraSearch(form.NurseFormId).Keys.ToArray());
        }

        [Fact]
        public void NurseFormSaveAndExtraSaveRefuseAFormThatIsNotThere()
        {
            NurseForm form = NewForm(NewPatient(), NewFormType(), false);
            Assert.Equal(ResponseCode.Success, NurseFormDataProvider.NurseFormSave(form, userId));
            // The form object keeps its id after delete, so the next save targets a missing row.
            // The expected result is RecordNotFound, not a fresh insert.
            NurseFormDataProvider.NurseFormDelete(form.NurseFormId, userId);
            Assert.Equal(ResponseCode.RecordNotFound, NurseFormDataProvider.NurseFormSave(form, userId));
            var extra = new NurseFormExtra { NurseFormId = form.NurseFormId, FileFormatId = form.FileFormatId, Sequence = 1 };
            // An extra that points at the deleted form is also refused, and its id stays
            // unassigned.
            Assert.Equal(ResponseCode.RecordNotFound, NurseFormDataProvider.NurseFormExtraSave(extra, userId));
            Assert.Null(extra.NurseFormExtraId);
        }

        [Fact]
        public void OrdersAndLinesAreCreatedAndShownWithTheNextDelivery()
        {
            string patientId = NewPatient();
            // Despite the names, "june" dispatches on day 20 and "july" on day 5, so the order
            // number sequence and the date sequence run opposite ways.
            var june = new Order { PatientId = patientId, OrderNumber = "SO-1", DispatchDate = DateTime.Today.AddDays(20) };
            var july = new Order { PatientId = patientId, OrderNumber = "SO-2", DispatchDate = DateTime.Today.AddDays(5) };
            Assert.Equal(ResponseCode.Success, OrderManagement.OrderCreate(june));
            Assert.Equal(ResponseCode.Success, OrderManagement.OrderCreate(july));
            Assert.False(string.IsNullOrEmpty(june.OrderId));
            foreach (var order in new[] { june, july })
            {
                // Lines attach to an order by PatientId and OrderNumber, not by OrderId.
                // CostPerLine is set directly here: 3 × 2.5 = 7.5.
                var line = new OrderLine { PatientId = patientId, OrderNumber = order.OrderNumber, CrmDeliveryLineId = "L-" + order.OrderNumber,
                    Quantity = 3, CostPerProduct = 2.5m, CostPerLine = 7.5m, DispatchDate = order.DispatchDate.Value, DeliveryReferenceNumber = "D1" };
                Assert.Equal(ResponseCode.Success, OrderManagement.OrderLineCreate(line));
            }

            DataTable lines = OrderManagement.PatientOrderSearch(patientId).Tables[0];
            // The expected SO-1, SO-2 sequence is not ascending by dispatch date, because SO-1
            // dispatches later.
            Assert.Equal(new[] { "SO-1", "SO-2" }, lines.Rows.Cast<DataRow>().Select(r => (string)r["OrderNumber"]).ToArray());
            Assert.Equal(7.5m, (decimal)lines.Rows[0]["CostPerLine"]);
            // The next delivery is the earliest dispatch date, day 5 rather than day 20. It comes
            // back as a string and is compared with DateTime.ToString(), so both sides use the
            // current culture.
            Assert.Equal(DateTime.Today.AddDays(5).ToString(), OrderManagement.PatientOrderSearchNextDelivery(patientId));
            // A patient with no order lines gets an empty string, not null.
            Assert.Equal("", OrderManagement.PatientOrderSearchNextDelivery(NewPatient()));
        }

        [Fact]
        public void RepeatedOrdersAndDeliveryLinesAreReported()
        {
            string patientId = NewPatient();
            // An order with no dispatch date is accepted.
            Assert.Equal(ResponseCode.Success, OrderManagement.OrderCreate(new Order { PatientId = patientId, OrderNumber = "SO-9" }));
            var again = new Order { PatientId = patientId, OrderNumber = "SO-9" };
            // A second order with the same number for the same patient is rejected with its own
            // code, and no id is assigned.
            Assert.Equal(ResponseCode.OrderExistsForPatient, OrderManagement.OrderCreate(again));
            Assert.Null(again.OrderId);

            var line = new OrderLine { PatientId = patientId, OrderNumber = "SO-9", CrmDeliveryLineId = "L9", Quantity = 1, DispatchDate = DateTime.Today };
            Assert.Equal(ResponseCode.Success, OrderManagement.OrderLineCreate(line));
            // Resending an identical line reports that it already exists.
            Assert.Equal(ResponseCode.OrderDeliveryLineExistsForPatient, OrderManagement.OrderLineCreate(line));
            line.Quantity = 2;
            // Resending the same line with a changed quantity reports an update, and the stored
            // quantity becomes 2.
            Assert.Equal(ResponseCode.OrderDeliveryLineUpdateForPatient, OrderManagement.OrderLineCreate(line));
            Assert.Equal(2, (int)OrderManagement.PatientOrderSearch(patientId).Tables[0].Rows[0]["Quantity"]);
        }

        [Fact]
        public void PatientOrderRequestsAreSavedListedAndCheckedAgainstHolidays()
        {
            string patientId = NewPatient(), group = Guid.NewGuid().ToString();
            foreach (var product in new[] { "Feed A", "Feed B" })
            {
                // Both requests share one PlacedOrderGroupId, which groups them as a single placed
                // order.
                var request = new PatientCreateOrder { PatientId = patientId, DeliveryDate = DateTime.Today.AddDays(7), DeliveryNameAddress = "Ann Lee, 1 Road",
                    ProductDescription = product, Quantity = 4, PlacedOrderGroupId = group };
                OrderManagement.PatientCreateOrderSave(request, userId);
                Assert.False(string.IsNullOrEmpty(request.PatientCreateOrderId));
            }
            var requests = OrderManagement.PatientCreateOrderGet(patientId);
            Assert.Equal(new[] { "Feed A", "Feed B" }, requests.Select(r => r.ProductDescription).ToArray());
            // RowNumber is a long numbering the requests 1 and 2 in the order they were saved.
            Assert.Equal(new long[] { 1, 2 }, requests.Select(r => r.RowNumber).ToArray());
            Assert.All(requests, r => Assert.Equal(group, r.PlacedOrderGroupId));

            var unknown = new PatientCreateOrder { PatientCreateOrderId = Guid.NewGuid().ToString(), PatientId = patientId, DeliveryDate = DateTime.Today, ProductDescription = "x", DeliveryNameAddress = "y" };
            // A request carrying an id that matches no row throws ApplicationException instead of
            // being inserted.
            Assert.Throws<ApplicationException>(() => OrderManagement.PatientCreateOrderSave(unknown, userId));

            // A random day within about 3000 days after 2090-01-01, plus a random region, keeps
            // these holidays from clashing with other rows.
            DateTime day = new DateTime(2090, 1, 1).AddDays(new Random().Next(3000));
            string region = Guid.NewGuid().ToString();
            WebManagement.HolidaySave(new HolidayData { HolidayName = "Bank holiday", HolidayDateTime = day, Region = region, UserId = userId });
            WebManagement.HolidaySave(new HolidayData { HolidayName = "Boxing day", HolidayDateTime = day.AddDays(1), Region = region, UserId = userId });
            // CheckValidDeliveryDate takes no region, and its result must include both new dates
            // from the random region.
            var holidays = OrderManagement.CheckValidDeliveryDate().Select(h => h.HolidayDate).ToList();
            Assert.Contains(day, holidays);
            Assert.Contains(day.AddDays(1), holidays);
        }
    }
}

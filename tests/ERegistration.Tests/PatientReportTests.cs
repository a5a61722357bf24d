/*
 * Integration tests for the patient report and data-export queries of PatientDataProvider. Each
 * test seeds its own rows through the TestHost helpers, NurseFormOrderTests.NewPatient and raw
 * SQL, then reads them back through the provider. Trust and product names carry a per-instance
 * tag, so each assertion matches only rows made by that test. The asserted "Ann", "Lee " plus the
 * first eight characters of the id, and "H" plus those characters are the values these tests
 * expect for patients made by NurseFormOrderTests.NewPatient.
 */
using System;
using System.Data;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>Patient reports and data exports through PatientDataProvider.</summary>
    public class PatientReportTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh user id and a
        /// 32-character hex tag with no hyphens.
        /// </summary>
        private readonly string userId = Guid.NewGuid().ToString(), tag = Guid.NewGuid().ToString("N");

        public PatientReportTests()
        {
            // Runs before every test, because xUnit calls the constructor once per test.
            TestHost.NewContext();
        }

        /// <summary>
        /// Bypasses the management layer: a FEED product named after the patient text and the tag
        /// is created, then linked with a direct insert. For example, AddFeed(first, "Shake") links
        /// a product called "Shake &lt;tag&gt;".
        /// </summary>
        private void AddFeed(string patientId, string name)
        {
            string productId = NewProduct(name + " " + tag, TypeId("ProductType", "FEED"));
            Sql("INSERT INTO PatientProduct (PatientProductId, PatientId, ProductId, DateCreated, DateModified) VALUES (@p0, @p1, @p2, NOW(), NOW())",
                Guid.NewGuid().ToString(), patientId, productId);
        }

        [Fact]
        public void PatientsAmendmentsReviewsAndSharedTrustsAreReported()
        {
            string north = NewTrust("North " + tag, isSetup: true), south = NewTrust("South " + tag, isSetup: true);
            string first = NurseFormOrderTests.NewPatient(north), second = NurseFormOrderTests.NewPatient(north), other = NurseFormOrderTests.NewPatient(south);
            // The patient in the south trust must be left out. Both key lists are sorted because
            // the order of the dictionary is not part of what is checked.
            Assert.Equal(new[] { first, second }.OrderBy(p => p), PatientDataProvider.PatientReportSearch(new PatientSearch { TrustId = north }).Keys.OrderBy(p => p));
            // The contact fields are written already encrypted, so the assertion below shows that
            // the report decrypts them back to the plain text.
            Sql("UPDATE Patient SET CarerName = @p1, CarerTelephoneNumber = @p2, EmailAddress = @p3, ContactNumber = @p4, MobileNumber = @p5 WHERE PatientId = @p0",
                first, DataProviderBase.EncryptPatientData("Carer"), DataProviderBase.EncryptPatientData("0113 496 0001"),
                DataProviderBase.EncryptPatientData("ann@example.org"), DataProviderBase.EncryptPatientData("0113 496 0002"), DataProviderBase.EncryptPatientData("07700 900124"));
            var reported = PatientDataProvider.PatientReportSearch(new PatientSearch { PatientId = first }).Values.Single();
            Assert.Equal(new[] { "North " + tag, "Carer", "0113 496 0001", "ann@example.org", "Ann", "Lee " + first.Substring(0, 8), "0113 496 0002", "07700 900124", "H" + first.Substring(0, 8) },
                new[] { reported.TrustName, reported.CarerName, reported.CarerTelephoneNumber, reported.EmailAddress, reported.FirstName, reported.LastName, reported.ContactNumber, reported.MobileNumber, reported.PatientHospitalNumber });

            string regimentId;
            // The first patient is submitted twice and the second once. The amendment report below
            // is therefore expected to give one row per patient, with totals 1 and 2, for a month
            // range that runs from this month to this month.
            foreach (var patientId in new[] { first, first, second })
            {
                PatientDataProvider.PatientRegistrationSubmit(patientId, true, userId, true, out regimentId);
            }
            var amendments = PatientDataProvider.ReportPatientAmendment(north, DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Year, DateTime.Today.Month);
            Assert.Equal(new[] { 1, 2 }, amendments.Select(a => a.Total).OrderBy(t => t).ToArray());
            Assert.All(amendments, a => Assert.Equal("Ann", a.FirstName));

            // The values are stored as strings. The review row is expected to show the weight with
            // a " kg" suffix, and the feed names joined by ", " in alphabetical order, so Pudding
            // comes before Shake even though it was added later.
            Sql("UPDATE Patient SET CPBMI = '21.5', CPWeightKg = '60', CPContactDate = NOW() WHERE PatientId = @p0", first);
            AddFeed(first, "Shake");
            AddFeed(first, "Pudding");
            DataRow review = PatientDataProvider.PatientReviewONSProgressSearch(first).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "21.5", "60 kg", "Pudding " + tag + ", Shake " + tag }, new[] { review["CPBMI"], review["CPWeight"], review["CPONSProducts"] });
            // The second patient has no CP data and no feeds, so the table is empty rather than
            // null.
            Assert.Empty(PatientDataProvider.PatientReviewONSProgressSearch(second).Rows);

            string hcp = Guid.NewGuid().ToString();
            // One HCP shares patients from two trusts, and the report is expected to list the
            // trust names in order, North before South.
            PatientDataProvider.PatientShareDetail(new GalteTec.Client.Cytebex.ERegistration.Common.Entity.PatientShare { PatientId = first, HcpId = hcp, LoggedUserId = userId });
            PatientDataProvider.PatientShareDetail(new GalteTec.Client.Cytebex.ERegistration.Common.Entity.PatientShare { PatientId = other, HcpId = hcp, LoggedUserId = userId });
            Assert.Equal(new[] { "North " + tag, "South " + tag }, PatientDataProvider.ReportSharedTrustDetails(hcp).Select(t => t.TrustName));
        }

        [Fact]
        public void PatientsAndTheirProductsAreExported()
        {
            string trustId = NewTrust("Export " + tag, isSetup: true), first = NurseFormOrderTests.NewPatient(trustId), second = NurseFormOrderTests.NewPatient(trustId);
            // Only the first patient is made ACTIVE, which is why the IsCurrentOnly search below
            // returns just that id.
            Sql("UPDATE Patient SET PatientStatusId = (SELECT s.PatientStatusId FROM PatientStatus s WHERE s.PatientStatusShortcode = 'ACTIVE') WHERE PatientId = @p0", first);
            AddFeed(first, "Shake");
            AddFeed(first, "Pudding");

            var all = PatientDataProvider.DataExportGetPatients(new PatientSearch { TrustId = trustId });
            Assert.Equal(new[] { first, second }.OrderBy(p => p), all.Keys.OrderBy(p => p));
            Assert.Equal("Export " + tag, all[first].TrustName);
            Assert.Equal("Ann", all[second].FirstName);
            Assert.Equal(new[] { first }, PatientDataProvider.DataExportGetPatients(new PatientSearch { TrustId = trustId, IsCurrentOnly = true }).Keys);
            // The reader is disposed by the using block; its rows are counted by hand because it
            // has no count.
            using (IDataReader reader = PatientDataProvider.DataExportGetAllPatients(new PatientSearch { TrustId = trustId }))
            {
                int rows = 0;
                while (reader.Read()) rows++;
                Assert.Equal(2, rows);
            }
            // A window from one day back to today covers patients created today. A start of
            // tomorrow (+1) excludes both of them.
            Assert.Equal(2, PatientDataProvider.PatientReportExport(new PatientSearch { TrustId = trustId, DateCreatedFromDaysAdd = -1, DateCreatedToDaysAdd = 0 }).Rows.Count);
            Assert.Equal(0, PatientDataProvider.PatientReportExport(new PatientSearch { TrustId = trustId, DateCreatedFromDaysAdd = 1 }).Rows.Count);

            DataTable products = PatientDataProvider.DataExportGetPatientProducts(first).Tables[0];
            // The product descriptions are expected in alphabetical order.
            Assert.Equal(new[] { "Pudding " + tag, "Shake " + tag }, products.Rows.Cast<DataRow>().Select(r => (string)r["ProductDescription"]));
            Assert.Equal(0, PatientDataProvider.DataExportGetPatientProducts(second).Tables[0].Rows.Count);
        }

        [Fact]
        public void EmptyIdsAndRangesGiveNothing()
        {
            // An empty patient id gives null, not an empty table as for a patient with no data.
            Assert.Null(PatientDataProvider.PatientReviewONSProgressSearch(""));
            string trustId = NewTrust("Empty " + tag, isSetup: true), patientId = NurseFormOrderTests.NewPatient(trustId);
            string regimentId;
            PatientDataProvider.PatientRegistrationSubmit(patientId, true, userId, true, out regimentId);
            // A range whose start year is after its end year yields no amendments, even though one
            // was just submitted.
            Assert.Empty(PatientDataProvider.ReportPatientAmendment(trustId, DateTime.Today.Year + 1, 1, DateTime.Today.Year, 1));
            Assert.Empty(PatientDataProvider.ReportSharedTrustDetails(Guid.NewGuid().ToString()));
        }
    }
}

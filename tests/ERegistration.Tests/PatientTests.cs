/*
 * Integration tests for the full patient lifecycle, driven through PatientManagement where the
 * business layer takes part and through PatientDataProvider otherwise. The lifecycle covers save,
 * submission, accept or reject, amendments stored as regiments, addresses, products and their
 * history, pump uplifts, and search, removal and deletion. Each test instance has its own
 * 8-character tag and its own trust with a contract, so names and hospital numbers built from the
 * tag keep each test's rows apart. The helpers build entities in memory; only SavedPatient saves
 * one. Steps within a test depend on the order they run in, because each call changes the
 * patient's submission status or product state for the calls that follow.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>
    /// Patients through PatientManagement where the business layer calls them, else the
    /// PatientDataProvider. Trusts, contracts, products and holidays come from the CRM, so their rows go in
    /// with plain SQL.
    /// </summary>
    public class PatientTests
    {
        /// <summary>
        /// The first 8 hex characters of a GUID. Because they are lower case, assertions compare
        /// stored hospital numbers with tag.ToUpper().
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string userId = Guid.NewGuid().ToString();
        private readonly string trustId;

        public PatientTests()
        {
            TestHost.NewContext();
            // The contract is created first and tied to the trust. Its name appears in the
            // product-deletion text checked in the history test.
            trustId = NewTrust("Trust " + tag, NewContract("Contract " + tag));
        }

        /// <summary>
        /// Builds a patient without saving it. The hospital number is number + tag, and the trust
        /// defaults to the class trust. The postcode is given in lower case, and the read-back
        /// checks expect it in upper case.
        /// </summary>
        private Patient NewPatient(string firstName, string number, string trust = null)
        {
            return new Patient
            {
                FirstName = firstName, LastName = "Last" + tag, PatientHospitalNumber = number + tag, AddressPostcode = "ab1 2cd",
                AddressLine1 = "1 High Street", DateOfBirth = new DateTime(1980, 5, 17), TrustId = trust ?? trustId,
                HcpId = Guid.NewGuid().ToString(), DischargeReceivingHcpId = userId, Gender = "F", AdultPaediatric = "Adult",
                PatientTypeId = TypeId("PatientType", "PATIENT"), IsH2HPatient = true
            };
        }

        /// <summary>
        /// Relies on the save filling in PatientId, since callers use patient.PatientId afterwards
        /// without ever setting it.
        /// </summary>
        private Patient SavedPatient(string firstName, string number)
        {
            Patient patient = NewPatient(firstName, number);
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(patient, userId, false));
            return patient;
        }

        /// <summary>
        /// Each call creates a new product, so two calls never clash in the duplicate check unless
        /// ProductId is copied over, as the duplicate test does. The CrmReference is unique for
        /// each call.
        /// </summary>
        private PatientProduct NewPatientProduct(Patient patient, string productType, string addressId = null)
        {
            return new PatientProduct
            {
                PatientId = patient.PatientId, ProductId = NewProduct(productType + " " + tag, TypeId("ProductType", productType)),
                ProductTypeId = TypeId("ProductType", productType), FeedCasesPerMonth = 4, FeedVolumePer24Hours = 1500,
                PlasticQuantity = 2, PatientAddressId = addressId, IsAwaitingAcceptance = true, CrmReference = "CRM-PP-" + Guid.NewGuid()
            };
        }

        /// <summary>
        /// A new, uniquely named AddressType is saved for every address. The address itself is only
        /// built here; the caller chooses which save call stores it.
        /// </summary>
        private PatientAddress NewAddress(Patient patient, string line1, bool isActive = true)
        {
            var type = new AddressType { AddressTypeDescription = line1 + " " + Guid.NewGuid(), AddressTypeShortcode = Guid.NewGuid().ToString(), IsActive = true };
            LookupDataProvider.AddressTypeSave(type, userId);
            return new PatientAddress
            {
                PatientId = patient.PatientId, AddressLine1 = line1, AddressTown = "Town", AddressPostcode = "zz9 9zz",
                AddressTypeId = type.AddressTypeId, IsActive = isActive
            };
        }

        [Fact]
        public void P1_PatientsAreSavedSubmittedAcceptedOrRejectedAndRead()
        {
            Patient ann = SavedPatient("Ann", "N1"), bob = SavedPatient("Bob", "N2");
            // Saving the same, already saved patient again also returns Success.
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(ann, userId, false));
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(NewPatientProduct(ann, "FEED"), userId));

            // A second submission while the first is pending returns
            // PatientIsAlreadyInSubmissionMode instead of submitting again.
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientManagement.PatientRegistrationSubmit(ann.PatientId, false, userId, false, false));
            Assert.Equal(ResponseCode.PatientIsAlreadyInSubmissionMode, PatientManagement.PatientRegistrationSubmit(ann.PatientId, false, userId, false, false));
            Assert.Equal(TypeId("PatientSubmissionStatus", "SUBMITTED"), PatientDataProvider.PatientSubmissionStatusGet(ann.PatientId));
            string crm = "CRM-" + tag;
            PatientManagement.PatientDischargeAccept(ann.PatientId, crm, DateTime.Now, userId);
            PatientManagement.PatientMarkAsMigrated(ann.PatientId, userId);
            PatientManagement.PatientRegistrationSubmit(bob.PatientId, false, userId, false, false);
            // Bob is rejected with a reason, which PatientGet returns at the end of this test.
            PatientDataProvider.PatientDischargeReject(bob.PatientId, "Incomplete", DateTime.Now, userId);

            Patient read = PatientDataProvider.PatientGet(ann.PatientId, trustId);
            // The hospital number and postcode come back in upper case. After the accept, the
            // status is ACTIVE and the CRM reference is the one passed to PatientDischargeAccept.
            Assert.Equal(new[] { "Ann", "Last" + tag, "N1" + tag.ToUpper(), "AB1 2CD", crm, "ACTIVE", "Trust " + tag },
                new[] { read.FirstName, read.LastName, read.PatientHospitalNumber, read.AddressPostcode, read.CrmReference, read.PatientSubmissionStatusShortcode, read.TrustName });
            // The product was created with IsAwaitingAcceptance true; after the accept it reads
            // false.
            Assert.False(read.Products.Values.Single().IsAwaitingAcceptance);
            // The same patient read through a different trust gives null.
            Assert.Null(PatientDataProvider.PatientGet(ann.PatientId, NewTrust("Trust " + tag)));
            Assert.Equal(ann.PatientId, PatientDataProvider.PatientSearchPatientId(crm, null));
            // The lookup by hospital number matches the lower-case "n2" against the stored "N2"
            // form.
            Assert.Equal(bob.PatientId, PatientDataProvider.PatientSearchPatientId(null, "n2" + tag));
            // The expected status text is the CRM reference, two spaces, then the status
            // shortcode.
            Assert.Equal(crm + "  ACTIVE", PatientDataProvider.PatientGetPatientStatus(crm));
            Assert.Equal(read.PatientAutoNumber, PatientManagement.PatientEregSpecificDataGet(ann.PatientId, trustId, false).PatientAutoNumber);
            Patient rejected = PatientDataProvider.PatientGet(bob.PatientId);
            Assert.Equal(new[] { "REJECTED", "Incomplete" }, new[] { rejected.PatientSubmissionStatusShortcode, rejected.PatientSubmissionRejectionReason });
        }

        [Fact]
        public void P1_AmendmentsAreSubmittedAsRegimentsAndAcceptedOrRejected()
        {
            Patient patient = SavedPatient("Amy", "R1");
            PatientManagement.PatientProductSave(NewPatientProduct(patient, "PLASTIC"), userId);
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientManagement.PatientRegistrationSubmit(patient.PatientId, false, userId, true, false));
            string first, second, none;
            // The data provider call with its second argument true creates an amendment and
            // returns its regiment id through the out parameter.
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientDataProvider.PatientRegistrationSubmit(patient.PatientId, true, userId, false, out first));
            // While that amendment is pending, another one is refused and the out value is not
            // used.
            Assert.Equal(ResponseCode.PatientHasPendingAmendment, PatientDataProvider.PatientRegistrationSubmit(patient.PatientId, true, userId, false, out none));
            Assert.Equal(first, PatientDataProvider.PatientSearchAmendmentId(patient.PatientId, first));
            Assert.Equal("Amy", PatientDataProvider.PatientRegimentGet(first).FirstName);
            Assert.Single(PatientDataProvider.PatientRegimentGet(first).Products);

            // Accepting the first amendment clears the pending state, so the next amendment is
            // allowed.
            PatientDataProvider.PatientRegimentDischargeAccept(patient.PatientId, first, "CRM-A-" + tag, DateTime.Now, userId);
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientDataProvider.PatientRegistrationSubmit(patient.PatientId, true, userId, false, out second));
            PatientDataProvider.PatientRegimentDischargeReject(patient.PatientId, second, "No", DateTime.Now, userId);

            var regiments = PatientDataProvider.RegimentSearch(new PatientSearch { PatientId = patient.PatientId });
            // Three regiments are expected for this patient, more than the two amendment ids
            // checked by key on the next line.
            Assert.Equal(3, regiments.Count);
            Assert.Equal(new[] { "ACTIVE", "REJECTED" }, new[] { first, second }.Select(r => regiments[r].PatientSubmissionStatusShortcode));
            Assert.Equal(3, PatientDataProvider.PatientRegimentSearch(patient.PatientId).Tables[0].Rows.Count);
            // After the second amendment is rejected, no pending regiment is left.
            Assert.False(PatientDataProvider.PatientGet(patient.PatientId).IsHasPendingRegiment);
        }

        [Fact]
        public void P1_PatientNumberUsedInTheTrustOrElsewhereIsRefused()
        {
            SavedPatient("Cat", "D1");
            // "d1" clashes with the saved "D1" in the same trust, so the number check ignores
            // case. The same number in another trust gives the system-wide code instead.
            Assert.Equal(ResponseCode.PatientWithSameNumberExistsInTrust, PatientManagement.PatientSave(NewPatient("Dan", "d1"), userId, false));
            Assert.Equal(ResponseCode.PatientWithSameNumberExistsInSystem, PatientManagement.PatientSave(NewPatient("Eve", "D1", NewTrust("Trust " + tag)), userId, false));
        }

        [Fact]
        public void P2_AddressesAreSavedFoundAndRemovedUnlessInUse()
        {
            Patient patient = SavedPatient("Fay", "A1");
            // Three save routes with different results: Home through PatientAddressSave (Success),
            // Work through the CRM save (CrsRequestSucceeded), and Old saved as inactive.
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientAddressSave(NewAddress(patient, "Home"), userId));
            PatientAddress work = NewAddress(patient, "Work"), old = NewAddress(patient, "Old", false);
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientDataProvider.PatientCrmAddressDataSave(work, userId));
            PatientDataProvider.PatientAddressSave(old, userId);

            // The active search returns only Home and Work, while SearchAll also includes the
            // inactive Old, giving three.
            var active = PatientDataProvider.PatientAddressSearch(patient.PatientId);
            Assert.Equal(new[] { "Home", "Work" }, active.Values.Select(a => a.AddressLine1));
            Assert.Equal(3, PatientDataProvider.PatientAddressSearchAll(patient.PatientId).Count);
            Assert.Equal("ZZ9 9ZZ", PatientDataProvider.PatientAddressGet(work.PatientAddressId).AddressPostcode);
            Assert.Equal(2, PatientDataProvider.PatientGet(patient.PatientId).Addresses.Count);

            // Once a product points at the Work address, deleting that address is refused.
            PatientManagement.PatientProductSave(NewPatientProduct(patient, "FEED", work.PatientAddressId), userId);
            Assert.Equal(ResponseCode.AddressCannotBeRemoved, PatientDataProvider.PatientAddressDelete(work.PatientAddressId, userId));
            // Takes the other active key, which can only be Home because the active set held
            // exactly Home and Work.
            string home = active.Keys.First(k => k != work.PatientAddressId);
            Assert.Equal(ResponseCode.CrsRequestSucceeded, PatientDataProvider.PatientAddressDelete(home, userId));
            Assert.Equal(new[] { work.PatientAddressId }, PatientDataProvider.PatientAddressSearch(patient.PatientId).Keys);
        }

        [Fact]
        public void P3_ProductsAreSavedSearchedHeldAndCheckedForDuplicates()
        {
            Patient patient = SavedPatient("Gus", "P1");
            PatientProduct feed = NewPatientProduct(patient, "FEED"), plastic = NewPatientProduct(patient, "PLASTIC");
            // This field is read back unchanged through PatientProductGet below.
            feed.AdditionalPumpDeliveryReason = "Spare";
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(feed, userId));
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(plastic, userId));
            // Same patient and same ProductId as feed, so the management save and the direct check
            // both report a duplicate, while a random product id passes.
            PatientProduct again = NewPatientProduct(patient, "FEED");
            again.ProductId = feed.ProductId;
            Assert.Equal(ResponseCode.ProductExistsForPatient, PatientManagement.PatientProductSave(again, userId));
            Assert.Equal(ResponseCode.ProductExistsForPatient, PatientDataProvider.PatientProductCheckExists(new PatientProductSearch { PatientId = patient.PatientId, ProductId = feed.ProductId }));
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientProductCheckExists(new PatientProductSearch { PatientId = patient.PatientId, ProductId = Guid.NewGuid().ToString() }));

            Assert.Equal(2, PatientDataProvider.PatientProductSearch(new PatientProductSearch { PatientId = patient.PatientId }).Count);
            // Filtering by ProductTypeId returns only the PLASTIC product.
            Assert.Equal(plastic.PatientProductId, PatientDataProvider.PatientProductSearch(new PatientProductSearch { PatientId = patient.PatientId, ProductTypeId = plastic.ProductTypeId }).Keys.Single());
            Assert.Equal("Spare", PatientDataProvider.PatientProductGet(feed.PatientProductId).AdditionalPumpDeliveryReason);
            Assert.Equal(1500, PatientDataProvider.PatientProductGetWebService(feed.PatientProductId).FeedVolumePer24Hours);
            Assert.Equal(2, PatientDataProvider.PatientProductListSearch(patient.PatientId).Rows.Count);
            Assert.Equal(feed.PatientProductId, PatientDataProvider.PatientProductSearchPatientProductId(patient.PatientId, feed.CrmReference));

            // Putting one product on hold sets its flag, and the patient search counts one on-hold
            // product.
            PatientDataProvider.PatientProductOnHold(plastic.PatientProductId, userId, true);
            Assert.True(PatientDataProvider.PatientProductSearchAll(patient.PatientId)[plastic.PatientProductId].IsProductOnHold);
            Assert.Equal(1, PatientDataProvider.PatientSearch(new PatientSearch { PatientId = patient.PatientId }).Values.Single().PatientProductOnHold);
            Assert.Equal(2, PatientManagement.PatientGetEregSpecificProductsData(patient.PatientId, null).Count);
            Assert.Equal(ResponseCode.SuccessSave, PatientDataProvider.PatientNonCytebexProductExceptionSave(
                new PatientNonCytebexProductException { PatientId = patient.PatientId, NonCytebexProductId = feed.ProductId, CytebexProductId = plastic.ProductId, ExceptionMessage = "Preferred" }, userId));
        }

        [Fact]
        public void P3_ProductsMoveToHistoryAndBackAndComeFromCrmAndPump()
        {
            Patient patient = SavedPatient("Hal", "H1");
            PatientProduct feed = NewPatientProduct(patient, "FEED");
            PatientManagement.PatientProductSave(feed, userId);
            // The deletion check lists each patient using the product as hospital number, status,
            // trust and contract, joined by " : ". The status here is Savednotsubmitted because
            // the patient was never submitted.
            Assert.Equal(new[] { patient.PatientHospitalNumber.ToUpper() + " : Savednotsubmitted : Trust " + tag + " : Contract " + tag },
                PatientDataProvider.PatientSearchForProductDeletion(new[] { feed.ProductId }.ToList()));
            // The delete moves the product to history. The same PatientProductId is read back from
            // there, and saving it with the third argument true restores it. After that the
            // historical lookup gives null.
            PatientDataProvider.PatientProductDelete(feed.PatientProductId, userId);
            Assert.Empty(PatientDataProvider.PatientProductSearchAll(patient.PatientId));
            PatientProduct old = PatientDataProvider.PatientHistoricalProductGet(patient.PatientId, feed.ProductId);
            Assert.Equal(feed.PatientProductId, old.PatientProductId);
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientProductSave(old, userId, true));
            Assert.Equal(feed.PatientProductId, PatientDataProvider.PatientProductSearchAll(patient.PatientId).Keys.Single());
            Assert.Null(PatientDataProvider.PatientHistoricalProductGet(patient.PatientId, feed.ProductId));

            PatientProduct crm = NewPatientProduct(patient, "ANCILLARY"), pump = NewPatientProduct(patient, "PUMP");
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientCrmProductDataSave(crm, userId));
            // A second CRM save with the same CrmReference and no id is expected to leave a single
            // row, now with quantity 9.
            crm.PatientProductId = null;
            crm.PlasticQuantity = 9;
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientCrmProductDataSave(crm, userId));
            pump.PumpSerialNumber = "SN-" + tag;
            // A pump saved through the web-service call keeps its serial number.
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientProductSavePUMPWebService(pump, userId));
            var all = PatientDataProvider.PatientProductSearchAll(patient.PatientId).Values;
            Assert.Equal(new[] { 9 }, all.Where(p => p.CrmReference == crm.CrmReference).Select(p => p.PlasticQuantity.Value));
            Assert.Equal("SN-" + tag, all.Single(p => p.CrmReference == pump.CrmReference).PumpSerialNumber);
        }

        [Fact]
        public void P4_PumpUpliftsAreSavedListedAndHolidaysRead()
        {
            Patient patient = SavedPatient("Ivy", "U1");
            var first = new PatientUpliftPump { PatientId = patient.PatientId, UpliftDate = DateTime.Today.AddDays(7), UpliftNameAddress = "Ivy, 1 High Street", ProductDescription = "Pump X", PumpSerialNumber = "S1", Comments = "Back door" };
            var second = new PatientUpliftPump { PatientId = patient.PatientId, UpliftDate = DateTime.Today.AddDays(9), UpliftNameAddress = "Ivy", ProductDescription = "Pump Y", PumpSerialNumber = "S2", Comments = "" };
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientUpliftPumpSave(first, userId));
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientUpliftPumpSave(second, userId));
            // Saving the first uplift again updates it, so the list still holds two uplifts and
            // shows the new comment.
            first.Comments = "Front door";
            Assert.Equal(ResponseCode.Success, PatientDataProvider.PatientUpliftPumpSave(first, userId));

            var uplifts = PatientDataProvider.PatientUpliftPumpGet(patient.PatientId);
            // An empty comment leaves two spaces in the joined text. New uplifts are expected to
            // show the Pending status.
            Assert.Equal(new[] { "S1 Front door Pending", "S2  Pending" }, uplifts.OrderBy(u => u.PumpSerialNumber)
                .Select(u => u.PumpSerialNumber + " " + u.Comments + " " + u.PatientUpliftPumpStatusDescription));

            // Random.Next(300) gives 0 to 299, so the holiday falls between 400 and 699 days
            // ahead.
            DateTime holiday = DateTime.Today.AddDays(400 + new Random().Next(300));
            Sql("INSERT INTO RegionalHoliday (HolidayId, HolidayName, HolidayDate, DateCreated, DateModified) VALUES (@p0, @p1, @p2, NOW(), NOW())",
                Guid.NewGuid().ToString(), "Holiday " + tag, holiday.ToString("yyyy-MM-dd"));
            Assert.Contains(holiday, PatientDataProvider.CheckValidUpliftDate().Select(u => u.HolidayDate));
        }

        [Fact]
        public void P5_PatientsAreSearchedCheckedRemovedReinstatedAndDeleted()
        {
            // Kim is only built here, so the extra contact fields can be set before her first
            // save.
            Patient jo = SavedPatient("Jo", "S1"), kim = NewPatient("Kim", "S2");
            kim.AddressLine2 = "Flat 2";
            kim.ContactNumber = "0113 496 0000";
            kim.MobileNumber = "07700 900123";
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(kim, userId, false));
            PatientManagement.PatientProductSave(NewPatientProduct(kim, "FEED"), userId);
            PatientManagement.PatientProductSave(NewPatientProduct(kim, "PLASTIC"), userId);
            var found = PatientDataProvider.PatientSearch(new PatientSearch { TrustId = trustId });
            Assert.Equal(new[] { "Jo", "Kim" }, found.Values.Select(p => p.FirstName).OrderBy(n => n));
            // Kim has one FEED and one PLASTIC product, so each count is 1.
            Assert.Equal(new[] { 1, 1 }, new[] { found[kim.PatientId].ProductCountFeed, found[kim.PatientId].ProductCountPlastic });
            Patient k = found[kim.PatientId];
            Assert.Equal(new[] { "1 High Street", "Flat 2", "0113 496 0000", "07700 900123" }, new[] { k.AddressLine1, k.AddressLine2, k.ContactNumber, k.MobileNumber });
            // With an empty search and this user, both patients created by the user are expected.
            var registered = PatientDataProvider.NewPatientRegistrationSearch(new PatientSearch(), userId, 0);
            Assert.Equal(2, registered.Count);
            Assert.Equal(new[] { "1 High Street", "Flat 2", "07700 900123" }, new[] { registered[kim.PatientId].AddressLine1, registered[kim.PatientId].AddressLine2, registered[kim.PatientId].MobileNumber });

            // The existence check matches the lower-case "s1" against the stored number.
            Assert.Equal(ResponseCode.ExistingPatientFound, PatientDataProvider.PatientExistenceCheck("s1" + tag));
            Assert.Equal(ResponseCode.PatientNotFound, PatientDataProvider.PatientExistenceCheck("none" + tag));
            Assert.Equal(ResponseCode.ExistingPatientFound, PatientDataProvider.PatientExistenceCheckCRM("S2" + tag));
            PatientManagement.PatientDischargeAccept(kim.PatientId, "CRM-K-" + tag, DateTime.Now, userId);
            Assert.Equal(ResponseCode.ExistingPatientFound, PatientDataProvider.PatientCrmReferenceExistenceCheck("CRM-K-" + tag));
            Assert.Equal(ResponseCode.PatientNotFound, PatientDataProvider.PatientCrmReferenceExistenceCheck("CRM-X-" + tag));

            // The HCP delete keeps the patient. Jo can still be found among deleted patients by
            // who removed her, and by the IsHcpDeleted search, until reinstated.
            PatientDataProvider.PatientHcpDelete(jo.PatientId, userId);
            Assert.Equal(new[] { "Jo" }, PatientDataProvider.PatientSearchDeleted(new PatientSearch { TrustId = trustId, DeletedByHcpId = userId }).Values.Select(p => p.FirstName));
            Assert.True(PatientDataProvider.PatientSearch(new PatientSearch { TrustId = trustId, IsHcpDeleted = true }).ContainsKey(jo.PatientId));
            PatientDataProvider.PatientReinstate(jo.PatientId, userId);
            Assert.Empty(PatientDataProvider.PatientSearchDeleted(new PatientSearch { TrustId = trustId }));
            string hcp = Guid.NewGuid().ToString();
            PatientDataProvider.PatientReassignHcp(jo.PatientId, hcp, userId);
            Assert.Equal(new[] { jo.PatientId }, PatientDataProvider.PatientSearch(new PatientSearch { HcpId = hcp }).Keys);
            // After the full delete, neither PatientGet nor the existence check finds Jo.
            PatientDataProvider.PatientDelete(jo.PatientId, userId);
            Assert.Null(PatientDataProvider.PatientGet(jo.PatientId));
            Assert.Equal(ResponseCode.PatientNotFound, PatientDataProvider.PatientExistenceCheck("S1" + tag));
        }
    }
}

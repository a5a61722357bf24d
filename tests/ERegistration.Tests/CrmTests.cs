/*
 * Drives the CRM wrapper end to end. Tests build real trusts, patients, products and dietitian
 * users through the management and data layers and push them through CrmServiceWrapper. They then
 * check both what the CRM hands back and the system API call log rows the wrapper writes. A
 * per-test tag is mixed into names, hospital numbers, list numbers and serials so each test can
 * pick its own rows out of shared tables. RegisteredPatient, Amended and AcceptedDietitian build
 * the starting states, and LogRows, LogDetails and LogCount read the log. Two tests change private
 * static settings of the wrapper by reflection and put the old values back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Threading;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>The CRM integration (CrmServiceWrapper) against stubs/CrmService, with the call log rows it writes.</summary>
    public class CrmTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own tag and user id;
        /// the tag keeps hospital numbers, list numbers and name searches from matching another
        /// test's data.
        /// </summary>
        private readonly string tag = Unique();
        private readonly string userId = Guid.NewGuid().ToString();
        /// <summary>
        /// Set once in the constructor; every patient and dietitian in the test belongs to this
        /// trust, and E2 relies on the trust holding nothing but its migrated patients.
        /// </summary>
        private readonly string trustId;

        public CrmTests()
        {
            TestHost.NewContext();
            trustId = NewTrust("Trust " + tag, NewContract("Contract " + tag));
        }

        /// <summary>
        /// Creates a catalogue product of the given type with list number "L" + type + tag and
        /// links it to the patient with fixed quantities (4 cases a month, 1500 per 24 hours,
        /// plastic quantity 2). For type FEED and tag T the list number is "LFEEDT", which H11 and
        /// H17 look for. The returned entity carries the PatientProductId the save filled in.
        /// </summary>
        private PatientProduct SavedProduct(Patient patient, string productType)
        {
            string productId = NewProduct(productType + " " + tag, TypeId("ProductType", productType), listNumber: "L" + productType + tag);
            // Refreshed after NewProduct so the cached product list already holds the new product
            // when the patient product is saved.
            ListManager.RefreshProductList();
            var product = new PatientProduct
            {
                PatientId = patient.PatientId, ProductId = productId, ProductTypeId = TypeId("ProductType", productType),
                FeedCasesPerMonth = 4, FeedVolumePer24Hours = 1500, PlasticQuantity = 2, IsAwaitingAcceptance = true
            };
            // A failed save stops the test here instead of surfacing later as a CRM mismatch.
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(product, userId));
            return product;
        }

        /// <summary>A patient saved with a feed and a plastic product, submitted and accepted here, then sent
        /// to the CRM with the plastic on hold and a pump scan; CrmReference is the contact the CRM made.</summary>
        private Patient RegisteredPatient()
        {
            // The hospital number, date of birth, last name, postcode and comment given here are
            // the values H7, H8, H10 and H12 expect back from the CRM, which is why the hospital
            // number and last name carry the tag.
            var patient = new Patient
            {
                FirstName = "Ann", LastName = "Crm" + tag, PatientHospitalNumber = "N" + tag, DateOfBirth = new DateTime(1970, 5, 17),
                TrustId = trustId, Gender = "F", AdultPaediatric = "A", AddressLine1 = "1 High Street", AddressTown = "Leeds",
                AddressPostcode = "LS1 4AB", HcpId = userId, DischargeReceivingHcpId = userId, Comments = "Deliver mornings",
                PatientTypeId = TypeId("PatientType", "PATIENT"), IsH2HPatient = true, DischargeRegistrationDate = new DateTime(2024, 3, 1)
            };
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(patient, userId, false));
            SavedProduct(patient, "FEED");
            string plasticId = SavedProduct(patient, "PLASTIC").PatientProductId;
            PatientManagement.PatientRegistrationSubmit(patient.PatientId, false, userId, true, false);

            // Reloaded so the copy sent has the stored ids and a Products dictionary keyed by
            // PatientProductId, which the plastic lookup below depends on.
            Patient sent = PatientDataProvider.PatientGet(patient.PatientId);
            // These values are set only on the copy sent and are not saved locally; the
            // registration date returns from the CRM as the delivery date in H9 and H17, and the
            // submitting reference as the note author in H8.
            sent.DischargeIsBudgetHolderAgreedToPay = true;
            sent.DischargeRegistrationDate = patient.DischargeRegistrationDate;
            sent.PatientSubmissionByCrmReference = "hcp-" + tag;
            // The plastic is held back, so H1 and H9 see it as on hold and H17's in-progress
            // orders leave it out.
            sent.Products[plasticId].IsProductOnHold = true;
            // The pump exists only in the sent copy, with fresh ids and serial "SN" + tag; H12 and
            // H15 find it in the CRM by that serial.
            var pump = new PatientProduct { PatientProductId = Guid.NewGuid().ToString(), ProductId = Guid.NewGuid().ToString(), ProductTypeId = ListManager.ProductTypeIdPump, PumpIsDeliveryRequired = false, PumpSerialNumber = "SN" + tag };
            sent.Products[pump.PatientProductId] = pump;
            // The create result is not read; completion is judged by waiting for its log row,
            // after which the CRM holds the contact searched for below.
            CrmServiceWrapper.PatientCreate(sent);
            LogRows(EnumSystemApiCallType.CRM_PATIENTCREATION, r => r["EntityId"].ToString() == patient.PatientId);

            Patient registered = PatientDataProvider.PatientGet(patient.PatientId);
            // The CRM reference is found by hospital number and set only on the returned object;
            // Single throws if the CRM has no contact or several contacts with this number.
            registered.CrmReference = CrmServiceWrapper.PatientSearch(new PatientSearch { PatientHospitalNumber = patient.PatientHospitalNumber }).Single().CrmReference;
            return registered;
        }

        /// <summary>Sends an amendment of the registered patient with a new ancillary product and waits for its log row.</summary>
        private Patient Amended(Patient patient)
        {
            // Adds a third product after registration, so the amendment carries a product the CRM
            // has not seen.
            SavedProduct(patient, "ANCILLARY");
            string amendmentId;
            // The amendment id coming out is not used further.
            PatientDataProvider.PatientRegistrationSubmit(patient.PatientId, true, userId, false, out amendmentId);

            Patient sent = PatientDataProvider.PatientGet(patient.PatientId);
            // RegisteredPatient set CrmReference only on its returned object, without saving it,
            // so it is copied from the caller onto the reload.
            sent.CrmReference = patient.CrmReference;
            sent.DischargeIsBudgetHolderAgreedToPay = true;
            sent.PatientSubmissionByCrmReference = "hcp-" + tag;
            CrmServiceWrapper.PatientAmend(sent);
            LogRows(EnumSystemApiCallType.CRM_PATIENTAMENDMENT, r => r["EntityId"].ToString() == patient.PatientId);
            // Reloaded after the log row appears so product references stored by the amend are
            // visible; H2 counts three.
            return PatientDataProvider.PatientGet(patient.PatientId);
        }

        private User NewDietitian(string suffix = "")
        {
            // The username takes the suffix so E2 can create two dietitians in one test; the role
            // is the one whose shortcode is HCP, and First throws if the role list has none.
            var user = new User
            {
                Username = "dt" + tag + suffix, FirstName = "Dee", LastName = "Tee" + tag, EmailAddress = tag + "@test.local", IndividualEmailAddress = tag + "@test.local",
                RoleId = ListManager.RoleList.Values.First(r => r.RoleShortcode == Role.HCP.ToString()).RoleId, SecurityToken = Guid.NewGuid().ToString(),
                TelephoneNumber = "0113 000000", TrustId = trustId
            };
            UserManagement.UserCreate(user);
            // Reloaded so the caller gets the UserId and values as stored.
            return UserManagement.UserGet(user.UserId);
        }

        private User AcceptedDietitian()
        {
            // H3 shows the first DieticianCreate leaves CrmReference empty and the repeat is
            // auto-accepted and stores one, so two calls are needed to reach an accepted
            // dietitian.
            User user = NewDietitian();
            CrmServiceWrapper.DieticianCreate(user);
            CrmServiceWrapper.DieticianCreate(user);
            // The reload picks up the CRM reference stored by the second call.
            user = UserManagement.UserGet(user.UserId);
            // The hospital row is inserted directly and set only on the in-memory user; the
            // hospital list is refreshed so the cache holds the new row.
            user.HospitalId = Sql("INSERT INTO Hospital (HospitalId, HospitalName) VALUES (@p0, @p1)", Guid.NewGuid().ToString(), "Hospital " + tag);
            ListManager.RefreshHospitalList();
            return user;
        }

        /// <summary>The call log rows of one type that match, waiting up to 30 s for at least one (the
        /// patient create and amend calls run on a pool thread).</summary>
        private static DataRow[] LogRows(EnumSystemApiCallType type, Func<DataRow, bool> match)
        {
            // Throws KeyNotFoundException if the enum name has no matching call type in the cached
            // list.
            string typeId = ListManager.SystemApiCallTypeIdList[type.ToString()];
            // i runs from 0 to 120, giving 121 searches with 120 pauses of 250 ms between them.
            // After the last search the result is returned even when empty, so a caller's Single()
            // fails instead of the loop running on.
            for (int i = 0; ; i++)
            {
                // Fetches every log row of the type and filters in memory, so the match can test
                // any column.
                DataRow[] rows = LookupManagement.SystemApiCallSearch(typeId, null, null).Tables[0].Rows.Cast<DataRow>().Where(match).ToArray();
                if (rows.Length > 0 || i == 120) return rows;
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Sorted so a test expecting several rows, as H3 does, does not depend on the order they
        /// were logged; it waits like LogRows and returns once at least one row matches.
        /// </summary>
        private static string[] LogDetails(EnumSystemApiCallType type, string entityId)
        {
            return LogRows(type, r => r["EntityId"].ToString() == entityId).Select(r => r["Details"].ToString()).OrderBy(d => d).ToArray();
        }

        /// <summary>
        /// Counts once without polling, unlike LogRows.
        /// </summary>
        private static int LogCount(EnumSystemApiCallType type)
        {
            return LookupManagement.SystemApiCallSearch(ListManager.SystemApiCallTypeIdList[type.ToString()], null, null).Tables[0].Rows.Count;
        }

        [Fact]
        public void H1_H5_CreatedPatientGetsProductReferencesAndIsKnownToTheCrm()
        {
            // The baseline is taken before setup, so ending at baseline + 2 means registering the
            // patient logged no existence check and each of the two checks below logged one row.
            int checks = LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK);
            Patient patient = RegisteredPatient();

            DataRow created = LogRows(EnumSystemApiCallType.CRM_PATIENTCREATION, r => r["EntityId"].ToString() == patient.PatientId).Single();
            // Entity name is the first-name initial, a dot and the last name: a first name
            // starting A and last name "Crm" + tag give "A.Crm" + tag.
            Assert.Equal(new object[] { "Patient Registration Successful", "A.Crm" + tag, true }, new[] { created["Details"], created["EntityName"], created["IsProcessed"] });
            // Counts products whose CRM reference parses as a GUID: the feed and the plastic.
            Assert.Equal(2, patient.Products.Values.Count(p => Guid.TryParse(p.CrmReference, out Guid reference)));
            // Maps each held product's type id to its shortcode; only the plastic was put on hold.
            Assert.Equal(new[] { "PLASTIC" }, patient.Products.Values.Where(p => p.IsProductOnHold).Select(p => ListManager.ProductTypeList[p.ProductTypeId].ProductTypeShortcode));

            Assert.Equal(ResponseCode.PatientExists, CrmServiceWrapper.PatientExistenceCheck(patient.PatientHospitalNumber));
            // A fresh Unique() value is a hospital number no patient has.
            Assert.Equal(ResponseCode.PatientNotexists, CrmServiceWrapper.PatientExistenceCheck(Unique()));
            Assert.Equal(checks + 2, LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK));
        }

        [Fact]
        public void H2_AmendmentIsSentAndNewProductsGetReferences()
        {
            Patient patient = RegisteredPatient();
            Patient amended = Amended(patient);

            // Exactly one amendment row, with the success text.
            Assert.Equal(new[] { "Patient Amendment Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTAMENDMENT, patient.PatientId));
            // The feed, the plastic and the new ancillary product all carry GUID references after
            // the amend.
            Assert.Equal(3, amended.Products.Values.Count(p => Guid.TryParse(p.CrmReference, out Guid reference)));
            // Both sides are sorted, so this checks the CRM's product history holds exactly the
            // local references, in any order.
            Assert.Equal(amended.Products.Values.Select(p => p.CrmReference).OrderBy(r => r),
                CrmServiceWrapper.PatientHistoricalProductsGet(patient.PatientId, patient.CrmReference, trustId, trustId).Select(p => p.CrmReference).OrderBy(r => r));
        }

        [Fact]
        public void H3_DietitianRegistrationIsSentAndARepeatIsAutoAccepted()
        {
            User user = NewDietitian();
            CrmServiceWrapper.DieticianCreate(user);
            // After one call the user still has no CRM reference.
            Assert.True(string.IsNullOrEmpty(UserManagement.UserGet(user.UserId).CrmReference));
            CrmServiceWrapper.DieticianCreate(user);

            // Sorted order puts the auto-accept row first, since "Dietitian A" sorts before
            // "Dietitian R"; the message must match exactly, including its run of spaces and
            // trailing space.
            Assert.Equal(new[] { "Dietitian Already exists in CRM with the Username: " + user.Username + "...   Dietitian record Auto-Accepted. ", "Dietitian Registration Successful" },
                LogDetails(EnumSystemApiCallType.CRM_DIETICIANCREATION, user.UserId));
            // The repeat stored a GUID contact id on the user.
            Assert.True(Guid.TryParse(UserManagement.UserGet(user.UserId).CrmReference, out Guid contactId));
        }

        [Fact]
        public void H4_DietitianAmendmentIsSentForTheAcceptedContact()
        {
            // Starts from a user the CRM has accepted, so the amend has a contact reference to
            // send.
            User user = AcceptedDietitian();
            user.TelephoneNumber = "0113 999999";
            user.Department = "Dietetics";
            CrmServiceWrapper.DieticianAmend(user);

            DataRow row = LogRows(EnumSystemApiCallType.CRM_DIETICIANAMENDMENT, r => r["EntityId"].ToString() == user.UserId).Single();
            // The entity name uses the first-name initial: a first name starting D and last name
            // "Tee" + tag give "D.Tee" + tag.
            Assert.Equal(new object[] { "Dietitian Amendment Successful", "D.Tee" + tag }, new[] { row["Details"], row["EntityName"] });
        }

        [Fact]
        public void H6_MigratedNoticeIsSentForTheContact()
        {
            // This patient is never saved locally; a fresh GUID as CRM reference is enough for the
            // notice to succeed, while the error test shows a missing reference fails.
            var patient = new Patient { PatientId = Guid.NewGuid().ToString(), FirstName = "Mo", LastName = "Moved" + tag, CrmReference = Guid.NewGuid().ToString() };
            CrmServiceWrapper.PatientMigratedNotify(patient);

            DataRow row = LogRows(EnumSystemApiCallType.CRM_PATIENTMIGRATEDNOTIFY, r => r["EntityId"].ToString() == patient.PatientId).Single();
            Assert.Equal(new object[] { "Patient Migrate Notification Successful", "M.Moved" + tag, true }, new[] { row["Details"], row["EntityName"], row["IsProcessed"] });
        }

        [Fact]
        public void H7_PatientReadMergesCrmAndERegistrationData()
        {
            Patient patient = RegisteredPatient();
            // Takes the local id, the CRM reference and the trust id twice; exactly one patient is
            // expected.
            Patient read = CrmServiceWrapper.PatientGet(patient.PatientId, patient.CrmReference, trustId, trustId).Single();

            Assert.Equal(new object[] { "Ann", patient.PatientHospitalNumber, new DateTime(1970, 5, 17), patient.PatientAutoNumber, patient.CrmReference },
                new object[] { read.FirstName, read.PatientHospitalNumber, read.DateOfBirth, read.PatientAutoNumber, read.CrmReference });
            // The single address comes back with the postcode registered.
            Assert.Equal("LS1 4AB", read.Addresses.Values.Single().AddressPostcode);
            // Only local products that got a CRM reference are expected, keyed by their local
            // PatientProductId.
            Assert.Equal(patient.Products.Values.Where(p => !string.IsNullOrEmpty(p.CrmReference)).Select(p => p.PatientProductId).OrderBy(i => i), read.Products.Keys.OrderBy(i => i));
            Assert.Equal(new[] { "PatientGet Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTGET, patient.PatientId));
        }

        [Fact]
        public void H8_HistoricalNotesAreTheCommentsSent()
        {
            Patient patient = RegisteredPatient();
            HistoricalNotes note = CrmServiceWrapper.PatientHistoricalNotesGet(patient.PatientId, patient.CrmReference, trustId, trustId).Single();

            // The note is the patient's comment, its author is the submitting reference sent at
            // creation, and only the date part of its creation time is compared with today.
            Assert.Equal(new object[] { "Deliver mornings", "hcp-" + tag, DateTime.Today }, new object[] { note.Notes, note.CreateByUser, note.CreateDateNotFormatted.Date });
            Assert.Equal(new[] { "PatientHistoricalNotesGet Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTHISTORICALNOTESGET, patient.PatientId));
        }

        [Fact]
        public void H9_ProductHistoryAndDeliveryDates()
        {
            Patient patient = RegisteredPatient();
            var products = CrmServiceWrapper.PatientHistoricalProductsGet(patient.PatientId, patient.CrmReference, trustId, trustId);
            var dates = CrmServiceWrapper.PatientProductsDeliveryDatesGet(patient.PatientId, patient.CrmReference, trustId, trustId);

            // Every local product id appears in the CRM's product history.
            Assert.Equal(patient.Products.Keys.OrderBy(i => i), products.Select(p => p.PatientProductId).OrderBy(i => i));
            // Ordering by list number puts "LFEED" + tag before "LPLASTIC" + tag, so the flags
            // read: feed not held, then plastic held.
            Assert.Equal(new[] { false, true }, products.OrderBy(p => p.ProductListNumber).Select(p => p.IsProductOnHold));
            // Both delivery dates equal the registration date sent at creation.
            Assert.Equal(new DateTime?[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 1) }, dates.Select(p => p.NextEstimatedDeliveryDate));
            Assert.Single(LogDetails(EnumSystemApiCallType.CRM_PATIENTPRODUCTSDELIVERYDATESGET, patient.PatientId));
        }

        [Fact]
        public void H10_PatientSearchByNameAndDateOfBirth()
        {
            Patient patient = RegisteredPatient();
            // Searches by tagged last name plus day, month and year of birth; the next search
            // differs only by the day and finds nothing.
            var found = CrmServiceWrapper.PatientSearch(new PatientSearch { LastName = "Crm" + tag, PatientDOBDay = 17, PatientDOBMonth = 5, PatientDOBYear = 1970 });

            Assert.Equal(new object[] { patient.CrmReference, "Ann", patient.PatientHospitalNumber, new DateTime(1970, 5, 17) },
                found.Select(p => new object[] { p.CrmReference, p.FirstName, p.PatientHospitalNumber, p.DateOfBirth }).Single());
            Assert.Empty(CrmServiceWrapper.PatientSearch(new PatientSearch { LastName = "Crm" + tag, PatientDOBDay = 18, PatientDOBMonth = 5, PatientDOBYear = 1970 }));
            // Both searches, the hit and the miss, log a row whose entity name starts with the
            // last name followed by a dash.
            Assert.Equal(2, LogRows(EnumSystemApiCallType.CRM_PATIENTSEARCH, r => r["EntityName"].ToString().StartsWith("Crm" + tag + "-")).Length);
        }

        [Fact]
        public void H11_OrderRequestListsTheMaterialsAndAddresses()
        {
            Patient patient = RegisteredPatient();
            // This call and several below take only the CRM reference, and their log rows are
            // keyed by it rather than by the patient id.
            PatientCreateOrder order = CrmServiceWrapper.PatientCreateOrderGet(patient.CrmReference).Single();

            // Items appear as list number and quantity, sorted: the feed shows 4 and the plastic
            // 2, and there are no other entries.
            Assert.Equal(new[] { "LFEED" + tag + ":4", "LPLASTIC" + tag + ":2" }, order.PatientProducts.Select(p => p.ProductListNumber + ":" + p.PlasticQuantity).OrderBy(p => p));
            // The registered address is the single main address.
            Assert.Equal(new[] { "1 High Street:1" }, order.PatientAddresses.Select(a => a.AddressLine1 + ":" + a.IsMainAddress));
            Assert.Equal(new[] { "PatientCreateOrder Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTCREATEORDERGET, patient.CrmReference));
        }

        [Fact]
        public void H12_PumpUpliftListsTheScannedPumps()
        {
            Patient patient = RegisteredPatient();
            PatientUpliftPump uplift = CrmServiceWrapper.PatientUpliftPumpGet(patient.CrmReference).Single();

            // Only the pump scanned at creation is listed, by its serial.
            Assert.Equal(new[] { "SN" + tag }, uplift.PatientProducts.Select(p => p.PumpSerialNumber));
            Assert.Equal(new[] { "LS1 4AB" }, uplift.PatientAddresses.Select(a => a.AddressPostcode));
            Assert.Equal(new[] { "PatientUpliftPump Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTUPLIFTPUMPGET, patient.CrmReference));
        }

        [Fact]
        public void H13_H14_PendingAmendmentDetailsThenCancelled()
        {
            Patient patient = RegisteredPatient();
            Amended(patient);
            // Read while the amendment sent by Amended is pending, then again after cancelling it.
            PatientRejectionAmendmentDetails pending = CrmServiceWrapper.PatientPendingRejectAmendmentDetailsGet(patient.CrmReference);
            CrmServiceWrapper.PatientCancelAmendmentRequest(patient.CrmReference, "Wrong dose", "hcp2-" + tag);
            PatientRejectionAmendmentDetails cancelled = CrmServiceWrapper.PatientPendingRejectAmendmentDetailsGet(patient.CrmReference);

            // The requester is the submitting reference sent with the amendment; there is no
            // processor yet.
            Assert.Equal(new[] { "Pending", "hcp-" + tag, null }, new[] { pending.Status, pending.RequestedBy, pending.ProcessedBy });
            // After cancelling, the processor and comment are the values passed to the cancel
            // call.
            Assert.Equal(new[] { "Cancelled", "hcp2-" + tag, "Wrong dose" }, new[] { cancelled.Status, cancelled.ProcessedBy, cancelled.ProcessedByComment });
            Assert.Equal(new[] { "Cancel Amendment Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTCANCELAMENDMENTREQ, patient.CrmReference));
            // Both reads are logged.
            Assert.Equal(2, LogDetails(EnumSystemApiCallType.CRM_PATIENTPENDINGREJECTAMENDDETGET, patient.CrmReference).Length);
        }

        [Fact]
        public void H15_PumpSerialsAreCheckedAgainstTheScans()
        {
            // The pump scan sent during registration is what the checks below find.
            RegisteredPatient();

            // The serial was scanned as "SN" + tag; asking in lower case still finds it, so the
            // check ignores case.
            Assert.Equal(ResponseCode.PumpSerialExists, CrmServiceWrapper.PumpExistenceCheck("sn" + tag));
            Assert.Equal(ResponseCode.PumpSerialDoesNotExist, CrmServiceWrapper.PumpExistenceCheck("SN" + Unique()));
            // An empty serial gives UnableToCheck, not a not-found answer.
            Assert.Equal(ResponseCode.UnableToCheck, CrmServiceWrapper.PumpExistenceCheck(""));
            // The log row's entity name is the serial exactly as asked, in lower case.
            Assert.Equal("Pump Existence Check - Successful", LogRows(EnumSystemApiCallType.CRM_PUMPEXISTENCECHECK, r => r["EntityName"].ToString() == "sn" + tag).Single()["Details"]);
        }

        [Fact]
        public void H16_ManagingHcpIsUpdatedForAKnownContact()
        {
            Patient patient = RegisteredPatient();
            // A fresh GUID matches no CRM contact.
            string unknown = Guid.NewGuid().ToString();

            Assert.True(CrmServiceWrapper.UpdateManagingHCPForPatient(patient.CrmReference, "hcp3-" + tag));
            Assert.False(CrmServiceWrapper.UpdateManagingHCPForPatient(unknown, "hcp3-" + tag));
            // The new managing HCP reference shows up when the patient is read back.
            Assert.Equal("hcp3-" + tag, CrmServiceWrapper.PatientGet(patient.PatientId, patient.CrmReference, trustId, trustId).Single().HcpCrmReference);
            // SelectMany keeps the order of the two references, so the success row is the known
            // contact's and the failure row the unknown one's.
            Assert.Equal(new[] { "Update Managing HCP for patient Successful", "Update Managing HCP for patient Unsuccessful" },
                new[] { patient.CrmReference, unknown }.SelectMany(c => LogDetails(EnumSystemApiCallType.CRM_UPDATEPATIENTMANAGINGHCP, c)));
        }

        [Fact]
        public void H17_InProgressOrdersAreTheProductsNotOnHold()
        {
            Patient patient = RegisteredPatient();
            // Exactly one in-progress order is expected, the held plastic being left out.
            InprogressOrder order = CrmServiceWrapper.PatientInprogressOrdersGet(patient.PatientId, patient.CrmReference).Single();

            // Quantity comes back as the string "4", and the delivery date is the registration
            // date sent at creation.
            Assert.Equal(new object[] { "LFEED" + tag, "4", new DateTime(2024, 3, 1), patient.PatientId }, new object[] { order.Product, order.Quantity, order.DeliveryDate, order.PatientId });
            Assert.Equal(new[] { "PatientInprogressOrdersGet Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTINPGREORDERSGET, patient.PatientId));
        }

        [Fact]
        public void H18_DefaultServiceCredentialsAreUsedAndCallsTimed()
        {
            // The configured and the default credentials are saved and put back: the test's values go no further.
            object userName = SetStatic(typeof(CrmServiceWrapper), "AppSettingDynamicsCRMUserName", null), password = SetStatic(typeof(CrmServiceWrapper), "AppSettingDynamicsCRMPassword", null);
            // The defaults are copied out before being overwritten and restored straight after the
            // update, before any assertion can fail.
            string defaultUserName = CrmServiceWrapper.DefaultSvcDynamicsCRMUserName, defaultPassword = CrmServiceWrapper.DefaultSvcDynamicsCRMPassword;
            CrmServiceWrapper.DefaultSvcDynamicsCRMUserName = "ereg";
            CrmServiceWrapper.DefaultSvcDynamicsCRMPassword = "ereg";
            // With both configured values set to null, the update fills them from the defaults, as
            // the assertion below shows.
            CrmServiceWrapper.UpdateConfigValuesFromDefaultService();
            CrmServiceWrapper.DefaultSvcDynamicsCRMUserName = defaultUserName;
            CrmServiceWrapper.DefaultSvcDynamicsCRMPassword = defaultPassword;
            // SetStatic returns the value it replaces, so this both puts back the saved
            // configuration and yields the values the update wrote.
            Assert.Equal(new object[] { "ereg", "ereg" }, new[] { SetStatic(typeof(CrmServiceWrapper), "AppSettingDynamicsCRMUserName", userName),
                SetStatic(typeof(CrmServiceWrapper), "AppSettingDynamicsCRMPassword", password) });
            // Start is the current time in milliseconds minus 1500; if CalcTime runs 10 ms later
            // it gives about 1510, inside the accepted 1500 to 60000.
            long start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - 1500;

            Assert.InRange(CrmServiceWrapper.CalcTime(start), 1500, 60000);
        }

        [Fact]
        public void CrmErrorsAreLoggedAndReported()
        {
            // No hospital number and no CRM reference, so the CRM rejects both the create and the
            // migrate notice.
            var nameless = new Patient { PatientId = Guid.NewGuid().ToString(), FirstName = "No", LastName = "Number" + tag };
            // Neither call throws; their failures show up only as log rows.
            CrmServiceWrapper.PatientCreate(nameless);
            CrmServiceWrapper.PatientMigratedNotify(nameless);
            User user = AcceptedDietitian();
            // A reference the CRM has no contact for, so the amend below fails.
            user.CrmReference = Guid.NewGuid().ToString();

            Assert.Equal(new[] { "Failure: Unable to process CRM Patient Creation. CRM Error: ***ERROR[ERR0101]:NHS number is required" },
                LogDetails(EnumSystemApiCallType.CRM_PATIENTCREATION, nameless.PatientId));
            Assert.Equal(new[] { "Failure: Unable to process CRM Patient Migrate Notification. Error: CRM Error: ***ERROR[ERR0301]:Contact id is required" },
                LogDetails(EnumSystemApiCallType.CRM_PATIENTMIGRATEDNOTIFY, nameless.PatientId));
            // An empty hospital number gives the error code rather than PatientNotexists.
            Assert.Equal(ResponseCode.PatientExistserror, CrmServiceWrapper.PatientExistenceCheck(""));
            // Unlike the create and the notice, a failed dietitian amend throws, with the CRM
            // error code in its message.
            Assert.Contains("ERR0231", Assert.Throws<CrmException>(() => CrmServiceWrapper.DieticianAmend(user)).Message);
        }

        [Fact]
        public void IntegrationSwitchedOffSendsNothing()
        {
            // The switch is a private static field, reached by reflection.
            FieldInfo enabled = typeof(CrmServiceWrapper).GetField("AppSettingIsDynamicsIntegrationEnabled", BindingFlags.NonPublic | BindingFlags.Static);
            // Baseline of all log rows, of any type.
            int calls = LookupManagement.SystemApiCallSearch(null, null, null).Tables[0].Rows.Count;
            // Switched off just before the try, so the finally block turns it back on even if an
            // assertion fails and later tests still reach the CRM.
            enabled.SetValue(null, false);
            try
            {
                // With the switch off each call gives a fixed answer: not found, the test code,
                // false, or an empty list.
                Assert.Equal(ResponseCode.PatientNotexists, CrmServiceWrapper.PatientExistenceCheck("N" + tag));
                Assert.Equal(ResponseCode.TestSuccessful, CrmServiceWrapper.PumpExistenceCheck("SN" + tag));
                Assert.False(CrmServiceWrapper.UpdateManagingHCPForPatient("c" + tag, "h" + tag));
                Assert.Empty(CrmServiceWrapper.PatientGet(tag, "c" + tag, null, null));
                Assert.Empty(CrmServiceWrapper.PatientSearch(new PatientSearch { LastName = "Crm" + tag }));
                // The create returns with nothing to check except the log count below.
                CrmServiceWrapper.DieticianCreate(new User { UserId = tag, Username = tag });
            }
            finally
            {
                enabled.SetValue(null, true);
            }
            // None of the calls above wrote a log row.
            Assert.Equal(calls, LookupManagement.SystemApiCallSearch(null, null, null).Tables[0].Rows.Count);
        }

        [Fact]
        public void E2_MigrationTaskBringsTheCrmPatientsOver()
        {
            // Two fixed GUIDs serve as the dietitians' CRM references; Substring(35) keeps the
            // last character of each 36-character GUID, "1" or "2", as the username suffix.
            foreach (string dietitian in new[] { "d1000000-0000-4000-8000-000000000001", "d1000000-0000-4000-8000-000000000002" })
            {
                UserManagement.UserSubmissionAccept(NewDietitian(dietitian.Substring(35)).UserId, dietitian, DateTime.Now);
            }
            var task = new MigrationTask { MigrationTaskDescription = "Migration " + tag, TrustId = trustId, IsActive = true };
            LookupManagement.MigrationTaskCreate(task);
            foreach (string contact in new[] { "1", "2", "3" })
            {
                // Three contact references ending 1, 2 and 3, each named by its digit so results
                // read as "digit:IsMigrated".
                var taskPatient = new MigrationTaskPatient { MigrationTaskId = task.MigrationTaskId, PatientCrmReference = "c1000000-0000-4000-8000-00000000000" + contact, PatientName = contact };
                LookupManagement.MigrationTaskPatientSave(taskPatient, userId);
            }
            // The status and results are read straight after this call returns.
            LookupManagement.MigrationTaskProcess(task.MigrationTaskId, userId);

            Assert.Equal("COMPLETED", ListManager.MigrationTaskStatusList[LookupManagement.MigrationTaskGet(task.MigrationTaskId).MigrationTaskStatusId].MigrationTaskStatusShortcode);
            // The first two contacts are migrated and the third is not, yet the task still ends
            // COMPLETED.
            Assert.Equal(new[] { "1:True", "2:True", "3:False" }, LookupManagement.MigrationTaskPatientSearch(task.MigrationTaskId).Values.Select(p => p.PatientName + ":" + p.IsMigrated).OrderBy(p => p));
            // The test's trust started empty, so its patients are just the migrated ones, sorted
            // by first name.
            var migrated = PatientDataProvider.PatientSearch(new PatientSearch { TrustId = trustId }).Values.OrderBy(p => p.FirstName).ToList();
            Assert.Equal(new[] { "Edith F A YO1 7HH", "Oliver M P YO1 7HJ" }, migrated.Select(p => p.FirstName + " " + p.Gender + " " + p.AdultPaediatric + " " + p.AddressPostcode));
            // Each migrated patient got exactly one successful migrate notice.
            Assert.All(migrated, p => Assert.Equal(new[] { "Patient Migrate Notification Successful" }, LogDetails(EnumSystemApiCallType.CRM_PATIENTMIGRATEDNOTIFY, p.PatientId)));
        }

        [Fact]
        public void E3_CrmFieldValuesMapToLocalValues()
        {
            // The hospital's CRM reference is lower case; the lookup below sends it upper case
            // with spaces around it.
            string hospitalId = Sql("INSERT INTO Hospital (HospitalId, HospitalName, CrmReference) VALUES (@p0, @p1, @p2)", Guid.NewGuid().ToString(), "Hospital " + tag, "h-" + tag);
            User hcp = AcceptedDietitian();

            // Text is trimmed and parsed: " True" gives true and "0" false; "x" cannot be read and
            // gives the default null, and "" gives the default false.
            Assert.Equal(new bool?[] { true, false, null, false }, new[] { CrmDataExchangeHelper.GetBooleanValue(" True", null), CrmDataExchangeHelper.GetBooleanValue("0", null),
                CrmDataExchangeHelper.GetBooleanValue("x", null), CrmDataExchangeHelper.GetBooleanValue("", false) });
            // " 12 " trims to 12; "twelve" falls back to the default 7.
            Assert.Equal(new int?[] { 12, 7 }, new[] { CrmDataExchangeHelper.GetIntegerValue(" 12 ", 7), CrmDataExchangeHelper.GetIntegerValue("twelve", 7) });
            // Gender codes "1" and "2" map to M and F, and any other code to empty; the
            // adult-paediatric flag maps false to A and true to P, whatever its case.
            Assert.Equal(new[] { "M", "F", "", "A", "P" }, new[] { CrmDataExchangeHelper.GetFieldGender("1"), CrmDataExchangeHelper.GetFieldGender("2"),
                CrmDataExchangeHelper.GetFieldGender("3"), CrmDataExchangeHelper.GetFieldAdultPaediatric("False"), CrmDataExchangeHelper.GetFieldAdultPaediatric("TRUE") });
            // Consent codes map to ids whose shortcodes are PATIENT for "1" and CARER for "2".
            Assert.Equal(new[] { "PATIENT", "CARER" }, new[] { "1", "2" }.Select(v => ListManager.ConsentObtainedList[CrmDataExchangeHelper.GetFieldConsentObtainedId(v)].ConsentObtainedShortcode));
            // The hospital is found despite case and surrounding spaces; an unknown reference
            // gives an empty string.
            Assert.Equal(new[] { hospitalId, "" }, new[] { CrmDataExchangeHelper.GetFieldHospitalId(" H-" + tag.ToUpper() + " "), CrmDataExchangeHelper.GetFieldHospitalId("h-" + Unique()) });
            // The HCP is found by its CRM reference in upper case, so this match ignores case too.
            Assert.Equal(hcp.UserId, CrmDataExchangeHelper.GetHcpId("asp_communitydietitianid", hcp.CrmReference.ToUpper()));
        }

        [Fact]
        public void E6_QueriesRunOnTheCrmDatabase()
        {
            // Raw SQL goes through LookupManagement; contacts with asp_type 1 come back ordered by
            // ContactId, and the first names are expected in that order.
            DataTable contacts = LookupManagement.CrmExecuteDatasetQuery("SELECT ContactId, FirstName FROM Contact WHERE asp_type = 1 ORDER BY ContactId").Tables[0];

            Assert.Equal(new[] { "Edith", "Oliver", "Ada" }, contacts.Rows.Cast<DataRow>().Select(r => r["FirstName"].ToString()));
            // COUNT(*) is read through its alias and compared as text.
            Assert.Equal("3", LookupManagement.CrmExecuteDatasetQuery("SELECT COUNT(*) AS n FROM asp_PatientProduct").Tables[0].Rows[0]["n"].ToString());
        }
    }
}

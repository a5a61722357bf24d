/*
 * Tests the LookupDataProvider calls that sync products with the CRM. These cover looking up a
 * product by its CRM reference, and listing patient products that have no CRM reference, split by
 * the patient's submission state. They also cover the confirm-delete calls for patient products
 * and products. Ann is submitted and accepted while Bob is only submitted, so each of the two
 * listings is expected to see a different patient.
 */
using System;
using System.Data;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>
    /// The LookupDataProvider product and CRM-sync calls that no entry point reaches, counted with the patient
    /// calls. Trusts and products come from the CRM, so their rows go in with plain SQL; patients and
    /// their products through PatientManagement.
    /// </summary>
    public class ProductSyncTests
    {
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string userId = Guid.NewGuid().ToString();
        private readonly string trustId;

        public ProductSyncTests()
        {
            TestHost.NewContext();
            trustId = NewTrust("Trust " + tag);
        }

        /// <summary>
        /// The hospital number is the first name plus the tag, which is why Bob's number is checked
        /// below as "BOB" plus the upper-case tag.
        /// </summary>
        private Patient SavedPatient(string firstName)
        {
            var patient = new Patient
            {
                FirstName = firstName, LastName = "Last" + tag, PatientHospitalNumber = firstName + tag, DateOfBirth = new DateTime(1980, 5, 17),
                AddressLine1 = "1 High Street", AddressPostcode = "ab1 2cd",
                TrustId = trustId, DischargeReceivingTrustId = trustId, Gender = "F", AdultPaediatric = "Adult", IsH2HPatient = true
            };
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(patient, userId, false));
            return patient;
        }

        /// <summary>
        /// The default null CRM reference is what makes a patient product count as not synced in
        /// the listings below. The returned id is the one filled in by the save.
        /// </summary>
        private string SavedProduct(Patient patient, string crmReference = null)
        {
            var product = new PatientProduct { PatientId = patient.PatientId, ProductId = NewProduct("Feed " + tag), CrmReference = crmReference, FeedCasesPerMonth = 2 };
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(product, userId));
            return product.PatientProductId;
        }

        [Fact]
        public void ProductsAndPatientProductsNotSyncedWithTheCrmAreFoundAndDeleted()
        {
            string crmProduct = NewProduct("Feed " + tag, crmReference: "CRM-PR-" + tag);
            // The lookup ignores case. An unknown or null reference gives an empty string, not
            // null.
            Assert.Equal(crmProduct, LookupDataProvider.ProductGetProductIdByCrmProductReference("crm-pr-" + tag));
            Assert.Equal("", LookupDataProvider.ProductGetProductIdByCrmProductReference("CRM-NONE-" + tag));
            Assert.Equal("", LookupDataProvider.ProductGetProductIdByCrmProductReference(null));

            Patient ann = SavedPatient("Ann"), bob = SavedPatient("Bob");
            string annFeed = SavedProduct(ann), annSynced = SavedProduct(ann, "CRM-PP-" + tag), bobFeed = SavedProduct(bob);
            PatientManagement.PatientRegistrationSubmit(ann.PatientId, false, userId, false, false);
            PatientManagement.PatientDischargeAccept(ann.PatientId, "CRM-" + tag, DateTime.Now, userId);
            PatientManagement.PatientRegistrationSubmit(bob.PatientId, false, userId, false, false);

            // Only annFeed is expected: annSynced has a CRM reference, and Bob is not accepted.
            // The crmReference column holds the patient's CRM reference.
            var accepted = LookupDataProvider.CRMNotSyncedPatientProducts(new ProductSearch());
            Assert.False(accepted.ContainsKey(annSynced) || accepted.ContainsKey(bobFeed));
            Assert.Equal(new[] { "Ann Last" + tag, "CRM-" + tag, "Trust " + tag, "Active" },
                new[] { accepted[annFeed].PatientName, accepted[annFeed].crmReference, accepted[annFeed].PatientTrustName, accepted[annFeed].PatientSubmissionStatusDescription });
            // The non-accepted listing holds Bob's product and not Ann's.
            var pending = LookupDataProvider.CRMNotSyncedPatientProductsNonAcceptedActive(new ProductSearch());
            Assert.False(pending.ContainsKey(annFeed));
            Assert.Equal(new[] { "Bob Last" + tag, "BOB" + tag.ToUpper(), "Trust " + tag, "Submitted" },
                new[] { pending[bobFeed].PatientName, pending[bobFeed].PatientHospitalNumber, pending[bobFeed].TrustName, pending[bobFeed].PatientSubmissionStatusDescription });

            // The empty-id call is only required not to throw. Ann keeps just annSynced
            // afterwards.
            LookupDataProvider.CRMPatientProductConfirmDelete(annFeed, userId);
            LookupDataProvider.CRMPatientProductConfirmDelete("", userId);
            Assert.False(LookupDataProvider.CRMNotSyncedPatientProducts(new ProductSearch()).ContainsKey(annFeed));
            Assert.Single(PatientDataProvider.PatientProductSearchAll(ann.PatientId));
            // After the product delete, its CRM reference no longer resolves and ProductSearch no
            // longer returns it. The null call is only required not to throw.
            LookupDataProvider.ProductConfirmDelete(crmProduct, userId);
            LookupDataProvider.ProductConfirmDelete(null, userId);
            Assert.Equal("", LookupDataProvider.ProductGetProductIdByCrmProductReference("CRM-PR-" + tag));
            Assert.False(LookupDataProvider.ProductSearch(new ProductSearch()).ContainsKey(crmProduct));
        }
    }
}

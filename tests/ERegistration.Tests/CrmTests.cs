using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>The CRM integration (CrmServiceWrapper) against stubs/CrmService, with the call log rows it writes.</summary>
    public class CrmTests
    {
        private readonly string tag = Unique();
        private readonly string userId = Guid.NewGuid().ToString();
        private readonly string trustId;

        public CrmTests()
        {
            TestHost.NewContext();
            string contractId = Sql("INSERT INTO Contract (ContractId, ContractName) VALUES (@p0, @p1)", Guid.NewGuid().ToString(), "Contract " + tag);
            trustId = Sql("INSERT INTO Trust (TrustId, TrustName, ContractId, DateCreated, DateModified) VALUES (@p0, @p1, @p2, NOW(), NOW())",
                Guid.NewGuid().ToString(), "Trust " + tag, contractId);
        }

        private static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Rows the CRM owns (trusts, products, hospitals) go in with plain SQL.</summary>
        private static string Sql(string sql, params string[] values)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                db.AddInParameter(command, "@p" + i, DbType.String, values[i]);
            }
            db.ExecuteNonQuery(command);
            return values[0];
        }

        private static string TypeId(string table, string shortcode)
        {
            Database db = DatabaseFactory.CreateDatabase();
            return db.ExecuteScalar(db.GetSqlStringCommand("SELECT " + table + "Id FROM " + table + " WHERE " + table + "Shortcode = '" + shortcode + "'")).ToString();
        }

        private PatientProduct SavedProduct(Patient patient, string productType)
        {
            string productId = Sql("INSERT INTO Product (ProductId, ProductDescription, ProductTypeId, ListNumber) VALUES (@p0, @p1, @p2, @p3)",
                Guid.NewGuid().ToString(), productType + " " + tag, TypeId("ProductType", productType), "L" + productType + tag);
            var product = new PatientProduct
            {
                PatientId = patient.PatientId, ProductId = productId, ProductTypeId = TypeId("ProductType", productType),
                FeedCasesPerMonth = 4, FeedVolumePer24Hours = 1500, PlasticQuantity = 2, IsAwaitingAcceptance = true
            };
            Assert.Equal(ResponseCode.SuccessSave, PatientManagement.PatientProductSave(product, userId));
            return product;
        }

        /// <summary>A patient saved with a feed and a plastic product, submitted and accepted here, then sent
        /// to the CRM (H1) with the plastic on hold and a pump scan; CrmReference is the contact the CRM made.</summary>
        private Patient RegisteredPatient()
        {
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

            Patient sent = PatientDataProvider.PatientGet(patient.PatientId);
            sent.DischargeIsBudgetHolderAgreedToPay = true;
            sent.DischargeRegistrationDate = patient.DischargeRegistrationDate;
            sent.PatientSubmissionByCrmReference = "hcp-" + tag;
            sent.Products[plasticId].IsProductOnHold = true;
            var pump = new PatientProduct { PatientProductId = Guid.NewGuid().ToString(), ProductId = Guid.NewGuid().ToString(), ProductTypeId = ListManager.ProductTypeIdPump, PumpIsDeliveryRequired = false, PumpSerialNumber = "SN" + tag };
            sent.Products[pump.PatientProductId] = pump;
            CrmServiceWrapper.PatientCreate(sent);
            LogRows(EnumSystemApiCallType.CRM_PATIENTCREATION, r => r["EntityId"].ToString() == patient.PatientId);

            Patient registered = PatientDataProvider.PatientGet(patient.PatientId);
            registered.CrmReference = CrmServiceWrapper.PatientSearch(new PatientSearch { PatientHospitalNumber = patient.PatientHospitalNumber }).Single().CrmReference;
            return registered;
        }

        /// <summary>Sends an amendment (H2) of the registered patient with a new first name, new comments and a
        /// new ancillary product, and waits for its log row.</summary>
        private Patient Amended(Patient patient)
        {
            Patient changed = PatientDataProvider.PatientGet(patient.PatientId);
            changed.FirstName = "Anna";
            changed.Comments = "Deliver afternoons";
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(changed, userId, false));
            string ancillaryId = SavedProduct(changed, "ANCILLARY").PatientProductId;
            string amendmentId;
            PatientDataProvider.PatientRegistrationSubmit(patient.PatientId, true, userId, false, out amendmentId);

            Patient sent = PatientDataProvider.PatientGet(patient.PatientId);
            sent.CrmReference = patient.CrmReference;
            sent.DischargeIsBudgetHolderAgreedToPay = true;
            sent.PatientSubmissionByCrmReference = "hcp-" + tag;
            CrmServiceWrapper.PatientAmend(sent);
            LogRows(EnumSystemApiCallType.CRM_PATIENTAMENDMENT, r => r["EntityId"].ToString() == patient.PatientId);
            return PatientDataProvider.PatientGet(patient.PatientId);
        }

        private User NewDietitian()
        {
            var user = new User
            {
                Username = "dt" + tag, FirstName = "Dee", LastName = "Tee" + tag, EmailAddress = tag + "@test.local", IndividualEmailAddress = tag + "@test.local",
                RoleId = ListManager.RoleList.Values.First(r => r.RoleShortcode == Role.HCP.ToString()).RoleId, SecurityToken = Guid.NewGuid().ToString(),
                TelephoneNumber = "0113 000000", TrustId = trustId
            };
            UserManagement.UserCreate(user);
            return UserManagement.UserGet(user.UserId);
        }

        /// <summary>The call log rows of one type that match, waiting up to 30 s for at least one (the
        /// patient create and amend calls run on a pool thread).</summary>
        private static DataRow[] LogRows(EnumSystemApiCallType type, Func<DataRow, bool> match)
        {
            string typeId = ListManager.SystemApiCallTypeIdList[type.ToString()];
            for (int i = 0; ; i++)
            {
                DataRow[] rows = LookupManagement.SystemApiCallSearch(typeId, null, null).Tables[0].Rows.Cast<DataRow>().Where(match).ToArray();
                if (rows.Length > 0 || i == 120) return rows;
                Thread.Sleep(250);
            }
        }

        private static string[] LogDetails(EnumSystemApiCallType type, string entityId)
        {
            return LogRows(type, r => r["EntityId"].ToString() == entityId).Select(r => r["Details"].ToString()).OrderBy(d => d).ToArray();
        }

        private static int LogCount(EnumSystemApiCallType type)
        {
            return LookupManagement.SystemApiCallSearch(ListManager.SystemApiCallTypeIdList[type.ToString()], null, null).Tables[0].Rows.Count;
        }

        [Fact]
        public void H1_H5_CreatedPatientGetsProductReferencesAndIsKnownToTheCrm()
        {
            int checks = LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK);
            Patient patient = RegisteredPatient();

            DataRow created = LogRows(EnumSystemApiCallType.CRM_PATIENTCREATION, r => r["EntityId"].ToString() == patient.PatientId).Single();
            Assert.Equal(new object[] { "Patient Registration Successful", "A.Crm" + tag, true }, new[] { created["Details"], created["EntityName"], created["IsProcessed"] });
            Assert.Equal(2, patient.Products.Values.Count(p => Guid.TryParse(p.CrmReference, out Guid reference)));
            Assert.Equal(new[] { "PLASTIC" }, patient.Products.Values.Where(p => p.IsProductOnHold).Select(p => ListManager.ProductTypeList[p.ProductTypeId].ProductTypeShortcode));

            Assert.Equal(ResponseCode.PatientExists, CrmServiceWrapper.PatientExistenceCheck(patient.PatientHospitalNumber));
            Assert.Equal(ResponseCode.PatientNotexists, CrmServiceWrapper.PatientExistenceCheck(Unique()));
            Assert.Equal(checks + 2, LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK));
        }
    }
}

using System;
using System.Data;
using System.Linq;
using System.Threading;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>The CRM integration (CrmServiceWrapper) against stubs/CrmService, with the call log rows it writes.</summary>
    public class CrmTests
    {
        public CrmTests()
        {
            TestHost.NewContext();
        }

        private static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static Patient NewPatient(string nhsNumber)
        {
            return new Patient
            {
                PatientId = Guid.NewGuid().ToString(),
                PatientHospitalNumber = nhsNumber,
                FirstName = "Ann",
                LastName = "Crm" + nhsNumber,
                DateOfBirth = new DateTime(1970, 5, 17),
                Gender = "F",
                AdultPaediatric = "A",
                AddressLine1 = "1 High Street",
                AddressTown = "Leeds",
                AddressPostcode = "LS1 4AB",
                Comments = "Prefers morning deliveries",
                DischargeIsBudgetHolderAgreedToPay = true,
                DischargeRegistrationDate = new DateTime(2024, 3, 1)
            };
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

        private static int LogCount(EnumSystemApiCallType type)
        {
            return LookupManagement.SystemApiCallSearch(ListManager.SystemApiCallTypeIdList[type.ToString()], null, null).Tables[0].Rows.Count;
        }

        [Fact]
        public void CreatedPatientIsThenKnownToTheCrm()
        {
            string nhs = Unique();
            Patient patient = NewPatient(nhs);
            int checks = LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK);

            CrmServiceWrapper.PatientCreate(patient);
            DataRow created = LogRows(EnumSystemApiCallType.CRM_PATIENTCREATION, r => r["EntityId"].ToString() == patient.PatientId).Single();
            Assert.Equal("Patient Registration Successful", created["Details"]);
            Assert.Equal("A.Crm" + nhs, created["EntityName"]);
            Assert.True((bool)created["IsProcessed"]);

            Assert.Equal(ResponseCode.PatientExists, CrmServiceWrapper.PatientExistenceCheck(nhs));
            Assert.Equal(ResponseCode.PatientNotexists, CrmServiceWrapper.PatientExistenceCheck(Unique()));
            Assert.Equal(checks + 2, LogCount(EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK));
        }
    }
}

/*
 * One expenditure report line: patient, order and product, quantity and costs, GP and discharge
 * details, plus display helpers for the patient number and the VAT exemption.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ReportExpenditureData
    {
        public string PatientId { get; set; }
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public string AdultPaediatric { get; set; }
        public String Name { get; set; }
        public String AddressPostcode { get; set; }
        public string ListNumber { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// Nothing here derives CostPerLine from Quantity and CostPerProduct; each of the three is
        /// stored exactly as set.
        /// </summary>
        public int Quantity { get; set; }
        public Double CostPerProduct { get; set; }
        public Double CostPerLine { get; set; }
        public string OrderNumber { get; set; }
        public string DispatchDate { get; set; }
        public string ProductTypeId { get; set; }
        public string ProductTypeDescription { get; set; }
        public string PatientHospitalNumber { get; set; }
        private string patientHospitalNumberFormatted;
        /// <summary>
        /// Same parse-and-group rule as the other report rows. With IsNewNhsNumberSupported true,
        /// "0123456789" parses to 123456789 and prints "12 345 6789", because the leading zero is
        /// dropped. On a failed parse, or when the flag is false, the unformatted number is
        /// returned and cached.
        /// </summary>
        public String PatientHospitalNumberFormatted
        {
            get
            {
                if (String.IsNullOrEmpty(patientHospitalNumberFormatted))
                {
                    if (IsNewNhsNumberSupported)
                    {
                        try
                        {
                            patientHospitalNumberFormatted = long.Parse(PatientHospitalNumber).ToString("### ### ####");
                        }
                        catch (Exception error)
                        {
                        }
                    }

                    if (String.IsNullOrEmpty(patientHospitalNumberFormatted))
                    {
                        patientHospitalNumberFormatted = PatientHospitalNumber;
                    }
                }
                return patientHospitalNumberFormatted;
            }
            set { patientHospitalNumberFormatted = value; }
        }
        public bool IsNewNhsNumberSupported { get; set; }
        public string GPPractice { get; set; }
        public string GPAddressPostcode { get; set; }
        public string DischargeReceivingHcpName { get; set; }
        public string DeliveryReferenceNumber { get; set; }
        public bool? DischargeIsVatExemption { get; set; }
        /// <summary>
        /// Maps the three states of the nullable flag to text: null gives "N/A", false gives "No"
        /// and true gives "Yes". It is computed on each read, with no cache.
        /// </summary>
        public String DischargeIsVatExemptionText
        {
            get
            {
                if (!DischargeIsVatExemption.HasValue) return "N/A";
                if (!DischargeIsVatExemption.Value) return "No";
                return "Yes";
            }
        }
        public String DischargePlasticsSoldToOrganisationName { get; set; }
        public String DischargeAncillarySoldToOrganisationName { get; set; }
        public String DischargeFeedSoldToOrganisationName { get; set; }
    }
}

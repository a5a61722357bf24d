/*
 * Carries one patient order as a serializable object: the patient, the order CrmReference,
 * delivery and holiday dates, the chosen delivery address and product with a quantity, and lists
 * of the patient's addresses and products. Status, the submission date (held both as a string and
 * as a DateTime), a RowNumber and an optional H2H approved quantity sit alongside it. Two
 * read-only properties build display text from the stored values.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class PatientCreateOrder : EntityBase
    {
        #region properties

        public string PatientCreateOrderId { get; set; }

        public string PatientId { get; set; }

        public string OrderCrmReference { get; set; }

        public DateTime DeliveryDate { get; set; }

        public DateTime HolidayDate { get; set; }
        public string DeliveryNameAddressId { get; set; }
        public string DeliveryNameAddress { get; set; }

        public string ProductId { get; set; }

        public string ProductDescription { get; set; }

        public int Quantity { get; set; }

        public List<PatientAddress> PatientAddresses { get; set; }

        public List<PatientProduct> PatientProducts { get; set; }

        public long RowNumber { get; set; }

        public string SubmitedDate { get; set; }

        public DateTime ActualSubmittedDate { get; set; }

        public string OrderStatus { get; set; }
        public string PlacedOrderGroupId { get; set; }
        public int? H2HApprovedQuantity { get; set; }
        public string HCPFirstName { get; set; }
        public string HCPLastName { get; set; }
        /// <summary>
        /// Joins first and last name with one space; C# treats a null part as empty, so with both
        /// unset the result is a single space.
        /// </summary>
        public string HCPName
        {
            get { return HCPFirstName + " " + HCPLastName; }
        }

        public string H2HApprovedQuantityAsString
        {
            get
            {
                string h2hApprovedQuantity = string.Empty;
                // Null yields an empty string rather than any text; a value such as 3 yields "3".
                if (H2HApprovedQuantity.HasValue)
                {
                    h2hApprovedQuantity = H2HApprovedQuantity.ToString();
                }

                return h2hApprovedQuantity;
            }
        }

        #endregion properties
    }
}

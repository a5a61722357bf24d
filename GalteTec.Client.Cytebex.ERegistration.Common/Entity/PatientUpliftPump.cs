/*
 * Carries one serializable pump uplift request for a patient: the pump CrmReference and serial
 * number, the uplift date and chosen uplift address, the product, comments, a status id with its
 * description, and any cancellation reason. It also holds lists of the patient's addresses and
 * products, a HolidayDate and a RowNumber.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class PatientUpliftPump : EntityBase
    {
        #region properties

        public string PatientUpliftPumpId { get; set; }

        public string PatientId { get; set; }

        public string PumpCrmReference { get; set; }

        public DateTime UpliftDate { get; set; }

        public string UpliftNameAddressId { get; set; }

        public string UpliftNameAddress { get; set; }

        public string ProductId { get; set; }

        public string ProductDescription { get; set; }

        public string PumpSerialNumber { get; set; }

        public List<PatientAddress> PatientAddresses { get; set; }

        public List<PatientProduct> PatientProducts { get; set; }

        public string Comments { get; set; }

        public string PatientUpliftPumpStatusId { get; set; }

        public string PatientUpliftPumpStatusDescription { get; set; }

        public long RowNumber { get; set; }

        /// <summary>
        /// Stored as a string, unlike the DateTime dates on this type.
        /// </summary>
        public string SubmitedDate { get; set; }

        public DateTime HolidayDate { get; set; }

        public string CancellationReason { get; set; }

        #endregion properties
    }
}

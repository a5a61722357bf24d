/*
 * Carries one in-progress order as plain settable properties, mostly text: Quantity, ShipDate and
 * DueDate are strings that are never parsed, while DeliveryDate is a DateTime that reads
 * DateTime.MinValue until set. Nothing is validated or derived.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// An order in progress for a patient, as the CRM reports it.
    /// </summary>
    public class InprogressOrder : EntityBase
    {
        public string PatientId { get; set; }
        public string PatientCrmReference { get; set; }
        public string OrderId { get; set; }
        public string OrderNumber { get; set; }
        public string OrderStatus { get; set; }
        public string Product { get; set; }
        public string Quantity { get; set; }
        public string ShipDate { get; set; }
        public string DueDate { get; set; }
        public string DeliveryLink { get; set; }
        public DateTime DeliveryDate { get; set; }

        public InprogressOrder()
        {

        }
    }
}

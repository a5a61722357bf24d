/*
 * Holds one order line. It records the product, quantity, per-product and per-line costs and
 * dispatch date, plus the parent order's number, patient, dispatch date and postcode.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class OrderLine : EntityBase
    {
        // Table fields
        public string CrmDeliveryLineId { get; set; }

        public string OrderLineId { get; set; }
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public int Quantity { get; set; }
        public string DeliveryReferenceNumber { get; set; }
        public decimal CostPerProduct { get; set; }
        /// <summary>
        /// Both costs are stored values, and nothing here derives CostPerLine from Quantity and
        /// CostPerProduct.
        /// </summary>
        public decimal CostPerLine { get; set; }
        /// <summary>
        /// Non-nullable, unlike OrderDispatchDate, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime DispatchDate { get; set; }


        public string OrderNumber { get; set; }
        public string PatientId { get; set; }
        public DateTime? OrderDispatchDate { get; set; }
        public string OrderPostCode { get; set; }

        public string StandardMonthlyOrder { get; set; }

        public string CrmCourierId { get; set; }

        public OrderLine()
        {

        }



    }
}

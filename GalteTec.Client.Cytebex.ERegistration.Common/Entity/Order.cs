/*
 * Holds an order header for a patient with an optional dispatch date. The Lines field is created
 * as an empty list with each instance, so order lines can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Order : EntityBase
    {
        //Table fields 
        public string OrderId { get; set; }
        public string PatientId { get; set; }
        public string OrderNumber { get; set; }
        public DateTime? DispatchDate { get; set; }

        //value fields
        public List<OrderLine> Lines = new List<OrderLine>();

        public Order()
        {

        }
    }
}

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Delivery courier with its tracking URL; CrmCourierId links it to the CRM courier.
    /// </summary>
    public class DeliveryCourier : EntityBase
    {
        //Table fields 
        public string DeliveryCourierId { get; set; }
        public string DeliveryCourierShortCode { get; set; }
        public string DeliveryCourierURL { get; set; }
        public string CrmCourierId { get; set; }

        public DeliveryCourier()
        {

        }
    }
}

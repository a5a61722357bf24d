namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Lookup of carer relationship types; CrmReference links it to the CRM value.
    /// </summary>
    public class CarerType : EntityBase
    {
        //Table fields 
        public string CarerTypeId { get; set; }
        public string CarerTypeShortcode { get; set; }
        public string CarerTypeDescription { get; set; }
        public string CrmReference { get; set; }

        public CarerType()
        {

        }
    }
}

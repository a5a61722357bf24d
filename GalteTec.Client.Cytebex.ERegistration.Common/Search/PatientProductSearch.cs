/*
 * Patient product search criteria: product type, product, patient, patient address type and
 * address ids, a pump serial number, and a nullable active flag.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    public class PatientProductSearch : SearchBase
    {
        public string ProductTypeId { get; set; }
        public string ProductId { get; set; }
        public string PatientId { get; set; }
        public string PatientAddressTypeId { get; set; }
        public string PatientAddressId { get; set; }
        public string PumpSerialNumber { get; set; }
        public bool? IsActive { get; set; }
    }
}

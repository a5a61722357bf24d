/*
 * Holds one address type record: an id, a short code, a description and a flag marking it as a
 * system record.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class AddressType : EntityBase
    {
        #region Properties

        public string AddressTypeId { get; set; }

        public string AddressTypeShortcode { get; set; }

        public string AddressTypeDescription { get; set; }

        public bool IsSystemRecord { get; set; }

        #endregion Properties
    }
}

/*
 * Holds one API call type as id, short code and description.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SystemApiCallType : EntityBase
    {
        //Table fields 
        public string SystemApiCallTypeId { get; set; }
        public string SystemApiCallTypeShortcode { get; set; }
        public string SystemApiCallTypeDescription { get; set; }

        public SystemApiCallType()
        {

        }
    }
}

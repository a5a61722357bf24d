namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Lookup of paediatric/adult access types; the shortcodes match EnumPaediatricAdultAccessType.
    /// </summary>
    public class PaediatricAdultAccessType : EntityBase
    {
        //Table fields 
        public string PaediatricAdultAccessTypeId { get; set; }
        public string PaedAdultAccessTypeShortCode { get; set; }
        public string PaedAdultAccessTypeDescription { get; set; }

        public PaediatricAdultAccessType()
        {

        }
    }
}

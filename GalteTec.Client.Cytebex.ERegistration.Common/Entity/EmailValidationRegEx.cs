namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// E-mail validation pattern for one field of one page; IsActive comes from EntityBase.
    /// </summary>
    public class EmailValidationRegEx : EntityBase
    {
        //Table fields 
        public string EmailValidationRegExId { get; set; }
        public string PageNameShortCode { get; set; }
        public string FieldNameShortCode { get; set; }
        public string DomainNameDescription { get; set; }
        public string RegExPattern { get; set; }

        public EmailValidationRegEx()
        {

        }
    }
}

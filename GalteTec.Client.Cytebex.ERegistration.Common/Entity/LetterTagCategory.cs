/*
 * Holds one letter tag category record as id, short code and description, with no logic.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class LetterTagCategory : EntityBase
    {
        //Table fields 
        public string LetterTagCategoryId { get; set; }
        public string LetterTagCategoryShortcode { get; set; }
        public string LetterTagCategoryDescription { get; set; }

        public LetterTagCategory()
        {

        }
    }
}

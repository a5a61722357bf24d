/*
 * Describes one file format by id, short code, description and a browse content type string, all
 * as plain settable properties.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class FileFormat : EntityBase
    {
        //Table fields 
        public string FileFormatId { get; set; }
        public string FileFormatShortcode { get; set; }
        public string FileFormatDescription { get; set; }
        public string FileFormatBrowseContentType { get; set; }

        public FileFormat()
        {

        }
    }
}

/*
 * Shapes for producing and fetching PDF forms. PDFInput carries the form content as a single
 * string, along with form, activity and patient ids and a list of HCP entries. PDFOutput returns a
 * filename, which is the only field DownloadPdfInput sends, and DownloadPdfoutput returns the file
 * content as a string.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class PdfDTO
    {

    }
    public class PDFInput
    {
        public string data { get; set; }
        public string formid { get; set; }
        public string activityid { get; set; }
        public string filepath { get; set; }
        public string formpriority { get; set; }
        /// <summary>
        /// The hcp list is not created by the class, so it is null unless it is assigned.
        /// </summary>
        public List<string> hcp { get; set; }
        public string patientid { get; set; }
        public string nhsnumber { get; set; }
        public string numberofattendees { get; set; }
        public string replacementtype { get; set; }
    }

    public class PDFOutput : CommonDTO
    {
        public string filename { get; set; }
    }
    public class DownloadPdfInput
    {
        public string filename { get; set; }
    }

    public class DownloadPdfoutput : CommonDTO
    {
        public string data { get; set; }
    }
}

/*
 * Holds one set of venue, attendee, training date and time, document, ANA and signature fields as
 * plain properties on EntityBase, a second set ending in 1, and three lists.
 */
using System.Collections.Generic;
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class FormAData : EntityBase
    {
        #region Properties
        public string Venue { get; set; }
        public string Attendees { get; set; }
        public string TrainingDet { get; set; }
        public string TrainingDate { get; set; }
        public string TrainingTime { get; set; }
        public string HCPdoc { get; set; }
        public string ANAName { get; set; }
        public string ANADate { get; set; }
        public string ANATime { get; set; }
        public byte[] Signature { get; set; }
        public string Venue1 { get; set; }
        public string Attendees1 { get; set; }
        public string TrainingDet1 { get; set; }
        public string TrainingDate1 { get; set; }
        public string TrainingTime1 { get; set; }
        public string HCPdoc1 { get; set; }
        public string ANAName1 { get; set; }
        public string ANADate1 { get; set; }
        public string ANATime1 { get; set; }
        public byte[] Signature1 { get; set; }
        /// <summary>
        /// The three lists start null and are independent, so nothing here keeps their lengths or
        /// order in step; HCPSign holds strings while Signature and Signature1 hold bytes.
        /// </summary>
        public List<string> HCPName { get; set; }
        public List<string> HCPTitle { get; set; }
        public List<string> HCPSign { get; set; }
        #endregion
    }
}

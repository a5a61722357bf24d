/*
 * Returns a fixed table of string pairs: each left string is paired with a right string that
 * carries a txt or rdo prefix. The second set of entries is numbered differently on each side. For
 * example, TrainingDate maps to txtDate, but TrainingDate1 maps to txtDate2 and ANADate1 to
 * txtDate3. Each call builds a new list in declaration order, so callers may change it without
 * affecting later calls.
 */
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public class FormAPDF
    {
        public List<KeyValuePair<string, string>> GetPDFFormEntries()
        {
            // Nineteen pairs: nine in the first group, nine in the second group with suffix 1, and
            // one Signature1 entry.
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Venue", "txtVenue"),
                new KeyValuePair<string, string>("TrainingDet", "txtTraining"),
                new KeyValuePair<string, string>("Attendees", "txtAttendees"),
                new KeyValuePair<string, string>("HCPdoc", "rdoHCPdoc"),
                new KeyValuePair<string, string>("TrainingDate", "txtDate"),
                new KeyValuePair<string, string>("TrainingTime", "txtTime"),
                new KeyValuePair<string, string>("ANADate", "txtDate1"),
                new KeyValuePair<string, string>("ANATime", "txtTime1"),
                new KeyValuePair<string, string>("ANAName", "txtCytebexNurse"),
                new KeyValuePair<string, string>("Venue1", "txtVenue1"),
                new KeyValuePair<string, string>("TrainingDet1", "txtTraining1"),
                new KeyValuePair<string, string>("Attendees1", "txtAttendees1"),
                new KeyValuePair<string, string>("HCPdoc1", "rdoHCPdoc1"),
                new KeyValuePair<string, string>("TrainingDate1", "txtDate2"),
                new KeyValuePair<string, string>("TrainingTime1", "txtTime2"),
                new KeyValuePair<string, string>("ANADate1", "txtDate3"),
                new KeyValuePair<string, string>("ANATime1", "txtTime3"),
                new KeyValuePair<string, string>("ANAName1", "txtCytebexNurse1"),
                new KeyValuePair<string, string>("Signature1", "txtSignature1")           
            };
        }
        /// <summary>
        /// Always returns a new empty list, never null, so callers can iterate it without a null
        /// check.
        /// </summary>
        public List<KeyValuePair<string, string>> GetPDFListFormEntries()
        {
            return new List<KeyValuePair<string, string>>
            {
            };
        }

    }

}

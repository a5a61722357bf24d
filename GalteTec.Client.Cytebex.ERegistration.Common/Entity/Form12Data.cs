/*
 * Holds one record of patient details, visit details and ANA answers as plain properties on an
 * EntityBase subclass. Each property carries a FormPDFControls attribute that lists the one form
 * control name it pairs with. Text, dates, times and radio choices are all kept as strings, so
 * nothing is parsed or checked here, and the signature is raw bytes. activityid has no attribute
 * and so names no control.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Form12Data : EntityBase
    {
        [FormPDFControls(new string[] { "txtPtntname" })]
        public string PateintName { get; set; }

        [FormPDFControls(new string[] { "txtBirthdat" })]
        public string DateofBirth { get; set; }

        [FormPDFControls(new string[] { "txtNhsptntno" })]
        public string Nhsnumber { get; set; }

        [FormPDFControls(new string[] { "rdoGndr" })]
        public string Gender { get; set; }

        [FormPDFControls(new string[] { "txtAdres" })]
        public string PatientAddress { get; set; }

        [FormPDFControls(new string[] { "txtPostcod" })]
        public string PostCode { get; set; }

        [FormPDFControls(new string[] { "txtMbleno" })]
        public string TelephoneNumber { get; set; }

        [FormPDFControls(new string[] { "txtTrust" })]
        public string TrustName { get; set; }

        [FormPDFControls(new string[] { "txtHcpconctdetail" })]
        public string HCPContactDetails { get; set; }

        [FormPDFControls(new string[] { "txtDatevst" })]
        public string DateVisit { get; set; }

        [FormPDFControls(new string[] { "txtTimevst" })]
        public string Timevisit { get; set; }

        [FormPDFControls(new string[] { "txtAnaprntname" })]
        public string ANAPrintName { get; set; }

        /// <summary>
        /// The signature is held as a byte array and is paired with a button control name rather
        /// than a text field, unlike every other attributed member in this class.
        /// </summary>
        [FormPDFControls(new string[] { "btnimage" })]
        public byte[] ANASignature { get; set; }

        [FormPDFControls(new string[] { "rdRateConfidence" })]
        public string RateConfidence { get; set; }

        [FormPDFControls(new string[] { "rdANATraining" })]
        public string ANATraining { get; set; }

        [FormPDFControls(new string[] { "rdANADemonstration" })]
        public string ANADemonstraion { get; set; }

        [FormPDFControls(new string[] { "rdfreegopump" })]
        public string FreeGoPump { get; set; }

        [FormPDFControls(new string[] { "rdfreegopumpalarm" })]
        public string FreeGoPumpAlarm { get; set; }

        [FormPDFControls(new string[] { "rdfreegopumpwritteninformation" })]
        public string FreeGoPumpWrittenInofrmation { get; set; }

        [FormPDFControls(new string[] { "rdhometohomeservice" })]
        public string HometoHomeService { get; set; }

        [FormPDFControls(new string[] { "rdANAresponse" })]
        public string ANAResponse { get; set; }


        [FormPDFControls(new string[] { "txtAddcmntsregrdngfrego" })]
        public string AddComments { get; set; }
        /// <summary>
        /// Unlike the rest of the class, this member has no control attribute, so it names no form
        /// control and is carried on the object only.
        /// </summary>
        public string activityid { get; set; }
    }
}

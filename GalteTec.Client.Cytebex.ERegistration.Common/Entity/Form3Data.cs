/*
 * Carries the answers of a multi-section form: patient details, referral and visit data, ANA
 * sign-off, radio answers, a set of checkbox reasons and notes. Each attributed property is a
 * string or a byte array marked with a FormPDFControls attribute holding a single control name, so
 * values and controls match one to one. The regions only group members. The second patient block
 * (Section A1) uses separate properties with their own control names rather than extra names on
 * the Section A attributes, so the two copies match only if both are set. activityid alone has no
 * control name.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Form3Data : EntityBase
    {
        #region Section A

        /// <summary>
        /// Section A holds identity and contact fields as free-text strings, and the date of birth
        /// is not parsed, so any format the caller supplies is kept as given.
        /// </summary>
        [FormPDFControls(new string[] { "txtPatName" })]
        public string PateintName { get; set; }

        [FormPDFControls(new string[] { "txtDOB" })]
        public string DateofBirth { get; set; }

        [FormPDFControls(new string[] { "txtNHS" })]
        public string NHSnumber { get; set; }

        /// <summary>
        /// Values for radio controls (rdo prefix) are held as strings, the same way as text fields.
        /// </summary>
        [FormPDFControls(new string[] { "rdoGender" })]
        public string Gender { get; set; }

        [FormPDFControls(new string[] { "txtAddress" })]
        public string PatientAddress { get; set; }

        [FormPDFControls(new string[] { "txtPostcode" })]
        public string PostCode { get; set; }

        [FormPDFControls(new string[] { "txtMobile" })]
        public string Mobile { get; set; }

        #endregion

        #region Section B

        [FormPDFControls(new string[] { "txtAnaName" })]
        public string ANAName { get; set; }

        [FormPDFControls(new string[] { "txtDateReferral" })]
        public string DateReferral { get; set; }

        [FormPDFControls(new string[] { "txtTimeReferral" })]
        public string TimeReferral { get; set; }

        [FormPDFControls(new string[] { "txtVisitDate" })]
        public string DateVisit { get; set; }

        [FormPDFControls(new string[] { "txtVisitTime" })]
        public string TimeVisit { get; set; }

        /// <summary>
        /// Trust and HCPTrust pair with separate controls, txtTrust and txtHCPTrust, so each is set
        /// independently.
        /// </summary>
        [FormPDFControls(new string[] { "txtTrust" })]
        public string Trust { get; set; }

        [FormPDFControls(new string[] { "txtHCPTrust" })]
        public string HCPTrust { get; set; }

        #endregion

        #region Section C

        [FormPDFControls(new string[] { "txtDate" })]
        public string ANADate { get; set; }

        [FormPDFControls(new string[] { "txtTime" })]
        public string ANATime { get; set; }

        [FormPDFControls(new string[] { "txtAnaPrintName" })]
        public string ANAPrintName { get; set; }

        /// <summary>
        /// This signature is the only binary member here, held as bytes and paired with a button
        /// control name.
        /// </summary>
        [FormPDFControls(new string[] { "btnAnaSign" })]
        public byte[] ANASignature { get; set; }

        #endregion

        #region Section 1

        [FormPDFControls(new string[] { "rdoPhoneVisit" })]
        public string PhoneVisit { get; set; }

        [FormPDFControls(new string[] { "rdoVisitConsent" })]
        public string VisitConsent { get; set; }

        #endregion

        #region Section 2

        [FormPDFControls(new string[] { "rdoTroubleshoot" })]
        public string Troubleshoot { get; set; }

        [FormPDFControls(new string[] { "rdoPumpTube" })]
        public string PumpTube { get; set; }

        [FormPDFControls(new string[] { "rdoTubeOptions" })]
        public string Tube { get; set; }

        [FormPDFControls(new string[] { "rdoGivingSet" })]
        public string GivingSet { get; set; }

        #endregion

        #region Section 3

        /// <summary>
        /// Section 3 checkbox controls are modelled as strings, not booleans, so a checked or
        /// unchecked state is whatever string the caller stores, and null or empty are both
        /// possible.
        /// </summary>
        [FormPDFControls(new string[] { "chkHospitalReferral" })]
        public string HospitalReferral { get; set; }

        [FormPDFControls(new string[] { "chkDischarge" })]
        public string Discharge { get; set; }

        [FormPDFControls(new string[] { "chkHoliday" })]
        public string Holiday { get; set; }

        [FormPDFControls(new string[] { "chkBlockedEnteral" })]
        public string BlockedEnteral { get; set; }

        [FormPDFControls(new string[] { "chkConnector" })]
        public string Connector { get; set; }

        [FormPDFControls(new string[] { "chkGastrostomyOut" })]
        public string GastrostomyOut { get; set; }

        [FormPDFControls(new string[] { "chkSplitOrBurst" })]
        public string SplitOrBurst { get; set; }

        [FormPDFControls(new string[] { "chkAspirate" })]
        public string Aspirate { get; set; }

        [FormPDFControls(new string[] { "chkPainStoma" })]
        public string PainStoma { get; set; }

        [FormPDFControls(new string[] { "chkPHAdvice" })]
        public string PHAdvice { get; set; }

        [FormPDFControls(new string[] { "chkNasoentricOut" })]
        public string NasoentricOut { get; set; }

        [FormPDFControls(new string[] { "chkBackFlow" })]
        public string BackFlow { get; set; }

        [FormPDFControls(new string[] { "chkJejunalIssue" })]
        public string JejunalIssue { get; set; }

        [FormPDFControls(new string[] { "chkPurpleAdapterOut" })]
        public string PurpleAdapterOut { get; set; }

        [FormPDFControls(new string[] { "chkGivingSetStuck" })]
        public string GivingSetStuck { get; set; }

        [FormPDFControls(new string[] { "chkConnectIssue" })]
        public string ConnectIssue { get; set; }

        [FormPDFControls(new string[] { "chkDamagedAdapter" })]
        public string DamagedAdapter { get; set; }

        #endregion

        #region Notes

        /// <summary>
        /// Other pairs with a checkbox control and OtherReason with a text control, and because
        /// they are separate properties the reason text is kept even when Other is not set.
        /// </summary>
        [FormPDFControls(new string[] { "chkOther" })]
        public string Other { get; set; }

        [FormPDFControls(new string[] { "txtOther" })]
        public string OtherReason { get; set; }

        [FormPDFControls(new string[] { "txtNotes" })]
        public string Notes { get; set; }

        #endregion

        #region Section A1

        /// <summary>
        /// These repeat the patient identity under new control names (suffix 1) and are independent
        /// of PateintName, DateofBirth and NHSnumber, so nothing here copies one set into the
        /// other.
        /// </summary>
        [FormPDFControls(new string[] { "txtPatName1" })]
        public string PateintName1 { get; set; }

        [FormPDFControls(new string[] { "txtDOB1" })]
        public string DateofBirth1 { get; set; }

        [FormPDFControls(new string[] { "txtNHS1" })]
        public string NHSnumber1 { get; set; }

        #endregion

        #region Notes A1

        [FormPDFControls(new string[] { "txtNotes1" })]
        public string Notes1 { get; set; }

        #endregion

        /// <summary>
        /// This member is not tagged with a control name, so it is held on the object only.
        /// </summary>
        public string activityid { get; set; }
    }
}

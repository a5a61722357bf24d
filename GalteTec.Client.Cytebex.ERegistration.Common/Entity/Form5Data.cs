/*
 * Holds the values of one filled-in form as public properties, each tagged with the names of the
 * PDF controls it belongs to through the FormPDFControls attribute (several names) or the
 * FormPdfControl attribute (one name). The class has no logic. The link between a property and a
 * control exists only as the attribute string, and the compiler does not check those strings, so a
 * mistyped name still builds. Patient identity fields carry several control names each. Every
 * other field carries one. The signature is the only value that is not a string.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// No constructor or defaults are declared, so each property on a new instance is null until
    /// set. Dates, times, choices and measurements are all plain strings, with no parsing, format
    /// or range check anywhere in this class.
    /// </summary>
    public class Form5Data : EntityBase
    {
        /// <summary>
        /// FormPDFControls takes an array, so PatientName is tied to three control names at once.
        /// To tie the value to another copy of the field, add that name to this array rather than
        /// adding a new property.
        /// </summary>
        [FormPDFControls(new string[] { "txtPtntname", "txtPtntname1", "txtPtntname2" })]
        public string PatientName { get; set; }

        [FormPDFControls(new string[] { "txtBirthdat", "txtBirthdat1", "txtBirthdat2" })]
        public string DateOfBirth { get; set; }

        [FormPDFControls(new string[] { "txtNhsptntno", "txtNhsptntno1", "txtNhsptntno2" })]
        public string PatientNHSNumber { get; set; }

        [FormPDFControls(new string[] { "rdoGndr", "rdoGndr1", "rdoGnder2" })]
        public string Gender { get; set; }

        /// <summary>
        /// From here on, each property uses the single-name attribute and is tied to exactly one
        /// control.
        /// </summary>
        [FormPdfControl("txtAdrss")]
        public string Address { get; set; }

        [FormPdfControl("txtPstcod")]
        public string PostCode { get; set; }

        [FormPdfControl("txtMbile")]
        public string PatientPhoneNumebr { get; set; }

        [FormPdfControl("txtTrst")]
        public string Trust { get; set; }

        [FormPdfControl("txtHcprefrng")]
        public string ReferringHCP { get; set; }

        [FormPdfControl("txtHcpcontctdetils")]
        public string HCPContactDetails { get; set; }

        /// <summary>
        /// Date and time of discharge are two separate strings bound to two controls. No combined
        /// timestamp exists on this object, and nothing here checks that both or neither are
        /// filled.
        /// </summary>
        [FormPdfControl("txtDischdat")]
        public string DateOfDischarge { get; set; }

        [FormPdfControl("txtDischtim")]
        public string TimeOfDischarge { get; set; }

        [FormPdfControl("txtRefrldat")]
        public string Dateofreferral { get; set; }

        [FormPdfControl("txtRefrltim")]
        public string Timeofreferral { get; set; }

        [FormPdfControl("txtAnareviwphcaldat")]
        public string DtANARecPhCall { get; set; }

        [FormPdfControl("txtAnareviwphcaltim")]
        public string TimeANARecPhCall { get; set; }

        [FormPdfControl("txtAnareviwvstdat")]
        public string DateANARevVisit { get; set; }

        [FormPdfControl("txtAnareviwvsttim")]
        public string TimeANARevVisit { get; set; }

        /// <summary>
        /// Answers drawn from a small set of choices are still typed as string, so nothing on this
        /// class limits which values can be stored.
        /// </summary>
        [FormPdfControl("rdoVstptntconsntrecrdedonanaconsntform")]
        public string IsANAConsent { get; set; }

        [FormPdfControl("txtTubfed")]
        public string TubeFeed { get; set; }

        [FormPdfControl("txtVolum24hr")]
        public string Vol24 { get; set; }

        [FormPdfControl("txtRatemlhr")]
        public string Rate { get; set; }

        [FormPdfControl("txtSipfed")]
        public string SipFeeds { get; set; }

        [FormPdfControl("txtWatrflush")]
        public string Water { get; set; }

        /// <summary>
        /// Many questions from here on are followed by a companion property on its own control,
        /// here txtYescmnt. The pair are independent strings, so nothing links the comment to the
        /// answer or clears it when the answer changes.
        /// </summary>
        [FormPdfControl("rdoArethrrgrdngcrntfedregmen")]
        public string IsConCurntFeeding { get; set; }

        [FormPdfControl("txtYescmnt")]
        public string ConCurntFeedingComments { get; set; }

        [FormPdfControl("rdoAwrestokrotatn")]
        public string IsStockRot { get; set; }

        [FormPdfControl("chkNoadvgvnana")]
        public string StockRotAdvice { get; set; }

        [FormPdfControl("rdoTTOapropratesuply")]
        public string TTOSuplied { get; set; }

        [FormPdfControl("txtNocomnt")]
        public string TTOSupliedComment { get; set; }

        [FormPdfControl("rdoNxtdelvry")]
        public string NxtDelSch { get; set; }

        [FormPdfControl("txtNocmnt1")]
        public string NxtDelSchComment { get; set; }

        /// <summary>
        /// Each of the three feeding-method properties has its own control. More than one can hold
        /// a value at the same time, and nothing here enforces a single choice.
        /// </summary>
        [FormPdfControl("chkMthodfedbolus")]
        public string FeedingMethodBolus { get; set; }

        [FormPdfControl("chkMthodfedgrvty")]
        public string FeedingMethodgrvty { get; set; }

        [FormPdfControl("chkMthodfedpump")]
        public string FeedingMethodpump { get; set; }

        [FormPdfControl("txtAnapumptoscn")]
        public string PumpToScan { get; set; }

        [FormPdfControl("rdoAblitymngfedmthod")]
        public string IssMethodFeeding { get; set; }

        [FormPdfControl("txtYescmnt1")]
        public string IssMethodFeedingComment { get; set; }

        [FormPdfControl("txtFlexltordailyuse")]
        public string FlexitainerUse { get; set; }

        [FormPdfControl("txtSyrngtyp")]
        public string TypeOfSyringe { get; set; }

        /// <summary>
        /// SyringeSingleUse and SyringeReUse are separate properties on separate controls, so both,
        /// one or neither may be set.
        /// </summary>
        [FormPdfControl("chkSyrngsingl")]
        public string SyringeSingleUse { get; set; }

        [FormPdfControl("chkSyrngreuse")]
        public string SyringeReUse { get; set; }

        [FormPdfControl("rdoAwarcrctclningprocs")]
        public string IsReusable { get; set; }

        [FormPdfControl("chkNoadvicegvn1")]
        public string IsReusableComments { get; set; }

        /// <summary>
        /// This control name differs from the one on TTOSuplied by only a few letters. They are two
        /// distinct strings. Editing one to match the other would bind both properties to the same
        /// control.
        /// </summary>
        [FormPdfControl("rdoTTOapropriatsuply")]
        public string AppTTOSuplied { get; set; }

        [FormPdfControl("txtNocmnt3")]
        public string AppTTOSupliedComments { get; set; }

        [FormPdfControl("rdoNxtdelvryshduld")]
        public string AncNextSched { get; set; }

        [FormPdfControl("txtNocmnt4")]
        public string AncNextSchedComments { get; set; }

        [FormPdfControl("rdoAwrecrctmthodadmnmedctns")]
        public string IsAdministerMedications { get; set; }

        /// <summary>
        /// The companion properties in this block are tied to chkNoadvgvnana3 through
        /// chkNoadvgvnana8, plus chkNoadvgvnana1 and chkNoadvgvnana2 further down. The numbers are
        /// not in property order, so each one has to be matched by its full name.
        /// </summary>
        [FormPdfControl("chkNoadvgvnana3")]
        public string AdministerMedicationsNo { get; set; }

        [FormPdfControl("rdoAwrecrctmgmttubblckge")]
        public string IsTubeBlockages { get; set; }

        [FormPdfControl("chkNoadvgvnana4")]
        public string TubeBlockagesNo { get; set; }

        [FormPdfControl("rdoAwrecrctmthodasesngtubpostin")]
        public string IsTubePosition { get; set; }

        [FormPdfControl("chkNoadvgvnana5")]
        public string TubePositionNo { get; set; }

        [FormPdfControl("txtTypetub")]
        public string TubeType { get; set; }

        [FormPdfControl("txtFr")]
        public string FR { get; set; }

        [FormPdfControl("txtDattuninsrtd")]
        public string DateTubeInserted { get; set; }

        [FormPdfControl("txtDatetubnxtchngd")]
        public string DateTubeChanged { get; set; }

        [FormPdfControl("rdoPtntspareprt")]
        public string PtntSpareTube { get; set; }

        [FormPdfControl("txtwhochangestube")]
        public string WhoChangesTube { get; set; }

        [FormPdfControl("rdoEntrlfedtubreviw")]
        public string EnteralTubeReview { get; set; }

        [FormPdfControl("rdoNPSArdflgadvrelvntlclcntctno")]
        public string NPSARedFlag { get; set; }

        [FormPdfControl("chkNoadvgvnana1")]
        public string NPSARedFlagAdvice { get; set; }

        [FormPdfControl("rdoAwrecrctmthodflshtub")]
        public string IsAwareFlushTube { get; set; }

        [FormPdfControl("chkNoadvgvnana2")]
        public string IsAwareFlushTubeAdvice { get; set; }

        [FormPdfControl("rdoAwrecrctmgmttubdisplcmntsuspctd")]
        public string IsDisplaceSuspect { get; set; }

        [FormPdfControl("chkNoadvgvnana6")]
        public string IsDisplaceSuspectAdvice { get; set; }

        [FormPdfControl("rdoAwregnrlcarfedtubhyginmaintin")]
        public string IsAwareHygiene { get; set; }

        [FormPdfControl("chkNoadvgvnana7")]
        public string IsAwareHygieneAdvice { get; set; }

        [FormPdfControl("rdoAwreprocesobtainaddinaltubprtspretub")]
        public string IsAwareSpareTubeApp { get; set; }

        [FormPdfControl("chkNoadvgvnana8")]
        public string IsAwareSpareTubeAdvice { get; set; }

        [FormPdfControl("rdoArethrisueconsrnregdngentrlfedsite")]
        public string IsIssueEternalTube { get; set; }

        [FormPdfControl("txtYescmnt2")]
        public string IsIssueEternalTubeComments { get; set; }

        /// <summary>
        /// Each contact option from here down to Other has its own control, so any combination can
        /// be set. OtherComments holds the free text that goes with Other.
        /// </summary>
        [FormPdfControl("chkH2H")]
        public string H2H { get; set; }

        [FormPdfControl("chkANA")]
        public string ANAContact { get; set; }

        [FormPdfControl("chkOutHrs")]
        public string ANAOut { get; set; }

        [FormPdfControl("chkDietNew")]
        public string Dietitian { get; set; }

        [FormPdfControl("chkNurse1")]
        public string NutritionNurse { get; set; }

        [FormPdfControl("chkComNurse1")]
        public string CommunityNurse { get; set; }

        [FormPdfControl("chkSalt2")]
        public string SALT { get; set; }

        [FormPdfControl("chkOther2")]
        public string Other { get; set; }

        [FormPdfControl("txtOther")]
        public string OtherComments { get; set; }

        [FormPdfControl("txtActntknadvgvn")]
        public string AdviceGiven { get; set; }

        [FormPdfControl("txtAnaprntnam")]
        public string ANAPrintName { get; set; }

        /// <summary>
        /// Date and time of the signing are kept as separate strings, like the other date and time
        /// pairs above, and are not tied to the signature bytes.
        /// </summary>
        [FormPdfControl("txtDate2")]
        public string ANADate { get; set; }

        [FormPdfControl("txtTime2")]
        public string ANATime { get; set; }

        /// <summary>
        /// ANASign is the only byte[] property. It is tied to btnSignature, so the signature is
        /// held as raw bytes, and this class neither checks nor converts them.
        /// </summary>
        [FormPdfControl("btnSignature")]
        public byte[] ANASign { get; set; }
    }
}

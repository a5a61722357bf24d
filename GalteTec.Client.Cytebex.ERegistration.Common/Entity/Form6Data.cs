/*
 * Holds the values of a second PDF form in the same way: one public property per value, tagged by
 * FormPdfControl or FormPDFControls, with ANASign holding the signature bytes. Many property names
 * repeat those on Form5Data, but most control names differ; PatientName, for example, is tied to
 * txtPtntname and txtPtntname2 here. A property's name therefore does not tell which control it
 * uses on the other form. This form adds weight, measurement and medication fields, and it has one
 * property, PatientSelectValue, with no control attribute at all.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Each property starts null, and every value, including numbers such as weight and BMI, is a
    /// string with no parsing or range check here.
    /// </summary>
    public class Form6Data : EntityBase
    {
        /// <summary>
        /// Identity fields here list two control names each, not three. The suffixes vary between
        /// fields (txtPtntname2, but txtNhsptntno with txtNHhstntno1), so no suffix rule can
        /// produce them.
        /// </summary>
        [FormPDFControls(new string[] { "txtPtntname", "txtPtntname2" })]
        public string PatientName { get; set; }

        [FormPDFControls(new string[] { "txtBirthdate", "txtBirthdat2" })]
        public string DateOfBirth { get; set; }

        [FormPDFControls(new string[] { "txtNhsptntno", "txtNHhstntno1" })]
        public string PatientNHSNumber { get; set; }

        [FormPDFControls(new string[] { "rdoGndr", "rdoGndr1" })]
        public string Gender { get; set; }

        [FormPdfControl("txtAdres")]
        public string Address { get; set; }

        [FormPdfControl("txtPostcde")]
        public string PostCode { get; set; }

        [FormPdfControl("txtMbleno")]
        public string PatientPhoneNumebr { get; set; }

        [FormPdfControl("txtTrust")]
        public string Trust { get; set; }

        [FormPdfControl("txtHcprefring")]
        public string ReferringHCP { get; set; }

        [FormPdfControl("txtVisitdate")]
        public string DateANARevVisit { get; set; }

        [FormPdfControl("txtVisittime")]
        public string TimeANARevVisit { get; set; }

        [FormPdfControl("txtrefrldate")]
        public string Dateofreferral { get; set; }

        [FormPdfControl("txtRefraltime")]
        public string Timeofreferral { get; set; }

        [FormPdfControl("rdoPtntrecrdedonanaform")]
        public string IsANAConsent { get; set; }

        [FormPdfControl("txtTubfeed")]
        public string TubeFeed { get; set; }

        /// <summary>
        /// txtVolum24hr and txtRatemlhr are the same strings Form5Data uses, as are txtFr, chkH2H,
        /// chkANA, chkOutHrs and btnSignature. Most other controls here have names of their own.
        /// </summary>
        [FormPdfControl("txtVolum24hr")]
        public string Vol24 { get; set; }

        [FormPdfControl("txtRatemlhr")]
        public string Rate { get; set; }

        [FormPdfControl("txtSipfeed")]
        public string SipFeeds { get; set; }

        [FormPdfControl("txtWatr")]
        public string Water { get; set; }

        [FormPdfControl("rdoConsernfedregmen")]
        public string IsConCurntFeeding { get; set; }

        [FormPdfControl("txtComent1")]
        public string ConCurntFeedingComments { get; set; }

        [FormPdfControl("rdoAwreofstckrotatin")]
        public string IsStockRot { get; set; }

        [FormPdfControl("chkAwreofstckrotatinanaadv")]
        public string StockRotAdvice { get; set; }

        /// <summary>
        /// IsAwrStockRot sits on a different control from IsStockRot above. The two answers are
        /// kept apart and can disagree.
        /// </summary>
        [FormPdfControl("rdoApropriatstoklevls")]
        public string IsAwrStockRot { get; set; }

        [FormPdfControl("txtStockComment")]
        public string AwrStockRotComments { get; set; }

        /// <summary>
        /// IsWeight and WeightComments are separate from the Weight value further down. Setting one
        /// does not set the other.
        /// </summary>
        [FormPdfControl("rdoWegtstbl")]
        public string IsWeight { get; set; }

        [FormPdfControl("txtNocoment")]
        public string WeightComments { get; set; }

        [FormPdfControl("chkMthdfeedbols")]
        public string FeedingMethodBolus { get; set; }

        [FormPdfControl("chkMthdfeedgrvty")]
        public string FeedingMethodgrvty { get; set; }

        [FormPdfControl("chkMthdfeedpump")]
        public string FeedingMethodpump { get; set; }

        [FormPdfControl("txtAnapumpscn")]
        public string PumpToScan { get; set; }

        [FormPdfControl("txtFlxtinrdilygvngset")]
        public string FlexitainerUse { get; set; }

        [FormPdfControl("txtSyrngtype")]
        public string TypeOfSyringe { get; set; }

        [FormPdfControl("chkSyrngeusesingl")]
        public string SyringeSingleUse { get; set; }

        [FormPdfControl("chkSyrngeusereuse")]
        public string SyringeReUse { get; set; }

        [FormPdfControl("rdoSyrangreusecrctproces")]
        public string IsReusable { get; set; }

        [FormPdfControl("chkIfnoadvgvn")]
        public string IsReusableComments { get; set; }

        [FormPdfControl("rdoIsawreprocesobtaddtub")]
        public string IsAddTube { get; set; }

        [FormPdfControl("chkIfnoadvgvn1")]
        public string AddTubeNoComments { get; set; }

        [FormPdfControl("rdoAwrecrctmthdadmin")]
        public string IsAdministerMedications { get; set; }

        [FormPdfControl("chkIfnoadvgvn2")]
        public string AdministerMedicationsNo { get; set; }

        [FormPdfControl("rdoAwrecrctmgmttubblckges")]
        public string IsTubeBlockages { get; set; }

        [FormPdfControl("chkIfnoadvgvn3")]
        public string TubeBlockagesNo { get; set; }

        [FormPdfControl("rdoAproprteawrcrctmthdasesng")]
        public string IsTubePosition { get; set; }

        [FormPdfControl("chkIfnoadvgvn4")]
        public string TubePositionNo { get; set; }

        /// <summary>
        /// TubeCareComments is a single free-text field for the tube questions before it, alongside
        /// their per-question advice properties.
        /// </summary>
        [FormPdfControl("txtTubeComments")]
        public string TubeCareComments { get; set; }

        [FormPdfControl("txtTubtype")]
        public string TubeType { get; set; }

        [FormPdfControl("txtFr")]
        public string FR { get; set; }

        [FormPdfControl("txtdatetubinsrtd")]
        public string DateTubeInserted { get; set; }

        [FormPdfControl("txtDatetubchnged")]
        public string DateTubeChanged { get; set; }

        [FormPdfControl("rdoPtntspartub")]
        public string PtntSpareTube { get; set; }

        [FormPdfControl("txtWhochngstub")]
        public string WhoChangesTube { get; set; }

        [FormPdfControl("rdoEntralfedtubreviw")]
        public string EnteralTubeReview { get; set; }

        /// <summary>
        /// The measurement strings are stored independently. BMI is not computed from Weight here,
        /// so the values can disagree unless the caller keeps them in step.
        /// </summary>
        [FormPdfControl("txtUperarmcircmfrnc")]
        public string UprArmCirm { get; set; }

        [FormPdfControl("txtWeight")]
        public string Weight { get; set; }

        [FormPdfControl("txtBmi")]
        public string BMI { get; set; }

        [FormPdfControl("txtBowles")]
        public string Bowles { get; set; }

        [FormPdfControl("txtUrinoutput")]
        public string UrnOutput { get; set; }

        [FormPdfControl("txtCrntmedcton")]
        public string CurntMedication { get; set; }

        [FormPdfControl("chkH2H")]
        public string H2H { get; set; }

        [FormPdfControl("chkANA")]
        public string ANAContact { get; set; }

        [FormPdfControl("chkOutHrs")]
        public string ANAOut { get; set; }

        /// <summary>
        /// The contact options use their own control names (chkDiet, chkNurse and so on), which
        /// differ from the names on Form5Data for the same property names.
        /// </summary>
        [FormPdfControl("chkDiet")]
        public string Dietitian { get; set; }

        [FormPdfControl("chkNurse")]
        public string NutritionNurse { get; set; }

        [FormPdfControl("chkComNurse")]
        public string CommunityNurse { get; set; }

        [FormPdfControl("chkSalt")]
        public string SALT { get; set; }

        [FormPdfControl("chkOther")]
        public string Other { get; set; }

        /// <summary>
        /// TextOther holds the text that Form5Data keeps in OtherComments, under a different
        /// property name. Code that copies values between the two classes by property name would
        /// not carry it across.
        /// </summary>
        [FormPdfControl("txtOther2")]
        public string TextOther { get; set; }

        [FormPdfControl("txtActntknadvgvncmnt")]
        public string AdviceGiven { get; set; }

        [FormPdfControl("txtAnaname2")]
        public string ANAPrintName { get; set; }

        [FormPdfControl("txtDate3")]
        public string ANADate { get; set; }

        [FormPdfControl("txtTime3")]
        public string ANATime { get; set; }

        /// <summary>
        /// As on Form5Data, the signature is the only byte[] property, held as raw bytes and tied
        /// to btnSignature.
        /// </summary>
        [FormPdfControl("btnSignature")]
        public byte[] ANASign { get; set; }

        /// <summary>
        /// PatientSelectValue has no control attribute, so it is the one property in this class not
        /// tied to any PDF control.
        /// </summary>
        public string PatientSelectValue { get; set; }
    }
}

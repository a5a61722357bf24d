/*
 * Carries the fields of one filled-in form as plain properties on top of EntityBase, each tagged
 * with the name of the control it belongs to. Properties tagged with FormPDFControls name two
 * controls, those with FormPdfControl name one, and a few have no tag at all. Every value is a
 * string except the signature, which is held as raw bytes.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Form9Data : EntityBase
    {
        /// <summary>
        /// Only PatientName, DateOfBirth and PatientNHSNumber carry this two-name attribute, so
        /// each of their values is tied to a pair of controls rather than one.
        /// </summary>
        [FormPDFControls("txtPtntname", "txtNasoPtntname")]
        public string PatientName { get; set; }
        [FormPDFControls("txtBirthdat", "txtNasoBirthdat")]
        public string DateOfBirth { get; set; }
        [FormPDFControls("txtNhsptntno", "txtNasoNhsptntno")]
        public string PatientNHSNumber { get; set; }
        /// <summary>
        /// Radio and check-box controls (the rdo and chk prefixes) are still held as strings, so
        /// the stored text, not a bool, carries the chosen state.
        /// </summary>
        [FormPdfControl("rdoGndr")]
        public string Gender { get; set; }
        [FormPdfControl("txtAdres")]
        public string Address { get; set; }
        [FormPdfControl("txtPostcod")]
        public string PostCode { get; set; }
        [FormPdfControl("txtMobleno")]
        public string PatientPhoneNumebr { get; set; }
        [FormPdfControl("txtTrust")]
        public string Trust { get; set; }
        [FormPdfControl("txtHcprefring")]
        public string ReferringHCP { get; set; }
        [FormPdfControl("txtDatprocdur")]
        public string DateProcedure { get; set; }
        [FormPdfControl("txtTimprocedur")]
        public string TimeProcedure { get; set; }
        [FormPdfControl("txtDatrefrl")]
        public string Dateofreferral { get; set; }
        [FormPdfControl("txtTimrefrl")]
        public string Timeofreferral { get; set; }
        [FormPdfControl("txtHcpcontctdetils")]
        public string Hcpcontctdetils { get; set; }
        /// <summary>
        /// The three replacement check boxes are separate string properties, each bound to its own
        /// control; ReplaceSelectedVal below sits beside them without a control tag.
        /// </summary>
        [FormPdfControl("chkReplcmntrequrgnt")]
        public string IsReplacementNoUrgent { get; set; }
        [FormPdfControl("chkReplcmntreqemrgncy")]
        public string IsReplacementEmergency { get; set; }
        [FormPdfControl("chkReplcmntreqrutne")]
        public string IsReplacementRoutine { get; set; }
        [FormPdfControl("rdoPtntrefredasesedtrsthcprefrlfrm")]
        public string IsCompletedTubeForms { get; set; }
        [FormPdfControl("rdoPtntconsntrecrdedanaconsntfrm")]
        public string IsANAConsent { get; set; }
        /// <summary>
        /// Has no control attribute, so unlike the properties around it, it is not tied to any form
        /// control.
        /// </summary>
        public string ReplaceSelectedVal { get; set; }
        [FormPdfControl("txtDattubinsrtd")]
        public string DateTubeIns { get; set; }
        [FormPdfControl("txtTyptubmakmanufcrer")]
        public string TypeOfTubeMake { get; set; }
        [FormPdfControl("txtFrnchsiz")]
        public string FrenchSize { get; set; }
        [FormPdfControl("txtExtrnllngthvsbltubnostrl")]
        public string TubeFromNostril { get; set; }
        [FormPdfControl("chkNostrlrmvdfrmlft")]
        public string NostrilTubeInsLt { get; set; }
        [FormPdfControl("chkNostrlrmvdfrmrght")]
        public string NostrilTubeInsRT { get; set; }
        /// <summary>
        /// Like ReplaceSelectedVal, this carries no control tag; NumberSelectValue and
        /// NostrilInsSelectedVal further down are untagged too.
        /// </summary>
        public string NostrilSelectedVal { get; set; }
        [FormPdfControl("txtTyptubmakmanufcrer1")]
        public string TypeOfTubeMakeIns { get; set; }
        [FormPdfControl("txtfrnchsiz1")]
        public string FrenchSizeIns { get; set; }
        [FormPdfControl("txtExprydat")]
        public string ExpiryDate { get; set; }
        [FormPdfControl("txtLotno")]
        public string LotNum { get; set; }
        [FormPdfControl("txtNexmeasrmnt")]
        public string NexMeasurement { get; set; }
        /// <summary>
        /// These two check boxes are bound to different controls from NostrilTubeInsLt and
        /// NostrilTubeInsRT above, so the two pairs hold separate values despite their similar
        /// names.
        /// </summary>
        [FormPdfControl("chkNostrltubinsrtdlft1")]
        public string NostrilTubeInsLeft { get; set; }
        [FormPdfControl("chkNostrltubinsrtdrght1")]
        public string NostrilTubeInsRgT { get; set; }
        [FormPdfControl("txtextrnltublenthnostrl1")]
        public string ExtrnlTubeNostril { get; set; }
        [FormPdfControl("txtInsrtionatempsno")]
        public string NumberInsert { get; set; }
        [FormPdfControl("txtDecrptininsrtionproc")]
        public string DescInsertProc { get; set; }
        [FormPdfControl("txtDtenxttubchng1")]
        public string DateNxtChange { get; set; }
        public string NumberSelectValue { get; set; }
        public string NostrilInsSelectedVal { get; set; }
        [FormPdfControl("rdotakngantcidprtninhbitorh2antgont")]
        public string TakingAntagonist { get; set; }
        [FormPdfControl("rdoEntrlyfedorlyetn2hrprv")]
        public string ExternallyFed { get; set; }
        [FormPdfControl("rdoPstinsrtnasprteobtind")]
        public string PostInst { get; set; }
        /// <summary>
        /// PostInstYes and PostInstNo are bound to two separate text controls that follow the
        /// PostInst radio control.
        /// </summary>
        [FormPdfControl("txtYesentramtphreadng")]
        public string PostInstYes { get; set; }
        [FormPdfControl("txtNoentractntkn")]
        public string PostInstNo { get; set; }
        [FormPdfControl("txtPhindictoractntkn")]
        public string PhActionTaken { get; set; }
        [FormPdfControl("txtActntknadvsegvncomnts")]
        public string ActionTaken { get; set; }
        [FormPdfControl("txtAnaname1")]
        public string ANAPrintName { get; set; }
        [FormPdfControl("txtDate3")]
        public string ANADate { get; set; }
        [FormPdfControl("txtTime3")]
        public string ANATime { get; set; }
        /// <summary>
        /// The only byte array in the class, and it is bound to a button control rather than a text
        /// field.
        /// </summary>
        [FormPdfControl("btnSignature")]
        public byte[] ANASign { get; set; }
    }
}

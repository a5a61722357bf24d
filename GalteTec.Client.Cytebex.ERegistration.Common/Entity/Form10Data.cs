/*
 * A flat record of form fields whose public properties are each tagged with the name of one or
 * more PDF form controls. Text, date, time, radio and checkbox values are all held as strings; the
 * only other type is a byte array for a signature image. The class has no logic of its own, so the
 * control names in the attributes are the only link between a property and a field on the PDF.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Derives from EntityBase; every property is an auto-property that defaults to null until set.
    /// </summary>
    public class Form10Data : EntityBase
    {
        /// <summary>
        /// The four patient identity fields use FormPDFControls with two control names each, and
        /// the rest use FormPdfControl with a single name; keep the two attribute types distinct
        /// when adding fields.
        /// </summary>
        [FormPDFControls("txtPtntname", "txtPtntname1")]
        public string PatientName { get; set; }
        [FormPDFControls("txtBirthdat", "txtBirthdat1")]
        public string DateOfBirth { get; set; }
        [FormPDFControls("txtNhsptntno", "txtNhsptntno1")]
        public string PatientNHSNumber { get; set; }
        /// <summary>
        /// Gender is bound to a radio group, so it holds the group's value as a plain string rather
        /// than an enum.
        /// </summary>
        [FormPDFControls("rdoGndr", "rdoGndr1")]
        public string Gender { get; set; }

        [FormPdfControl("txtAdres")]
        public string Address { get; set; }
        [FormPdfControl("txtPostcod")]
        public string PostCode { get; set; }
        [FormPdfControl("txtMbileno")]
        public string PatientPhoneNumebr { get; set; }
        [FormPdfControl("txtHcprefring")]
        public string ReferringHCP { get; set; }
        [FormPdfControl("txtTrust")]
        public string Trust { get; set; }
        [FormPdfControl("txtHpcontctdetails")]
        public string HCPContact { get; set; }
        [FormPdfControl("txtDateproced")]
        public string DateProc { get; set; }
        [FormPdfControl("txtTimeproced")]
        public string TimeProc { get; set; }
        [FormPdfControl("txtDaterefrl")]
        public string DateReferral { get; set; }
        [FormPdfControl("txtTimerfrl")]
        public string TimeReferral { get; set; }

        /// <summary>
        /// Controls prefixed rdo and chk are radio groups and checkboxes, but their properties are
        /// strings like the text fields.
        /// </summary>
        [FormPdfControl("rdoPtntrefrdtrsthcp")]
        public string PatAssHCP { get; set; }
        [FormPdfControl("chkReplcemntreq")]
        public string Requested { get; set; }
        [FormPdfControl("chkReplcemntrotine")]
        public string Routine { get; set; }
        [FormPdfControl("chkReplcemntemergency")]
        public string Emergency { get; set; }
        [FormPdfControl("txtDateTubeIns")]
        public string DateTubeIns { get; set; }
        [FormPdfControl("rdoStomaestablishd")]
        public string StomaEst { get; set; }

        /// <summary>
        /// StomaEstNo is the free-text field that goes with the StomaEst radio group, and the four
        /// checkboxes after it form one group.
        /// </summary>
        [FormPdfControl("txtNoanaentrratonal")]
        public string StomaEstNo { get; set; }
        [FormPdfControl("chkClinicalsignsdelyheal")]
        public string DelayHeal { get; set; }
        /// <summary>
        /// Here the trailing 1 is on the control name, chkBloodnrmlclotng1, while NormalBlood1
        /// below maps to chkBloodnrmlclotng; match properties by the attribute, not by the suffix.
        /// </summary>
        [FormPdfControl("chkBloodnrmlclotng1")]
        public string NormalBlood { get; set; }
        [FormPdfControl("chkCliniclinfection1")]
        public string Infection { get; set; }
        [FormPdfControl("chkFasttrckacut1")]
        public string FastTrack { get; set; }

        /// <summary>
        /// FirstTube, with FirstTubeText and the five checkboxes after it, parallels the StomaEst
        /// block, using properties ending in 1.
        /// </summary>
        [FormPdfControl("rdoFisttubchnge")]
        public string FirstTube { get; set; }

        [FormPdfControl("txtYesanarational")]
        public string FirstTubeText { get; set; }
        [FormPdfControl("chkStomasite12weks")]
        public string Stoma12Wks { get; set; }
        [FormPdfControl("chkCliniclsignddelay")]
        public string DelayHeal1 { get; set; }
        /// <summary>
        /// NormalBlood1 binds the control name without the 1, the reverse of NormalBlood.
        /// </summary>
        [FormPdfControl("chkBloodnrmlclotng")]
        public string NormalBlood1 { get; set; }
        [FormPdfControl("chkCliniclinfection")]
        public string Infection1 { get; set; }
        [FormPdfControl("chkFasttrckacut")]
        public string FastTrack1 { get; set; }

        [FormPdfControl("rdoPtntconsntrecrdedanaform")]
        public string PatientConsent { get; set; }
        [FormPdfControl("txtTypemanufactrer")]
        public string TypeTubeMan { get; set; }
        [FormPdfControl("txtFrnchsize")]
        public string FrenchSize { get; set; }
        [FormPdfControl("txtBalonvolme")]
        public string BalloonVol { get; set; }
        [FormPdfControl("txtMesurmntfix")]
        public string MesFixDev { get; set; }
        [FormPdfControl("xxx")]
        public string Manufacturer { get; set; }
        /// <summary>
        /// PreChangeAsp holds the radio value, and PreChangeAspYes and PreChangeAspNo are the
        /// separate text boxes for each answer.
        /// </summary>
        [FormPdfControl("rdoPrechngeaspir")]
        public string PreChangeAsp { get; set; }
        [FormPdfControl("txtYesamntphread")]
        public string PreChangeAspYes { get; set; }
        [FormPdfControl("txtNoentrtxtactntkn")]
        public string PreChangeAspNo { get; set; }
        [FormPdfControl("txtAmntfluidrmvd")]
        public string AmtFluBall { get; set; }
        [FormPdfControl("txtTypeinsrtedmanfacturer")]
        public string TypeTubeIns { get; set; }
        [FormPdfControl("txtFrnchlengthlpd")]
        public string FrenchSizeIns { get; set; }
        [FormPdfControl("txtExprydate")]
        public string ExpiryDate { get; set; }
        [FormPdfControl("txtLotno")]
        public string LotNo { get; set; }
        [FormPdfControl("txtBlonvolme")]
        public string BallVolIns { get; set; }
        [FormPdfControl("txtMesurmntfixdevice")]
        public string MesFixIns { get; set; }
        [FormPdfControl("txtAmntfluidblon")]
        public string AmtFluIns { get; set; }
        [FormPdfControl("txtLowprofledevstoma")]
        public string LowProfStoma { get; set; }
        [FormPdfControl("txtNoinsrtionatmps")]
        public string NoAttempts { get; set; }
        [FormPdfControl("txtDescriptoninsrtonproc")]
        public string DescInsProcs { get; set; }
        /// <summary>
        /// PostAspIns follows the same pattern, with PostAspInsYes and PostAspInsNo as its text
        /// boxes.
        /// </summary>
        [FormPdfControl("rdoPostinsrtionaspirte")]
        public string PostAspIns { get; set; }
        [FormPdfControl("txtYesamntentrph")]
        public string PostAspInsYes { get; set; }
        [FormPdfControl("txtNoactnentrtkn")]
        public string PostAspInsNo { get; set; }

        [FormPdfControl("rdoEnrlyfedoralyeat")]
        public string EntFed { get; set; }
        [FormPdfControl("rdoNpsaredflgadv")]
        public string NPSA { get; set; }
        [FormPdfControl("txtNoentrrationl")]
        public string NPSANoText { get; set; }
        [FormPdfControl("txtActntknadvise")]
        public string ActionTaken { get; set; }
        [FormPdfControl("rdoAsesmntstoma")]
        public string AssStoma { get; set; }
        [FormPdfControl("txtAnaprntname")]
        public string ANAName { get; set; }

        /// <summary>
        /// ANASign is the only non-string property and is bound to a button control named
        /// btnSignImage.
        /// </summary>
        [FormPdfControl("btnSignImage")]
        public byte[] ANASign { get; set; }

        /// <summary>
        /// Date and Time are strings and bind to txtDate and txtTime, not to the procedure or
        /// referral date fields above.
        /// </summary>
        [FormPdfControl("txtDate")]
        public string Date { get; set; }
        [FormPdfControl("txtTime")]
        public string Time { get; set; }
        /// <summary>
        /// FirstTubeRationaleProceeding and Enterallyfed2hours are placed last but are separate
        /// text controls from FirstTubeText and EntFed.
        /// </summary>
        [FormPdfControl("txtfirsttuberationaleproceeding")]
        public string FirstTubeRationaleProceeding { get; set; }
        [FormPdfControl("txtEnterallyrationale")]
        public string Enterallyfed2hours { get; set; }

    }
}

using System;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Form8Data : EntityBase
    {
        /// <summary>
        /// Name of the patient.
        /// </summary>
        [FormPDFControls(new string[] { "txtPtntname", "txtPtntname1", "txtPtbtnme2" })]
        public string PatientName { get; set; }
        /// <summary>
        /// Patient's Date of Birth
        /// </summary>
        [FormPDFControls(new string[] { "txtBrthdate", "txtBrthdate1", "txtBrthdate2" })]
        public string DateOfBirth { get; set; }
        /// <summary>
        /// Patient's NHS Number
        /// </summary>
        [FormPDFControls(new string[] { "txtNhsptnt", "txtPtntnhsno1", "txtPtntnhs2" })]
        public string PatientNHSNumber { get; set; }
        /// <summary>
        /// Patient Gender : Male / Female
        /// </summary>
        [FormPDFControls(new string[] { "rdoGndr1", "rdoGndr2" })]
        public string Gender { get; set; }
        /// <summary>
        /// Patient Gender - Male: Check/Unchecked
        /// </summary>
        [FormPdfControl("chkGndrmle")]
        public string Male { get; set; }
        /// <summary>
        /// Patient Gender - Female: Check/Unchecked
        /// </summary>
        [FormPdfControl("chkGndrfmle")]
        public string Female { get; set; }
        /// <summary>
        /// Address of the Patient.
        /// </summary>
        [FormPdfControl("txtAdrs")]
        public string Address { get; set; }
        /// <summary>
        /// Post Code of the patient
        /// </summary>
        [FormPdfControl("txtPstcode")]
        public string PostCode { get; set; }
        /// <summary>
        /// Patient Phone Number.
        /// </summary>
        [FormPdfControl("txtMble")]
        public string PatientPhoneNumebr { get; set; }
        /// <summary>
        /// Refereed HealthCare Professional.
        /// </summary>
        [FormPdfControl("txtHcprfr")]
        public string ReferringHCP { get; set; }
        /// <summary>
        /// Trust of the Patient.
        /// </summary>
        [FormPdfControl("txtTrust")]
        public string Trust { get; set; }
        /// <summary>
        /// HealthCare Professional Contact.
        /// </summary>
        [FormPdfControl("txtHcpcntct")]
        public string HCPContact { get; set; }
        /// <summary>
        /// ANA Visit Date. 
        /// </summary>
        [FormPdfControl("txtAnadtevist")]
        public string DateANAVisit { get; set; }
        /// <summary>
        /// ANA Visit Time.
        /// </summary>
        [FormPdfControl("txtAnatimevst")]
        public string TimeANAVisit { get; set; }
        /// <summary>
        /// Referral Date
        /// </summary>
        [FormPdfControl("txtRfrldate")]
        public string DateReferral { get; set; }
        /// <summary>
        /// Referral Time
        /// </summary>
        [FormPdfControl("txtrfrltime")]
        public string TimeReferral { get; set; }
        /// <summary>
        /// ANA First Tube Change : Yes.
        /// </summary>
        [FormPdfControl("chkFisttubchngyes")]
        public string FirstTubeYes { get; set; }
        /// <summary>
        /// ANA First Tube Change : No.
        /// </summary>
        [FormPdfControl("chkFisttubchngno")]
        public string FirstTubeNo { get; set; }
        /// <summary>
        /// Patient Type - Acute has a value of Yes/No.
        /// </summary>
        [FormPdfControl("chkAcute")]
        public string Acute { get; set; }
        /// <summary>
        /// Patient Type - Community has a value of Yes/No.
        /// </summary>
        [FormPdfControl("chkComunty")]
        public string Community { get; set; }
        /// <summary>
        /// Community Entry Rationale
        /// </summary>
        [FormPdfControl("txtentrratincomu")]
        public string CommRationale { get; set; }
        /// <summary>
        /// Treating HealthCare Provider contacted with information atleast 8 weeks or greater.
        /// </summary>
        [FormPdfControl("rdoTrsthcpstoma")]
        public string TrustHCP { get; set; }
        /// <summary>
        /// Verify the Treating HealthCare Provider has given referral consent for the patient.
        /// </summary>
        [FormPdfControl("chkANArfrlrefuseno")]
        public string TrushHCPRefNo { get; set; }
        /// <summary>
        /// When evidence of delayed stoma maturation i.e clinical indications of partial/full mucocutaneous separation - HealthCare Provider has consented to direct referral - Yes/No
        /// </summary>
        [FormPdfControl("rdoEvidncdely")]
        public string EviDelay { get; set; }
        /// <summary>
        /// When evidence of delayed stoma maturation i.e clinical indications of partial/full mucocutaneous separation - HealthCare Provider has consented to direct referral - is set to No.
        /// </summary>
        [FormPdfControl("chkANArfrlref4")]
        public string EviDelayRefYes { get; set; }
        /// <summary>
        /// Stoma site is normal in healing - Patient has had no surgical issues - Yes - No
        /// </summary>
        [FormPdfControl("rdoClthscrn")]
        public string NrmlClott { get; set; }
        /// <summary>
        /// Stoma site is normal in healing - Patient has had no surgical issues - is set to No.
        /// </summary>
        [FormPdfControl("chkANArfrlrefno5")]
        public string NrmlClottRefNo { get; set; }
        /// <summary>
        /// Any post operative complications reported? - Yes / No
        /// </summary>
        [FormPdfControl("rdoPostinsrtin")]
        public string AnyComp { get; set; }
        /// <summary>
        /// Any post operative complications reported? set to Yes.
        /// </summary>
        [FormPdfControl("chkRefrlrefuse")]
        public string AnyCompRefYes { get; set; }
        /// <summary>
        /// Any post operative complications reported? details required.
        /// </summary>
        [FormPdfControl("txtYesdetilsreq")]
        public string AnyCompRefText { get; set; }
        /// <summary>
        /// Patient's referral can be treated via our fast track pathway - Yes / No
        /// </summary>
        [FormPdfControl("rdoPthwaytrck")]
        public string FastTrack { get; set; }
        /// <summary>
        /// Patient's referral can be treated via our fast track pathway is set to Yes
        /// </summary>
        [FormPdfControl("chkANArefsersrl")]
        public string FastTrackRefNo { get; set; }
        /// <summary>
        /// Patient's referral can be treated via our fast track pathway details required.
        /// </summary>
        [FormPdfControl("txtYesdetlsreq")]
        public string FastTrackText { get; set; }
        /// <summary>
        /// Patient aware? - Yes/No
        /// </summary>
        [FormPdfControl("rdoANAclinc")]
        public string PatAware { get; set; }
        /// <summary>
        /// Patient not able to discuss Stoma issues with HCP - is set to No.
        /// </summary>
        [FormPdfControl("chkANArfrlni")]
        public string PatAwareNo { get; set; }
        /// <summary>
        /// Patient not able to discuss Stoma issues with HCP - details required.
        /// </summary>
        [FormPdfControl("txtdetlsreqyes")]
        public string PatAwareText { get; set; }
        /// <summary>
        /// Stoma site ? multiple / similar / liquid stools - Yes / No
        /// </summary>
        [FormPdfControl("rdoStomamtur")]
        public string StomaSite { get; set; }
        /// <summary>
        /// Stoma site ? multiple / similar / liquid stools is set to No.
        /// </summary>
        [FormPdfControl("chkANArfrlref6")]
        public string StomaSiteRefNo { get; set; }
        /// <summary>
        /// Stoma site ? multiple / similar / liquid stools - details required.
        /// </summary>
        [FormPdfControl("txtreqdrtls")]
        public string StomaSiteText { get; set; }
        /// <summary>
        /// Stoma Tube Type
        /// </summary>
        [FormPdfControl("txtSitutub")]
        public string TypeTube { get; set; }
        /// <summary>
        /// Stoma Size - French Size
        /// </summary>
        [FormPdfControl("txtBgtfrnch")]
        public string FrenchSize { get; set; }
        /// <summary>
        /// If Balloon button used : LPD - French Size - Size of Balloon.
        /// If Mushroom button/Cuffed Button/Foley Catheter : LPD - French Size
        /// If Low Profile disc : LPD - Type of Disc
        /// If Low Profile Ext length : LPD - Length in cms
        /// </summary>
        [FormPdfControl("txtLpdfrnch")]
        public string FrenchLPD { get; set; }
        /// <summary>
        /// Stoma Length - Retention / Breakout Disc Length (for cuffed buttons only)
        /// </summary>
        [FormPdfControl("txtLpdlngth")]
        public string LPDLen { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Date Tube Inserted
        /// </summary>
        [FormPdfControl("txtDtetubinsrtn")]
        public string DateTubeIns { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Location where the tube was inserted
        /// </summary>
        [FormPdfControl("txtLoctintub")]
        public string LocTube { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Initial Fluid Instillation
        /// </summary>
        [FormPdfControl("txtFluidinsrt")]
        public string FluidIns { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Next tube change date
        /// </summary>
        [FormPdfControl("txtDtetubnex")]
        public string DateNextChanged { get; set; }
        /// <summary>
        /// Stoma Tube Type
        /// </summary>
        [FormPdfControl("txtSitutpe1")]
        public string TypeTubeNGT { get; set; }
        /// <summary>
        /// Stoma Size - French Size
        /// </summary>
        [FormPdfControl("txtFrnchsize")]
        public string FrenchSizeNGT { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Date Tube Inserted
        /// </summary>
        [FormPdfControl("txtDatetub1")]
        public string DateTubeNGT { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Length of tube
        /// </summary>
        [FormPdfControl("txtNxtmesrmt")]
        public string NEX { get; set; } 
        /// <summary>
        /// Tube Bridle involved? - Yes / No
        /// </summary>
        [FormPdfControl("rdoBridletub")]
        public string TubeBridle { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Extrenal Length in cm's
        /// </summary>
        [FormPdfControl("txtExtrnllegnth")]
        public string ExtLen { get; set; }
        /// <summary>
        /// Stoma Tube Insert Date - Next tube change date
        /// </summary>
        [FormPdfControl("txtDtenxtchng")]
        public string DateNextNGT {get;set;}
        /// <summary>
        /// Stoma Tube Insert Date - Feeling of tube change frequency
        /// </summary>
        [FormPdfControl("txtFrqncygng")]
        public string FreqChng { get; set; }
        /// <summary>
        /// Any Nil feeds history? Yes / No
        /// </summary>
        [FormPdfControl("rdoPtntnil")]
        public string PatNil { get; set; }
        /// <summary>
        /// Any Nil feeds history? Yes / No - details required
        /// </summary>
        [FormPdfControl("txtYesdetil")]
        public string PatNilText { get; set; }
        /// <summary>
        /// Tube displacement & requiring tube removal? Yes / No
        /// </summary>
        [FormPdfControl("rdoRmvltube")]
        public string TubeRmvl { get; set; }
        /// <summary>
        /// Tube displacement & requiring tube removal? Yes / No - details required
        /// </summary>
        [FormPdfControl("txtYesdetil1")]
        public string TubeRmvlText { get; set; }
        /// <summary>
        /// Different Management of the tube from the Dietician given advise? Yes / No
        /// </summary>
        [FormPdfControl("rdoMgmntcrnttub")]
        public string DiffMan { get; set; }
        /// <summary>
        /// Different Management of the tube from the Dietician given advise? Yes / No - details required
        /// </summary>
        [FormPdfControl("txtYesdetil2")]
        public string DiffManText { get; set; }
        /// <summary>
        /// On Pain killers? - Yes / No
        /// </summary>
        [FormPdfControl("rdoPHgastrc")]
        public string PatMed { get; set; }
        /// <summary>
        /// On Pain killers? - Yes / No - details required
        /// </summary>
        [FormPdfControl("txtYesdetil4")]
        public string PatMedText { get; set; }
        /// <summary>
        /// Clinical Condition: Not on Inflammtory Medication? - Yes / No
        /// </summary>
        [FormPdfControl("rdoClnclcontnrsk")]
        public string ClinCondt1 { get; set; }
        /// <summary>
        /// Clinical Condition: Not on Inflammtory Medication? - Yes / No text.
        /// </summary>
        [FormPdfControl("txtRtnlprocesyes")]
        public string ClinCondtText { get; set; }
        /// <summary>
        /// Clinical Assesment - Infection Control - Healthcare professional name assessing patient
        /// </summary>
        [FormPdfControl("txtHcpnameasesng")]
        public string AssessHCP1 { get; set; }
        /// <summary>
        /// Clinical Assesment - Infection Control - Date Assessed
        /// </summary>
        [FormPdfControl("txtDateasesd2")]
        public string DateAssess1 { get; set; }
        /// <summary>
        /// Clinical Assesment - Infection Control - Risk Factor Identified?
        /// </summary>
        [FormPdfControl("txtRskfctrid")]
        public string RiskFact1 { get; set; }
        /// <summary>
        /// Clinical Condition - Provided with Tube Insertion Guidelines? - Yes / No
        /// </summary>
        [FormPdfControl("rdordoPtntclnctubinsrt")]
        public string ClinCondt2 { get; set; }
        /// <summary>
        /// Clinical Condition - Provided with Tube Insertion Guidelines? - set to No.
        /// </summary>
        [FormPdfControl("chkANArfusrefno1")]
        public string ClinCondtNo { get; set; }
        /// <summary>
        /// Clinical Assesment - Stoma Tube Insert - Healthcare professional assessing patient
        /// </summary>
        [FormPdfControl("txtHcpnamases3")]
        public string AssessHCP2 { get; set; }
        /// <summary>
        /// Clinical Assesment - Stoma Tube Insert - Date Assessed
        /// </summary>
        [FormPdfControl("txtDatasesd3")]
        public string DateAssess2 { get; set; }
        /// <summary>
        /// Clinical Assesment - Stoma Tube Insert - Any Clinical Issue- Provide advice & Guidance if required
        /// </summary>
        [FormPdfControl("txtRskfctrid2")]
        public string RiskFact2 { get; set; }
        /// <summary>
        /// ANA Visit Comments
        /// </summary>
        [FormPdfControl("txtAnacmnts")]
        public string ANAComments { get; set; }
        /// <summary>
        /// Patient consent to referral results being communicated to the treating HealthCare Professional and on to the SO nurse for follow-up - Yes
        /// </summary>
        [FormPdfControl("chkRsltrefacpt")]
        public string ReffResultAcc { get; set; }
        /// <summary>
        /// Patient consent to referral results being communicated to the treating HealthCare Professional and on to the SO nurse for follow-up - No
        /// </summary>
        [FormPdfControl("chkRsltrefdcln")]
        public string ReffResultDec { get; set; }
        /// <summary>
        /// Registrants name and designation
        /// </summary>
        [FormPdfControl("txtANAnme3")]
        public string ANAName { get; set; }
        /// <summary>
        /// Signature Image
        /// </summary>
        [FormPdfControl("btnSignImage")]
        public byte[] ANASign { get; set; }
        /// <summary>
        /// Date of the Entry
        /// </summary>
        [FormPdfControl("txtDate3")]
        public string Date { get; set; }
        /// <summary>
        /// Time of the Entry
        /// </summary>
        [FormPdfControl("txtTime3")]
        public string Time { get; set; }
    }
}

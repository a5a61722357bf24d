/*
 * Holds the answers of a longer assessment form: patient and tube details, stoma site findings,
 * tube care checks, onward referrals and ANA sign-off. Two attribute forms are used. The first
 * four properties use FormPDFControls with an array of two control names, which ties one value to
 * two controls such as txtPtntname and txtPtntname2. Every later property uses FormPdfControl with
 * a single name, and no property here is left without a control attribute. All answers, including
 * dates, times, checkboxes and radio choices, are strings, while the stoma image and the ANA
 * signature are byte arrays.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Form4Data : EntityBase
    {
        #region Section A
        /// <summary>
        /// One value is paired with two control names, so a single property stands for both listed
        /// controls instead of needing a second copy of the field as Form3Data does.
        /// </summary>
        [FormPDFControls(new string[] { "txtPtntname", "txtPtntname2" })]
        public string PatientName { get; set; }

        [FormPDFControls(new string[] { "txtBirthdate", "txtBirthdate2" })]
        public string DateOfBirth { get; set; }

        [FormPDFControls(new string[] { "txtNhsptntno", "txtNhsptntno2" })]
        public string PatientNHSNumber { get; set; }

        [FormPDFControls(new string[] { "rdoGndr", "rdoGndr2" })]
        public string Gender { get; set; }

        /// <summary>
        /// From here on the single-name FormPdfControl attribute is used, so each property pairs
        /// with exactly one control.
        /// </summary>
        [FormPdfControl("txtAdres")]
        public string Address { get; set; }

        [FormPdfControl("txtPstcde")]
        public string PostCode { get; set; }

        [FormPdfControl("txtMbleno")]
        public string PatientPhoneNumebr { get; set; }

        [FormPdfControl("txtAllergies")]
        public string Allergies { get; set; }
        #endregion

        #region Section B
        /// <summary>
        /// Visit date, visit time, referral date and referral time are four separate strings, so no
        /// combined timestamp exists on this object.
        /// </summary>
        [FormPdfControl("txtVistdate")]
        public string DateVisit { get; set; }

        [FormPdfControl("txtVisittime")]
        public string TimeVsisit { get; set; }

        [FormPdfControl("txtRfrldate")]
        public string DateReferral { get; set; }

        [FormPdfControl("txtRfrltime")]
        public string TimeReferral { get; set; }

        [FormPdfControl("txtMake")]
        public string TubeMake { get; set; }

        [FormPdfControl("txtSize")]
        public string TubeSize { get; set; }

        [FormPdfControl("txtSite")]
        public string TubeSite { get; set; }

        [FormPdfControl("txtDateinsrtd")]
        public string DateInserted { get; set; }

        /// <summary>
        /// Consent comes from a radio control and is stored as a string, like the text fields.
        /// </summary>
        [FormPdfControl("rdoPatientConsent")]
        public string PatientConsent { get; set; }
        #endregion

        #region Section C
        /// <summary>
        /// The Section C checkbox groups (wound bed, exudate level, exudate type, surrounding skin)
        /// each use one string property per box, so more than one box in a group can hold a value,
        /// and nothing here enforces a single choice.
        /// </summary>
        [FormPdfControl("chkAppearedHealthy")]
        public string AppearedHealthy { get; set; }

        [FormPdfControl("chkEpithelializing")]
        public string Epithelializing { get; set; }

        [FormPdfControl("chkGranulation")]
        public string Granulation { get; set; }

        [FormPdfControl("chkSloughy")]
        public string Sloughy { get; set; }

        [FormPdfControl("chkNecrosis")]
        public string Necrosis { get; set; }

        [FormPdfControl("chkOther")]
        public string Other { get; set; }

        [FormPdfControl("chkStomaDry")]
        public string StomaDry { get; set; }

        [FormPdfControl("chkStomaLow")]
        public string StomaLow { get; set; }

        [FormPdfControl("chkStomaModerate")]
        public string StomaModerate { get; set; }

        [FormPdfControl("chkStomaHigh")]
        public string StomaHigh { get; set; }

        [FormPdfControl("chkSerous")]
        public string Serous { get; set; }

        [FormPdfControl("chkSanguineous")]
        public string Sanguineous { get; set; }

        [FormPdfControl("chkSerosanguinous")]
        public string Serosanguinous { get; set; }

        [FormPdfControl("chkPurulent")]
        public string Purulent { get; set; }

        [FormPdfControl("chkSkinHealthy")]
        public string SkinHealthy { get; set; }

        [FormPdfControl("chkSkinBlistered")]
        public string SkinBlistered { get; set; }

        [FormPdfControl("chkSkinDry")]
        public string SkinDry { get; set; }

        [FormPdfControl("chkSkinErythema")]
        public string SkinErythema { get; set; }

        [FormPdfControl("chkSkinRedHot")]
        public string SkinRedHot { get; set; }

        [FormPdfControl("chkNone")]
        public string None { get; set; }

        [FormPdfControl("chkDressing")]
        public string Dressing { get; set; }

        [FormPdfControl("chkFills")]
        public string Fills { get; set; }


        /// <summary>
        /// Painful pairs with a radio control, while the severity values that follow (Mild,
        /// Moderate and Severe) are separate checkbox properties.
        /// </summary>
        [FormPdfControl("rdoPainful")]
        public string Painful { get; set; }


        [FormPdfControl("chkMild")]
        public string Mild { get; set; }

        [FormPdfControl("chkModerate")]
        public string Moderate { get; set; }

        [FormPdfControl("chkSevere")]
        public string Severe { get; set; }

        [FormPdfControl("rdoDressingUsed")]
        public string DressingUsed { get; set; }


        /// <summary>
        /// This free text goes with the DressingUsed radio answer, but the two are not linked in
        /// code.
        /// </summary>
        [FormPdfControl("txtDressing")]
        public string DressingText { get; set; }

        /// <summary>
        /// The stoma image is binary and is paired with a button control name rather than a text
        /// field.
        /// </summary>
        [FormPdfControl("btnStomaImage")]
        public byte[] StomaImage { get; set; }
        #endregion

        #region Section D

        /// <summary>
        /// Section D starts with three separate radio answers: AdvRot, Advanced and Rotated.
        /// </summary>
        [FormPdfControl("rdoAdvRot")]
        public string AdvRot { get; set; }

        [FormPdfControl("rdoAdv")]
        public string Advanced { get; set; }

        [FormPdfControl("rdoRot")]
        public string Rotated { get; set; }

        [FormPdfControl("txtStateOften")]
        public string HowOften { get; set; }

        [FormPdfControl("chkAdvNAD")]
        public string AdvNAD { get; set; }

        [FormPdfControl("chkMildRes")]
        public string MildRes { get; set; }

        [FormPdfControl("chkModRes")]
        public string ModRes { get; set; }

        [FormPdfControl("chkSevRes")]
        public string SevRes { get; set; }

        /// <summary>
        /// These are comment fields for the moderate and severe resistance checkboxes, and they are
        /// plain strings held whether or not the matching box is set.
        /// </summary>
        [FormPdfControl("txtModerateresistance")]
        public string ModeResComnt { get; set; }

        [FormPdfControl("txtSevereresistance")]
        public string SevResComnt { get; set; }

        [FormPdfControl("chkCompNAD")]
        public string CompNAD { get; set; }

        [FormPdfControl("chkEnd")]
        public string End { get; set; }

        [FormPdfControl("chkClamp")]
        public string Clamp { get; set; }

        [FormPdfControl("chkFixator")]
        public string Fixator { get; set; }

        [FormPdfControl("txtSplInst")]
        public string SplInst { get; set; }

        /// <summary>
        /// Aspirate readings come in three parallel sets with the same shape (unsuffixed, Ball and
        /// Naso), each with its own control names, and numeric readings such as amount and pH stay
        /// strings, so no range is checked here.
        /// </summary>
        [FormPdfControl("txtAspirateOfPh")]
        public string PhOfASp { get; set; }

        [FormPdfControl("txtAspAmt")]
        public string AspAmt { get; set; }

        [FormPdfControl("txtAspPh")]
        public string phAsp { get; set; }

        [FormPdfControl("txtWaterOut")]
        public string WaterOut { get; set; }

        [FormPdfControl("txtWaterIn")]
        public string WaterIn { get; set; }

        [FormPdfControl("txtAspirateOfPhBall")]
        public string PhOfASpBall { get; set; }

        [FormPdfControl("txtAspAmtBall")]
        public string AspAmtBall { get; set; }

        [FormPdfControl("txtAspPhBall")]
        public string phAspBall { get; set; }

        /// <summary>
        /// Tube change and next-change dates are strings, so nothing here compares them or derives
        /// the next date from the first.
        /// </summary>
        [FormPdfControl("txtDateChangeBall")]
        public string DateTubeChangeBall { get; set; }

        [FormPdfControl("txtDateNextChangeBall")]
        public string DateNextChangeBall { get; set; }

        [FormPdfControl("txtTubeLen")]
        public string TubeLength { get; set; }

        [FormPdfControl("rdoSiteTube")]
        public string SiteTube { get; set; }

        /// <summary>
        /// The Naso skin checkboxes repeat the Section C skin options under their own control
        /// names.
        /// </summary>
        [FormPdfControl("chkNasoHealthy")]
        public string NasoHealthy { get; set; }

        [FormPdfControl("chkNasoBlistered")]
        public string NasoBlistered { get; set; }

        [FormPdfControl("chkNasoDry")]
        public string NasoDry { get; set; }

        [FormPdfControl("chkNasoErythema")]
        public string NasoErythema { get; set; }

        [FormPdfControl("chkNasoRedHot")]
        public string NasoRedHot { get; set; }

        [FormPdfControl("txtAspirateOfPhNaso")]
        public string PhOfASpNaso { get; set; }

        [FormPdfControl("txtAspAmtNaso")]
        public string AspAmtNaso { get; set; }

        [FormPdfControl("txtAspPhNaso")]
        public string phAspNaso { get; set; }

        [FormPdfControl("txtDateChangeNaso")]
        public string DateTubeChangeNaso { get; set; }

        [FormPdfControl("txtDateNextChangeNaso")]
        public string DateNextChangeNaso { get; set; }
        #endregion

        #region Section E

        /// <summary>
        /// In the Section E referrals, each destination has a checkbox string and a companion text
        /// string, and the two are kept independently.
        /// </summary>
        [FormPdfControl("chkDietitian")]
        public string Dietitian { get; set; }

        [FormPdfControl("txtDietitian")]
        public string DietitianText { get; set; }

        [FormPdfControl("chkGP")]
        public string GP { get; set; }

        [FormPdfControl("txtGP")]
        public string GPText { get; set; }

        [FormPdfControl("chkCommNurse")]
        public string CommNurse { get; set; }

        [FormPdfControl("txtCommNurse")]
        public string CommNurseText { get; set; }

        [FormPdfControl("chkNutNurse")]
        public string NutNurse { get; set; }

        [FormPdfControl("txtNutNurse")]
        public string NutNurseText { get; set; }

        [FormPdfControl("chkTissueNurse")]
        public string TissueNurse { get; set; }

        [FormPdfControl("txtTissueNurse")]
        public string TissueNurseText { get; set; }

        [FormPdfControl("chkOtherReff")]
        public string OtherReff { get; set; }

        [FormPdfControl("txtOtherReff")]
        public string OtherReffText { get; set; }

        [FormPdfControl("txtAction")]
        public string Action { get; set; }
        #endregion

        #region Section F

        /// <summary>
        /// The Section F sign-off date, time and name are separate strings.
        /// </summary>
        [FormPdfControl("txtANADate")]
        public string Date { get; set; }

        [FormPdfControl("txtANATime")]
        public string Time { get; set; }

        [FormPdfControl("txtANAName")]
        public string ANAName { get; set; }
        #endregion


        /// <summary>
        /// These three members sit outside any region but carry control names just like the rest,
        /// and ANASign is the second byte-array member after StomaImage.
        /// </summary>
        [FormPdfControl("btnANASignImage")]
        public byte[] ANASign { get; set; }

        [FormPdfControl("rdoHCPInformed")]
        public string HCPInformed { get; set; }

        [FormPdfControl("txtHCPComm")]
        public string HCPCommMode { get; set; }
    }
}

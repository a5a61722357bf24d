using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Data for one fillable PDF form. Each property carries the name of the PDF control it
    /// matches, so the string inside FormPdfControl must match the control name in the PDF exactly,
    /// including its spelling and letter case. Renaming a property leaves the mapping unchanged,
    /// but editing the control name breaks the link to that field. Every value is held as a string
    /// except ANASign, which holds the signature image as bytes for the btnANASignImage button.
    /// Dates and times are therefore kept as text in whatever form the PDF field holds, not as
    /// DateTime. Radio and check box answers are also kept as text. A null property simply carries
    /// no value for its control. The class enforces no rules across fields. For example, Others and
    /// OtherText, or the Yes/No answers and their comment fields, can be set independently, so any
    /// check that they agree has to happen outside this class.
    /// </summary>
    public class Form7Data : EntityBase
    {
        /// <summary>
        /// Name of the patient
        /// </summary>
        [FormPdfControl("txtPtntname")]
        public string PatientName { get; set; }
        /// <summary>
        /// Patient's Date of Birth
        /// </summary>
        [FormPdfControl("txtBirthdate")]
        public string DateOfBirth { get; set; }
        /// <summary>
        /// Patient's NHS Number
        /// </summary>
        [FormPdfControl("txtNhsptntno")]
        public string PatientNHSNumber { get; set; }
        /// <summary>
        /// Patient Gender: Male/Female
        /// </summary>
        [FormPdfControl("rdoGndr")]
        public string Gender { get; set; }
        /// <summary>
        /// Patient Address.
        /// </summary>
        [FormPdfControl("txtAdres")]
        public string Address { get; set; }
        /// <summary>
        /// Post Code of the patient
        /// </summary>
        [FormPdfControl("txtPstcde")]
        public string PostCode { get; set; }
        /// <summary>
        /// Patient Phone Number.
        /// </summary>
        [FormPdfControl("txtMbleno")]
        public string PatientPhoneNumebr { get; set; }
        /// <summary>
        /// Trust of the Patient.
        /// </summary>
        [FormPdfControl("txtTrust")]
        public string Trust { get; set; }
        /// <summary>
        /// Patient Conscent: Yes/No
        /// </summary>
        [FormPdfControl("rdoPatientConsent")]
        public string PatientConsent { get; set; }
        /// <summary>
        /// Referral Date
        /// </summary>
        [FormPdfControl("txtRfrldate")]
        public string DateReferral { get; set; }
        /// <summary>
        /// Referral Time
        /// </summary>
        [FormPdfControl("txtRfrltime")]
        public string TimeReferral { get; set; }
        /// <summary>
        /// Visit Date. 
        /// </summary>
        [FormPdfControl("txtVistdate")]
        public string DateVisit { get; set; }
        /// <summary>
        /// Visit Time.
        /// </summary>
        [FormPdfControl("txtVisittime")]
        public string TimeVisit { get; set; }
        /// <summary>
        /// Referred To.
        /// </summary>
        [FormPdfControl("txtReferredTo")]
        public string ReferredTo { get; set; }
        /// <summary>
        /// Tube Make.
        /// </summary>
        [FormPdfControl("txtMake")]
        public string TubeMake { get; set; }
        /// <summary>
        /// Tube Size.
        /// </summary>
        [FormPdfControl("txtSize")]
        public string TubeSize { get; set; }
        /// <summary>
        /// Tube Site.
        /// </summary>
        [FormPdfControl("txtSite")]
        public string TubeSite { get; set; }
        /// <summary>
        /// Tube Type.
        /// </summary>
        [FormPdfControl("txtTubeType")]
        public string TubeType { get; set; }
        /// <summary>
        /// Tube Inserted Date.
        /// </summary>
        [FormPdfControl("txtDateinsrtd")]
        public string DateInserted { get; set; }
        /// <summary>
        /// Tube Date Due N/A
        /// </summary>
        [FormPdfControl("chkDateDueNA")]
        public string DateDueNA { get; set; }
        /// <summary>
        /// Tube Date Due To Changed
        /// </summary>
        [FormPdfControl("txtDateDueChanged")]
        public string DateDueToChanged { get; set; }
        /// <summary>
        /// Patient Spare Tube: Yes/No
        /// </summary>
        [FormPdfControl("rdoPatSpareTube")]
        public string PatientSpareTube { get; set; }
        /// <summary>
        /// Patient Allergies
        /// </summary>
        [FormPdfControl("txtAllergies")]
        public string Allergies { get; set; }
        /// <summary>
        /// Patient Clinical Condition - Diabetes: Yes/No
        /// </summary>
        [FormPdfControl("rdoPatDiabetes")]
        public string PatientDiabetes { get; set; }
        /// <summary>
        /// Patient Clinical Condition - Nil Feed Clinical Assessment: Yes/No
        /// </summary>
        [FormPdfControl("rdoPatNil")]
        public string PatientNilFeed { get; set; }
        /// <summary>
        /// Patient Nil Feeds Comments
        /// </summary>
        [FormPdfControl("txtPatTimeFeed")]
        public string PatTimeFeed { get; set; }
        /// <summary>
        /// Patient Clinical Condition - Pain Medication: Yes/No
        /// </summary>
        [FormPdfControl("rdoPatMed")]        
        public string PatientMed { get; set; }
        /// <summary>
        /// Patient Medication Comments
        /// </summary>
        [FormPdfControl("txtMedComment")]
        public string MedComment { get; set; }
        /// <summary>
        /// Referral Date Info
        /// </summary>
        [FormPdfControl("txtRfrldateInfo")]
        public string DateReferralInfo { get; set; }
        /// <summary>
        /// Referral Time Info
        /// </summary>
        [FormPdfControl("txtRfrltimeInfo")]
        public string TimeReferralInfo { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Routine Tube Replacement: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkRoutTubeRep")]
        public string RoutTubeRep { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Routine outpatient review. No tube issue. Patient returned or check up TEST: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkRoutPatRev")]
        public string RoutPatRev { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Emergency Visit Healthcare professional referred out by Acute setting: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkEmergVstHCP")]
        public string EmergVstHCP { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Emergency Visit Self - Referral Patient: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkEmergVstPat")]
        public string EmergVstPat { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Healthcare professional referral to ANA e.g. District Nurse: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkHCP")]
        public string HCP { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Failure to access to ANA / Alternate Care Pathway: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkFailTube")]
        public string FailTube { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Unable to Access due to patient condition: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkUnableAccess")]
        public string UnableAccess { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Suspected Burried Bumper : Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkSusBurBump")]
        public string SusBurBump { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Suspected Tube Displacement: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkSusTubeDisp")]
        public string SusTubeDisp { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Gastric / Bowel Presenting Symptoms: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkGastric")]
        public string Gastric { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Others: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkOthers")]
        public string Others { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Others: Text
        /// </summary>
        [FormPdfControl("txtOtherText")]
        public string OtherText { get; set; }
        /// <summary>
        /// Reason for Referral Information -- Acute Services (This will result in patient attending A&E or being Emergency Inpatient Admitted): Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkAcuteAE")]
        public string AcuteServicesAE { get; set; }
        /// <summary>
        /// Reason for Referral Information - Acute Services - Reviewed as outpatient/ No Admission required: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkAcuteRev")]
        public string AcuteServicesRev { get; set; }        
        /// <summary>
        /// Patient Could Access Service Via General Practice: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkGP")]
        public string GP { get; set; }
        /// <summary>
        /// Patient Could Access Service Via Community Nurses: Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkCommNurse")]
        public string CommNurses { get; set; }
        /// <summary>
        /// Patient Could Access Service Via Dietician(Post of Discharge): Checked/Unchecked
        /// </summary>
        [FormPdfControl("chkDietitian")]
        public string Dietitian { get; set; }
        /// <summary>
        /// Reason for Going Direct Via HCP Referral: Checked/Unchecked.
        /// </summary>
        [FormPdfControl("chkHCPReff")]
        public string HCPReff { get; set; }
        /// <summary>
        /// Fullname Text
        /// </summary>
        [FormPdfControl("txtNameText")]
        public string NameText { get; set; }
        /// <summary>
        /// Patient Visit Activity Information
        /// </summary>
        [FormPdfControl("txtAction")]
        public string Action { get; set; }
        /// <summary>
        /// Date of the Entry
        /// </summary>
        [FormPdfControl("txtANADate")]
        public string Date { get; set; }
        /// <summary>
        /// Time of the Entry
        /// </summary>
        [FormPdfControl("txtANATime")]
        public string Time { get; set; }
        /// <summary>
        /// Registrants name and designation
        /// </summary>
        [FormPdfControl("txtANAName")]
        public string ANAName { get; set; }
        /// <summary>
        /// Signature Image
        /// </summary>
        [FormPdfControl("btnANASignImage")]
        public byte[] ANASign { get; set; }
        /// <summary>
        /// Patient calling to Register
        /// </summary>
        [FormPdfControl("rdoANACalling")]
        public string ANACalling { get; set; }
    }
}

/*
 * Flat carrier for one referral form: patient details, referral source, visit timing, feeding
 * regimen, tube details, training and visit requests, then the completing ANA and a signature.
 * Every member except Signature is a String, including dates, times and yes/no answers. The class
 * does no parsing or checking, so each value is exactly the text that was assigned.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
   public class Form1Data : EntityBase
    {
       public String PatientName { get; set; }
       /// <summary>
       /// DateOfBirth is text, so its format is whatever the setter supplied; parse it before
       /// comparing or sorting.
       /// </summary>
       public String DateOfBirth { get; set; }
       public String PatientNHSNumber { get; set; }
       public String Gender { get; set; }
       public String Address { get; set; }
       public String PostCode { get; set; }
       public String PatientPhoneNumebr { get; set; }
       public String CommunicationDifficulties { get; set; }
       /// <summary>
       /// The referral date and time are separate strings; the visit-required-by and ANA visit
       /// pairs below are split the same way.
       /// </summary>
       public String DateReferral { get; set; }
       public String TimeReferral { get; set; }
       public String DateVisitRequiredBy { get; set; }
       public String TimeVisitRequiredBy { get; set; }
       /// <summary>
       /// The three method-of-referral members are independent strings, so more than one can be set
       /// at once; OtherMethodOfReferralText sits beside OtherMethodOfReferral.
       /// </summary>
       public String TelMethodOfReferral { get; set; }
       public String EmailMethodOfReferral { get; set; }
       public String OtherMethodOfReferral { get; set; }
       public String OtherMethodOfReferralText { get; set; }
       public String ReferredBy { get; set; }
       public String Position { get; set; }
       public String BleepNumber { get; set; }
       public String TrustName { get; set; }
       public String ReceivingHCP { get; set; }
       public String Trust { get; set; }
       public String ReferralPhoneNumber { get; set; }
       public String DateANAVisit { get; set; }
       public String TimeANAVisit { get; set; }
       public String PatientTraining { get; set; }
       public String Carers { get; set; }
       public String CarerNames { get; set; }
       public String HCPs { get; set; }
       public String HCPNames { get; set; }
       public String PumpSuppliedBy { get; set; }
       public String MedicationAdministered { get; set; }
       public String FeedingRegimen { get; set; }
       /// <summary>
       /// FeedingRegimenBolus, FeedingRegimenGravity and FeedingRegimenPump are separate members
       /// beside the overall FeedingRegimen text.
       /// </summary>
       public String FeedingRegimenBolus { get; set; }
       public String FeedingRegimenGravity { get; set; }
       public String FeedingRegimenPump { get; set; }
       public String FeedVolumePer24Hrs { get; set; }
       public String FeedRatePer24Hrs { get; set; }
       public String TypeOfWater { get; set; }
       public String HasEnteralFeedingTube { get; set; }
       /// <summary>
       /// DateInsertedForYes and DateInsertedForToBePlaced are two distinct members, and the class
       /// does not tie either one to the HasEnteralFeedingTube answer.
       /// </summary>
       public String DateInsertedForYes { get; set; }
       public String DateInsertedForToBePlaced { get; set; }
       public String EnterestomyTubeActivity { get; set; }
       public String NasoentricTubeActivity { get; set; }
       /// <summary>
       /// There is one string per tube type; OtherTube1 and OtherTube2 pair by number with
       /// OtherEnteralTube1Text and OtherEnteralTube2Text further down.
       /// </summary>
       public String PEGTube { get; set; }
       public String RIGTube { get; set; }
       public String BGTTube { get; set; }
       public String LPDTube { get; set; }
       public String PEGJTube { get; set; }
       public String JEJTube { get; set; }
       public String OtherTube1 { get; set; }
       public String OtherTube2 { get; set; }
       public String NGTTube { get; set; }
       public String NJTube { get; set; }
       public String OtherEnteralTube1Text { get; set; }
       public String OtherEnteralTube2Text { get; set; }
       public String TubeSize { get; set; }
       public String TubeManufacturer { get; set; }
       public String TubeSite { get; set; }
       public String TrainingPump { get; set; }
       public String TrainingBolusGravity { get; set; }
       public String NPSARedFlagAdviceRequired { get; set; }
       public String IsTubeCareTrainingRequired { get; set; }
       public String StomaSiteCheck { get; set; }
       public String TubeCheck { get; set; }
       public String ReviewVisit { get; set; }
       public String TroubleshootVisit { get; set; }
       public String DeviceChange { get; set; }
       public String OtherInfo { get; set; }
       public String AdditionalInfo { get; set; }   
       public String DateFormCommenced { get; set; }
       public String ANAName { get; set; }
       /// <summary>
       /// Signature is the only binary member. It is null until assigned, and the auto-property
       /// stores the array reference as given, so later writes to that array through another
       /// reference show here.
       /// </summary>
       public byte[] Signature { get; set; }
    }
}

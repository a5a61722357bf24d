/*
 * Clinical detail for one patient referral: feed product and volumes, the current tube, requested
 * training and visits, and a possible tube change. Identifiers and dates are strings, and yes/no
 * answers are bools.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class PatientReferralData : EntityBase
    {
        public string ActivityId { get; set; }
        public string PatientId { get; set; }
        public String FeedProductName { get; set; }
        public string FeedProductList { get; set; }
        public string FeedVolume24Hrs { get; set; }
        public string FeedRate24Hrs { get; set; }
        public string EnteralFeedingTubeOptionsId { get; set; }
        public string ReasonForReferral { get; set; }
        public string EnteralFeedingTubeActivityId { get; set; }
        public string EnteralFeedingTubesId { get; set; }
        public string TubeType { get; set; }
        public string TubeManufacturer { get; set; }
        public string TubeSize { get; set; }
        public string TubeSite { get; set; }
        public string DateInserted { get; set; }
        public string DateToBeInserted { get; set; }
        public string TypeOfWater { get; set; }
        public string SyringePolicy { get; set; }
        /// <summary>
        /// The three feeding methods are nullable, so null stays distinct from false. The flags
        /// below are plain bool and read false when unset.
        /// </summary>
        public bool? GravityFeeding { get; set; }
        public bool? BolusFeeding { get; set; }
        public bool? PumpFeeding { get; set; }
        public bool GravityBolusTrainingRequired { get; set; }
        public bool PumpTrainingRequired { get; set; }
        public bool TubeCareTrainingRequired { get; set; }
        public bool NPSARedFlagAdviceRequired { get; set; }
        public bool StomaSiteCheck { get; set; }
        public bool TubeCheck { get; set; }
        public bool ReviewVisit { get; set; }
        public bool TroubleShootVisit { get; set; }
        /// <summary>
        /// TroubleShootVisitFor is text that sits beside the TroubleShootVisit flag; nothing here
        /// clears it when the flag is false.
        /// </summary>
        public string TroubleShootVisitFor { get; set; }
        public bool DeviceChange { get; set; }
        public bool FirstTubeChange { get; set; }
        /// <summary>
        /// NewTubeType, NewTubeManufacturer and NewTubeSize mirror the current tube fields above
        /// but are independent of them and of DeviceChange.
        /// </summary>
        public string NewTubeType { get; set; }
        public string NewTubeManufacturer { get; set; }
        public string NewTubeSize { get; set; }
        public string DateChangeRequired { get; set; }
        public string OtherCauseForPatientVisit { get; set; }
        public string AdditionalInfo { get; set; }
    }
}

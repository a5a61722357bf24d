/*
 * Supplies the fixed mapping from data-property names to field names in the fillable PDF template.
 * In each pair the key is a property name and the value is a template field name.
 * PDFHelper.FillPDFForms creates this class through Activator and calls GetPDFFormEntries by
 * reflection. It then inner-joins the keys with the properties of Form1Data, so each matched
 * property value is written to the named field. The class holds no state, and each call builds a
 * fresh list that callers may change freely.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// Needs a public parameterless constructor, which the implicit default provides, because
    /// FillPDFForms&lt;T&gt; creates it with Activator.CreateInstance&lt;T&gt;().
    /// </summary>
    public class Form1PDF
    {
        /// <summary>
        /// Must stay public, instance and parameterless, named exactly GetPDFFormEntries and
        /// returning this type. FillPDFForms&lt;T&gt; finds it with GetMethod by that name and
        /// casts the result to List&lt;KeyValuePair&lt;string, string&gt;&gt;, so a rename or
        /// signature change fails only at run time. Join keeps this list's order, so fields are
        /// filled top to bottom, and a repeated key would yield two entries.
        /// </summary>
        public List<KeyValuePair<string, string>> GetPDFFormEntries()
        {
            // Keys are compared to property names with ordinary case-sensitive string equality, so
            // each must be spelled exactly as the property is, odd spellings included. A key with
            // no matching property, or a value naming no field in the template, is dropped
            // silently. How a value is written depends on the template field's actual type, not on
            // the txt, rdo, chk or btn prefix. If the field behind Signature is a pushbutton, the
            // property must hold image bytes, since that path casts the value to byte[].
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("PatientName","txtName"),
                new KeyValuePair<string, string>("DateOfBirth","txtDOB"),
                new KeyValuePair<string, string>("PatientNHSNumber","txtNHS"),
                new KeyValuePair<string, string>("Gender","rdoGender"),
                new KeyValuePair<string, string>("Address","txtAddress"),
                new KeyValuePair<string, string>("PostCode","txtPostCode"),
                new KeyValuePair<string, string>("PatientPhoneNumebr","txtPhone"),
                new KeyValuePair<string, string>("CommunicationDifficulties","txtCommDiff"),
                new KeyValuePair<string, string>("DateReferral","txtDateReff"),
                new KeyValuePair<string, string>("TimeReferral","txtTimeReff"),
                new KeyValuePair<string, string>("DateVisitRequiredBy","txtDateVisit"),
                new KeyValuePair<string, string>("TimeVisitRequiredBy","txtTimeVisit"),
                new KeyValuePair<string, string>("TelMethodOfReferral","chkTel"),
                new KeyValuePair<string, string>("EmailMethodOfReferral","chkEmail"),
                new KeyValuePair<string, string>("OtherMethodOfReferral","chkOther"),
                new KeyValuePair<string, string>("OtherMethodOfReferralText","txtOtherReffMethod"),
                new KeyValuePair<string, string>("ReferredBy","txtReferredBy"),
                new KeyValuePair<string, string>("Position","txtPosition"),
                new KeyValuePair<string, string>("BleepNumber","txtBleep"),
                new KeyValuePair<string, string>("TrustName","txtTrustName"),
                new KeyValuePair<string, string>("ReceivingHCP","txtReceivingHCP"),
                new KeyValuePair<string, string>("Trust","txtTrust"),
                new KeyValuePair<string, string>("ReferralPhoneNumber","txtReffPhone"),
                new KeyValuePair<string, string>("DateANAVisit","txtDateANA"),
                new KeyValuePair<string, string>("TimeANAVisit","txtTimeANA"),
                new KeyValuePair<string, string>("PatientTraining","rdoPatientTraining"),
                new KeyValuePair<string, string>("Carers","rdoCarers"),
                new KeyValuePair<string, string>("CarerNames","txtCarerNames"),
                new KeyValuePair<string, string>("HCPs","rdoHCPs"),
                new KeyValuePair<string, string>("HCPNames","txtHCPNames"),
                new KeyValuePair<string, string>("PumpSuppliedBy","rdoPumpSupplied"),
                new KeyValuePair<string, string>("MedicationAdministered","rdoMedication"),
                new KeyValuePair<string, string>("FeedingRegimen","txtFeedingRegimen"),
                new KeyValuePair<string, string>("FeedingRegimenBolus","chkBolus"),
                new KeyValuePair<string, string>("FeedingRegimenGravity","chkGravity"),
                new KeyValuePair<string, string>("FeedingRegimenPump","chkPump"),
                new KeyValuePair<string, string>("FeedVolumePer24Hrs","txtFeedVol"),
                new KeyValuePair<string, string>("FeedRatePer24Hrs","txtFeedRate"),
                new KeyValuePair<string, string>("TypeOfWater","txtTypeOfWater"),
                new KeyValuePair<string, string>("HasEnteralFeedingTube","rdoFeedTube"),
                new KeyValuePair<string, string>("DateInsertedForYes","txtDateYes"),
                new KeyValuePair<string, string>("DateInsertedForToBePlaced","txtDateToBePlaced"),
                new KeyValuePair<string, string>("EnterestomyTubeActivity","chkEnterostomy"),
                new KeyValuePair<string, string>("NasoentricTubeActivity","chkNasoentric"),
                new KeyValuePair<string, string>("PEGTube","chkPEG"),
                new KeyValuePair<string, string>("RIGTube","chkRIG"),
                new KeyValuePair<string, string>("BGTTube","chkBGT"),
                new KeyValuePair<string, string>("LPDTube","chkLPD"),
                new KeyValuePair<string, string>("PEGJTube","chkPEGJ"),
                new KeyValuePair<string, string>("JEJTube","chkJEJ"),
                new KeyValuePair<string, string>("OtherTube1","chkOtherTube1"),
                new KeyValuePair<string, string>("OtherTube2","chkEnteralTube2"),
                new KeyValuePair<string, string>("NGTTube","chkNGT"),
                new KeyValuePair<string, string>("NJTube","chkNJ"),
                new KeyValuePair<string, string>("OtherEnteralTube1Text","txtOtherEnteralTube1"),
                new KeyValuePair<string, string>("OtherEnteralTube2Text","txtOtherEnteralTube2"),
                new KeyValuePair<string, string>("TubeSize","txtSize"),
                new KeyValuePair<string, string>("TubeManufacturer","txtTubeManufacturer"),
                new KeyValuePair<string, string>("TubeSite","txtTubeSite"),
                new KeyValuePair<string, string>("TrainingPump","rdoTrainingPump"),
                new KeyValuePair<string, string>("TrainingBolusGravity","rdoBolusGravity"),
                new KeyValuePair<string, string>("NPSARedFlagAdviceRequired","rdoNPSA"),
                new KeyValuePair<string, string>("IsTubeCareTrainingRequired","rdoTubeCare"),
                new KeyValuePair<string, string>("StomaSiteCheck","rdoStoma"),
                new KeyValuePair<string, string>("TubeCheck","rdoTube"),
                new KeyValuePair<string, string>("ReviewVisit","rdoReview"),
                new KeyValuePair<string, string>("TroubleshootVisit","rdoTrouble"),
                new KeyValuePair<string, string>("DeviceChange","rdoDeviceChange"),
                new KeyValuePair<string, string>("OtherInfo","txtOtherInfo"),
                new KeyValuePair<string, string>("AdditionalInfo","txtAddInfo"),
                new KeyValuePair<string, string>("DateFormCommenced","txtDateCommenced"),
                new KeyValuePair<string, string>("ANAName","txtANA"),
                new KeyValuePair<string, string>("Signature","btnSignatureImage"),
    };
        }
    }
}

/*
 * Holds the values for one filled-in form as a flat set of public properties on an EntityBase
 * subclass. Each property is tagged with a FormPDFControls attribute whose string names the
 * control the value belongs to. The properties fall into three runs: seven text values about the
 * training session, thirty-eight groups of four string properties sharing the suffixes _D, _T, _TO
 * and _NA, and seven closing values that include one typed Image. Nothing here computes or checks
 * anything. Every property is an automatic get/set pair that stays null until a caller assigns it,
 * so the only link between a value and its control is the attribute string.
 */
using System.Xml.Serialization;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Web.UI.WebControls;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
	/// <summary>
	/// Adding a field means adding a property with its own attribute. Nothing in this class stops
	/// two properties from being given the same control string, so a new string should be checked
	/// against every existing one.
	/// </summary>
	public class FormBData : EntityBase
	{
        /// <summary>
        /// The first control strings are shortened forms rather than the property names:
        /// TrainingName carries txtName and TrainingLocation carries txtLoc.
        /// </summary>
        [FormPDFControls("txtName")]
        public string TrainingName { get; set; }

        [FormPDFControls("txtLoc")]
        public string TrainingLocation { get; set; }

        [FormPDFControls("txtTrust")]
        public string Trust { get; set; }

        [FormPDFControls("txtTitle")]
        public string Title { get; set; }

        [FormPDFControls("txtGrade")]
        public string Grade { get; set; }

        /// <summary>
        /// TrainingDate and TrainingTime carry txtDateTrain and txtTimeTrain. The similar strings
        /// txtTrainingDate and txtTrainingTime belong to ANADate and ANATime at the end of the
        /// class, so a search by control name can land on the wrong pair.
        /// </summary>
        [FormPDFControls("txtDateTrain")]
        public string TrainingDate { get; set; }

        [FormPDFControls("txtTimeTrain")]
        public string TrainingTime { get; set; }

        /// <summary>
        /// From here on, each group is four string properties whose suffixes _D, _T, _TO and _NA
        /// are copied unchanged onto the control strings, so Hygiene_TO carries chkHygiene_TO. The
        /// values are strings rather than booleans, so their content is whatever text the caller
        /// assigns.
        /// </summary>
        [FormPDFControls("chkHygiene_D")]
        public string Hygiene_D { get; set; }

        [FormPDFControls("chkHygiene_T")]
        public string Hygiene_T { get; set; }

        [FormPDFControls("chkHygiene_TO")]
        public string Hygiene_TO { get; set; }

        [FormPDFControls("chkHygiene_NA")]
        public string Hygiene_NA { get; set; }

        [FormPDFControls("chkStoreFeed_D")]
        public string StoreFeed_D { get; set; }

        [FormPDFControls("chkStoreFeed_T")]
        public string StoreFeed_T { get; set; }

        [FormPDFControls("chkStoreFeed_TO")]
        public string StoreFeed_TO { get; set; }

        [FormPDFControls("chkStoreFeed_NA")]
        public string StoreFeed_NA { get; set; }

        [FormPDFControls("chkFeedSet_D")]
        public string FeedSet_D { get; set; }

        [FormPDFControls("chkFeedSet_T")]
        public string FeedSet_T { get; set; }

        [FormPDFControls("chkFeedSet_TO")]
        public string FeedSet_TO { get; set; }

        [FormPDFControls("chkFeedSet_NA")]
        public string FeedSet_NA { get; set; }

        /// <summary>
        /// The property stem and the control stem differ in this group: CheckFeed_D carries
        /// chkFeed_D, not chkCheckFeed_D, and the next group does the same with CheckPump_* and
        /// chkPump_*.
        /// </summary>
        [FormPDFControls("chkFeed_D")]
        public string CheckFeed_D { get; set; }

        [FormPDFControls("chkFeed_T")]
        public string CheckFeed_T { get; set; }

        [FormPDFControls("chkFeed_TO")]
        public string CheckFeed_TO { get; set; }

        [FormPDFControls("chkFeed_NA")]
        public string CheckFeed_NA { get; set; }

        [FormPDFControls("chkPump_D")]
        public string CheckPump_D { get; set; }

        [FormPDFControls("chkPump_T")]
        public string CheckPump_T { get; set; }

        [FormPDFControls("chkPump_TO")]
        public string CheckPump_TO { get; set; }

        [FormPDFControls("chkPump_NA")]
        public string CheckPump_NA { get; set; }

        /// <summary>
        /// AttachPump_* carries chkPumpStand_*, while the later AttachSetPump_* group carries
        /// chkAttachPump_*. The control string chkAttachPump therefore does not belong to the
        /// property named AttachPump.
        /// </summary>
        [FormPDFControls("chkPumpStand_D")]
        public string AttachPump_D { get; set; }

        [FormPDFControls("chkPumpStand_T")]
        public string AttachPump_T { get; set; }

        [FormPDFControls("chkPumpStand_TO")]
        public string AttachPump_TO { get; set; }

        [FormPDFControls("chkPumpStand_NA")]
        public string AttachPump_NA { get; set; }

        /// <summary>
        /// PatientPosition_* and AssessPosition_* carry chkPatientFeed_* and chkAssessTube_*, so
        /// searching the control strings for the word Position finds neither group.
        /// </summary>
        [FormPDFControls("chkPatientFeed_D")]
        public string PatientPosition_D { get; set; }

        [FormPDFControls("chkPatientFeed_T")]
        public string PatientPosition_T { get; set; }

        [FormPDFControls("chkPatientFeed_TO")]
        public string PatientPosition_TO { get; set; }

        [FormPDFControls("chkPatientFeed_NA")]
        public string PatientPosition_NA { get; set; }

        [FormPDFControls("chkAssessTube_D")]
        public string AssessPosition_D { get; set; }

        [FormPDFControls("chkAssessTube_T")]
        public string AssessPosition_T { get; set; }

        [FormPDFControls("chkAssessTube_TO")]
        public string AssessPosition_TO { get; set; }

        [FormPDFControls("chkAssessTube_NA")]
        public string AssessPosition_NA { get; set; }

        /// <summary>
        /// FlushTube_* carries chkFlushFeed_*, while ShakingFeed_* below carries chkShakeFeed_*
        /// with its stem shortened.
        /// </summary>
        [FormPDFControls("chkFlushFeed_D")]
        public string FlushTube_D { get; set; }

        [FormPDFControls("chkFlushFeed_T")]
        public string FlushTube_T { get; set; }

        [FormPDFControls("chkFlushFeed_TO")]
        public string FlushTube_TO { get; set; }

        [FormPDFControls("chkFlushFeed_NA")]
        public string FlushTube_NA { get; set; }

        [FormPDFControls("chkShakeFeed_D")]
        public string ShakingFeed_D { get; set; }

        [FormPDFControls("chkShakeFeed_T")]
        public string ShakingFeed_T { get; set; }

        [FormPDFControls("chkShakeFeed_TO")]
        public string ShakingFeed_TO { get; set; }

        [FormPDFControls("chkShakeFeed_NA")]
        public string ShakingFeed_NA { get; set; }

        /// <summary>
        /// PrimeMan_* carries chkPrimeSet_*, whereas the next group keeps matching stems, with
        /// PrimeAuto_* carrying chkPrimeAuto_*.
        /// </summary>
        [FormPDFControls("chkPrimeSet_D")]
        public string PrimeMan_D { get; set; }

        [FormPDFControls("chkPrimeSet_T")]
        public string PrimeMan_T { get; set; }

        [FormPDFControls("chkPrimeSet_TO")]
        public string PrimeMan_TO { get; set; }

        [FormPDFControls("chkPrimeSet_NA")]
        public string PrimeMan_NA { get; set; }

        [FormPDFControls("chkPrimeAuto_D")]
        public string PrimeAuto_D { get; set; }

        [FormPDFControls("chkPrimeAuto_T")]
        public string PrimeAuto_T { get; set; }

        [FormPDFControls("chkPrimeAuto_TO")]
        public string PrimeAuto_TO { get; set; }

        [FormPDFControls("chkPrimeAuto_NA")]
        public string PrimeAuto_NA { get; set; }

        /// <summary>
        /// This group owns the chkAttachPump_* strings. Keep it distinct from the AttachPump_*
        /// group above when editing either one.
        /// </summary>
        [FormPDFControls("chkAttachPump_D")]
        public string AttachSetPump_D { get; set; }

        [FormPDFControls("chkAttachPump_T")]
        public string AttachSetPump_T { get; set; }

        [FormPDFControls("chkAttachPump_TO")]
        public string AttachSetPump_TO { get; set; }

        [FormPDFControls("chkAttachPump_NA")]
        public string AttachSetPump_NA { get; set; }

        [FormPDFControls("chkAttachPatient_D")]
        public string AttachPatient_D { get; set; }

        [FormPDFControls("chkAttachPatient_T")]
        public string AttachPatient_T { get; set; }

        [FormPDFControls("chkAttachPatient_TO")]
        public string AttachPatient_TO { get; set; }

        [FormPDFControls("chkAttachPatient_NA")]
        public string AttachPatient_NA { get; set; }

        [FormPDFControls("chkSetFeed_D")]
        public string SetFeed_D { get; set; }

        [FormPDFControls("chkSetFeed_T")]
        public string SetFeed_T { get; set; }

        [FormPDFControls("chkSetFeed_TO")]
        public string SetFeed_TO { get; set; }

        [FormPDFControls("chkSetFeed_NA")]
        public string SetFeed_NA { get; set; }

        [FormPDFControls("chkSetDose_D")]
        public string SetDose_D { get; set; }

        [FormPDFControls("chkSetDose_T")]
        public string SetDose_T { get; set; }

        [FormPDFControls("chkSetDose_TO")]
        public string SetDose_TO { get; set; }

        [FormPDFControls("chkSetDose_NA")]
        public string SetDose_NA { get; set; }

        /// <summary>
        /// RunStop_* maps to the shorter chkRun_*, while the following Hold_* and Empty_* groups
        /// keep their stems unchanged.
        /// </summary>
        [FormPDFControls("chkRun_D")]
        public string RunStop_D { get; set; }

        [FormPDFControls("chkRun_T")]
        public string RunStop_T { get; set; }

        [FormPDFControls("chkRun_TO")]
        public string RunStop_TO { get; set; }

        [FormPDFControls("chkRun_NA")]
        public string RunStop_NA { get; set; }

        [FormPDFControls("chkHold_D")]
        public string Hold_D { get; set; }

        [FormPDFControls("chkHold_T")]
        public string Hold_T { get; set; }

        [FormPDFControls("chkHold_TO")]
        public string Hold_TO { get; set; }

        [FormPDFControls("chkHold_NA")]
        public string Hold_NA { get; set; }

        [FormPDFControls("chkEmpty_D")]
        public string Empty_D { get; set; }

        [FormPDFControls("chkEmpty_T")]
        public string Empty_T { get; set; }

        [FormPDFControls("chkEmpty_TO")]
        public string Empty_TO { get; set; }

        [FormPDFControls("chkEmpty_NA")]
        public string Empty_NA { get; set; }

        /// <summary>
        /// CheckVolume_* and ClearVolume_* carry chkVolume_* and chkClear_*, each dropping part of
        /// the property name.
        /// </summary>
        [FormPDFControls("chkVolume_D")]
        public string CheckVolume_D { get; set; }

        [FormPDFControls("chkVolume_T")]
        public string CheckVolume_T { get; set; }

        [FormPDFControls("chkVolume_TO")]
        public string CheckVolume_TO { get; set; }

        [FormPDFControls("chkVolume_NA")]
        public string CheckVolume_NA { get; set; }

        [FormPDFControls("chkClear_D")]
        public string ClearVolume_D { get; set; }

        [FormPDFControls("chkClear_T")]
        public string ClearVolume_T { get; set; }

        [FormPDFControls("chkClear_TO")]
        public string ClearVolume_TO { get; set; }

        [FormPDFControls("chkClear_NA")]
        public string ClearVolume_NA { get; set; }

        [FormPDFControls("chkLock_D")]
        public string Lock_D { get; set; }

        [FormPDFControls("chkLock_T")]
        public string Lock_T { get; set; }

        [FormPDFControls("chkLock_TO")]
        public string Lock_TO { get; set; }

        [FormPDFControls("chkLock_NA")]
        public string Lock_NA { get; set; }

        [FormPDFControls("chkAdjust_D")]
        public string Adjust_D { get; set; }

        [FormPDFControls("chkAdjust_T")]
        public string Adjust_T { get; set; }

        [FormPDFControls("chkAdjust_TO")]
        public string Adjust_TO { get; set; }

        [FormPDFControls("chkAdjust_NA")]
        public string Adjust_NA { get; set; }

        [FormPDFControls("chkInsertPump_D")]
        public string InsertPump_D { get; set; }

        [FormPDFControls("chkInsertPump_T")]
        public string InsertPump_T { get; set; }

        [FormPDFControls("chkInsertPump_TO")]
        public string InsertPump_TO { get; set; }

        [FormPDFControls("chkInsertPump_NA")]
        public string InsertPump_NA { get; set; }

        /// <summary>
        /// InPump_* carries chkIntoPump_*, and PumpHold_* after OutPump_* carries chkAttnPump_*.
        /// Neither control string can be found by searching for the property name.
        /// </summary>
        [FormPDFControls("chkIntoPump_D")]
        public string InPump_D { get; set; }

        [FormPDFControls("chkIntoPump_T")]
        public string InPump_T { get; set; }

        [FormPDFControls("chkIntoPump_TO")]
        public string InPump_TO { get; set; }

        [FormPDFControls("chkIntoPump_NA")]
        public string InPump_NA { get; set; }

        [FormPDFControls("chkOutPump_D")]
        public string OutPump_D { get; set; }

        [FormPDFControls("chkOutPump_T")]
        public string OutPump_T { get; set; }

        [FormPDFControls("chkOutPump_TO")]
        public string OutPump_TO { get; set; }

        [FormPDFControls("chkOutPump_NA")]
        public string OutPump_NA { get; set; }

        [FormPDFControls("chkAttnPump_D")]
        public string PumpHold_D { get; set; }

        [FormPDFControls("chkAttnPump_T")]
        public string PumpHold_T { get; set; }

        [FormPDFControls("chkAttnPump_TO")]
        public string PumpHold_TO { get; set; }

        [FormPDFControls("chkAttnPump_NA")]
        public string PumpHold_NA { get; set; }

        [FormPDFControls("chkBatLow_D")]
        public string BatLow_D { get; set; }

        [FormPDFControls("chkBatLow_T")]
        public string BatLow_T { get; set; }

        [FormPDFControls("chkBatLow_TO")]
        public string BatLow_TO { get; set; }

        [FormPDFControls("chkBatLow_NA")]
        public string BatLow_NA { get; set; }

        [FormPDFControls("chkBatEmpty_D")]
        public string BatEmpty_D { get; set; }

        [FormPDFControls("chkBatEmpty_T")]
        public string BatEmpty_T { get; set; }

        [FormPDFControls("chkBatEmpty_TO")]
        public string BatEmpty_TO { get; set; }

        [FormPDFControls("chkBatEmpty_NA")]
        public string BatEmpty_NA { get; set; }

        /// <summary>
        /// From DoorOpen_* to PumpLocked_*, the control strings drop or shorten a word: chkDoor_*,
        /// chkCassette_* for NoCassette_*, and chkPumpLock_*. BatLow_* and BatEmpty_* above keep
        /// their stems.
        /// </summary>
        [FormPDFControls("chkDoor_D")]
        public string DoorOpen_D { get; set; }

        [FormPDFControls("chkDoor_T")]
        public string DoorOpen_T { get; set; }

        [FormPDFControls("chkDoor_TO")]
        public string DoorOpen_TO { get; set; }

        [FormPDFControls("chkDoor_NA")]
        public string DoorOpen_NA { get; set; }

        [FormPDFControls("chkCassette_D")]
        public string NoCassette_D { get; set; }

        [FormPDFControls("chkCassette_T")]
        public string NoCassette_T { get; set; }

        [FormPDFControls("chkCassette_TO")]
        public string NoCassette_TO { get; set; }

        [FormPDFControls("chkCassette_NA")]
        public string NoCassette_NA { get; set; }

        [FormPDFControls("chkPumpLock_D")]
        public string PumpLocked_D { get; set; }

        [FormPDFControls("chkPumpLock_T")]
        public string PumpLocked_T { get; set; }

        [FormPDFControls("chkPumpLock_TO")]
        public string PumpLocked_TO { get; set; }

        [FormPDFControls("chkPumpLock_NA")]
        public string PumpLocked_NA { get; set; }

        /// <summary>
        /// FeedEmpty_* carries chkFeedEmp_*, while DoseDone_* and SysFail_* after it keep matching
        /// stems.
        /// </summary>
        [FormPDFControls("chkFeedEmp_D")]
        public string FeedEmpty_D { get; set; }

        [FormPDFControls("chkFeedEmp_T")]
        public string FeedEmpty_T { get; set; }

        [FormPDFControls("chkFeedEmp_TO")]
        public string FeedEmpty_TO { get; set; }

        [FormPDFControls("chkFeedEmp_NA")]
        public string FeedEmpty_NA { get; set; }

        [FormPDFControls("chkDoseDone_D")]
        public string DoseDone_D { get; set; }

        [FormPDFControls("chkDoseDone_T")]
        public string DoseDone_T { get; set; }

        [FormPDFControls("chkDoseDone_TO")]
        public string DoseDone_TO { get; set; }

        [FormPDFControls("chkDoseDone_NA")]
        public string DoseDone_NA { get; set; }

        [FormPDFControls("chkSysFail_D")]
        public string SysFail_D { get; set; }

        [FormPDFControls("chkSysFail_T")]
        public string SysFail_T { get; set; }

        [FormPDFControls("chkSysFail_TO")]
        public string SysFail_TO { get; set; }

        [FormPDFControls("chkSysFail_NA")]
        public string SysFail_NA { get; set; }

        /// <summary>
        /// The last three groups use shortened or different stems in their control strings:
        /// Charging_* carries chkCharge_*, Cleaning_* carries chkCleanPump_* and Servicing_*
        /// carries chkServePump_*.
        /// </summary>
        [FormPDFControls("chkCharge_D")]
        public string Charging_D { get; set; }

        [FormPDFControls("chkCharge_T")]
        public string Charging_T { get; set; }

        [FormPDFControls("chkCharge_TO")]
        public string Charging_TO { get; set; }

        [FormPDFControls("chkCharge_NA")]
        public string Charging_NA { get; set; }

        [FormPDFControls("chkCleanPump_D")]
        public string Cleaning_D { get; set; }

        [FormPDFControls("chkCleanPump_T")]
        public string Cleaning_T { get; set; }

        [FormPDFControls("chkCleanPump_TO")]
        public string Cleaning_TO { get; set; }

        [FormPDFControls("chkCleanPump_NA")]
        public string Cleaning_NA { get; set; }

        [FormPDFControls("chkServePump_D")]
        public string Servicing_D { get; set; }

        [FormPDFControls("chkServePump_T")]
        public string Servicing_T { get; set; }

        [FormPDFControls("chkServePump_TO")]
        public string Servicing_TO { get; set; }

        [FormPDFControls("chkServePump_NA")]
        public string Servicing_NA { get; set; }

        /// <summary>
        /// HCPDeclaration is a single string with no suffix, and it is the only chk-prefixed
        /// control string outside the four-property groups.
        /// </summary>
        [FormPDFControls("chkDeclaration")]
        public string HCPDeclaration { get; set; }

        /// <summary>
        /// HCPSignature is the only property not typed string. It holds an Image object under the
        /// txtSigned control string, so code that reads every property here as text has to treat
        /// this one separately.
        /// </summary>
        [FormPDFControls("txtSigned")]
        public Image HCPSignature { get; set; }

        /// <summary>
        /// HCPName and HCPDate carry the generic strings txtPrintedName and txtDate, not names
        /// built from HCP.
        /// </summary>
        [FormPDFControls("txtPrintedName")]
        public string HCPName { get; set; }

        [FormPDFControls("txtDate")]
        public string HCPDate { get; set; }

        /// <summary>
        /// ANAName carries txtANAName, the only control string in this closing run that repeats its
        /// property name.
        /// </summary>
        [FormPDFControls("txtANAName")]
        public string ANAName { get; set; }

        /// <summary>
        /// ANADate and ANATime own the txtTrainingDate and txtTrainingTime strings, which
        /// TrainingDate and TrainingTime at the top of the class do not use.
        /// </summary>
        [FormPDFControls("txtTrainingDate")]
        public string ANADate { get; set; }

        [FormPDFControls("txtTrainingTime")]
        public string ANATime { get; set; }
    }
}

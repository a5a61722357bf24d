/*
 * Holds the answers of one training assessment form as public properties, each tagged with
 * FormPDFControls and the form control name or names it belongs to. Most header details carry two
 * control names, and each checklist entry carries one. Each checklist task is split over four
 * properties whose suffixes _D, _T, _TO and _NA are repeated on their control names, so one task's
 * state is the set of four separate strings. Tasks sit in three regions for ENFit, NDS and
 * low-pressure gastrointestinal tube management. These are followed by two declaration blocks that
 * add a signature image and a signature byte array.
 */
using System.Web.UI.WebControls;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Derives from EntityBase and declares no constructor or methods, so every property here
    /// starts as null until a caller assigns it. Any copying between the form and this object
    /// happens outside the class, guided by the attribute strings.
    /// </summary>
    public class FormCData : EntityBase
    {
        #region Properties

        /// <summary>
        /// Name of nurse undergoing the training.
        /// </summary>
        [FormPDFControls("txtName", "txtName1")]
        public string TrainingName { get; set; }


        /// <summary>
        /// The second name uses a different casing from the first (txtLocTrain, then txtLoctrain1),
        /// so neither name can be rebuilt from the other by adding a suffix. Both strings have to
        /// be kept exactly as written.
        /// </summary>
        [FormPDFControls("txtLocTrain", "txtLoctrain1")]
        public string TrainingLocation { get; set; }

        /// <summary>
        /// The second name is txtTrustorg1, not txtTrust1, which is another case where the pair
        /// shares no simple naming rule.
        /// </summary>
        [FormPDFControls("txtTrust", "txtTrustorg1")]
        public string Trust { get; set; }

        /// <summary>
        /// Title and Grade are free strings. The class applies no list of allowed values or length
        /// limit.
        /// </summary>
        [FormPDFControls("txtTitle", "txtTitl1")]
        public string Title { get; set; }
        /// <summary>
        /// The grade is kept as text, so values such as "5" and "Band 5" are both accepted
        /// unchanged.
        /// </summary>
        [FormPDFControls("txtGrade", "txtGrade1")]
        public string Grade { get; set; }
        /// <summary>
        /// The date is a plain string paired with txtDateTrain and txtDatetrain1. Nothing here
        /// parses or checks a format, so any text passes through as entered.
        /// </summary>
        [FormPDFControls("txtDateTrain", "txtDatetrain1")]
        public string TrainingDate { get; set; }
        /// <summary>
        /// The time is a separate string from the date. Combining them into one moment, if needed,
        /// has to happen outside this class.
        /// </summary>
        [FormPDFControls("txtTimeTrain", "txtTimetrain1")]
        public string TrainingTime { get; set; }
        #region Assessment of the patient’s suitability for on-going ENFIT① ENFit misplacement management

        /// <summary>
        /// The first task row has four properties, one per suffix, bound to chkVsblTub_D, _T, _TO
        /// and _NA. The control stem chkVsblTub differs from the property stem CheckLenth, so only
        /// the attribute string links the property to its control. Renaming the property leaves
        /// that string unchanged.
        /// </summary>
        [FormPDFControls("chkVsblTub_D")]
        public string CheckLenth_D { get; set; }
        [FormPDFControls("chkVsblTub_T")]
        public string CheckLenth_T { get; set; }
        [FormPDFControls("chkVsblTub_TO")]
        public string CheckLenth_TO { get; set; }
        [FormPDFControls("chkVsblTub_NA")]
        public string CheckLenth_NA { get; set; }

        /// <summary>
        /// The second row follows the same four-suffix pattern on the chkAsmtNgt stem. Dropping one
        /// of the four properties would leave that column of the row with no property to hold its
        /// value.
        /// </summary>
        [FormPDFControls("chkAsmtNgt_D")]
        public string AssessNGT_D { get; set; }
        [FormPDFControls("chkAsmtNgt_T")]
        public string AssessNGT_T { get; set; }
        [FormPDFControls("chkAsmtNgt_TO")]
        public string AssessNGT_TO { get; set; }
        [FormPDFControls("chkAsmtNgt_NA")]
        public string AssessNGT_NA { get; set; }
        /// <summary>
        /// The four properties of a row are independent strings. Nothing in this class stops two or
        /// more suffixes of the same row from holding values at the same time.
        /// </summary>
        [FormPDFControls("chkFolwInti_D")]
        public string FollowInitIns_D { get; set; }
        [FormPDFControls("chkFolwInti_T")]
        public string FollowInitIns_T { get; set; }
        [FormPDFControls("chkFolwInti_TO")]
        public string FollowInitIns_TO { get; set; }
        [FormPDFControls("chkFolwInti_NA")]
        public string FollowInitIns_NA { get; set; }
        /// <summary>
        /// The control stem chkAdmnWatr and the property stem BeforeAdmin differ again. Search by
        /// the attribute string, not the property name, when tracing a control.
        /// </summary>
        [FormPDFControls("chkAdmnWatr_D")]
        public string BeforeAdmin_D { get; set; }
        [FormPDFControls("chkAdmnWatr_T")]
        public string BeforeAdmin_T { get; set; }
        [FormPDFControls("chkAdmnWatr_TO")]
        public string BeforeAdmin_TO { get; set; }
        [FormPDFControls("chkAdmnWatr_NA")]
        public string BeforeAdmin_NA { get; set; }
        /// <summary>
        /// Same four-suffix layout on the chkBfrMedi stem. The _NA property holds its own value
        /// rather than being derived from the other three being empty.
        /// </summary>
        [FormPDFControls("chkBfrMedi_D")]
        public string BeforeMedi_D { get; set; }
        [FormPDFControls("chkBfrMedi_T")]
        public string BeforeMedi_T { get; set; }
        [FormPDFControls("chkBfrMedi_TO")]
        public string BeforeMedi_TO { get; set; }
        [FormPDFControls("chkBfrMedi_NA")]
        public string BeforeMedi_NA { get; set; }
        /// <summary>
        /// The chkLest24 stem contains digits as part of the control name. They are part of the
        /// string, not a count used by this class.
        /// </summary>
        [FormPDFControls("chkLest24_D")]
        public string Atleast24Hrs_D { get; set; }
        [FormPDFControls("chkLest24_T")]
        public string Atleast24Hrs_T { get; set; }
        [FormPDFControls("chkLest24_TO")]
        public string Atleast24Hrs_TO { get; set; }
        [FormPDFControls("chkLest24_NA")]
        public string Atleast24Hrs_NA { get; set; }

        /// <summary>
        /// From here on, blank lines separate the properties. The grouping is still four
        /// consecutive properties per task, in the order _D, _T, _TO, _NA.
        /// </summary>
        [FormPDFControls("chkFlowEpi_D")]
        public string FollFlowEpi_D { get; set; }

        [FormPDFControls("chkFlowEpi_T")]
        public string FollFlowEpi_T { get; set; }

        [FormPDFControls("chkFlowEpi_TO")]
        public string FollFlowEpi_TO { get; set; }

        [FormPDFControls("chkFlowEpi_NA")]
        public string FollFlowEpi_NA { get; set; }

        /// <summary>
        /// FollFlowEvi and FollFlowEpi share a prefix but bind to different stems, chkFolwevidnc
        /// and chkFlowEpi. Check the attribute before assuming two similar names refer to the same
        /// row.
        /// </summary>
        [FormPDFControls("chkFolwevidnc_D")]
        public string FollFlowEvi_D { get; set; }

        [FormPDFControls("chkFolwevidnc_T")]
        public string FollFlowEvi_T { get; set; }

        [FormPDFControls("chkFolwevidnc_TO")]
        public string FollFlowEvi_TO { get; set; }

        [FormPDFControls("chkFolwevidnc_NA")]
        public string FollFlowEvi_NA { get; set; }

        /// <summary>
        /// The chkEqpmtPH row keeps the four-suffix pattern. Each suffix string is appended to the
        /// stem exactly, as in chkEqpmtPH_TO.
        /// </summary>
        [FormPDFControls("chkEqpmtPH_D")]
        public string EquipReqPH_D { get; set; }

        [FormPDFControls("chkEqpmtPH_T")]
        public string EquipReqPH_T { get; set; }

        [FormPDFControls("chkEqpmtPH_TO")]
        public string EquipReqPH_TO { get; set; }

        [FormPDFControls("chkEqpmtPH_NA")]
        public string EquipReqPH_NA { get; set; }

        /// <summary>
        /// Read-confirmation row bound to the chkReadconfm stem. Like every checklist property, its
        /// value type is string, not bool, so the shape of a ticked or unticked value is set by
        /// whatever assigns it.
        /// </summary>
        [FormPDFControls("chkReadconfm_D")]
        public string ReadConfirm_D { get; set; }

        [FormPDFControls("chkReadconfm_T")]
        public string ReadConfirm_T { get; set; }

        [FormPDFControls("chkReadconfm_TO")]
        public string ReadConfirm_TO { get; set; }

        [FormPDFControls("chkReadconfm_NA")]
        public string ReadConfirm_NA { get; set; }

        /// <summary>
        /// Two rows with similar stems follow: chkActntake here and chkActtakeno next. They are
        /// distinct control names, and each belongs to its own property group.
        /// </summary>
        [FormPDFControls("chkActntake_D")]
        public string ActTakenOut_D { get; set; }

        [FormPDFControls("chkActntake_T")]
        public string ActTakenOut_T { get; set; }

        [FormPDFControls("chkActntake_TO")]
        public string ActTakenOut_TO { get; set; }

        [FormPDFControls("chkActntake_NA")]
        public string ActTakenOut_NA { get; set; }

        /// <summary>
        /// The ActNoAspirate row is bound to chkActtakeno. The property stem and control stem share
        /// no common spelling, so the attribute alone carries the mapping.
        /// </summary>
        [FormPDFControls("chkActtakeno_D")]
        public string ActNoAspirate_D { get; set; }

        [FormPDFControls("chkActtakeno_T")]
        public string ActNoAspirate_T { get; set; }

        [FormPDFControls("chkActtakeno_TO")]
        public string ActNoAspirate_TO { get; set; }

        [FormPDFControls("chkActtakeno_NA")]
        public string ActNoAspirate_NA { get; set; }

        /// <summary>
        /// The DemoAspirate row is bound to chkDemoph.
        /// </summary>
        [FormPDFControls("chkDemoph_D")]
        public string DemoAspirate_D { get; set; }

        [FormPDFControls("chkDemoph_T")]
        public string DemoAspirate_T { get; set; }

        [FormPDFControls("chkDemoph_TO")]
        public string DemoAspirate_TO { get; set; }

        [FormPDFControls("chkDemoph_NA")]
        public string DemoAspirate_NA { get; set; }

        /// <summary>
        /// The SignDisp row is bound to chkSigntake. Changing a control name in the form template
        /// means changing the matching string here for all four suffixes.
        /// </summary>
        [FormPDFControls("chkSigntake_D")]
        public string SignDisp_D { get; set; }

        [FormPDFControls("chkSigntake_T")]
        public string SignDisp_T { get; set; }

        [FormPDFControls("chkSigntake_TO")]
        public string SignDisp_TO { get; set; }

        [FormPDFControls("chkSigntake_NA")]
        public string SignDisp_NA { get; set; }

        /// <summary>
        /// The skin-care row on the chkCareSkin stem is one of the few rows where the control stem
        /// and property stem read alike.
        /// </summary>
        [FormPDFControls("chkCareSkin_D")]
        public string CareSkin_D { get; set; }

        [FormPDFControls("chkCareSkin_T")]
        public string CareSkin_T { get; set; }

        [FormPDFControls("chkCareSkin_TO")]
        public string CareSkin_TO { get; set; }

        [FormPDFControls("chkCareSkin_NA")]
        public string CareSkin_NA { get; set; }

        /// <summary>
        /// The SecureTube row is bound to chkSecurTub. The _TO variant keeps two letters after the
        /// underscore, unlike the single-letter _D and _T.
        /// </summary>
        [FormPDFControls("chkSecurTub_D")]
        public string SecureTube_D { get; set; }

        [FormPDFControls("chkSecurTub_T")]
        public string SecureTube_T { get; set; }

        [FormPDFControls("chkSecurTub_TO")]
        public string SecureTube_TO { get; set; }

        [FormPDFControls("chkSecurTub_NA")]
        public string SecureTube_NA { get; set; }

        /// <summary>
        /// The nasal rows come in three groups in a row: care (chkCareNas), removal (chkRmvNas) and
        /// replacement (chkRepNas). Each group has its own four properties.
        /// </summary>
        [FormPDFControls("chkCareNas_D")]
        public string CareNasal_D { get; set; }

        [FormPDFControls("chkCareNas_T")]
        public string CareNasal_T { get; set; }

        [FormPDFControls("chkCareNas_TO")]
        public string CareNasal_TO { get; set; }

        [FormPDFControls("chkCareNas_NA")]
        public string CareNasal_NA { get; set; }

        /// <summary>
        /// The removal row for the nasal item uses the chkRmvNas stem. It is distinct from
        /// chkRmvNgt two groups below, despite the similar spelling.
        /// </summary>
        [FormPDFControls("chkRmvNas_D")]
        public string RemoveNasal_D { get; set; }

        [FormPDFControls("chkRmvNas_T")]
        public string RemoveNasal_T { get; set; }

        [FormPDFControls("chkRmvNas_TO")]
        public string RemoveNasal_TO { get; set; }

        [FormPDFControls("chkRmvNas_NA")]
        public string RemoveNasal_NA { get; set; }

        /// <summary>
        /// The ReplaceNasal row is bound to the chkRepNas stem.
        /// </summary>
        [FormPDFControls("chkRepNas_D")]
        public string ReplaceNasal_D { get; set; }

        [FormPDFControls("chkRepNas_T")]
        public string ReplaceNasal_T { get; set; }

        [FormPDFControls("chkRepNas_TO")]
        public string ReplaceNasal_TO { get; set; }

        [FormPDFControls("chkRepNas_NA")]
        public string ReplaceNasal_NA { get; set; }

        /// <summary>
        /// The RemoveNGT row is bound to chkRmvNgt. Compare it with RemoveNasal above, which is
        /// bound to chkRmvNas.
        /// </summary>
        [FormPDFControls("chkRmvNgt_D")]
        public string RemoveNGT_D { get; set; }

        [FormPDFControls("chkRmvNgt_T")]
        public string RemoveNGT_T { get; set; }

        [FormPDFControls("chkRmvNgt_TO")]
        public string RemoveNGT_TO { get; set; }

        [FormPDFControls("chkRmvNgt_NA")]
        public string RemoveNGT_NA { get; set; }

        /// <summary>
        /// The ReplaceNGT row is bound to the short stem chkReplce, not to a name built from NGT.
        /// </summary>
        [FormPDFControls("chkReplce_D")]
        public string ReplaceNGT_D { get; set; }

        [FormPDFControls("chkReplce_T")]
        public string ReplaceNGT_T { get; set; }

        [FormPDFControls("chkReplce_TO")]
        public string ReplaceNGT_TO { get; set; }

        [FormPDFControls("chkReplce_NA")]
        public string ReplaceNGT_NA { get; set; }

        /// <summary>
        /// BlockedTube here uses chkBlckdTub. The NDS region later has BlockedTubePos on
        /// chkBlkedtub, so two rows with related names exist under different control names.
        /// </summary>
        [FormPDFControls("chkBlckdTub_D")]
        public string BlockedTube_D { get; set; }

        [FormPDFControls("chkBlckdTub_T")]
        public string BlockedTube_T { get; set; }

        [FormPDFControls("chkBlckdTub_TO")]
        public string BlockedTube_TO { get; set; }

        [FormPDFControls("chkBlckdTub_NA")]
        public string BlockedTube_NA { get; set; }

        /// <summary>
        /// The Other row has the usual four suffixes. Its free-text detail is kept apart in
        /// OtherText below.
        /// </summary>
        [FormPDFControls("chkOthr_D")]
        public string Other_D { get; set; }

        [FormPDFControls("chkOthr_T")]
        public string Other_T { get; set; }

        [FormPDFControls("chkOthr_TO")]
        public string Other_TO { get; set; }

        [FormPDFControls("chkOthr_NA")]
        public string Other_NA { get; set; }

        /// <summary>
        /// A single text control, txtOther, with no suffix, goes with the Other row. It holds the
        /// description while the four properties above hold the row's marks.
        /// </summary>
        [FormPDFControls("txtOther")]
        public string OtherText { get; set; }

        /// <summary>
        /// NPSARedFlag is the last row of the ENFit region. It keeps the same four-suffix binding
        /// on the chkNpsaredfg stem.
        /// </summary>
        [FormPDFControls("chkNpsaredfg_D")]
        public string NPSARedFlag_D { get; set; }

        [FormPDFControls("chkNpsaredfg_T")]
        public string NPSARedFlag_T { get; set; }

        [FormPDFControls("chkNpsaredfg_TO")]
        public string NPSARedFlag_TO { get; set; }

        [FormPDFControls("chkNpsaredfg_NA")]
        public string NPSARedFlag_NA { get; set; }
        #endregion
        #region Assessment of the patient’s suitability for on-going NDS② NDS misplacement management
        /// <summary>
        /// The NDS region starts here with the same four-suffix layout. Its stems, starting with
        /// chkClensit, are separate from the ENFit region's stems, so rows can be moved between
        /// regions only by moving their strings too.
        /// </summary>
        [FormPDFControls("chkClensit_D")]
        public string CleansingSite_D { get; set; }

        [FormPDFControls("chkClensit_T")]
        public string CleansingSite_T { get; set; }

        [FormPDFControls("chkClensit_TO")]
        public string CleansingSite_TO { get; set; }

        [FormPDFControls("chkClensit_NA")]
        public string CleansingSite_NA { get; set; }

        /// <summary>
        /// Tube-care row bound to chkCartub.
        /// </summary>
        [FormPDFControls("chkCartub_D")]
        public string CareOfTube_D { get; set; }

        [FormPDFControls("chkCartub_T")]
        public string CareOfTube_T { get; set; }

        [FormPDFControls("chkCartub_TO")]
        public string CareOfTube_TO { get; set; }

        [FormPDFControls("chkCartub_NA")]
        public string CareOfTube_NA { get; set; }

        /// <summary>
        /// The PositionEFD row is bound to chkPosinefd, and the ReplaceEFD row below is bound to
        /// chkReplsmtefd. The letters EFD appear in both control stems in lower case.
        /// </summary>
        [FormPDFControls("chkPosinefd_D")]
        public string PositionEFD_D { get; set; }

        [FormPDFControls("chkPosinefd_T")]
        public string PositionEFD_T { get; set; }

        [FormPDFControls("chkPosinefd_TO")]
        public string PositionEFD_TO { get; set; }

        [FormPDFControls("chkPosinefd_NA")]
        public string PositionEFD_NA { get; set; }

        /// <summary>
        /// The RotationAdv row uses chkRotnadv. The low-pressure region later has a similar row,
        /// RotAdvTube, on chkrRotinadvtub, which is a separate control name.
        /// </summary>
        [FormPDFControls("chkRotnadv_D")]
        public string RotationAdv_D { get; set; }

        [FormPDFControls("chkRotnadv_T")]
        public string RotationAdv_T { get; set; }

        [FormPDFControls("chkRotnadv_TO")]
        public string RotationAdv_TO { get; set; }

        [FormPDFControls("chkRotnadv_NA")]
        public string RotationAdv_NA { get; set; }

        [FormPDFControls("chkReplsmtefd_D")]
        public string ReplaceEFD_D { get; set; }

        [FormPDFControls("chkReplsmtefd_T")]
        public string ReplaceEFD_T { get; set; }

        [FormPDFControls("chkReplsmtefd_TO")]
        public string ReplaceEFD_TO { get; set; }

        [FormPDFControls("chkReplsmtefd_NA")]
        public string ReplaceEFD_NA { get; set; }

        /// <summary>
        /// The property stem AsssessTubePos is used as it stands. Code referring to it by name must
        /// use this exact spelling, including in any string-based property lookup.
        /// </summary>
        [FormPDFControls("chkAssngtubposn_D")]
        public string AsssessTubePos_D { get; set; }

        [FormPDFControls("chkAssngtubposn_T")]
        public string AsssessTubePos_T { get; set; }

        [FormPDFControls("chkAssngtubposn_TO")]
        public string AsssessTubePos_TO { get; set; }

        [FormPDFControls("chkAssngtubposn_NA")]
        public string AsssessTubePos_NA { get; set; }

        /// <summary>
        /// BlockedTubePos is bound to chkBlkedtub, distinct from chkBlckdTub in the ENFit region.
        /// </summary>
        [FormPDFControls("chkBlkedtub_D")]
        public string BlockedTubePos_D { get; set; }

        [FormPDFControls("chkBlkedtub_T")]
        public string BlockedTubePos_T { get; set; }

        [FormPDFControls("chkBlkedtub_TO")]
        public string BlockedTubePos_TO { get; set; }

        [FormPDFControls("chkBlkedtub_NA")]
        public string BlockedTubePos_NA { get; set; }

        /// <summary>
        /// From here the properties are listed without blank lines, but the order inside each group
        /// is still _D, _T, _TO, _NA.
        /// </summary>
        [FormPDFControls("chkDisplcdtube_D")]
        public string DisplacedTube_D { get; set; }
        [FormPDFControls("chkDisplcdtube_T")]
        public string DisplacedTube_T { get; set; }
        [FormPDFControls("chkDisplcdtube_TO")]
        public string DisplacedTube_TO { get; set; }
        [FormPDFControls("chkDisplcdtube_NA")]
        public string DisplacedTube_NA { get; set; }
        /// <summary>
        /// Leaking-stoma row on the chkLekingstom stem.
        /// </summary>
        [FormPDFControls("chkLekingstom_D")]
        public string LeakingStoma_D { get; set; }
        [FormPDFControls("chkLekingstom_T")]
        public string LeakingStoma_T { get; set; }
        [FormPDFControls("chkLekingstom_TO")]
        public string LeakingStoma_TO { get; set; }
        [FormPDFControls("chkLekingstom_NA")]
        public string LeakingStoma_NA { get; set; }
        /// <summary>
        /// The BuriedBumper row is bound to chkBuridBump.
        /// </summary>
        [FormPDFControls("chkBuridBump_D")]
        public string BuriedBumper_D { get; set; }
        [FormPDFControls("chkBuridBump_T")]
        public string BuriedBumper_T { get; set; }
        [FormPDFControls("chkBuridBump_TO")]
        public string BuriedBumper_TO { get; set; }
        [FormPDFControls("chkBuridBump_NA")]
        public string BuriedBumper_NA { get; set; }
        /// <summary>
        /// The PressureNecrosis row is bound to chkPresrncrs.
        /// </summary>
        [FormPDFControls("chkPresrncrs_D")]
        public string PressureNecrosis_D { get; set; }
        [FormPDFControls("chkPresrncrs_T")]
        public string PressureNecrosis_T { get; set; }
        [FormPDFControls("chkPresrncrs_TO")]
        public string PressureNecrosis_TO { get; set; }
        [FormPDFControls("chkPresrncrs_NA")]
        public string PressureNecrosis_NA { get; set; }
        /// <summary>
        /// The InfectedSite row is bound to chkInfctdsit, and the OverGran row that follows is
        /// bound to chkOvrgrnu.
        /// </summary>
        [FormPDFControls("chkInfctdsit_D")]
        public string InfectedSite_D { get; set; }
        [FormPDFControls("chkInfctdsit_T")]
        public string InfectedSite_T { get; set; }
        [FormPDFControls("chkInfctdsit_TO")]
        public string InfectedSite_TO { get; set; }
        [FormPDFControls("chkInfctdsit_NA")]
        public string InfectedSite_NA { get; set; }
        [FormPDFControls("chkOvrgrnu_D")]
        public string OverGran_D { get; set; }
        [FormPDFControls("chkOvrgrnu_T")]
        public string OverGran_T { get; set; }
        [FormPDFControls("chkOvrgrnu_TO")]
        public string OverGran_TO { get; set; }
        [FormPDFControls("chkOvrgrnu_NA")]
        public string OverGran_NA { get; set; }
        /// <summary>
        /// Dressings row bound to chkDresing.
        /// </summary>
        [FormPDFControls("chkDresing_D")]
        public string Dressings_D { get; set; }
        [FormPDFControls("chkDresing_T")]
        public string Dressings_T { get; set; }
        [FormPDFControls("chkDresing_TO")]
        public string Dressings_TO { get; set; }
        [FormPDFControls("chkDresing_NA")]
        public string Dressings_NA { get; set; }
        /// <summary>
        /// The Management row is bound to chkMgmtt, with a doubled t that is part of the control
        /// name.
        /// </summary>
        [FormPDFControls("chkMgmtt_D")]
        public string Management_D { get; set; }
        [FormPDFControls("chkMgmtt_T")]
        public string Management_T { get; set; }
        [FormPDFControls("chkMgmtt_TO")]
        public string Management_TO { get; set; }
        [FormPDFControls("chkMgmtt_NA")]
        public string Management_NA { get; set; }
        /// <summary>
        /// The NDS region's Other row uses chkOthrplsspe. Its free text goes with txtOtherSpecify
        /// just below, mirroring the txtOther pairing in the ENFit region.
        /// </summary>
        [FormPDFControls("chkOthrplsspe_D")]
        public string OtherSpecify_D { get; set; }
        [FormPDFControls("chkOthrplsspe_T")]
        public string OtherSpecify_T { get; set; }
        [FormPDFControls("chkOthrplsspe_TO")]
        public string OtherSpecify_TO { get; set; }
        [FormPDFControls("chkOthrplsspe_NA")]
        public string OtherSpecify_NA { get; set; }
        /// <summary>
        /// The free-text field for the NDS Other row is bound to a single control with no suffix.
        /// </summary>
        [FormPDFControls("txtOtherSpecify")]
        public string OtherSpecifyText { get; set; }
        #endregion
        #region Assessment of the patient’s suitability for on-going Low-Pressure Gastrointestinal Tubes management

        /// <summary>
        /// The low-pressure tube region starts here. Its first stem, chkChckbalnfluid, and the
        /// later chkchkgBalonfluid1 name two different controls, so both property groups are
        /// needed.
        /// </summary>
        [FormPDFControls("chkChckbalnfluid_D")]
        public string CheckBalloonFld_D { get; set; }   
        [FormPDFControls("chkChckbalnfluid_T")]
        public string CheckBalloonFld_T { get; set; }   
        [FormPDFControls("chkChckbalnfluid_TO")]
        public string CheckBalloonFld_TO { get; set; }
        [FormPDFControls("chkChckbalnfluid_NA")]
        public string CheckBalloonFld_NA { get; set; }
        /// <summary>
        /// The ChangeBalloonFld row is bound to chkChngbalon. A second change row, ChangeBallLow,
        /// follows on chkchngbalonfluid1.
        /// </summary>
        [FormPDFControls("chkChngbalon_D")]
        public string ChangeBalloonFld_D { get; set; }
        [FormPDFControls("chkChngbalon_T")]
        public string ChangeBalloonFld_T { get; set; }
        [FormPDFControls("chkChngbalon_TO")]
        public string ChangeBalloonFld_TO { get; set; }
        [FormPDFControls("chkChngbalon_NA")]
        public string ChangeBalloonFld_NA { get; set; }
        /// <summary>
        /// The control stem begins with chkr rather than chk. The string is used exactly as
        /// written, so it has to match the template's control name character for character.
        /// </summary>
        [FormPDFControls("chkrRotinadvtub_D")]
        public string RotAdvTube_D { get; set; }
        [FormPDFControls("chkrRotinadvtub_T")]
        public string RotAdvTube_T { get; set; }
        [FormPDFControls("chkrRotinadvtub_TO")]
        public string RotAdvTube_TO { get; set; }
        [FormPDFControls("chkrRotinadvtub_NA")]
        public string RotAdvTube_NA { get; set; }
        /// <summary>
        /// AssessPosBalloon is bound to chkAsingtubpostion. AssessTubeLow below is bound to
        /// chkAsingPstin1, a different control.
        /// </summary>
        [FormPDFControls("chkAsingtubpostion_D")]
        public string AssessPosBalloon_D { get; set; }
        [FormPDFControls("chkAsingtubpostion_T")]
        public string AssessPosBalloon_T { get; set; }
        [FormPDFControls("chkAsingtubpostion_TO")]
        public string AssessPosBalloon_TO { get; set; }
        [FormPDFControls("chkAsingtubpostion_NA")]
        public string AssessPosBalloon_NA { get; set; }
        /// <summary>
        /// chkRmvlreplcmt1 here and chkRmvlreplmt1 in RemoveReplLow differ by one letter. They are
        /// two separate control names, and swapping them would cross the two rows' values.
        /// </summary>
        [FormPDFControls("chkRmvlreplcmt1_D")]
        public string RemoveReplBalloon_D { get; set; }
        [FormPDFControls("chkRmvlreplcmt1_T")]
        public string RemoveReplBalloon_T { get; set; }
        [FormPDFControls("chkRmvlreplcmt1_TO")]
        public string RemoveReplBalloon_TO { get; set; }
        [FormPDFControls("chkRmvlreplcmt1_NA")]
        public string RemoveReplBalloon_NA { get; set; }
        /// <summary>
        /// RemovalTubeBallon uses chkRmvltub1. RemoveTubeLow uses chkRmvltub12, which is a separate
        /// name, not the same control with an extra digit.
        /// </summary>
        [FormPDFControls("chkRmvltub1_D")]
        public string RemovalTubeBallon_D { get; set; }
        [FormPDFControls("chkRmvltub1_T")]
        public string RemovalTubeBallon_T { get; set; }
        [FormPDFControls("chkRmvltub1_TO")]
        public string RemovalTubeBallon_TO { get; set; }
        [FormPDFControls("chkRmvltub1_NA")]
        public string RemovalTubeBallon_NA { get; set; }
        /// <summary>
        /// The stem starts with chkchkg, which repeats the chk prefix. That is part of the string
        /// the attribute carries.
        /// </summary>
        [FormPDFControls("chkchkgBalonfluid1_D")]
        public string CheckBallLow_D { get; set; }
        [FormPDFControls("chkchkgBalonfluid1_T")]
        public string CheckBallLow_T { get; set; }
        [FormPDFControls("chkchkgBalonfluid1_TO")]
        public string CheckBallLow_TO { get; set; }
        [FormPDFControls("chkchkgBalonfluid1_NA")]
        public string CheckBallLow_NA { get; set; }
        /// <summary>
        /// Change-balloon row for the second, Low-suffixed set of properties.
        /// </summary>
        [FormPDFControls("chkchngbalonfluid1_D")]
        public string ChangeBallLow_D { get; set; }
        [FormPDFControls("chkchngbalonfluid1_T")]
        public string ChangeBallLow_T { get; set; }
        [FormPDFControls("chkchngbalonfluid1_TO")]
        public string ChangeBallLow_TO { get; set; }
        [FormPDFControls("chkchngbalonfluid1_NA")]
        public string ChangeBallLow_NA { get; set; }
        /// <summary>
        /// The RotTubeLow row is bound to chkRotintub1.
        /// </summary>
        [FormPDFControls("chkRotintub1_D")]
        public string RotTubeLow_D { get; set; }
        [FormPDFControls("chkRotintub1_T")]
        public string RotTubeLow_T { get; set; }
        [FormPDFControls("chkRotintub1_TO")]
        public string RotTubeLow_TO { get; set; }
        [FormPDFControls("chkRotintub1_NA")]
        public string RotTubeLow_NA { get; set; }
        /// <summary>
        /// Position-assessment row for the Low-suffixed set.
        /// </summary>
        [FormPDFControls("chkAsingPstin1_D")]
        public string AssessTubeLow_D { get; set; }
        [FormPDFControls("chkAsingPstin1_T")]
        public string AssessTubeLow_T { get; set; }
        [FormPDFControls("chkAsingPstin1_TO")]
        public string AssessTubeLow_TO { get; set; }
        [FormPDFControls("chkAsingPstin1_NA")]
        public string AssessTubeLow_NA { get; set; }
        /// <summary>
        /// The removal and replacement row for the Low-suffixed set uses chkRmvlreplmt1. Compare it
        /// with chkRmvlreplcmt1 on RemoveReplBalloon.
        /// </summary>
        [FormPDFControls("chkRmvlreplmt1_D")]
        public string RemoveReplLow_D { get; set; }
        [FormPDFControls("chkRmvlreplmt1_T")]
        public string RemoveReplLow_T { get; set; }
        [FormPDFControls("chkRmvlreplmt1_TO")]
        public string RemoveReplLow_TO { get; set; }
        [FormPDFControls("chkRmvlreplmt1_NA")]
        public string RemoveReplLow_NA { get; set; }
        /// <summary>
        /// The tube-removal row for the Low-suffixed set uses chkRmvltub12.
        /// </summary>
        [FormPDFControls("chkRmvltub12_D")]
        public string RemoveTubeLow_D { get; set; }
        [FormPDFControls("chkRmvltub12_T")]
        public string RemoveTubeLow_T { get; set; }
        [FormPDFControls("chkRmvltub12_TO")]
        public string RemoveTubeLow_TO { get; set; }
        [FormPDFControls("chkRmvltub12_NA")]
        public string RemoveTubeLow_NA { get; set; }
        /// <summary>
        /// Stoma-measurement row on chkMesrngstoma. This is the first row after the paired Balloon
        /// and Low sets.
        /// </summary>
        [FormPDFControls("chkMesrngstoma_D")]
        public string MeasureStoma_D { get; set; }
        [FormPDFControls("chkMesrngstoma_T")]
        public string MeasureStoma_T { get; set; }
        [FormPDFControls("chkMesrngstoma_TO")]
        public string MeasureStoma_TO { get; set; }
        [FormPDFControls("chkMesrngstoma_NA")]
        public string MeasureStoma_NA { get; set; }
        /// <summary>
        /// The CareSets row is bound to chkCarextnset.
        /// </summary>
        [FormPDFControls("chkCarextnset_D")]
        public string CareSets_D { get; set; }
        [FormPDFControls("chkCarextnset_T")]
        public string CareSets_T { get; set; }
        [FormPDFControls("chkCarextnset_TO")]
        public string CareSets_TO { get; set; }
        [FormPDFControls("chkCarextnset_NA")]
        public string CareSets_NA { get; set; }
        /// <summary>
        /// The PosFeeding row is bound to chkPostinpatnt.
        /// </summary>
        [FormPDFControls("chkPostinpatnt_D")]
        public string PosFeeding_D { get; set; }
        [FormPDFControls("chkPostinpatnt_T")]
        public string PosFeeding_T { get; set; }
        [FormPDFControls("chkPostinpatnt_TO")]
        public string PosFeeding_TO { get; set; }
        [FormPDFControls("chkPostinpatnt_NA")]
        public string PosFeeding_NA { get; set; }
        /// <summary>
        /// Hygiene row bound to chkHygnebath. OralHygiene follows on its own chkOrlHygne stem.
        /// </summary>
        [FormPDFControls("chkHygnebath_D")]
        public string Hygiene_D { get; set; }
        [FormPDFControls("chkHygnebath_T")]
        public string Hygiene_T { get; set; }
        [FormPDFControls("chkHygnebath_TO")]
        public string Hygiene_TO { get; set; }
        [FormPDFControls("chkHygnebath_NA")]
        public string Hygiene_NA { get; set; }
        [FormPDFControls("chkOrlHygne_D")]
        public string OralHygiene_D { get; set; }
        [FormPDFControls("chkOrlHygne_T")]
        public string OralHygiene_T { get; set; }
        [FormPDFControls("chkOrlHygne_TO")]
        public string OralHygiene_TO { get; set; }
        [FormPDFControls("chkOrlHygne_NA")]
        public string OralHygiene_NA { get; set; }
        /// <summary>
        /// Flush-tube row bound to chkFlshtub.
        /// </summary>
        [FormPDFControls("chkFlshtub_D")]
        public string FlushTube_D { get; set; }
        [FormPDFControls("chkFlshtub_T")]
        public string FlushTube_T { get; set; }
        [FormPDFControls("chkFlshtub_TO")]
        public string FlushTube_TO { get; set; }
        [FormPDFControls("chkFlshtub_NA")]
        public string FlushTube_NA { get; set; }
        /// <summary>
        /// The GravityBolus row is bound to chkGrvibol.
        /// </summary>
        [FormPDFControls("chkGrvibol_D")]
        public string GravityBolus_D { get; set; }
        [FormPDFControls("chkGrvibol_T")]
        public string GravityBolus_T { get; set; }
        [FormPDFControls("chkGrvibol_TO")]
        public string GravityBolus_TO { get; set; }
        [FormPDFControls("chkGrvibol_NA")]
        public string GravityBolus_NA { get; set; }
        /// <summary>
        /// The AdminBAPEN row is bound to chkAdmnbapen, with the letters in lower case in the
        /// control name.
        /// </summary>
        [FormPDFControls("chkAdmnbapen_D")]
        public string AdminBAPEN_D { get; set; }
        [FormPDFControls("chkAdmnbapen_T")]
        public string AdminBAPEN_T { get; set; }
        [FormPDFControls("chkAdmnbapen_TO")]
        public string AdminBAPEN_TO { get; set; }
        [FormPDFControls("chkAdmnbapen_NA")]
        public string AdminBAPEN_NA { get; set; }
        /// <summary>
        /// The Syringe row is bound to chkSyrngcere.
        /// </summary>
        [FormPDFControls("chkSyrngcere_D")]
        public string Syringe_D { get; set; }
        [FormPDFControls("chkSyrngcere_T")]
        public string Syringe_T { get; set; }
        [FormPDFControls("chkSyrngcere_TO")]
        public string Syringe_TO { get; set; }
        [FormPDFControls("chkSyrngcere_NA")]
        public string Syringe_NA { get; set; }
        /// <summary>
        /// The LocalGuide row is bound to chkLoclguide.
        /// </summary>
        [FormPDFControls("chkLoclguide_D")]
        public string LocalGuide_D { get; set; }
        [FormPDFControls("chkLoclguide_T")]
        public string LocalGuide_T { get; set; }
        [FormPDFControls("chkLoclguide_TO")]
        public string LocalGuide_TO { get; set; }
        [FormPDFControls("chkLoclguide_NA")]
        public string LocalGuide_NA { get; set; }
        /// <summary>
        /// The low-pressure region's Other row uses chkOthrtrinspe and has its free text in
        /// OtherTrainingText below.
        /// </summary>
        [FormPDFControls("chkOthrtrinspe_D")]
        public string OtherTraining_D { get; set; }
        [FormPDFControls("chkOthrtrinspe_T")]
        public string OtherTraining_T { get; set; }
        [FormPDFControls("chkOthrtrinspe_TO")]
        public string OtherTraining_TO { get; set; }
        [FormPDFControls("chkOthrtrinspe_NA")]
        public string OtherTraining_NA { get; set; }
        /// <summary>
        /// This is the third suffix-free text field for an Other row, one in each region, each
        /// bound to its own control.
        /// </summary>
        [FormPDFControls("txtOtherTraining")]
        public string OtherTrainingText { get; set; }
        #endregion
        #region healthcare professional declaration
        /// <summary>
        /// The declaration is a single string bound to one control, not a four-suffix group like
        /// the checklist rows.
        /// </summary>
        [FormPDFControls("chkDeclaration")]
        public string HCPDeclaration { get; set; }
        /// <summary>
        /// The type is the fully qualified System.Web.UI.WebControls.Image, a web control rather
        /// than raw image data. Whatever fills the form has to handle it differently from the byte
        /// array used for ANASign.
        /// </summary>
        [FormPDFControls("txtSign1")]
        public System.Web.UI.WebControls.Image HCPSignature { get; set; }
        /// <summary>
        /// The professional's printed name is bound to txtPrntname1 only, a single name where the
        /// header fields carry two.
        /// </summary>
        [FormPDFControls("txtPrntname1")]
        public string HCPName { get; set; }
        /// <summary>
        /// The declaration date is a string, with no format enforced, bound to txtDat2. The ANA
        /// block below uses txtDat3.
        /// </summary>
        [FormPDFControls("txtDat2")]
        public string HCPDate { get; set; }
        #endregion
        #region ANA declaration
        /// <summary>
        /// The ANA block holds a name, date and time as strings, and a signature as bytes.
        /// </summary>
        [FormPDFControls("txtANAname1")]
        public string ANAName { get; set; }
        [FormPDFControls("txtDat3")]
        public string ANADate { get; set; }
        /// <summary>
        /// The ANA time is kept apart from ANADate, just as TrainingTime is kept apart from
        /// TrainingDate.
        /// </summary>
        [FormPDFControls("txtTime3")]
        public string ANATime { get; set; }
        /// <summary>
        /// The signature is stored as a byte array bound to btnSignImage, whose name starts with
        /// btn rather than txt or chk. It stays null until assigned, so code reading it must expect
        /// a missing signature.
        /// </summary>
        [FormPDFControls("btnSignImage")]
        public byte[] ANASign { get; set; }

        #endregion
        #endregion
    }
}

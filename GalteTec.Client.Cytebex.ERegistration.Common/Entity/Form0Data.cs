using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <seealso cref="GalteTec.Client.Cytebex.ERegistration.Common.Entity.EntityBase" />
    public class Form0Data : EntityBase
    {
        /// <summary>
        /// Gets or sets the patient name.
        /// </summary>
        /// <value>
        /// The patient name.
        /// </value>
        [FormPDFControls("txtPtntname")]
        public string PateintName { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>
        /// The date of birth.
        /// </value>
        [FormPDFControls("txtdob")]
        public string DateofBirth { get; set; }

        /// <summary>
        /// Gets or sets the nhsnumber.
        /// </summary>
        /// <value>
        /// The nhsnumber.
        /// </value>
        [FormPDFControls("txtNhsptntno")]
        public string Nhsnumber { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        [FormPDFControls("rdoGndr")]
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the patient address.
        /// </summary>
        /// <value>
        /// The patient address.
        /// </value>
        [FormPDFControls("txtAdres")]
        public string PatientAddress { get; set; }

        /// <summary>
        /// Gets or sets the post code.
        /// </summary>
        /// <value>
        /// The post code.
        /// </value>
        [FormPDFControls("txtPstcod")]
        public string PostCode { get; set; }

        /// <summary>
        /// Gets or sets the telephone number.
        /// </summary>
        /// <value>
        /// The telephone number.
        /// </value>
        [FormPDFControls("txtMbleno")]
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the HCP contact details.
        /// </summary>
        /// <value>
        /// The HCP contact details.
        /// </value>
        [FormPDFControls("txtHcpresponsble")]
        public string HCPContactDetails { get; set; }

        /// <summary>
        /// Gets or sets the ana name.
        /// </summary>
        /// <value>
        /// The ana name.
        /// </value>
        [FormPDFControls("txtAnaname")]
        public string ANAName { get; set; }

        /// <summary>
        /// Gets or sets the special requirements.
        /// </summary>
        /// <value>
        /// The special requirements.
        /// </value>
        [FormPDFControls("txtSpclreqmnts")]
        public string SpecialRequirements { get; set; }

        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>
        /// The job title.
        /// </value>
        [FormPDFControls("txtJobtitl")]
        public string JobTitle { get; set; }

        /// <summary>
        /// Gets or sets the clinical procedure details.
        /// </summary>
        /// <value>
        /// The clinical procedure details.
        /// </value>
        [FormPDFControls("txtDetilsclinclproc")]
        public string ClinicalProcedureDetails { get; set; }

        /// <summary>
        /// Gets or sets the date of clinical procedure.
        /// </summary>
        /// <value>
        /// The date of clinical procedure.
        /// </value>
        [FormPDFControls("txtDatproc")]
        public string DateofClinicalProcedure { get; set; }

        /// <summary>
        /// Gets or sets the time of clinical procedure.
        /// </summary>
        /// <value>
        /// The time of clinical procedure.
        /// </value>
        [FormPDFControls("txtTimproc")]
        public string TimeofClinicalProcedure { get; set; }

        /// <summary>
        /// Determines whether [is patient under16] [the specified is patient under16].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is patient under16]; otherwise, <c>false</c>.
        /// </value>
        [FormPDFControls("rdoPtntundr16")]
        public string PatientUnder16 { get; set; }

        /// <summary>
        /// Gets or sets the name of the pateint.
        /// </summary>
        /// <value>
        /// The name of the pateint.
        /// </value>
        [FormPDFControls("txtPtntname1")]
        public string PateintName1 { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>
        /// The date of birth.
        /// </value>
        [FormPDFControls("txtdob1")]
        public string DateofBirth1 { get; set; }

        /// <summary>
        /// Gets or sets the nhsnumber.
        /// </summary>
        /// <value>
        /// The nhsnumber.
        /// </value>
        [FormPDFControls("txtNhsptntno1")]
        public string Nhsnumber1 { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        [FormPDFControls("rdoGndr1")]
        public string Gender1 { get; set; }

        /// <summary>
        /// Gets or sets the ana explain procedure.
        /// </summary>
        /// <value>
        /// The ana explain procedure.
        /// </value>
        [FormPDFControls("chkanaprocedure")]
        public string ANAExplainProcedure { get; set; }

        /// <summary>
        /// Gets or sets the ana discuss benefits.
        /// </summary>
        /// <value>
        /// The ana discuss benefits.
        /// </value>
        [FormPDFControls("chkanadiscussbenefits")]
        public string ANADiscussBenefits { get; set; }

        /// <summary>
        /// Gets or sets the ana discuss risks.
        /// </summary>
        /// <value>
        /// The ana discuss risks.
        /// </value>
        [FormPDFControls("chkdiscussrisks")]
        public string ANADiscussRisks { get; set; }

        /// <summary>
        /// Gets or sets the ana discuss particular concerns.
        /// </summary>
        /// <value>
        /// The ana discuss particular concerns.
        /// </value>
        [FormPDFControls("chkdiscussconcerns")]
        public string ANADiscussParticularConcerns { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent.
        /// </summary>
        /// <value>
        /// The verbal consent.
        /// </value>
        [FormPDFControls("rdverbalconsent")]
        public string VerbalConsent { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent abandon.
        /// </summary>
        /// <value>
        /// The verbal consent abandon.
        /// </value>
        [FormPDFControls("chkverbalconsentabandon")]
        public string VerbalConsentAbandon { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent names.
        /// </summary>
        /// <value>
        /// The verbal consent names.
        /// </value>
        [FormPDFControls("rdverbalconsentnames")]
        public string VerbalConsentNames { get; set; }

        /// <summary>
        /// Gets or sets the name of the verbal consent patient.
        /// </summary>
        /// <value>
        /// The name of the verbal consent patient.
        /// </value>
        [FormPDFControls("txtName")]
        public string VerbalConsentPatientName { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent date.
        /// </summary>
        /// <value>
        /// The verbal consent date.
        /// </value>
        [FormPDFControls("txtDate")]
        public string VerbalConsentDate { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent time.
        /// </summary>
        /// <value>
        /// The verbal consent time.
        /// </value>
        [FormPDFControls("txtTime")]
        public string VerbalConsentTime { get; set; }

        /// <summary>
        /// Gets or sets the name of the verbal consent guardian.
        /// </summary>
        /// <value>
        /// The name of the verbal consent guardian.
        /// </value>
        [FormPDFControls("txtName1")]
        public string VerbalConsentGuardianName { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent guardian date.
        /// </summary>
        /// <value>
        /// The verbal consent guardian date.
        /// </value>
        [FormPDFControls("txtDate1")]
        public string VerbalConsentGuardianDate { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent guardian time.
        /// </summary>
        /// <value>
        /// The verbal consent guardian time.
        /// </value>
        [FormPDFControls("txtTime1")]
        public string VerbalConsentGuardianTime { get; set; }

        /// <summary>
        /// Gets or sets the name of the verbal consent power of attorney.
        /// </summary>
        /// <value>
        /// The name of the verbal consent power of attorney.
        /// </value>
        [FormPDFControls("txtName2")]
        public string VerbalConsentPowerofAttorneyName { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent power of attorney date.
        /// </summary>
        /// <value>
        /// The verbal consent power of attorney date.
        /// </value>
        [FormPDFControls("txtDate2")]
        public string VerbalConsentPowerofAttorneyDate { get; set; }

        /// <summary>
        /// Gets or sets the verbal consent power of attorney time.
        /// </summary>
        /// <value>
        /// The verbal consent power of attorney time.
        /// </value>
        [FormPDFControls("txtTime2")]
        public string VerbalConsentPowerofAttorneyTime { get; set; }

        /// <summary>
        /// Gets or sets the formal consent.
        /// </summary>
        /// <value>
        /// The formal consent.
        /// </value>
        [FormPDFControls("rdformalconsent")]
        public string FormalConsent { get; set; }

        /// <summary>
        /// Gets or sets the formal consent abandon.
        /// </summary>
        /// <value>
        /// The formal consent abandon.
        /// </value>
        [FormPDFControls("chkformalconsentabandon")]
        public string FormalConsentAbandon { get; set; }

        /// <summary>
        /// Gets or sets the formal consent names.
        /// </summary>
        /// <value>
        /// The formal consent names.
        /// </value>
        [FormPDFControls("rdformalconsentnames")]
        public string FormalConsentNames { get; set; }

        /// <summary>
        /// Gets or sets the name of the formal consent patient.
        /// </summary>
        /// <value>
        /// The name of the formal consent patient.
        /// </value>
        [FormPDFControls("txtName3")]
        public string FormalConsentPatientName { get; set; }

        /// <summary>
        /// Gets or sets the formal consent date.
        /// </summary>
        /// <value>
        /// The formal consent date.
        /// </value>
        [FormPDFControls("txtDate3")]
        public string FormalConsentDate { get; set; }

        /// <summary>
        /// Gets or sets the formal consent time.
        /// </summary>
        /// <value>
        /// The formal consent time.
        /// </value>
        [FormPDFControls("txtTime3")]
        public string FormalConsentTime { get; set; }

        /// <summary>
        /// Gets or sets the name of the formal consent guardian.
        /// </summary>
        /// <value>
        /// The name of the formal consent guardian.
        /// </value>
        [FormPDFControls("txtName4")]
        public string FormalConsentGuardianName { get; set; }

        /// <summary>
        /// Gets or sets the formal consent guardian date.
        /// </summary>
        /// <value>
        /// The formal consent guardian date.
        /// </value>
        [FormPDFControls("txtDate4")]
        public string FormalConsentGuardianDate { get; set; }

        /// <summary>
        /// Gets or sets the formal consent guardian time.
        /// </summary>
        /// <value>
        /// The formal consent guardian time.
        /// </value>
        [FormPDFControls("txtTime4")]
        public string FormalConsentGuardianTime { get; set; }

        /// <summary>
        /// Gets or sets the name of the formal consent power of attorney.
        /// </summary>
        /// <value>
        /// The name of the formal consent power of attorney.
        /// </value>
        [FormPDFControls("txtName5")]
        public string FormalConsentPowerofAttorneyName { get; set; }

        /// <summary>
        /// Gets or sets the formal consent power of attorney date.
        /// </summary>
        /// <value>
        /// The formal consent power of attorney date.
        /// </value>
        [FormPDFControls("txtDate5")]
        public string FormalConsentPowerofAttorneyDate { get; set; }

        /// <summary>
        /// Gets or sets the formal consent power of attorney time.
        /// </summary>
        /// <value>
        /// The formal consent power of attorney time.
        /// </value>
        [FormPDFControls("txtTime5")]
        public string FormalConsentPowerofAttorneyTime { get; set; }

        /// <summary>
        /// Gets or sets the patient capacity.
        /// </summary>
        /// <value>
        /// The patient capacity.
        /// </value>
        [FormPDFControls("rdlpatientcapacityques1")]
        public string PatientCapacity { get; set; }

        /// <summary>
        /// Gets or sets the patient capacity understand.
        /// </summary>
        /// <value>
        /// The patient capacity understand.
        /// </value>
        [FormPDFControls("rdlpatientcapacityques2")]
        public string PatientCapacityUnderstand { get; set; }

        /// <summary>
        /// Gets or sets the patient capacity retain.
        /// </summary>
        /// <value>
        /// The patient capacity retain.
        /// </value>
        [FormPDFControls("rdlpatientcapacityques3")]
        public string PatientCapacityRetain { get; set; }

        /// <summary>
        /// Gets or sets the patient capacity use information.
        /// </summary>
        /// <value>
        /// The patient capacity use information.
        /// </value>
        [FormPDFControls("rdlpatientcapacityques4")]
        public string PatientCapacityUseInfo { get; set; }

        /// <summary>
        /// Gets or sets the patient capacity communicate.
        /// </summary>
        /// <value>
        /// The patient capacity communicate.
        /// </value>
        [FormPDFControls("rdlpatientcapacityques5")]
        public string PatientCapacityCommunicate { get; set; }

        /// <summary>
        /// Gets or sets the patient refused.
        /// </summary>
        /// <value>
        /// The patient refused.
        /// </value>
        [FormPDFControls("chkKnwldgeptntrefproc")]
        public string PatientRefused { get; set; }

        /// <summary>
        /// Gets or sets the patient refused details.
        /// </summary>
        /// <value>
        /// The patient refused details.
        /// </value>
        [FormPDFControls("txtKnwldgeptntrefproc")]
        public string PatientRefusedDetails { get; set; }

        /// <summary>
        /// Gets or sets the patient recover.
        /// </summary>
        /// <value>
        /// The patient recover.
        /// </value>
        [FormPDFControls("chkTretmntcanntuntilptntrecvr")]
        public string PatientRecover { get; set; }

        /// <summary>
        /// Gets or sets the patient recover details.
        /// </summary>
        /// <value>
        /// The patient recover details.
        /// </value>
        [FormPDFControls("txtTretmntcanntuntilptntrecvr")]
        public string PatientRecoverDetails { get; set; }

        /// <summary>
        /// Gets or sets the clinical judgement.
        /// </summary>
        /// <value>
        /// The clinical judgement.
        /// </value>
        [FormPDFControls("chkProcclincaljudgemnt")]
        public string ClinicalJudgement { get; set; }

        /// <summary>
        /// Gets or sets the clinical judgement details.
        /// </summary>
        /// <value>
        /// The clinical judgement details.
        /// </value>
        [FormPDFControls("txtProcclincaljudgemnt")]
        public string ClinicalJudgementDetails { get; set; }

        /// <summary>
        /// Gets or sets the name of the ana print.
        /// </summary>
        /// <value>
        /// The name of the ana print.
        /// </value>
        [FormPDFControls("txtAnaname1")]
        public string ANAPrintName { get; set; }

        /// <summary>
        /// Gets or sets the ana signature.
        /// </summary>
        /// <value>
        /// The ana signature.
        /// </value>
        [FormPDFControls("btnAnasignature")]
        public byte[] ANASignature { get; set; }

        /// <summary>
        /// Gets or sets the ana sign date.
        /// </summary>
        /// <value>
        /// The ana sign date.
        /// </value>
        [FormPDFControls("txtdate6")]
        public string ANASignDate { get; set; }

        /// <summary>
        /// Gets or sets the ana sign time.
        /// </summary>
        /// <value>
        /// The ana sign time.
        /// </value>
        [FormPDFControls("txtTime6")]
        public string ANASignTime { get; set; }

        /// <summary>
        /// Gets or sets the pateint sign date.
        /// </summary>
        /// <value>
        /// The pateint sign date.
        /// </value>
        [FormPDFControls("txtDate7")]
        public string PatientSignDate { get; set; }

        /// <summary>
        /// Gets or sets the pateint sign time.
        /// </summary>
        /// <value>
        /// The pateint sign time.
        /// </value>
        [FormPDFControls("txtTime7")]
        public string PatientSignTime { get; set; }

        /// <summary>
        /// Gets or sets the discussion involved.
        /// </summary>
        /// <value>
        /// The discussion involved.
        /// </value>
        [FormPDFControls("txtAnainvolvddiscusonregtretmnt")]
        public string DiscussionInvolved { get; set; }

        /// <summary>
        /// Gets or sets the name of the declarer.
        /// </summary>
        /// <value>
        /// The name of the declarer.
        /// </value>
        [FormPDFControls("txtName6")]
        public string DeclarerName { get; set; }

        /// <summary>
        /// Gets or sets the declarer jobtitle.
        /// </summary>
        /// <value>
        /// The declarer jobtitle.
        /// </value>
        [FormPDFControls("txtReltinshpptnt")]
        public string DeclarerJobtitle { get; set; }

        /// <summary>
        /// Gets or sets the declarer signature.
        /// </summary>
        /// <value>
        /// The declarer signature.
        /// </value>
        [FormPDFControls("btnAnasignature1")]
        public byte[] DeclarerSignature { get; set; }

        /// <summary>
        /// Gets or sets the patient accept text.
        /// </summary>
        /// <value>
        /// The patient accept text.
        /// </value>
        [FormPDFControls("txtHeunabletoowntretmnt")]
        public string PatientAcceptText { get; set; }

        /// <summary>
        /// Gets or sets the others involved.
        /// </summary>
        /// <value>
        /// The others involved.
        /// </value>
        [FormPDFControls("txtOthersinvolvedinterests")]
        public string OthersInvolved { get; set; }
    }
}

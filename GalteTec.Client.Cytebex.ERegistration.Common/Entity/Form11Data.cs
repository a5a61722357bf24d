using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <seealso cref="GalteTec.Client.Cytebex.ERegistration.Common.Entity.EntityBase" />
    public class Form11Data : EntityBase
    {
        /// <summary>
        /// Gets or sets the pateint name.
        /// </summary>
        /// <value>
        /// The pateint name.
        /// </value>
        [FormPDFControls("txtPtntname")]
        public string PateintName { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>
        /// The date of birth.
        /// </value>
        [FormPDFControls("txtBirthdat")]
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
        /// Gets or sets the adult orpaeditatric.
        /// </summary>
        /// <value>
        /// The adult orpaeditatric.
        /// </value>
        [FormPDFControls("rdadult")]
        public string AdultorPaeditatric { get; set; }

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
        [FormPDFControls("txtPostcod")]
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
        /// Gets or sets the name of the trust.
        /// </summary>
        /// <value>
        /// The name of the trust.
        /// </value>
        [FormPDFControls("txtTrust")]
        public string TrustName { get; set; }

        /// <summary>
        /// Gets or sets the name of the pateint1.
        /// </summary>
        /// <value>
        /// The name of the pateint1.
        /// </value>
        [FormPDFControls("txtPtntname1")]
        public string PateintName1 { get; set; }

        /// <summary>
        /// Gets or sets the date of birth1.
        /// </summary>
        /// <value>
        /// The date of birth1.
        /// </value>
        [FormPDFControls("txtBirthdat1")]
        public string DateofBirth1 { get; set; }

        /// <summary>
        /// Gets or sets the nhsnumber1.
        /// </summary>
        /// <value>
        /// The nhsnumber1.
        /// </value>
        [FormPDFControls("txtNhsptntno1")]
        public string Nhsnumber1 { get; set; }

        /// <summary>
        /// Gets or sets the adult orpaeditatric1.
        /// </summary>
        /// <value>
        /// The adult orpaeditatric1.
        /// </value>
        [FormPDFControls("rdadult1")]
        public string AdultorPaeditatric1 { get; set; }

        /// <summary>
        /// Gets or sets the gender1.
        /// </summary>
        /// <value>
        /// The gender1.
        /// </value>
        [FormPDFControls("rdoGndr1")]
        public string Gender1 { get; set; }

        /// <summary>
        /// Gets or sets the name of the pateint2.
        /// </summary>
        /// <value>
        /// The name of the pateint2.
        /// </value>
        [FormPDFControls("txtpatientname2")]
        public string PateintName2 { get; set; }

        /// <summary>
        /// Gets or sets the date of birth2.
        /// </summary>
        /// <value>
        /// The date of birth2.
        /// </value>
        [FormPDFControls("txtbirthdate2")]
        public string DateofBirth2 { get; set; }

        /// <summary>
        /// Gets or sets the nhsnumber2.
        /// </summary>
        /// <value>
        /// The nhsnumber2.
        /// </value>
        [FormPDFControls("txtNhsptntno2")]
        public string Nhsnumber2 { get; set; }

        /// <summary>
        /// Gets or sets the adult orpaeditatric2.
        /// </summary>
        /// <value>
        /// The adult orpaeditatric2.
        /// </value>
        [FormPDFControls("rdadult2")]
        public string AdultorPaeditatric2 { get; set; }

        /// <summary>
        /// Gets or sets the gender2.
        /// </summary>
        /// <value>
        /// The gender2.
        /// </value>
        [FormPDFControls("rdoGndr2")]
        public string Gender2 { get; set; }

        /// <summary>
        /// Gets or sets the date ofcall jam cordinator.
        /// </summary>
        /// <value>
        /// The date ofcall jam cordinator.
        /// </value>
        [FormPDFControls("txtDatecaljam")]
        public string DateofCallJamCordinator { get; set; }

        /// <summary>
        /// Gets or sets the time ofcall jam cordinator.
        /// </summary>
        /// <value>
        /// The time ofcall jam cordinator.
        /// </value>
        [FormPDFControls("txtTimecaljam")]
        public string TimeofCallJamCordinator { get; set; }

        /// <summary>
        /// Gets or sets the date ofanacall.
        /// </summary>
        /// <value>
        /// The date ofanacall.
        /// </value>
        [FormPDFControls("txtDatecalana")]
        public string DateofANACall { get; set; }

        /// <summary>
        /// Gets or sets the start timeof anacall.
        /// </summary>
        /// <value>
        /// The start timeof anacall.
        /// </value>
        [FormPDFControls("txtTimecalana")]
        public string StartTimeofANACall { get; set; }

        /// <summary>
        /// Gets or sets the end timeof anacall.
        /// </summary>
        /// <value>
        /// The end timeof anacall.
        /// </value>
        [FormPDFControls("txtJamcontctng")]
        public string EndTimeofANACall { get; set; }

        /// <summary>
        /// Gets or sets the nature ofproblem.
        /// </summary>
        /// <value>
        /// The nature ofproblem.
        /// </value>
        [FormPDFControls("rdnop")]
        public string NatureofProblem { get; set; }

        /// <summary>
        /// Gets or sets the reason for problem.
        /// </summary>
        /// <value>
        /// The reason for problem.
        /// </value>
        [FormPDFControls("rdrop")]
        public string ReasonForProblem { get; set; }

        /// <summary>
        /// Gets or sets the nature ofproblem other text.
        /// </summary>
        /// <value>
        /// The nature ofproblem other text.
        /// </value>
        [FormPDFControls("txtOthrana")]
        public string NatureofProblemOtherText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is tube inserted].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is tube inserted]; otherwise, <c>false</c>.
        /// </value>
        [FormPDFControls("rdoDoesptntentrostmy")]
        public string IsTubeInserted { get; set; }

        /// <summary>
        /// Gets or sets the date tube inserted.
        /// </summary>
        /// <value>
        /// The date tube inserted.
        /// </value>
        [FormPDFControls("txtDatetubinsrtd")]
        public string DateTubeInserted { get; set; }

        /// <summary>
        /// Gets or sets the red flag advise.
        /// </summary>
        /// <value>
        /// The red flag advise.
        /// </value>
        [FormPDFControls("rdoFlagadvgvn")]
        public string RedFlagAdvise { get; set; }

        /// <summary>
        /// Gets or sets the whoadvised by yes.
        /// </summary>
        /// <value>
        /// The whoadvised by yes.
        /// </value>
        [FormPDFControls("txtYeswhoadv")]
        public string WhoadvisedByYes { get; set; }

        /// <summary>
        /// Gets or sets the whoadvised by no.
        /// </summary>
        /// <value>
        /// The whoadvised by no.
        /// </value>
        [FormPDFControls("txtNoadviseana")]
        public string WhoadvisedByNo { get; set; }

        /// <summary>
        /// Gets or sets the CHK advise no.
        /// </summary>
        /// <value>
        /// The CHK advise no.
        /// </value>
        [FormPDFControls("chkNoadvseana")]
        public string ChkAdviseNo { get; set; }

        /// <summary>
        /// Gets or sets the phone call out come.
        /// </summary>
        /// <value>
        /// The phone call out come.
        /// </value>
        [FormPDFControls("rdoutcome")]
        public string PhoneCallOutCome { get; set; }

        /// <summary>
        /// Gets or sets the phone call out come text.
        /// </summary>
        /// <value>
        /// The phone call out come text.
        /// </value>
        [FormPDFControls("txtoutcomeothercomments")]
        public string PhoneCallOutComeText { get; set; }

        /// <summary>
        /// Gets or sets the out come detail.
        /// </summary>
        /// <value>
        /// The out come detail.
        /// </value>
        [FormPDFControls("txtoutcomedetail")]
        public string OutComeDetail { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hospital prevented.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is hospital prevented; otherwise, <c>false</c>.
        /// </value>
        [FormPDFControls("chkHospitlrefrlprev")]
        public string IsHospitalPrevented { get; set; }

        /// <summary>
        /// Gets or sets the date ofdischarge.
        /// </summary>
        /// <value>
        /// The date ofdischarge.
        /// </value>
        [FormPDFControls("txtEntrdatdisch")]
        public string DateofDischarge { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is30 days discharge].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is30 days discharge]; otherwise, <c>false</c>.
        /// </value>
        [FormPDFControls("chkCaltknwithin30days")]
        public string Is30DaysDischarge { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is bankholidayorweek end].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is bankholidayorweek end]; otherwise, <c>false</c>.
        /// </value>
        [FormPDFControls("chkCaltknfriday")]
        public string IsBankholidayorweekEnd { get; set; }

        /// <summary>
        /// Gets or sets the followup.
        /// </summary>
        /// <value>
        /// The followup.
        /// </value>
        [FormPDFControls("rdphonecallorvisit")]
        public string Followup { get; set; }

        /// <summary>
        /// Gets or sets the receivingana.
        /// </summary>
        /// <value>
        /// The receivingana.
        /// </value>
        [FormPDFControls("txtreceivingananame")]
        public string Receivingana { get; set; }

        /// <summary>
        /// Gets or sets the ana additional comments.
        /// </summary>
        /// <value>
        /// The ana additional comments.
        /// </value>
        [FormPDFControls("txtadditionalcomments")]
        public string ANAAdditionalComments { get; set; }

        /// <summary>
        /// Gets or sets the name of the ana print.
        /// </summary>
        /// <value>
        /// The name of the ana print.
        /// </value>
        [FormPDFControls("txtanaprintname")]
        public string ANAPrintName { get; set; }

        /// <summary>
        /// Gets or sets the name of the ana print1.
        /// </summary>
        /// <value>
        /// The name of the ana print1.
        /// </value>
        [FormPDFControls("txtanaprintname1")]
        public string ANAPrintName1 { get; set; }

        /// <summary>
        /// Gets or sets the ana signature1.
        /// </summary>
        /// <value>
        /// The ana signature1.
        /// </value>
        [FormPDFControls("btnsignature1")]
        public byte[] ANASignature1 { get; set; }

        /// <summary>
        /// Gets or sets the ana signature.
        /// </summary>
        /// <value>
        /// The ana signature.
        /// </value>
        [FormPDFControls("btnsignature")]
        public byte[] ANASignature { get; set; }

        /// <summary>
        /// Gets or sets the signed date.
        /// </summary>
        /// <value>
        /// The signed date.
        /// </value>
        [FormPDFControls("txtprintdate")]
        public string SignedDate { get; set; }

        /// <summary>
        /// Gets or sets the signed time.
        /// </summary>
        /// <value>
        /// The signed time.
        /// </value>
        [FormPDFControls("txtprinttime")]
        public string SignedTime { get; set; }

        /// <summary>
        /// Gets or sets the signed date1.
        /// </summary>
        /// <value>
        /// The signed date1.
        /// </value>
        [FormPDFControls("txtprintdate1")]
        public string SignedDate1 { get; set; }

        /// <summary>
        /// Gets or sets the signed time1.
        /// </summary>
        /// <value>
        /// The signed time1.
        /// </value>
        [FormPDFControls("txtprinttime1")]
        public string SignedTime1 { get; set; }

        /// <summary>
        /// Gets or sets the ana followup.
        /// </summary>
        /// <value>
        /// The ana followup.
        /// </value>
        [FormPDFControls("rdfollowupactivity")]
        public string ANAFollowup { get; set; }

        /// <summary>
        /// Gets or sets the ana followup out come.
        /// </summary>
        /// <value>
        /// The ana followup out come.
        /// </value>
        [FormPDFControls("rdfollowupoutcome")]
        public string ANAFollowupOutCome { get; set; }

        /// <summary>
        /// Gets or sets the date visit booked.
        /// </summary>
        /// <value>
        /// The date visit booked.
        /// </value>
        [FormPDFControls("txtvisitbooked")]
        public string DateVisitBooked { get; set; }

        /// <summary>
        /// Gets or sets the ana followup out come other details.
        /// </summary>
        /// <value>
        /// The ana followup out come other details.
        /// </value>
        [FormPDFControls("txtfollowupcomeotherdetails")]
        public string ANAFollowupOutComeOtherDetails { get; set; }

        /// <summary>
        /// Gets or sets the ANA followup out come trustorhcp.
        /// </summary>
        /// <value>
        /// The ANA followup out come trustorhcp.
        /// </value>
        [FormPDFControls("txtreferredtrust")]
        public string ANAFollowupOutComeTrustorhcp { get; set; }

        /// <summary>
        /// Gets or sets the ana followup date.
        /// </summary>
        /// <value>
        /// The ana followup date.
        /// </value>
        [FormPDFControls("txtfollowupdate")]
        public string ANAFollowupDate { get; set; }

        /// <summary>
        /// Gets or sets the ana followup time.
        /// </summary>
        /// <value>
        /// The ana followup time.
        /// </value>
        [FormPDFControls("txtfollowuptime")]
        public string ANAFollowupTime { get; set; }

        /// <summary>
        /// Gets or sets the ana additional comments1.
        /// </summary>
        /// <value>
        /// The ana additional comments1.
        /// </value>
        [FormPDFControls("txtadditionalcomments1")]
        public string ANAAdditionalComments1 { get; set; }
    }
}

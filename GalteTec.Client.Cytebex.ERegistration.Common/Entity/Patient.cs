/*
 * Holds one patient's registration record as flat settable properties, grouped into details,
 * address, carer, GP, HCP and trust, submission, discharge, clinical profiling and products. The
 * read-only properties rebuild display text from these on every read and store nothing. The
 * exception is PatientHospitalNumberFormatted, whose private field keeps an override that beats
 * the computed form. Address texts are joined by UtilityHelper.ConvertListToCommaDelimited in the
 * order lines, town, postcode. Value types left unset keep their defaults, so non-nullable
 * DateTime fields read DateTime.MinValue and bool fields false.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for a registered patient. Serializable, because it is cached and written to
    /// the CRM call log as XML.
    /// </summary>
    [Serializable]
    public class Patient : EntityBase
    {
        #region Class Members

        /// <summary>
        /// Override for PatientHospitalNumberFormatted; it is null until that setter runs, and
        /// while it is null or empty the getter computes the text from PatientHospitalNumber
        /// instead.
        /// </summary>
        string patientHospitalNumberFormatted = null;

        #endregion

        #region Patient details

        /// <summary>
        /// Stored as text like the other ids here; nothing in this class checks its form or
        /// uniqueness.
        /// </summary>
        public string PatientId { get; set; }
        public string PatientAutoNumber { get; set; }
        public string CrmReference { get; set; }
        public string SalutationCrmReference { get; set; }
        public string SalutationDescription { get; set; }
        public string SalutationId { get; set; }
        /// <summary>
        /// Must hold at least one character when NameWithInitial is read, because that getter takes
        /// Substring(0, 1). Name has no such need: a null FirstName with "Lee" gives " Lee", with a
        /// leading space.
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Used as it stands by Name and NameWithInitial; a null LastName leaves a trailing space
        /// in Name, so "Ann" with null gives "Ann ".
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// First and last name with one space between them, as User.Name builds it.
        /// </summary>
        public string Name { get { return FirstName + " " + LastName; } }
        /// <summary>
        /// Initial of the first name, a dot and the last name: "Ann" with "Lee" gives "A.Lee". As in
        /// User, an empty FirstName throws.
        /// </summary>
        public string NameWithInitial { get { return FirstName.Substring(0, 1) + "." + LastName; } }
        /// <summary>
        /// Non-nullable, so a birth date left unset reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// Stored on its own; nothing in this class recomputes it from DateOfBirth, so the two
        /// agree only if both are set together.
        /// </summary>
        public int Age { get; set; }
        /// <summary>
        /// GenderDescription maps only the exact, case-sensitive codes "M" and "F"; "m", "Male" or
        /// null all give the empty string.
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// "Male" for M, "Female" for F, otherwise "".
        /// </summary>
        public string GenderDescription { get { return Gender == "M" ? "Male" : Gender == "F" ? "Female" : ""; } }
        /// <summary>
        /// AdultPaediatricDescription matches exactly and case-sensitively: "A" and "P" map, while
        /// "a" or null fall through to "".
        /// </summary>
        public string AdultPaediatric { get; set; }
        /// <summary>
        /// "Adult" for A, "Paediatric" for P, otherwise "".
        /// </summary>
        public string AdultPaediatricDescription { get { return AdultPaediatric == "A" ? "Adult" : AdultPaediatric == "P" ? "Paediatric" : ""; } }
        /// <summary>
        /// Raw number as stored; PatientHospitalNumberFormatted reads it and never writes back, so
        /// display spacing does not reach this value.
        /// </summary>
        public string PatientHospitalNumber { get; set; }
        /// <summary>
        /// A value set here (e.g. from the search index) wins. Otherwise a 10-digit number of the new
        /// NHS style is grouped 3-3-4 ("943 476 5919") and any other number is returned as it is.
        /// </summary>
        public string PatientHospitalNumberFormatted
        {
            // Three steps in order: an explicit override, then grouping, then the raw value. The
            // override is checked first so that a value set from elsewhere is not spaced again.
            get
            {
                if (!string.IsNullOrEmpty(patientHospitalNumberFormatted))
                    return patientHospitalNumberFormatted;
                // Grouping needs the flag, a non-null value and a length of exactly ten, tested in
                // that order so Length is never read on null. Any ten characters are grouped; nine
                // or eleven pass through unchanged. Substring(6) takes the last four, so
                // "9434765919" splits into "943", "476" and "5919".
                if (IsNewNhsNumberSupported && PatientHospitalNumber != null && PatientHospitalNumber.Length == 10)
                    return PatientHospitalNumber.Substring(0, 3) + " " + PatientHospitalNumber.Substring(3, 3) + " " + PatientHospitalNumber.Substring(6);
                // Fallback when neither rule applies; this is null when PatientHospitalNumber is
                // null and no override is set.
                return PatientHospitalNumber;
            }
            // Stores only the override; assigning null or "" brings back the computed form on the
            // next read.
            set { patientHospitalNumberFormatted = value; }
        }
        /// <summary>
        /// Defaults to false, so a ten-character number is shown ungrouped unless this is set
        /// before PatientHospitalNumberFormatted is read.
        /// </summary>
        public bool IsNewNhsNumberSupported { get; set; }
        public string PatientTypeDescription { get; set; }
        public string PatientTypeId { get; set; }
        public string PatientTypeShortcode { get; set; }
        public string PatientStatusCrmReference { get; set; }
        public string PatientStatusDescription { get; set; }
        public string PatientStatusId { get; set; }
        public string PatientStatusShortcode { get; set; }
        public bool IsH2HPatient { get; set; }
        public string H2HPatientType { get; set; }
        public string EmailAddress { get; set; }
        public string ContactNumber { get; set; }
        public string MobileNumber { get; set; }
        /// <summary>
        /// These flags are stored independently of EmailAddress and MobileNumber; nothing here
        /// requires an address or number when a flag is true.
        /// </summary>
        public bool IsContactableByEmail { get; set; }
        public bool IsContactableBySms { get; set; }
        public string ContactMethodCrmReference { get; set; }
        public string ContactMethodDescription { get; set; }
        public string ContactMethodId { get; set; }
        public string PrefferedLanguageCrmReference { get; set; }
        public string PrefferedLanguageDescription { get; set; }
        public string PrefferedLanguageId { get; set; }
        public string ConsentObtainedCrmReference { get; set; }
        public string ConsentObtainedDescription { get; set; }
        public string ConsentObtainedId { get; set; }
        /// <summary>
        /// Stored alongside the ConsentObtained lookup fields and PatientConsentNotObtainedReason;
        /// this class does not keep the flag and the reason consistent.
        /// </summary>
        public bool IsConsentObtained { get; set; }
        public string PatientConsentNotObtainedReason { get; set; }
        public string WelcomePackCrmReference { get; set; }
        public string WelcomePackPreferDesc { get; set; }
        public string WelcomePackPreferShortCode { get; set; }
        public string WelcomePackPreferenceId { get; set; }
        public string FeedingMethod { get; set; }
        public string Comments { get; set; }
        public string Notes { get; set; }
        public string NotesId { get; set; }
        public bool IsLegalHold { get; set; }
        public bool IsNewRegistration { get; set; }
        /// <summary>
        /// Nullable, so an active patient has no date at all, rather than the DateTime.MinValue
        /// that the non-nullable dates here would hold.
        /// </summary>
        public DateTime? DateInactive { get; set; }
        /// <summary>
        /// "dd/MM/yyyy", or "&amp;nbsp;" for grids when the patient is active.
        /// </summary>
        public string DateInactiveText { get { return DateInactive.HasValue ? DateInactive.Value.ToString("dd/MM/yyyy") : "&nbsp;"; } }

        #endregion

        #region Address

        public string AddressCountryCrmReference { get; set; }
        public string AddressCountryDescription { get; set; }
        public string AddressCountryId { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        /// <summary>
        /// Source for AddressPostcodeInner, AddressPostcodeOuter and the last part of
        /// PatientAddress. Both halves split on the single space character only, not on other
        /// whitespace.
        /// </summary>
        public string AddressPostcode { get; set; }
        /// <summary>
        /// Second space-separated part of AddressPostcode: "AB1 2CD" gives "2CD"; "" without a space.
        /// </summary>
        public string AddressPostcodeInner
        {
            get
            {
                // Splits on each single space, so extra spaces make empty parts: "AB1  2CD" splits
                // into "AB1", "" and "2CD", and element 1 is "". Any third part is dropped.
                if (!string.IsNullOrEmpty(AddressPostcode) && AddressPostcode.Split(' ').Length > 1)
                    return AddressPostcode.Split(' ')[1];
                // Returns an empty string rather than null, so the result can be concatenated
                // without a null check.
                return "";
            }
        }
        /// <summary>
        /// First space-separated part of AddressPostcode: "AB1 2CD" gives "AB1"; "" when empty.
        /// </summary>
        public string AddressPostcodeOuter
        {
            get
            {
                // For any non-empty text Split returns at least one element, so in effect this
                // tests only for null or empty; a postcode without a space, such as "AB12CD",
                // comes back whole.
                if (!string.IsNullOrEmpty(AddressPostcode) && AddressPostcode.Split(' ').Length > 0)
                    return AddressPostcode.Split(' ')[0];
                // Reached only when AddressPostcode is null or empty.
                return "";
            }
        }
        public string AddressTown { get; set; }
        /// <summary>
        /// Home address lines, town and postcode joined by commas.
        /// </summary>
        public string PatientAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string> { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }, true); } }
        /// <summary>
        /// Addresses by PatientAddressId; left out of the XML log.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, PatientAddress> Addresses = new Dictionary<string, PatientAddress>();

        #endregion

        #region Carer

        public string CarerName { get; set; }
        public string CarerTelephoneNumber { get; set; }
        public string CarerTypeCrmReference { get; set; }
        public string CarerTypeDescription { get; set; }
        public string CarerTypeId { get; set; }

        #endregion

        #region GP

        /// <summary>
        /// GP address lines, town and postcode joined by commas, as GP.GPAddress.
        /// </summary>
        public string GPAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string> { GPAddressLine1, GPAddressLine2, GPAddressLine3, GPAddressTown, GPAddressPostcode }, true); } }
        public string GPAddressLine1 { get; set; }
        public string GPAddressLine2 { get; set; }
        public string GPAddressLine3 { get; set; }
        public string GPAddressPostcode { get; set; }
        public string GPAddressTown { get; set; }
        public string GPContactCrmReference { get; set; }
        public string GPContactFirstName { get; set; }
        public string GPContactId { get; set; }
        public string GPContactLastName { get; set; }
        public string GPCrmReference { get; set; }
        public string GPEmailAddress { get; set; }
        public string GPId { get; set; }
        public string GPName { get; set; }
        public string GPPractice { get; set; }
        public string GPTelephoneNumber { get; set; }

        #endregion

        #region HCP and trust

        /// <summary>
        /// HcpName joins HcpFirstName and HcpLastName with one space; when both are null it is a
        /// single space, not empty.
        /// </summary>
        public string HcpCrmReference { get; set; }
        public string HcpFirstName { get; set; }
        public string HcpId { get; set; }
        public string HcpLastName { get; set; }
        /// <summary>
        /// First and last name of the managing HCP.
        /// </summary>
        public string HcpName { get { return HcpFirstName + " " + HcpLastName; } }
        /// <summary>
        /// The flag, the date and the deleting user are set independently; DateHcpDeleted is
        /// non-nullable and reads DateTime.MinValue when no date was set.
        /// </summary>
        public bool IsHcpDeleted { get; set; }
        public DateTime DateHcpDeleted { get; set; }
        public string DeletedByHcp { get; set; }
        public string TrustAddressLine1 { get; set; }
        public string TrustAddressLine2 { get; set; }
        public string TrustAddressLine3 { get; set; }
        public string TrustAddressPostcode { get; set; }
        public string TrustAddressTown { get; set; }
        public string TrustCrmReference { get; set; }
        public string TrustId { get; set; }
        public string TrustName { get; set; }

        #endregion

        #region Submission

        public string PatientSubmissionBy { get; set; }
        public string PatientSubmissionByCrmReference { get; set; }
        public string PatientSubmissionByFirstName { get; set; }
        public string PatientSubmissionByLastName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue;
        /// PatientSubmissionStatusDescriptionWithDate treats that value as no date.
        /// </summary>
        public DateTime PatientSubmissionDateTimeAccepted { get; set; }
        /// <summary>
        /// The only nullable submission date; it is used for every shortcode other than ACTIVE and
        /// REJECTED, including a null shortcode.
        /// </summary>
        public DateTime? PatientSubmissionDateTimeIssued { get; set; }
        /// <summary>
        /// Chosen only when the shortcode equals REJECTED; as with the accepted date, MinValue
        /// counts as missing.
        /// </summary>
        public DateTime PatientSubmissionDateTimeRejected { get; set; }
        public string PatientSubmissionRejectionReason { get; set; }
        /// <summary>
        /// Starts the WithDate text as it stands; a null description leaves only a space and the
        /// date, such as " 05/03/2024".
        /// </summary>
        public string PatientSubmissionStatusDescription { get; set; }
        /// <summary>
        /// The submission status with the date that belongs to it: accepted for ACTIVE, rejected
        /// for REJECTED, otherwise issued, e.g. "Submitted 05/03/2024". No date is added when there is none.
        /// </summary>
        public string PatientSubmissionStatusDescriptionWithDate
        {
            get
            {
                // The conditional's type is DateTime?, so the two non-nullable dates are lifted
                // and always have a value. String == is ordinal and case-sensitive, so a shortcode
                // of "active" falls through to the issued date.
                DateTime? date = PatientSubmissionStatusShortcode == EnumPatientSubmissionStatus.ACTIVE.ToString() ? PatientSubmissionDateTimeAccepted
                    : PatientSubmissionStatusShortcode == EnumPatientSubmissionStatus.REJECTED.ToString() ? PatientSubmissionDateTimeRejected
                    : PatientSubmissionDateTimeIssued;
                // MinValue is filtered as well as null because the lifted accepted and rejected
                // dates always have a value. For example, shortcode "REJECTED", description
                // "Rejected" and a rejected date of 5 March 2024 give "Rejected 05/03/2024"; with
                // that date unset, only "Rejected" remains. The "/" in the format takes the
                // current culture's date separator.
                return PatientSubmissionStatusDescription + (date.HasValue && date.Value != DateTime.MinValue ? " " + date.Value.ToString("dd/MM/yyyy") : "");
            }
        }
        public string PatientSubmissionStatusId { get; set; }
        public int PatientSubmissionStatusSequenceOrder { get; set; }
        /// <summary>
        /// Compared with the names of EnumPatientSubmissionStatus.ACTIVE and REJECTED to pick which
        /// date the WithDate text shows.
        /// </summary>
        public string PatientSubmissionStatusShortcode { get; set; }
        public string CurrentRegimentId { get; set; }
        public bool IsHasPendingRegiment { get; set; }
        public string LastRegimentId { get; set; }

        #endregion

        #region Discharge

        /// <summary>
        /// DischargeANAName joins the first and last names with one space, so null parts leave
        /// stray spaces.
        /// </summary>
        public string DischargeANACrmReference { get; set; }
        public string DischargeANAFirstName { get; set; }
        public string DischargeANAId { get; set; }
        public string DischargeANALastName { get; set; }
        /// <summary>
        /// First and last name of the discharge ANA.
        /// </summary>
        public string DischargeANAName { get { return DischargeANAFirstName + " " + DischargeANALastName; } }
        public string DischargeAncillaryInvoiceNumber { get; set; }
        public string DischargeAncillarySoldToAddressLine1 { get; set; }
        public string DischargeAncillarySoldToAddressLine2 { get; set; }
        public string DischargeAncillarySoldToAddressLine3 { get; set; }
        public string DischargeAncillarySoldToAddressPostcode { get; set; }
        public string DischargeAncillarySoldToAddressTown { get; set; }
        public string DischargeAncillarySoldToCrmReference { get; set; }
        public string DischargeAncillarySoldToCytebexAccountNumber { get; set; }
        public string DischargeAncillarySoldToId { get; set; }
        public string DischargeAncillarySoldToOrganisationName { get; set; }
        /// <summary>
        /// Nullable, so a missing day count stays distinct from zero days.
        /// </summary>
        public int? DischargeDaysFeedTTO { get; set; }
        public int? DischargeDaysPlasticTTO { get; set; }
        public string DischargeDeliveryInstructions { get; set; }
        public string DischargeDeliveryOptionCrmReference { get; set; }
        public string DischargeDeliveryOptionDescription { get; set; }
        public string DischargeDeliveryOptionId { get; set; }
        public string DischargeDispensingOptionCrmReference { get; set; }
        public string DischargeDispensingOptionDescription { get; set; }
        public string DischargeDispensingOptionId { get; set; }
        public string DischargeFeedInvoiceNumber { get; set; }
        public string DischargeFeedSoldToAddressLine1 { get; set; }
        public string DischargeFeedSoldToAddressLine2 { get; set; }
        public string DischargeFeedSoldToAddressLine3 { get; set; }
        public string DischargeFeedSoldToAddressPostcode { get; set; }
        public string DischargeFeedSoldToAddressTown { get; set; }
        public string DischargeFeedSoldToCrmReference { get; set; }
        public string DischargeFeedSoldToCytebexAccountNumber { get; set; }
        public string DischargeFeedSoldToId { get; set; }
        public string DischargeFeedSoldToOrganisationName { get; set; }
        /// <summary>
        /// Three-state flags that are true, false, or null when no answer is set;
        /// DischargeIsVatExemption, by contrast, is a plain bool that defaults to false.
        /// </summary>
        public bool? DischargeIsBudgetHolderAgreedToPay { get; set; }
        public bool? DischargeIsRequestedPrescriptionFromGP { get; set; }
        public bool DischargeIsVatExemption { get; set; }
        public string DischargeNonInventoryProducts { get; set; }
        public string DischargePlasticsInvoiceNumber { get; set; }
        public string DischargePlasticsSoldToAddressLine1 { get; set; }
        public string DischargePlasticsSoldToAddressLine2 { get; set; }
        public string DischargePlasticsSoldToAddressLine3 { get; set; }
        public string DischargePlasticsSoldToAddressPostcode { get; set; }
        public string DischargePlasticsSoldToAddressTown { get; set; }
        public string DischargePlasticsSoldToCrmReference { get; set; }
        public string DischargePlasticsSoldToCytebexAccountNumber { get; set; }
        public string DischargePlasticsSoldToId { get; set; }
        public string DischargePlasticsSoldToOrganisationName { get; set; }
        public string DischargeReceivingHcpCrmReference { get; set; }
        public string DischargeReceivingHcpFirstName { get; set; }
        public string DischargeReceivingHcpId { get; set; }
        public string DischargeReceivingHcpLastName { get; set; }
        /// <summary>
        /// First and last name of the receiving HCP.
        /// </summary>
        public string DischargeReceivingHcpName { get { return DischargeReceivingHcpFirstName + " " + DischargeReceivingHcpLastName; } }
        /// <summary>
        /// Receiving trust address joined by commas.
        /// </summary>
        public string DischargeReceivingTrustAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string> { DischargeReceivingTrustAddressLine1, DischargeReceivingTrustAddressLine2, DischargeReceivingTrustAddressLine3, DischargeReceivingTrustAddressTown, DischargeReceivingTrustAddressPostcode }, true); } }
        public string DischargeReceivingTrustAddressLine1 { get; set; }
        public string DischargeReceivingTrustAddressLine2 { get; set; }
        public string DischargeReceivingTrustAddressLine3 { get; set; }
        public string DischargeReceivingTrustAddressPostcode { get; set; }
        public string DischargeReceivingTrustAddressTown { get; set; }
        public string DischargeReceivingTrustCrmReference { get; set; }
        public string DischargeReceivingTrustId { get; set; }
        public string DischargeReceivingTrustName { get; set; }
        public string DischargeReferringHcpCrmReference { get; set; }
        public string DischargeReferringHcpFirstName { get; set; }
        public string DischargeReferringHcpId { get; set; }
        public string DischargeReferringHcpLastName { get; set; }
        /// <summary>
        /// First and last name of the referring HCP.
        /// </summary>
        public string DischargeReferringHcpName { get { return DischargeReferringHcpFirstName + " " + DischargeReferringHcpLastName; } }
        /// <summary>
        /// Referring hospital address joined by commas.
        /// </summary>
        public string DischargeReferringHospitalAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string> { DischargeReferringHospitalAddressLine1, DischargeReferringHospitalAddressLine2, DischargeReferringHospitalAddressLine3, DischargeReferringHospitalAddressTown, DischargeReferringHospitalAddressPostcode }, true); } }
        public string DischargeReferringHospitalAddressLine1 { get; set; }
        public string DischargeReferringHospitalAddressLine2 { get; set; }
        public string DischargeReferringHospitalAddressLine3 { get; set; }
        public string DischargeReferringHospitalAddressPostcode { get; set; }
        public string DischargeReferringHospitalAddressTown { get; set; }
        public string DischargeReferringHospitalCrmReference { get; set; }
        public string DischargeReferringHospitalId { get; set; }
        public string DischargeReferringHospitalName { get; set; }
        /// <summary>
        /// Referring trust address joined by commas.
        /// </summary>
        public string DischargeReferringTrustAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string> { DischargeReferringTrustAddressLine1, DischargeReferringTrustAddressLine2, DischargeReferringTrustAddressLine3, DischargeReferringTrustAddressTown, DischargeReferringTrustAddressPostcode }, true); } }
        public string DischargeReferringTrustAddressLine1 { get; set; }
        public string DischargeReferringTrustAddressLine2 { get; set; }
        public string DischargeReferringTrustAddressLine3 { get; set; }
        public string DischargeReferringTrustAddressPostcode { get; set; }
        public string DischargeReferringTrustAddressTown { get; set; }
        public string DischargeReferringTrustCrmReference { get; set; }
        public string DischargeReferringTrustId { get; set; }
        public string DischargeReferringTrustName { get; set; }
        /// <summary>
        /// Nullable, unlike the clinical dates below, so a missing registration date is null rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? DischargeRegistrationDate { get; set; }
        /// <summary>
        /// "dd/MM/yyyy", or "&amp;nbsp;" for grids when there is no date (the Excel export strips it).
        /// </summary>
        public string DischargeRegistrationDateText { get { return DischargeRegistrationDate.HasValue ? DischargeRegistrationDate.Value.ToString("dd/MM/yyyy") : "&nbsp;"; } }

        #endregion

        #region Clinical and case profiling

        /// <summary>
        /// BMI, height and the weight fields are held as text. This class neither parses nor
        /// converts them, so the kilogram and pound/ounce values are not kept in step.
        /// </summary>
        public string CPBMI { get; set; }
        /// <summary>
        /// The CP contact, start and end dates are non-nullable and read DateTime.MinValue when
        /// unset; nothing here orders start before end.
        /// </summary>
        public DateTime CPContactDate { get; set; }
        public DateTime CPEndDate { get; set; }
        public string CPHealthCareSupportWorker { get; set; }
        public string CPHeight { get; set; }
        public string CPLocationSeenId { get; set; }
        public string CPLocationSeenName { get; set; }
        public string CPOutcomeStatusId { get; set; }
        public string CPOutcomeStatusName { get; set; }
        public string CPPharmacyAddressLine1 { get; set; }
        public string CPPharmacyAddressLine2 { get; set; }
        public string CPPharmacyAddressLine3 { get; set; }
        public string CPPharmacyAddressPostCode { get; set; }
        public string CPPharmacyAddressTown { get; set; }
        public string CPPharmacyId { get; set; }
        public string CPPharmacyPractice { get; set; }
        public DateTime CPStartDate { get; set; }
        public string CPTherapist { get; set; }
        public string CPWeightKg { get; set; }
        public string CPWeightOunce { get; set; }
        public string CPWeightPound { get; set; }
        public string CPWeightUnit { get; set; }
        /// <summary>
        /// Each lookup is stored as an id with its display name; the name is not resolved from the
        /// id in this class.
        /// </summary>
        public string ACBSIndicatorId { get; set; }
        public string ACBSIndicatorName { get; set; }
        public string ClinicalTeamId { get; set; }
        public string ClinicalTeamName { get; set; }
        public string DiagnosisCategoryId { get; set; }
        public string DiagnosisCategoryName { get; set; }
        public string FeedAdministrationId { get; set; }
        public string FeedAdministrationName { get; set; }
        public string PatientAreaId { get; set; }
        public string PatientAreaName { get; set; }
        public string ReasonForStoppingId { get; set; }
        public string ReasonForStoppingName { get; set; }
        public string ReferringHealthBoardId { get; set; }
        public string ReferringHealthBoardName { get; set; }
        public string TubeTypeId { get; set; }
        public string TubeTypeName { get; set; }
        /// <summary>
        /// The HEF start and stop dates are non-nullable, read MinValue when unset, and are not
        /// checked against each other.
        /// </summary>
        public DateTime HEFStartDate { get; set; }
        public DateTime HEFStopDate { get; set; }
        public bool IsMeetPrescriberGuideline { get; set; }
        public string ReasonNotMeetingGuidline { get; set; }
        public bool IsSnapShot { get; set; }
        public bool IsTubeTypeChanges { get; set; }

        #endregion

        #region Products

        /// <summary>
        /// These counts are stored as given and are not computed from the Products dictionary, so
        /// they match it only if whatever fills the entity keeps them so.
        /// </summary>
        public int ProductCountFeed { get; set; }
        public int ProductCountPlastic { get; set; }
        public int PatientProductOnHold { get; set; }
        /// <summary>
        /// Products by PatientProductId; left out of the XML log.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, PatientProduct> Products = new Dictionary<string, PatientProduct>();

        #endregion

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. The Addresses and Products
        /// dictionaries come from their field initializers, so a new Patient starts with both empty
        /// rather than null.
        /// </summary>
        public Patient()
        {

        }
    }
}

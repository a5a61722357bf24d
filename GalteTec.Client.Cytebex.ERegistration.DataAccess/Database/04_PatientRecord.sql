-- Patient record: save, full detail, look-ups, registration submit, discharge and regiment
-- accept/reject, regiment get/search, eReg-specific data, searches, existence checks, delete/reinstate.

-- The patient with every look-up the detail readers take (PatientGetFullDetail, PatientRegimentGet,
-- PatientgetEregSpecificData). User names come back encrypted as stored; the C# decrypts them.
CREATE OR REPLACE VIEW vw_PatientDetail AS
SELECT p.PatientId, p.PatientAutoNumber, p.CrmReference, p.TrustId, p.HcpId, p.IsDeleted,
       p.AddressLine1, p.AddressLine2, p.AddressLine3, p.AddressTown, p.AddressPostcode, p.AddressCountryId,
       c.CrmReference AS AddressCountryCrmReference, c.CountryDescription AS AddressCountryDescription,
       p.CarerName, p.CarerTelephoneNumber,
       p.ContactMethodId, cm.CrmReference AS ContactMethodCrmReference, cm.ContactMethodDescription,
       p.PrefferedLanguageId, l.CrmReference AS PrefferedLanguageCrmReference, l.LanguageDescription AS PrefferedLanguageDescription,
       p.CarerTypeId, ct.CrmReference AS CarerTypeCrmReference, ct.CarerTypeDescription,
       p.Comments, p.PatientConsentNotObtainedReason,
       p.ConsentObtainedId, co.CrmReference AS ConsentObtainedCrmReference, co.ConsentObtainedDescription,
       p.DateOfBirth, fn_Int32(TIMESTAMPDIFF(YEAR, p.DateOfBirth, CURDATE())) AS Age,
       p.EmailAddress, p.FirstName, p.LastName, p.ContactNumber, p.MobileNumber, p.PatientHospitalNumber,
       p.IsConsentObtained, p.IsContactableByEmail, p.IsContactableBySms, p.IsNewNhsNumberSupported, p.IsNewRegistration,
       p.Gender, p.AdultPaediatric,
       p.GPContactId, gc.CrmReference AS GPContactCrmReference, gc.GPContactFirstName, gc.GPContactLastName,
       p.GPId, g.GPPractice, g.GPAddressLine1, g.GPAddressLine2, g.GPAddressLine3, g.GPAddressPostcode, g.GPAddressTown,
       g.CrmReference AS GPCrmReference, g.GPTelephoneNumber, g.GPEmailAddress,
       hu.CrmReference AS HcpCrmReference, hu.FirstName AS HcpFirstName, hu.LastName AS HcpLastName,
       p.PatientStatusId, ps.PatientStatusDescription, ps.PatientStatusShortcode, ps.CrmReference AS PatientStatusCrmReference,
       p.PatientSubmissionStatusId, pss.PatientSubmissionStatusDescription, pss.PatientSubmissionStatusShortcode,
       p.PatientTypeId, pt.PatientTypeDescription, pt.PatientTypeShortcode,
       p.SalutationId, s.SalutationDescription, s.CrmReference AS SalutationCrmReference,
       t.AddressLine1 AS TrustAddressLine1, t.AddressLine2 AS TrustAddressLine2, t.AddressLine3 AS TrustAddressLine3,
       t.AddressPostcode AS TrustAddressPostcode, t.AddressTown AS TrustAddressTown, t.CrmReference AS TrustCrmReference, t.TrustName,
       p.FeedingMethod,
       p.WelcomePackPreferenceId AS PackPreferenceId, wp.CrmReference AS PackPreferCrmRef,
       wp.PackPreferenceShortCode AS PackPreferShortCode, wp.PackPreferenceDescription AS PackPreferDesc,
       p.DischargeReferringTrustId, rft.AddressLine1 AS DischargeReferringTrustAddressLine1,
       rft.AddressLine2 AS DischargeReferringTrustAddressLine2, rft.AddressLine3 AS DischargeReferringTrustAddressLine3,
       rft.AddressPostcode AS DischargeReferringTrustAddressPostcode, rft.AddressTown AS DischargeReferringTrustAddressTown,
       rft.CrmReference AS DischargeReferringTrustCrmReference, rft.TrustName AS DischargeReferringTrustName,
       p.DischargeReceivingTrustId, rct.AddressLine1 AS DischargeReceivingTrustAddressLine1,
       rct.AddressLine2 AS DischargeReceivingTrustAddressLine2, rct.AddressLine3 AS DischargeReceivingTrustAddressLine3,
       rct.AddressPostcode AS DischargeReceivingTrustAddressPostcode, rct.AddressTown AS DischargeReceivingTrustAddressTown,
       rct.CrmReference AS DischargeReceivingTrustCrmReference, rct.TrustName AS DischargeReceivingTrustName,
       p.DischargeReceivingHcpId, rcu.FirstName AS DischargeReceivingHcpFirstName, rcu.LastName AS DischargeReceivingHcpLastName,
       rcu.CrmReference AS DischargeReceivingHcpCrmReference,
       p.DischargeReferringHcpId, rfu.FirstName AS DischargeReferringHcpFirstName, rfu.LastName AS DischargeReferringHcpLastName,
       rfu.CrmReference AS DischargeReferringHcpCrmReference,
       p.DischargeReferringHospitalId, h.AddressLine1 AS DischargeReferringHospitalAddressLine1,
       h.AddressLine2 AS DischargeReferringHospitalAddressLine2, h.AddressLine3 AS DischargeReferringHospitalAddressLine3,
       h.AddressPostcode AS DischargeReferringHospitalAddressPostcode, h.AddressTown AS DischargeReferringHospitalAddressTown,
       h.CrmReference AS DischargeReferringHospitalCrmReference, h.HospitalName AS DischargeReferringHospitalName,
       p.DischargeANAId, a.ANAFirstName AS DischargeANAFirstName, a.ANALastName AS DischargeANALastName,
       a.CrmReference AS DischargeANACrmReference,
       p.DischargeAncillarySoldToId, sa.AddressLine1 AS DischargeAncillarySoldToAddressLine1,
       sa.AddressLine2 AS DischargeAncillarySoldToAddressLine2, sa.AddressLine3 AS DischargeAncillarySoldToAddressLine3,
       sa.AddressPostcode AS DischargeAncillarySoldToAddressPostcode, sa.AddressTown AS DischargeAncillarySoldToAddressTown,
       sa.CrmReference AS DischargeAncillarySoldToCrmReference, sa.CytebexAccountNumber AS DischargeAncillarySoldToCytebexAccountNumber,
       sa.OrganisationName AS DischargeAncillarySoldToOrganisationName,
       p.DischargePlasticsSoldToId, sp.AddressLine1 AS DischargePlasticsSoldToAddressLine1,
       sp.AddressLine2 AS DischargePlasticsSoldToAddressLine2, sp.AddressLine3 AS DischargePlasticsSoldToAddressLine3,
       sp.AddressPostcode AS DischargePlasticsSoldToAddressPostcode, sp.AddressTown AS DischargePlasticsSoldToAddressTown,
       sp.CrmReference AS DischargePlasticsSoldToCrmReference, sp.CytebexAccountNumber AS DischargePlasticsSoldToCytebexAccountNumber,
       sp.OrganisationName AS DischargePlasticsSoldToOrganisationName,
       p.DischargeFeedSoldToId, sf.AddressLine1 AS DischargeFeedSoldToAddressLine1,
       sf.AddressLine2 AS DischargeFeedSoldToAddressLine2, sf.AddressLine3 AS DischargeFeedSoldToAddressLine3,
       sf.AddressPostcode AS DischargeFeedSoldToAddressPostcode, sf.AddressTown AS DischargeFeedSoldToAddressTown,
       sf.CrmReference AS DischargeFeedSoldToCrmReference, sf.CytebexAccountNumber AS DischargeFeedSoldToCytebexAccountNumber,
       sf.OrganisationName AS DischargeFeedSoldToOrganisationName,
       p.DischargeAncillaryInvoiceNumber, p.DischargeFeedInvoiceNumber, p.DischargePlasticsInvoiceNumber,
       p.DischargeDaysFeedTTO, p.DischargeDaysPlasticTTO,
       p.DischargeDeliveryOptionId, dlo.CrmReference AS DischargeDeliveryOptionCrmReference,
       dlo.DeliveryOptionDescription AS DischargeDeliveryOptionDescription,
       p.DischargeDispensingOptionId, dso.CrmReference AS DischargeDispensingOptionCrmReference,
       dso.DispensingOptionDescription AS DischargeDispensingOptionDescription,
       p.DischargeIsBudgetHolderAgreedToPay, p.DischargeIsRequestedPrescriptionFromGP, p.DischargeRegistrationDate,
       p.DischargeDeliveryInstructions, p.DischargeNonInventoryProducts, p.DischargeIsVatExemption,
       p.IsHasPendingRegiment, p.CurrentRegimentId, p.LastRegimentId,
       p.PatientSubmissionDateTimeAccepted, p.PatientSubmissionDateTimeIssued, p.PatientSubmissionDateTimeRejected,
       p.PatientSubmissionRejectionReason, p.PatientSubmissionBy, su.CrmReference AS PatientSubmissionByCrmReference,
       su.FirstName AS PatientSubmissionByFirstName, su.LastName AS PatientSubmissionByLastName,
       p.CreatedBy, p.ModifiedBy, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
       mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, p.DateCreated, p.DateModified,
       p.IsHcpDeleted, p.DateHcpDeleted, p.DateInactive, p.IsH2HPatient, p.H2HPatientType,
       p.ReferringHealthBoardId, rhb.ReferringHealthBoardName, p.ClinicalTeamId, ctm.ClinicalTeamName,
       p.TubeTypeId, tt.TubeTypeName, p.FeedAdministrationId, fa.FeedAdministrationName,
       p.ReasonForStoppingId, rfs.ReasonForStoppingName, p.DiagnosisCategoryId, dc.DiagnosisCategoryName,
       p.PatientAreaId, pa.PatientAreaName, p.HEFStartDate, p.HEFStopDate,
       p.ACBSIndicatorId, ai.ACBSIndicatorName, p.IsMeetPrescriberGuideline, p.ReasonNotMeetingGuidelines,
       p.CPPharmacyId, p.CPWeightUnit, p.CPWeightKg, p.CPWeightPound, p.CPWeightOunce, p.CPContactDate, p.CPHeight,
       p.CPBMI, p.CPHealthCareSupportWorker, p.CPTherapist, p.CPOutcomeStatusId, p.CPStartDate, p.CPEndDate,
       p.CPLocationSeenId, ph.PharmacyPractice AS CPPharmacyPractice, ph.PharmacyAddressLine1 AS CPPharmacyAddressLine1,
       ph.PharmacyAddressLine2 AS CPPharmacyAddressLine2, ph.PharmacyAddressLine3 AS CPPharmacyAddressLine3,
       ph.PharmacyAddressTown AS CPPharmacyAddressTown, ph.PharmacyAddressPostcode AS CPPharmacyAddressPostCode,
       os.OutcomeStatusName AS CPOutcomeStatusName, ls.LocationSeenName AS CPLocationSeenName, p.IsLegalHold
FROM Patient p
LEFT JOIN Country c ON c.CountryId = p.AddressCountryId
LEFT JOIN ContactMethod cm ON cm.ContactMethodId = p.ContactMethodId
LEFT JOIN Language l ON l.LanguageId = p.PrefferedLanguageId
LEFT JOIN CarerType ct ON ct.CarerTypeId = p.CarerTypeId
LEFT JOIN ConsentObtained co ON co.ConsentObtainedId = p.ConsentObtainedId
LEFT JOIN GPContact gc ON gc.GPContactId = p.GPContactId
LEFT JOIN GP g ON g.GPId = p.GPId
LEFT JOIN [User] hu ON hu.UserId = p.HcpId
LEFT JOIN PatientStatus ps ON ps.PatientStatusId = p.PatientStatusId
LEFT JOIN PatientSubmissionStatus pss ON pss.PatientSubmissionStatusId = p.PatientSubmissionStatusId
LEFT JOIN PatientType pt ON pt.PatientTypeId = p.PatientTypeId
LEFT JOIN Salutation s ON s.SalutationId = p.SalutationId
LEFT JOIN Trust t ON t.TrustId = p.TrustId
LEFT JOIN PatientWelPackPreference wp ON wp.PackPreferenceId = p.WelcomePackPreferenceId
LEFT JOIN Trust rft ON rft.TrustId = p.DischargeReferringTrustId
LEFT JOIN Trust rct ON rct.TrustId = p.DischargeReceivingTrustId
LEFT JOIN [User] rcu ON rcu.UserId = p.DischargeReceivingHcpId
LEFT JOIN [User] rfu ON rfu.UserId = p.DischargeReferringHcpId
LEFT JOIN Hospital h ON h.HospitalId = p.DischargeReferringHospitalId
LEFT JOIN ANA a ON a.ANAId = p.DischargeANAId
LEFT JOIN SoldTo sa ON sa.SoldToId = p.DischargeAncillarySoldToId
LEFT JOIN SoldTo sp ON sp.SoldToId = p.DischargePlasticsSoldToId
LEFT JOIN SoldTo sf ON sf.SoldToId = p.DischargeFeedSoldToId
LEFT JOIN DeliveryOption dlo ON dlo.DeliveryOptionId = p.DischargeDeliveryOptionId
LEFT JOIN DispensingOption dso ON dso.DispensingOptionId = p.DischargeDispensingOptionId
LEFT JOIN [User] su ON su.UserId = p.PatientSubmissionBy
LEFT JOIN [User] cu ON cu.UserId = p.CreatedBy
LEFT JOIN [User] mu ON mu.UserId = p.ModifiedBy
LEFT JOIN ReferringHealthBoard rhb ON rhb.ReferringHealthBoardId = p.ReferringHealthBoardId
LEFT JOIN ClinicalTeam ctm ON ctm.ClinicalTeamId = p.ClinicalTeamId
LEFT JOIN TubeType tt ON tt.TubeTypeId = p.TubeTypeId
LEFT JOIN FeedAdministration fa ON fa.FeedAdministrationId = p.FeedAdministrationId
LEFT JOIN ReasonForStopping rfs ON rfs.ReasonForStoppingId = p.ReasonForStoppingId
LEFT JOIN DiagnosisCategory dc ON dc.DiagnosisCategoryId = p.DiagnosisCategoryId
LEFT JOIN PatientArea pa ON pa.PatientAreaId = p.PatientAreaId
LEFT JOIN ACBSIndicator ai ON ai.ACBSIndicatorId = p.ACBSIndicatorId
LEFT JOIN Pharmacy ph ON ph.PharmacyId = p.CPPharmacyId
LEFT JOIN OutcomeStatus os ON os.OutcomeStatusId = p.CPOutcomeStatusId
LEFT JOIN LocationSeen ls ON ls.LocationSeenId = p.CPLocationSeenId;

-- The patients with their status and type names, as the searches list them (PatientSearch and friends).
CREATE OR REPLACE VIEW vw_PatientList AS
SELECT p.PatientId, p.CrmReference, p.FirstName, p.LastName, p.PatientHospitalNumber, p.DateOfBirth, p.Gender,
       p.AdultPaediatric, p.AddressLine1, p.AddressLine2, p.AddressLine3, p.AddressPostcode, p.ContactNumber,
       p.MobileNumber, p.EmailAddress, p.HcpId, p.DischargeReceivingHcpId, p.DischargeReceivingTrustId, p.TrustId,
       p.PatientStatusId, ps.PatientStatusDescription, p.PatientSubmissionStatusId, pss.PatientSubmissionStatusDescription,
       pss.PatientSubmissionStatusShortcode,
       fn_Int32(CASE pss.PatientSubmissionStatusShortcode WHEN 'SAVEDNOTSUBMITTED' THEN 1 WHEN 'NEW' THEN 2
                    WHEN 'SUBMITTED' THEN 3 WHEN 'REJECTED' THEN 4 WHEN 'TRANSFERINCOMPLETE' THEN 5
                    WHEN 'ACTIVE' THEN 6 WHEN 'INACTIVE' THEN 7 ELSE 8 END) AS PatientSubmissionStatusSequenceOrder,
       p.PatientTypeId, pt.PatientTypeDescription, pt.PatientTypeShortcode, p.IsNewNhsNumberSupported, p.IsNewRegistration,
       p.IsHcpDeleted, p.DateHcpDeleted, p.HcpDeletedBy, p.IsDeleted, p.DischargeIsVatExemption,
       p.PatientSubmissionDateTimeIssued, p.DateModified
FROM Patient p
LEFT JOIN PatientStatus ps ON ps.PatientStatusId = p.PatientStatusId
LEFT JOIN PatientSubmissionStatus pss ON pss.PatientSubmissionStatusId = p.PatientSubmissionStatusId
LEFT JOIN PatientType pt ON pt.PatientTypeId = p.PatientTypeId;

DELIMITER $$

-- Inserts (no id) or updates a patient. The hospital number (encrypted, upper-cased) may be used only
-- once: by another live patient of the same trust gives PatientWithSameNumberExistsInTrust (100), of
-- another trust PatientWithSameNumberExistsInSystem (101); an id with no live patient RecordNotFound.
-- A new patient starts as SAVEDNOTSUBMITTED unless a submission status is given.
CREATE OR REPLACE PROCEDURE PatientSave(IN PatientId CHAR(36), IN PatientTypeId CHAR(36), IN CarerName TEXT,
    IN CarerTelephoneNumber TEXT, IN CarerTypeId CHAR(36), IN Comments TEXT, IN ConsentObtainedId CHAR(36),
    IN PatientConsentNotObtainedReason TEXT, IN DateOfBirth DATETIME, IN EmailAddress TEXT, IN FirstName TEXT,
    IN Gender VARCHAR(50), IN AdultPaediatric VARCHAR(50), IN GPContactId CHAR(36), IN GPId CHAR(36),
    IN TrustId CHAR(36), IN HcpId CHAR(36), IN LastName TEXT, IN ContactNumber TEXT, IN MobileNumber TEXT,
    IN PatientHospitalNumber TEXT, IN AddressLine1 TEXT, IN AddressLine2 TEXT, IN AddressLine3 TEXT,
    IN AddressPostcode TEXT, IN AddressTown TEXT, IN AddressCountryId CHAR(36), IN PatientStatusId CHAR(36),
    IN IsContactableByEmail BOOLEAN, IN IsContactableBySms BOOLEAN, IN IsConsentObtained BOOLEAN,
    IN IsNewNhsNumberSupported BOOLEAN, IN PatientSubmissionStatusId CHAR(36), IN SalutationId CHAR(36),
    IN ContactMethodId CHAR(36), IN FeedingMethod VARCHAR(100), IN WelcomePackPreference CHAR(36),
    IN PrefferedLanguageId CHAR(36), IN DischargeReceivingHcpId CHAR(36), IN DischargeReferringHospitalId CHAR(36),
    IN DischargeReceivingTrustId CHAR(36), IN DischargeReferringHcpId CHAR(36), IN DischargeReferringTrustId CHAR(36),
    IN DischargeANAId CHAR(36), IN DischargeAncillarySoldToId CHAR(36), IN DischargeAncillaryInvoiceNumber VARCHAR(100),
    IN DischargeDaysFeedTTO INT, IN DischargeDaysPlasticTTO INT, IN DischargeDeliveryOptionId CHAR(36),
    IN DischargeDispensingOptionId CHAR(36), IN DischargeFeedSoldToId CHAR(36), IN DischargeFeedInvoiceNumber VARCHAR(100),
    IN DischargeIsBudgetHolderAgreedToPay BOOLEAN, IN DischargeIsRequestedPrescriptionFromGP BOOLEAN,
    IN DischargePlasticsSoldToId CHAR(36), IN DischargePlasticsInvoiceNumber VARCHAR(100),
    IN DischargeRegistrationDate DATETIME, IN DischargeDeliveryInstructions TEXT, IN DischargeNonInventoryProducts TEXT,
    IN DischargeIsVatExemption BOOLEAN, IN UserId CHAR(36), IN IsH2HPatient VARCHAR(10), IN H2HPatientType VARCHAR(100),
    IN IsTubeTypeChanges BOOLEAN, IN ReferringHealthBoardId CHAR(36), IN ClinicalTeamId CHAR(36), IN TubeTypeId CHAR(36),
    IN FeedAdministrationId CHAR(36), IN ReasonForStoppingId CHAR(36), IN DiagnosisCategoryId CHAR(36),
    IN PatientAreaId CHAR(36), IN HEFStartDate DATETIME, IN HEFStopDate DATETIME, IN ACBSIndicatorId CHAR(36),
    IN IsMeetPrescriberGuideline VARCHAR(10), IN ReasonNotMeetGuideline TEXT, IN IsSnapShot VARCHAR(10),
    IN CPPharmacyId CHAR(36), IN CPWeightUnit VARCHAR(50), IN CPWeightKg VARCHAR(50), IN CPWeightPound VARCHAR(50),
    IN CPWeightOunce VARCHAR(50), IN CPContactDate DATETIME, IN CPHeight VARCHAR(50), IN CPBMI VARCHAR(50),
    IN CPHealthCareSupportWorker VARCHAR(200), IN CPTherapist VARCHAR(200), IN CPOutcomeStatusId CHAR(36),
    IN CPStartDate DATETIME, IN CPEndDate DATETIME, IN CPLocationSeenId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(PatientId, UUID());
    IF EXISTS (SELECT 1 FROM Patient p WHERE p.IsDeleted = FALSE AND p.PatientId <> id
               AND p.PatientHospitalNumber = PatientHospitalNumber AND p.TrustId = TrustId) THEN
        SELECT 100 AS ResponseCode, NULL AS PatientId;
    ELSEIF EXISTS (SELECT 1 FROM Patient p WHERE p.IsDeleted = FALSE AND p.PatientId <> id
                   AND p.PatientHospitalNumber = PatientHospitalNumber) THEN
        SELECT 101 AS ResponseCode, NULL AS PatientId;
    ELSEIF PatientId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM Patient p WHERE p.PatientId = id AND p.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS PatientId;
    ELSE
        IF PatientId IS NULL THEN
            INSERT INTO Patient (PatientId, DateOfBirth, PatientSubmissionStatusId, CreatedBy, DateCreated, DateModified)
            VALUES (id, DateOfBirth, COALESCE(PatientSubmissionStatusId, fn_PatientSubmissionStatusId('SAVEDNOTSUBMITTED')),
                    UserId, NOW(), NOW());
        END IF;
        UPDATE Patient p SET p.PatientTypeId = PatientTypeId, p.CarerName = CarerName,
            p.CarerTelephoneNumber = CarerTelephoneNumber, p.CarerTypeId = CarerTypeId, p.Comments = Comments,
            p.ConsentObtainedId = ConsentObtainedId, p.PatientConsentNotObtainedReason = PatientConsentNotObtainedReason,
            p.DateOfBirth = DateOfBirth, p.EmailAddress = EmailAddress, p.FirstName = FirstName, p.Gender = Gender,
            p.AdultPaediatric = AdultPaediatric, p.GPContactId = GPContactId, p.GPId = GPId, p.TrustId = TrustId,
            p.HcpId = HcpId, p.LastName = LastName, p.ContactNumber = ContactNumber, p.MobileNumber = MobileNumber,
            p.PatientHospitalNumber = PatientHospitalNumber, p.AddressLine1 = AddressLine1, p.AddressLine2 = AddressLine2,
            p.AddressLine3 = AddressLine3, p.AddressPostcode = AddressPostcode, p.AddressTown = AddressTown,
            p.AddressCountryId = AddressCountryId, p.PatientStatusId = PatientStatusId,
            p.IsContactableByEmail = COALESCE(IsContactableByEmail, FALSE),
            p.IsContactableBySms = COALESCE(IsContactableBySms, FALSE),
            p.IsConsentObtained = COALESCE(IsConsentObtained, FALSE),
            p.IsNewNhsNumberSupported = COALESCE(IsNewNhsNumberSupported, FALSE),
            p.PatientSubmissionStatusId = COALESCE(PatientSubmissionStatusId, p.PatientSubmissionStatusId),
            p.SalutationId = SalutationId, p.ContactMethodId = ContactMethodId, p.FeedingMethod = FeedingMethod,
            p.WelcomePackPreferenceId = WelcomePackPreference, p.PrefferedLanguageId = PrefferedLanguageId,
            p.DischargeReceivingHcpId = DischargeReceivingHcpId, p.DischargeReferringHospitalId = DischargeReferringHospitalId,
            p.DischargeReceivingTrustId = DischargeReceivingTrustId, p.DischargeReferringHcpId = DischargeReferringHcpId,
            p.DischargeReferringTrustId = DischargeReferringTrustId, p.DischargeANAId = DischargeANAId,
            p.DischargeAncillarySoldToId = DischargeAncillarySoldToId,
            p.DischargeAncillaryInvoiceNumber = DischargeAncillaryInvoiceNumber,
            p.DischargeDaysFeedTTO = DischargeDaysFeedTTO, p.DischargeDaysPlasticTTO = DischargeDaysPlasticTTO,
            p.DischargeDeliveryOptionId = DischargeDeliveryOptionId, p.DischargeDispensingOptionId = DischargeDispensingOptionId,
            p.DischargeFeedSoldToId = DischargeFeedSoldToId, p.DischargeFeedInvoiceNumber = DischargeFeedInvoiceNumber,
            p.DischargeIsBudgetHolderAgreedToPay = DischargeIsBudgetHolderAgreedToPay,
            p.DischargeIsRequestedPrescriptionFromGP = DischargeIsRequestedPrescriptionFromGP,
            p.DischargePlasticsSoldToId = DischargePlasticsSoldToId, p.DischargePlasticsInvoiceNumber = DischargePlasticsInvoiceNumber,
            p.DischargeRegistrationDate = DischargeRegistrationDate, p.DischargeDeliveryInstructions = DischargeDeliveryInstructions,
            p.DischargeNonInventoryProducts = DischargeNonInventoryProducts,
            p.DischargeIsVatExemption = COALESCE(DischargeIsVatExemption, FALSE),
            p.IsH2HPatient = fn_IsTrue(IsH2HPatient), p.H2HPatientType = H2HPatientType,
            p.IsTubeTypeChanges = COALESCE(IsTubeTypeChanges, FALSE),
            p.ReferringHealthBoardId = ReferringHealthBoardId, p.ClinicalTeamId = ClinicalTeamId, p.TubeTypeId = TubeTypeId,
            p.FeedAdministrationId = FeedAdministrationId, p.ReasonForStoppingId = ReasonForStoppingId,
            p.DiagnosisCategoryId = DiagnosisCategoryId, p.PatientAreaId = PatientAreaId,
            p.HEFStartDate = HEFStartDate, p.HEFStopDate = HEFStopDate, p.ACBSIndicatorId = ACBSIndicatorId,
            p.IsMeetPrescriberGuideline = fn_IsTrue(IsMeetPrescriberGuideline), p.ReasonNotMeetingGuidelines = ReasonNotMeetGuideline,
            p.IsSnapShot = COALESCE(fn_IsTrue(IsSnapShot), FALSE), p.CPPharmacyId = CPPharmacyId,
            p.CPWeightUnit = CPWeightUnit, p.CPWeightKg = CPWeightKg, p.CPWeightPound = CPWeightPound,
            p.CPWeightOunce = CPWeightOunce, p.CPContactDate = CPContactDate, p.CPHeight = CPHeight, p.CPBMI = CPBMI,
            p.CPHealthCareSupportWorker = CPHealthCareSupportWorker, p.CPTherapist = CPTherapist,
            p.CPOutcomeStatusId = CPOutcomeStatusId, p.CPStartDate = CPStartDate, p.CPEndDate = CPEndDate,
            p.CPLocationSeenId = CPLocationSeenId, p.ModifiedBy = UserId, p.DateModified = NOW()
        WHERE p.PatientId = id;
        SELECT 10000 AS ResponseCode, id AS PatientId;
    END IF;
END$$

-- The patient (optionally only within a trust), then its current products, then its live delivery addresses.
CREATE OR REPLACE PROCEDURE PatientGetFullDetail(IN patientId CHAR(36), IN trustId CHAR(36))
BEGIN
    SELECT v.* FROM vw_PatientDetail v
    WHERE v.PatientId = patientId AND v.IsDeleted = FALSE AND (trustId IS NULL OR v.TrustId = trustId);
    SELECT v.*, at.AddressTypeDescription AS PatientAddressTypeDescription
    FROM vw_PatientProduct v LEFT JOIN AddressType at ON at.AddressTypeId = v.PatientAddressTypeId
    WHERE v.PatientId = patientId ORDER BY v.DateCreated;
    CALL PatientAddressSearch(NULL, patientId);
END$$

-- The eReg-held part of a patient (registration, clinical and case-profiling data).
CREATE OR REPLACE PROCEDURE PatientgetEregSpecificData(IN PatientId CHAR(36), IN TrustId CHAR(36))
BEGIN
    SELECT v.* FROM vw_PatientDetail v
    WHERE v.PatientId = PatientId AND v.IsDeleted = FALSE AND (TrustId IS NULL OR v.TrustId = TrustId);
END$$

-- A patient's id by CRM reference and/or (encrypted) hospital number.
CREATE OR REPLACE PROCEDURE PatientSearchPatientId(IN crmReference VARCHAR(100), IN patientHospitalNumber TEXT)
BEGIN
    SELECT p.PatientId FROM Patient p
    WHERE p.IsDeleted = FALSE AND (crmReference IS NULL OR p.CrmReference = crmReference)
      AND (patientHospitalNumber IS NULL OR p.PatientHospitalNumber = patientHospitalNumber)
    ORDER BY p.DateCreated LIMIT 1;
END$$

-- The submission status shortcode of the patient with a CRM reference.
CREATE OR REPLACE PROCEDURE PatientGetPatientStatus(IN crmReference VARCHAR(100))
BEGIN
    SELECT s.PatientSubmissionStatusShortcode AS PatientSubmissionStatusShortCode
    FROM Patient p JOIN PatientSubmissionStatus s ON s.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    WHERE p.CrmReference = crmReference AND p.IsDeleted = FALSE LIMIT 1;
END$$

-- The regiment id when the regiment is an amendment of the patient.
CREATE OR REPLACE PROCEDURE PatientSearchAmendmentId(IN patientId CHAR(36), IN RegimentId CHAR(36))
BEGIN
    SELECT r.RegimentId FROM Regiment r
    WHERE r.PatientId = patientId AND r.RegimentId = RegimentId AND r.IsAmendment = TRUE;
END$$

-- The patient's submission status id.
CREATE OR REPLACE PROCEDURE PatientSubmissionStatusGet(IN PatientId CHAR(36))
BEGIN
    SELECT p.PatientSubmissionStatusId FROM Patient p WHERE p.PatientId = PatientId;
END$$

-- Submits a registration (or an amendment) as a new regiment with a copy of the patient's current
-- products and addresses. A registration already submitted gives PatientIsAlreadyInSubmissionMode (10030),
-- an amendment while another is pending PatientHasPendingAmendment (10031); otherwise CrsRequestSucceeded
-- (41003) and the regiment id. With isAutoAccept the regiment is accepted at once.
CREATE OR REPLACE PROCEDURE PatientRegistrationSubmit(IN UserId CHAR(36), IN isAmendment BOOLEAN,
    IN isAutoAccept BOOLEAN, IN PatientId CHAR(36))
BEGIN
    DECLARE rid CHAR(36) DEFAULT UUID();
    DECLARE submitted CHAR(36) DEFAULT fn_PatientSubmissionStatusId('SUBMITTED');
    DECLARE active CHAR(36) DEFAULT fn_PatientSubmissionStatusId('ACTIVE');
    IF NOT EXISTS (SELECT 1 FROM Patient p WHERE p.PatientId = PatientId AND p.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS CurrentRegimentId;
    ELSEIF COALESCE(isAmendment, FALSE) = FALSE
           AND EXISTS (SELECT 1 FROM Patient p WHERE p.PatientId = PatientId AND p.PatientSubmissionStatusId = submitted) THEN
        SELECT 10030 AS ResponseCode, NULL AS CurrentRegimentId;
    ELSEIF isAmendment AND EXISTS (SELECT 1 FROM Patient p WHERE p.PatientId = PatientId AND p.IsHasPendingRegiment = TRUE) THEN
        SELECT 10031 AS ResponseCode, NULL AS CurrentRegimentId;
    ELSE
        INSERT INTO Regiment (RegimentId, PatientId, IsAmendment, PatientSubmissionStatusId, DateTimeIssued, DateTimeAccepted,
                              SubmittedBy, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (rid, PatientId, COALESCE(isAmendment, FALSE), IF(isAutoAccept, active, submitted), NOW(),
                IF(isAutoAccept, NOW(), NULL), UserId, UserId, UserId, NOW(), NOW());
        INSERT INTO RegimentProduct (RegimentProductId, RegimentId, PatientProductId, ProductId, ProductTypeId, CrmReference,
            PatientAddressId, FeedCasesPerMonth, FeedVolumePer24Hours, FeedVolumeInformation, PlasticProductFrequencyTypeId,
            PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired, PumpSerialNumber, AdditionalPumpDeliveryReason, IsProductOnHold)
        SELECT UUID(), rid, pp.PatientProductId, pp.ProductId, pp.ProductTypeId, pp.CrmReference, pp.PatientAddressId,
               pp.FeedCasesPerMonth, pp.FeedVolumePer24Hours, pp.FeedVolumeInformation, pp.PlasticProductFrequencyTypeId,
               pp.PlasticQuantity, pp.PumpDeliveryDate, pp.PumpIsDeliveryRequired, pp.PumpSerialNumber,
               pp.AdditionalPumpDeliveryReason, pp.IsProductOnHold
        FROM PatientProduct pp WHERE pp.PatientId = PatientId AND pp.IsDeleted = FALSE;
        INSERT INTO RegimentAddress (RegimentAddressId, RegimentId, PatientAddressId, AddressTypeId, AddressLine1, AddressLine2,
            AddressLine3, AddressTown, AddressPostcode, AddressCountryId, IsActive)
        SELECT UUID(), rid, a.PatientAddressId, a.AddressTypeId, a.AddressLine1, a.AddressLine2, a.AddressLine3, a.AddressTown,
               a.AddressPostcode, a.AddressCountryId, a.IsActive
        FROM PatientAddress a WHERE a.PatientId = PatientId AND a.IsDeleted = FALSE;
        IF isAmendment THEN
            UPDATE Patient p SET p.IsHasPendingRegiment = NOT COALESCE(isAutoAccept, FALSE), p.CurrentRegimentId = rid,
                p.LastRegimentId = IF(isAutoAccept, rid, p.LastRegimentId), p.ModifiedBy = UserId, p.DateModified = NOW()
            WHERE p.PatientId = PatientId;
        ELSE
            UPDATE Patient p SET p.PatientSubmissionStatusId = IF(isAutoAccept, active, submitted),
                p.PatientSubmissionDateTimeIssued = NOW(), p.PatientSubmissionDateTimeAccepted = IF(isAutoAccept, NOW(), NULL),
                p.PatientSubmissionDateTimeRejected = NULL, p.PatientSubmissionRejectionReason = NULL,
                p.PatientSubmissionBy = UserId, p.CurrentRegimentId = rid, p.LastRegimentId = IF(isAutoAccept, rid, p.LastRegimentId),
                p.ModifiedBy = UserId, p.DateModified = NOW()
            WHERE p.PatientId = PatientId;
        END IF;
        IF isAutoAccept THEN
            UPDATE PatientProduct pp SET pp.IsAwaitingAcceptance = FALSE WHERE pp.PatientId = PatientId;
        END IF;
        SELECT 41003 AS ResponseCode, rid AS CurrentRegimentId;
    END IF;
END$$

-- Cytebex accepted the registration: the patient becomes ACTIVE with its CRM reference, its products are
-- no longer awaiting acceptance, its current regiment is accepted.
CREATE OR REPLACE PROCEDURE PatientDischargeAccept(IN PatientId CHAR(36), IN crmReference VARCHAR(100),
    IN dateTimeAccepted DATETIME, IN userId CHAR(36))
BEGIN
    DECLARE active CHAR(36) DEFAULT fn_PatientSubmissionStatusId('ACTIVE');
    UPDATE Regiment r JOIN Patient p ON p.CurrentRegimentId = r.RegimentId
    SET r.PatientSubmissionStatusId = active, r.CrmReference = crmReference, r.DateTimeAccepted = dateTimeAccepted,
        r.ModifiedBy = userId, r.DateModified = NOW()
    WHERE p.PatientId = PatientId;
    UPDATE Patient p SET p.CrmReference = crmReference, p.PatientSubmissionStatusId = active,
        p.PatientSubmissionDateTimeAccepted = dateTimeAccepted, p.IsNewRegistration = FALSE,
        p.LastRegimentId = p.CurrentRegimentId, p.ModifiedBy = userId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
    UPDATE PatientProduct pp SET pp.IsAwaitingAcceptance = FALSE, pp.ModifiedBy = userId, pp.DateModified = NOW()
    WHERE pp.PatientId = PatientId AND pp.IsDeleted = FALSE;
END$$

-- Cytebex rejected the registration: the patient becomes REJECTED with the reason.
CREATE OR REPLACE PROCEDURE PatientDischargeReject(IN PatientId CHAR(36), IN rejectionReason TEXT,
    IN dateTimeRejected DATETIME, IN userId CHAR(36))
BEGIN
    DECLARE rejected CHAR(36) DEFAULT fn_PatientSubmissionStatusId('REJECTED');
    UPDATE Regiment r JOIN Patient p ON p.CurrentRegimentId = r.RegimentId
    SET r.PatientSubmissionStatusId = rejected, r.RejectionReason = rejectionReason, r.DateTimeRejected = dateTimeRejected,
        r.ModifiedBy = userId, r.DateModified = NOW()
    WHERE p.PatientId = PatientId;
    UPDATE Patient p SET p.PatientSubmissionStatusId = rejected, p.PatientSubmissionRejectionReason = rejectionReason,
        p.PatientSubmissionDateTimeRejected = dateTimeRejected, p.ModifiedBy = userId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- Cytebex accepted an amendment (regiment): it is no longer pending and becomes the patient's last regiment.
CREATE OR REPLACE PROCEDURE PatientRegimentDischargeAccept(IN PatientId CHAR(36), IN regimentId CHAR(36),
    IN crmReference VARCHAR(100), IN dateTimeAccepted DATETIME, IN userId CHAR(36))
BEGIN
    UPDATE Regiment r SET r.PatientSubmissionStatusId = fn_PatientSubmissionStatusId('ACTIVE'), r.CrmReference = crmReference,
        r.DateTimeAccepted = dateTimeAccepted, r.ModifiedBy = userId, r.DateModified = NOW()
    WHERE r.RegimentId = regimentId AND r.PatientId = PatientId;
    UPDATE Patient p SET p.IsHasPendingRegiment = FALSE, p.LastRegimentId = regimentId, p.ModifiedBy = userId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
    UPDATE PatientProduct pp SET pp.IsAwaitingAcceptance = FALSE, pp.ModifiedBy = userId, pp.DateModified = NOW()
    WHERE pp.PatientId = PatientId AND pp.IsDeleted = FALSE;
END$$

-- Cytebex rejected an amendment (regiment): it is no longer pending.
CREATE OR REPLACE PROCEDURE PatientRegimentDischargeReject(IN regimentId CHAR(36), IN PatientId CHAR(36),
    IN rejectionReason TEXT, IN dateTimeRejected DATETIME, IN userId CHAR(36))
BEGIN
    UPDATE Regiment r SET r.PatientSubmissionStatusId = fn_PatientSubmissionStatusId('REJECTED'),
        r.RejectionReason = rejectionReason, r.DateTimeRejected = dateTimeRejected, r.ModifiedBy = userId, r.DateModified = NOW()
    WHERE r.RegimentId = regimentId AND r.PatientId = PatientId;
    UPDATE Patient p SET p.IsHasPendingRegiment = FALSE, p.ModifiedBy = userId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- A regiment: the patient (with the regiment's submission state), the products and the addresses submitted.
CREATE OR REPLACE PROCEDURE PatientRegimentGet(IN regimentId CHAR(36))
BEGIN
    SELECT v.*, r.RegimentId FROM vw_PatientDetail v JOIN Regiment r ON r.PatientId = v.PatientId
    WHERE r.RegimentId = regimentId;
    SELECT rp.PatientProductId, rp.RegimentProductId, pr.ProductDescription, rp.ProductId, pr.CrmReference AS ProductCrmReference,
           rp.PatientAddressId, at.AddressTypeDescription AS PatientAddressTypeDescription, pad.AddressTypeId AS PatientAddressTypeId,
           pc.ProductCategoryDescription, pr.ProductCategoryId, pc.CrmReference AS ProductCategoryCrmReference,
           psc.ProductSubCategoryDescription, pr.ProductSubCategoryId, psc.CrmReference AS ProductSubCategoryCrmReference,
           rp.FeedVolumeInformation, rp.FeedCasesPerMonth, rp.FeedVolumePer24Hours, rp.PlasticProductFrequencyTypeId,
           pf.ProductFrequencyTypeDescription AS PlasticProductFrequencyTypeDescription,
           pf.CrmReference AS PlasticProductFrequencyTypeCrmReference, rp.PlasticQuantity, pr.ListNumber AS ProductListNumber,
           pr.IsCytebexProduct AS ProductIsCytebexProduct, rp.ProductTypeId, ptp.CrmReference AS ProductTypeCrmReference,
           rp.PumpDeliveryDate, rp.PumpIsDeliveryRequired, rp.CrmReference, rp.PumpSerialNumber, rp.IsProductOnHold,
           rp.AdditionalPumpDeliveryReason
    FROM RegimentProduct rp
    JOIN Product pr ON pr.ProductId = rp.ProductId
    LEFT JOIN ProductCategory pc ON pc.ProductCategoryId = pr.ProductCategoryId
    LEFT JOIN ProductSubCategory psc ON psc.ProductSubCategoryId = pr.ProductSubCategoryId
    LEFT JOIN ProductFrequencyType pf ON pf.ProductFrequencyTypeId = rp.PlasticProductFrequencyTypeId
    LEFT JOIN ProductType ptp ON ptp.ProductTypeId = rp.ProductTypeId
    LEFT JOIN PatientAddress pad ON pad.PatientAddressId = rp.PatientAddressId
    LEFT JOIN AddressType at ON at.AddressTypeId = pad.AddressTypeId
    WHERE rp.RegimentId = regimentId;
    SELECT ra.RegimentAddressId, ra.PatientAddressId, ra.AddressLine1, ra.AddressLine2, ra.AddressLine3, ra.AddressCountryId,
           c.CountryDescription AS AddressCountryDescription, c.CrmReference AS AddressCountryCrmReference, ra.IsActive,
           ra.AddressPostcode, ra.AddressTown, ra.AddressTypeId, at.AddressTypeDescription
    FROM RegimentAddress ra
    LEFT JOIN Country c ON c.CountryId = ra.AddressCountryId
    LEFT JOIN AddressType at ON at.AddressTypeId = ra.AddressTypeId
    WHERE ra.RegimentId = regimentId;
END$$

-- A patient's regiments, newest first.
CREATE OR REPLACE PROCEDURE PatientRegimentSearch(IN patientId CHAR(36))
BEGIN
    SELECT r.RegimentId, r.PatientId, r.IsAmendment, r.PatientSubmissionStatusId, s.PatientSubmissionStatusDescription,
           s.PatientSubmissionStatusShortcode, r.CrmReference, r.DateTimeIssued, r.DateTimeAccepted, r.DateTimeRejected,
           r.RejectionReason, r.SubmittedBy, u.FirstName AS SubmittedByFirstName, u.LastName AS SubmittedByLastName
    FROM Regiment r
    LEFT JOIN PatientSubmissionStatus s ON s.PatientSubmissionStatusId = r.PatientSubmissionStatusId
    LEFT JOIN [User] u ON u.UserId = r.SubmittedBy
    WHERE r.PatientId = patientId
    ORDER BY r.DateTimeIssued DESC;
END$$

-- Regiments (one row each) of live patients, by patient, patient status, regiment submission status,
-- trust and days from today of the submission.
CREATE OR REPLACE PROCEDURE RegimentSearch(IN PatientId CHAR(36), IN PatientStatusId CHAR(36),
    IN PatientSubmissionStatusId CHAR(36), IN TrustId CHAR(36), IN DateSubmittedFromDaysAdd INT, IN DateSubmittedToDaysAdd INT)
BEGIN
    SELECT p.PatientId, r.RegimentId, p.FirstName, p.LastName, p.PatientHospitalNumber, p.PatientStatusId,
           ps.PatientStatusDescription, r.PatientSubmissionStatusId, s.PatientSubmissionStatusDescription,
           s.PatientSubmissionStatusShortcode, r.DateTimeIssued AS PatientSubmissionDateTimeIssued
    FROM Regiment r
    JOIN Patient p ON p.PatientId = r.PatientId AND p.IsDeleted = FALSE
    LEFT JOIN PatientStatus ps ON ps.PatientStatusId = p.PatientStatusId
    LEFT JOIN PatientSubmissionStatus s ON s.PatientSubmissionStatusId = r.PatientSubmissionStatusId
    WHERE (PatientId IS NULL OR r.PatientId = PatientId)
      AND (PatientStatusId IS NULL OR p.PatientStatusId = PatientStatusId)
      AND (PatientSubmissionStatusId IS NULL OR r.PatientSubmissionStatusId = PatientSubmissionStatusId)
      AND (TrustId IS NULL OR p.TrustId = TrustId)
      AND (DateSubmittedFromDaysAdd IS NULL OR DATEDIFF(r.DateTimeIssued, CURDATE()) >= DateSubmittedFromDaysAdd)
      AND (DateSubmittedToDaysAdd IS NULL OR DATEDIFF(r.DateTimeIssued, CURDATE()) <= DateSubmittedToDaysAdd)
    ORDER BY r.DateTimeIssued DESC;
END$$

-- Marks the patient as brought over from the CRM by the data migration.
CREATE OR REPLACE PROCEDURE PatientMarkAsMigrated(IN PatientId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    UPDATE Patient p SET p.IsMigrated = TRUE, p.DateMigrated = NOW(), p.ModifiedBy = loggedUserId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- Live patients (one row each) by the given filters; the day filters count days from today (negative in
-- the past) to the HCP deletion or the submission; DateLastUpdatedInSeconds keeps those changed lately.
CREATE OR REPLACE PROCEDURE PatientSearch(IN PatientId CHAR(36), IN PatientStatusId CHAR(36), IN PatientTypeId CHAR(36),
    IN PatientSubmissionStatusId CHAR(36), IN HcpId CHAR(36), IN TrustId CHAR(36), IN Gender VARCHAR(50),
    IN AdultPaediatric VARCHAR(50), IN DateHcpDeletedFromDaysAdd INT, IN DateHcpDeletedToDaysAdd INT,
    IN DateSubmittedFromDaysAdd INT, IN DateSubmittedToDaysAdd INT, IN IsHcpDeleted BOOLEAN, IN DateLastUpdatedInSeconds INT)
BEGIN
    SELECT v.*,
           fn_Int32((SELECT COUNT(*) FROM PatientProduct pp JOIN ProductType t ON t.ProductTypeId = pp.ProductTypeId
                     WHERE pp.PatientId = v.PatientId AND pp.IsDeleted = FALSE AND t.ProductTypeShortcode = 'FEED')) AS ProductCountFeed,
           fn_Int32((SELECT COUNT(*) FROM PatientProduct pp JOIN ProductType t ON t.ProductTypeId = pp.ProductTypeId
                     WHERE pp.PatientId = v.PatientId AND pp.IsDeleted = FALSE
                       AND t.ProductTypeShortcode IN ('PLASTIC', 'ANCILLARY'))) AS ProductCountPlastic,
           fn_Int32((SELECT COUNT(*) FROM PatientProduct pp
                     WHERE pp.PatientId = v.PatientId AND pp.IsDeleted = FALSE AND pp.IsProductOnHold = TRUE)) AS PatientProductOnHold
    FROM vw_PatientList v
    WHERE v.IsDeleted = FALSE
      AND (PatientId IS NULL OR v.PatientId = PatientId)
      AND (PatientStatusId IS NULL OR v.PatientStatusId = PatientStatusId)
      AND (PatientTypeId IS NULL OR v.PatientTypeId = PatientTypeId)
      AND (PatientSubmissionStatusId IS NULL OR v.PatientSubmissionStatusId = PatientSubmissionStatusId)
      AND (HcpId IS NULL OR v.HcpId = HcpId)
      AND (TrustId IS NULL OR v.TrustId = TrustId)
      AND (Gender IS NULL OR v.Gender = Gender)
      AND (AdultPaediatric IS NULL OR v.AdultPaediatric = AdultPaediatric)
      AND (DateHcpDeletedFromDaysAdd IS NULL OR DATEDIFF(v.DateHcpDeleted, CURDATE()) >= DateHcpDeletedFromDaysAdd)
      AND (DateHcpDeletedToDaysAdd IS NULL OR DATEDIFF(v.DateHcpDeleted, CURDATE()) <= DateHcpDeletedToDaysAdd)
      AND (DateSubmittedFromDaysAdd IS NULL OR DATEDIFF(v.PatientSubmissionDateTimeIssued, CURDATE()) >= DateSubmittedFromDaysAdd)
      AND (DateSubmittedToDaysAdd IS NULL OR DATEDIFF(v.PatientSubmissionDateTimeIssued, CURDATE()) <= DateSubmittedToDaysAdd)
      AND (IsHcpDeleted IS NULL OR v.IsHcpDeleted = IsHcpDeleted)
      AND (DateLastUpdatedInSeconds IS NULL OR v.DateModified >= NOW() - INTERVAL DateLastUpdatedInSeconds SECOND)
    ORDER BY v.PatientSubmissionStatusSequenceOrder, v.DateModified DESC;
END$$

-- New registrations sent to a receiving HCP (the logged-in user, if given) of live patients born within the
-- last DateOfBirthInDays days (0: any). ContactNumber and EmailAddress are the receiving HCP's, as stored.
CREATE OR REPLACE PROCEDURE PatientNewPatientRegistrationSearch(IN IsHcpDeleted BOOLEAN, IN LoggedUserId CHAR(36),
    IN DateOfBirthInDays INT)
BEGIN
    SELECT v.PatientId, v.CrmReference, v.FirstName, v.LastName, v.AddressPostcode, v.HcpId, v.DischargeReceivingHcpId,
           v.TrustId, v.Gender, v.AdultPaediatric, v.PatientHospitalNumber, v.PatientStatusId, v.PatientStatusDescription,
           v.PatientSubmissionStatusId, v.PatientSubmissionStatusDescription, v.PatientSubmissionStatusShortcode,
           v.PatientSubmissionStatusSequenceOrder, v.PatientTypeId, v.PatientTypeDescription, v.PatientTypeShortcode,
           v.IsHcpDeleted, v.AddressLine1, v.AddressLine2, v.AddressLine3, v.MobileNumber, v.DateOfBirth,
           ru.TelephoneNumber AS ContactNumber, ru.EmailAddress, v.DischargeReceivingTrustId,
           rt.TrustName AS DischargeReceivingTrustName, ru.FirstName AS DischargeReceivingHCPFirstName,
           ru.LastName AS DischargeReceivingHCPLastName, NULL AS NotesId, NULL AS Notes
    FROM vw_PatientList v
    LEFT JOIN [User] ru ON ru.UserId = v.DischargeReceivingHcpId
    LEFT JOIN Trust rt ON rt.TrustId = v.DischargeReceivingTrustId
    WHERE v.IsDeleted = FALSE AND v.IsNewRegistration = TRUE
      AND (IsHcpDeleted IS NULL OR v.IsHcpDeleted = IsHcpDeleted)
      AND (LoggedUserId IS NULL OR v.DischargeReceivingHcpId = LoggedUserId)
      AND (COALESCE(DateOfBirthInDays, 0) = 0 OR v.DateOfBirth >= CURDATE() - INTERVAL DateOfBirthInDays DAY)
    ORDER BY v.DateModified DESC;
END$$

-- Patients removed by their HCP (and, with IsDeleted, those deleted for good or not).
CREATE OR REPLACE PROCEDURE PatientSearchDeleted(IN PatientId CHAR(36), IN DeletedByHcpId CHAR(36), IN TrustId CHAR(36),
    IN DateHcpDeletedFromDaysAdd INT, IN DateHcpDeletedToDaysAdd INT, IN IsDeleted BOOLEAN)
BEGIN
    SELECT p.PatientId, p.FirstName, p.LastName, p.PatientHospitalNumber, p.DateHcpDeleted, t.TrustName
    FROM Patient p LEFT JOIN Trust t ON t.TrustId = p.TrustId
    WHERE p.IsHcpDeleted = TRUE
      AND (PatientId IS NULL OR p.PatientId = PatientId)
      AND (DeletedByHcpId IS NULL OR p.HcpDeletedBy = DeletedByHcpId)
      AND (TrustId IS NULL OR p.TrustId = TrustId)
      AND (DateHcpDeletedFromDaysAdd IS NULL OR DATEDIFF(p.DateHcpDeleted, CURDATE()) >= DateHcpDeletedFromDaysAdd)
      AND (DateHcpDeletedToDaysAdd IS NULL OR DATEDIFF(p.DateHcpDeleted, CURDATE()) <= DateHcpDeletedToDaysAdd)
      AND (IsDeleted IS NULL OR p.IsDeleted = IsDeleted)
    ORDER BY p.DateHcpDeleted DESC;
END$$

-- ExistingPatientFound (41004) when a live patient has the (encrypted, upper-cased) hospital number,
-- else PatientNotFound (43013).
CREATE OR REPLACE PROCEDURE PatientExistenceCheck(IN PatientHospitalNumber TEXT)
BEGIN
    SELECT IF(EXISTS (SELECT 1 FROM Patient p WHERE p.IsDeleted = FALSE AND p.PatientHospitalNumber = PatientHospitalNumber),
              41004, 43013) AS ResponseCode;
END$$

-- As PatientExistenceCheck; a number stored unencrypted (as given) counts too.
CREATE OR REPLACE PROCEDURE PatientExistenceCheckCRM(IN PatientHospitalNumberEncrypt TEXT, IN PatientHospitalNumber TEXT)
BEGIN
    SELECT IF(EXISTS (SELECT 1 FROM Patient p WHERE p.IsDeleted = FALSE
                      AND p.PatientHospitalNumber IN (PatientHospitalNumberEncrypt, PatientHospitalNumber)),
              41004, 43013) AS ResponseCode;
END$$

-- ExistingPatientFound (41004) when a live patient has the CRM reference, else PatientNotFound (43013).
CREATE OR REPLACE PROCEDURE PatientCrmReferenceExistenceCheck(IN crmReference VARCHAR(100))
BEGIN
    SELECT IF(EXISTS (SELECT 1 FROM Patient p WHERE p.IsDeleted = FALSE AND p.CrmReference = crmReference),
              41004, 43013) AS ResponseCode;
END$$

-- Deletes the patient for good (it stays as a row, flagged).
CREATE OR REPLACE PROCEDURE PatientDelete(IN PatientId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Patient p SET p.IsDeleted = TRUE, p.DateDeleted = NOW(), p.DeletedBy = UserId, p.ModifiedBy = UserId,
        p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- The HCP removes the patient from their list (an administrator can reinstate it).
CREATE OR REPLACE PROCEDURE PatientHcpDelete(IN PatientId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Patient p SET p.IsHcpDeleted = TRUE, p.DateHcpDeleted = NOW(), p.HcpDeletedBy = UserId, p.ModifiedBy = UserId,
        p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- Brings back a patient its HCP removed.
CREATE OR REPLACE PROCEDURE PatientReInstate(IN PatientId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Patient p SET p.IsHcpDeleted = FALSE, p.DateHcpDeleted = NULL, p.HcpDeletedBy = NULL, p.ModifiedBy = UserId,
        p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

-- Gives the patient another managing HCP.
CREATE OR REPLACE PROCEDURE PatientReassignHcp(IN PatientId CHAR(36), IN hcpId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    UPDATE Patient p SET p.HcpId = hcpId, p.ModifiedBy = loggedUserId, p.DateModified = NOW()
    WHERE p.PatientId = PatientId;
END$$

DELIMITER ;

-- Patients (PatientDataProvider): the patient record, its delivery addresses, its products (current and
-- historical), its registration submissions (regiments) with their product and address snapshots, pump
-- uplifts and non-Cytebex product exceptions. Personal fields arrive encrypted from DataProviderBase and
-- are stored as given (names, contact details, hospital number and main address with the patient key,
-- delivery addresses with the address key, uplift texts with the patient key). Patient's ids are ASCII to
-- keep its row within InnoDB's row size limit.

CREATE TABLE Patient (
    PatientId CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
    PatientAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    CrmReference VARCHAR(100) NULL,
    PatientTypeId CHAR(36) CHARACTER SET ascii NULL,
    SalutationId CHAR(36) CHARACTER SET ascii NULL,
    FirstName TEXT NULL,
    LastName TEXT NULL,
    DateOfBirth DATETIME NOT NULL,
    Gender VARCHAR(50) NULL,
    AdultPaediatric VARCHAR(50) NULL,
    EmailAddress TEXT NULL,
    ContactNumber TEXT NULL,
    MobileNumber TEXT NULL,
    PatientHospitalNumber TEXT NULL,
    IsNewNhsNumberSupported BOOLEAN NOT NULL DEFAULT FALSE,
    AddressLine1 TEXT NULL,
    AddressLine2 TEXT NULL,
    AddressLine3 TEXT NULL,
    AddressTown TEXT NULL,
    AddressPostcode TEXT NULL,
    AddressCountryId CHAR(36) CHARACTER SET ascii NULL,
    CarerName TEXT NULL,
    CarerTelephoneNumber TEXT NULL,
    CarerTypeId CHAR(36) CHARACTER SET ascii NULL,
    Comments TEXT NULL,
    ConsentObtainedId CHAR(36) CHARACTER SET ascii NULL,
    PatientConsentNotObtainedReason TEXT NULL,
    IsConsentObtained BOOLEAN NOT NULL DEFAULT FALSE,
    IsContactableByEmail BOOLEAN NOT NULL DEFAULT FALSE,
    IsContactableBySms BOOLEAN NOT NULL DEFAULT FALSE,
    ContactMethodId CHAR(36) CHARACTER SET ascii NULL,
    PrefferedLanguageId CHAR(36) CHARACTER SET ascii NULL,
    WelcomePackPreferenceId CHAR(36) CHARACTER SET ascii NULL,
    FeedingMethod VARCHAR(100) NULL,
    GPId CHAR(36) CHARACTER SET ascii NULL,
    GPContactId CHAR(36) CHARACTER SET ascii NULL,
    TrustId CHAR(36) CHARACTER SET ascii NULL,
    HcpId CHAR(36) CHARACTER SET ascii NULL,
    PatientStatusId CHAR(36) CHARACTER SET ascii NULL,
    PatientSubmissionStatusId CHAR(36) CHARACTER SET ascii NULL,
    PatientSubmissionDateTimeIssued DATETIME NULL,
    PatientSubmissionDateTimeAccepted DATETIME NULL,
    PatientSubmissionDateTimeRejected DATETIME NULL,
    PatientSubmissionRejectionReason TEXT NULL,
    PatientSubmissionBy CHAR(36) CHARACTER SET ascii NULL,
    IsNewRegistration BOOLEAN NOT NULL DEFAULT TRUE,
    IsHasPendingRegiment BOOLEAN NOT NULL DEFAULT FALSE,
    CurrentRegimentId CHAR(36) CHARACTER SET ascii NULL,
    LastRegimentId CHAR(36) CHARACTER SET ascii NULL,
    DischargeReferringTrustId CHAR(36) CHARACTER SET ascii NULL,
    DischargeReceivingTrustId CHAR(36) CHARACTER SET ascii NULL,
    DischargeReferringHcpId CHAR(36) CHARACTER SET ascii NULL,
    DischargeReceivingHcpId CHAR(36) CHARACTER SET ascii NULL,
    DischargeReferringHospitalId CHAR(36) CHARACTER SET ascii NULL,
    DischargeANAId CHAR(36) CHARACTER SET ascii NULL,
    DischargeAncillarySoldToId CHAR(36) CHARACTER SET ascii NULL,
    DischargePlasticsSoldToId CHAR(36) CHARACTER SET ascii NULL,
    DischargeFeedSoldToId CHAR(36) CHARACTER SET ascii NULL,
    DischargeAncillaryInvoiceNumber VARCHAR(100) NULL,
    DischargePlasticsInvoiceNumber VARCHAR(100) NULL,
    DischargeFeedInvoiceNumber VARCHAR(100) NULL,
    DischargeDaysFeedTTO INT NULL,
    DischargeDaysPlasticTTO INT NULL,
    DischargeDeliveryOptionId CHAR(36) CHARACTER SET ascii NULL,
    DischargeDispensingOptionId CHAR(36) CHARACTER SET ascii NULL,
    DischargeIsBudgetHolderAgreedToPay BOOLEAN NULL,
    DischargeIsRequestedPrescriptionFromGP BOOLEAN NULL,
    DischargeRegistrationDate DATETIME NULL,
    DischargeDeliveryInstructions TEXT NULL,
    DischargeNonInventoryProducts TEXT NULL,
    DischargeIsVatExemption BOOLEAN NOT NULL DEFAULT FALSE,
    IsH2HPatient BOOLEAN NULL,
    H2HPatientType VARCHAR(100) NULL,
    IsTubeTypeChanges BOOLEAN NOT NULL DEFAULT FALSE,
    ReferringHealthBoardId CHAR(36) CHARACTER SET ascii NULL,
    ClinicalTeamId CHAR(36) CHARACTER SET ascii NULL,
    TubeTypeId CHAR(36) CHARACTER SET ascii NULL,
    FeedAdministrationId CHAR(36) CHARACTER SET ascii NULL,
    ReasonForStoppingId CHAR(36) CHARACTER SET ascii NULL,
    DiagnosisCategoryId CHAR(36) CHARACTER SET ascii NULL,
    PatientAreaId CHAR(36) CHARACTER SET ascii NULL,
    HEFStartDate DATETIME NULL,
    HEFStopDate DATETIME NULL,
    ACBSIndicatorId CHAR(36) CHARACTER SET ascii NULL,
    IsMeetPrescriberGuideline BOOLEAN NULL,
    ReasonNotMeetingGuidelines TEXT NULL,
    IsSnapShot BOOLEAN NOT NULL DEFAULT FALSE,
    CPPharmacyId CHAR(36) CHARACTER SET ascii NULL,
    CPWeightUnit VARCHAR(50) NULL,
    CPWeightKg VARCHAR(50) NULL,
    CPWeightPound VARCHAR(50) NULL,
    CPWeightOunce VARCHAR(50) NULL,
    CPContactDate DATETIME NULL,
    CPHeight VARCHAR(50) NULL,
    CPBMI VARCHAR(50) NULL,
    CPHealthCareSupportWorker VARCHAR(200) NULL,
    CPTherapist VARCHAR(200) NULL,
    CPOutcomeStatusId CHAR(36) CHARACTER SET ascii NULL,
    CPStartDate DATETIME NULL,
    CPEndDate DATETIME NULL,
    CPLocationSeenId CHAR(36) CHARACTER SET ascii NULL,
    IsLegalHold BOOLEAN NOT NULL DEFAULT FALSE,
    IsMigrated BOOLEAN NOT NULL DEFAULT FALSE,
    DateMigrated DATETIME NULL,
    DateInactive DATETIME NULL,
    IsHcpDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    DateHcpDeleted DATETIME NULL,
    HcpDeletedBy CHAR(36) CHARACTER SET ascii NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    DateDeleted DATETIME NULL,
    DeletedBy CHAR(36) CHARACTER SET ascii NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) CHARACTER SET ascii NULL,
    ModifiedBy CHAR(36) CHARACTER SET ascii NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_Patient_TrustId (TrustId),
    KEY IX_Patient_CrmReference (CrmReference)
);

-- Delivery addresses besides the patient's main address.
CREATE TABLE PatientAddress (
    PatientAddressId CHAR(36) NOT NULL PRIMARY KEY,
    PatientAddressAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    PatientId CHAR(36) NOT NULL,
    AddressTypeId CHAR(36) NULL,
    AddressLine1 TEXT NULL,
    AddressLine2 TEXT NULL,
    AddressLine3 TEXT NULL,
    AddressTown TEXT NULL,
    AddressPostcode TEXT NULL,
    AddressCountryId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientAddress_PatientId (PatientId)
);

-- The products prescribed to a patient (feeds, plastics, ancillaries, pumps).
CREATE TABLE PatientProduct (
    PatientProductId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    ProductId CHAR(36) NOT NULL,
    ProductTypeId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    PatientAddressId CHAR(36) NULL,
    FeedCasesPerMonth INT NULL,
    FeedVolumePer24Hours INT NULL,
    FeedVolumeInformation TEXT NULL,
    PlasticProductFrequencyTypeId CHAR(36) NULL,
    PlasticQuantity INT NULL,
    PumpDeliveryDate DATETIME NULL,
    PumpIsDeliveryRequired BOOLEAN NULL,
    PumpSerialNumber VARCHAR(200) NULL,
    AdditionalPumpDeliveryReason TEXT NULL,
    PIPCode VARCHAR(100) NULL,
    IsAwaitingAcceptance BOOLEAN NOT NULL DEFAULT FALSE,
    IsProductOnHold BOOLEAN NOT NULL DEFAULT FALSE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientProduct_PatientId (PatientId)
);

-- Products taken off a patient (moved here by PatientProductDelete), kept so that they can be moved back.
CREATE TABLE PatientProductHistory (
    PatientProductHistoryId CHAR(36) NOT NULL PRIMARY KEY,
    PatientProductId CHAR(36) NOT NULL,
    PatientId CHAR(36) NOT NULL,
    ProductId CHAR(36) NOT NULL,
    ProductTypeId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    PatientAddressId CHAR(36) NULL,
    FeedCasesPerMonth INT NULL,
    FeedVolumePer24Hours INT NULL,
    FeedVolumeInformation TEXT NULL,
    PlasticProductFrequencyTypeId CHAR(36) NULL,
    PlasticQuantity INT NULL,
    PumpDeliveryDate DATETIME NULL,
    PumpIsDeliveryRequired BOOLEAN NULL,
    PumpSerialNumber VARCHAR(200) NULL,
    AdditionalPumpDeliveryReason TEXT NULL,
    PIPCode VARCHAR(100) NULL,
    IsAwaitingAcceptance BOOLEAN NOT NULL DEFAULT FALSE,
    IsProductOnHold BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientProductHistory_Patient (PatientId, ProductId)
);

-- A registration or amendment submission of a patient (its "regiment"), with its state of acceptance.
CREATE TABLE Regiment (
    RegimentId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    IsAmendment BOOLEAN NOT NULL DEFAULT FALSE,
    PatientSubmissionStatusId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    DateTimeIssued DATETIME NOT NULL,
    DateTimeAccepted DATETIME NULL,
    DateTimeRejected DATETIME NULL,
    RejectionReason TEXT NULL,
    SubmittedBy CHAR(36) NULL,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_Regiment_PatientId (PatientId)
);

-- The patient's products as submitted with a regiment.
CREATE TABLE RegimentProduct (
    RegimentProductId CHAR(36) NOT NULL PRIMARY KEY,
    RegimentId CHAR(36) NOT NULL,
    PatientProductId CHAR(36) NOT NULL,
    ProductId CHAR(36) NOT NULL,
    ProductTypeId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    PatientAddressId CHAR(36) NULL,
    FeedCasesPerMonth INT NULL,
    FeedVolumePer24Hours INT NULL,
    FeedVolumeInformation TEXT NULL,
    PlasticProductFrequencyTypeId CHAR(36) NULL,
    PlasticQuantity INT NULL,
    PumpDeliveryDate DATETIME NULL,
    PumpIsDeliveryRequired BOOLEAN NULL,
    PumpSerialNumber VARCHAR(200) NULL,
    AdditionalPumpDeliveryReason TEXT NULL,
    IsProductOnHold BOOLEAN NOT NULL DEFAULT FALSE,
    KEY IX_RegimentProduct_RegimentId (RegimentId)
);

-- The patient's delivery addresses as submitted with a regiment.
CREATE TABLE RegimentAddress (
    RegimentAddressId CHAR(36) NOT NULL PRIMARY KEY,
    RegimentId CHAR(36) NOT NULL,
    PatientAddressId CHAR(36) NOT NULL,
    AddressTypeId CHAR(36) NULL,
    AddressLine1 TEXT NULL,
    AddressLine2 TEXT NULL,
    AddressLine3 TEXT NULL,
    AddressTown TEXT NULL,
    AddressPostcode TEXT NULL,
    AddressCountryId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    KEY IX_RegimentAddress_RegimentId (RegimentId)
);

-- Pump collection (uplift) requests; the name/address, pump type, serial number and comments arrive encrypted.
CREATE TABLE PatientUpliftPump (
    PatientUpliftPumpId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    PumpCrmReference VARCHAR(100) NULL,
    PumpId CHAR(36) NULL,
    UpliftDate DATETIME NOT NULL,
    UpliftNameAddressId CHAR(36) NULL,
    UpliftNameAddress TEXT NULL,
    PumpType TEXT NULL,
    PumpSerialNumber TEXT NULL,
    Comments TEXT NULL,
    UpliftStatusId CHAR(36) NULL,
    CancellationReason TEXT NULL,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientUpliftPump_PatientId (PatientId)
);

-- A non-Cytebex product chosen for a patient instead of its Cytebex equivalent, with the reason.
CREATE TABLE PatientNonCytebexProductException (
    PatientNonCytebexProductExceptionId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    NonCytebexProductId CHAR(36) NULL,
    CytebexProductId CHAR(36) NULL,
    ExceptionMessage TEXT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

DELIMITER $$

-- An integer expression as a 32-bit INT column (the code casts these with (int); COUNT and
-- TIMESTAMPDIFF alone come back as 64-bit).
CREATE OR REPLACE FUNCTION fn_Int32(v BIGINT) RETURNS INT DETERMINISTIC
BEGIN
    RETURN v;
END$$

-- The id of a patient submission status by its shortcode (EnumPatientSubmissionStatus names).
CREATE OR REPLACE FUNCTION fn_PatientSubmissionStatusId(shortcode VARCHAR(100)) RETURNS CHAR(36) READS SQL DATA
BEGIN
    RETURN (SELECT s.PatientSubmissionStatusId FROM PatientSubmissionStatus s
            WHERE s.PatientSubmissionStatusShortcode = shortcode LIMIT 1);
END$$

DELIMITER ;

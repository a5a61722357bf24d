-- Reference lists that ListManager loads (LookupDataProvider.*Search without filters), products, contracts,
-- ANAs, GP surgeries and contacts, pharmacies, hospitals and the system configuration, with the reference
-- rows the code names by shortcode (FavouriteType 'UNAVAILABLE', product types FEED/PLASTIC/ANCILLARY/PUMP,
-- ConsentObtained 'PATIENT'/'CARER', enum member names for statuses, types and system API calls).

CREATE TABLE ActiveStatus (
    ActiveStatusId CHAR(36) NOT NULL PRIMARY KEY,
    ActiveStatusDescription VARCHAR(200) NOT NULL,
    ActiveStatusShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO ActiveStatus (ActiveStatusId, ActiveStatusDescription, ActiveStatusShortcode) VALUES
    (UUID(), 'Active', 'ACTIVE'),
    (UUID(), 'Inactive', 'INACTIVE');

CREATE TABLE CarerType (
    CarerTypeId CHAR(36) NOT NULL PRIMARY KEY,
    CarerTypeDescription VARCHAR(200) NOT NULL,
    CarerTypeShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO CarerType (CarerTypeId, CarerTypeDescription, CarerTypeShortcode, CrmReference) VALUES
    (UUID(), 'Parent', 'PARENT', NULL),
    (UUID(), 'Spouse / partner', 'SPOUSE', NULL),
    (UUID(), 'Relative', 'RELATIVE', NULL),
    (UUID(), 'Other', 'OTHER', NULL);

CREATE TABLE ConsentObtained (
    ConsentObtainedId CHAR(36) NOT NULL PRIMARY KEY,
    ConsentObtainedDescription VARCHAR(200) NOT NULL,
    ConsentObtainedShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO ConsentObtained (ConsentObtainedId, ConsentObtainedDescription, ConsentObtainedShortcode, CrmReference) VALUES
    (UUID(), 'Patient', 'PATIENT', NULL),
    (UUID(), 'Carer', 'CARER', NULL);

CREATE TABLE ContactMethod (
    ContactMethodId CHAR(36) NOT NULL PRIMARY KEY,
    ContactMethodDescription VARCHAR(200) NOT NULL,
    ContactMethodShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO ContactMethod (ContactMethodId, ContactMethodDescription, ContactMethodShortcode, CrmReference) VALUES
    (UUID(), 'Telephone', 'PHONE', NULL),
    (UUID(), 'Mobile', 'MOBILE', NULL),
    (UUID(), 'E-mail', 'EMAIL', NULL),
    (UUID(), 'Post', 'POST', NULL);

CREATE TABLE Country (
    CountryId CHAR(36) NOT NULL PRIMARY KEY,
    CountryDescription VARCHAR(200) NOT NULL,
    CountryShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO Country (CountryId, CountryDescription, CountryShortcode, CrmReference) VALUES
    (UUID(), 'England', 'ENG', NULL),
    (UUID(), 'Scotland', 'SCO', NULL),
    (UUID(), 'Wales', 'WAL', NULL),
    (UUID(), 'Northern Ireland', 'NIR', NULL);

CREATE TABLE FavouriteType (
    FavouriteTypeId CHAR(36) NOT NULL PRIMARY KEY,
    FavouriteTypeDescription VARCHAR(200) NOT NULL,
    FavouriteTypeShortcode VARCHAR(100) NOT NULL,
    IsExcludedForUser BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO FavouriteType (FavouriteTypeId, FavouriteTypeDescription, FavouriteTypeShortcode, IsExcludedForUser) VALUES
    (UUID(), 'Unavailable', 'UNAVAILABLE', TRUE),
    (UUID(), 'Favourite', 'FAVOURITE', FALSE),
    (UUID(), 'Favourite (adult)', 'FAVOURITEADULT', FALSE),
    (UUID(), 'Favourite (paediatric)', 'FAVOURITEPAEDIATRIC', FALSE);

CREATE TABLE FeedingMethod (
    FeedingMethodId CHAR(36) NOT NULL PRIMARY KEY,
    FeedingMethodDescription VARCHAR(200) NOT NULL,
    FeedingMethodShortCode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO FeedingMethod (FeedingMethodId, FeedingMethodDescription, FeedingMethodShortCode, CrmReference) VALUES
    (UUID(), 'Sip', 'SIP', NULL),
    (UUID(), 'Gravity', 'GRAVITY', NULL),
    (UUID(), 'Bolus', 'BOLUS', NULL),
    (UUID(), 'Pump', 'PUMP', NULL);

CREATE TABLE FileFormat (
    FileFormatId CHAR(36) NOT NULL PRIMARY KEY,
    FileFormatDescription VARCHAR(200) NOT NULL,
    FileFormatShortcode VARCHAR(100) NOT NULL,
    FileFormatBrowseContentType VARCHAR(200) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO FileFormat (FileFormatId, FileFormatDescription, FileFormatShortcode, FileFormatBrowseContentType) VALUES
    (UUID(), 'PDF', 'PDF', 'application/pdf'),
    (UUID(), 'CSV', 'CSV', 'text/csv'),
    (UUID(), 'Excel', 'XLSX', 'application/vnd.openxmlformats-officedocument.spreadsheetml.sheet');

CREATE TABLE NurseFormPriorityType (
    NurseFormPriorityTypeId CHAR(36) NOT NULL PRIMARY KEY,
    NurseFormPriorityTypeDescription VARCHAR(200) NOT NULL,
    NurseFormPriorityTypeShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO NurseFormPriorityType (NurseFormPriorityTypeId, NurseFormPriorityTypeDescription, NurseFormPriorityTypeShortcode) VALUES
    (UUID(), 'Urgent', 'URGENT'),
    (UUID(), 'Routine', 'ROUTINE');

CREATE TABLE PaediatricAdultAccessType (
    PaediatricAdultAccessTypeId CHAR(36) NOT NULL PRIMARY KEY,
    PaedAdultAccessTypeDescription VARCHAR(200) NOT NULL,
    PaedAdultAccessTypeShortCode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PaediatricAdultAccessType (PaediatricAdultAccessTypeId, PaedAdultAccessTypeDescription, PaedAdultAccessTypeShortCode) VALUES
    (UUID(), 'Adult', 'ADULT'),
    (UUID(), 'Paediatric', 'PAEDIATRIC'),
    (UUID(), 'Both', 'BOTH');

CREATE TABLE PatientStatus (
    PatientStatusId CHAR(36) NOT NULL PRIMARY KEY,
    PatientStatusDescription VARCHAR(200) NOT NULL,
    PatientStatusShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PatientStatus (PatientStatusId, PatientStatusDescription, PatientStatusShortcode, CrmReference) VALUES
    (UUID(), 'Moved', 'MOVED', NULL),
    (UUID(), 'Transfferedtootherhcp', 'TRANSFFEREDTOOTHERHCP', NULL),
    (UUID(), 'Inactive', 'INACTIVE', NULL),
    (UUID(), 'Tuberemoval', 'TUBEREMOVAL', NULL),
    (UUID(), 'Onhold', 'ONHOLD', NULL),
    (UUID(), 'Active', 'ACTIVE', NULL),
    (UUID(), 'Deceased', 'DECEASED', NULL),
    (UUID(), 'Duplicate', 'DUPLICATE', NULL),
    (UUID(), 'Nolongerfeeding', 'NOLONGERFEEDING', NULL);

CREATE TABLE PatientSubmissionStatus (
    PatientSubmissionStatusId CHAR(36) NOT NULL PRIMARY KEY,
    PatientSubmissionStatusDescription VARCHAR(200) NOT NULL,
    PatientSubmissionStatusShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PatientSubmissionStatus (PatientSubmissionStatusId, PatientSubmissionStatusDescription, PatientSubmissionStatusShortcode) VALUES
    (UUID(), 'Submitted', 'SUBMITTED'),
    (UUID(), 'Active', 'ACTIVE'),
    (UUID(), 'Rejected', 'REJECTED'),
    (UUID(), 'Savednotsubmitted', 'SAVEDNOTSUBMITTED'),
    (UUID(), 'Inactive', 'INACTIVE'),
    (UUID(), 'New', 'NEW'),
    (UUID(), 'Transferincomplete', 'TRANSFERINCOMPLETE'),
    (UUID(), 'Submission', 'SUBMISSION');

CREATE TABLE PatientType (
    PatientTypeId CHAR(36) NOT NULL PRIMARY KEY,
    PatientTypeDescription VARCHAR(200) NOT NULL,
    PatientTypeShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PatientType (PatientTypeId, PatientTypeDescription, PatientTypeShortcode) VALUES
    (UUID(), 'Patient', 'PATIENT'),
    (UUID(), 'Nonregistered', 'NONREGISTERED'),
    (UUID(), 'Preregistered', 'PREREGISTERED');

CREATE TABLE PatientUpliftPumpStatus (
    PatientUpliftPumpStatusId CHAR(36) NOT NULL PRIMARY KEY,
    PatientUpliftPumpStatusDescription VARCHAR(200) NOT NULL,
    PatientUpliftPumpStatusShortCode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PatientUpliftPumpStatus (PatientUpliftPumpStatusId, PatientUpliftPumpStatusDescription, PatientUpliftPumpStatusShortCode) VALUES
    (UUID(), 'Submitted', 'SUBMITTED'),
    (UUID(), 'Pending', 'PENDING');

CREATE TABLE PatientWelPackPreference (
    PackPreferenceId CHAR(36) NOT NULL PRIMARY KEY,
    PackPreferenceDescription VARCHAR(200) NOT NULL,
    PackPreferenceShortCode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO PatientWelPackPreference (PackPreferenceId, PackPreferenceDescription, PackPreferenceShortCode, CrmReference) VALUES
    (UUID(), 'By post', 'POST', NULL),
    (UUID(), 'By e-mail', 'EMAIL', NULL),
    (UUID(), 'No welcome pack', 'NONE', NULL);

CREATE TABLE ProductType (
    ProductTypeId CHAR(36) NOT NULL PRIMARY KEY,
    ProductTypeDescription VARCHAR(200) NOT NULL,
    ProductTypeShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO ProductType (ProductTypeId, ProductTypeDescription, ProductTypeShortcode, CrmReference) VALUES
    (UUID(), 'Feed', 'FEED', NULL),
    (UUID(), 'Plastics', 'PLASTIC', NULL),
    (UUID(), 'Ancillaries', 'ANCILLARY', NULL),
    (UUID(), 'Pump', 'PUMP', NULL);

CREATE TABLE ProductFrequencyType (
    ProductFrequencyTypeId CHAR(36) NOT NULL PRIMARY KEY,
    ProductFrequencyTypeDescription VARCHAR(200) NOT NULL,
    ProductFrequencyTypeShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    SequenceNo INT NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO ProductFrequencyType (ProductFrequencyTypeId, ProductFrequencyTypeDescription, ProductFrequencyTypeShortcode, CrmReference, SequenceNo) VALUES
    (UUID(), 'Monthly', 'MONTH', NULL, 1),
    (UUID(), 'One-off', 'ONEOFF', NULL, 2);

CREATE TABLE Salutation (
    SalutationId CHAR(36) NOT NULL PRIMARY KEY,
    SalutationDescription VARCHAR(200) NOT NULL,
    SalutationShortcode VARCHAR(100) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO Salutation (SalutationId, SalutationDescription, SalutationShortcode, CrmReference) VALUES
    (UUID(), 'Mr', 'MR', NULL),
    (UUID(), 'Mrs', 'MRS', NULL),
    (UUID(), 'Ms', 'MS', NULL),
    (UUID(), 'Miss', 'MISS', NULL),
    (UUID(), 'Dr', 'DR', NULL);

CREATE TABLE SystemApiCallType (
    SystemApiCallTypeId CHAR(36) NOT NULL PRIMARY KEY,
    SystemApiCallTypeDescription VARCHAR(200) NOT NULL,
    SystemApiCallTypeShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
-- shortcodes = EnumSystemApiCallType member names
INSERT INTO SystemApiCallType (SystemApiCallTypeId, SystemApiCallTypeDescription, SystemApiCallTypeShortcode) VALUES
    (UUID(), 'CRM_DIETICIANCREATION', 'CRM_DIETICIANCREATION'),
    (UUID(), 'CRM_PATIENTCREATION', 'CRM_PATIENTCREATION'),
    (UUID(), 'CRM_DIETICIANAMENDMENT', 'CRM_DIETICIANAMENDMENT'),
    (UUID(), 'CRM_PATIENTAMENDMENT', 'CRM_PATIENTAMENDMENT'),
    (UUID(), 'CRM_PATIENTEXISTENCECHECK', 'CRM_PATIENTEXISTENCECHECK'),
    (UUID(), 'CRM_PATIENTMIGRATEDNOTIFY', 'CRM_PATIENTMIGRATEDNOTIFY'),
    (UUID(), 'CRM_PATIENTGET', 'CRM_PATIENTGET'),
    (UUID(), 'CRM_UPDATEPATIENTMANAGINGHCP', 'CRM_UPDATEPATIENTMANAGINGHCP'),
    (UUID(), 'CRM_PUMPEXISTENCECHECK', 'CRM_PUMPEXISTENCECHECK'),
    (UUID(), 'CRM_PATIENTPENDINGREJECTAMENDDETGET', 'CRM_PATIENTPENDINGREJECTAMENDDETGET'),
    (UUID(), 'CRM_PATIENTCANCELAMENDMENTREQ', 'CRM_PATIENTCANCELAMENDMENTREQ'),
    (UUID(), 'CRM_PATIENTHISTORICALPRODUCTSGET', 'CRM_PATIENTHISTORICALPRODUCTSGET'),
    (UUID(), 'CRM_PATIENTUPLIFTPUMPGET', 'CRM_PATIENTUPLIFTPUMPGET'),
    (UUID(), 'CRM_PATIENTCREATEORDERGET', 'CRM_PATIENTCREATEORDERGET'),
    (UUID(), 'CRM_PATIENTSEARCH', 'CRM_PATIENTSEARCH'),
    (UUID(), 'CRM_PATIENTHISTORICALNOTESGET', 'CRM_PATIENTHISTORICALNOTESGET'),
    (UUID(), 'CRM_PATIENTINPGREORDERSGET', 'CRM_PATIENTINPGREORDERSGET'),
    (UUID(), 'EREG_PATIENTSUBMISSIONACCEPT', 'EREG_PATIENTSUBMISSIONACCEPT'),
    (UUID(), 'EREG_PATIENTSUBMISSIONREJECT', 'EREG_PATIENTSUBMISSIONREJECT'),
    (UUID(), 'EREG_PATIENTCREATE', 'EREG_PATIENTCREATE'),
    (UUID(), 'EREG_PATIENTUPDATE', 'EREG_PATIENTUPDATE'),
    (UUID(), 'EREG_PATIENTPRODUCTCREATE', 'EREG_PATIENTPRODUCTCREATE'),
    (UUID(), 'EREG_PATIENTPRODUCTUPDATE', 'EREG_PATIENTPRODUCTUPDATE'),
    (UUID(), 'EREG_ORDERDELIVERYLINECREATE', 'EREG_ORDERDELIVERYLINECREATE'),
    (UUID(), 'EREG_DIETICIANUPDATE', 'EREG_DIETICIANUPDATE'),
    (UUID(), 'EREG_DIETICIANSUBMISSIONACCEPT', 'EREG_DIETICIANSUBMISSIONACCEPT'),
    (UUID(), 'EREG_DIETICIANSUBMISSIONREJECT', 'EREG_DIETICIANSUBMISSIONREJECT'),
    (UUID(), 'EREG_PATIENTNURSEFORMCREATE', 'EREG_PATIENTNURSEFORMCREATE'),
    (UUID(), 'EREG_PATIENTORDERCREATE', 'EREG_PATIENTORDERCREATE'),
    (UUID(), 'EREG_DIETICIANCREATE', 'EREG_DIETICIANCREATE'),
    (UUID(), 'EREG_ORDERDELIVERYLINEUPDATE', 'EREG_ORDERDELIVERYLINEUPDATE'),
    (UUID(), 'CRM_PATIENTPRODUCTSDELIVERYDATESGET', 'CRM_PATIENTPRODUCTSDELIVERYDATESGET');

CREATE TABLE SystemApiCallEntityType (
    SystemApiCallEntityTypeId CHAR(36) NOT NULL PRIMARY KEY,
    SystemApiCallEntityTypeDescription VARCHAR(200) NOT NULL,
    SystemApiCallEntityTypeShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
-- shortcodes = EnumSystemApiCallEntityType member names
INSERT INTO SystemApiCallEntityType (SystemApiCallEntityTypeId, SystemApiCallEntityTypeDescription, SystemApiCallEntityTypeShortcode) VALUES
    (UUID(), 'Dietician', 'DIETICIAN'),
    (UUID(), 'Patient', 'PATIENT'),
    (UUID(), 'Nurse form', 'NURSEFORM'),
    (UUID(), 'Amendment', 'AMENDMENT'),
    (UUID(), 'Client', 'Client');

CREATE TABLE SystemNotificationCategory (
    SystemNotificationCategoryId CHAR(36) NOT NULL PRIMARY KEY,
    SystemNotificationCategoryDescription VARCHAR(200) NOT NULL,
    SystemNotificationCategoryShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO SystemNotificationCategory (SystemNotificationCategoryId, SystemNotificationCategoryDescription, SystemNotificationCategoryShortcode) VALUES
    (UUID(), 'Error', 'ERROR'),
    (UUID(), 'Information', 'INFORMATION');

CREATE TABLE SystemNotificationType (
    SystemNotificationTypeId CHAR(36) NOT NULL PRIMARY KEY,
    SystemNotificationTypeDescription VARCHAR(200) NOT NULL,
    SystemNotificationTypeShortcode VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
INSERT INTO SystemNotificationType (SystemNotificationTypeId, SystemNotificationTypeDescription, SystemNotificationTypeShortcode) VALUES
    (UUID(), 'E-mail', 'EMAIL'),
    (UUID(), 'SMS', 'SMS');

CREATE TABLE Contract (
    ContractId CHAR(36) NOT NULL PRIMARY KEY,
    ContractName VARCHAR(200) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);

-- Area nurse advisers (ANAs); they come from the CRM.
CREATE TABLE ANA (
    ANAId CHAR(36) NOT NULL PRIMARY KEY,
    ANAFirstName VARCHAR(200) NOT NULL,
    ANALastName VARCHAR(200) NOT NULL,
    ANAEmailAddress VARCHAR(200) NULL,
    ANATelephoneNumber VARCHAR(50) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);

CREATE TABLE ProductCategory (
    ProductCategoryId CHAR(36) NOT NULL PRIMARY KEY,
    ProductCategoryDescription VARCHAR(200) NOT NULL,
    ProductCategoryShortcode VARCHAR(100) NOT NULL,
    ProductTypeId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
CREATE TABLE ProductSubCategory (
    ProductSubCategoryId CHAR(36) NOT NULL PRIMARY KEY,
    ProductSubCategoryDescription VARCHAR(200) NOT NULL,
    ProductSubCategoryShortcode VARCHAR(100) NOT NULL,
    ProductCategoryId CHAR(36) NULL,
    ProductTypeId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- Products (from the CRM).
CREATE TABLE Product (
    ProductId CHAR(36) NOT NULL PRIMARY KEY,
    ProductDescription VARCHAR(500) NOT NULL,
    ListNumber VARCHAR(100) NULL,
    SupplierNumber VARCHAR(100) NULL,
    ProductTypeId CHAR(36) NULL,
    ProductCategoryId CHAR(36) NULL,
    ProductSubCategoryId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    IsCytebexProduct BOOLEAN NOT NULL DEFAULT TRUE,
    IsAwaitingRemoval BOOLEAN NOT NULL DEFAULT FALSE,
    CaseQuantity INT NULL,
    SizeOfContainer DECIMAL(18, 2) NULL,
    OrderingMultiples INT NULL,
    Alternateproduct VARCHAR(500) NULL,
    AlternateproductMessage VARCHAR(1000) NULL,
    EquivalentCytebexProductId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);

-- GP surgeries (TrustId: the trust a surgery is linked to), their contacts (GPs), pharmacies, hospitals.
CREATE TABLE GP (
    GPId CHAR(36) NOT NULL PRIMARY KEY,
    GPPractice VARCHAR(200) NOT NULL,
    GPAddressLine1 VARCHAR(200) NULL,
    GPAddressLine2 VARCHAR(200) NULL,
    GPAddressLine3 VARCHAR(200) NULL,
    GPAddressTown VARCHAR(100) NULL,
    GPAddressPostcode VARCHAR(20) NULL,
    GPTelephoneNumber VARCHAR(50) NULL,
    GPEmailAddress VARCHAR(200) NULL,
    CrmReference VARCHAR(100) NULL,
    TrustId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
CREATE TABLE GPContact (
    GPContactId CHAR(36) NOT NULL PRIMARY KEY,
    GPId CHAR(36) NOT NULL,
    GPContactFirstName VARCHAR(200) NULL,
    GPContactLastName VARCHAR(200) NULL,
    GPContactTelephoneNumber VARCHAR(50) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
CREATE TABLE Pharmacy (
    PharmacyId CHAR(36) NOT NULL PRIMARY KEY,
    PharmacyPractice VARCHAR(200) NOT NULL,
    PharmacyAddressLine1 VARCHAR(200) NULL,
    PharmacyAddressLine2 VARCHAR(200) NULL,
    PharmacyAddressLine3 VARCHAR(200) NULL,
    PharmacyAddressTown VARCHAR(100) NULL,
    PharmacyAddressPostcode VARCHAR(20) NULL,
    PharmacyTelephoneNumber VARCHAR(50) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);
CREATE TABLE Hospital (
    HospitalId CHAR(36) NOT NULL PRIMARY KEY,
    HospitalAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    HospitalName VARCHAR(200) NOT NULL,
    AddressLine1 VARCHAR(200) NULL,
    AddressLine2 VARCHAR(200) NULL,
    AddressLine3 VARCHAR(200) NULL,
    AddressTown VARCHAR(100) NULL,
    AddressPostcode VARCHAR(20) NULL,
    AddressCountryId CHAR(36) NULL,
    TelephoneNumber VARCHAR(50) NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    DateCreated DATETIME NOT NULL DEFAULT NOW(),
    DateModified DATETIME NOT NULL DEFAULT NOW()
);

-- Per-page e-mail domain rules and the patient data comparison settings per submission status.
CREATE TABLE EmailAddressValidationRegEx (
    EmailValidationRegExId CHAR(36) NOT NULL PRIMARY KEY,
    PageNameShortCode VARCHAR(100) NOT NULL,
    FieldNameShortCode VARCHAR(100) NOT NULL,
    DomainNameDescription VARCHAR(200) NULL,
    RegExPattern VARCHAR(1000) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
CREATE TABLE PatientDataComparisonConfig (
    PatientDataComparisonConfigId CHAR(36) NOT NULL PRIMARY KEY,
    PatientSubmissionStatusId CHAR(36) NOT NULL,
    IsEnabledComparison BOOLEAN NOT NULL DEFAULT FALSE,
    IsShowPatientDetails BOOLEAN NOT NULL DEFAULT FALSE,
    IsShowAddtnAddresses BOOLEAN NOT NULL DEFAULT FALSE,
    IsShowFeeds BOOLEAN NOT NULL DEFAULT FALSE,
    IsShowPlasticsAncillaries BOOLEAN NOT NULL DEFAULT FALSE,
    IsShowRegistrationInfo BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

-- Delivery couriers and their tracking addresses.
CREATE TABLE DeliveryCourier (
    DeliveryCourierId CHAR(36) NOT NULL PRIMARY KEY,
    DeliveryCourierShortCode VARCHAR(100) NOT NULL,
    DeliveryCourierURL VARCHAR(1000) NULL,
    CrmCourierId VARCHAR(100) NULL
);

-- Enteral tube lists (returned as tables to the pages).
CREATE TABLE EnteralTubeActivity (
    EnteralTubeActivityId CHAR(36) NOT NULL PRIMARY KEY,
    EnteralTubeActivityName VARCHAR(200) NOT NULL,
    SequenceNo INT NOT NULL DEFAULT 0
);
INSERT INTO EnteralTubeActivity (EnteralTubeActivityId, EnteralTubeActivityName, SequenceNo) VALUES
    (UUID(), 'Insertion', 1), (UUID(), 'Replacement', 2), (UUID(), 'Removal', 3);
CREATE TABLE EnteralTube (
    EnteralTubeId CHAR(36) NOT NULL PRIMARY KEY,
    EnteralTubeName VARCHAR(200) NOT NULL,
    SequenceNo INT NOT NULL DEFAULT 0
);
INSERT INTO EnteralTube (EnteralTubeId, EnteralTubeName, SequenceNo) VALUES
    (UUID(), 'Nasogastric', 1), (UUID(), 'Gastrostomy', 2), (UUID(), 'Jejunostomy', 3);

-- The one system configuration row.
CREATE TABLE SystemConfiguration (
    SystemConfigurationId CHAR(36) NOT NULL PRIMARY KEY,
    EmailCCAddress VARCHAR(500) NULL,
    EmailFooterAddress VARCHAR(1000) NULL,
    EmailFooterDepartment VARCHAR(200) NULL,
    EmailFooterEmailAddress VARCHAR(200) NULL,
    EmailFooterJobTitle VARCHAR(200) NULL,
    EmailFooterLegalNotice TEXT NULL,
    EmailFooterMobileNumber VARCHAR(50) NULL,
    EmailFooterName VARCHAR(200) NULL,
    EmailFooterOfficeNumber VARCHAR(50) NULL,
    EmailSenderName VARCHAR(200) NULL,
    EnglishLanguageId CHAR(36) NULL,
    CytebexDefaultFeedInvoiceAddressId CHAR(36) NULL,
    CytebexDefaultFeedSoldToId CHAR(36) NULL,
    CytebexDefaultFeedInvoiceNumber VARCHAR(100) NULL,
    CrmUnknownHcpId VARCHAR(100) NULL,
    DataMigrationJobHour INT NOT NULL DEFAULT 1,
    DataMigrationJobMinute INT NOT NULL DEFAULT 0,
    DataMigrationJobThreshold INT NOT NULL DEFAULT 100,
    CrmMaximumAutoReTry INT NOT NULL DEFAULT 3,
    IsEnablePerformanceMonitor BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
INSERT INTO SystemConfiguration (SystemConfigurationId, EmailSenderName, EmailFooterName, EmailFooterDepartment,
    EmailFooterLegalNotice, DateCreated, DateModified)
VALUES (UUID(), 'Cytebex eRegistration', 'Cytebex eRegistration', 'Customer Services',
    'This e-mail is confidential and intended for the addressee only.', NOW(), NOW());

DELIMITER $$

CREATE OR REPLACE PROCEDURE ActiveStatusSearch()
BEGIN
    SELECT x.ActiveStatusDescription, x.ActiveStatusId, x.ActiveStatusShortcode
    FROM ActiveStatus x WHERE x.IsActive = TRUE ORDER BY x.ActiveStatusDescription;
END$$

CREATE OR REPLACE PROCEDURE CarerTypeSearch()
BEGIN
    SELECT x.CarerTypeDescription, x.CarerTypeId, x.CarerTypeShortcode, x.CrmReference
    FROM CarerType x WHERE x.IsActive = TRUE ORDER BY x.CarerTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE ConsentObtainedSearch()
BEGIN
    SELECT x.ConsentObtainedDescription, x.ConsentObtainedId, x.ConsentObtainedShortcode, x.CrmReference
    FROM ConsentObtained x WHERE x.IsActive = TRUE ORDER BY x.ConsentObtainedDescription;
END$$

CREATE OR REPLACE PROCEDURE ContactMethodSearch()
BEGIN
    SELECT x.ContactMethodDescription, x.ContactMethodId, x.ContactMethodShortcode, x.CrmReference
    FROM ContactMethod x WHERE x.IsActive = TRUE ORDER BY x.ContactMethodDescription;
END$$

CREATE OR REPLACE PROCEDURE CountrySearch()
BEGIN
    SELECT x.CountryDescription, x.CountryId, x.CountryShortcode, x.CrmReference
    FROM Country x WHERE x.IsActive = TRUE ORDER BY x.CountryDescription;
END$$

CREATE OR REPLACE PROCEDURE FavouriteTypeSearch()
BEGIN
    SELECT x.FavouriteTypeDescription, x.FavouriteTypeId, x.FavouriteTypeShortcode, x.IsExcludedForUser
    FROM FavouriteType x WHERE x.IsActive = TRUE ORDER BY x.FavouriteTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE FeedingMethodSearch()
BEGIN
    SELECT x.FeedingMethodDescription, x.FeedingMethodId, x.FeedingMethodShortCode, x.CrmReference
    FROM FeedingMethod x WHERE x.IsActive = TRUE ORDER BY x.FeedingMethodDescription;
END$$

CREATE OR REPLACE PROCEDURE FileFormatSearch()
BEGIN
    SELECT x.FileFormatDescription, x.FileFormatId, x.FileFormatShortcode, x.FileFormatBrowseContentType
    FROM FileFormat x WHERE x.IsActive = TRUE ORDER BY x.FileFormatDescription;
END$$

CREATE OR REPLACE PROCEDURE NurseFormPriorityTypeSearch()
BEGIN
    SELECT x.NurseFormPriorityTypeDescription, x.NurseFormPriorityTypeId, x.NurseFormPriorityTypeShortcode
    FROM NurseFormPriorityType x WHERE x.IsActive = TRUE ORDER BY x.NurseFormPriorityTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE PaediatricAdultAccessTypeSearch()
BEGIN
    SELECT x.PaedAdultAccessTypeDescription, x.PaediatricAdultAccessTypeId, x.PaedAdultAccessTypeShortCode
    FROM PaediatricAdultAccessType x WHERE x.IsActive = TRUE ORDER BY x.PaedAdultAccessTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE PatientStatusSearch()
BEGIN
    SELECT x.PatientStatusDescription, x.PatientStatusId, x.PatientStatusShortcode, x.CrmReference
    FROM PatientStatus x WHERE x.IsActive = TRUE ORDER BY x.PatientStatusDescription;
END$$

CREATE OR REPLACE PROCEDURE PatientSubmissionStatusSearch()
BEGIN
    SELECT x.PatientSubmissionStatusDescription, x.PatientSubmissionStatusId, x.PatientSubmissionStatusShortcode
    FROM PatientSubmissionStatus x WHERE x.IsActive = TRUE ORDER BY x.PatientSubmissionStatusDescription;
END$$

CREATE OR REPLACE PROCEDURE PatientTypeSearch()
BEGIN
    SELECT x.PatientTypeDescription, x.PatientTypeId, x.PatientTypeShortcode
    FROM PatientType x WHERE x.IsActive = TRUE ORDER BY x.PatientTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE PatientUpliftPumpStatusSearch()
BEGIN
    SELECT x.PatientUpliftPumpStatusDescription, x.PatientUpliftPumpStatusId, x.PatientUpliftPumpStatusShortCode
    FROM PatientUpliftPumpStatus x WHERE x.IsActive = TRUE ORDER BY x.PatientUpliftPumpStatusDescription;
END$$

CREATE OR REPLACE PROCEDURE PatientWelPackPreferenceSearch()
BEGIN
    SELECT x.PackPreferenceDescription, x.PackPreferenceId, x.PackPreferenceShortCode, x.CrmReference
    FROM PatientWelPackPreference x WHERE x.IsActive = TRUE ORDER BY x.PackPreferenceDescription;
END$$

CREATE OR REPLACE PROCEDURE ProductTypeSearch()
BEGIN
    SELECT x.ProductTypeDescription, x.ProductTypeId, x.ProductTypeShortcode, x.CrmReference
    FROM ProductType x WHERE x.IsActive = TRUE ORDER BY x.ProductTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE ProductFrequencyTypeSearch()
BEGIN
    SELECT x.ProductFrequencyTypeDescription, x.ProductFrequencyTypeId, x.ProductFrequencyTypeShortcode, x.CrmReference, x.SequenceNo
    FROM ProductFrequencyType x WHERE x.IsActive = TRUE ORDER BY x.ProductFrequencyTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE SalutationSearch()
BEGIN
    SELECT x.SalutationDescription, x.SalutationId, x.SalutationShortcode, x.CrmReference
    FROM Salutation x WHERE x.IsActive = TRUE ORDER BY x.SalutationDescription;
END$$

CREATE OR REPLACE PROCEDURE SystemApiCallTypeSearch()
BEGIN
    SELECT x.SystemApiCallTypeDescription, x.SystemApiCallTypeId, x.SystemApiCallTypeShortcode
    FROM SystemApiCallType x WHERE x.IsActive = TRUE ORDER BY x.SystemApiCallTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE SystemApiCallEntityTypeSearch()
BEGIN
    SELECT x.SystemApiCallEntityTypeDescription, x.SystemApiCallEntityTypeId, x.SystemApiCallEntityTypeShortcode
    FROM SystemApiCallEntityType x WHERE x.IsActive = TRUE ORDER BY x.SystemApiCallEntityTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE SystemNotificationCategorySearch()
BEGIN
    SELECT x.SystemNotificationCategoryDescription, x.SystemNotificationCategoryId, x.SystemNotificationCategoryShortcode
    FROM SystemNotificationCategory x WHERE x.IsActive = TRUE ORDER BY x.SystemNotificationCategoryDescription;
END$$

CREATE OR REPLACE PROCEDURE SystemNotificationTypeSearch()
BEGIN
    SELECT x.SystemNotificationTypeDescription, x.SystemNotificationTypeId, x.SystemNotificationTypeShortcode
    FROM SystemNotificationType x WHERE x.IsActive = TRUE ORDER BY x.SystemNotificationTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE ContractSearch()
BEGIN
    SELECT c.ContractName, c.ContractId, c.CrmReference FROM Contract c ORDER BY c.ContractName;
END$$

-- ANAs, optionally by (part of) the first or last name.
CREATE OR REPLACE PROCEDURE ANASearch(IN ANAName VARCHAR(200))
BEGIN
    SELECT a.ANAEmailAddress, a.ANATelephoneNumber, a.ANAId, a.ANAFirstName, a.ANALastName, a.CrmReference,
           a.IsActive, a.DateCreated, a.DateModified
    FROM ANA a
    WHERE ANAName IS NULL OR CONCAT(a.ANAFirstName, ' ', a.ANALastName) LIKE CONCAT('%', ANAName, '%')
    ORDER BY a.ANAFirstName, a.ANALastName;
END$$

CREATE OR REPLACE PROCEDURE ProductCategorySearch()
BEGIN
    SELECT c.ProductCategoryDescription, c.ProductCategoryId, c.ProductCategoryShortcode, c.ProductTypeId, c.CrmReference, c.IsActive
    FROM ProductCategory c ORDER BY c.ProductCategoryDescription;
END$$

CREATE OR REPLACE PROCEDURE ProductSubCategorySearch()
BEGIN
    SELECT s.ProductSubCategoryDescription, s.ProductSubCategoryId, s.ProductSubCategoryShortcode, s.ProductCategoryId,
           s.ProductTypeId, s.CrmReference
    FROM ProductSubCategory s WHERE s.IsActive = TRUE ORDER BY s.ProductSubCategoryDescription;
END$$

-- Products (not deleted), optionally only those (not) awaiting removal.
CREATE OR REPLACE PROCEDURE ProductSearch(IN IsAwaitingRemoval BOOLEAN)
BEGIN
    SELECT p.ListNumber, p.ProductCategoryId, p.ProductDescription, p.ProductId, p.ProductSubCategoryId, p.ProductTypeId,
           pt.ProductTypeShortcode, p.SupplierNumber, p.CrmReference, p.DateCreated, p.DateModified, p.IsActive,
           p.IsCytebexProduct, p.IsAwaitingRemoval, p.CaseQuantity, p.SizeOfContainer, p.OrderingMultiples,
           p.Alternateproduct, p.AlternateproductMessage, p.EquivalentCytebexProductId
    FROM Product p
    LEFT JOIN ProductType pt ON pt.ProductTypeId = p.ProductTypeId
    WHERE p.IsDeleted = FALSE AND (IsAwaitingRemoval IS NULL OR p.IsAwaitingRemoval = IsAwaitingRemoval)
    ORDER BY p.ProductDescription;
END$$

-- Every product, deleted ones too, optionally only those (not) awaiting removal.
CREATE OR REPLACE PROCEDURE ProductAllSearch(IN IsAwaitingRemoval BOOLEAN)
BEGIN
    SELECT p.ListNumber, p.ProductCategoryId, p.ProductDescription, p.ProductId, p.ProductSubCategoryId, p.ProductTypeId,
           pt.ProductTypeShortcode, p.SupplierNumber, p.CrmReference, p.DateCreated, p.DateModified, p.IsActive,
           p.IsCytebexProduct, p.IsAwaitingRemoval, p.CaseQuantity, p.SizeOfContainer, p.OrderingMultiples,
           p.Alternateproduct, p.AlternateproductMessage, p.EquivalentCytebexProductId
    FROM Product p
    LEFT JOIN ProductType pt ON pt.ProductTypeId = p.ProductTypeId
    WHERE IsAwaitingRemoval IS NULL OR p.IsAwaitingRemoval = IsAwaitingRemoval
    ORDER BY p.ProductDescription;
END$$

-- GP surgeries by any of the filters (town, CRM reference, name / practice as parts of the practice name).
CREATE OR REPLACE PROCEDURE GPSearch(IN GPAddressTown VARCHAR(100), IN CrmReference VARCHAR(100), IN GPName VARCHAR(200),
    IN GPPractice VARCHAR(200))
BEGIN
    SELECT g.GPAddressLine1, g.GPAddressLine2, g.GPAddressLine3, g.GPAddressPostcode, g.GPId, g.GPAddressTown,
           g.CrmReference, g.GPPractice, g.GPTelephoneNumber, g.GPEmailAddress, g.IsActive
    FROM GP g
    WHERE (GPAddressTown IS NULL OR g.GPAddressTown LIKE CONCAT('%', GPAddressTown, '%'))
      AND (CrmReference IS NULL OR g.CrmReference = CrmReference)
      AND (GPName IS NULL OR g.GPPractice LIKE CONCAT('%', GPName, '%'))
      AND (GPPractice IS NULL OR g.GPPractice LIKE CONCAT('%', GPPractice, '%'))
    ORDER BY g.GPPractice;
END$$

-- GP contacts with their surgery's address, optionally of one surgery.
CREATE OR REPLACE PROCEDURE GPContactSearch(IN GPId CHAR(36))
BEGIN
    SELECT c.GPId, c.GPContactId, c.CrmReference, c.GPContactFirstName, c.GPContactLastName, c.GPContactTelephoneNumber,
           g.GPAddressLine1, g.GPAddressLine2, g.GPAddressLine3, g.GPAddressPostcode, g.GPAddressTown, g.GPPractice, c.IsActive
    FROM GPContact c JOIN GP g ON g.GPId = c.GPId
    WHERE GPId IS NULL OR c.GPId = GPId
    ORDER BY c.GPContactLastName, c.GPContactFirstName;
END$$

-- The surgeries linked to a trust, one row each.
CREATE OR REPLACE PROCEDURE GPTrustSearch()
BEGIN
    SELECT g.GPId, g.TrustId, t.IsLinkSurgeries, t.TrustName
    FROM GP g JOIN Trust t ON t.TrustId = g.TrustId
    ORDER BY t.TrustName;
END$$

CREATE OR REPLACE PROCEDURE PharmacySearch(IN PharmacyAddressTown VARCHAR(100), IN CrmReference VARCHAR(100),
    IN PharmacyName VARCHAR(200), IN PharmacyPractice VARCHAR(200))
BEGIN
    SELECT p.PharmacyAddressLine1, p.PharmacyAddressLine2, p.PharmacyAddressLine3, p.PharmacyAddressPostcode, p.PharmacyId,
           p.PharmacyAddressTown, p.CrmReference, p.PharmacyPractice, p.PharmacyTelephoneNumber, p.IsActive
    FROM Pharmacy p
    WHERE (PharmacyAddressTown IS NULL OR p.PharmacyAddressTown LIKE CONCAT('%', PharmacyAddressTown, '%'))
      AND (CrmReference IS NULL OR p.CrmReference = CrmReference)
      AND (PharmacyName IS NULL OR p.PharmacyPractice LIKE CONCAT('%', PharmacyName, '%'))
      AND (PharmacyPractice IS NULL OR p.PharmacyPractice LIKE CONCAT('%', PharmacyPractice, '%'))
    ORDER BY p.PharmacyPractice;
END$$

CREATE OR REPLACE PROCEDURE HospitalSearch(IN HospitalId CHAR(36), IN HospitalName VARCHAR(200), IN IsActive BOOLEAN)
BEGIN
    SELECT h.HospitalAutoNumber, h.HospitalId, h.HospitalName, h.AddressLine1, h.AddressLine2, h.AddressLine3, h.AddressTown,
           h.AddressPostcode, h.AddressCountryId, h.TelephoneNumber, h.CrmReference, h.DateCreated, h.DateModified
    FROM Hospital h
    WHERE (HospitalId IS NULL OR h.HospitalId = HospitalId)
      AND (HospitalName IS NULL OR h.HospitalName LIKE CONCAT('%', HospitalName, '%'))
      AND (IsActive IS NULL OR h.IsActive = IsActive)
    ORDER BY h.HospitalName;
END$$

CREATE OR REPLACE PROCEDURE EmailAddressValidationRegExSearch()
BEGIN
    SELECT e.EmailValidationRegExId, e.PageNameShortCode, e.FieldNameShortCode, e.DomainNameDescription, e.RegExPattern, e.IsActive
    FROM EmailAddressValidationRegEx e;
END$$

CREATE OR REPLACE PROCEDURE PatientDataComparisonConfigSearch()
BEGIN
    SELECT c.PatientDataComparisonConfigId, c.PatientSubmissionStatusId, c.IsEnabledComparison, c.IsShowPatientDetails,
           c.IsShowAddtnAddresses, c.IsShowFeeds, c.IsShowPlasticsAncillaries, c.IsShowRegistrationInfo, c.IsActive
    FROM PatientDataComparisonConfig c;
END$$

CREATE OR REPLACE PROCEDURE DeliveryCourierSearch()
BEGIN
    SELECT d.DeliveryCourierURL, d.DeliveryCourierId, d.DeliveryCourierShortCode, d.CrmCourierId
    FROM DeliveryCourier d ORDER BY d.DeliveryCourierShortCode;
END$$

CREATE OR REPLACE PROCEDURE EnteralTubeActivityListSearch()
BEGIN
    SELECT e.EnteralTubeActivityId, e.EnteralTubeActivityName FROM EnteralTubeActivity e ORDER BY e.SequenceNo;
END$$

CREATE OR REPLACE PROCEDURE EnteralTubesListSearch()
BEGIN
    SELECT e.EnteralTubeId, e.EnteralTubeName FROM EnteralTube e ORDER BY e.SequenceNo;
END$$

-- The system configuration, with the (encrypted) name of whoever changed it last.
CREATE OR REPLACE PROCEDURE SystemConfigurationSearch()
BEGIN
    SELECT s.EmailCCAddress, s.EmailFooterAddress, s.EmailFooterDepartment, s.EmailFooterEmailAddress, s.EmailFooterJobTitle,
           s.EmailFooterLegalNotice, s.EmailFooterMobileNumber, s.EmailFooterName, s.EmailFooterOfficeNumber,
           s.EmailSenderName, s.SystemConfigurationId, s.EnglishLanguageId, s.CytebexDefaultFeedInvoiceAddressId,
           s.CytebexDefaultFeedSoldToId, s.CytebexDefaultFeedInvoiceNumber, s.CrmUnknownHcpId, s.DataMigrationJobHour,
           s.DataMigrationJobMinute, s.DataMigrationJobThreshold, s.CrmMaximumAutoReTry, s.IsEnablePerformanceMonitor,
           s.ModifiedBy, s.DateCreated, s.DateModified, mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName
    FROM SystemConfiguration s
    LEFT JOIN [User] mu ON mu.UserId = s.ModifiedBy
    LIMIT 1;
END$$

-- Updates the system configuration row; Success (10000).
CREATE OR REPLACE PROCEDURE SystemConfigurationSave(IN EmailCCAddress VARCHAR(500), IN EmailFooterAddress VARCHAR(1000),
    IN EmailFooterDepartment VARCHAR(200), IN EmailFooterEmailAddress VARCHAR(200), IN EmailFooterJobTitle VARCHAR(200),
    IN EmailFooterLegalNotice TEXT, IN EmailFooterMobileNumber VARCHAR(50), IN EmailFooterName VARCHAR(200),
    IN EmailFooterOfficeNumber VARCHAR(50), IN EmailSenderName VARCHAR(200), IN UserId CHAR(36),
    IN CytebexDefaultFeedInvoiceNumber VARCHAR(100), IN CytebexDefaultFeedInvoiceAddressId CHAR(36),
    IN CytebexDefaultFeedSoldToId CHAR(36), IN EnglishLanguageId CHAR(36), IN CrmMaximumAutoReTry INT,
    IN DataMigrationJobThreshold INT, IN DataMigrationJobMinute INT, IN DataMigrationJobHour INT,
    IN IsEnablePerformanceMonitor BOOLEAN, IN CrmUnknownHcpId VARCHAR(100))
BEGIN
    UPDATE SystemConfiguration s SET s.EmailCCAddress = EmailCCAddress, s.EmailFooterAddress = EmailFooterAddress,
        s.EmailFooterDepartment = EmailFooterDepartment, s.EmailFooterEmailAddress = EmailFooterEmailAddress,
        s.EmailFooterJobTitle = EmailFooterJobTitle, s.EmailFooterLegalNotice = EmailFooterLegalNotice,
        s.EmailFooterMobileNumber = EmailFooterMobileNumber, s.EmailFooterName = EmailFooterName,
        s.EmailFooterOfficeNumber = EmailFooterOfficeNumber, s.EmailSenderName = EmailSenderName,
        s.CytebexDefaultFeedInvoiceNumber = CytebexDefaultFeedInvoiceNumber,
        s.CytebexDefaultFeedInvoiceAddressId = CytebexDefaultFeedInvoiceAddressId,
        s.CytebexDefaultFeedSoldToId = CytebexDefaultFeedSoldToId, s.EnglishLanguageId = EnglishLanguageId,
        s.CrmMaximumAutoReTry = CrmMaximumAutoReTry, s.DataMigrationJobThreshold = DataMigrationJobThreshold,
        s.DataMigrationJobMinute = DataMigrationJobMinute, s.DataMigrationJobHour = DataMigrationJobHour,
        s.IsEnablePerformanceMonitor = IsEnablePerformanceMonitor, s.CrmUnknownHcpId = CrmUnknownHcpId,
        s.ModifiedBy = UserId, s.DateModified = NOW();
    SELECT 10000 AS ResponseCode;
END$$

DELIMITER ;

-- Users and access: tables and reference rows (UserDataProvider, LookupDataProvider.Role/TrustAccessType/
-- UserSecurityQuestion/UserSubmissionStatus). Personal fields hold the text DataProviderBase encrypted.
CREATE TABLE Role (
    RoleId CHAR(36) NOT NULL PRIMARY KEY,
    RoleShortcode VARCHAR(50) NOT NULL,
    RoleDescription VARCHAR(200) NOT NULL
);

-- Shortcodes are the names of the Role enum.
INSERT INTO Role (RoleId, RoleShortcode, RoleDescription) VALUES
    ('00000000-0000-0000-0001-000000000001', 'ABBOTTADMIN', 'Cytebex Administrator'),
    ('00000000-0000-0000-0001-000000000002', 'HCP', 'HCP'),
    ('00000000-0000-0000-0001-000000000003', 'HCPADMIN', 'HCP Administrator'),
    ('00000000-0000-0000-0001-000000000004', 'ANA', 'ANA'),
    ('00000000-0000-0000-0001-000000000005', 'NM', 'Nurse Manager'),
    ('00000000-0000-0000-0001-000000000006', 'Admin', 'Administrator'),
    ('00000000-0000-0000-0001-000000000007', 'SystemAdmin', 'System Administrator');

CREATE TABLE TrustAccessType (
    TrustAccessTypeId CHAR(36) NOT NULL PRIMARY KEY,
    TrustAccessTypeShortcode VARCHAR(50) NOT NULL,
    TrustAccessTypeDescription VARCHAR(200) NOT NULL
);

-- Shortcodes are the names of EnumTrustAccessType.
INSERT INTO TrustAccessType (TrustAccessTypeId, TrustAccessTypeShortcode, TrustAccessTypeDescription) VALUES
    ('00000000-0000-0000-0002-000000000001', 'PATIENTREADONLY', 'Read only access'),
    ('00000000-0000-0000-0002-000000000002', 'PATIENTREPORTS', 'Patients and reports'),
    ('00000000-0000-0000-0002-000000000003', 'PATIENTONLY', 'Read and write access'),
    ('00000000-0000-0000-0002-000000000004', 'PATIENTREPORTSREADONLY', 'Patients and reports, read only'),
    ('00000000-0000-0000-0002-000000000005', 'REQUESTORDERONLY', 'Request orders only'),
    ('00000000-0000-0000-0002-000000000006', 'PROPOSEAMENDMENTS', 'Propose amendments');

CREATE TABLE UserSubmissionStatus (
    UserSubmissionStatusId CHAR(36) NOT NULL PRIMARY KEY,
    UserSubmissionStatusShortcode VARCHAR(50) NOT NULL,
    UserSubmissionStatusDescription VARCHAR(200) NOT NULL
);

INSERT INTO UserSubmissionStatus (UserSubmissionStatusId, UserSubmissionStatusShortcode, UserSubmissionStatusDescription) VALUES
    ('00000000-0000-0000-0003-000000000001', 'NEW', 'New'),
    ('00000000-0000-0000-0003-000000000002', 'SUBMITTED', 'Submitted'),
    ('00000000-0000-0000-0003-000000000003', 'ACCEPTED', 'Accepted'),
    ('00000000-0000-0000-0003-000000000004', 'REJECTED', 'Rejected');

CREATE TABLE UserSecurityQuestion (
    UserSecurityQuestionId CHAR(36) NOT NULL PRIMARY KEY,
    UserSecurityQuestionDescription VARCHAR(300) NOT NULL,
    SecurityLevel INT NOT NULL
);

INSERT INTO UserSecurityQuestion (UserSecurityQuestionId, UserSecurityQuestionDescription, SecurityLevel) VALUES
    ('00000000-0000-0000-0004-000000000001', 'What was the name of your first school?', 1),
    ('00000000-0000-0000-0004-000000000002', 'What is your mother''s maiden name?', 2),
    ('00000000-0000-0000-0004-000000000003', 'What was the name of your first pet?', 3);

-- Every other area joins on UserId, FirstName, LastName.
CREATE TABLE [User] (
    UserId CHAR(36) NOT NULL PRIMARY KEY,
    Username VARCHAR(500) NOT NULL,
    Password VARCHAR(500) NULL,
    EsignaturePassword VARCHAR(500) NULL,
    LasteSignSubmittedDate DATETIME NULL,
    LastLoginSubmittedDate DATETIME NULL,
    SecurityToken VARCHAR(100) NULL,
    RoleId CHAR(36) NOT NULL,
    SalutationId CHAR(36) NULL,
    FirstName VARCHAR(500) NULL,
    MiddleName VARCHAR(500) NULL,
    LastName VARCHAR(500) NULL,
    EmailAddress VARCHAR(500) NULL,
    IndividualEmailAddress VARCHAR(500) NULL,
    TelephoneNumber VARCHAR(500) NULL,
    TelephoneExtension VARCHAR(500) NULL,
    MobileNumber VARCHAR(500) NULL,
    Department VARCHAR(500) NULL,
    IsAddressDifferentAsDU BOOLEAN NOT NULL DEFAULT FALSE,
    AddressLine1 VARCHAR(500) NULL,
    AddressLine2 VARCHAR(500) NULL,
    AddressLine3 VARCHAR(500) NULL,
    AddressPostcode VARCHAR(500) NULL,
    AddressTown VARCHAR(500) NULL,
    AddressCountryId CHAR(36) NULL,
    HospitalId CHAR(36) NULL,
    ContractId CHAR(36) NULL,
    TrustId CHAR(36) NULL,
    JobTitleId CHAR(36) NULL,
    ActiveStatusId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    UserSubmissionStatusId CHAR(36) NULL,
    UserSubmissionDateTimeIssued DATETIME NULL,
    UserSubmissionDateTimeAccepted DATETIME NULL,
    UserSubmissionDateTimeRejected DATETIME NULL,
    UserSubmissionRejectionReason VARCHAR(2000) NULL,
    CurrentUserRegimentId CHAR(36) NULL,
    LastUserRegimentId CHAR(36) NULL,
    IsAccountLocked BOOLEAN NOT NULL DEFAULT FALSE,
    LockReason VARCHAR(500) NULL,
    IsPasswordChangeRequired BOOLEAN NOT NULL DEFAULT FALSE,
    IsRegistrationComplete BOOLEAN NOT NULL DEFAULT FALSE,
    FailedLoginAttempts INT NOT NULL DEFAULT 0,
    FailedInternetAccessAttempts INT NOT NULL DEFAULT 0,
    DateCurrentLoggedIn DATETIME NULL,
    DateLastLoggedIn DATETIME NULL,
    DateLastLocked DATETIME NULL,
    LastVerifiedDate DATETIME NULL,
    IsEnableAutoSave BOOLEAN NOT NULL DEFAULT FALSE,
    IsEnableCloseWindowOnLogOff BOOLEAN NOT NULL DEFAULT FALSE,
    IsEnableFullScreen BOOLEAN NOT NULL DEFAULT FALSE,
    IsEnableQuickTip BOOLEAN NOT NULL DEFAULT FALSE,
    IsEnableStickySearch BOOLEAN NOT NULL DEFAULT FALSE,
    IsReceiveNurseFormAlert BOOLEAN NOT NULL DEFAULT FALSE,
    IsHCPHasViewTaskAccess BOOLEAN NOT NULL DEFAULT FALSE,
    IsReceiveAlerts BOOLEAN NOT NULL DEFAULT FALSE,
    IsNotifyAcknowledged BOOLEAN NOT NULL DEFAULT FALSE,
    IsNotifyBooked BOOLEAN NOT NULL DEFAULT FALSE,
    IsNotifyCompleted BOOLEAN NOT NULL DEFAULT FALSE,
    IsNotifyCancelled BOOLEAN NOT NULL DEFAULT FALSE,
    IsHasPSSFAdminAccess BOOLEAN NOT NULL DEFAULT FALSE,
    IsRestrictCytebexFeedsOnly BOOLEAN NOT NULL DEFAULT FALSE,
    IsEnableInternetAccess BOOLEAN NOT NULL DEFAULT FALSE,
    DefaultDisplayFilterHcpId CHAR(36) NULL,
    DefaultDisplayFilterPatientStatusId CHAR(36) NULL,
    DefaultDisplayFilterPatientSubmissionStatusId CHAR(36) NULL,
    DefaultDisplayFilterTrustId CHAR(36) NULL,
    DefaultDisplayPatientPerView VARCHAR(20) NULL,
    DefaultDisplayFavouriteListLenth INT NULL,
    DefaultDisplaySortColumn VARCHAR(100) NULL,
    DefaultDisplayAdultPaediatric VARCHAR(50) NULL,
    UserSecurityQuestionId1 CHAR(36) NULL,
    UserSecurityQuestionId2 CHAR(36) NULL,
    UserSecurityQuestionId3 CHAR(36) NULL,
    UserSecurityAnswer1 VARCHAR(500) NULL,
    UserSecurityAnswer2 VARCHAR(500) NULL,
    UserSecurityAnswer3 VARCHAR(500) NULL,
    SignatureImage LONGBLOB NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    DateDeleted DATETIME NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_User_Username (Username)
);

-- A user's access to the trusts (included or excluded), with the access type; removed rows are kept as IsDeleted.
CREATE TABLE UserTrustAccess (
    UserTrustAccessId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    TrustId CHAR(36) NOT NULL,
    TrustAccessTypeId CHAR(36) NULL,
    PaediatricAdultAccessTypeId CHAR(36) NULL,
    IsDefaultTrust BOOLEAN NOT NULL DEFAULT FALSE,
    IsIncluded BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_UserTrustAccess_User (UserId)
);

CREATE TABLE UserContract (
    UserContractId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    ContractId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

CREATE TABLE UserFavouriteProduct (
    UserFavouriteProductId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    TrustId CHAR(36) NULL,
    ProductId CHAR(36) NOT NULL,
    FavouriteTypeId CHAR(36) NULL,
    IsIncluded BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- A snapshot of the user's details at each registration submission or amendment.
CREATE TABLE UserRegiment (
    UserRegimentId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    IsAmendment BOOLEAN NOT NULL DEFAULT FALSE,
    UserSubmissionStatusId CHAR(36) NOT NULL,
    UserSubmissionDateTimeIssued DATETIME NULL,
    UserSubmissionDateTimeAccepted DATETIME NULL,
    UserSubmissionDateTimeRejected DATETIME NULL,
    RejectionReason VARCHAR(2000) NULL,
    Username VARCHAR(500) NULL,
    SalutationId CHAR(36) NULL,
    FirstName VARCHAR(500) NULL,
    MiddleName VARCHAR(500) NULL,
    LastName VARCHAR(500) NULL,
    EmailAddress VARCHAR(500) NULL,
    IndividualEmailAddress VARCHAR(500) NULL,
    TelephoneNumber VARCHAR(500) NULL,
    TelephoneExtension VARCHAR(500) NULL,
    MobileNumber VARCHAR(500) NULL,
    Department VARCHAR(500) NULL,
    IsAddressDifferentAsDU BOOLEAN NOT NULL DEFAULT FALSE,
    AddressLine1 VARCHAR(500) NULL,
    AddressLine2 VARCHAR(500) NULL,
    AddressLine3 VARCHAR(500) NULL,
    AddressPostcode VARCHAR(500) NULL,
    AddressTown VARCHAR(500) NULL,
    AddressCountryId CHAR(36) NULL,
    HospitalId CHAR(36) NULL,
    ContractId CHAR(36) NULL,
    TrustId CHAR(36) NULL,
    JobTitleId CHAR(36) NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

CREATE TABLE UserSMSTextCode (
    UserSMSTextCodeId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    SMSTextCode VARCHAR(50) NOT NULL,
    DateCreated DATETIME NOT NULL
);

CREATE TABLE UserAutoCache (
    UserId CHAR(36) NOT NULL PRIMARY KEY,
    AutoCacheContents LONGTEXT NULL,
    DateLastAutoCached DATETIME NOT NULL
);

-- An access request from someone without an account (all fields encrypted by the caller).
CREATE TABLE UserRegistrationRequest (
    UserRegRequestID CHAR(36) NOT NULL PRIMARY KEY,
    FirstName VARCHAR(500) NULL,
    LastName VARCHAR(500) NULL,
    JobTitle VARCHAR(500) NULL,
    RoleDescription VARCHAR(500) NULL,
    ColleagueName VARCHAR(500) NULL,
    EmailAddress VARCHAR(500) NULL,
    ContactNumber VARCHAR(500) NULL,
    TrustRequestedAccess VARCHAR(1000) NULL,
    ServiceLeadEmailAddress VARCHAR(500) NULL,
    PatientType VARCHAR(500) NULL,
    Comments VARCHAR(4000) NULL,
    IndividualEmailAddress VARCHAR(500) NULL,
    DateCreated DATETIME NOT NULL
);

-- The SMS number of an ANA (encrypted by the caller).
CREATE TABLE SMSData (
    ANAId CHAR(36) NOT NULL PRIMARY KEY,
    SMSNumber VARCHAR(500) NULL,
    ModifiedBy CHAR(36) NULL,
    DateModified DATETIME NOT NULL
);

-- One row per change made to a user account.
CREATE TABLE UserAudit (
    UserAuditId CHAR(36) NOT NULL PRIMARY KEY,
    UserId CHAR(36) NOT NULL,
    AuditDescription VARCHAR(500) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    KEY IX_UserAudit_User (UserId)
);

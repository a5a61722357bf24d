-- Users and access: accounts, searches, registration workflow, contracts, trust access, favourites,
-- reports and the user reference lists (UserDataProvider, LookupDataProvider).
-- Joins other areas' tables (Trust, Contract, Hospital, JobTitle, Salutation, ActiveStatus, Country,
-- PaediatricAdultAccessType, Product, ProductType, FavouriteType) with LEFT JOIN by their key names.
-- ResponseCode numbers: Success 10000, DuplicateRecord 40002, PendingAccountStatus 42009,
-- PendingAmendment 42010, RecordNotFound 90001.
DELIMITER $$

-- One user by id (optionally only when assigned to the contract).
CREATE OR REPLACE PROCEDURE UserGet(IN userId CHAR(36), IN ContractId CHAR(36))
BEGIN
    SELECT r.RoleShortcode, u.HospitalId, h.HospitalName, j.JobTitleDescription, j.JobTitleShortcode AS JobTitleShortCode,
           u.ContractId, u.TrustId, t.TrustName, u.EmailAddress, u.FirstName, u.JobTitleId, u.LastName, u.MobileNumber,
           u.RoleId, u.TelephoneExtension, u.TelephoneNumber, u.UserId, u.Username, u.SecurityToken, u.IsAccountLocked,
           u.IsPasswordChangeRequired, u.IsRegistrationComplete, u.ActiveStatusId, u.SalutationId, u.MiddleName,
           u.IsAddressDifferentAsDU, u.Department, u.AddressLine1, u.AddressLine2, u.AddressLine3, u.AddressPostcode,
           u.AddressTown, u.AddressCountryId, u.IsEnableAutoSave, u.IsEnableCloseWindowOnLogOff, u.IsEnableFullScreen,
           u.IsEnableQuickTip, u.IsEnableStickySearch,
           fn_Bool(EXISTS (SELECT 1 FROM UserRegiment g JOIN UserSubmissionStatus gs ON gs.UserSubmissionStatusId = g.UserSubmissionStatusId
                           WHERE g.UserId = u.UserId AND g.IsAmendment = TRUE AND gs.UserSubmissionStatusShortcode = 'SUBMITTED')) AS IsHasPendingRegiment,
           u.IsReceiveNurseFormAlert, u.IsHCPHasViewTaskAccess, u.IsReceiveAlerts, u.IsNotifyAcknowledged, u.IsNotifyBooked,
           u.IsNotifyCompleted, u.IsNotifyCancelled, u.DateCurrentLoggedIn, u.DateLastLocked, u.DateLastLoggedIn,
           u.UserSubmissionDateTimeAccepted, u.UserSubmissionDateTimeIssued, u.UserSubmissionDateTimeRejected,
           u.CurrentUserRegimentId, u.LastUserRegimentId, us.UserSubmissionStatusDescription, u.UserSubmissionStatusId,
           u.CrmReference, u.DefaultDisplayFilterHcpId, u.DefaultDisplayFilterPatientStatusId,
           u.DefaultDisplayFilterPatientSubmissionStatusId, u.DefaultDisplayFilterTrustId, u.DefaultDisplayPatientPerView,
           u.DefaultDisplaySortColumn, u.DefaultDisplayFavouriteListLenth, u.IsHasPSSFAdminAccess,
           u.DefaultDisplayAdultPaediatric, u.IndividualEmailAddress, u.CreatedBy, u.ModifiedBy, u.DateModified,
           u.DateCreated, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, u.UserSecurityAnswer1,
           u.UserSecurityAnswer2, u.UserSecurityAnswer3, u.LastVerifiedDate, u.IsRestrictCytebexFeedsOnly,
           s.SalutationDescription, u.IsEnableInternetAccess, u.EsignaturePassword, u.LasteSignSubmittedDate,
           u.LastLoginSubmittedDate
    FROM [User] u
    JOIN Role r ON r.RoleId = u.RoleId
    LEFT JOIN Hospital h ON h.HospitalId = u.HospitalId
    LEFT JOIN JobTitle j ON j.JobTitleId = u.JobTitleId
    LEFT JOIN Trust t ON t.TrustId = u.TrustId
    LEFT JOIN Salutation s ON s.SalutationId = u.SalutationId
    LEFT JOIN UserSubmissionStatus us ON us.UserSubmissionStatusId = u.UserSubmissionStatusId
    LEFT JOIN [User] cu ON cu.UserId = u.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = u.ModifiedBy
    WHERE u.UserId = userId
      AND (ContractId IS NULL OR u.ContractId = ContractId
           OR EXISTS (SELECT 1 FROM UserContract x WHERE x.UserId = u.UserId AND x.ContractId = ContractId));
END$$

CREATE OR REPLACE PROCEDURE UserGetEmailAddress(IN userId CHAR(36))
BEGIN
    SELECT u.EmailAddress FROM [User] u WHERE u.UserId = userId;
END$$

-- The rows of UserSearch; IsTrustBasedHcp keeps only HCPs sharing an included trust with LoggedUserId.
CREATE OR REPLACE PROCEDURE UserSearchRows(IN LoggedUserId CHAR(36), IN UserId CHAR(36), IN HospitalId CHAR(36),
    IN ContractId CHAR(36), IN Username VARCHAR(500), IN EmailAddress VARCHAR(500), IN RoleId CHAR(36),
    IN TrustId CHAR(36), IN ExcludeUserId CHAR(36), IN IsAccountLocked BOOLEAN, IN IsRegistrationComplete BOOLEAN,
    IN IsReceiveNurseFormAlert BOOLEAN, IN IsHasCrmReference BOOLEAN, IN UserSubmissionStatusId CHAR(36),
    IN DateSubmittedFromDaysAdd INT, IN DateSubmittedToDaysAdd INT, IN DateLastUpdatedInSeconds INT,
    IN IsTrustBasedHcp BOOLEAN)
BEGIN
    SELECT u.CrmReference, u.ContractId, c.ContractName, u.HospitalId, h.HospitalName, u.TrustId, t.TrustName,
           u.EmailAddress, u.FirstName, j.JobTitleDescription, u.JobTitleId, j.JobTitleShortcode AS JobTitleShortCode,
           u.LastName, u.MobileNumber, r.RoleDescription, u.RoleId, u.TelephoneExtension, u.TelephoneNumber, u.UserId,
           u.Username, a.ActiveStatusDescription, u.ActiveStatusId, u.IsAccountLocked, u.IsPasswordChangeRequired,
           u.IsRegistrationComplete, u.Department, u.SalutationId, s.SalutationDescription, u.MiddleName,
           u.UserSubmissionStatusId, u.DateCurrentLoggedIn, u.DateLastLocked, u.DateLastLoggedIn,
           u.UserSubmissionDateTimeIssued, u.IsEnableAutoSave, u.IsEnableCloseWindowOnLogOff, u.IsEnableFullScreen,
           u.IsEnableQuickTip, u.IsEnableStickySearch, u.IsReceiveNurseFormAlert, u.UserSecurityAnswer1,
           u.UserSecurityAnswer2, u.UserSecurityAnswer3, u.UserSecurityQuestionId1, u.UserSecurityQuestionId2,
           u.UserSecurityQuestionId3, u.IndividualEmailAddress
    FROM [User] u
    JOIN Role r ON r.RoleId = u.RoleId
    LEFT JOIN Contract c ON c.ContractId = u.ContractId
    LEFT JOIN Hospital h ON h.HospitalId = u.HospitalId
    LEFT JOIN Trust t ON t.TrustId = u.TrustId
    LEFT JOIN JobTitle j ON j.JobTitleId = u.JobTitleId
    LEFT JOIN ActiveStatus a ON a.ActiveStatusId = u.ActiveStatusId
    LEFT JOIN Salutation s ON s.SalutationId = u.SalutationId
    WHERE u.IsDeleted = FALSE
      AND (UserId IS NULL OR u.UserId = UserId)
      AND (HospitalId IS NULL OR u.HospitalId = HospitalId)
      AND (ContractId IS NULL OR u.ContractId = ContractId)
      AND (Username IS NULL OR u.Username = Username)
      AND (EmailAddress IS NULL OR u.EmailAddress = EmailAddress)
      AND (RoleId IS NULL OR u.RoleId = RoleId)
      AND (TrustId IS NULL OR u.TrustId = TrustId
           OR EXISTS (SELECT 1 FROM UserTrustAccess x WHERE x.UserId = u.UserId AND x.TrustId = TrustId AND x.IsIncluded = TRUE AND x.IsDeleted = FALSE))
      AND (ExcludeUserId IS NULL OR u.UserId <> ExcludeUserId)
      AND (IsAccountLocked IS NULL OR u.IsAccountLocked = IsAccountLocked)
      AND (IsRegistrationComplete IS NULL OR u.IsRegistrationComplete = IsRegistrationComplete)
      AND (IsReceiveNurseFormAlert IS NULL OR u.IsReceiveNurseFormAlert = IsReceiveNurseFormAlert)
      AND (IsHasCrmReference IS NULL OR (COALESCE(u.CrmReference, '') <> '') = IsHasCrmReference)
      AND (UserSubmissionStatusId IS NULL OR u.UserSubmissionStatusId = UserSubmissionStatusId)
      AND (DateSubmittedFromDaysAdd IS NULL OR u.UserSubmissionDateTimeIssued >= CURDATE() + INTERVAL DateSubmittedFromDaysAdd DAY)
      AND (DateSubmittedToDaysAdd IS NULL OR u.UserSubmissionDateTimeIssued < CURDATE() + INTERVAL (DateSubmittedToDaysAdd + 1) DAY)
      AND (DateLastUpdatedInSeconds IS NULL OR u.DateModified >= NOW() - INTERVAL DateLastUpdatedInSeconds SECOND)
      AND (IsTrustBasedHcp = FALSE OR (r.RoleShortcode = 'HCP' AND (LoggedUserId IS NULL OR EXISTS (
              SELECT 1 FROM UserTrustAccess x JOIN UserTrustAccess y ON y.TrustId = x.TrustId
              WHERE x.UserId = u.UserId AND y.UserId = LoggedUserId AND x.IsIncluded = TRUE AND y.IsIncluded = TRUE
                AND x.IsDeleted = FALSE AND y.IsDeleted = FALSE))));
END$$

CREATE OR REPLACE PROCEDURE UserSearch(IN LoggedUserId CHAR(36), IN UserId CHAR(36), IN HospitalId CHAR(36),
    IN ContractId CHAR(36), IN Username VARCHAR(500), IN EmailAddress VARCHAR(500), IN RoleId CHAR(36),
    IN TrustId CHAR(36), IN ExcludeUserId CHAR(36), IN IsAccountLocked BOOLEAN, IN IsRegistrationComplete BOOLEAN,
    IN IsReceiveNurseFormAlert BOOLEAN, IN IsHasCrmReference BOOLEAN, IN UserSubmissionStatusId CHAR(36),
    IN DateSubmittedFromDaysAdd INT, IN DateSubmittedToDaysAdd INT, IN DateLastUpdatedInSeconds INT)
BEGIN
    CALL UserSearchRows(LoggedUserId, UserId, HospitalId, ContractId, Username, EmailAddress, RoleId, TrustId,
        ExcludeUserId, IsAccountLocked, IsRegistrationComplete, IsReceiveNurseFormAlert, IsHasCrmReference,
        UserSubmissionStatusId, DateSubmittedFromDaysAdd, DateSubmittedToDaysAdd, DateLastUpdatedInSeconds, FALSE);
END$$

-- HCPs that share a trust with the logged user.
CREATE OR REPLACE PROCEDURE UserTrustBasedHcpNamesGet(IN LoggedUserId CHAR(36), IN UserId CHAR(36), IN HospitalId CHAR(36),
    IN ContractId CHAR(36), IN Username VARCHAR(500), IN EmailAddress VARCHAR(500), IN RoleId CHAR(36),
    IN TrustId CHAR(36), IN ExcludeUserId CHAR(36), IN IsAccountLocked BOOLEAN, IN IsRegistrationComplete BOOLEAN,
    IN IsReceiveNurseFormAlert BOOLEAN, IN IsHasCrmReference BOOLEAN, IN UserSubmissionStatusId CHAR(36),
    IN DateSubmittedFromDaysAdd INT, IN DateSubmittedToDaysAdd INT, IN DateLastUpdatedInSeconds INT)
BEGIN
    CALL UserSearchRows(LoggedUserId, UserId, HospitalId, ContractId, Username, EmailAddress, RoleId, TrustId,
        ExcludeUserId, IsAccountLocked, IsRegistrationComplete, IsReceiveNurseFormAlert, IsHasCrmReference,
        UserSubmissionStatusId, DateSubmittedFromDaysAdd, DateSubmittedToDaysAdd, DateLastUpdatedInSeconds, TRUE);
END$$

-- Deleted (or, with IsDeleted false, current) users of a role/trust, by date of deletion.
CREATE OR REPLACE PROCEDURE UserSearchDeleted(IN UserId CHAR(36), IN TrustId CHAR(36), IN RoleId CHAR(36),
    IN DateUserDeletedFromDaysAdd INT, IN DateUserDeletedToDaysAdd INT, IN IsDeleted BOOLEAN)
BEGIN
    SELECT u.UserId, u.FirstName, u.LastName, u.DateDeleted, t.TrustName
    FROM [User] u
    LEFT JOIN Trust t ON t.TrustId = u.TrustId
    WHERE u.IsDeleted = COALESCE(IsDeleted, TRUE)
      AND (UserId IS NULL OR u.UserId = UserId)
      AND (TrustId IS NULL OR u.TrustId = TrustId)
      AND (RoleId IS NULL OR u.RoleId = RoleId)
      AND (DateUserDeletedFromDaysAdd IS NULL OR u.DateDeleted >= CURDATE() + INTERVAL DateUserDeletedFromDaysAdd DAY)
      AND (DateUserDeletedToDaysAdd IS NULL OR u.DateDeleted < CURDATE() + INTERVAL (DateUserDeletedToDaysAdd + 1) DAY)
    ORDER BY u.DateDeleted DESC;
END$$

CREATE OR REPLACE PROCEDURE UserSearchUserId(IN crmReference VARCHAR(100), IN username VARCHAR(500))
BEGIN
    SELECT u.UserId FROM [User] u
    WHERE u.IsDeleted = FALSE
      AND (crmReference IS NOT NULL OR username IS NOT NULL)
      AND (crmReference IS NULL OR LOWER(u.CrmReference) = crmReference)
      AND (username IS NULL OR u.Username = username)
    LIMIT 1;
END$$

CREATE OR REPLACE PROCEDURE UserSearchAmendmentId(IN userId CHAR(36), IN userRegimentId CHAR(36))
BEGIN
    SELECT g.UserRegimentId FROM UserRegiment g WHERE g.UserId = userId AND g.UserRegimentId = userRegimentId;
END$$

-- Creates a user (registration not yet complete, submission status NEW); a username in use gives DuplicateRecord.
CREATE OR REPLACE PROCEDURE UserCreate(IN SalutationId CHAR(36), IN HospitalId CHAR(36), IN ContractId CHAR(36),
    IN TrustId CHAR(36), IN ActiveStatusId CHAR(36), IN EmailAddress VARCHAR(500), IN FirstName VARCHAR(500),
    IN JobTitleId CHAR(36), IN MiddleName VARCHAR(500), IN LastName VARCHAR(500), IN RoleId CHAR(36),
    IN SecurityToken VARCHAR(100), IN TelephoneExtension VARCHAR(500), IN TelephoneNumber VARCHAR(500),
    IN MobileNumber VARCHAR(500), IN Department VARCHAR(500), IN IsAddressDifferentAsDU BOOLEAN,
    IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN AddressLine3 VARCHAR(500),
    IN AddressPostcode VARCHAR(500), IN AddressTown VARCHAR(500), IN AddressCountryId CHAR(36),
    IN IsEnableAutoSave BOOLEAN, IN IsEnableCloseWindowOnLogOff BOOLEAN, IN IsEnableFullScreen BOOLEAN,
    IN IsEnableQuickTip BOOLEAN, IN IsEnableStickySearch BOOLEAN, IN IsReceiveNurseFormAlert BOOLEAN,
    IN IsHasPSSFAdminAccess BOOLEAN, IN Username VARCHAR(500), IN LoggedUserId CHAR(36),
    IN IndividualEmailAddress VARCHAR(500), IN IsRestrictCytebexFeedsOnly BOOLEAN, IN IsEnableInternetAccess BOOLEAN)
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    IF EXISTS (SELECT 1 FROM [User] u WHERE u.Username = Username AND u.IsDeleted = FALSE) THEN
        SELECT 40002 AS ResponseCode, NULL AS UserId;
    ELSE
        INSERT INTO [User] (UserId, Username, SecurityToken, RoleId, SalutationId, FirstName, MiddleName, LastName,
            EmailAddress, IndividualEmailAddress, TelephoneNumber, TelephoneExtension, MobileNumber, Department,
            IsAddressDifferentAsDU, AddressLine1, AddressLine2, AddressLine3, AddressPostcode, AddressTown,
            AddressCountryId, HospitalId, ContractId, TrustId, JobTitleId, ActiveStatusId, UserSubmissionStatusId,
            IsEnableAutoSave, IsEnableCloseWindowOnLogOff, IsEnableFullScreen, IsEnableQuickTip, IsEnableStickySearch,
            IsReceiveNurseFormAlert, IsHasPSSFAdminAccess, IsRestrictCytebexFeedsOnly, IsEnableInternetAccess,
            CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, Username, SecurityToken, RoleId, SalutationId, FirstName, MiddleName, LastName,
            EmailAddress, IndividualEmailAddress, TelephoneNumber, TelephoneExtension, MobileNumber, Department,
            COALESCE(IsAddressDifferentAsDU, FALSE), AddressLine1, AddressLine2, AddressLine3, AddressPostcode, AddressTown,
            AddressCountryId, HospitalId, ContractId, TrustId, JobTitleId, ActiveStatusId,
            (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'NEW'),
            COALESCE(IsEnableAutoSave, FALSE), COALESCE(IsEnableCloseWindowOnLogOff, FALSE),
            COALESCE(IsEnableFullScreen, FALSE), COALESCE(IsEnableQuickTip, FALSE), COALESCE(IsEnableStickySearch, FALSE),
            COALESCE(IsReceiveNurseFormAlert, FALSE), COALESCE(IsHasPSSFAdminAccess, FALSE),
            COALESCE(IsRestrictCytebexFeedsOnly, FALSE), COALESCE(IsEnableInternetAccess, FALSE),
            LoggedUserId, LoggedUserId, NOW(), NOW());
        CALL UserAuditAdd(id, 'User created', LoggedUserId);
        SELECT 10000 AS ResponseCode, id AS UserId;
    END IF;
END$$

-- Saves a user's details and settings (RecordNotFound for an unknown user).
CREATE OR REPLACE PROCEDURE UserSave(IN HospitalId CHAR(36), IN ContractId CHAR(36), IN TrustId CHAR(36),
    IN UserSubmissionStatusId CHAR(36), IN SalutationId CHAR(36), IN UserId CHAR(36), IN EmailAddress VARCHAR(500),
    IN FirstName VARCHAR(500), IN MiddleName VARCHAR(500), IN JobTitleId CHAR(36), IN LastName VARCHAR(500),
    IN RoleId CHAR(36), IN ActiveStatusId CHAR(36), IN SecurityToken VARCHAR(100), IN TelephoneExtension VARCHAR(500),
    IN TelephoneNumber VARCHAR(500), IN MobileNumber VARCHAR(500), IN IsAddressDifferentAsDU BOOLEAN,
    IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN AddressLine3 VARCHAR(500),
    IN AddressPostcode VARCHAR(500), IN AddressTown VARCHAR(500), IN AddressCountryId CHAR(36), IN Department VARCHAR(500),
    IN IsEnableAutoSave BOOLEAN, IN IsEnableCloseWindowOnLogOff BOOLEAN, IN IsEnableFullScreen BOOLEAN,
    IN IsEnableQuickTip BOOLEAN, IN IsEnableStickySearch BOOLEAN, IN LoggedUserId CHAR(36), IN IsAccountLocked BOOLEAN,
    IN IsPasswordChangeRequired BOOLEAN, IN IsReceiveNurseFormAlert BOOLEAN, IN IsNotifyAcknowledged BOOLEAN,
    IN IsNotifyBooked BOOLEAN, IN IsNotifyCompleted BOOLEAN, IN IsNotifyCancelled BOOLEAN,
    IN DefaultDisplayFilterHcpId CHAR(36), IN DefaultDisplayFilterPatientStatusId CHAR(36),
    IN DefaultDisplayFilterPatientSubmissionStatusId CHAR(36), IN DefaultDisplayFilterTrustId CHAR(36),
    IN DefaultDisplayPatientPerView VARCHAR(20), IN DefaultDisplayFavouriteListLenth INT,
    IN DefaultDisplaySortColumn VARCHAR(100), IN IsHasPSSFAdminAccess BOOLEAN, IN DefaultDisplayAdultPaediatric VARCHAR(50),
    IN IndividualEmailAddress VARCHAR(500), IN IsRestrictCytebexFeedsOnly BOOLEAN, IN IsEnableInternetAccess BOOLEAN)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId) THEN
        SELECT 90001 AS ResponseCode, NULL AS UserId;
    ELSE
        UPDATE [User] u SET u.HospitalId = HospitalId, u.ContractId = ContractId, u.TrustId = TrustId,
            u.UserSubmissionStatusId = COALESCE(UserSubmissionStatusId, u.UserSubmissionStatusId),
            u.SalutationId = SalutationId, u.EmailAddress = EmailAddress, u.FirstName = FirstName,
            u.MiddleName = MiddleName, u.JobTitleId = JobTitleId, u.LastName = LastName, u.RoleId = RoleId,
            u.ActiveStatusId = ActiveStatusId, u.SecurityToken = COALESCE(SecurityToken, u.SecurityToken),
            u.TelephoneExtension = TelephoneExtension, u.TelephoneNumber = TelephoneNumber, u.MobileNumber = MobileNumber,
            u.IsAddressDifferentAsDU = COALESCE(IsAddressDifferentAsDU, FALSE), u.AddressLine1 = AddressLine1,
            u.AddressLine2 = AddressLine2, u.AddressLine3 = AddressLine3, u.AddressPostcode = AddressPostcode,
            u.AddressTown = AddressTown, u.AddressCountryId = AddressCountryId, u.Department = Department,
            u.IsEnableAutoSave = COALESCE(IsEnableAutoSave, FALSE),
            u.IsEnableCloseWindowOnLogOff = COALESCE(IsEnableCloseWindowOnLogOff, FALSE),
            u.IsEnableFullScreen = COALESCE(IsEnableFullScreen, FALSE), u.IsEnableQuickTip = COALESCE(IsEnableQuickTip, FALSE),
            u.IsEnableStickySearch = COALESCE(IsEnableStickySearch, FALSE),
            u.IsAccountLocked = COALESCE(IsAccountLocked, u.IsAccountLocked),
            u.IsPasswordChangeRequired = COALESCE(IsPasswordChangeRequired, u.IsPasswordChangeRequired),
            u.IsReceiveNurseFormAlert = COALESCE(IsReceiveNurseFormAlert, FALSE),
            u.IsNotifyAcknowledged = COALESCE(IsNotifyAcknowledged, FALSE), u.IsNotifyBooked = COALESCE(IsNotifyBooked, FALSE),
            u.IsNotifyCompleted = COALESCE(IsNotifyCompleted, FALSE), u.IsNotifyCancelled = COALESCE(IsNotifyCancelled, FALSE),
            u.DefaultDisplayFilterHcpId = DefaultDisplayFilterHcpId,
            u.DefaultDisplayFilterPatientStatusId = DefaultDisplayFilterPatientStatusId,
            u.DefaultDisplayFilterPatientSubmissionStatusId = DefaultDisplayFilterPatientSubmissionStatusId,
            u.DefaultDisplayFilterTrustId = DefaultDisplayFilterTrustId, u.DefaultDisplayPatientPerView = DefaultDisplayPatientPerView,
            u.DefaultDisplayFavouriteListLenth = DefaultDisplayFavouriteListLenth, u.DefaultDisplaySortColumn = DefaultDisplaySortColumn,
            u.IsHasPSSFAdminAccess = COALESCE(IsHasPSSFAdminAccess, FALSE),
            u.DefaultDisplayAdultPaediatric = DefaultDisplayAdultPaediatric, u.IndividualEmailAddress = IndividualEmailAddress,
            u.IsRestrictCytebexFeedsOnly = COALESCE(IsRestrictCytebexFeedsOnly, FALSE),
            u.IsEnableInternetAccess = COALESCE(IsEnableInternetAccess, FALSE),
            u.ModifiedBy = LoggedUserId, u.DateModified = NOW()
        WHERE u.UserId = UserId;
        CALL UserAuditAdd(UserId, 'User details saved', LoggedUserId);
        SELECT 10000 AS ResponseCode, UserId AS UserId;
    END IF;
END$$

-- The user confirms their personal details; the verification date is set.
CREATE OR REPLACE PROCEDURE UserDetailsVerifictionSave(IN HospitalId CHAR(36), IN SalutationId CHAR(36), IN UserId CHAR(36),
    IN EmailAddress VARCHAR(500), IN FirstName VARCHAR(500), IN MiddleName VARCHAR(500), IN LastName VARCHAR(500),
    IN TelephoneExtension VARCHAR(500), IN TelephoneNumber VARCHAR(500), IN MobileNumber VARCHAR(500),
    IN IsAddressDifferentAsDU BOOLEAN, IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
    IN AddressLine3 VARCHAR(500), IN AddressPostcode VARCHAR(500), IN AddressTown VARCHAR(500),
    IN AddressCountryId CHAR(36), IN Department VARCHAR(500), IN LoggedUserId CHAR(36), IN IndividualEmailAddress VARCHAR(500))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId) THEN
        SELECT 90001 AS ResponseCode, NULL AS UserId;
    ELSE
        UPDATE [User] u SET u.HospitalId = COALESCE(HospitalId, u.HospitalId), u.SalutationId = SalutationId,
            u.EmailAddress = EmailAddress, u.FirstName = FirstName, u.MiddleName = MiddleName, u.LastName = LastName,
            u.TelephoneExtension = TelephoneExtension, u.TelephoneNumber = TelephoneNumber, u.MobileNumber = MobileNumber,
            u.IsAddressDifferentAsDU = COALESCE(IsAddressDifferentAsDU, FALSE), u.AddressLine1 = AddressLine1,
            u.AddressLine2 = AddressLine2, u.AddressLine3 = AddressLine3, u.AddressPostcode = AddressPostcode,
            u.AddressTown = AddressTown, u.AddressCountryId = AddressCountryId, u.Department = Department,
            u.IndividualEmailAddress = COALESCE(IndividualEmailAddress, u.IndividualEmailAddress),
            u.LastVerifiedDate = NOW(), u.ModifiedBy = LoggedUserId, u.DateModified = NOW()
        WHERE u.UserId = UserId;
        CALL UserAuditAdd(UserId, 'User details verified', LoggedUserId);
        SELECT 10000 AS ResponseCode, UserId AS UserId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE UserVerificationDateUpdate(IN UserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.LastVerifiedDate = NOW() WHERE u.UserId = UserId;
END$$

-- Renames a user; a username used by another user gives DuplicateRecord.
CREATE OR REPLACE PROCEDURE UsernameChange(IN username VARCHAR(500), IN UserId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM [User] u WHERE u.Username = username AND u.IsDeleted = FALSE AND u.UserId <> UserId) THEN
        SELECT 40002 AS ResponseCode;
    ELSE
        UPDATE [User] u SET u.Username = username, u.ModifiedBy = loggedUserId, u.DateModified = NOW() WHERE u.UserId = UserId;
        CALL UserAuditAdd(UserId, 'Username changed', loggedUserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE UserDelete(IN UserId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.IsDeleted = TRUE, u.DateDeleted = NOW(), u.ModifiedBy = loggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'User deleted', loggedUserId);
END$$

CREATE OR REPLACE PROCEDURE UserHCPReInstate(IN UserId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.IsDeleted = FALSE, u.DateDeleted = NULL, u.ModifiedBy = LoggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'User reinstated', LoggedUserId);
END$$

CREATE OR REPLACE PROCEDURE UserLock(IN UserId CHAR(36), IN loggedUserId CHAR(36), IN LockReason VARCHAR(500))
BEGIN
    UPDATE [User] u SET u.IsAccountLocked = TRUE, u.DateLastLocked = NOW(), u.LockReason = LockReason,
        u.ModifiedBy = loggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, CONCAT('Account locked: ', COALESCE(LockReason, '')), loggedUserId);
END$$

CREATE OR REPLACE PROCEDURE UserUnLock(IN UserId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.IsAccountLocked = FALSE, u.LockReason = NULL, u.FailedLoginAttempts = 0,
        u.FailedInternetAccessAttempts = 0, u.ModifiedBy = loggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Account unlocked', loggedUserId);
END$$

-- Submits the registration (or an amendment) to Cytebex: refused while one is pending
-- (PendingAccountStatus / PendingAmendment); stores a snapshot of the user's details.
CREATE OR REPLACE PROCEDURE UserRegistrationSubmit(IN loggedUserId CHAR(36), IN isAmendment BOOLEAN, IN UserId CHAR(36))
BEGIN
    DECLARE submitted CHAR(36) DEFAULT (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'SUBMITTED');
    DECLARE id CHAR(36) DEFAULT UUID();
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId) THEN
        SELECT 90001 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId AND u.UserSubmissionStatusId = submitted) THEN
        SELECT 42009 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM UserRegiment g WHERE g.UserId = UserId AND g.IsAmendment = TRUE AND g.UserSubmissionStatusId = submitted) THEN
        SELECT 42010 AS ResponseCode;
    ELSE
        INSERT INTO UserRegiment (UserRegimentId, UserId, IsAmendment, UserSubmissionStatusId, UserSubmissionDateTimeIssued,
            Username, SalutationId, FirstName, MiddleName, LastName, EmailAddress, IndividualEmailAddress, TelephoneNumber,
            TelephoneExtension, MobileNumber, Department, IsAddressDifferentAsDU, AddressLine1, AddressLine2, AddressLine3,
            AddressPostcode, AddressTown, AddressCountryId, HospitalId, ContractId, TrustId, JobTitleId, CreatedBy, DateCreated)
        SELECT id, u.UserId, COALESCE(isAmendment, FALSE), submitted, NOW(), u.Username, u.SalutationId, u.FirstName,
            u.MiddleName, u.LastName, u.EmailAddress, u.IndividualEmailAddress, u.TelephoneNumber, u.TelephoneExtension,
            u.MobileNumber, u.Department, u.IsAddressDifferentAsDU, u.AddressLine1, u.AddressLine2, u.AddressLine3,
            u.AddressPostcode, u.AddressTown, u.AddressCountryId, u.HospitalId, u.ContractId, u.TrustId, u.JobTitleId,
            loggedUserId, NOW()
        FROM [User] u WHERE u.UserId = UserId;
        IF COALESCE(isAmendment, FALSE) THEN
            UPDATE [User] u SET u.CurrentUserRegimentId = id WHERE u.UserId = UserId;
        ELSE
            UPDATE [User] u SET u.UserSubmissionStatusId = submitted, u.UserSubmissionDateTimeIssued = NOW(),
                u.CurrentUserRegimentId = id, u.ModifiedBy = loggedUserId, u.DateModified = NOW()
            WHERE u.UserId = UserId;
        END IF;
        CALL UserAuditAdd(UserId, IF(isAmendment, 'Amendment submitted', 'Registration submitted'), loggedUserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

-- Cytebex accepted the registration: CRM reference, accepted status and date.
CREATE OR REPLACE PROCEDURE UserSubmissionAccept(IN UserId CHAR(36), IN crmReference VARCHAR(100), IN dateTimeAccepted DATETIME)
BEGIN
    DECLARE accepted CHAR(36) DEFAULT (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'ACCEPTED');
    UPDATE UserRegiment g JOIN [User] u ON u.CurrentUserRegimentId = g.UserRegimentId
    SET g.UserSubmissionStatusId = accepted, g.UserSubmissionDateTimeAccepted = dateTimeAccepted
    WHERE u.UserId = UserId AND g.IsAmendment = FALSE;
    UPDATE [User] u SET u.CrmReference = crmReference, u.UserSubmissionStatusId = accepted,
        u.UserSubmissionDateTimeAccepted = dateTimeAccepted, u.LastUserRegimentId = u.CurrentUserRegimentId,
        u.CurrentUserRegimentId = NULL, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Registration accepted', NULL);
END$$

CREATE OR REPLACE PROCEDURE UserSubmissionReject(IN UserId CHAR(36), IN rejectionReason VARCHAR(2000), IN dateTimeRejected DATETIME)
BEGIN
    DECLARE rejected CHAR(36) DEFAULT (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'REJECTED');
    UPDATE UserRegiment g JOIN [User] u ON u.CurrentUserRegimentId = g.UserRegimentId
    SET g.UserSubmissionStatusId = rejected, g.UserSubmissionDateTimeRejected = dateTimeRejected, g.RejectionReason = rejectionReason
    WHERE u.UserId = UserId AND g.IsAmendment = FALSE;
    UPDATE [User] u SET u.UserSubmissionStatusId = rejected, u.UserSubmissionDateTimeRejected = dateTimeRejected,
        u.UserSubmissionRejectionReason = rejectionReason, u.LastUserRegimentId = u.CurrentUserRegimentId,
        u.CurrentUserRegimentId = NULL, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Registration rejected', NULL);
END$$

CREATE OR REPLACE PROCEDURE UserRegimentSubmissionAccept(IN UserId CHAR(36), IN userRegimentId CHAR(36), IN dateTimeAccepted DATETIME)
BEGIN
    UPDATE UserRegiment g SET g.UserSubmissionDateTimeAccepted = dateTimeAccepted,
        g.UserSubmissionStatusId = (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'ACCEPTED')
    WHERE g.UserRegimentId = userRegimentId AND g.UserId = UserId;
    UPDATE [User] u SET u.LastUserRegimentId = userRegimentId, u.CurrentUserRegimentId = NULL, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Amendment accepted', NULL);
END$$

CREATE OR REPLACE PROCEDURE UserRegimentSubmissionReject(IN userRegimentId CHAR(36), IN UserId CHAR(36),
    IN rejectionReason VARCHAR(2000), IN dateTimeRejected DATETIME)
BEGIN
    UPDATE UserRegiment g SET g.UserSubmissionDateTimeRejected = dateTimeRejected, g.RejectionReason = rejectionReason,
        g.UserSubmissionStatusId = (SELECT s.UserSubmissionStatusId FROM UserSubmissionStatus s WHERE s.UserSubmissionStatusShortcode = 'REJECTED')
    WHERE g.UserRegimentId = userRegimentId AND g.UserId = UserId;
    UPDATE [User] u SET u.LastUserRegimentId = userRegimentId, u.CurrentUserRegimentId = NULL, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Amendment rejected', NULL);
END$$

-- The user's submissions and amendments, newest first, optionally within days from today.
CREATE OR REPLACE PROCEDURE UserRegimentSearch(IN userId CHAR(36), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT c.ContractName, h.HospitalName, t.TrustName, g.EmailAddress, g.FirstName, j.JobTitleDescription, g.LastName,
           g.MobileNumber, g.Username, g.TelephoneExtension, g.TelephoneNumber, g.Department, s.SalutationDescription,
           g.MiddleName, g.IsAddressDifferentAsDU, g.AddressLine1, g.AddressLine2, g.AddressLine3, g.AddressPostcode,
           g.AddressTown, co.CountryDescription AS AddressCountryDescription, g.UserSubmissionDateTimeAccepted,
           g.UserSubmissionDateTimeIssued, g.UserSubmissionDateTimeRejected, g.DateCreated, us.UserSubmissionStatusDescription
    FROM UserRegiment g
    JOIN UserSubmissionStatus us ON us.UserSubmissionStatusId = g.UserSubmissionStatusId
    LEFT JOIN Contract c ON c.ContractId = g.ContractId
    LEFT JOIN Hospital h ON h.HospitalId = g.HospitalId
    LEFT JOIN Trust t ON t.TrustId = g.TrustId
    LEFT JOIN JobTitle j ON j.JobTitleId = g.JobTitleId
    LEFT JOIN Salutation s ON s.SalutationId = g.SalutationId
    LEFT JOIN Country co ON co.CountryId = g.AddressCountryId
    WHERE g.UserId = userId
      AND (dateAuditFromDaysAdd IS NULL OR g.DateCreated >= CURDATE() + INTERVAL dateAuditFromDaysAdd DAY)
      AND (dateAuditToDaysAdd IS NULL OR g.DateCreated < CURDATE() + INTERVAL (dateAuditToDaysAdd + 1) DAY)
    ORDER BY g.DateCreated DESC;
END$$

CREATE OR REPLACE PROCEDURE UserRegimentGet(IN userRegimentId CHAR(36))
BEGIN
    SELECT g.HospitalId, g.ContractId, g.TrustId, g.EmailAddress, g.FirstName, g.JobTitleId, g.LastName, g.MobileNumber,
           g.TelephoneExtension, g.TelephoneNumber, g.UserId, g.Username, g.SalutationId, g.MiddleName,
           g.IsAddressDifferentAsDU, g.Department, g.AddressLine1, g.AddressLine2, g.AddressLine3, g.AddressPostcode,
           g.AddressTown, g.AddressCountryId, g.IndividualEmailAddress
    FROM UserRegiment g WHERE g.UserRegimentId = userRegimentId;
END$$

CREATE OR REPLACE PROCEDURE UserContractGet(IN UserId CHAR(36))
BEGIN
    SELECT uc.UserContractId, uc.UserId, uc.ContractId, c.ContractName
    FROM UserContract uc LEFT JOIN Contract c ON c.ContractId = uc.ContractId
    WHERE uc.UserId = UserId
    ORDER BY c.ContractName;
END$$

CREATE OR REPLACE PROCEDURE UserContractSave(IN UserId CHAR(36), IN ContractId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM UserContract uc WHERE uc.UserId = UserId AND uc.ContractId = ContractId) THEN
        INSERT INTO UserContract (UserContractId, UserId, ContractId, CreatedBy, DateCreated)
        VALUES (UUID(), UserId, ContractId, LoggedUserId, NOW());
    END IF;
END$$

-- Removes one contract of the user, or all of them when no contract is given.
CREATE OR REPLACE PROCEDURE UserContractDelete(IN UserId CHAR(36), IN ContractId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    DELETE FROM UserContract WHERE UserContract.UserId = UserId AND (ContractId IS NULL OR UserContract.ContractId = ContractId);
END$$

-- The user's trust access rows (optionally of one contract's trusts, only included or excluded ones).
CREATE OR REPLACE PROCEDURE UserTrustAccessSearch(IN UserId CHAR(36), IN LoggedUserId CHAR(36), IN ContractId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT a.TrustId, t.TrustName, a.UserId, a.UserTrustAccessId, a.TrustAccessTypeId, tat.TrustAccessTypeShortcode,
           a.IsIncluded, a.IsDefaultTrust, fn_Bool(COALESCE(t.IsPreventPatientTransfers, 0)) AS IsPreventPatientTransfers,
           a.PaediatricAdultAccessTypeId, p.PaedAdultAccessTypeShortCode
    FROM UserTrustAccess a
    LEFT JOIN Trust t ON t.TrustId = a.TrustId
    LEFT JOIN TrustAccessType tat ON tat.TrustAccessTypeId = a.TrustAccessTypeId
    LEFT JOIN PaediatricAdultAccessType p ON p.PaediatricAdultAccessTypeId = a.PaediatricAdultAccessTypeId
    WHERE a.IsDeleted = FALSE
      AND (UserId IS NULL OR a.UserId = UserId)
      AND (ContractId IS NULL OR t.ContractId = ContractId)
      AND (IsIncluded IS NULL OR a.IsIncluded = IsIncluded)
    ORDER BY t.TrustName;
END$$

-- Adds or updates the user's access to a trust, or removes it (IsDeleted); a default trust clears the others.
CREATE OR REPLACE PROCEDURE UserTrustAccessSave(IN TrustId CHAR(36), IN UserId CHAR(36), IN IsDefaultTrust BOOLEAN,
    IN TrustAccessTypeId CHAR(36), IN IsDeleted BOOLEAN, IN LoggedUserId CHAR(36), IN PaediatricAdultAccessTypeId CHAR(36))
BEGIN
    IF COALESCE(IsDeleted, FALSE) THEN
        UPDATE UserTrustAccess a SET a.IsDeleted = TRUE, a.ModifiedBy = LoggedUserId, a.DateModified = NOW()
        WHERE a.UserId = UserId AND a.TrustId = TrustId;
    ELSE
        IF COALESCE(IsDefaultTrust, FALSE) THEN
            UPDATE UserTrustAccess a SET a.IsDefaultTrust = FALSE WHERE a.UserId = UserId;
        END IF;
        IF EXISTS (SELECT 1 FROM UserTrustAccess a WHERE a.UserId = UserId AND a.TrustId = TrustId) THEN
            UPDATE UserTrustAccess a SET a.IsDefaultTrust = COALESCE(IsDefaultTrust, FALSE), a.TrustAccessTypeId = TrustAccessTypeId,
                a.PaediatricAdultAccessTypeId = PaediatricAdultAccessTypeId, a.IsIncluded = TRUE, a.IsDeleted = FALSE,
                a.ModifiedBy = LoggedUserId, a.DateModified = NOW()
            WHERE a.UserId = UserId AND a.TrustId = TrustId;
        ELSE
            INSERT INTO UserTrustAccess (UserTrustAccessId, UserId, TrustId, TrustAccessTypeId, PaediatricAdultAccessTypeId,
                IsDefaultTrust, IsIncluded, CreatedBy, ModifiedBy, DateCreated, DateModified)
            VALUES (UUID(), UserId, TrustId, TrustAccessTypeId, PaediatricAdultAccessTypeId, COALESCE(IsDefaultTrust, FALSE),
                TRUE, LoggedUserId, LoggedUserId, NOW(), NOW());
        END IF;
    END IF;
    UPDATE [User] u SET u.DateModified = NOW() WHERE u.UserId = UserId;
END$$

CREATE OR REPLACE PROCEDURE UserTrustAccessDelete(IN userTrustAccessId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE UserTrustAccess a SET a.IsDeleted = TRUE, a.ModifiedBy = LoggedUserId, a.DateModified = NOW()
    WHERE a.UserTrustAccessId = userTrustAccessId;
END$$

-- Makes one trust access row (its id arrives as TrustId) the user's default trust.
CREATE OR REPLACE PROCEDURE UserTrustAccessSetDefault(IN TrustId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE UserTrustAccess a JOIN UserTrustAccess d ON d.UserId = a.UserId
    SET a.IsDefaultTrust = (a.UserTrustAccessId = d.UserTrustAccessId), a.ModifiedBy = LoggedUserId, a.DateModified = NOW()
    WHERE d.UserTrustAccessId = TrustId;
END$$

-- Drops the user's access to trusts outside the user's contracts.
CREATE OR REPLACE PROCEDURE UserTrustAccessDeleteExContracts(IN UserId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE UserTrustAccess a JOIN Trust t ON t.TrustId = a.TrustId
    SET a.IsDeleted = TRUE, a.ModifiedBy = LoggedUserId, a.DateModified = NOW()
    WHERE a.UserId = UserId
      AND NOT EXISTS (SELECT 1 FROM UserContract uc WHERE uc.UserId = a.UserId AND uc.ContractId = t.ContractId)
      AND NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = a.UserId AND u.ContractId = t.ContractId);
END$$

CREATE OR REPLACE PROCEDURE UserFavouriteProductSearch(IN UserId CHAR(36), IN ProductTypeId CHAR(36), IN TrustId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT f.FavouriteTypeId, ft.FavouriteTypeShortcode, ft.FavouriteTypeDescription, p.ProductDescription, f.ProductId,
           p.ProductTypeId, pt.ProductTypeShortcode, f.UserFavouriteProductId, f.UserId, f.TrustId, f.IsIncluded,
           fn_Bool(0) AS IsInherited
    FROM UserFavouriteProduct f
    LEFT JOIN FavouriteType ft ON ft.FavouriteTypeId = f.FavouriteTypeId
    LEFT JOIN Product p ON p.ProductId = f.ProductId
    LEFT JOIN ProductType pt ON pt.ProductTypeId = p.ProductTypeId
    WHERE (UserId IS NULL OR f.UserId = UserId)
      AND (ProductTypeId IS NULL OR p.ProductTypeId = ProductTypeId)
      AND (TrustId IS NULL OR f.TrustId = TrustId)
      AND (IsIncluded IS NULL OR f.IsIncluded = IsIncluded)
    ORDER BY p.ProductDescription;
END$$

CREATE OR REPLACE PROCEDURE UserFavouriteProductSearchCurrentOnly(IN UserId CHAR(36))
BEGIN
    SELECT f.FavouriteTypeId, ft.FavouriteTypeShortcode, p.ProductDescription, f.ProductId, p.ProductTypeId,
           pt.ProductTypeShortcode, f.UserId, f.TrustId
    FROM UserFavouriteProduct f
    LEFT JOIN FavouriteType ft ON ft.FavouriteTypeId = f.FavouriteTypeId
    LEFT JOIN Product p ON p.ProductId = f.ProductId
    LEFT JOIN ProductType pt ON pt.ProductTypeId = p.ProductTypeId
    WHERE f.UserId = UserId AND f.IsIncluded = TRUE
    ORDER BY p.ProductDescription;
END$$

-- Adds (or retypes) a user's favourite product for a trust, or removes it (IsDeleted).
CREATE OR REPLACE PROCEDURE UserFavouriteProductSave(IN FavouriteTypeId CHAR(36), IN TrustId CHAR(36), IN ProductId CHAR(36),
    IN UserId CHAR(36), IN IsDeleted BOOLEAN, IN LoggedUserId CHAR(36))
BEGIN
    IF COALESCE(IsDeleted, FALSE) THEN
        DELETE FROM UserFavouriteProduct WHERE UserFavouriteProduct.UserId = UserId
            AND UserFavouriteProduct.ProductId = ProductId AND UserFavouriteProduct.TrustId <=> TrustId;
    ELSEIF EXISTS (SELECT 1 FROM UserFavouriteProduct f WHERE f.UserId = UserId AND f.ProductId = ProductId AND f.TrustId <=> TrustId) THEN
        UPDATE UserFavouriteProduct f SET f.FavouriteTypeId = FavouriteTypeId, f.ModifiedBy = LoggedUserId, f.DateModified = NOW()
        WHERE f.UserId = UserId AND f.ProductId = ProductId AND f.TrustId <=> TrustId;
    ELSE
        INSERT INTO UserFavouriteProduct (UserFavouriteProductId, UserId, TrustId, ProductId, FavouriteTypeId,
            CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (UUID(), UserId, TrustId, ProductId, FavouriteTypeId, LoggedUserId, LoggedUserId, NOW(), NOW());
    END IF;
END$$

-- Admin home page: users per trust, and trusts by contract.
CREATE OR REPLACE PROCEDURE ReportHomeAdminTrusts()
BEGIN
    SELECT t.TrustId, t.TrustName, COUNT(u.UserId) AS UserCount
    FROM Trust t LEFT JOIN [User] u ON u.TrustId = t.TrustId AND u.IsDeleted = FALSE
    GROUP BY t.TrustId, t.TrustName
    ORDER BY t.TrustName;
END$$

-- Admin home page: Cytebex staff (roles other than HCP and HCPADMIN), last logged in first.
CREATE OR REPLACE PROCEDURE ReportHomeAdminCytebexUsers()
BEGIN
    SELECT u.FirstName, u.LastName, u.UserId, u.DateCurrentLoggedIn, r.RoleDescription
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId
    WHERE u.IsDeleted = FALSE AND r.RoleShortcode NOT IN ('HCP', 'HCPADMIN')
    ORDER BY u.DateCurrentLoggedIn DESC;
END$$

-- Admin home page: trust users (HCP and HCPADMIN), last logged in first.
CREATE OR REPLACE PROCEDURE ReportHomeAdminTrustUsers()
BEGIN
    SELECT u.FirstName, u.LastName, u.UserId, u.DateCurrentLoggedIn, r.RoleDescription, t.TrustName
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId LEFT JOIN Trust t ON t.TrustId = u.TrustId
    WHERE u.IsDeleted = FALSE AND r.RoleShortcode IN ('HCP', 'HCPADMIN')
    ORDER BY u.DateCurrentLoggedIn DESC;
END$$

-- Active HCPs a patient can be shared with (the caller filters on the decrypted names). The caller
-- decrypts AddressLine1/2 and AddressTown with the patient keys and AddressLine3 with the user key,
-- so only the user's own AddressLine3 is returned; the others are left empty.
CREATE OR REPLACE PROCEDURE PatientShareHCPListGet(IN HCPSearchValue VARCHAR(200))
BEGIN
    SELECT u.UserId, u.FirstName AS HCPFirstName, u.LastName AS HCPLastName, u.EmailAddress, u.TrustId,
           t.TrustName AS CoreTrustName, NULL AS AddressLine1, NULL AS AddressLine2, u.AddressLine3,
           NULL AS AddressTown, NULL AS AddressPostCode, u.RoleId
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId LEFT JOIN Trust t ON t.TrustId = u.TrustId
    WHERE u.IsDeleted = FALSE AND u.IsAccountLocked = FALSE AND r.RoleShortcode = 'HCP';
END$$

-- A user's history, by user id or (audit search) by the stored username.
CREATE OR REPLACE PROCEDURE UserAuditSearch(IN userId CHAR(36), IN Username VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT a.UserAuditId, a.UserId, u.Username, u.FirstName, u.LastName, a.AuditDescription, a.CreatedBy,
           cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName, a.DateCreated
    FROM UserAudit a
    JOIN [User] u ON u.UserId = a.UserId
    LEFT JOIN [User] cu ON cu.UserId = a.CreatedBy
    WHERE (userId IS NULL OR a.UserId = userId)
      AND (Username IS NULL OR u.Username = Username)
      AND (dateAuditFromDaysAdd IS NULL OR a.DateCreated >= CURDATE() + INTERVAL dateAuditFromDaysAdd DAY)
      AND (dateAuditToDaysAdd IS NULL OR a.DateCreated < CURDATE() + INTERVAL (dateAuditToDaysAdd + 1) DAY)
    ORDER BY a.DateCreated DESC;
END$$

-- Stores an access request from someone without an account.
CREATE OR REPLACE PROCEDURE UserRegistrationRequestCreate(IN FirstName VARCHAR(500), IN LastName VARCHAR(500),
    IN JobTitle VARCHAR(500), IN RoleDescription VARCHAR(500), IN ColleagueName VARCHAR(500), IN EmailAddress VARCHAR(500),
    IN ContactNumber VARCHAR(500), IN TrustRequestedAccess VARCHAR(1000), IN ServiceLeadEmailAddress VARCHAR(500),
    IN PatientType VARCHAR(500), IN Comments VARCHAR(4000), IN IndividualEmailAddress VARCHAR(500))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO UserRegistrationRequest (UserRegRequestID, FirstName, LastName, JobTitle, RoleDescription, ColleagueName,
        EmailAddress, ContactNumber, TrustRequestedAccess, ServiceLeadEmailAddress, PatientType, Comments,
        IndividualEmailAddress, DateCreated)
    VALUES (id, FirstName, LastName, JobTitle, RoleDescription, ColleagueName, EmailAddress, ContactNumber,
        TrustRequestedAccess, ServiceLeadEmailAddress, PatientType, Comments, IndividualEmailAddress, NOW());
    SELECT 10000 AS ResponseCode, id AS UserRegRequestID;
END$$

-- ANA SMS numbers.
CREATE OR REPLACE PROCEDURE p_GetSMSData()
BEGIN
    SELECT u.UserId, u.LastName, u.FirstName, s.SMSNumber AS MobileNumber
    FROM SMSData s JOIN [User] u ON u.UserId = s.ANAId
    WHERE u.IsDeleted = FALSE;
END$$

CREATE OR REPLACE PROCEDURE p_GetSMSDataById(IN ANAId CHAR(36))
BEGIN
    SELECT u.UserId, u.LastName, u.FirstName, s.SMSNumber AS MobileNumber
    FROM SMSData s JOIN [User] u ON u.UserId = s.ANAId
    WHERE s.ANAId = ANAId;
END$$

-- Sets the SMS number of an ANA (the acting user's own when no ANA is given).
CREATE OR REPLACE PROCEDURE p_SaveSMSData(IN ANAId CHAR(36), IN SMSNumber VARCHAR(500), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(ANAId, UserId);
    IF EXISTS (SELECT 1 FROM SMSData s WHERE s.ANAId = id) THEN
        UPDATE SMSData s SET s.SMSNumber = SMSNumber, s.ModifiedBy = UserId, s.DateModified = NOW() WHERE s.ANAId = id;
    ELSE
        INSERT INTO SMSData (ANAId, SMSNumber, ModifiedBy, DateModified) VALUES (id, SMSNumber, UserId, NOW());
    END IF;
    SELECT 10000 AS ResponseCode;
END$$

-- Reference lists (ListManager, UserManagement.TrustAccessTypeList).
CREATE OR REPLACE PROCEDURE RoleSearch()
BEGIN
    SELECT r.RoleDescription, r.RoleId, r.RoleShortcode FROM Role r ORDER BY r.RoleDescription;
END$$

CREATE OR REPLACE PROCEDURE TrustAccessTypeSearch()
BEGIN
    SELECT a.TrustAccessTypeDescription, a.TrustAccessTypeId, a.TrustAccessTypeShortcode
    FROM TrustAccessType a ORDER BY a.TrustAccessTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE UserSecurityQuestionSearch()
BEGIN
    SELECT q.SecurityLevel, q.UserSecurityQuestionId, q.UserSecurityQuestionDescription
    FROM UserSecurityQuestion q ORDER BY q.SecurityLevel;
END$$

CREATE OR REPLACE PROCEDURE UserSubmissionStatusSearch()
BEGIN
    SELECT s.UserSubmissionStatusDescription, s.UserSubmissionStatusId, s.UserSubmissionStatusShortcode
    FROM UserSubmissionStatus s ORDER BY s.UserSubmissionStatusDescription;
END$$

DELIMITER ;

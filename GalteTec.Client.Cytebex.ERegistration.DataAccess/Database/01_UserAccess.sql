-- Users and access: log in, internet access code, passwords, e-signature (UserDataProvider).
-- ResponseCode numbers: Success 10000, RecordNotFound 90001, Invalid 42001, DBError 42002,
-- ExceedLockedAttempts 42003, Locked 42004, Pending 42005, LastLockAttempt 42006, ContractNotActive 42007,
-- Same 42008.
DELIMITER $$

-- One row of the user's history (UserAuditSearch).
CREATE OR REPLACE PROCEDURE UserAuditAdd(IN UserId CHAR(36), IN AuditDescription VARCHAR(500), IN LoggedUserId CHAR(36))
BEGIN
    IF UserId IS NOT NULL THEN
        INSERT INTO UserAudit (UserAuditId, UserId, AuditDescription, CreatedBy, DateCreated)
        VALUES (UUID(), UserId, AuditDescription, LoggedUserId, NOW());
    END IF;
END$$

-- Checks username and password hash. A wrong password counts an attempt: the 4th gives LastLockAttempt,
-- the 5th locks the account (password change required) and gives ExceedLockedAttempts. A locked account
-- gives Locked, an unfinished registration Pending, an inactive trust ContractNotActive.
-- On success: the code, the user row, the user's trust access rows.
CREATE OR REPLACE PROCEDURE UserAuthenticate(IN username VARCHAR(500), IN password VARCHAR(500))
BEGIN
    DECLARE id CHAR(36);
    DECLARE attempts INT;
    SET id = (SELECT u.UserId FROM [User] u WHERE u.Username = username AND u.IsDeleted = FALSE LIMIT 1);
    IF id IS NULL THEN
        SELECT 42001 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = id AND u.IsAccountLocked = TRUE) THEN
        SELECT 42004 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = id AND u.IsRegistrationComplete = FALSE) THEN
        SELECT 42005 AS ResponseCode;
    ELSEIF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = id AND BINARY u.Password = BINARY password) THEN
        UPDATE [User] u SET u.FailedLoginAttempts = u.FailedLoginAttempts + 1 WHERE u.UserId = id;
        SET attempts = (SELECT u.FailedLoginAttempts FROM [User] u WHERE u.UserId = id);
        IF attempts >= 5 THEN
            UPDATE [User] u SET u.IsAccountLocked = TRUE, u.IsPasswordChangeRequired = TRUE, u.DateLastLocked = NOW(),
                u.LockReason = 'Too many failed log in attempts'
            WHERE u.UserId = id;
            CALL UserAuditAdd(id, 'Account locked after failed log in attempts', id);
            SELECT 42003 AS ResponseCode;
        ELSEIF attempts = 4 THEN
            SELECT 42006 AS ResponseCode;
        ELSE
            SELECT 42001 AS ResponseCode;
        END IF;
    ELSEIF EXISTS (SELECT 1 FROM [User] u JOIN Trust t ON t.TrustId = u.TrustId WHERE u.UserId = id AND t.IsActive = FALSE) THEN
        SELECT 42007 AS ResponseCode;
    ELSE
        UPDATE [User] u SET u.FailedLoginAttempts = 0, u.DateLastLoggedIn = u.DateCurrentLoggedIn,
            u.DateCurrentLoggedIn = NOW(), u.LastLoginSubmittedDate = NOW()
        WHERE u.UserId = id;
        SELECT 10000 AS ResponseCode;
        SELECT u.HospitalId, h.HospitalName, u.ContractId, c.ContractName, u.TrustId, NULL AS IsTrustHCPHasViewAccess,
               u.EmailAddress, u.FirstName, j.JobTitleDescription, u.JobTitleId, u.LastName, u.MobileNumber,
               r.RoleDescription, u.RoleId, u.TelephoneExtension, u.TelephoneNumber, u.UserId, u.Username,
               u.SecurityToken, u.IsAccountLocked, u.IsPasswordChangeRequired, u.IsRegistrationComplete,
               u.DateCurrentLoggedIn, u.DateLastLocked, u.DateLastLoggedIn,
               fn_Bool(ac.UserId IS NOT NULL) AS IsHasAnExistingAutoCache, ac.DateLastAutoCached, ac.AutoCacheContents,
               u.IsEnableAutoSave, u.IsEnableCloseWindowOnLogOff, u.IsEnableFullScreen, u.IsEnableQuickTip,
               u.IsEnableStickySearch, u.IsReceiveNurseFormAlert, u.IsHCPHasViewTaskAccess, u.IsReceiveAlerts,
               u.IsNotifyAcknowledged, u.IsNotifyBooked, u.IsNotifyCompleted, u.IsNotifyCancelled,
               u.DefaultDisplayFilterHcpId, u.DefaultDisplayFilterPatientStatusId,
               u.DefaultDisplayFilterPatientSubmissionStatusId, u.DefaultDisplayFilterTrustId,
               u.DefaultDisplayPatientPerView, u.DefaultDisplayFavouriteListLenth, u.DefaultDisplaySortColumn,
               u.IsHasPSSFAdminAccess, u.DefaultDisplayAdultPaediatric, u.CreatedBy, u.ModifiedBy,
               cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
               mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, u.DateCreated, u.DateModified
        FROM [User] u
        JOIN Role r ON r.RoleId = u.RoleId
        LEFT JOIN Hospital h ON h.HospitalId = u.HospitalId
        LEFT JOIN Contract c ON c.ContractId = u.ContractId
        LEFT JOIN JobTitle j ON j.JobTitleId = u.JobTitleId
        LEFT JOIN UserAutoCache ac ON ac.UserId = u.UserId
        LEFT JOIN [User] cu ON cu.UserId = u.CreatedBy
        LEFT JOIN [User] mu ON mu.UserId = u.ModifiedBy
        WHERE u.UserId = id;
        CALL UserTrustAccessSearch(id, NULL, NULL, NULL);
    END IF;
END$$

-- Stores the latest SMS text code of a user (earlier ones are dropped).
CREATE OR REPLACE PROCEDURE UserSMSTextCodeSave(IN UserId CHAR(36), IN SMSTextCode VARCHAR(50))
BEGIN
    DELETE FROM UserSMSTextCode WHERE UserSMSTextCode.UserId = UserId;
    INSERT INTO UserSMSTextCode (UserSMSTextCodeId, UserId, SMSTextCode, DateCreated) VALUES (UUID(), UserId, SMSTextCode, NOW());
    SELECT 10000 AS ResponseCode;
END$$

CREATE OR REPLACE PROCEDURE UserSMSTextCodeGet(IN UserId CHAR(36))
BEGIN
    SELECT s.SMSTextCode FROM UserSMSTextCode s WHERE s.UserId = UserId ORDER BY s.DateCreated DESC LIMIT 1;
END$$

-- Checks the SMS text code for access from the internet: the 3rd wrong code locks the account.
CREATE OR REPLACE PROCEDURE UserAuthenticateInterAccess(IN UserId CHAR(36), IN SmsTextCode VARCHAR(50))
BEGIN
    DECLARE attempts INT;
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId AND u.IsDeleted = FALSE) THEN
        SELECT 42002 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId AND u.IsAccountLocked = TRUE) THEN
        SELECT 42004 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM UserSMSTextCode s WHERE s.UserId = UserId AND BINARY s.SMSTextCode = BINARY SmsTextCode) THEN
        UPDATE [User] u SET u.FailedInternetAccessAttempts = 0 WHERE u.UserId = UserId;
        DELETE FROM UserSMSTextCode WHERE UserSMSTextCode.UserId = UserId;
        SELECT 10000 AS ResponseCode;
    ELSE
        UPDATE [User] u SET u.FailedInternetAccessAttempts = u.FailedInternetAccessAttempts + 1 WHERE u.UserId = UserId;
        SET attempts = (SELECT u.FailedInternetAccessAttempts FROM [User] u WHERE u.UserId = UserId);
        IF attempts >= 3 THEN
            UPDATE [User] u SET u.IsAccountLocked = TRUE, u.DateLastLocked = NOW(),
                u.LockReason = 'Too many failed internet access attempts'
            WHERE u.UserId = UserId;
            CALL UserAuditAdd(UserId, 'Account locked after failed internet access attempts', UserId);
            SELECT 42004 AS ResponseCode;
        ELSE
            SELECT 42001 AS ResponseCode;
        END IF;
    END IF;
END$$

-- Sets the user's own new password (unlocks the account and resets the attempts).
CREATE OR REPLACE PROCEDURE UserPasswordChange(IN Password VARCHAR(500), IN userId CHAR(36))
BEGIN
    UPDATE [User] u SET u.Password = Password, u.IsPasswordChangeRequired = FALSE, u.IsAccountLocked = FALSE,
        u.FailedLoginAttempts = 0, u.ModifiedBy = userId, u.DateModified = NOW()
    WHERE u.UserId = userId;
    CALL UserAuditAdd(userId, 'Password changed', userId);
END$$

-- Sets a user's password on behalf of the acting user (unlocks the account and resets the attempts).
CREATE OR REPLACE PROCEDURE UserPasswordUpdate(IN UserId CHAR(36), IN Password VARCHAR(500), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.Password = Password, u.IsPasswordChangeRequired = FALSE, u.IsAccountLocked = FALSE,
        u.FailedLoginAttempts = 0, u.ModifiedBy = LoggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Password updated', LoggedUserId);
END$$

-- Password, security questions and answers, and the two status flags (completes a registration).
CREATE OR REPLACE PROCEDURE UserSecurityDetailsUpdate(IN UserId CHAR(36), IN Password VARCHAR(500),
    IN UserSecurityQuestionId1 CHAR(36), IN UserSecurityQuestionId2 CHAR(36), IN UserSecurityQuestionId3 CHAR(36),
    IN UserSecurityAnswer1 VARCHAR(500), IN UserSecurityAnswer2 VARCHAR(500), IN UserSecurityAnswer3 VARCHAR(500),
    IN IsPasswordChangeRequired BOOLEAN, IN IsRegistrationComplete BOOLEAN, IN LoggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.Password = Password, u.UserSecurityQuestionId1 = UserSecurityQuestionId1,
        u.UserSecurityQuestionId2 = UserSecurityQuestionId2, u.UserSecurityQuestionId3 = UserSecurityQuestionId3,
        u.UserSecurityAnswer1 = UserSecurityAnswer1, u.UserSecurityAnswer2 = UserSecurityAnswer2,
        u.UserSecurityAnswer3 = UserSecurityAnswer3, u.IsPasswordChangeRequired = COALESCE(IsPasswordChangeRequired, FALSE),
        u.IsRegistrationComplete = COALESCE(IsRegistrationComplete, FALSE), u.FailedLoginAttempts = 0,
        u.ModifiedBy = COALESCE(LoggedUserId, UserId), u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Security details updated', COALESCE(LoggedUserId, UserId));
END$$

CREATE OR REPLACE PROCEDURE UserSecurityAnswersUpdate(IN UserId CHAR(36),
    IN UserSecurityQuestionId1 CHAR(36), IN UserSecurityQuestionId2 CHAR(36), IN UserSecurityQuestionId3 CHAR(36),
    IN UserSecurityAnswer1 VARCHAR(500), IN UserSecurityAnswer2 VARCHAR(500), IN UserSecurityAnswer3 VARCHAR(500),
    IN LoggedUserId CHAR(36))
BEGIN
    UPDATE [User] u SET u.UserSecurityQuestionId1 = UserSecurityQuestionId1,
        u.UserSecurityQuestionId2 = UserSecurityQuestionId2, u.UserSecurityQuestionId3 = UserSecurityQuestionId3,
        u.UserSecurityAnswer1 = UserSecurityAnswer1, u.UserSecurityAnswer2 = UserSecurityAnswer2,
        u.UserSecurityAnswer3 = UserSecurityAnswer3, u.ModifiedBy = LoggedUserId, u.DateModified = NOW()
    WHERE u.UserId = UserId;
    CALL UserAuditAdd(UserId, 'Security answers updated', LoggedUserId);
END$$

-- A new e-signature password must differ from the log in password (Same); DBError for an unknown user.
CREATE OR REPLACE PROCEDURE UserVerifySignaturePassword(IN UserId CHAR(36), IN SignaturePassword VARCHAR(500))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId) THEN
        SELECT 42002 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId AND BINARY u.Password = BINARY SignaturePassword) THEN
        SELECT 42008 AS ResponseCode;
    ELSE
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

-- Sets the e-signature password; its age counts from now.
CREATE OR REPLACE PROCEDURE UserSignaturePasswordSave(IN UserId CHAR(36), IN Password VARCHAR(500))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = UserId) THEN
        SELECT 90001 AS ResponseCode;
    ELSE
        UPDATE [User] u SET u.EsignaturePassword = Password, u.LasteSignSubmittedDate = NOW() WHERE u.UserId = UserId;
        CALL UserAuditAdd(UserId, 'Signature password set', UserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE UserSignatureImageModify(IN UserId CHAR(36), IN SignatureImage LONGBLOB)
BEGIN
    UPDATE [User] u SET u.SignatureImage = SignatureImage WHERE u.UserId = UserId;
END$$

CREATE OR REPLACE PROCEDURE UserSignatureImageGet(IN userId CHAR(36))
BEGIN
    SELECT u.SignatureImage FROM [User] u WHERE u.UserId = userId AND u.SignatureImage IS NOT NULL;
END$$

-- 1 when the user has a signature stamp image, else 0.
CREATE OR REPLACE PROCEDURE UserSignatureImageCheck(IN userId CHAR(36), OUT ImageAvailability SMALLINT)
BEGIN
    SET ImageAvailability = IF(EXISTS (SELECT 1 FROM [User] u WHERE u.UserId = userId AND u.SignatureImage IS NOT NULL), 1, 0);
END$$

CREATE OR REPLACE PROCEDURE UserAutoCacheSave(IN UserId CHAR(36), IN AutoCacheContents LONGTEXT)
BEGIN
    IF EXISTS (SELECT 1 FROM UserAutoCache a WHERE a.UserId = UserId) THEN
        UPDATE UserAutoCache a SET a.AutoCacheContents = AutoCacheContents, a.DateLastAutoCached = NOW() WHERE a.UserId = UserId;
    ELSEIF UserId IS NOT NULL THEN
        INSERT INTO UserAutoCache (UserId, AutoCacheContents, DateLastAutoCached) VALUES (UserId, AutoCacheContents, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE UserAutoCacheClear(IN UserId CHAR(36))
BEGIN
    DELETE FROM UserAutoCache WHERE UserAutoCache.UserId = UserId;
END$$

DELIMITER ;

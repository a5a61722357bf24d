-- Nurse forms, their HCP notifications and their extra files (NurseFormDataProvider).
-- NurseFormDataProvider.NurseFormSearchReport runs its own SQL over these tables (NurseForm.*).
CREATE TABLE NurseForm (
    NurseFormId CHAR(36) NOT NULL PRIMARY KEY,
    NurseFormAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    PatientId CHAR(36) NOT NULL,
    LocalANAId CHAR(36) NULL,
    FileFormatId CHAR(36) NOT NULL,
    EmailAddressesOfNurseManagers TEXT NULL,
    IsOutOfHours BOOLEAN NOT NULL DEFAULT FALSE,
    IsTroubleshoot BOOLEAN NOT NULL DEFAULT FALSE,
    NurseFormPriorityTypeId CHAR(36) NOT NULL,
    NurseFormTypeId CHAR(36) NOT NULL,
    VisitType VARCHAR(50) NULL,
    VisitDate DATETIME NULL,
    ReferralDate DATETIME NULL,
    IsAcknowledged BOOLEAN NOT NULL DEFAULT FALSE,
    AcknowledgedBy CHAR(36) NULL,
    DateAcknowledged DATETIME NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_NurseForm_Patient (PatientId)
);

CREATE TABLE NurseFormNotification (
    NurseFormNotificationId CHAR(36) NOT NULL PRIMARY KEY,
    NurseFormId CHAR(36) NOT NULL,
    HcpId CHAR(36) NOT NULL,
    IsNotified BOOLEAN NOT NULL DEFAULT FALSE,
    IsAcknowledged BOOLEAN NOT NULL DEFAULT FALSE,
    DateAcknowledged DATETIME NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_NurseFormNotification_Form (NurseFormId)
);

CREATE TABLE NurseFormExtra (
    NurseFormExtraId CHAR(36) NOT NULL PRIMARY KEY,
    NurseFormExtraAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    NurseFormId CHAR(36) NOT NULL,
    FileFormatId CHAR(36) NOT NULL,
    Sequence INT NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_NurseFormExtra_Form (NurseFormId)
);

DELIMITER $$

-- Inserts (no id) or updates a nurse form; an id with no live form gives RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE NurseFormSave(IN PatientId CHAR(36), IN NurseFormId CHAR(36), IN LocalANAId CHAR(36),
    IN FileFormatId CHAR(36), IN EmailAddressesOfNurseManagers TEXT, IN IsOutOfHours BOOLEAN,
    IN IsTroubleshoot BOOLEAN, IN NurseFormPriorityTypeId CHAR(36), IN NurseFormTypeId CHAR(36),
    IN VisitType VARCHAR(50), IN VisitDate DATETIME, IN userId CHAR(36), IN ReferralDate DATETIME)
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NurseFormId, UUID());
    IF NurseFormId IS NULL THEN
        INSERT INTO NurseForm (NurseFormId, PatientId, LocalANAId, FileFormatId, EmailAddressesOfNurseManagers,
                               IsOutOfHours, IsTroubleshoot, NurseFormPriorityTypeId, NurseFormTypeId, VisitType,
                               VisitDate, ReferralDate, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, PatientId, LocalANAId, FileFormatId, EmailAddressesOfNurseManagers, IFNULL(IsOutOfHours, FALSE),
                IFNULL(IsTroubleshoot, FALSE), NurseFormPriorityTypeId, NurseFormTypeId, VisitType, VisitDate,
                ReferralDate, userId, userId, NOW(), NOW());
    ELSEIF NOT EXISTS (SELECT 1 FROM NurseForm n WHERE n.NurseFormId = id AND n.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS NurseFormId, NULL AS NurseFormAutoNumber;
    ELSE
        UPDATE NurseForm n SET n.PatientId = PatientId, n.LocalANAId = LocalANAId, n.FileFormatId = FileFormatId,
            n.EmailAddressesOfNurseManagers = EmailAddressesOfNurseManagers,
            n.IsOutOfHours = IFNULL(IsOutOfHours, FALSE), n.IsTroubleshoot = IFNULL(IsTroubleshoot, FALSE),
            n.NurseFormPriorityTypeId = NurseFormPriorityTypeId, n.NurseFormTypeId = NurseFormTypeId,
            n.VisitType = VisitType, n.VisitDate = VisitDate, n.ReferralDate = ReferralDate,
            n.ModifiedBy = userId, n.DateModified = NOW()
        WHERE n.NurseFormId = id;
    END IF;
    IF NurseFormId IS NULL OR EXISTS (SELECT 1 FROM NurseForm n WHERE n.NurseFormId = id AND n.IsDeleted = FALSE) THEN
        SELECT 10000 AS ResponseCode, n.NurseFormId, n.NurseFormAutoNumber FROM NurseForm n WHERE n.NurseFormId = id;
    END IF;
END$$

-- Marks a nurse form deleted.
CREATE OR REPLACE PROCEDURE NurseFormDelete(IN NurseFormId CHAR(36), IN userId CHAR(36))
BEGIN
    UPDATE NurseForm n SET n.IsDeleted = TRUE, n.ModifiedBy = userId, n.DateModified = NOW()
    WHERE n.NurseFormId = NurseFormId;
END$$

-- The user acknowledges the form, and their notification for it if they have one.
CREATE OR REPLACE PROCEDURE NurseFormAcknowledge(IN NurseFormId CHAR(36), IN userId CHAR(36))
BEGIN
    UPDATE NurseForm n SET n.IsAcknowledged = TRUE, n.AcknowledgedBy = userId, n.DateAcknowledged = NOW(),
        n.ModifiedBy = userId, n.DateModified = NOW()
    WHERE n.NurseFormId = NurseFormId AND n.IsDeleted = FALSE;
    UPDATE NurseFormNotification f SET f.IsAcknowledged = TRUE, f.DateAcknowledged = NOW(), f.ModifiedBy = userId,
        f.DateModified = NOW()
    WHERE f.NurseFormId = NurseFormId AND f.HcpId = userId AND f.IsDeleted = FALSE AND f.IsAcknowledged = FALSE;
END$$

-- Live nurse forms of live patients, every filter optional (as NurseFormSearchReport's SQL); the HCP and
-- trust filters select on who acknowledged the form. Day offsets count from today (-7 = a week ago).
CREATE OR REPLACE PROCEDURE NurseFormSearch(IN ByAccessUserId CHAR(36), IN NurseFormId CHAR(36),
    IN NurseFormPriorityTypeId CHAR(36), IN NurseFormTypeId CHAR(36), IN PatientId CHAR(36), IN TrustId CHAR(36),
    IN AcknowledgedHcpId CHAR(36), IN DateCreatedFromDaysAdd INT, IN DateCreatedToDaysAdd INT,
    IN IsAcknowledged BOOLEAN, IN IsActive BOOLEAN, IN IsOutOfHours BOOLEAN, IN IsTroubleshoot BOOLEAN,
    IN IsHcpDeleted BOOLEAN, IN DischargeReceivingHcpId CHAR(36))
BEGIN
    SELECT n.NurseFormId, n.NurseFormAutoNumber, n.AcknowledgedBy, au.FirstName AS AcknowledgedByFirstName,
           au.LastName AS AcknowledgedByLastName, n.IsActive, n.PatientId, p.PatientAutoNumber, n.LocalANAId,
           n.EmailAddressesOfNurseManagers, n.DateAcknowledged, n.IsAcknowledged, n.IsOutOfHours, n.IsTroubleshoot,
           pt.NurseFormPriorityTypeDescription, n.NurseFormPriorityTypeId, t.NurseFormTypeDescription,
           n.NurseFormTypeId, n.FileFormatId, ff.FileFormatShortcode, p.DateOfBirth AS PatientDateOfBirth,
           p.FirstName AS PatientFirstName, p.PatientHospitalNumber, p.LastName AS PatientLastName,
           p.TrustId AS PatientTrustId, n.VisitType, n.VisitDate, n.ReferralDate, n.CreatedBy, n.ModifiedBy,
           n.DateCreated, n.DateModified
    FROM NurseForm n
    JOIN Patient p ON p.PatientId = n.PatientId AND p.IsDeleted = FALSE
    JOIN FileFormat ff ON ff.FileFormatId = n.FileFormatId
    JOIN NurseFormType t ON t.NurseFormTypeId = n.NurseFormTypeId
    JOIN NurseFormPriorityType pt ON pt.NurseFormPriorityTypeId = n.NurseFormPriorityTypeId
    LEFT JOIN [User] au ON au.UserId = n.AcknowledgedBy
    WHERE n.IsDeleted = FALSE
      AND (NurseFormId IS NULL OR n.NurseFormId = NurseFormId)
      AND (PatientId IS NULL OR n.PatientId = PatientId)
      AND (NurseFormTypeId IS NULL OR n.NurseFormTypeId = NurseFormTypeId)
      AND (NurseFormPriorityTypeId IS NULL OR n.NurseFormPriorityTypeId = NurseFormPriorityTypeId)
      AND (ByAccessUserId IS NULL OR p.TrustId IN (SELECT uta.TrustId FROM UserTrustAccess uta WHERE uta.UserId = ByAccessUserId AND uta.IsDeleted = FALSE))
      AND (AcknowledgedHcpId IS NULL OR EXISTS (SELECT 1 FROM NurseFormNotification f WHERE f.NurseFormId = n.NurseFormId
           AND f.IsDeleted = FALSE AND f.IsAcknowledged = TRUE AND f.HcpId = AcknowledgedHcpId))
      AND (TrustId IS NULL OR EXISTS (SELECT 1 FROM NurseFormNotification f JOIN UserTrustAccess uta ON uta.UserId = f.HcpId
           WHERE f.NurseFormId = n.NurseFormId AND f.IsDeleted = FALSE AND f.IsAcknowledged = TRUE AND uta.TrustId = TrustId
           AND uta.IsDeleted = FALSE))
      AND (DischargeReceivingHcpId IS NULL OR p.DischargeReceivingHcpId = DischargeReceivingHcpId)
      AND (IsHcpDeleted IS NULL OR p.IsHcpDeleted = IsHcpDeleted)
      AND (IsActive IS NULL OR n.IsActive = IsActive)
      AND (IsTroubleshoot IS NULL OR n.IsTroubleshoot = IsTroubleshoot)
      AND (IsOutOfHours IS NULL OR n.IsOutOfHours = IsOutOfHours)
      AND (IsAcknowledged IS NULL OR n.IsAcknowledged = IsAcknowledged)
      AND (DateCreatedFromDaysAdd IS NULL OR DATEDIFF(n.DateCreated, CURDATE()) >= DateCreatedFromDaysAdd)
      AND (DateCreatedToDaysAdd IS NULL OR DATEDIFF(n.DateCreated, CURDATE()) <= DateCreatedToDaysAdd)
    ORDER BY n.IsAcknowledged, n.DateCreated DESC, t.NurseFormTypeDescription;
END$$

-- Notifies an HCP of a form.
CREATE OR REPLACE PROCEDURE NurseFormNotificationCreate(IN HCPId CHAR(36), IN IsNotified BOOLEAN,
    IN NurseFormId CHAR(36), IN loggedUserId CHAR(36))
BEGIN
    INSERT INTO NurseFormNotification (NurseFormNotificationId, NurseFormId, HcpId, IsNotified, CreatedBy, ModifiedBy,
                                       DateCreated, DateModified)
    VALUES (UUID(), NurseFormId, HCPId, IFNULL(IsNotified, FALSE), loggedUserId, loggedUserId, NOW(), NOW());
END$$

-- The live notifications of a form with the HCP's name and e-mail (stored encrypted).
CREATE OR REPLACE PROCEDURE NurseFormNotificationSearch(IN nurseFormId CHAR(36))
BEGIN
    SELECT f.NurseFormNotificationId, f.NurseFormId, f.IsNotified, f.IsAcknowledged, f.HcpId AS HCPId,
           u.FirstName AS HCPFirstName, u.LastName AS HCPLastName, u.EmailAddress AS HCPEmailAddress,
           f.DateAcknowledged, f.DateCreated
    FROM NurseFormNotification f
    LEFT JOIN [User] u ON u.UserId = f.HcpId
    WHERE f.NurseFormId = nurseFormId AND f.IsDeleted = FALSE
    ORDER BY f.DateCreated;
END$$

-- Whether the HCP has acknowledged their notification of the form.
CREATE OR REPLACE PROCEDURE NurseFormNotificationIsHcpAcknowledged(IN nurseFormId CHAR(36), IN hcpId CHAR(36))
BEGIN
    SELECT fn_Bool(EXISTS (SELECT 1 FROM NurseFormNotification f WHERE f.NurseFormId = nurseFormId
                           AND f.HcpId = hcpId AND f.IsDeleted = FALSE AND f.IsAcknowledged = TRUE)) AS IsAcknowledged;
END$$

-- Adds an extra file to a live form; a missing or deleted form gives RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE NurseFormExtraSave(IN FileFormatId CHAR(36), IN NurseFormId CHAR(36),
    IN Sequence VARCHAR(10), IN loggedUserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    IF NOT EXISTS (SELECT 1 FROM NurseForm n WHERE n.NurseFormId = NurseFormId AND n.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS NurseFormExtraId, NULL AS NurseFormExtraAutoNumber;
    ELSE
        INSERT INTO NurseFormExtra (NurseFormExtraId, NurseFormId, FileFormatId, Sequence, CreatedBy, ModifiedBy,
                                    DateCreated, DateModified)
        VALUES (id, NurseFormId, FileFormatId, CAST(Sequence AS INT), loggedUserId, loggedUserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, e.NurseFormExtraId, e.NurseFormExtraAutoNumber
        FROM NurseFormExtra e WHERE e.NurseFormExtraId = id;
    END IF;
END$$

-- Marks an extra file deleted.
CREATE OR REPLACE PROCEDURE NurseFormExtraDelete(IN nurseFormExtraId CHAR(36), IN userId CHAR(36))
BEGIN
    UPDATE NurseFormExtra e SET e.IsDeleted = TRUE, e.ModifiedBy = userId, e.DateModified = NOW()
    WHERE e.NurseFormExtraId = nurseFormExtraId;
END$$

-- The live extra files of a form in sequence order.
CREATE OR REPLACE PROCEDURE NurseFormExtraSearch(IN NurseFormId CHAR(36))
BEGIN
    SELECT e.NurseFormId, e.FileFormatId, ff.FileFormatShortcode, e.NurseFormExtraAutoNumber, e.NurseFormExtraId,
           e.Sequence, e.DateCreated
    FROM NurseFormExtra e
    LEFT JOIN FileFormat ff ON ff.FileFormatId = e.FileFormatId
    WHERE e.NurseFormId = NurseFormId AND e.IsDeleted = FALSE
    ORDER BY e.Sequence;
END$$

DELIMITER ;

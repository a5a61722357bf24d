-- Simple maintained lookup lists (LookupDataProvider): delivery options, nurse form types, system
-- notification contacts, dispensing options, job titles, languages, nurse managers, quick tips.
-- Response codes: Success 10000, Duplicate 40001, RecordNotFound 90001 (update of a missing row).
CREATE TABLE DeliveryOption (
    DeliveryOptionId CHAR(36) NOT NULL PRIMARY KEY,
    DeliveryOptionDescription VARCHAR(200) NOT NULL,
    DeliveryOptionShortcode VARCHAR(50) NOT NULL,
    DeliveryOptionNotes TEXT NULL,
    CrmReference VARCHAR(100) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE NurseFormType (
    NurseFormTypeId CHAR(36) NOT NULL PRIMARY KEY,
    NurseFormTypeDescription VARCHAR(200) NOT NULL,
    NurseFormTypeShortcode VARCHAR(50) NOT NULL,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- Type 'E' marks an e-mail contact (ListManager.RefreshNotificationContactsList).
CREATE TABLE SystemNotificationContact (
    SystemNotificationContactId CHAR(36) NOT NULL PRIMARY KEY,
    ContactInfo VARCHAR(500) NOT NULL,
    Type VARCHAR(10) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE DispensingOption (
    DispensingOptionId CHAR(36) NOT NULL PRIMARY KEY,
    DispensingOptionDescription VARCHAR(200) NOT NULL,
    DispensingOptionShortcode VARCHAR(50) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE JobTitle (
    JobTitleId CHAR(36) NOT NULL PRIMARY KEY,
    JobTitleDescription VARCHAR(200) NOT NULL,
    JobTitleShortcode VARCHAR(50) NOT NULL,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE Language (
    LanguageId CHAR(36) NOT NULL PRIMARY KEY,
    LanguageDescription VARCHAR(200) NOT NULL,
    LanguageShortcode VARCHAR(50) NOT NULL,
    CrmReference VARCHAR(100) NULL,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE NurseManager (
    NurseManagerId CHAR(36) NOT NULL PRIMARY KEY,
    NurseManagerFirstName VARCHAR(200) NOT NULL,
    NurseManagerLastName VARCHAR(200) NOT NULL,
    NurseManagerEmailAddress VARCHAR(500) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- Quick tips are keyed by shortcode in ListManager.SystemQuickTips; the code only edits their text.
CREATE TABLE SystemQuickTip (
    SystemQuickTipId CHAR(36) NOT NULL PRIMARY KEY,
    SystemQuickTipShortcode VARCHAR(100) NOT NULL,
    SystemQuickTipDescription TEXT NOT NULL,
    ModifiedBy CHAR(36) NULL,
    DateModified DATETIME NOT NULL
);

DELIMITER $$

-- Active, not deleted delivery options (ListManager.DeliveryOptionList).
CREATE OR REPLACE PROCEDURE DeliveryOptionSearch()
BEGIN
    SELECT d.DeliveryOptionDescription, d.DeliveryOptionId, d.DeliveryOptionShortcode, d.CrmReference,
           d.DeliveryOptionNotes
    FROM DeliveryOption d
    WHERE d.IsActive = TRUE AND d.IsDeleted = FALSE
    ORDER BY d.DeliveryOptionDescription;
END$$

-- Every delivery option, deleted and inactive ones included.
CREATE OR REPLACE PROCEDURE DeliveryOptionAllSearch()
BEGIN
    SELECT d.DeliveryOptionDescription, d.DeliveryOptionId, d.DeliveryOptionShortcode, d.CrmReference,
           d.DeliveryOptionNotes, d.IsDeleted, d.IsActive
    FROM DeliveryOption d
    ORDER BY d.DeliveryOptionDescription;
END$$

CREATE OR REPLACE PROCEDURE DeliveryOptionGet(IN DeliveryOptionId CHAR(36))
BEGIN
    SELECT d.DeliveryOptionDescription, d.DeliveryOptionId, d.DeliveryOptionShortcode, d.CrmReference,
           d.DeliveryOptionNotes, d.IsDeleted, d.IsActive, d.DateCreated, d.DateModified
    FROM DeliveryOption d
    WHERE d.DeliveryOptionId = DeliveryOptionId;
END$$

-- Inserts (no id) or updates a delivery option; the flags arrive as 'True'/'False'. A description or
-- shortcode used by another live option gives Duplicate.
CREATE OR REPLACE PROCEDURE DeliveryOptionSave(IN DeliveryOptionId CHAR(36), IN DeliveryOptionDescription VARCHAR(200),
    IN DeliveryOptionShortCode VARCHAR(50), IN IsActive VARCHAR(10), IN IsDeleted VARCHAR(10), IN UserId CHAR(36),
    IN DeliveryNotes TEXT)
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(DeliveryOptionId, UUID());
    IF EXISTS (SELECT 1 FROM DeliveryOption d WHERE d.IsDeleted = FALSE AND d.DeliveryOptionId <> id
               AND (d.DeliveryOptionDescription = DeliveryOptionDescription
                    OR d.DeliveryOptionShortcode = DeliveryOptionShortCode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS DeliveryOptionId;
    ELSEIF DeliveryOptionId IS NULL THEN
        INSERT INTO DeliveryOption (DeliveryOptionId, DeliveryOptionDescription, DeliveryOptionShortcode,
                                    DeliveryOptionNotes, IsActive, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, DeliveryOptionDescription, DeliveryOptionShortCode, DeliveryNotes, fn_IsTrue(IsActive),
                COALESCE(fn_IsTrue(IsDeleted), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS DeliveryOptionId;
    ELSEIF NOT EXISTS (SELECT 1 FROM DeliveryOption d WHERE d.DeliveryOptionId = id) THEN
        SELECT 90001 AS ResponseCode, NULL AS DeliveryOptionId;
    ELSE
        UPDATE DeliveryOption d SET d.DeliveryOptionDescription = DeliveryOptionDescription,
            d.DeliveryOptionShortcode = DeliveryOptionShortCode, d.DeliveryOptionNotes = DeliveryNotes,
            d.IsActive = fn_IsTrue(IsActive), d.IsDeleted = COALESCE(fn_IsTrue(IsDeleted), FALSE),
            d.ModifiedBy = UserId, d.DateModified = NOW()
        WHERE d.DeliveryOptionId = id;
        SELECT 10000 AS ResponseCode, id AS DeliveryOptionId;
    END IF;
END$$

-- Delivery options linked to a trust (IsIncluded true, the default) or the live ones not linked to it
-- (false); the links are the trusts area's TrustDeliveryOption rows.
CREATE OR REPLACE PROCEDURE TrustDeliveryOptionSearch(IN trustId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT d.DeliveryOptionDescription, d.DeliveryOptionId, d.DeliveryOptionShortcode AS DeliveryOptionShortCode,
           d.CrmReference, d.DeliveryOptionNotes
    FROM DeliveryOption d
    WHERE d.IsDeleted = FALSE
      AND EXISTS (SELECT 1 FROM TrustDeliveryOption td WHERE td.DeliveryOptionId = d.DeliveryOptionId
                  AND td.TrustId = trustId AND td.IsDeleted = FALSE) = COALESCE(IsIncluded, TRUE)
    ORDER BY d.DeliveryOptionDescription;
END$$

-- One nurse form type by id, or all (optionally only the active or inactive ones).
CREATE OR REPLACE PROCEDURE NurseFormTypeSearch(IN nurseFormTypeId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT n.NurseFormTypeDescription, n.NurseFormTypeId, n.NurseFormTypeShortcode, n.CreatedBy, n.ModifiedBy,
           n.DateCreated, n.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, n.IsActive, n.IsSystemRecord
    FROM NurseFormType n
    LEFT JOIN [User] cu ON cu.UserId = n.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = n.ModifiedBy
    WHERE n.IsDeleted = FALSE
      AND (nurseFormTypeId IS NULL OR n.NurseFormTypeId = nurseFormTypeId)
      AND (isActive IS NULL OR n.IsActive = isActive)
    ORDER BY n.NurseFormTypeDescription;
END$$

CREATE OR REPLACE PROCEDURE NurseFormTypeSave(IN NurseFormTypeId CHAR(36), IN NurseFormTypeDescription VARCHAR(200),
    IN NurseFormTypeShortcode VARCHAR(50), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NurseFormTypeId, UUID());
    IF EXISTS (SELECT 1 FROM NurseFormType n WHERE n.IsDeleted = FALSE AND n.NurseFormTypeId <> id
               AND (n.NurseFormTypeDescription = NurseFormTypeDescription
                    OR n.NurseFormTypeShortcode = NurseFormTypeShortcode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS NurseFormTypeId;
    ELSEIF NurseFormTypeId IS NULL THEN
        INSERT INTO NurseFormType (NurseFormTypeId, NurseFormTypeDescription, NurseFormTypeShortcode, IsActive,
                                   CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, NurseFormTypeDescription, NurseFormTypeShortcode, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS NurseFormTypeId;
    ELSEIF NOT EXISTS (SELECT 1 FROM NurseFormType n WHERE n.NurseFormTypeId = id AND n.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS NurseFormTypeId;
    ELSE
        UPDATE NurseFormType n SET n.NurseFormTypeDescription = NurseFormTypeDescription,
            n.NurseFormTypeShortcode = NurseFormTypeShortcode, n.IsActive = fn_IsTrue(IsActive),
            n.ModifiedBy = UserId, n.DateModified = NOW()
        WHERE n.NurseFormTypeId = id;
        SELECT 10000 AS ResponseCode, id AS NurseFormTypeId;
    END IF;
END$$

-- Marks a nurse form type deleted (system records stay).
CREATE OR REPLACE PROCEDURE NurseFormTypeDelete(IN NurseFormTypeId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE NurseFormType n SET n.IsDeleted = TRUE, n.ModifiedBy = UserId, n.DateModified = NOW()
    WHERE n.NurseFormTypeId = NurseFormTypeId AND n.IsSystemRecord = FALSE;
END$$

CREATE OR REPLACE PROCEDURE SystemNotificationContactSearch(IN systemNotificationContactId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT s.ContactInfo, s.SystemNotificationContactId, s.Type, s.CreatedBy, s.ModifiedBy, s.DateCreated,
           s.DateModified, s.IsActive
    FROM SystemNotificationContact s
    WHERE s.IsDeleted = FALSE
      AND (systemNotificationContactId IS NULL OR s.SystemNotificationContactId = systemNotificationContactId)
      AND (isActive IS NULL OR s.IsActive = isActive)
    ORDER BY s.ContactInfo;
END$$

-- Inserts (no id) or updates a notification contact; nothing is returned.
CREATE OR REPLACE PROCEDURE SystemNotificationContactSave(IN SystemNotificationContactId CHAR(36),
    IN ContactInfo VARCHAR(500), IN Type VARCHAR(10), IN IsActive BOOLEAN, IN UserId CHAR(36))
BEGIN
    IF SystemNotificationContactId IS NULL THEN
        INSERT INTO SystemNotificationContact (SystemNotificationContactId, ContactInfo, Type, IsActive,
                                               CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (UUID(), ContactInfo, Type, IsActive, UserId, UserId, NOW(), NOW());
    ELSE
        UPDATE SystemNotificationContact s SET s.ContactInfo = ContactInfo, s.Type = Type, s.IsActive = IsActive,
            s.ModifiedBy = UserId, s.DateModified = NOW()
        WHERE s.SystemNotificationContactId = SystemNotificationContactId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE SystemNotificationContactDelete(IN SystemNotificationContactId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE SystemNotificationContact s SET s.IsDeleted = TRUE, s.ModifiedBy = UserId, s.DateModified = NOW()
    WHERE s.SystemNotificationContactId = SystemNotificationContactId;
END$$

-- One dispensing option by id, or all (optionally only the active or inactive ones).
CREATE OR REPLACE PROCEDURE DispensingOptionSearch(IN dispensingOptionId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT d.DispensingOptionDescription, d.DispensingOptionId, d.DispensingOptionShortcode, d.CrmReference,
           d.CreatedBy, d.ModifiedBy, d.DateCreated, d.DateModified, cu.FirstName AS CreatedByFirstName,
           cu.LastName AS CreatedByLastName, mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName,
           d.IsActive, d.IsSystemRecord
    FROM DispensingOption d
    LEFT JOIN [User] cu ON cu.UserId = d.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = d.ModifiedBy
    WHERE d.IsDeleted = FALSE
      AND (dispensingOptionId IS NULL OR d.DispensingOptionId = dispensingOptionId)
      AND (isActive IS NULL OR d.IsActive = isActive)
    ORDER BY d.DispensingOptionDescription;
END$$

CREATE OR REPLACE PROCEDURE DispensingOptionSave(IN DispensingOptionId CHAR(36), IN DispensingOptionDescription VARCHAR(200),
    IN DispensingOptionShortcode VARCHAR(50), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(DispensingOptionId, UUID());
    IF EXISTS (SELECT 1 FROM DispensingOption d WHERE d.IsDeleted = FALSE AND d.DispensingOptionId <> id
               AND (d.DispensingOptionDescription = DispensingOptionDescription
                    OR d.DispensingOptionShortcode = DispensingOptionShortcode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS DispensingOptionId;
    ELSEIF DispensingOptionId IS NULL THEN
        INSERT INTO DispensingOption (DispensingOptionId, DispensingOptionDescription, DispensingOptionShortcode,
                                      IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, DispensingOptionDescription, DispensingOptionShortcode, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS DispensingOptionId;
    ELSEIF NOT EXISTS (SELECT 1 FROM DispensingOption d WHERE d.DispensingOptionId = id AND d.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS DispensingOptionId;
    ELSE
        UPDATE DispensingOption d SET d.DispensingOptionDescription = DispensingOptionDescription,
            d.DispensingOptionShortcode = DispensingOptionShortcode, d.IsActive = fn_IsTrue(IsActive),
            d.ModifiedBy = UserId, d.DateModified = NOW()
        WHERE d.DispensingOptionId = id;
        SELECT 10000 AS ResponseCode, id AS DispensingOptionId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE DispensingOptionDelete(IN DispensingOptionId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE DispensingOption d SET d.IsDeleted = TRUE, d.ModifiedBy = UserId, d.DateModified = NOW()
    WHERE d.DispensingOptionId = DispensingOptionId AND d.IsSystemRecord = FALSE;
END$$

-- One job title by id, or all (optionally only the active or inactive ones).
CREATE OR REPLACE PROCEDURE JobTitleSearch(IN jobTitleId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT j.JobTitleDescription, j.JobTitleId, j.JobTitleShortcode, j.CreatedBy, j.ModifiedBy,
           j.DateCreated, j.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, j.IsActive, j.IsSystemRecord
    FROM JobTitle j
    LEFT JOIN [User] cu ON cu.UserId = j.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = j.ModifiedBy
    WHERE j.IsDeleted = FALSE
      AND (jobTitleId IS NULL OR j.JobTitleId = jobTitleId)
      AND (isActive IS NULL OR j.IsActive = isActive)
    ORDER BY j.JobTitleDescription;
END$$

CREATE OR REPLACE PROCEDURE JobTitleSave(IN JobTitleId CHAR(36), IN JobTitleDescription VARCHAR(200),
    IN JobTitleShortcode VARCHAR(50), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(JobTitleId, UUID());
    IF EXISTS (SELECT 1 FROM JobTitle j WHERE j.IsDeleted = FALSE AND j.JobTitleId <> id
               AND (j.JobTitleDescription = JobTitleDescription OR j.JobTitleShortcode = JobTitleShortcode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS JobTitleId;
    ELSEIF JobTitleId IS NULL THEN
        INSERT INTO JobTitle (JobTitleId, JobTitleDescription, JobTitleShortcode, IsActive,
                              CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, JobTitleDescription, JobTitleShortcode, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS JobTitleId;
    ELSEIF NOT EXISTS (SELECT 1 FROM JobTitle j WHERE j.JobTitleId = id AND j.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS JobTitleId;
    ELSE
        UPDATE JobTitle j SET j.JobTitleDescription = JobTitleDescription, j.JobTitleShortcode = JobTitleShortcode,
            j.IsActive = fn_IsTrue(IsActive), j.ModifiedBy = UserId, j.DateModified = NOW()
        WHERE j.JobTitleId = id;
        SELECT 10000 AS ResponseCode, id AS JobTitleId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE JobTitleDelete(IN JobTitleId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE JobTitle j SET j.IsDeleted = TRUE, j.ModifiedBy = UserId, j.DateModified = NOW()
    WHERE j.JobTitleId = JobTitleId AND j.IsSystemRecord = FALSE;
END$$

-- One language by id, or all (optionally only the active or inactive ones).
CREATE OR REPLACE PROCEDURE LanguageSearch(IN languageId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT l.LanguageDescription, l.LanguageId, l.LanguageShortcode, l.CrmReference, l.CreatedBy, l.ModifiedBy,
           l.DateCreated, l.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, l.IsActive
    FROM Language l
    LEFT JOIN [User] cu ON cu.UserId = l.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = l.ModifiedBy
    WHERE l.IsDeleted = FALSE
      AND (languageId IS NULL OR l.LanguageId = languageId)
      AND (isActive IS NULL OR l.IsActive = isActive)
    ORDER BY l.LanguageDescription;
END$$

CREATE OR REPLACE PROCEDURE LanguageSave(IN LanguageId CHAR(36), IN LanguageDescription VARCHAR(200),
    IN LanguageShortcode VARCHAR(50), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(LanguageId, UUID());
    IF EXISTS (SELECT 1 FROM Language l WHERE l.IsDeleted = FALSE AND l.LanguageId <> id
               AND (l.LanguageDescription = LanguageDescription OR l.LanguageShortcode = LanguageShortcode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS LanguageId;
    ELSEIF LanguageId IS NULL THEN
        INSERT INTO Language (LanguageId, LanguageDescription, LanguageShortcode, IsActive,
                              CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, LanguageDescription, LanguageShortcode, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS LanguageId;
    ELSEIF NOT EXISTS (SELECT 1 FROM Language l WHERE l.LanguageId = id AND l.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS LanguageId;
    ELSE
        UPDATE Language l SET l.LanguageDescription = LanguageDescription, l.LanguageShortcode = LanguageShortcode,
            l.IsActive = fn_IsTrue(IsActive), l.ModifiedBy = UserId, l.DateModified = NOW()
        WHERE l.LanguageId = id;
        SELECT 10000 AS ResponseCode, id AS LanguageId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE LanguageDelete(IN LanguageId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Language l SET l.IsDeleted = TRUE, l.ModifiedBy = UserId, l.DateModified = NOW()
    WHERE l.LanguageId = LanguageId AND l.IsSystemRecord = FALSE;
END$$

-- One nurse manager by id, or all, optionally filtered by active flag and by part of the name.
CREATE OR REPLACE PROCEDURE NurseManagerSearch(IN nurseManagerId CHAR(36), IN isActive BOOLEAN, IN Name VARCHAR(200))
BEGIN
    SELECT n.NurseManagerEmailAddress, n.NurseManagerId, n.NurseManagerFirstName, n.NurseManagerLastName,
           n.CreatedBy, n.ModifiedBy, n.DateCreated, n.DateModified, n.IsActive
    FROM NurseManager n
    WHERE n.IsDeleted = FALSE
      AND (nurseManagerId IS NULL OR n.NurseManagerId = nurseManagerId)
      AND (isActive IS NULL OR n.IsActive = isActive)
      AND (Name IS NULL OR n.NurseManagerFirstName || ' ' || n.NurseManagerLastName LIKE '%' || Name || '%')
    ORDER BY n.NurseManagerLastName, n.NurseManagerFirstName;
END$$

-- Inserts (no id) or updates a nurse manager; an e-mail address used by another one gives Duplicate.
CREATE OR REPLACE PROCEDURE NurseManagerSave(IN NurseManagerId CHAR(36), IN NurseManagerFirstName VARCHAR(200),
    IN NurseManagerLastName VARCHAR(200), IN NurseManagerEmailAddress VARCHAR(500), IN IsActive VARCHAR(10),
    IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NurseManagerId, UUID());
    IF EXISTS (SELECT 1 FROM NurseManager n WHERE n.IsDeleted = FALSE AND n.NurseManagerId <> id
               AND n.NurseManagerEmailAddress = NurseManagerEmailAddress) THEN
        SELECT 40001 AS ResponseCode, NULL AS NurseManagerId;
    ELSEIF NurseManagerId IS NULL THEN
        INSERT INTO NurseManager (NurseManagerId, NurseManagerFirstName, NurseManagerLastName, NurseManagerEmailAddress,
                                  IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, NurseManagerFirstName, NurseManagerLastName, NurseManagerEmailAddress, fn_IsTrue(IsActive),
                UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS NurseManagerId;
    ELSEIF NOT EXISTS (SELECT 1 FROM NurseManager n WHERE n.NurseManagerId = id AND n.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS NurseManagerId;
    ELSE
        UPDATE NurseManager n SET n.NurseManagerFirstName = NurseManagerFirstName,
            n.NurseManagerLastName = NurseManagerLastName, n.NurseManagerEmailAddress = NurseManagerEmailAddress,
            n.IsActive = fn_IsTrue(IsActive), n.ModifiedBy = UserId, n.DateModified = NOW()
        WHERE n.NurseManagerId = id;
        SELECT 10000 AS ResponseCode, id AS NurseManagerId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE NurseManagerDelete(IN NurseManagerId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE NurseManager n SET n.IsDeleted = TRUE, n.ModifiedBy = UserId, n.DateModified = NOW()
    WHERE n.NurseManagerId = NurseManagerId;
END$$

CREATE OR REPLACE PROCEDURE SystemQuickTipSearch()
BEGIN
    SELECT q.SystemQuickTipDescription, q.SystemQuickTipShortcode, q.SystemQuickTipId
    FROM SystemQuickTip q
    ORDER BY q.SystemQuickTipShortcode;
END$$

-- Changes the text of a quick tip.
CREATE OR REPLACE PROCEDURE SystemQuickTipSave(IN SystemQuickTipId CHAR(36), IN SystemQuickTipDescription TEXT,
    IN userId CHAR(36))
BEGIN
    UPDATE SystemQuickTip q SET q.SystemQuickTipDescription = SystemQuickTipDescription, q.ModifiedBy = userId,
        q.DateModified = NOW()
    WHERE q.SystemQuickTipId = SystemQuickTipId;
END$$

DELIMITER ;

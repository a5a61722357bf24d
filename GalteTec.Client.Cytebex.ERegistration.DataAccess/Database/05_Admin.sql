-- Administration and messaging: migration tasks and their statuses and audit, the CRM API call log,
-- e-mail audit, feedback, the audit searches, the performance check and a user's SMS details
-- (LookupDataProvider.MigrationTask*/SystemApiCall*/EmailAudit*/FeedbackSave/AuditSearch,
-- EREGDataProvider.CheckPerformance/GetUserDataForSMS; the SMS numbers' p_*SMSData are in 01_UserAccount.sql).
CREATE TABLE MigrationTaskStatus (
    MigrationTaskStatusId CHAR(36) NOT NULL PRIMARY KEY,
    MigrationTaskStatusDescription VARCHAR(200) NOT NULL,
    MigrationTaskStatusShortcode VARCHAR(50) NOT NULL,
    SortOrder INT NOT NULL
);

-- A task starts NEW, is scheduled (AWAITINGPROCESS), runs (PROCESSING) and ends COMPLETED or FAILED,
-- or is CANCELLED before it runs. MigrationTaskProcess accepts NEW and AWAITINGPROCESS.
INSERT INTO MigrationTaskStatus (MigrationTaskStatusId, MigrationTaskStatusDescription, MigrationTaskStatusShortcode, SortOrder)
VALUES (UUID(), 'New', 'NEW', 1), (UUID(), 'Awaiting Process', 'AWAITINGPROCESS', 2),
       (UUID(), 'Processing', 'PROCESSING', 3), (UUID(), 'Completed', 'COMPLETED', 4),
       (UUID(), 'Failed', 'FAILED', 5), (UUID(), 'Cancelled', 'CANCELLED', 6);

CREATE TABLE MigrationTask (
    MigrationTaskId CHAR(36) NOT NULL PRIMARY KEY,
    MigrationTaskAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    MigrationTaskDescription VARCHAR(500) NOT NULL,
    TrustId CHAR(36) NULL,
    MigrationTaskStatusId CHAR(36) NOT NULL,
    IsMigrateAncillary BOOLEAN NOT NULL DEFAULT FALSE,
    IsMigrateFeed BOOLEAN NOT NULL DEFAULT FALSE,
    IsMigratePlastic BOOLEAN NOT NULL DEFAULT FALSE,
    IsMigratePump BOOLEAN NOT NULL DEFAULT FALSE,
    Comments VARCHAR(200) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE MigrationTaskPatient (
    MigrationTaskPatientId CHAR(36) NOT NULL PRIMARY KEY,
    MigrationTaskId CHAR(36) NOT NULL,
    PatientCrmReference VARCHAR(100) NOT NULL,
    PatientName TEXT NULL,
    IsMigrated BOOLEAN NOT NULL DEFAULT FALSE,
    DateMigrated DATETIME NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- One row per change of a task (created, scheduled, processing, completed, failed, cancelled).
CREATE TABLE MigrationTaskAudit (
    MigrationTaskAuditId CHAR(36) NOT NULL PRIMARY KEY,
    MigrationTaskAuditNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    MigrationTaskId CHAR(36) NOT NULL,
    MigrationTaskStatusId CHAR(36) NOT NULL,
    AuditNotes VARCHAR(500) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

CREATE TABLE SystemApiCallLog (
    SystemApiCallLogId CHAR(36) NOT NULL PRIMARY KEY,
    SystemApiCallLogAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    SystemApiCallTypeId CHAR(36) NOT NULL,
    SystemApiCallEntityTypeId CHAR(36) NOT NULL,
    EntityId VARCHAR(100) NULL,
    EntityName VARCHAR(500) NULL,
    Details TEXT NULL,
    AttemptsCount INT NOT NULL DEFAULT 0,
    IsProcessed BOOLEAN NOT NULL DEFAULT FALSE,
    DateProcessed DATETIME NULL,
    DateProcessLastAttempted DATETIME NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE EmailAudit (
    EmailAuditId CHAR(36) NOT NULL PRIMARY KEY,
    MailToUserId CHAR(36) NULL,
    RecordId CHAR(36) NULL,
    MailFrom VARCHAR(500) NULL,
    MailTo TEXT NULL,
    MailCc TEXT NULL,
    MailBcc TEXT NULL,
    MailSubject VARCHAR(1000) NULL,
    MailContent LONGTEXT NULL,
    DateCreated DATETIME NOT NULL
);

-- The patient or user a sent e-mail is logged against (AuditType 'Patient' or 'User').
CREATE TABLE EmailAuditLog (
    EmailAuditLogId CHAR(36) NOT NULL PRIMARY KEY,
    PatientUserId CHAR(36) NULL,
    AuditNotes VARCHAR(1000) NULL,
    AuditType VARCHAR(20) NOT NULL,
    EmailAuditId CHAR(36) NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

CREATE TABLE Feedback (
    FeedbackId CHAR(36) NOT NULL PRIMARY KEY,
    Comments TEXT NULL,
    IsSent BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

DELIMITER $$

CREATE OR REPLACE FUNCTION fn_MigrationTaskStatusId(shortcode VARCHAR(50)) RETURNS CHAR(36)
BEGIN
    RETURN (SELECT s.MigrationTaskStatusId FROM MigrationTaskStatus s WHERE s.MigrationTaskStatusShortcode = shortcode);
END$$

-- Moves a task to a status and writes the audit row.
CREATE OR REPLACE PROCEDURE MigrationTaskSetStatus(IN taskId CHAR(36), IN shortcode VARCHAR(50),
    IN notes VARCHAR(500), IN userId CHAR(36))
BEGIN
    DECLARE statusId CHAR(36) DEFAULT fn_MigrationTaskStatusId(shortcode);
    UPDATE MigrationTask m SET m.MigrationTaskStatusId = statusId, m.ModifiedBy = COALESCE(userId, m.ModifiedBy),
        m.DateModified = NOW()
    WHERE m.MigrationTaskId = taskId;
    INSERT INTO MigrationTaskAudit (MigrationTaskAuditId, MigrationTaskId, MigrationTaskStatusId, AuditNotes, CreatedBy, DateCreated)
    VALUES (UUID(), taskId, statusId, notes, userId, NOW());
END$$

CREATE OR REPLACE FUNCTION fn_MigrationTaskStatus(taskId CHAR(36)) RETURNS VARCHAR(50)
BEGIN
    RETURN (SELECT s.MigrationTaskStatusShortcode FROM MigrationTask m
            JOIN MigrationTaskStatus s ON s.MigrationTaskStatusId = m.MigrationTaskStatusId
            WHERE m.MigrationTaskId = taskId AND m.IsDeleted = FALSE);
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskStatusSearch()
BEGIN
    SELECT s.MigrationTaskStatusDescription, s.MigrationTaskStatusId, s.MigrationTaskStatusShortcode
    FROM MigrationTaskStatus s ORDER BY s.SortOrder;
END$$

-- A new task (status NEW); a trust with a task still to run or running gives DuplicateMigrationTask (40003).
CREATE OR REPLACE PROCEDURE MigrationTaskCreate(IN MigrationTaskDescription VARCHAR(500), IN IsMigrateAncillary VARCHAR(10),
    IN IsMigrateFeed VARCHAR(10), IN IsMigratePlastic VARCHAR(10), IN IsMigratePump VARCHAR(10), IN TrustId CHAR(36),
    IN IsActive VARCHAR(10), IN LoggedUserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    IF EXISTS (SELECT 1 FROM MigrationTask m JOIN MigrationTaskStatus s ON s.MigrationTaskStatusId = m.MigrationTaskStatusId
               WHERE m.IsDeleted = FALSE AND m.TrustId = TrustId
                 AND s.MigrationTaskStatusShortcode IN ('NEW', 'AWAITINGPROCESS', 'PROCESSING')) THEN
        SELECT 40003 AS ResponseCode, NULL AS MigrationTaskId;
    ELSE
        INSERT INTO MigrationTask (MigrationTaskId, MigrationTaskDescription, TrustId, MigrationTaskStatusId, IsMigrateAncillary,
            IsMigrateFeed, IsMigratePlastic, IsMigratePump, IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, MigrationTaskDescription, TrustId, fn_MigrationTaskStatusId('NEW'), fn_IsTrue(IsMigrateAncillary),
            fn_IsTrue(IsMigrateFeed), fn_IsTrue(IsMigratePlastic), fn_IsTrue(IsMigratePump), COALESCE(fn_IsTrue(IsActive), TRUE),
            LoggedUserId, LoggedUserId, NOW(), NOW());
        INSERT INTO MigrationTaskAudit (MigrationTaskAuditId, MigrationTaskId, MigrationTaskStatusId, AuditNotes, CreatedBy, DateCreated)
        VALUES (UUID(), id, fn_MigrationTaskStatusId('NEW'), 'Migration task created', LoggedUserId, NOW());
        SELECT 10000 AS ResponseCode, id AS MigrationTaskId;
    END IF;
END$$

-- NEW -> AWAITINGPROCESS; an unknown task gives RecordNotFound (90001), another status Invalid (42001).
CREATE OR REPLACE PROCEDURE MigrationTaskSchedule(IN migrationTaskId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    DECLARE st VARCHAR(50) DEFAULT fn_MigrationTaskStatus(migrationTaskId);
    IF st IS NULL THEN
        SELECT 90001 AS ResponseCode;
    ELSEIF st <> 'NEW' THEN
        SELECT 42001 AS ResponseCode;
    ELSE
        CALL MigrationTaskSetStatus(migrationTaskId, 'AWAITINGPROCESS', 'Migration task scheduled', LoggedUserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

-- Only a task that has not started can be cancelled, else MigrationTaskCancelFailed (40004).
CREATE OR REPLACE PROCEDURE MigrationTaskCancel(IN migrationTaskId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    DECLARE st VARCHAR(50) DEFAULT fn_MigrationTaskStatus(migrationTaskId);
    IF st IS NULL THEN
        SELECT 90001 AS ResponseCode;
    ELSEIF st NOT IN ('NEW', 'AWAITINGPROCESS') THEN
        SELECT 40004 AS ResponseCode;
    ELSE
        CALL MigrationTaskSetStatus(migrationTaskId, 'CANCELLED', 'Migration task cancelled', LoggedUserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskProcess(IN migrationTaskId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    CALL MigrationTaskSetStatus(migrationTaskId, 'PROCESSING', 'Migration task processing', LoggedUserId);
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskFail(IN migrationTaskId CHAR(36), IN comments VARCHAR(200), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE MigrationTask m SET m.Comments = comments WHERE m.MigrationTaskId = migrationTaskId;
    CALL MigrationTaskSetStatus(migrationTaskId, 'FAILED', CONCAT('Migration task failed: ', COALESCE(comments, '')), LoggedUserId);
END$$

-- A task not yet ended (not COMPLETED, FAILED or CANCELLED) is completed.
CREATE OR REPLACE PROCEDURE MigrationTaskComplete(IN migrationTaskId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    DECLARE st VARCHAR(50) DEFAULT fn_MigrationTaskStatus(migrationTaskId);
    IF st IS NULL THEN
        SELECT 90001 AS ResponseCode;
    ELSEIF st IN ('COMPLETED', 'FAILED', 'CANCELLED') THEN
        SELECT 42001 AS ResponseCode;
    ELSE
        CALL MigrationTaskSetStatus(migrationTaskId, 'COMPLETED', 'Migration task completed', LoggedUserId);
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskSearch(IN isActive BOOLEAN, IN TrustId CHAR(36), IN MigrationTaskStatusId CHAR(36),
    IN MigrationTaskDescription VARCHAR(500))
BEGIN
    SELECT m.MigrationTaskDescription, m.MigrationTaskAutoNumber, m.MigrationTaskId, m.TrustId, m.MigrationTaskStatusId,
           s.MigrationTaskStatusDescription, m.IsMigrateAncillary, m.IsMigrateFeed, m.IsMigratePlastic, m.IsMigratePump,
           t.TrustName, m.CreatedBy, m.ModifiedBy, m.DateCreated, m.DateModified, m.IsActive
    FROM MigrationTask m
    JOIN MigrationTaskStatus s ON s.MigrationTaskStatusId = m.MigrationTaskStatusId
    LEFT JOIN Trust t ON t.TrustId = m.TrustId
    WHERE m.IsDeleted = FALSE
      AND (isActive IS NULL OR m.IsActive = isActive)
      AND (TrustId IS NULL OR m.TrustId = TrustId)
      AND (MigrationTaskStatusId IS NULL OR m.MigrationTaskStatusId = MigrationTaskStatusId)
      AND (MigrationTaskDescription IS NULL OR m.MigrationTaskDescription LIKE CONCAT('%', MigrationTaskDescription, '%'))
    ORDER BY m.MigrationTaskAutoNumber DESC;
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskGet(IN migrationTaskId CHAR(36))
BEGIN
    SELECT m.MigrationTaskDescription, m.MigrationTaskAutoNumber, m.MigrationTaskId, m.TrustId, m.MigrationTaskStatusId,
           s.MigrationTaskStatusDescription, m.IsMigrateAncillary, m.IsMigrateFeed, m.IsMigratePlastic, m.IsMigratePump,
           t.TrustName, m.CreatedBy, m.ModifiedBy, m.DateCreated, m.DateModified,
           cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName, m.IsActive
    FROM MigrationTask m
    JOIN MigrationTaskStatus s ON s.MigrationTaskStatusId = m.MigrationTaskStatusId
    LEFT JOIN Trust t ON t.TrustId = m.TrustId
    LEFT JOIN [User] cu ON cu.UserId = m.CreatedBy
    WHERE m.MigrationTaskId = migrationTaskId AND m.IsDeleted = FALSE;
END$$

-- Adds a patient to a task, or updates the one with the same CRM reference on that task.
CREATE OR REPLACE PROCEDURE MigrationTaskPatientSave(IN MigrationTaskId CHAR(36), IN PatientCrmReference VARCHAR(100),
    IN PatientName TEXT, IN IsMigrated BOOLEAN)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM MigrationTask m WHERE m.MigrationTaskId = MigrationTaskId AND m.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM MigrationTaskPatient p WHERE p.MigrationTaskId = MigrationTaskId
                   AND p.PatientCrmReference = PatientCrmReference) THEN
        UPDATE MigrationTaskPatient p SET p.PatientName = PatientName, p.IsMigrated = COALESCE(IsMigrated, FALSE),
            p.DateMigrated = IF(IsMigrated, NOW(), NULL), p.DateModified = NOW()
        WHERE p.MigrationTaskId = MigrationTaskId AND p.PatientCrmReference = PatientCrmReference;
        SELECT 10000 AS ResponseCode;
    ELSE
        INSERT INTO MigrationTaskPatient (MigrationTaskPatientId, MigrationTaskId, PatientCrmReference, PatientName, IsMigrated,
            DateMigrated, DateCreated, DateModified)
        VALUES (UUID(), MigrationTaskId, PatientCrmReference, PatientName, COALESCE(IsMigrated, FALSE),
            IF(IsMigrated, NOW(), NULL), NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskPatientSearch(IN migrationTaskId CHAR(36))
BEGIN
    SELECT p.MigrationTaskPatientId, p.PatientCrmReference, p.PatientName, p.MigrationTaskId, p.IsMigrated
    FROM MigrationTaskPatient p
    WHERE p.MigrationTaskId = migrationTaskId
    ORDER BY p.DateCreated;
END$$

CREATE OR REPLACE PROCEDURE MigrationTaskAuditSearch(IN migrationTaskId CHAR(36))
BEGIN
    SELECT a.MigrationTaskAuditId, a.MigrationTaskId, m.MigrationTaskAutoNumber, s.MigrationTaskStatusDescription,
           a.AuditNotes, a.DateCreated, a.CreatedBy, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName
    FROM MigrationTaskAudit a
    JOIN MigrationTask m ON m.MigrationTaskId = a.MigrationTaskId
    JOIN MigrationTaskStatus s ON s.MigrationTaskStatusId = a.MigrationTaskStatusId
    LEFT JOIN [User] cu ON cu.UserId = a.CreatedBy
    WHERE a.MigrationTaskId = migrationTaskId
    ORDER BY a.MigrationTaskAuditNumber;
END$$

-- Inserts a call log row (no id) or updates the one with that id.
CREATE OR REPLACE PROCEDURE SystemApiCallLogSave(IN SystemApiCallLogId CHAR(36), IN DateProcessed DATETIME,
    IN DateProcessLastAttempted DATETIME, IN EntityId VARCHAR(100), IN AttemptsCount INT, IN Details TEXT,
    IN EntityName VARCHAR(500), IN IsProcessed BOOLEAN, IN SystemApiCallEntityTypeId CHAR(36), IN SystemApiCallTypeId CHAR(36))
BEGIN
    IF SystemApiCallLogId IS NULL THEN
        INSERT INTO SystemApiCallLog (SystemApiCallLogId, SystemApiCallTypeId, SystemApiCallEntityTypeId, EntityId, EntityName,
            Details, AttemptsCount, IsProcessed, DateProcessed, DateProcessLastAttempted, DateCreated, DateModified)
        VALUES (UUID(), SystemApiCallTypeId, SystemApiCallEntityTypeId, EntityId, EntityName, Details, COALESCE(AttemptsCount, 0),
            COALESCE(IsProcessed, FALSE), DateProcessed, DateProcessLastAttempted, NOW(), NOW());
    ELSE
        UPDATE SystemApiCallLog l SET l.SystemApiCallTypeId = SystemApiCallTypeId,
            l.SystemApiCallEntityTypeId = SystemApiCallEntityTypeId, l.EntityId = COALESCE(EntityId, l.EntityId),
            l.EntityName = EntityName, l.Details = Details, l.AttemptsCount = COALESCE(AttemptsCount, l.AttemptsCount),
            l.IsProcessed = COALESCE(IsProcessed, l.IsProcessed), l.DateProcessed = COALESCE(DateProcessed, l.DateProcessed),
            l.DateProcessLastAttempted = COALESCE(DateProcessLastAttempted, l.DateProcessLastAttempted), l.DateModified = NOW()
        WHERE l.SystemApiCallLogId = SystemApiCallLogId;
    END IF;
END$$

-- Call log rows of one type (or all), created between today + the two day offsets (inclusive).
CREATE OR REPLACE PROCEDURE SystemApiCallSearch(IN systemApiCallTypeId CHAR(36), IN dateCreatedFromDaysAdd INT,
    IN dateCreatedToDaysAdd INT)
BEGIN
    SELECT l.SystemApiCallLogId, l.SystemApiCallLogAutoNumber, l.SystemApiCallTypeId, ct.SystemApiCallTypeDescription,
           l.SystemApiCallEntityTypeId, et.SystemApiCallEntityTypeDescription, l.EntityId, l.EntityName, l.Details,
           l.AttemptsCount, l.IsProcessed, l.DateProcessed, l.DateProcessLastAttempted, l.DateCreated, l.DateModified
    FROM SystemApiCallLog l
    LEFT JOIN SystemApiCallType ct ON ct.SystemApiCallTypeId = l.SystemApiCallTypeId
    LEFT JOIN SystemApiCallEntityType et ON et.SystemApiCallEntityTypeId = l.SystemApiCallEntityTypeId
    WHERE (systemApiCallTypeId IS NULL OR l.SystemApiCallTypeId = systemApiCallTypeId)
      AND (dateCreatedFromDaysAdd IS NULL OR l.DateCreated >= CURDATE() + INTERVAL dateCreatedFromDaysAdd DAY)
      AND (dateCreatedToDaysAdd IS NULL OR l.DateCreated < CURDATE() + INTERVAL (dateCreatedToDaysAdd + 1) DAY)
    ORDER BY l.DateCreated DESC, l.SystemApiCallLogAutoNumber DESC;
END$$

CREATE OR REPLACE PROCEDURE EmailAuditCreate(IN MailBcc TEXT, IN MailCc TEXT, IN MailContent LONGTEXT, IN MailFrom VARCHAR(500),
    IN MailSubject VARCHAR(1000), IN MailTo TEXT, IN MailToUserId CHAR(36), IN RecordId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO EmailAudit (EmailAuditId, MailToUserId, RecordId, MailFrom, MailTo, MailCc, MailBcc, MailSubject, MailContent, DateCreated)
    VALUES (id, MailToUserId, RecordId, MailFrom, MailTo, MailCc, MailBcc, MailSubject, MailContent, NOW());
    SELECT 10000 AS ResponseCode, id AS EmailAuditId;
END$$

-- Read by LookupDataProvider.EmailAuditGet and PatientDataProvider.PatientEmailAuditGet.
CREATE OR REPLACE PROCEDURE EmailAuditGet(IN emailAuditId CHAR(36))
BEGIN
    SELECT e.EmailAuditId, e.MailBcc, e.MailCc, e.MailContent, e.MailFrom, e.MailSubject, e.MailTo, e.MailToUserId,
           u.Username AS MailToUserName, e.DateCreated
    FROM EmailAudit e
    LEFT JOIN [User] u ON u.UserId = e.MailToUserId
    WHERE e.EmailAuditId = emailAuditId;
END$$

CREATE OR REPLACE PROCEDURE EmailAuditLogCreate(IN PatientUserId CHAR(36), IN AuditNotes VARCHAR(1000), IN CreatedBy CHAR(36),
    IN AuditType VARCHAR(20), IN EmailAuditId CHAR(36))
BEGIN
    INSERT INTO EmailAuditLog (EmailAuditLogId, PatientUserId, AuditNotes, AuditType, EmailAuditId, CreatedBy, DateCreated)
    VALUES (UUID(), PatientUserId, AuditNotes, AuditType, EmailAuditId, CreatedBy, NOW());
END$$

CREATE OR REPLACE PROCEDURE FeedbackSave(IN Comments TEXT, IN IsSent BOOLEAN, IN UserId CHAR(36))
BEGIN
    INSERT INTO Feedback (FeedbackId, Comments, IsSent, CreatedBy, DateCreated)
    VALUES (UUID(), Comments, COALESCE(IsSent, FALSE), UserId, NOW());
END$$

-- Audit searches (LookupDataProvider.AuditSearch). Each takes the record's reference and a window of
-- day offsets from today (inclusive; a missing offset leaves that side open).
CREATE OR REPLACE FUNCTION fn_InAuditWindow(d DATETIME, fromDays INT, toDays INT) RETURNS BOOLEAN DETERMINISTIC
BEGIN
    RETURN (fromDays IS NULL OR d >= CURDATE() + INTERVAL fromDays DAY)
       AND (toDays IS NULL OR d < CURDATE() + INTERVAL (toDays + 1) DAY);
END$$

-- E-mails sent to an address (MailTo, Cc or Bcc).
CREATE OR REPLACE PROCEDURE EmailAuditSearch(IN EmailAddress VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT e.EmailAuditId, e.MailFrom, e.MailTo, e.MailCc, e.MailBcc, e.MailSubject, e.MailToUserId,
           u.Username AS MailToUserName, e.DateCreated
    FROM EmailAudit e
    LEFT JOIN [User] u ON u.UserId = e.MailToUserId
    WHERE (EmailAddress IS NULL OR e.MailTo LIKE CONCAT('%', EmailAddress, '%') OR e.MailCc LIKE CONCAT('%', EmailAddress, '%')
           OR e.MailBcc LIKE CONCAT('%', EmailAddress, '%'))
      AND fn_InAuditWindow(e.DateCreated, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY e.DateCreated DESC;
END$$

-- A patient's audit notes and the e-mails logged against the patient, newest first. Callers: the
-- audit search (hospital number) and PatientDataProvider.PatientAuditSearch (id, HCP filter, top N).
CREATE OR REPLACE PROCEDURE PatientAuditSearch(IN PatientHospitalNumber VARCHAR(500), IN patientId CHAR(36),
    IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT, IN isDisplayToHCP BOOLEAN, IN topRecords INT)
BEGIN
    DECLARE n INT DEFAULT COALESCE(topRecords, 2147483647);
    SELECT x.FirstName, x.LastName, x.PatientHospitalNumber, x.AuditNotes, x.DateCreated, x.CreatedFirstName,
           x.CreatedLastName, x.RoleDescription, x.EmailAuditId
    FROM (
        SELECT p.FirstName, p.LastName, p.PatientHospitalNumber, a.AuditNotes, a.DateCreated, a.IsDisplayToHCP,
               cu.FirstName AS CreatedFirstName, cu.LastName AS CreatedLastName, r.RoleDescription, NULL AS EmailAuditId,
               p.PatientId
        FROM PatientAudit a
        JOIN Patient p ON p.PatientId = a.PatientId
        LEFT JOIN [User] cu ON cu.UserId = a.CreatedBy
        LEFT JOIN Role r ON r.RoleId = cu.RoleId
        UNION ALL
        SELECT p.FirstName, p.LastName, p.PatientHospitalNumber, l.AuditNotes, l.DateCreated, TRUE,
               cu.FirstName, cu.LastName, r.RoleDescription, l.EmailAuditId, p.PatientId
        FROM EmailAuditLog l
        JOIN Patient p ON p.PatientId = l.PatientUserId
        LEFT JOIN [User] cu ON cu.UserId = l.CreatedBy
        LEFT JOIN Role r ON r.RoleId = cu.RoleId
        WHERE l.AuditType = 'Patient'
    ) x
    WHERE (PatientHospitalNumber IS NULL OR x.PatientHospitalNumber = PatientHospitalNumber)
      AND (patientId IS NULL OR x.PatientId = patientId)
      AND (isDisplayToHCP IS NULL OR x.IsDisplayToHCP = isDisplayToHCP)
      AND fn_InAuditWindow(x.DateCreated, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateCreated DESC
    LIMIT n;
END$$

-- Trusts: the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE TrustAuditSearch(IN TrustAutoNumber VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.TrustId, e.TrustAutoNumber, e.TrustName, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, e.CreatedBy AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM Trust e LEFT JOIN [User] u ON u.UserId = e.CreatedBy
        WHERE e.TrustAutoNumber = TrustAutoNumber
        UNION ALL
        SELECT e.TrustId, e.TrustAutoNumber, e.TrustName, 'Modified', e.DateModified, e.ModifiedBy, u.FirstName, u.LastName
        FROM Trust e LEFT JOIN [User] u ON u.UserId = e.ModifiedBy
        WHERE e.TrustAutoNumber = TrustAutoNumber AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- GP surgeries (by CRM reference; no by-user columns): the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE GPAuditSearch(IN GPExternalReference VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.GPId, e.CrmReference, e.GPPractice, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, CAST(NULL AS CHAR(36)) AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM GP e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.CrmReference = GPExternalReference
        UNION ALL
        SELECT e.GPId, e.CrmReference, e.GPPractice, 'Modified', e.DateModified, CAST(NULL AS CHAR(36)), u.FirstName, u.LastName
        FROM GP e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.CrmReference = GPExternalReference AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- Products (by list number; no by-user columns): the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE ProductAuditSearch(IN CytebexListNumber VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.ProductId, e.ListNumber, e.ProductDescription, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, CAST(NULL AS CHAR(36)) AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM Product e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.ListNumber = CytebexListNumber
        UNION ALL
        SELECT e.ProductId, e.ListNumber, e.ProductDescription, 'Modified', e.DateModified, CAST(NULL AS CHAR(36)), u.FirstName, u.LastName
        FROM Product e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.ListNumber = CytebexListNumber AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- Invoice addresses (the table has no auto number: by id): the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE InvoiceAddressAuditSearch(IN InvoiceAddressAutoNumber VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.InvoiceAddressId, e.OrganisationName, e.DepartmentName, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, e.CreatedBy AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM InvoiceAddress e LEFT JOIN [User] u ON u.UserId = e.CreatedBy
        WHERE e.InvoiceAddressId = InvoiceAddressAutoNumber
        UNION ALL
        SELECT e.InvoiceAddressId, e.OrganisationName, e.DepartmentName, 'Modified', e.DateModified, e.ModifiedBy, u.FirstName, u.LastName
        FROM InvoiceAddress e LEFT JOIN [User] u ON u.UserId = e.ModifiedBy
        WHERE e.InvoiceAddressId = InvoiceAddressAutoNumber AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- Discharge units (hospitals; no by-user columns): the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE DischargeUnitAuditSearch(IN DischargeUnitAutoNumber VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.HospitalId, e.HospitalAutoNumber, e.HospitalName, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, CAST(NULL AS CHAR(36)) AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM Hospital e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.HospitalAutoNumber = DischargeUnitAutoNumber
        UNION ALL
        SELECT e.HospitalId, e.HospitalAutoNumber, e.HospitalName, 'Modified', e.DateModified, CAST(NULL AS CHAR(36)), u.FirstName, u.LastName
        FROM Hospital e LEFT JOIN [User] u ON u.UserId = CAST(NULL AS CHAR(36))
        WHERE e.HospitalAutoNumber = DischargeUnitAutoNumber AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- The system configuration (one row; the shortcode names no row): the record's creation and its last change, from the record's own audit columns.
CREATE OR REPLACE PROCEDURE SystemConfigurationAuditSearch(IN SystemConfigurationShortCode VARCHAR(500), IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT)
BEGIN
    SELECT x.* FROM (
        SELECT e.SystemConfigurationId, 'Created' AS AuditNotes, e.DateCreated AS DateAudited, e.CreatedBy AS AuditedBy,
               u.FirstName AS AuditedByFirstName, u.LastName AS AuditedByLastName
        FROM SystemConfiguration e LEFT JOIN [User] u ON u.UserId = e.CreatedBy
        WHERE TRUE
        UNION ALL
        SELECT e.SystemConfigurationId, 'Modified', e.DateModified, e.ModifiedBy, u.FirstName, u.LastName
        FROM SystemConfiguration e LEFT JOIN [User] u ON u.UserId = e.ModifiedBy
        WHERE TRUE AND e.DateModified > e.DateCreated
    ) x
    WHERE fn_InAuditWindow(x.DateAudited, dateAuditFromDaysAdd, dateAuditToDaysAdd)
    ORDER BY x.DateAudited DESC;
END$$

-- Developer toolkit: runs the SQL text given (or predefined query 1-3: patients, users, trusts counted)
-- and then returns its timing (StartTime, EndTime, ElapsedMilliseconds) as the last result set.
CREATE OR REPLACE PROCEDURE CheckPerformance(IN SqlText LONGTEXT, IN PredefinedQueryValue VARCHAR(10))
BEGIN
    DECLARE t0 DATETIME(6) DEFAULT NOW(6);
    DECLARE q LONGTEXT DEFAULT COALESCE(SqlText, CASE PredefinedQueryValue
        WHEN '1' THEN 'SELECT COUNT(*) AS PatientCount FROM Patient'
        WHEN '2' THEN 'SELECT COUNT(*) AS UserCount FROM [User]'
        WHEN '3' THEN 'SELECT COUNT(*) AS TrustCount FROM Trust' END);
    IF q IS NOT NULL THEN
        EXECUTE IMMEDIATE q;
    END IF;
    SELECT t0 AS StartTime, NOW(6) AS EndTime, TIMESTAMPDIFF(MICROSECOND, t0, NOW(6)) DIV 1000 AS ElapsedMilliseconds;
END$$

-- The name, SMS number (else mobile number) and alert flag of a user (EREGDataProvider.GetUserDataForSMS).
CREATE OR REPLACE PROCEDURE UserDetailForSMS(IN userid CHAR(36))
BEGIN
    SELECT u.IsReceiveAlerts, u.FirstName, u.LastName, COALESCE(s.SMSNumber, u.MobileNumber) AS MobileNumber
    FROM [User] u
    LEFT JOIN SMSData s ON s.ANAId = u.UserId
    WHERE u.UserId = userid;
END$$


DELIMITER ;

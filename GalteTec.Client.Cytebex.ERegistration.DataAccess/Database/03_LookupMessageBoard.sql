-- Message boards, the trusts they are shown to and the patients who acknowledged them
-- (LookupDataProvider.MessageBoard*, PatientMessageBoardSave). Success 10000, RecordNotFound 90001.
CREATE TABLE MessageBoard (
    MessageBoardId CHAR(36) NOT NULL PRIMARY KEY,
    ContractId CHAR(36) NULL,
    MessageBoardTitle VARCHAR(500) NOT NULL,
    MessageBoardContents TEXT NULL,
    IsGlobal BOOLEAN NOT NULL DEFAULT FALSE,
    IsTicker BOOLEAN NOT NULL DEFAULT FALSE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE MessageBoardTrust (
    MessageBoardId CHAR(36) NOT NULL,
    TrustId CHAR(36) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    PRIMARY KEY (MessageBoardId, TrustId)
);

-- A patient's acknowledgement of a message board.
CREATE TABLE PatientMessageBoard (
    PatientId CHAR(36) NOT NULL,
    MessageBoardId CHAR(36) NOT NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (PatientId, MessageBoardId)
);

DELIMITER $$

-- One message board by id, or all.
CREATE OR REPLACE PROCEDURE MessageBoardSearch(IN messageBoardId CHAR(36))
BEGIN
    SELECT m.MessageBoardId, m.MessageBoardTitle, m.MessageBoardContents, m.ContractId, m.IsGlobal, m.CreatedBy,
           m.ModifiedBy, m.DateCreated, m.DateModified, m.IsTicker
    FROM MessageBoard m
    WHERE m.IsDeleted = FALSE
      AND (messageBoardId IS NULL OR m.MessageBoardId = messageBoardId)
    ORDER BY m.DateCreated DESC;
END$$

-- Inserts (no id) or updates a message board.
CREATE OR REPLACE PROCEDURE MessageBoardSave(IN MessageBoardId CHAR(36), IN ContractId CHAR(36),
    IN MessageBoardTitle VARCHAR(500), IN MessageBoardContents TEXT, IN IsGlobal BOOLEAN, IN UserId CHAR(36),
    IN IsTicker BOOLEAN)
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(MessageBoardId, UUID());
    IF MessageBoardId IS NULL THEN
        INSERT INTO MessageBoard (MessageBoardId, ContractId, MessageBoardTitle, MessageBoardContents, IsGlobal, IsTicker,
                                  CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, ContractId, MessageBoardTitle, MessageBoardContents, IsGlobal, IsTicker, UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS MessageBoardId;
    ELSEIF NOT EXISTS (SELECT 1 FROM MessageBoard m WHERE m.MessageBoardId = id AND m.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS MessageBoardId;
    ELSE
        UPDATE MessageBoard m SET m.ContractId = ContractId, m.MessageBoardTitle = MessageBoardTitle,
            m.MessageBoardContents = MessageBoardContents, m.IsGlobal = IsGlobal, m.IsTicker = IsTicker,
            m.ModifiedBy = UserId, m.DateModified = NOW()
        WHERE m.MessageBoardId = id;
        SELECT 10000 AS ResponseCode, id AS MessageBoardId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE MessageBoardDelete(IN MessageBoardId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE MessageBoard m SET m.IsDeleted = TRUE, m.ModifiedBy = UserId, m.DateModified = NOW()
    WHERE m.MessageBoardId = MessageBoardId;
END$$

-- Records that a patient acknowledged a live message board (once); an unknown board gives RecordNotFound.
CREATE OR REPLACE PROCEDURE PatientMessageBoardSave(IN patientid CHAR(36), IN messageboardid CHAR(36))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM MessageBoard m WHERE m.MessageBoardId = messageboardid AND m.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode;
    ELSE
        INSERT IGNORE INTO PatientMessageBoard (PatientId, MessageBoardId, DateCreated)
        VALUES (patientid, messageboardid, NOW());
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

-- The trusts (of the contract, when given) with IsIncluded telling whether the board is shown to them;
-- IsIncluded true or false keeps only the trusts it is or is not shown to.
CREATE OR REPLACE PROCEDURE MessageBoardTrustSearch(IN messageBoardId CHAR(36), IN contractId CHAR(36),
    IN IsIncluded BOOLEAN)
BEGIN
    SELECT t.TrustId, t.TrustName, fn_Bool(mt.TrustId IS NOT NULL) AS IsIncluded
    FROM Trust t
    LEFT JOIN MessageBoardTrust mt ON mt.TrustId = t.TrustId AND mt.MessageBoardId = messageBoardId
                                  AND mt.IsDeleted = FALSE
    WHERE (contractId IS NULL OR t.ContractId = contractId)
      AND (IsIncluded IS NULL OR (mt.TrustId IS NOT NULL) = IsIncluded)
    ORDER BY t.TrustName;
END$$

-- Shows (IsDeleted false) or stops showing (true) a message board to a trust.
CREATE OR REPLACE PROCEDURE MessageBoardTrustSave(IN MessageBoardId CHAR(36), IN trustId CHAR(36), IN IsDeleted BOOLEAN,
    IN LoggedUserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM MessageBoardTrust mt WHERE mt.MessageBoardId = MessageBoardId AND mt.TrustId = trustId) THEN
        UPDATE MessageBoardTrust mt SET mt.IsDeleted = IsDeleted, mt.ModifiedBy = LoggedUserId, mt.DateModified = NOW()
        WHERE mt.MessageBoardId = MessageBoardId AND mt.TrustId = trustId;
    ELSE
        INSERT INTO MessageBoardTrust (MessageBoardId, TrustId, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (MessageBoardId, trustId, IsDeleted, LoggedUserId, LoggedUserId, NOW(), NOW());
    END IF;
END$$

DELIMITER ;

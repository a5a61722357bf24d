-- Letter templates (metadata; the RTF file is TemplateLetter\<LetterTemplateAutoNumber>.rtf), their
-- trust access, letter tags and tag categories (LookupDataProvider.Letter*).
-- LetterSave answers OK (41006) as LookupDataProvider.LetterSave tests for it; Duplicate 40001,
-- RecordNotFound 90001 (update of a missing letter).
CREATE TABLE Letter (
    LetterId CHAR(36) NOT NULL PRIMARY KEY,
    LetterTemplateAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    ContractId CHAR(36) NULL,
    LetterDescription VARCHAR(200) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- The trusts that may use a letter.
CREATE TABLE LetterAccess (
    LetterId CHAR(36) NOT NULL,
    TrustId CHAR(36) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    PRIMARY KEY (LetterId, TrustId)
);

CREATE TABLE LetterTagCategory (
    LetterTagCategoryId CHAR(36) NOT NULL PRIMARY KEY,
    LetterTagCategoryDescription VARCHAR(200) NOT NULL,
    LetterTagCategoryShortcode VARCHAR(100) NOT NULL
);

-- A tag shortcode is stored without brackets; the code shows it as [SHORTCODE].
CREATE TABLE LetterTag (
    LetterTagId CHAR(36) NOT NULL PRIMARY KEY,
    LetterTagCategoryId CHAR(36) NOT NULL,
    LetterTagShortcode VARCHAR(100) NOT NULL,
    LetterTagDescription VARCHAR(500) NOT NULL,
    DateCreated DATETIME NOT NULL
);

DELIMITER $$

-- One letter by id, or all, optionally filtered by active flag, contract and part of the description.
CREATE OR REPLACE PROCEDURE LetterSearch(IN letterId CHAR(36), IN isActive BOOLEAN, IN ContractId CHAR(36),
    IN LetterDescription VARCHAR(200))
BEGIN
    SELECT l.LetterDescription, l.LetterId, l.LetterTemplateAutoNumber, l.ContractId, c.ContractName,
           l.CreatedBy, l.ModifiedBy, l.DateCreated, l.DateModified, cu.FirstName AS CreatedByFirstName,
           cu.LastName AS CreatedByLastName, mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName,
           l.IsActive
    FROM Letter l
    LEFT JOIN Contract c ON c.ContractId = l.ContractId
    LEFT JOIN [User] cu ON cu.UserId = l.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = l.ModifiedBy
    WHERE l.IsDeleted = FALSE
      AND (letterId IS NULL OR l.LetterId = letterId)
      AND (isActive IS NULL OR l.IsActive = isActive)
      AND (ContractId IS NULL OR l.ContractId = ContractId)
      AND (LetterDescription IS NULL OR l.LetterDescription LIKE '%' || LetterDescription || '%')
    ORDER BY l.LetterDescription;
END$$

-- Inserts (no id) or updates a letter; a description used by another letter gives Duplicate.
CREATE OR REPLACE PROCEDURE LetterSave(IN LetterId CHAR(36), IN ContractId CHAR(36), IN LetterDescription VARCHAR(200),
    IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(LetterId, UUID());
    IF EXISTS (SELECT 1 FROM Letter l WHERE l.IsDeleted = FALSE AND l.LetterId <> id
               AND l.LetterDescription = LetterDescription) THEN
        SELECT 40001 AS ResponseCode, NULL AS LetterId, NULL AS LetterTemplateAutoNumber;
    ELSEIF LetterId IS NULL THEN
        INSERT INTO Letter (LetterId, ContractId, LetterDescription, IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, ContractId, LetterDescription, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 41006 AS ResponseCode, l.LetterId, l.LetterTemplateAutoNumber FROM Letter l WHERE l.LetterId = id;
    ELSEIF NOT EXISTS (SELECT 1 FROM Letter l WHERE l.LetterId = id AND l.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS LetterId, NULL AS LetterTemplateAutoNumber;
    ELSE
        UPDATE Letter l SET l.ContractId = ContractId, l.LetterDescription = LetterDescription,
            l.IsActive = fn_IsTrue(IsActive), l.ModifiedBy = UserId, l.DateModified = NOW()
        WHERE l.LetterId = id;
        SELECT 41006 AS ResponseCode, l.LetterId, l.LetterTemplateAutoNumber FROM Letter l WHERE l.LetterId = id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE LetterDelete(IN LetterId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Letter l SET l.IsDeleted = TRUE, l.ModifiedBy = UserId, l.DateModified = NOW()
    WHERE l.LetterId = LetterId;
END$$

-- The trusts of a contract with IsIncluded telling whether they may use the letter; IsIncluded true or
-- false keeps only the trusts that may or may not.
CREATE OR REPLACE PROCEDURE LetterAccessSearch(IN contractId CHAR(36), IN letterId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT t.TrustId, t.TrustName, fn_Bool(la.TrustId IS NOT NULL) AS IsIncluded
    FROM Trust t
    LEFT JOIN LetterAccess la ON la.TrustId = t.TrustId AND la.LetterId = letterId AND la.IsDeleted = FALSE
    WHERE t.ContractId = contractId
      AND (IsIncluded IS NULL OR (la.TrustId IS NOT NULL) = IsIncluded)
    ORDER BY t.TrustName;
END$$

-- Gives (IsDeleted false) or takes away (true) a trust's use of a letter.
CREATE OR REPLACE PROCEDURE LetterAccessSave(IN LetterId CHAR(36), IN trustId CHAR(36), IN IsDeleted BOOLEAN,
    IN LoggedUserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM LetterAccess la WHERE la.LetterId = LetterId AND la.TrustId = trustId) THEN
        UPDATE LetterAccess la SET la.IsDeleted = IsDeleted, la.ModifiedBy = LoggedUserId, la.DateModified = NOW()
        WHERE la.LetterId = LetterId AND la.TrustId = trustId;
    ELSE
        INSERT INTO LetterAccess (LetterId, TrustId, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (LetterId, trustId, IsDeleted, LoggedUserId, LoggedUserId, NOW(), NOW());
    END IF;
END$$

-- Takes every trust's use of a letter away.
CREATE OR REPLACE PROCEDURE LetterAccessClear(IN LetterId CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE LetterAccess la SET la.IsDeleted = TRUE, la.ModifiedBy = LoggedUserId, la.DateModified = NOW()
    WHERE la.LetterId = LetterId AND la.IsDeleted = FALSE;
END$$

CREATE OR REPLACE PROCEDURE LetterTagSearch()
BEGIN
    SELECT t.LetterTagDescription, t.LetterTagId, t.LetterTagShortcode, c.LetterTagCategoryDescription,
           c.LetterTagCategoryShortcode, t.LetterTagCategoryId, t.DateCreated
    FROM LetterTag t
    JOIN LetterTagCategory c ON c.LetterTagCategoryId = t.LetterTagCategoryId
    ORDER BY c.LetterTagCategoryDescription, t.LetterTagShortcode;
END$$

CREATE OR REPLACE PROCEDURE LetterTagCategorySearch()
BEGIN
    SELECT c.LetterTagCategoryDescription, c.LetterTagCategoryId, c.LetterTagCategoryShortcode
    FROM LetterTagCategory c
    ORDER BY c.LetterTagCategoryDescription;
END$$

-- Adds a tag, or changes the category and description of the tag with that shortcode.
CREATE OR REPLACE PROCEDURE LetterTagSave(IN letterTagCategoryId CHAR(36), IN letterTagShortcode VARCHAR(100),
    IN letterTagDescription VARCHAR(500))
BEGIN
    IF EXISTS (SELECT 1 FROM LetterTag t WHERE t.LetterTagShortcode = letterTagShortcode) THEN
        UPDATE LetterTag t SET t.LetterTagCategoryId = letterTagCategoryId, t.LetterTagDescription = letterTagDescription
        WHERE t.LetterTagShortcode = letterTagShortcode;
    ELSE
        INSERT INTO LetterTag (LetterTagId, LetterTagCategoryId, LetterTagShortcode, LetterTagDescription, DateCreated)
        VALUES (UUID(), letterTagCategoryId, letterTagShortcode, letterTagDescription, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE LetterTagDelete(IN letterTagId CHAR(36))
BEGIN
    DELETE FROM LetterTag WHERE LetterTag.LetterTagId = letterTagId;
END$$

DELIMITER ;

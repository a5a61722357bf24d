-- User guides (metadata; the file is TemplateUserGuide\<UserGuideAutoNumber>.<ext>), their folders and
-- the roles that may read them (LookupDataProvider.UserGuide*). Success 10000, Duplicate 40001,
-- RecordNotFound 90001 (update of a missing row).
CREATE TABLE UserGuideFolder (
    UserGuideFolderId CHAR(36) NOT NULL PRIMARY KEY,
    UserGuideFolderAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    UserGuideFolderName VARCHAR(200) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE UserGuide (
    UserGuideId CHAR(36) NOT NULL PRIMARY KEY,
    UserGuideAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    UserGuideFolderId CHAR(36) NULL,
    FileFormatId CHAR(36) NULL,
    UserGuideDescription VARCHAR(200) NOT NULL,
    UserGuideInformation TEXT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE UserGuideRole (
    UserGuideId CHAR(36) NOT NULL,
    RoleId CHAR(36) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    PRIMARY KEY (UserGuideId, RoleId)
);

DELIMITER $$

-- One folder by id, or all live folders.
CREATE OR REPLACE PROCEDURE UserGuideFolderGet(IN UserGuideFolderId CHAR(36))
BEGIN
    SELECT f.UserGuideFolderName, f.UserGuideFolderId, f.UserGuideFolderAutoNumber, f.CreatedBy, f.ModifiedBy,
           f.DateCreated, f.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, f.IsDeleted
    FROM UserGuideFolder f
    LEFT JOIN [User] cu ON cu.UserId = f.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = f.ModifiedBy
    WHERE f.IsDeleted = FALSE
      AND (UserGuideFolderId IS NULL OR f.UserGuideFolderId = UserGuideFolderId)
    ORDER BY f.UserGuideFolderName;
END$$

-- One user guide by id, or all, optionally filtered by active flag, file format and part of the description.
CREATE OR REPLACE PROCEDURE UserGuideSearch(IN userGuideId CHAR(36), IN isActive BOOLEAN, IN FileFormatId CHAR(36),
    IN UserGuideDescription VARCHAR(200))
BEGIN
    SELECT g.UserGuideDescription, g.UserGuideAutoNumber, g.UserGuideId, g.UserGuideInformation,
           ff.FileFormatShortcode, ff.FileFormatDescription, g.FileFormatId, g.CreatedBy, g.ModifiedBy,
           g.DateCreated, g.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, g.IsActive, g.UserGuideFolderId
    FROM UserGuide g
    LEFT JOIN FileFormat ff ON ff.FileFormatId = g.FileFormatId
    LEFT JOIN [User] cu ON cu.UserId = g.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = g.ModifiedBy
    WHERE g.IsDeleted = FALSE
      AND (userGuideId IS NULL OR g.UserGuideId = userGuideId)
      AND (isActive IS NULL OR g.IsActive = isActive)
      AND (FileFormatId IS NULL OR g.FileFormatId = FileFormatId)
      AND (UserGuideDescription IS NULL OR g.UserGuideDescription LIKE '%' || UserGuideDescription || '%')
    ORDER BY g.UserGuideDescription;
END$$

-- Inserts (no id) or updates a user guide; a description used by another guide gives Duplicate.
CREATE OR REPLACE PROCEDURE UserGuideSave(IN UserGuideId CHAR(36), IN FileFormatId CHAR(36),
    IN UserGuideDescription VARCHAR(200), IN UserGuideInformation TEXT, IN IsActive VARCHAR(10), IN UserId CHAR(36),
    IN UserGuideFolderId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(UserGuideId, UUID());
    IF EXISTS (SELECT 1 FROM UserGuide g WHERE g.IsDeleted = FALSE AND g.UserGuideId <> id
               AND g.UserGuideDescription = UserGuideDescription) THEN
        SELECT 40001 AS ResponseCode, NULL AS UserGuideId, NULL AS UserGuideAutoNumber;
    ELSEIF UserGuideId IS NULL THEN
        INSERT INTO UserGuide (UserGuideId, UserGuideFolderId, FileFormatId, UserGuideDescription, UserGuideInformation,
                               IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, UserGuideFolderId, FileFormatId, UserGuideDescription, UserGuideInformation,
                fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, g.UserGuideId, g.UserGuideAutoNumber FROM UserGuide g WHERE g.UserGuideId = id;
    ELSEIF NOT EXISTS (SELECT 1 FROM UserGuide g WHERE g.UserGuideId = id AND g.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS UserGuideId, NULL AS UserGuideAutoNumber;
    ELSE
        UPDATE UserGuide g SET g.UserGuideFolderId = UserGuideFolderId, g.FileFormatId = FileFormatId,
            g.UserGuideDescription = UserGuideDescription, g.UserGuideInformation = UserGuideInformation,
            g.IsActive = fn_IsTrue(IsActive), g.ModifiedBy = UserId, g.DateModified = NOW()
        WHERE g.UserGuideId = id;
        SELECT 10000 AS ResponseCode, g.UserGuideId, g.UserGuideAutoNumber FROM UserGuide g WHERE g.UserGuideId = id;
    END IF;
END$$

-- Inserts (no id) or updates a folder; a name used by another folder gives Duplicate.
CREATE OR REPLACE PROCEDURE UserGuideFolderSave(IN UserGuideFolderId CHAR(36), IN UserGuideFolderName VARCHAR(200),
    IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(UserGuideFolderId, UUID());
    IF EXISTS (SELECT 1 FROM UserGuideFolder f WHERE f.IsDeleted = FALSE AND f.UserGuideFolderId <> id
               AND f.UserGuideFolderName = UserGuideFolderName) THEN
        SELECT 40001 AS ResponseCode, NULL AS UserGuideFolderId, NULL AS UserGuideFolderAutoNumber;
    ELSEIF UserGuideFolderId IS NULL THEN
        INSERT INTO UserGuideFolder (UserGuideFolderId, UserGuideFolderName, IsActive, CreatedBy, ModifiedBy,
                                     DateCreated, DateModified)
        VALUES (id, UserGuideFolderName, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, f.UserGuideFolderId, f.UserGuideFolderAutoNumber
        FROM UserGuideFolder f WHERE f.UserGuideFolderId = id;
    ELSEIF NOT EXISTS (SELECT 1 FROM UserGuideFolder f WHERE f.UserGuideFolderId = id AND f.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS UserGuideFolderId, NULL AS UserGuideFolderAutoNumber;
    ELSE
        UPDATE UserGuideFolder f SET f.UserGuideFolderName = UserGuideFolderName, f.IsActive = fn_IsTrue(IsActive),
            f.ModifiedBy = UserId, f.DateModified = NOW()
        WHERE f.UserGuideFolderId = id;
        SELECT 10000 AS ResponseCode, f.UserGuideFolderId, f.UserGuideFolderAutoNumber
        FROM UserGuideFolder f WHERE f.UserGuideFolderId = id;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE UserGuideDelete(IN UserGuideId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE UserGuide g SET g.IsDeleted = TRUE, g.ModifiedBy = UserId, g.DateModified = NOW()
    WHERE g.UserGuideId = UserGuideId;
END$$

CREATE OR REPLACE PROCEDURE UserGuideFolderDelete(IN UserGuideFolderId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE UserGuideFolder f SET f.IsDeleted = TRUE, f.ModifiedBy = UserId, f.DateModified = NOW()
    WHERE f.UserGuideFolderId = UserGuideFolderId;
END$$

-- Moves a user guide into a folder.
CREATE OR REPLACE PROCEDURE UserGuideFolderUpdate(IN UserGuideId CHAR(36), IN UserGuideFolderId CHAR(36),
    IN UserId CHAR(36))
BEGIN
    UPDATE UserGuide g SET g.UserGuideFolderId = UserGuideFolderId, g.ModifiedBy = UserId, g.DateModified = NOW()
    WHERE g.UserGuideId = UserGuideId;
END$$

-- The roles with IsIncluded telling whether they may read the guide; IsIncluded true or false keeps only
-- the roles that may or may not.
CREATE OR REPLACE PROCEDURE UserGuideRoleSearch(IN userGuideId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT r.RoleId, r.RoleShortcode, r.RoleDescription, fn_Bool(gr.RoleId IS NOT NULL) AS IsIncluded
    FROM Role r
    LEFT JOIN UserGuideRole gr ON gr.RoleId = r.RoleId AND gr.UserGuideId = userGuideId AND gr.IsDeleted = FALSE
    WHERE IsIncluded IS NULL OR (gr.RoleId IS NOT NULL) = IsIncluded
    ORDER BY r.RoleDescription;
END$$

-- Lets (IsDeleted false) or stops (true) a role reading a user guide.
CREATE OR REPLACE PROCEDURE UserGuideRoleSave(IN UserGuideId CHAR(36), IN roleId CHAR(36), IN IsDeleted BOOLEAN,
    IN LoggedUserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM UserGuideRole gr WHERE gr.UserGuideId = UserGuideId AND gr.RoleId = roleId) THEN
        UPDATE UserGuideRole gr SET gr.IsDeleted = IsDeleted, gr.ModifiedBy = LoggedUserId, gr.DateModified = NOW()
        WHERE gr.UserGuideId = UserGuideId AND gr.RoleId = roleId;
    ELSE
        INSERT INTO UserGuideRole (UserGuideId, RoleId, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (UserGuideId, roleId, IsDeleted, LoggedUserId, LoggedUserId, NOW(), NOW());
    END IF;
END$$

DELIMITER ;

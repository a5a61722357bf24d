-- Address types (LookupDataProvider.AddressType*).
CREATE TABLE AddressType (
    AddressTypeId CHAR(36) NOT NULL PRIMARY KEY,
    AddressTypeDescription VARCHAR(200) NOT NULL,
    AddressTypeShortcode VARCHAR(50) NOT NULL,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

DELIMITER $$

-- One address type by id, or all (optionally only the active or inactive ones).
CREATE OR REPLACE PROCEDURE AddressTypeSearch(IN addressTypeId CHAR(36), IN isActive BOOLEAN)
BEGIN
    SELECT a.AddressTypeDescription, a.AddressTypeId, a.AddressTypeShortcode, a.CreatedBy, a.ModifiedBy,
           a.DateCreated, a.DateModified, cu.FirstName AS CreatedByFirstName, cu.LastName AS CreatedByLastName,
           mu.FirstName AS ModifiedByFirstName, mu.LastName AS ModifiedByLastName, a.IsActive, a.IsSystemRecord
    FROM AddressType a
    LEFT JOIN [User] cu ON cu.UserId = a.CreatedBy
    LEFT JOIN [User] mu ON mu.UserId = a.ModifiedBy
    WHERE a.IsDeleted = FALSE
      AND (addressTypeId IS NULL OR a.AddressTypeId = addressTypeId)
      AND (isActive IS NULL OR a.IsActive = isActive)
    ORDER BY a.AddressTypeDescription;
END$$

-- Inserts (no id) or updates an address type; a description or shortcode already used by another
-- address type gives Duplicate (40001), an id with no live address type RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE AddressTypeSave(IN AddressTypeId CHAR(36), IN AddressTypeDescription VARCHAR(200),
    IN AddressTypeShortcode VARCHAR(50), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(AddressTypeId, UUID());
    IF EXISTS (SELECT 1 FROM AddressType a WHERE a.IsDeleted = FALSE AND a.AddressTypeId <> id
               AND (a.AddressTypeDescription = AddressTypeDescription
                    OR a.AddressTypeShortcode = AddressTypeShortcode)) THEN
        SELECT 40001 AS ResponseCode, NULL AS AddressTypeId;
    ELSEIF AddressTypeId IS NULL THEN
        INSERT INTO AddressType (AddressTypeId, AddressTypeDescription, AddressTypeShortcode, IsActive,
                                 CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, AddressTypeDescription, AddressTypeShortcode, fn_IsTrue(IsActive), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS AddressTypeId;
    ELSEIF NOT EXISTS (SELECT 1 FROM AddressType a WHERE a.AddressTypeId = id AND a.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS AddressTypeId;
    ELSE
        UPDATE AddressType a SET a.AddressTypeDescription = AddressTypeDescription,
            a.AddressTypeShortcode = AddressTypeShortcode, a.IsActive = fn_IsTrue(IsActive),
            a.ModifiedBy = UserId, a.DateModified = NOW()
        WHERE a.AddressTypeId = id;
        SELECT 10000 AS ResponseCode, id AS AddressTypeId;
    END IF;
END$$

-- Marks an address type deleted (system records stay).
CREATE OR REPLACE PROCEDURE AddressTypeDelete(IN AddressTypeId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE AddressType a SET a.IsDeleted = TRUE, a.ModifiedBy = UserId, a.DateModified = NOW()
    WHERE a.AddressTypeId = AddressTypeId AND a.IsSystemRecord = FALSE;
END$$

DELIMITER ;

-- Invoice addresses and sold-to accounts (LookupDataProvider.InvoiceAddress*, SoldTo*). The rows come
-- from the CRM's account data; the code here links each one to a trust and flags Cytebex feed ones.
CREATE TABLE InvoiceAddress (
    InvoiceAddressId CHAR(36) NOT NULL PRIMARY KEY,
    TrustId CHAR(36) NULL,
    CytebexAccountNumber VARCHAR(100) NULL,
    CrmReference VARCHAR(100) NULL,
    OrganisationName VARCHAR(500) NULL,
    DepartmentName VARCHAR(500) NULL,
    FAO VARCHAR(500) NULL,
    Branch VARCHAR(200) NULL,
    AddressLine1 VARCHAR(500) NULL,
    AddressLine2 VARCHAR(500) NULL,
    AddressLine3 VARCHAR(500) NULL,
    AddressTown VARCHAR(200) NULL,
    AddressPostcode VARCHAR(20) NULL,
    IsCytebexFeedAddress BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE SoldTo (
    SoldToId CHAR(36) NOT NULL PRIMARY KEY,
    TrustId CHAR(36) NULL,
    CytebexAccountNumber VARCHAR(100) NULL,
    CrmReference VARCHAR(100) NULL,
    OrganisationName VARCHAR(500) NULL,
    DepartmentName VARCHAR(500) NULL,
    FAO VARCHAR(500) NULL,
    Branch VARCHAR(200) NULL,
    AddressLine1 VARCHAR(500) NULL,
    AddressLine2 VARCHAR(500) NULL,
    AddressLine3 VARCHAR(500) NULL,
    AddressTown VARCHAR(200) NULL,
    AddressPostcode VARCHAR(20) NULL,
    IsCytebexFeedAddress BOOLEAN NOT NULL DEFAULT FALSE,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

DELIMITER $$

-- Invoice addresses filtered by any of: part of the department or organisation name, trust, id, active
-- flag, whether linked to a trust, Cytebex feed flag.
CREATE OR REPLACE PROCEDURE InvoiceAddressSearch(IN DepartmentName VARCHAR(500), IN OrganisationName VARCHAR(500),
    IN TrustId CHAR(36), IN InvoiceAddressId CHAR(36), IN IsActive BOOLEAN, IN IsAssociatedWithTrust BOOLEAN,
    IN IsCytebexFeedAddress BOOLEAN)
BEGIN
    SELECT i.CytebexAccountNumber, i.CrmReference, i.AddressLine1, i.AddressLine2, i.AddressLine3, i.AddressPostcode,
           i.AddressTown, i.DepartmentName, i.FAO, i.InvoiceAddressId, i.OrganisationName, i.TrustId, t.TrustName,
           i.Branch, i.DateCreated, i.DateModified, i.IsActive, i.IsCytebexFeedAddress
    FROM InvoiceAddress i
    LEFT JOIN Trust t ON t.TrustId = i.TrustId
    WHERE (DepartmentName IS NULL OR i.DepartmentName LIKE '%' || DepartmentName || '%')
      AND (OrganisationName IS NULL OR i.OrganisationName LIKE '%' || OrganisationName || '%')
      AND (TrustId IS NULL OR i.TrustId = TrustId)
      AND (InvoiceAddressId IS NULL OR i.InvoiceAddressId = InvoiceAddressId)
      AND (IsActive IS NULL OR i.IsActive = IsActive)
      AND (IsAssociatedWithTrust IS NULL OR (i.TrustId IS NOT NULL) = IsAssociatedWithTrust)
      AND (IsCytebexFeedAddress IS NULL OR i.IsCytebexFeedAddress = IsCytebexFeedAddress)
    ORDER BY i.OrganisationName, i.DepartmentName;
END$$

CREATE OR REPLACE PROCEDURE InvoiceAddressWithNoTrustSearch()
BEGIN
    SELECT i.CytebexAccountNumber, i.AddressLine1, i.AddressLine2, i.AddressLine3, i.AddressPostcode, i.AddressTown,
           i.DepartmentName, i.FAO, i.InvoiceAddressId, i.OrganisationName, i.Branch, i.DateCreated, i.DateModified,
           i.IsActive, i.IsCytebexFeedAddress
    FROM InvoiceAddress i
    WHERE i.TrustId IS NULL
    ORDER BY i.OrganisationName, i.DepartmentName;
END$$

-- Links an invoice address to a trust (no trust: unlinks it).
CREATE OR REPLACE PROCEDURE InvoiceAddressSave(IN invoiceAddressId CHAR(36), IN UserId CHAR(36), IN trustId CHAR(36))
BEGIN
    UPDATE InvoiceAddress i SET i.TrustId = trustId, i.ModifiedBy = UserId, i.DateModified = NOW()
    WHERE i.InvoiceAddressId = invoiceAddressId;
END$$

CREATE OR REPLACE PROCEDURE InvoiceAddressSaveForCytebexFeedAddress(IN invoiceAddressId CHAR(36), IN UserId CHAR(36),
    IN IsCytebexFeedAddress BOOLEAN)
BEGIN
    UPDATE InvoiceAddress i SET i.IsCytebexFeedAddress = IsCytebexFeedAddress, i.ModifiedBy = UserId,
        i.DateModified = NOW()
    WHERE i.InvoiceAddressId = invoiceAddressId;
END$$

-- Sold-to accounts filtered as InvoiceAddressSearch.
CREATE OR REPLACE PROCEDURE SoldToSearch(IN DepartmentName VARCHAR(500), IN OrganisationName VARCHAR(500),
    IN TrustId CHAR(36), IN SoldToId CHAR(36), IN IsActive BOOLEAN, IN IsAssociatedWithTrust BOOLEAN,
    IN IsCytebexFeedAddress BOOLEAN)
BEGIN
    SELECT s.CytebexAccountNumber, s.CrmReference, s.AddressLine1, s.AddressLine2, s.AddressLine3, s.AddressPostcode,
           s.AddressTown, s.DepartmentName, s.FAO, s.SoldToId, s.OrganisationName, s.TrustId, t.TrustName,
           s.Branch, s.DateCreated, s.DateModified, s.IsActive, s.IsCytebexFeedAddress
    FROM SoldTo s
    LEFT JOIN Trust t ON t.TrustId = s.TrustId
    WHERE (DepartmentName IS NULL OR s.DepartmentName LIKE '%' || DepartmentName || '%')
      AND (OrganisationName IS NULL OR s.OrganisationName LIKE '%' || OrganisationName || '%')
      AND (TrustId IS NULL OR s.TrustId = TrustId)
      AND (SoldToId IS NULL OR s.SoldToId = SoldToId)
      AND (IsActive IS NULL OR s.IsActive = IsActive)
      AND (IsAssociatedWithTrust IS NULL OR (s.TrustId IS NOT NULL) = IsAssociatedWithTrust)
      AND (IsCytebexFeedAddress IS NULL OR s.IsCytebexFeedAddress = IsCytebexFeedAddress)
    ORDER BY s.OrganisationName, s.DepartmentName;
END$$

CREATE OR REPLACE PROCEDURE SoldToWithNoTrustSearch()
BEGIN
    SELECT s.CytebexAccountNumber, s.AddressLine1, s.AddressLine2, s.AddressLine3, s.AddressPostcode, s.AddressTown,
           s.DepartmentName, s.FAO, s.SoldToId, s.OrganisationName, s.Branch, s.DateCreated, s.DateModified,
           s.IsActive, s.IsCytebexFeedAddress
    FROM SoldTo s
    WHERE s.TrustId IS NULL
    ORDER BY s.OrganisationName, s.DepartmentName;
END$$

-- Links a sold-to account to a trust (no trust: unlinks it).
CREATE OR REPLACE PROCEDURE SoldToSave(IN soldToId CHAR(36), IN UserId CHAR(36), IN trustId CHAR(36))
BEGIN
    UPDATE SoldTo s SET s.TrustId = trustId, s.ModifiedBy = UserId, s.DateModified = NOW()
    WHERE s.SoldToId = soldToId;
END$$

CREATE OR REPLACE PROCEDURE SoldToSaveForCytebexFeedAddress(IN soldToId CHAR(36), IN UserId CHAR(36),
    IN IsCytebexFeedAddress BOOLEAN)
BEGIN
    UPDATE SoldTo s SET s.IsCytebexFeedAddress = IsCytebexFeedAddress, s.ModifiedBy = UserId, s.DateModified = NOW()
    WHERE s.SoldToId = soldToId;
END$$

DELIMITER ;

-- Trusts and what belongs to each trust (LookupDataProvider.Trust*, the per-trust option lists and their
-- search/save procedures, trust favourite and unavailable products). Trusts come from the CRM; the
-- application only sets their flags (TrustSave).
CREATE TABLE Trust (
    TrustId CHAR(36) NOT NULL PRIMARY KEY,
    TrustAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    TrustName VARCHAR(200) NOT NULL,
    ContractId CHAR(36) NULL,
    AddressLine1 VARCHAR(200) NULL,
    AddressLine2 VARCHAR(200) NULL,
    AddressLine3 VARCHAR(200) NULL,
    AddressTown VARCHAR(100) NULL,
    AddressPostcode VARCHAR(20) NULL,
    TelephoneNumber VARCHAR(50) NULL,
    AddressCountryId CHAR(36) NULL,
    CrmReference VARCHAR(100) NULL,
    IsScottishTrust BOOLEAN NOT NULL DEFAULT FALSE,
    IsSystemRecord BOOLEAN NOT NULL DEFAULT FALSE,
    IsSetup BOOLEAN NOT NULL DEFAULT FALSE,
    IsOffScript BOOLEAN NOT NULL DEFAULT FALSE,
    IsAllowOffScript BOOLEAN NOT NULL DEFAULT FALSE,
    IsTrustHCPHasViewAccess BOOLEAN NOT NULL DEFAULT FALSE,
    IsLinkSurgeries BOOLEAN NOT NULL DEFAULT FALSE,
    IsReferringHealthBoard BOOLEAN NOT NULL DEFAULT FALSE,
    IsH2HHEF BOOLEAN NOT NULL DEFAULT FALSE,
    IsNonH2HHEF BOOLEAN NOT NULL DEFAULT FALSE,
    IsH2HONS BOOLEAN NOT NULL DEFAULT FALSE,
    IsNonH2HONS BOOLEAN NOT NULL DEFAULT FALSE,
    IsReporting BOOLEAN NOT NULL DEFAULT FALSE,
    IsPreventPatientTransfers BOOLEAN NOT NULL DEFAULT FALSE,
    IsAddAllRegimenCreateOrder BOOLEAN NOT NULL DEFAULT FALSE,
    ReportSectionFields VARCHAR(2000) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- The ANAs and delivery options assigned to a trust (TrustDeliveryOptionSearch, of the lookups area, reads IsDeleted).
CREATE TABLE TrustANA (
    TrustId CHAR(36) NOT NULL,
    ANAId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, ANAId)
);
CREATE TABLE TrustDeliveryOption (
    TrustId CHAR(36) NOT NULL,
    DeliveryOptionId CHAR(36) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, DeliveryOptionId)
);

-- Products a trust marks favourite or unavailable (FavouriteType).
CREATE TABLE TrustFavouriteProduct (
    TrustFavouriteProductId CHAR(36) NOT NULL PRIMARY KEY,
    TrustId CHAR(36) NOT NULL,
    ProductId CHAR(36) NOT NULL,
    FavouriteTypeId CHAR(36) NOT NULL,
    IsIncluded BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

-- The per-trust option lists (one master table each, and a link table Trust<List> of the ones a trust uses).
CREATE TABLE ReferringHealthBoard (
    ReferringHealthBoardId CHAR(36) NOT NULL PRIMARY KEY,
    ReferringHealthBoardName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustReferringHealthBoard (
    TrustId CHAR(36) NOT NULL,
    ReferringHealthBoardId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, ReferringHealthBoardId)
);
CREATE TABLE ClinicalTeam (
    ClinicalTeamId CHAR(36) NOT NULL PRIMARY KEY,
    ClinicalTeamName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustClinicalTeam (
    TrustId CHAR(36) NOT NULL,
    ClinicalTeamId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, ClinicalTeamId)
);
CREATE TABLE PatientArea (
    PatientAreaId CHAR(36) NOT NULL PRIMARY KEY,
    PatientAreaName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustPatientArea (
    TrustId CHAR(36) NOT NULL,
    PatientAreaId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, PatientAreaId)
);
CREATE TABLE TubeType (
    TubeTypeId CHAR(36) NOT NULL PRIMARY KEY,
    TubeTypeName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustTubeType (
    TrustId CHAR(36) NOT NULL,
    TubeTypeId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, TubeTypeId)
);
CREATE TABLE FeedAdministration (
    FeedAdministrationId CHAR(36) NOT NULL PRIMARY KEY,
    FeedAdministrationName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustFeedAdministration (
    TrustId CHAR(36) NOT NULL,
    FeedAdministrationId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, FeedAdministrationId)
);
CREATE TABLE ReasonForStopping (
    ReasonForStoppingId CHAR(36) NOT NULL PRIMARY KEY,
    ReasonForStoppingName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustReasonForStopping (
    TrustId CHAR(36) NOT NULL,
    ReasonForStoppingId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, ReasonForStoppingId)
);
CREATE TABLE DiagnosisCategory (
    DiagnosisCategoryId CHAR(36) NOT NULL PRIMARY KEY,
    DiagnosisCategoryName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustDiagnosisCategory (
    TrustId CHAR(36) NOT NULL,
    DiagnosisCategoryId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, DiagnosisCategoryId)
);
CREATE TABLE ACBSIndicator (
    ACBSIndicatorId CHAR(36) NOT NULL PRIMARY KEY,
    ACBSIndicatorName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustACBSIndicator (
    TrustId CHAR(36) NOT NULL,
    ACBSIndicatorId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, ACBSIndicatorId)
);
CREATE TABLE OutcomeStatus (
    OutcomeStatusId CHAR(36) NOT NULL PRIMARY KEY,
    OutcomeStatusName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustOutcomeStatus (
    TrustId CHAR(36) NOT NULL,
    OutcomeStatusId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, OutcomeStatusId)
);
CREATE TABLE LocationSeen (
    LocationSeenId CHAR(36) NOT NULL PRIMARY KEY,
    LocationSeenName VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE TrustLocationSeen (
    TrustId CHAR(36) NOT NULL,
    LocationSeenId CHAR(36) NOT NULL,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    PRIMARY KEY (TrustId, LocationSeenId)
);

DELIMITER $$

-- Trusts by any of the given filters (all optional), by name.
CREATE OR REPLACE PROCEDURE TrustSearch(IN TrustId CHAR(36), IN ContractId CHAR(36), IN TrustName VARCHAR(200),
    IN IsScottishTrust BOOLEAN, IN IsSetup BOOLEAN, IN IsActive BOOLEAN)
BEGIN
    SELECT t.TrustAutoNumber, t.TrustId, t.TrustName, t.ContractId, c.ContractName, t.AddressLine1, t.AddressLine2,
           t.AddressLine3, t.AddressTown, t.AddressPostcode, t.TelephoneNumber, t.AddressCountryId,
           co.CountryDescription AS AddressCountryDescription, t.CrmReference, t.DateCreated, t.DateModified,
           t.IsScottishTrust, t.IsSystemRecord, t.IsSetup, t.IsActive, t.IsOffScript, t.IsAllowOffScript,
           t.IsReferringHealthBoard, t.IsH2HHEF, t.IsNonH2HHEF, t.IsH2HONS, t.IsNonH2HONS, t.IsReporting,
           t.IsPreventPatientTransfers, t.IsAddAllRegimenCreateOrder, t.ReportSectionFields
    FROM Trust t
    LEFT JOIN Contract c ON c.ContractId = t.ContractId
    LEFT JOIN Country co ON co.CountryId = t.AddressCountryId
    WHERE t.IsDeleted = FALSE
      AND (TrustId IS NULL OR t.TrustId = TrustId)
      AND (ContractId IS NULL OR t.ContractId = ContractId)
      AND (TrustName IS NULL OR t.TrustName LIKE CONCAT('%', TrustName, '%'))
      AND (IsScottishTrust IS NULL OR t.IsScottishTrust = IsScottishTrust)
      AND (IsSetup IS NULL OR t.IsSetup = IsSetup)
      AND (IsActive IS NULL OR t.IsActive = IsActive)
    ORDER BY t.TrustName;
END$$

-- One trust and everything assigned to it, in the 16 result sets LookupDataProvider.TrustGet reads:
-- trust, invoice addresses, ANAs, sold-tos, GP surgeries, delivery options, then the ten option lists.
CREATE OR REPLACE PROCEDURE TrustGetFullDetail(IN trustId CHAR(36))
BEGIN
    SELECT t.TrustAutoNumber, t.TrustId, t.TrustName, t.ContractId, c.ContractName, t.AddressLine1, t.AddressLine2,
           t.AddressLine3, t.AddressTown, t.AddressPostcode, t.TelephoneNumber, t.AddressCountryId,
           co.CountryDescription AS AddressCountryDescription, t.DateCreated, t.DateModified, t.IsScottishTrust,
           t.IsOffScript, t.IsAllowOffScript, t.IsSystemRecord, t.IsSetup, t.IsActive, t.IsTrustHCPHasViewAccess,
           t.IsH2HHEF, t.IsNonH2HHEF, t.IsH2HONS, t.IsNonH2HONS, t.IsReporting, t.IsLinkSurgeries,
           t.IsPreventPatientTransfers, t.IsAddAllRegimenCreateOrder, t.ReportSectionFields
    FROM Trust t
    LEFT JOIN Contract c ON c.ContractId = t.ContractId
    LEFT JOIN Country co ON co.CountryId = t.AddressCountryId
    WHERE t.TrustId = trustId AND t.IsDeleted = FALSE;

    SELECT i.InvoiceAddressId, i.CytebexAccountNumber, i.AddressLine1, i.AddressLine2, i.AddressLine3, i.AddressPostcode,
           i.AddressTown, i.DepartmentName, i.FAO, i.OrganisationName, i.TrustId, t.TrustName, i.Branch,
           i.DateCreated, i.DateModified, i.IsActive
    FROM InvoiceAddress i JOIN Trust t ON t.TrustId = i.TrustId
    WHERE i.TrustId = trustId;

    SELECT a.ANAId, a.ANAFirstName, a.ANALastName, a.ANAEmailAddress
    FROM TrustANA ta JOIN ANA a ON a.ANAId = ta.ANAId
    WHERE ta.TrustId = trustId
    ORDER BY a.ANAFirstName, a.ANALastName;

    SELECT s.SoldToId, s.CytebexAccountNumber, s.AddressLine1, s.AddressLine2, s.AddressLine3, s.AddressPostcode,
           s.AddressTown, s.DepartmentName, s.FAO, s.OrganisationName, s.TrustId, t.TrustName, s.Branch,
           s.DateCreated, s.DateModified, s.IsActive
    FROM SoldTo s JOIN Trust t ON t.TrustId = s.TrustId
    WHERE s.TrustId = trustId;

    SELECT g.GPAddressLine1, g.GPAddressLine2, g.GPAddressLine3, g.GPAddressPostcode, g.GPId, g.GPAddressTown,
           g.CrmReference, g.GPPractice, g.GPTelephoneNumber, g.IsActive
    FROM GP g
    WHERE g.TrustId = trustId
    ORDER BY g.GPPractice;

    SELECT d.DeliveryOptionId, d.DeliveryOptionShortCode, d.DeliveryOptionDescription
    FROM TrustDeliveryOption td JOIN DeliveryOption d ON d.DeliveryOptionId = td.DeliveryOptionId
    WHERE td.TrustId = trustId AND td.IsDeleted = FALSE AND d.IsDeleted = FALSE
    ORDER BY d.DeliveryOptionDescription;

    SELECT x.ReferringHealthBoardId, x.ReferringHealthBoardName FROM TrustReferringHealthBoard tx JOIN ReferringHealthBoard x ON x.ReferringHealthBoardId = tx.ReferringHealthBoardId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.ReferringHealthBoardName;
    SELECT x.ClinicalTeamId, x.ClinicalTeamName FROM TrustClinicalTeam tx JOIN ClinicalTeam x ON x.ClinicalTeamId = tx.ClinicalTeamId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.ClinicalTeamName;
    SELECT x.PatientAreaId, x.PatientAreaName FROM TrustPatientArea tx JOIN PatientArea x ON x.PatientAreaId = tx.PatientAreaId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.PatientAreaName;
    SELECT x.TubeTypeId, x.TubeTypeName FROM TrustTubeType tx JOIN TubeType x ON x.TubeTypeId = tx.TubeTypeId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.TubeTypeName;
    SELECT x.FeedAdministrationId, x.FeedAdministrationName FROM TrustFeedAdministration tx JOIN FeedAdministration x ON x.FeedAdministrationId = tx.FeedAdministrationId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.FeedAdministrationName;
    SELECT x.ReasonForStoppingId, x.ReasonForStoppingName FROM TrustReasonForStopping tx JOIN ReasonForStopping x ON x.ReasonForStoppingId = tx.ReasonForStoppingId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.ReasonForStoppingName;
    SELECT x.DiagnosisCategoryId, x.DiagnosisCategoryName FROM TrustDiagnosisCategory tx JOIN DiagnosisCategory x ON x.DiagnosisCategoryId = tx.DiagnosisCategoryId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.DiagnosisCategoryName;
    SELECT x.ACBSIndicatorId, x.ACBSIndicatorName FROM TrustACBSIndicator tx JOIN ACBSIndicator x ON x.ACBSIndicatorId = tx.ACBSIndicatorId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.ACBSIndicatorName;
    SELECT x.OutcomeStatusId, x.OutcomeStatusName FROM TrustOutcomeStatus tx JOIN OutcomeStatus x ON x.OutcomeStatusId = tx.OutcomeStatusId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.OutcomeStatusName;
    SELECT x.LocationSeenId, x.LocationSeenName FROM TrustLocationSeen tx JOIN LocationSeen x ON x.LocationSeenId = tx.LocationSeenId
    WHERE tx.TrustId = trustId AND x.IsDeleted = FALSE ORDER BY x.LocationSeenName;
END$$

-- Sets a trust's flags (the rest comes from the CRM). An unknown trust gives RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE TrustSave(IN TrustId CHAR(36), IN IsScottishTrust BOOLEAN, IN IsOffScript BOOLEAN,
    IN IsAllowOffScript BOOLEAN, IN IsSetup BOOLEAN, IN IsActive BOOLEAN, IN IsTrustHCPHasViewAccess BOOLEAN,
    IN UserId CHAR(36), IN IsLinkSurgeries BOOLEAN, IN IsReferringHealthBoard BOOLEAN, IN IsH2HHEF BOOLEAN,
    IN IsNonH2HHEF BOOLEAN, IN IsH2HONS BOOLEAN, IN IsNonH2HONS BOOLEAN, IN IsReporting BOOLEAN,
    IN IsPreventPatientTransfers BOOLEAN, IN IsAddAllRegimenCreateOrder BOOLEAN, IN ReportSectionFields VARCHAR(2000))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Trust t WHERE t.TrustId = TrustId AND t.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode;
    ELSE
        UPDATE Trust t SET t.IsScottishTrust = IsScottishTrust, t.IsOffScript = IsOffScript,
            t.IsAllowOffScript = IsAllowOffScript, t.IsSetup = IsSetup, t.IsActive = IsActive,
            t.IsTrustHCPHasViewAccess = IsTrustHCPHasViewAccess, t.IsLinkSurgeries = IsLinkSurgeries,
            t.IsReferringHealthBoard = IsReferringHealthBoard, t.IsH2HHEF = IsH2HHEF, t.IsNonH2HHEF = IsNonH2HHEF,
            t.IsH2HONS = IsH2HONS, t.IsNonH2HONS = IsNonH2HONS, t.IsReporting = IsReporting,
            t.IsPreventPatientTransfers = IsPreventPatientTransfers,
            t.IsAddAllRegimenCreateOrder = IsAddAllRegimenCreateOrder, t.ReportSectionFields = ReportSectionFields,
            t.ModifiedBy = UserId, t.DateModified = NOW()
        WHERE t.TrustId = TrustId;
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

-- Adds (isDeleted false) or removes (true) an ANA of a trust; nothing when the caller sent no ids.
CREATE OR REPLACE PROCEDURE TrustANASave(IN anaId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustANA WHERE TrustANA.TrustId = trustId AND TrustANA.ANAId = anaId;
    ELSEIF anaId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustANA (TrustId, ANAId, CreatedBy, DateCreated) VALUES (trustId, anaId, loggedUserId, NOW());
    END IF;
END$$

-- The ANAs of a trust (isIncluded true or not given), or the active ANAs it does not have (false).
CREATE OR REPLACE PROCEDURE TrustANASearch(IN trustId CHAR(36), IN isIncluded BOOLEAN)
BEGIN
    SELECT a.ANAId, a.ANAEmailAddress, a.ANAFirstName, a.ANALastName, a.ANATelephoneNumber
    FROM ANA a
    WHERE (COALESCE(isIncluded, TRUE) = TRUE AND EXISTS (SELECT 1 FROM TrustANA ta WHERE ta.TrustId = trustId AND ta.ANAId = a.ANAId))
       OR (isIncluded = FALSE AND a.IsActive = TRUE AND NOT EXISTS (SELECT 1 FROM TrustANA ta WHERE ta.TrustId = trustId AND ta.ANAId = a.ANAId))
    ORDER BY a.ANAFirstName, a.ANALastName;
END$$

-- The active ANAs not yet assigned to the trust.
CREATE OR REPLACE PROCEDURE TrustAvailableANASearch(IN trustId CHAR(36))
BEGIN
    SELECT a.ANAId, a.ANAFirstName, a.ANALastName, a.ANAEmailAddress,
           CONCAT(a.ANAFirstName, ' ', a.ANALastName) AS ANAName
    FROM ANA a
    WHERE a.IsActive = TRUE AND NOT EXISTS (SELECT 1 FROM TrustANA ta WHERE ta.TrustId = trustId AND ta.ANAId = a.ANAId)
    ORDER BY a.ANAFirstName, a.ANALastName;
END$$

-- Adds or removes a delivery option of a trust.
CREATE OR REPLACE PROCEDURE TrustDeliveryOptionSave(IN DeliveryOptionId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustDeliveryOption WHERE TrustDeliveryOption.TrustId = trustId AND TrustDeliveryOption.DeliveryOptionId = DeliveryOptionId;
    ELSEIF DeliveryOptionId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustDeliveryOption (TrustId, DeliveryOptionId, CreatedBy, DateCreated)
        VALUES (trustId, DeliveryOptionId, loggedUserId, NOW());
    END IF;
END$$

-- The delivery options not yet assigned to the trust.
CREATE OR REPLACE PROCEDURE TrustAvailableDelvryOptionSearch(IN trustId CHAR(36))
BEGIN
    SELECT d.DeliveryOptionId, d.DeliveryOptionShortCode, d.DeliveryOptionDescription
    FROM DeliveryOption d
    WHERE d.IsDeleted = FALSE AND NOT EXISTS (SELECT 1 FROM TrustDeliveryOption td WHERE td.TrustId = trustId AND td.DeliveryOptionId = d.DeliveryOptionId)
    ORDER BY d.DeliveryOptionDescription;
END$$


-- referring health boards: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE ReferringHealthBoardSearch(IN ReferringHealthBoardId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.ReferringHealthBoardName, x.ReferringHealthBoardId, x.DateCreated, x.IsDeleted
    FROM ReferringHealthBoard x
    WHERE (ReferringHealthBoardId IS NULL OR x.ReferringHealthBoardId = ReferringHealthBoardId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.ReferringHealthBoardName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE ReferringHealthBoardSave(IN RefHealthBoardId CHAR(36), IN RefHealthBoardName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(RefHealthBoardId, ''), UUID());
    IF EXISTS (SELECT 1 FROM ReferringHealthBoard x WHERE x.ReferringHealthBoardId <> id AND x.IsDeleted = FALSE AND x.ReferringHealthBoardName = RefHealthBoardName) THEN
        SELECT 40001 AS ResponseCode, NULL AS ReferringHealthBoardId;
    ELSEIF NOT EXISTS (SELECT 1 FROM ReferringHealthBoard x WHERE x.ReferringHealthBoardId = id) THEN
        INSERT INTO ReferringHealthBoard (ReferringHealthBoardId, ReferringHealthBoardName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, RefHealthBoardName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS ReferringHealthBoardId;
    ELSE
        UPDATE ReferringHealthBoard x SET x.ReferringHealthBoardName = RefHealthBoardName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.ReferringHealthBoardId = id;
        SELECT 10000 AS ResponseCode, id AS ReferringHealthBoardId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustReferingHealthBoardSave(IN ReferringHealthBoardId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustReferringHealthBoard WHERE TrustReferringHealthBoard.TrustId = trustId AND TrustReferringHealthBoard.ReferringHealthBoardId = ReferringHealthBoardId;
    ELSEIF ReferringHealthBoardId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustReferringHealthBoard (TrustId, ReferringHealthBoardId, CreatedBy, DateCreated) VALUES (trustId, ReferringHealthBoardId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableRefHlthBoardSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.ReferringHealthBoardId, x.ReferringHealthBoardName
    FROM ReferringHealthBoard x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustReferringHealthBoard tx WHERE tx.TrustId = trustId AND tx.ReferringHealthBoardId = x.ReferringHealthBoardId)
    ORDER BY x.ReferringHealthBoardName;
END$$

-- clinical teams: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE ClinicalTeamSearch(IN ClinicalTeamId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.ClinicalTeamName, x.ClinicalTeamId, x.DateCreated, x.IsDeleted
    FROM ClinicalTeam x
    WHERE (ClinicalTeamId IS NULL OR x.ClinicalTeamId = ClinicalTeamId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.ClinicalTeamName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE ClinicalTeamSave(IN ClinicalTeamId CHAR(36), IN ClinicalTeamName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(ClinicalTeamId, ''), UUID());
    IF EXISTS (SELECT 1 FROM ClinicalTeam x WHERE x.ClinicalTeamId <> id AND x.IsDeleted = FALSE AND x.ClinicalTeamName = ClinicalTeamName) THEN
        SELECT 40001 AS ResponseCode, NULL AS ClinicalTeamId;
    ELSEIF NOT EXISTS (SELECT 1 FROM ClinicalTeam x WHERE x.ClinicalTeamId = id) THEN
        INSERT INTO ClinicalTeam (ClinicalTeamId, ClinicalTeamName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, ClinicalTeamName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS ClinicalTeamId;
    ELSE
        UPDATE ClinicalTeam x SET x.ClinicalTeamName = ClinicalTeamName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.ClinicalTeamId = id;
        SELECT 10000 AS ResponseCode, id AS ClinicalTeamId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustClinicalTeamSave(IN ClinicalTeamId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustClinicalTeam WHERE TrustClinicalTeam.TrustId = trustId AND TrustClinicalTeam.ClinicalTeamId = ClinicalTeamId;
    ELSEIF ClinicalTeamId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustClinicalTeam (TrustId, ClinicalTeamId, CreatedBy, DateCreated) VALUES (trustId, ClinicalTeamId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableClinicTeamSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.ClinicalTeamId, x.ClinicalTeamName
    FROM ClinicalTeam x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustClinicalTeam tx WHERE tx.TrustId = trustId AND tx.ClinicalTeamId = x.ClinicalTeamId)
    ORDER BY x.ClinicalTeamName;
END$$

-- patient areas: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE PatientAreaSearch(IN PatientAreaId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.PatientAreaName, x.PatientAreaId, x.DateCreated, x.IsDeleted
    FROM PatientArea x
    WHERE (PatientAreaId IS NULL OR x.PatientAreaId = PatientAreaId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.PatientAreaName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE PatientAreaSave(IN PatientAreaId CHAR(36), IN PatientAreaName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(PatientAreaId, ''), UUID());
    IF EXISTS (SELECT 1 FROM PatientArea x WHERE x.PatientAreaId <> id AND x.IsDeleted = FALSE AND x.PatientAreaName = PatientAreaName) THEN
        SELECT 40001 AS ResponseCode, NULL AS PatientAreaId;
    ELSEIF NOT EXISTS (SELECT 1 FROM PatientArea x WHERE x.PatientAreaId = id) THEN
        INSERT INTO PatientArea (PatientAreaId, PatientAreaName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, PatientAreaName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS PatientAreaId;
    ELSE
        UPDATE PatientArea x SET x.PatientAreaName = PatientAreaName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.PatientAreaId = id;
        SELECT 10000 AS ResponseCode, id AS PatientAreaId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustPatientAreaSave(IN PatientAreaId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustPatientArea WHERE TrustPatientArea.TrustId = trustId AND TrustPatientArea.PatientAreaId = PatientAreaId;
    ELSEIF PatientAreaId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustPatientArea (TrustId, PatientAreaId, CreatedBy, DateCreated) VALUES (trustId, PatientAreaId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailablePatientAreaSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.PatientAreaId, x.PatientAreaName
    FROM PatientArea x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustPatientArea tx WHERE tx.TrustId = trustId AND tx.PatientAreaId = x.PatientAreaId)
    ORDER BY x.PatientAreaName;
END$$

-- tube types: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE TubeTypeSearch(IN TubeTypeId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.TubeTypeName, x.TubeTypeId, x.DateCreated, x.IsDeleted
    FROM TubeType x
    WHERE (TubeTypeId IS NULL OR x.TubeTypeId = TubeTypeId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.TubeTypeName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE TubeTypeSave(IN TubeTypeId CHAR(36), IN TubeTypeName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(TubeTypeId, ''), UUID());
    IF EXISTS (SELECT 1 FROM TubeType x WHERE x.TubeTypeId <> id AND x.IsDeleted = FALSE AND x.TubeTypeName = TubeTypeName) THEN
        SELECT 40001 AS ResponseCode, NULL AS TubeTypeId;
    ELSEIF NOT EXISTS (SELECT 1 FROM TubeType x WHERE x.TubeTypeId = id) THEN
        INSERT INTO TubeType (TubeTypeId, TubeTypeName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, TubeTypeName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS TubeTypeId;
    ELSE
        UPDATE TubeType x SET x.TubeTypeName = TubeTypeName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.TubeTypeId = id;
        SELECT 10000 AS ResponseCode, id AS TubeTypeId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustTubeTypeSave(IN TubeTypeId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustTubeType WHERE TrustTubeType.TrustId = trustId AND TrustTubeType.TubeTypeId = TubeTypeId;
    ELSEIF TubeTypeId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustTubeType (TrustId, TubeTypeId, CreatedBy, DateCreated) VALUES (trustId, TubeTypeId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableTubeTypeSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.TubeTypeId, x.TubeTypeName
    FROM TubeType x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustTubeType tx WHERE tx.TrustId = trustId AND tx.TubeTypeId = x.TubeTypeId)
    ORDER BY x.TubeTypeName;
END$$

-- feed administration types: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE FeedAdministrationSearch(IN FeedAdministrationId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.FeedAdministrationName, x.FeedAdministrationId, x.DateCreated, x.IsDeleted
    FROM FeedAdministration x
    WHERE (FeedAdministrationId IS NULL OR x.FeedAdministrationId = FeedAdministrationId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.FeedAdministrationName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE FeedAdministrationSave(IN FeedAdministrationId CHAR(36), IN FeedAdministrationName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(FeedAdministrationId, ''), UUID());
    IF EXISTS (SELECT 1 FROM FeedAdministration x WHERE x.FeedAdministrationId <> id AND x.IsDeleted = FALSE AND x.FeedAdministrationName = FeedAdministrationName) THEN
        SELECT 40001 AS ResponseCode, NULL AS FeedAdministrationId;
    ELSEIF NOT EXISTS (SELECT 1 FROM FeedAdministration x WHERE x.FeedAdministrationId = id) THEN
        INSERT INTO FeedAdministration (FeedAdministrationId, FeedAdministrationName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, FeedAdministrationName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS FeedAdministrationId;
    ELSE
        UPDATE FeedAdministration x SET x.FeedAdministrationName = FeedAdministrationName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.FeedAdministrationId = id;
        SELECT 10000 AS ResponseCode, id AS FeedAdministrationId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustFeedAdminSave(IN FeedAdministrationId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustFeedAdministration WHERE TrustFeedAdministration.TrustId = trustId AND TrustFeedAdministration.FeedAdministrationId = FeedAdministrationId;
    ELSEIF FeedAdministrationId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustFeedAdministration (TrustId, FeedAdministrationId, CreatedBy, DateCreated) VALUES (trustId, FeedAdministrationId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableFeedAdminSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.FeedAdministrationId, x.FeedAdministrationName
    FROM FeedAdministration x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustFeedAdministration tx WHERE tx.TrustId = trustId AND tx.FeedAdministrationId = x.FeedAdministrationId)
    ORDER BY x.FeedAdministrationName;
END$$

-- reasons for stopping: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE ReasonForStoppingSearch(IN ReasonForStoppingId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.ReasonForStoppingName, x.ReasonForStoppingId, x.DateCreated, x.IsDeleted
    FROM ReasonForStopping x
    WHERE (ReasonForStoppingId IS NULL OR x.ReasonForStoppingId = ReasonForStoppingId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.ReasonForStoppingName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE ReasonForStoppingSave(IN ReasonForStoppingId CHAR(36), IN ReasonForStoppingName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(ReasonForStoppingId, ''), UUID());
    IF EXISTS (SELECT 1 FROM ReasonForStopping x WHERE x.ReasonForStoppingId <> id AND x.IsDeleted = FALSE AND x.ReasonForStoppingName = ReasonForStoppingName) THEN
        SELECT 40001 AS ResponseCode, NULL AS ReasonForStoppingId;
    ELSEIF NOT EXISTS (SELECT 1 FROM ReasonForStopping x WHERE x.ReasonForStoppingId = id) THEN
        INSERT INTO ReasonForStopping (ReasonForStoppingId, ReasonForStoppingName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, ReasonForStoppingName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS ReasonForStoppingId;
    ELSE
        UPDATE ReasonForStopping x SET x.ReasonForStoppingName = ReasonForStoppingName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.ReasonForStoppingId = id;
        SELECT 10000 AS ResponseCode, id AS ReasonForStoppingId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustReasonForStoppingSave(IN ReasonForStoppingId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustReasonForStopping WHERE TrustReasonForStopping.TrustId = trustId AND TrustReasonForStopping.ReasonForStoppingId = ReasonForStoppingId;
    ELSEIF ReasonForStoppingId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustReasonForStopping (TrustId, ReasonForStoppingId, CreatedBy, DateCreated) VALUES (trustId, ReasonForStoppingId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableReasonStopSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.ReasonForStoppingId, x.ReasonForStoppingName
    FROM ReasonForStopping x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustReasonForStopping tx WHERE tx.TrustId = trustId AND tx.ReasonForStoppingId = x.ReasonForStoppingId)
    ORDER BY x.ReasonForStoppingName;
END$$

-- diagnosis categories: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE DiagnosisCategorySearch(IN DiagnosisCategoryId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.DiagnosisCategoryName, x.DiagnosisCategoryId, x.DateCreated, x.IsDeleted
    FROM DiagnosisCategory x
    WHERE (DiagnosisCategoryId IS NULL OR x.DiagnosisCategoryId = DiagnosisCategoryId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.DiagnosisCategoryName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE DiagnosisCategorySave(IN DiagnosisCategoryId CHAR(36), IN DiagnosisCategoryName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(DiagnosisCategoryId, ''), UUID());
    IF EXISTS (SELECT 1 FROM DiagnosisCategory x WHERE x.DiagnosisCategoryId <> id AND x.IsDeleted = FALSE AND x.DiagnosisCategoryName = DiagnosisCategoryName) THEN
        SELECT 40001 AS ResponseCode, NULL AS DiagnosisCategoryId;
    ELSEIF NOT EXISTS (SELECT 1 FROM DiagnosisCategory x WHERE x.DiagnosisCategoryId = id) THEN
        INSERT INTO DiagnosisCategory (DiagnosisCategoryId, DiagnosisCategoryName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, DiagnosisCategoryName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS DiagnosisCategoryId;
    ELSE
        UPDATE DiagnosisCategory x SET x.DiagnosisCategoryName = DiagnosisCategoryName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.DiagnosisCategoryId = id;
        SELECT 10000 AS ResponseCode, id AS DiagnosisCategoryId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustDiagnosisCategorySave(IN DiagnosisCategoryId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustDiagnosisCategory WHERE TrustDiagnosisCategory.TrustId = trustId AND TrustDiagnosisCategory.DiagnosisCategoryId = DiagnosisCategoryId;
    ELSEIF DiagnosisCategoryId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustDiagnosisCategory (TrustId, DiagnosisCategoryId, CreatedBy, DateCreated) VALUES (trustId, DiagnosisCategoryId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableDiaCategorySearch(IN trustId CHAR(36))
BEGIN
    SELECT x.DiagnosisCategoryId, x.DiagnosisCategoryName
    FROM DiagnosisCategory x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustDiagnosisCategory tx WHERE tx.TrustId = trustId AND tx.DiagnosisCategoryId = x.DiagnosisCategoryId)
    ORDER BY x.DiagnosisCategoryName;
END$$

-- ACBS indicators: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE ACBSIndicatorSearch(IN ACBSIndicatorId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.ACBSIndicatorName, x.ACBSIndicatorId, x.DateCreated, x.IsDeleted
    FROM ACBSIndicator x
    WHERE (ACBSIndicatorId IS NULL OR x.ACBSIndicatorId = ACBSIndicatorId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.ACBSIndicatorName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE ACBSIndicatorSave(IN ACBSIndicatorId CHAR(36), IN ACBSIndicatorName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(ACBSIndicatorId, ''), UUID());
    IF EXISTS (SELECT 1 FROM ACBSIndicator x WHERE x.ACBSIndicatorId <> id AND x.IsDeleted = FALSE AND x.ACBSIndicatorName = ACBSIndicatorName) THEN
        SELECT 40001 AS ResponseCode, NULL AS ACBSIndicatorId;
    ELSEIF NOT EXISTS (SELECT 1 FROM ACBSIndicator x WHERE x.ACBSIndicatorId = id) THEN
        INSERT INTO ACBSIndicator (ACBSIndicatorId, ACBSIndicatorName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, ACBSIndicatorName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS ACBSIndicatorId;
    ELSE
        UPDATE ACBSIndicator x SET x.ACBSIndicatorName = ACBSIndicatorName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.ACBSIndicatorId = id;
        SELECT 10000 AS ResponseCode, id AS ACBSIndicatorId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustACBSIndicatorSave(IN ACBSIndicatorId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustACBSIndicator WHERE TrustACBSIndicator.TrustId = trustId AND TrustACBSIndicator.ACBSIndicatorId = ACBSIndicatorId;
    ELSEIF ACBSIndicatorId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustACBSIndicator (TrustId, ACBSIndicatorId, CreatedBy, DateCreated) VALUES (trustId, ACBSIndicatorId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableACBSIndiSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.ACBSIndicatorId, x.ACBSIndicatorName
    FROM ACBSIndicator x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustACBSIndicator tx WHERE tx.TrustId = trustId AND tx.ACBSIndicatorId = x.ACBSIndicatorId)
    ORDER BY x.ACBSIndicatorName;
END$$

-- community-prescribing outcome statuses: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE OutcomeStatusSearch(IN OutcomeStatusId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.OutcomeStatusName, x.OutcomeStatusId, x.DateCreated, x.IsDeleted
    FROM OutcomeStatus x
    WHERE (OutcomeStatusId IS NULL OR x.OutcomeStatusId = OutcomeStatusId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.OutcomeStatusName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE OutcomeStatusSave(IN OutcomeStatusId CHAR(36), IN OutcomeStatusName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(OutcomeStatusId, ''), UUID());
    IF EXISTS (SELECT 1 FROM OutcomeStatus x WHERE x.OutcomeStatusId <> id AND x.IsDeleted = FALSE AND x.OutcomeStatusName = OutcomeStatusName) THEN
        SELECT 40001 AS ResponseCode, NULL AS OutcomeStatusId;
    ELSEIF NOT EXISTS (SELECT 1 FROM OutcomeStatus x WHERE x.OutcomeStatusId = id) THEN
        INSERT INTO OutcomeStatus (OutcomeStatusId, OutcomeStatusName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, OutcomeStatusName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS OutcomeStatusId;
    ELSE
        UPDATE OutcomeStatus x SET x.OutcomeStatusName = OutcomeStatusName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.OutcomeStatusId = id;
        SELECT 10000 AS ResponseCode, id AS OutcomeStatusId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustOutcomeStatusSave(IN OutcomeStatusId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustOutcomeStatus WHERE TrustOutcomeStatus.TrustId = trustId AND TrustOutcomeStatus.OutcomeStatusId = OutcomeStatusId;
    ELSEIF OutcomeStatusId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustOutcomeStatus (TrustId, OutcomeStatusId, CreatedBy, DateCreated) VALUES (trustId, OutcomeStatusId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableOutStatusdSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.OutcomeStatusId, x.OutcomeStatusName
    FROM OutcomeStatus x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustOutcomeStatus tx WHERE tx.TrustId = trustId AND tx.OutcomeStatusId = x.OutcomeStatusId)
    ORDER BY x.OutcomeStatusName;
END$$

-- community-prescribing locations seen: search (by id, by deleted flag), save, assign to a trust, the ones a trust has not got.
CREATE OR REPLACE PROCEDURE LocationSeenSearch(IN LocationSeenId CHAR(36), IN IsDeleted BOOLEAN)
BEGIN
    SELECT x.LocationSeenName, x.LocationSeenId, x.DateCreated, x.IsDeleted
    FROM LocationSeen x
    WHERE (LocationSeenId IS NULL OR x.LocationSeenId = LocationSeenId) AND (IsDeleted IS NULL OR x.IsDeleted = IsDeleted)
    ORDER BY x.LocationSeenName;
END$$

-- Inserts (no id) or updates; the caller sends the IsDeleted flag as text under the name IsActive.
-- A name already used by another one gives Duplicate (40001); Success is 10000.
CREATE OR REPLACE PROCEDURE LocationSeenSave(IN LocationSeenId CHAR(36), IN LocationSeenName VARCHAR(200), IN IsActive VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(NULLIF(LocationSeenId, ''), UUID());
    IF EXISTS (SELECT 1 FROM LocationSeen x WHERE x.LocationSeenId <> id AND x.IsDeleted = FALSE AND x.LocationSeenName = LocationSeenName) THEN
        SELECT 40001 AS ResponseCode, NULL AS LocationSeenId;
    ELSEIF NOT EXISTS (SELECT 1 FROM LocationSeen x WHERE x.LocationSeenId = id) THEN
        INSERT INTO LocationSeen (LocationSeenId, LocationSeenName, IsDeleted, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, LocationSeenName, COALESCE(fn_IsTrue(IsActive), FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS LocationSeenId;
    ELSE
        UPDATE LocationSeen x SET x.LocationSeenName = LocationSeenName, x.IsDeleted = COALESCE(fn_IsTrue(IsActive), FALSE),
            x.ModifiedBy = UserId, x.DateModified = NOW()
        WHERE x.LocationSeenId = id;
        SELECT 10000 AS ResponseCode, id AS LocationSeenId;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustLocationSeenSave(IN LocationSeenId CHAR(36), IN trustId CHAR(36), IN loggedUserId CHAR(36), IN isDeleted BOOLEAN)
BEGIN
    IF isDeleted THEN
        DELETE FROM TrustLocationSeen WHERE TrustLocationSeen.TrustId = trustId AND TrustLocationSeen.LocationSeenId = LocationSeenId;
    ELSEIF LocationSeenId IS NOT NULL AND trustId IS NOT NULL THEN
        INSERT IGNORE INTO TrustLocationSeen (TrustId, LocationSeenId, CreatedBy, DateCreated) VALUES (trustId, LocationSeenId, loggedUserId, NOW());
    END IF;
END$$

CREATE OR REPLACE PROCEDURE TrustAvailableLocatioSeenSearch(IN trustId CHAR(36))
BEGIN
    SELECT x.LocationSeenId, x.LocationSeenName
    FROM LocationSeen x
    WHERE x.IsDeleted = FALSE
      AND NOT EXISTS (SELECT 1 FROM TrustLocationSeen tx WHERE tx.TrustId = trustId AND tx.LocationSeenId = x.LocationSeenId)
    ORDER BY x.LocationSeenName;
END$$

-- All ten option lists (not deleted), in the order LookupDataProvider.ReferringHealthBoardMasterList reads them.
CREATE OR REPLACE PROCEDURE ReferringHealthBoardMasterList()
BEGIN
    SELECT x.ReferringHealthBoardId, x.ReferringHealthBoardName FROM ReferringHealthBoard x WHERE x.IsDeleted = FALSE ORDER BY x.ReferringHealthBoardName;
    SELECT x.ClinicalTeamId, x.ClinicalTeamName FROM ClinicalTeam x WHERE x.IsDeleted = FALSE ORDER BY x.ClinicalTeamName;
    SELECT x.TubeTypeId, x.TubeTypeName FROM TubeType x WHERE x.IsDeleted = FALSE ORDER BY x.TubeTypeName;
    SELECT x.FeedAdministrationId, x.FeedAdministrationName FROM FeedAdministration x WHERE x.IsDeleted = FALSE ORDER BY x.FeedAdministrationName;
    SELECT x.ReasonForStoppingId, x.ReasonForStoppingName FROM ReasonForStopping x WHERE x.IsDeleted = FALSE ORDER BY x.ReasonForStoppingName;
    SELECT x.DiagnosisCategoryId, x.DiagnosisCategoryName FROM DiagnosisCategory x WHERE x.IsDeleted = FALSE ORDER BY x.DiagnosisCategoryName;
    SELECT x.PatientAreaId, x.PatientAreaName FROM PatientArea x WHERE x.IsDeleted = FALSE ORDER BY x.PatientAreaName;
    SELECT x.OutcomeStatusId, x.OutcomeStatusName FROM OutcomeStatus x WHERE x.IsDeleted = FALSE ORDER BY x.OutcomeStatusName;
    SELECT x.LocationSeenId, x.LocationSeenName FROM LocationSeen x WHERE x.IsDeleted = FALSE ORDER BY x.LocationSeenName;
    SELECT x.ACBSIndicatorId, x.ACBSIndicatorName FROM ACBSIndicator x WHERE x.IsDeleted = FALSE ORDER BY x.ACBSIndicatorName;
END$$

-- The same ten lists, only the entries assigned to the trust.
CREATE OR REPLACE PROCEDURE ReferringHealthBoardMasterListByTrust(IN TrustId CHAR(36))
BEGIN
    SELECT x.ReferringHealthBoardId, x.ReferringHealthBoardName FROM TrustReferringHealthBoard tx JOIN ReferringHealthBoard x ON x.ReferringHealthBoardId = tx.ReferringHealthBoardId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.ReferringHealthBoardName;
    SELECT x.ClinicalTeamId, x.ClinicalTeamName FROM TrustClinicalTeam tx JOIN ClinicalTeam x ON x.ClinicalTeamId = tx.ClinicalTeamId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.ClinicalTeamName;
    SELECT x.TubeTypeId, x.TubeTypeName FROM TrustTubeType tx JOIN TubeType x ON x.TubeTypeId = tx.TubeTypeId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.TubeTypeName;
    SELECT x.FeedAdministrationId, x.FeedAdministrationName FROM TrustFeedAdministration tx JOIN FeedAdministration x ON x.FeedAdministrationId = tx.FeedAdministrationId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.FeedAdministrationName;
    SELECT x.ReasonForStoppingId, x.ReasonForStoppingName FROM TrustReasonForStopping tx JOIN ReasonForStopping x ON x.ReasonForStoppingId = tx.ReasonForStoppingId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.ReasonForStoppingName;
    SELECT x.DiagnosisCategoryId, x.DiagnosisCategoryName FROM TrustDiagnosisCategory tx JOIN DiagnosisCategory x ON x.DiagnosisCategoryId = tx.DiagnosisCategoryId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.DiagnosisCategoryName;
    SELECT x.PatientAreaId, x.PatientAreaName FROM TrustPatientArea tx JOIN PatientArea x ON x.PatientAreaId = tx.PatientAreaId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.PatientAreaName;
    SELECT x.OutcomeStatusId, x.OutcomeStatusName FROM TrustOutcomeStatus tx JOIN OutcomeStatus x ON x.OutcomeStatusId = tx.OutcomeStatusId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.OutcomeStatusName;
    SELECT x.LocationSeenId, x.LocationSeenName FROM TrustLocationSeen tx JOIN LocationSeen x ON x.LocationSeenId = tx.LocationSeenId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.LocationSeenName;
    SELECT x.ACBSIndicatorId, x.ACBSIndicatorName FROM TrustACBSIndicator tx JOIN ACBSIndicator x ON x.ACBSIndicatorId = tx.ACBSIndicatorId
    WHERE tx.TrustId = TrustId AND x.IsDeleted = FALSE ORDER BY x.ACBSIndicatorName;
END$$

-- Trust favourite/unavailable products by any of the filters.
CREATE OR REPLACE PROCEDURE TrustFavouriteProductSearch(IN TrustId CHAR(36), IN FavouriteTypeId CHAR(36),
    IN ProductTypeId CHAR(36), IN IsIncluded BOOLEAN)
BEGIN
    SELECT f.FavouriteTypeId, ft.FavouriteTypeShortcode, p.ProductDescription, f.ProductId, p.ProductTypeId,
           pt.ProductTypeShortcode, f.TrustFavouriteProductId, f.TrustId, f.IsIncluded, p.IsCytebexProduct
    FROM TrustFavouriteProduct f
    JOIN Product p ON p.ProductId = f.ProductId
    JOIN FavouriteType ft ON ft.FavouriteTypeId = f.FavouriteTypeId
    LEFT JOIN ProductType pt ON pt.ProductTypeId = p.ProductTypeId
    WHERE (TrustId IS NULL OR f.TrustId = TrustId)
      AND (FavouriteTypeId IS NULL OR f.FavouriteTypeId = FavouriteTypeId)
      AND (ProductTypeId IS NULL OR p.ProductTypeId = ProductTypeId)
      AND (IsIncluded IS NULL OR f.IsIncluded = IsIncluded)
    ORDER BY p.ProductDescription;
END$$

-- Marks (IsDeleted false) or unmarks (true) a product of a trust with a favourite type (FAVOURITE when none is sent).
CREATE OR REPLACE PROCEDURE TrustFavouriteProductSave(IN FavouriteTypeId CHAR(36), IN ProductId CHAR(36), IN TrustId CHAR(36),
    IN IsDeleted BOOLEAN, IN LoggedUserId CHAR(36))
BEGIN
    DECLARE typeId CHAR(36) DEFAULT COALESCE(FavouriteTypeId,
        (SELECT ft.FavouriteTypeId FROM FavouriteType ft WHERE ft.FavouriteTypeShortcode = 'FAVOURITE'));
    IF IsDeleted THEN
        DELETE FROM TrustFavouriteProduct WHERE TrustFavouriteProduct.TrustId = TrustId
            AND TrustFavouriteProduct.ProductId = ProductId AND TrustFavouriteProduct.FavouriteTypeId = typeId;
    ELSEIF NOT EXISTS (SELECT 1 FROM TrustFavouriteProduct f WHERE f.TrustId = TrustId AND f.ProductId = ProductId
                       AND f.FavouriteTypeId = typeId) THEN
        INSERT INTO TrustFavouriteProduct (TrustFavouriteProductId, TrustId, ProductId, FavouriteTypeId, IsIncluded, CreatedBy, DateCreated)
        VALUES (UUID(), TrustId, ProductId, typeId, TRUE, LoggedUserId, NOW());
    END IF;
END$$

DELIMITER ;

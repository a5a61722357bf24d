-- Patient delivery addresses, products and pump uplifts.

-- A patient's current (not deleted) products with their product, category, frequency and type look-ups.
-- The delivery address's type description is joined by the procedures (AddressType loads after this file).
CREATE OR REPLACE VIEW vw_PatientProduct AS
SELECT pp.PatientProductId, pp.PatientId, pp.ProductId, pr.ProductDescription, pr.CrmReference AS ProductCrmReference,
       pr.ProductCategoryId, pc.ProductCategoryDescription, pc.CrmReference AS ProductCategoryCrmReference,
       pr.ProductSubCategoryId, psc.ProductSubCategoryDescription, psc.CrmReference AS ProductSubCategoryCrmReference,
       pp.PatientAddressId, pad.AddressTypeId AS PatientAddressTypeId, pp.FeedVolumeInformation, pp.FeedCasesPerMonth,
       pp.FeedVolumePer24Hours, pp.PlasticProductFrequencyTypeId,
       pf.ProductFrequencyTypeDescription AS PlasticProductFrequencyTypeDescription,
       pf.CrmReference AS PlasticProductFrequencyTypeCrmReference, pp.PlasticQuantity, pr.ListNumber AS ProductListNumber,
       pr.SupplierNumber AS ProductSupplierNumber, pr.IsCytebexProduct AS ProductIsCytebexProduct,
       pr.IsAwaitingRemoval AS ProductIsAwaitingRemoval, pr.IsActive AS ProductActive, pp.ProductTypeId,
       ptp.CrmReference AS ProductTypeCrmReference, ptp.ProductTypeShortcode, pp.PumpDeliveryDate, pp.PumpIsDeliveryRequired,
       pp.AdditionalPumpDeliveryReason, pp.IsAwaitingAcceptance, pp.CrmReference, pp.PumpSerialNumber, pp.IsProductOnHold,
       pp.PIPCode, pp.CreatedBy, pp.ModifiedBy, pp.DateCreated, pp.DateModified
FROM PatientProduct pp
JOIN Product pr ON pr.ProductId = pp.ProductId
LEFT JOIN ProductCategory pc ON pc.ProductCategoryId = pr.ProductCategoryId
LEFT JOIN ProductSubCategory psc ON psc.ProductSubCategoryId = pr.ProductSubCategoryId
LEFT JOIN ProductFrequencyType pf ON pf.ProductFrequencyTypeId = pp.PlasticProductFrequencyTypeId
LEFT JOIN ProductType ptp ON ptp.ProductTypeId = pp.ProductTypeId
LEFT JOIN PatientAddress pad ON pad.PatientAddressId = pp.PatientAddressId
WHERE pp.IsDeleted = FALSE;

DELIMITER $$

-- ---------------------------------------------------------------- addresses

-- One address by id, or a patient's live active addresses.
CREATE OR REPLACE PROCEDURE PatientAddressSearch(IN patientAddressId CHAR(36), IN patientId CHAR(36))
BEGIN
    SELECT a.PatientAddressId, a.AddressLine1, a.AddressLine2, a.AddressLine3, a.AddressCountryId,
           c.CountryDescription AS AddressCountryDescription, c.CrmReference AS AddressCountryCrmReference, a.IsActive,
           a.PatientId, a.AddressPostcode, a.AddressTown, a.AddressTypeId, at.AddressTypeDescription, at.AddressTypeShortcode,
           a.CreatedBy, a.ModifiedBy, a.DateCreated, a.DateModified
    FROM PatientAddress a
    LEFT JOIN Country c ON c.CountryId = a.AddressCountryId
    LEFT JOIN AddressType at ON at.AddressTypeId = a.AddressTypeId
    WHERE a.IsDeleted = FALSE
      AND (CASE WHEN patientAddressId IS NOT NULL THEN a.PatientAddressId = patientAddressId
                ELSE a.PatientId = patientId AND a.IsActive = TRUE END)
    ORDER BY a.PatientAddressAutoNumber;
END$$

-- All a patient's live addresses, active or not.
CREATE OR REPLACE PROCEDURE PatientAddressSearchAll(IN patientId CHAR(36))
BEGIN
    SELECT a.PatientAddressId, a.AddressLine1, a.AddressLine2, a.AddressLine3, a.AddressCountryId,
           c.CountryDescription AS AddressCountryDescription, c.CrmReference AS AddressCountryCrmReference, a.IsActive,
           a.PatientId, a.AddressPostcode, a.AddressTown, a.AddressTypeId, at.AddressTypeDescription, at.AddressTypeShortcode,
           a.CreatedBy, a.ModifiedBy, a.DateCreated, a.DateModified
    FROM PatientAddress a
    LEFT JOIN Country c ON c.CountryId = a.AddressCountryId
    LEFT JOIN AddressType at ON at.AddressTypeId = a.AddressTypeId
    WHERE a.IsDeleted = FALSE AND a.PatientId = patientId
    ORDER BY a.PatientAddressAutoNumber;
END$$

-- Inserts (no id) or updates a delivery address; returns the code given and the id, or RecordNotFound
-- (90001) for an id with no live address.
CREATE OR REPLACE PROCEDURE PatientAddressWrite(IN PatientAddressId CHAR(36), IN PatientId CHAR(36), IN AddressLine1 TEXT,
    IN AddressLine2 TEXT, IN AddressLine3 TEXT, IN AddressPostcode TEXT, IN AddressTown TEXT, IN AddressTypeId CHAR(36),
    IN AddressCountryId CHAR(36), IN IsActive BOOLEAN, IN UserId CHAR(36), IN successCode INT)
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(PatientAddressId, UUID());
    IF PatientAddressId IS NULL THEN
        INSERT INTO PatientAddress (PatientAddressId, PatientId, AddressTypeId, AddressLine1, AddressLine2, AddressLine3,
            AddressTown, AddressPostcode, AddressCountryId, IsActive, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, PatientId, AddressTypeId, AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode,
            AddressCountryId, COALESCE(IsActive, TRUE), UserId, UserId, NOW(), NOW());
        SELECT successCode AS ResponseCode, id AS PatientAddressId;
    ELSEIF NOT EXISTS (SELECT 1 FROM PatientAddress a WHERE a.PatientAddressId = id AND a.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode, NULL AS PatientAddressId;
    ELSE
        UPDATE PatientAddress a SET a.AddressTypeId = AddressTypeId, a.AddressLine1 = AddressLine1,
            a.AddressLine2 = AddressLine2, a.AddressLine3 = AddressLine3, a.AddressTown = AddressTown,
            a.AddressPostcode = AddressPostcode, a.AddressCountryId = AddressCountryId, a.IsActive = COALESCE(IsActive, TRUE),
            a.ModifiedBy = UserId, a.DateModified = NOW()
        WHERE a.PatientAddressId = id;
        SELECT successCode AS ResponseCode, id AS PatientAddressId;
    END IF;
END$$

-- Saves a delivery address from the web pages: Success (10000) and the id.
CREATE OR REPLACE PROCEDURE PatientAddressSave(IN PatientAddressId CHAR(36), IN PatientId CHAR(36), IN AddressLine1 TEXT,
    IN AddressLine2 TEXT, IN AddressLine3 TEXT, IN AddressPostcode TEXT, IN AddressTown TEXT, IN AddressTypeId CHAR(36),
    IN AddressCountryId CHAR(36), IN IsActive BOOLEAN, IN UserId CHAR(36))
BEGIN
    CALL PatientAddressWrite(PatientAddressId, PatientId, AddressLine1, AddressLine2, AddressLine3, AddressPostcode,
        AddressTown, AddressTypeId, AddressCountryId, IsActive, UserId, 10000);
END$$

-- Saves a delivery address sent by the CRM: CrsRequestSucceeded (41003) and the id.
CREATE OR REPLACE PROCEDURE PatientCrmAddressDataSave(IN PatientAddressId CHAR(36), IN PatientId CHAR(36), IN AddressLine1 TEXT,
    IN AddressLine2 TEXT, IN AddressLine3 TEXT, IN AddressPostcode TEXT, IN AddressTown TEXT, IN AddressTypeId CHAR(36),
    IN AddressCountryId CHAR(36), IN IsActive BOOLEAN, IN UserId CHAR(36))
BEGIN
    CALL PatientAddressWrite(PatientAddressId, PatientId, AddressLine1, AddressLine2, AddressLine3, AddressPostcode,
        AddressTown, AddressTypeId, AddressCountryId, IsActive, UserId, 41003);
END$$

-- Removes a delivery address: AddressCannotBeRemoved (10021) while a current product is delivered to
-- it, else CrsRequestSucceeded (41003).
CREATE OR REPLACE PROCEDURE PatientAddressDelete(IN PatientAddressId CHAR(36), IN UserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM PatientProduct pp WHERE pp.PatientAddressId = PatientAddressId AND pp.IsDeleted = FALSE) THEN
        SELECT 10021 AS ResponseCode;
    ELSE
        UPDATE PatientAddress a SET a.IsDeleted = TRUE, a.ModifiedBy = UserId, a.DateModified = NOW()
        WHERE a.PatientAddressId = PatientAddressId;
        SELECT 41003 AS ResponseCode;
    END IF;
END$$

-- ---------------------------------------------------------------- products

-- Inserts or updates a current product. Without an id the row is found by the patient and CRM reference
-- when byCrmReference is set (CRM and PUMP saves). The same product (same address, same pump serial
-- number) already current on the patient gives ProductExistsForPatient (10010); an id with no current
-- product RecordNotFound (90001); otherwise the code given and the id.
CREATE OR REPLACE PROCEDURE PatientProductWrite(IN PatientProductId CHAR(36), IN CrmReference VARCHAR(100),
    IN ProductId CHAR(36), IN PatientId CHAR(36), IN FeedCasesPerMonth INT, IN FeedVolumePer24Hours INT,
    IN FeedVolumeInformation TEXT, IN PlasticProductFrequencyTypeId CHAR(36), IN PlasticQuantity INT,
    IN PumpDeliveryDate DATETIME, IN PumpIsDeliveryRequired BOOLEAN, IN PumpSerialNumber VARCHAR(200),
    IN PatientAddressId CHAR(36), IN ProductTypeId CHAR(36), IN IsAwaitingAcceptance BOOLEAN, IN UserId CHAR(36),
    IN AdditionalPumpDeliveryReason TEXT, IN byCrmReference BOOLEAN, IN successCode INT)
BEGIN
    DECLARE id CHAR(36) DEFAULT PatientProductId;
    IF id IS NULL AND byCrmReference AND CrmReference IS NOT NULL THEN
        SET id = (SELECT pp.PatientProductId FROM PatientProduct pp
                  WHERE pp.PatientId = PatientId AND pp.CrmReference = CrmReference AND pp.IsDeleted = FALSE LIMIT 1);
    END IF;
    IF EXISTS (SELECT 1 FROM PatientProduct pp WHERE pp.PatientId = PatientId AND pp.ProductId = ProductId
               AND pp.IsDeleted = FALSE AND pp.PatientProductId <> COALESCE(id, '')
               AND pp.PatientAddressId <=> PatientAddressId AND pp.PumpSerialNumber <=> PumpSerialNumber) THEN
        SELECT 10010 AS ResponseCode, NULL AS PatientProductId;
    ELSEIF id IS NOT NULL AND NOT EXISTS (SELECT 1 FROM PatientProduct pp WHERE pp.PatientProductId = id AND pp.IsDeleted = FALSE)
           AND PatientProductId IS NOT NULL THEN
        SELECT 90001 AS ResponseCode, NULL AS PatientProductId;
    ELSE
        IF id IS NULL THEN
            SET id = UUID();
            INSERT INTO PatientProduct (PatientProductId, PatientId, ProductId, CreatedBy, DateCreated, DateModified)
            VALUES (id, PatientId, ProductId, UserId, NOW(), NOW());
        END IF;
        UPDATE PatientProduct pp SET pp.ProductId = ProductId, pp.ProductTypeId = ProductTypeId, pp.CrmReference = CrmReference,
            pp.PatientAddressId = PatientAddressId, pp.FeedCasesPerMonth = FeedCasesPerMonth,
            pp.FeedVolumePer24Hours = FeedVolumePer24Hours, pp.FeedVolumeInformation = FeedVolumeInformation,
            pp.PlasticProductFrequencyTypeId = PlasticProductFrequencyTypeId, pp.PlasticQuantity = PlasticQuantity,
            pp.PumpDeliveryDate = PumpDeliveryDate, pp.PumpIsDeliveryRequired = PumpIsDeliveryRequired,
            pp.PumpSerialNumber = PumpSerialNumber, pp.AdditionalPumpDeliveryReason = AdditionalPumpDeliveryReason,
            pp.IsAwaitingAcceptance = COALESCE(IsAwaitingAcceptance, FALSE), pp.ModifiedBy = UserId, pp.DateModified = NOW()
        WHERE pp.PatientProductId = id;
        SELECT successCode AS ResponseCode, id AS PatientProductId;
    END IF;
END$$

-- Saves a current product from the web pages: SuccessfullInsert (41005) and the id, inserted or updated.
CREATE OR REPLACE PROCEDURE PatientProductSave(IN PatientProductId CHAR(36), IN CrmReference VARCHAR(100),
    IN ProductId CHAR(36), IN PatientId CHAR(36), IN FeedCasesPerMonth INT, IN FeedVolumePer24Hours INT,
    IN FeedVolumeInformation TEXT, IN PlasticProductFrequencyTypeId CHAR(36), IN PlasticQuantity INT,
    IN PumpDeliveryDate DATETIME, IN PumpIsDeliveryRequired BOOLEAN, IN PumpSerialNumber VARCHAR(200),
    IN PatientAddressId CHAR(36), IN ProductTypeId CHAR(36), IN IsAwaitingAcceptance BOOLEAN, IN UserId CHAR(36),
    IN AdditionalPumpDeliveryReason TEXT)
BEGIN
    CALL PatientProductWrite(PatientProductId, CrmReference, ProductId, PatientId, FeedCasesPerMonth, FeedVolumePer24Hours,
        FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired,
        PumpSerialNumber, PatientAddressId, ProductTypeId, IsAwaitingAcceptance, UserId, AdditionalPumpDeliveryReason,
        FALSE, 41005);
END$$

-- Saves a product sent by the CRM (found by its CRM reference when no id): Success (10000) and the id.
CREATE OR REPLACE PROCEDURE PatientCrmProductDataSave(IN PatientProductId CHAR(36), IN CrmReference VARCHAR(100),
    IN ProductId CHAR(36), IN PatientId CHAR(36), IN FeedCasesPerMonth INT, IN FeedVolumePer24Hours INT,
    IN FeedVolumeInformation TEXT, IN PlasticProductFrequencyTypeId CHAR(36), IN PlasticQuantity INT,
    IN PumpDeliveryDate DATETIME, IN PumpIsDeliveryRequired BOOLEAN, IN PumpSerialNumber VARCHAR(200),
    IN PatientAddressId CHAR(36), IN ProductTypeId CHAR(36), IN IsAwaitingAcceptance BOOLEAN, IN UserId CHAR(36),
    IN AdditionalPumpDeliveryReason TEXT)
BEGIN
    CALL PatientProductWrite(PatientProductId, CrmReference, ProductId, PatientId, FeedCasesPerMonth, FeedVolumePer24Hours,
        FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired,
        PumpSerialNumber, PatientAddressId, ProductTypeId, IsAwaitingAcceptance, UserId, AdditionalPumpDeliveryReason,
        TRUE, 10000);
END$$

-- Saves a pump sent by the PUMP web service (found by its CRM reference when no id): Success (10000).
CREATE OR REPLACE PROCEDURE PatientProductSavePUMPWebService(IN PatientProductId CHAR(36), IN CrmReference VARCHAR(100),
    IN ProductId CHAR(36), IN PatientId CHAR(36), IN FeedCasesPerMonth INT, IN FeedVolumePer24Hours INT,
    IN FeedVolumeInformation TEXT, IN PlasticProductFrequencyTypeId CHAR(36), IN PlasticQuantity INT,
    IN PumpDeliveryDate DATETIME, IN PumpIsDeliveryRequired BOOLEAN, IN PumpSerialNumber VARCHAR(200),
    IN PatientAddressId CHAR(36), IN ProductTypeId CHAR(36), IN IsAwaitingAcceptance BOOLEAN, IN UserId CHAR(36),
    IN AdditionalPumpDeliveryReason TEXT)
BEGIN
    CALL PatientProductWrite(PatientProductId, CrmReference, ProductId, PatientId, FeedCasesPerMonth, FeedVolumePer24Hours,
        FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired,
        PumpSerialNumber, PatientAddressId, ProductTypeId, IsAwaitingAcceptance, UserId, AdditionalPumpDeliveryReason,
        TRUE, 10000);
END$$

-- Saves a historical product. With IsMovedHistoricaltoCurrent it becomes a current product again (and
-- leaves the history), else it is written to the history. Success (10000) and the id.
CREATE OR REPLACE PROCEDURE PatientHistoricalProductSave(IN PatientProductId CHAR(36), IN CrmReference VARCHAR(100),
    IN ProductId CHAR(36), IN PatientId CHAR(36), IN FeedCasesPerMonth INT, IN FeedVolumePer24Hours INT,
    IN FeedVolumeInformation TEXT, IN PlasticProductFrequencyTypeId CHAR(36), IN PlasticQuantity INT,
    IN PumpDeliveryDate DATETIME, IN PumpIsDeliveryRequired BOOLEAN, IN PumpSerialNumber VARCHAR(200),
    IN PatientAddressId CHAR(36), IN ProductTypeId CHAR(36), IN IsAwaitingAcceptance BOOLEAN, IN UserId CHAR(36),
    IN IsMovedHistoricaltoCurrent BOOLEAN)
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(PatientProductId, UUID());
    IF IsMovedHistoricaltoCurrent THEN
        DELETE h FROM PatientProductHistory h WHERE h.PatientId = PatientId AND h.ProductId = ProductId;
        IF EXISTS (SELECT 1 FROM PatientProduct pp WHERE pp.PatientProductId = id) THEN
            UPDATE PatientProduct pp SET pp.IsDeleted = FALSE WHERE pp.PatientProductId = id;
            CALL PatientProductWrite(id, CrmReference, ProductId, PatientId, FeedCasesPerMonth, FeedVolumePer24Hours,
                FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired,
                PumpSerialNumber, PatientAddressId, ProductTypeId, IsAwaitingAcceptance, UserId, NULL, FALSE, 10000);
        ELSE
            CALL PatientProductWrite(NULL, CrmReference, ProductId, PatientId, FeedCasesPerMonth, FeedVolumePer24Hours,
                FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired,
                PumpSerialNumber, PatientAddressId, ProductTypeId, IsAwaitingAcceptance, UserId, NULL, FALSE, 10000);
        END IF;
    ELSE
        DELETE h FROM PatientProductHistory h WHERE h.PatientProductId = id;
        INSERT INTO PatientProductHistory (PatientProductHistoryId, PatientProductId, PatientId, ProductId, ProductTypeId,
            CrmReference, PatientAddressId, FeedCasesPerMonth, FeedVolumePer24Hours, FeedVolumeInformation,
            PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired, PumpSerialNumber,
            IsAwaitingAcceptance, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (UUID(), id, PatientId, ProductId, ProductTypeId, CrmReference, PatientAddressId, FeedCasesPerMonth,
            FeedVolumePer24Hours, FeedVolumeInformation, PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate,
            PumpIsDeliveryRequired, PumpSerialNumber, COALESCE(IsAwaitingAcceptance, FALSE), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS PatientProductId;
    END IF;
END$$

-- One current product by id (patientProductId), or a patient's current products by product and/or type.
CREATE OR REPLACE PROCEDURE PatientProductSearch(IN patientProductId CHAR(36), IN ProductId CHAR(36), IN PatientId CHAR(36),
    IN ProductTypeId CHAR(36))
BEGIN
    SELECT v.*, at.AddressTypeDescription AS PatientAddressTypeDescription
    FROM vw_PatientProduct v LEFT JOIN AddressType at ON at.AddressTypeId = v.PatientAddressTypeId
    WHERE (patientProductId IS NULL OR v.PatientProductId = patientProductId)
      AND (ProductId IS NULL OR v.ProductId = ProductId)
      AND (PatientId IS NULL OR v.PatientId = PatientId)
      AND (ProductTypeId IS NULL OR v.ProductTypeId = ProductTypeId)
    ORDER BY v.DateCreated;
END$$

-- One current product by id, for the PUMP web service.
CREATE OR REPLACE PROCEDURE PatientProductSearchWebService(IN patientProductId CHAR(36))
BEGIN
    CALL PatientProductSearch(patientProductId, NULL, NULL, NULL);
END$$

-- A patient's current products.
CREATE OR REPLACE PROCEDURE PatientProductSearchAll(IN PatientId CHAR(36))
BEGIN
    CALL PatientProductSearch(NULL, NULL, PatientId, NULL);
END$$

-- A patient's current products as a list (product, type, quantities, delivery address).
CREATE OR REPLACE PROCEDURE PatientProductListSearch(IN PatientId CHAR(36))
BEGIN
    SELECT v.PatientProductId, v.ProductId, v.ProductDescription, v.ProductTypeId, v.ProductTypeShortcode,
           v.FeedCasesPerMonth, v.FeedVolumePer24Hours, v.FeedVolumeInformation, v.PlasticQuantity,
           v.PlasticProductFrequencyTypeDescription, v.PumpSerialNumber, v.IsProductOnHold, v.IsAwaitingAcceptance,
           v.PatientAddressId, at.AddressTypeDescription AS PatientAddressTypeDescription
    FROM vw_PatientProduct v LEFT JOIN AddressType at ON at.AddressTypeId = v.PatientAddressTypeId
    WHERE v.PatientId = PatientId
    ORDER BY v.ProductTypeShortcode, v.ProductDescription;
END$$

-- The eReg-held part of a patient's current products, by patient and/or product CRM reference.
CREATE OR REPLACE PROCEDURE PatientGetEregSpecificProductsData(IN PatientId CHAR(36), IN CrmReference VARCHAR(100))
BEGIN
    SELECT v.PatientProductId, v.ProductId, v.CrmReference, v.IsAwaitingAcceptance, v.ProductIsAwaitingRemoval,
           v.IsProductOnHold, v.PatientAddressId, v.DateCreated, v.DateModified, v.CreatedBy, v.ModifiedBy, v.PIPCode,
           v.PumpIsDeliveryRequired, v.PumpSerialNumber, v.ProductActive, v.ProductSupplierNumber
    FROM vw_PatientProduct v
    WHERE (PatientId IS NULL OR v.PatientId = PatientId) AND (CrmReference IS NULL OR v.CrmReference = CrmReference)
    ORDER BY v.DateCreated;
END$$

-- The id of a patient's current product with a CRM reference.
CREATE OR REPLACE PROCEDURE PatientProductSearchPatientProductId(IN patientId CHAR(36), IN CrmReference VARCHAR(100))
BEGIN
    SELECT pp.PatientProductId FROM PatientProduct pp
    WHERE pp.PatientId = patientId AND pp.CrmReference = CrmReference AND pp.IsDeleted = FALSE LIMIT 1;
END$$

-- ProductExistsForPatient (10010) when the product is current on the patient (with the same serial
-- number / delivery address when given), else Success (10000).
CREATE OR REPLACE PROCEDURE PatientProductCheckExists(IN ProductId CHAR(36), IN PatientId CHAR(36),
    IN PumpSerialNumber VARCHAR(200), IN PatientAddressId CHAR(36))
BEGIN
    SELECT IF(EXISTS (SELECT 1 FROM PatientProduct pp WHERE pp.PatientId = PatientId AND pp.ProductId = ProductId
                      AND pp.IsDeleted = FALSE
                      AND (PumpSerialNumber IS NULL OR pp.PumpSerialNumber = PumpSerialNumber)
                      AND (PatientAddressId IS NULL OR pp.PatientAddressId = PatientAddressId)),
              10010, 10000) AS ResponseCode;
END$$

-- Takes a product off the patient, keeping it in the history.
CREATE OR REPLACE PROCEDURE PatientProductDelete(IN PatientProductId CHAR(36), IN UserId CHAR(36))
BEGIN
    DELETE h FROM PatientProductHistory h WHERE h.PatientProductId = PatientProductId;
    INSERT INTO PatientProductHistory (PatientProductHistoryId, PatientProductId, PatientId, ProductId, ProductTypeId,
        CrmReference, PatientAddressId, FeedCasesPerMonth, FeedVolumePer24Hours, FeedVolumeInformation,
        PlasticProductFrequencyTypeId, PlasticQuantity, PumpDeliveryDate, PumpIsDeliveryRequired, PumpSerialNumber,
        AdditionalPumpDeliveryReason, PIPCode, IsAwaitingAcceptance, IsProductOnHold, CreatedBy, ModifiedBy, DateCreated,
        DateModified)
    SELECT UUID(), pp.PatientProductId, pp.PatientId, pp.ProductId, pp.ProductTypeId, pp.CrmReference, pp.PatientAddressId,
           pp.FeedCasesPerMonth, pp.FeedVolumePer24Hours, pp.FeedVolumeInformation, pp.PlasticProductFrequencyTypeId,
           pp.PlasticQuantity, pp.PumpDeliveryDate, pp.PumpIsDeliveryRequired, pp.PumpSerialNumber,
           pp.AdditionalPumpDeliveryReason, pp.PIPCode, pp.IsAwaitingAcceptance, pp.IsProductOnHold, pp.CreatedBy, UserId,
           pp.DateCreated, NOW()
    FROM PatientProduct pp WHERE pp.PatientProductId = PatientProductId AND pp.IsDeleted = FALSE;
    UPDATE PatientProduct pp SET pp.IsDeleted = TRUE, pp.ModifiedBy = UserId, pp.DateModified = NOW()
    WHERE pp.PatientProductId = PatientProductId;
END$$

-- Puts a current product on hold or releases it.
CREATE OR REPLACE PROCEDURE PatientProductOnHold(IN PatientProductId CHAR(36), IN UserId CHAR(36), IN IsProductonhold BOOLEAN)
BEGIN
    UPDATE PatientProduct pp SET pp.IsProductOnHold = COALESCE(IsProductonhold, FALSE), pp.ModifiedBy = UserId,
        pp.DateModified = NOW()
    WHERE pp.PatientProductId = PatientProductId;
END$$

-- The latest historical entry of a product on a patient.
CREATE OR REPLACE PROCEDURE PatientHistoricalProductSearch(IN ProductId CHAR(36), IN PatientId CHAR(36))
BEGIN
    SELECT h.PatientProductId, pr.ProductDescription, h.ProductId, pr.CrmReference AS ProductCrmReference,
           pr.ProductSubCategoryId, psc.ProductSubCategoryDescription, psc.CrmReference AS ProductSubCategoryCrmReference,
           pc.ProductCategoryDescription, pc.CrmReference AS ProductCategoryCrmReference, h.PatientId, h.PatientAddressId,
           at.AddressTypeDescription AS PatientAddressTypeDescription, pad.AddressTypeId AS PatientAddressTypeId,
           h.FeedVolumeInformation, h.FeedCasesPerMonth, h.FeedVolumePer24Hours, h.PlasticProductFrequencyTypeId,
           pf.CrmReference AS PlasticProductFrequencyTypeCrmReference, h.PlasticQuantity, pr.ListNumber AS ProductListNumber,
           pr.IsCytebexProduct AS ProductIsCytebexProduct, h.ProductTypeId, ptp.CrmReference AS ProductTypeCrmReference,
           h.PumpDeliveryDate, h.PumpIsDeliveryRequired, h.IsAwaitingAcceptance, h.CrmReference, h.PumpSerialNumber,
           h.CreatedBy, h.ModifiedBy, h.DateCreated, h.DateModified
    FROM PatientProductHistory h
    JOIN Product pr ON pr.ProductId = h.ProductId
    LEFT JOIN ProductCategory pc ON pc.ProductCategoryId = pr.ProductCategoryId
    LEFT JOIN ProductSubCategory psc ON psc.ProductSubCategoryId = pr.ProductSubCategoryId
    LEFT JOIN ProductFrequencyType pf ON pf.ProductFrequencyTypeId = h.PlasticProductFrequencyTypeId
    LEFT JOIN ProductType ptp ON ptp.ProductTypeId = h.ProductTypeId
    LEFT JOIN PatientAddress pad ON pad.PatientAddressId = h.PatientAddressId
    LEFT JOIN AddressType at ON at.AddressTypeId = pad.AddressTypeId
    WHERE h.ProductId = ProductId AND (PatientId IS NULL OR h.PatientId = PatientId)
    ORDER BY h.DateModified DESC LIMIT 1;
END$$

-- Records a non-Cytebex product chosen instead of a Cytebex one: SuccessfullInsert (41005).
CREATE OR REPLACE PROCEDURE PatientNonCytebexProductExceptionCreate(IN PatientId CHAR(36), IN NonCytebexProductId CHAR(36),
    IN CytebexProductId CHAR(36), IN ExceptionMessage TEXT, IN UserId CHAR(36))
BEGIN
    INSERT INTO PatientNonCytebexProductException (PatientNonCytebexProductExceptionId, PatientId, NonCytebexProductId,
        CytebexProductId, ExceptionMessage, CreatedBy, DateCreated)
    VALUES (UUID(), PatientId, NonCytebexProductId, CytebexProductId, ExceptionMessage, UserId, NOW());
    SELECT 41005 AS ResponseCode;
END$$

-- ---------------------------------------------------------------- pump uplift

-- A patient's pump collection requests, newest first.
CREATE OR REPLACE PROCEDURE PatientUpliftPumpGet(IN patientId CHAR(36))
BEGIN
    SELECT u.PatientUpliftPumpId, u.PatientId, u.UpliftDate, u.UpliftNameAddress, u.PumpId, u.PumpType, u.PumpSerialNumber,
           u.Comments, u.DateCreated, u.UpliftStatusId, s.PatientUpliftPumpStatusDescription, u.CancellationReason
    FROM PatientUpliftPump u
    LEFT JOIN PatientUpliftPumpStatus s ON s.PatientUpliftPumpStatusId = u.UpliftStatusId
    WHERE u.PatientId = patientId
    ORDER BY u.DateCreated DESC;
END$$

-- Inserts (no id) or updates a pump collection request (status PENDING unless given): Success (10000) and
-- the id, or RecordNotFound (90001) for an unknown id.
CREATE OR REPLACE PROCEDURE PatientUpliftPumpSave(IN PatientUpliftPumpId CHAR(36), IN PumpCrmReference VARCHAR(100),
    IN PatientId CHAR(36), IN ProductId CHAR(36), IN UpliftDate DATETIME, IN UpliftNameAddressId CHAR(36),
    IN UpliftNameAddress TEXT, IN ProductDescription TEXT, IN PumpSerialNumber TEXT, IN Comments TEXT, IN UserId CHAR(36),
    IN UpliftStatusId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(PatientUpliftPumpId, UUID());
    DECLARE status CHAR(36) DEFAULT COALESCE(UpliftStatusId, (SELECT s.PatientUpliftPumpStatusId FROM PatientUpliftPumpStatus s
                                                             WHERE s.PatientUpliftPumpStatusShortCode = 'PENDING' LIMIT 1));
    IF PatientUpliftPumpId IS NULL THEN
        INSERT INTO PatientUpliftPump (PatientUpliftPumpId, PatientId, PumpCrmReference, PumpId, UpliftDate, UpliftNameAddressId,
            UpliftNameAddress, PumpType, PumpSerialNumber, Comments, UpliftStatusId, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, PatientId, PumpCrmReference, ProductId, UpliftDate, UpliftNameAddressId, UpliftNameAddress,
            ProductDescription, PumpSerialNumber, Comments, status, UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS PatientUpliftPumpId;
    ELSEIF NOT EXISTS (SELECT 1 FROM PatientUpliftPump u WHERE u.PatientUpliftPumpId = id) THEN
        SELECT 90001 AS ResponseCode, NULL AS PatientUpliftPumpId;
    ELSE
        UPDATE PatientUpliftPump u SET u.PumpCrmReference = PumpCrmReference, u.PumpId = ProductId, u.UpliftDate = UpliftDate,
            u.UpliftNameAddressId = UpliftNameAddressId, u.UpliftNameAddress = UpliftNameAddress,
            u.PumpType = ProductDescription, u.PumpSerialNumber = PumpSerialNumber, u.Comments = Comments,
            u.UpliftStatusId = status, u.ModifiedBy = UserId, u.DateModified = NOW()
        WHERE u.PatientUpliftPumpId = id;
        SELECT 10000 AS ResponseCode, id AS PatientUpliftPumpId;
    END IF;
END$$

-- The coming holidays, on which no pump can be collected (RegionalHoliday of the ANA area).
CREATE OR REPLACE PROCEDURE CheckHolidayForPumpUpLift()
BEGIN
    SELECT CAST(h.HolidayDate AS DATETIME) AS HolidayDate FROM RegionalHoliday h
    WHERE h.IsDeleted = FALSE AND h.HolidayDate >= CURDATE()
    ORDER BY h.HolidayDate;
END$$

DELIMITER ;

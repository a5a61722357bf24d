-- Products and patient products against the CRM (LookupDataProvider): the product for a CRM
-- reference, the current patient products the CRM has not yet synced (no CRM reference) and the
-- confirmed removal of a product or of such a patient product.

DELIMITER $$

-- The (not deleted) product with the given CRM reference.
CREATE OR REPLACE PROCEDURE ProductGetProductIdByCrmProductReference(IN crmReference VARCHAR(100))
BEGIN
    SELECT p.ProductId FROM Product p
    WHERE p.CrmReference = crmReference AND p.IsDeleted = FALSE
    ORDER BY p.IsActive DESC, p.DateModified DESC;
END$$

-- Current products without a CRM reference of live patients whose registration Cytebex has accepted
-- (submission status ACTIVE). CrmReference is the patient's; the user is who last changed the product.
CREATE OR REPLACE PROCEDURE CRMNotSyncedPatientProductsSearch()
BEGIN
    SELECT pp.PatientProductId, p.PatientHospitalNumber, p.FirstName, p.LastName, pr.ProductDescription, p.CrmReference,
           p.PatientId, pss.PatientSubmissionStatusDescription, t.TrustName, ps.PatientStatusDescription AS PatientStatus,
           pp.DateModified, mu.FirstName AS UserFirstName, mu.LastName AS UserLastName
    FROM PatientProduct pp
    JOIN Patient p ON p.PatientId = pp.PatientId
    JOIN Product pr ON pr.ProductId = pp.ProductId
    JOIN PatientSubmissionStatus pss ON pss.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    LEFT JOIN PatientStatus ps ON ps.PatientStatusId = p.PatientStatusId
    LEFT JOIN Trust t ON t.TrustId = p.TrustId
    LEFT JOIN [User] mu ON mu.UserId = pp.ModifiedBy
    WHERE pp.IsDeleted = FALSE AND COALESCE(pp.CrmReference, '') = '' AND p.IsDeleted = FALSE
      AND pss.PatientSubmissionStatusShortcode = 'ACTIVE'
    ORDER BY pp.DateModified DESC;
END$$

-- Current products without a CRM reference of live, active patients whose registration is not (yet)
-- accepted, with the receiving trust and HCP (name, e-mail) to follow them up.
CREATE OR REPLACE PROCEDURE CRMNotSyncedNonAcceptedActivePatientProductsSearch()
BEGIN
    SELECT pp.PatientProductId, p.PatientHospitalNumber, p.FirstName, p.LastName, pr.ProductDescription, p.CrmReference,
           p.PatientId, pss.PatientSubmissionStatusDescription, rt.TrustName AS DischargeReceivingTrustName,
           hcp.FirstName AS DischargeReceivingHcpFirstName, hcp.LastName AS DischargeReceivingHcpLastName, hcp.EmailAddress,
           mu.FirstName AS modifiedbyFirstName, mu.LastName AS ModifiedByLastName, pp.DateModified
    FROM PatientProduct pp
    JOIN Patient p ON p.PatientId = pp.PatientId
    JOIN Product pr ON pr.ProductId = pp.ProductId
    LEFT JOIN PatientSubmissionStatus pss ON pss.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    LEFT JOIN Trust rt ON rt.TrustId = p.DischargeReceivingTrustId
    LEFT JOIN [User] hcp ON hcp.UserId = p.DischargeReceivingHcpId
    LEFT JOIN [User] mu ON mu.UserId = pp.ModifiedBy
    WHERE pp.IsDeleted = FALSE AND COALESCE(pp.CrmReference, '') = '' AND p.IsDeleted = FALSE AND p.IsActive = TRUE
      AND COALESCE(pss.PatientSubmissionStatusShortcode, '') <> 'ACTIVE'
    ORDER BY pp.DateModified DESC;
END$$

-- Deletes a product whose removal was confirmed (Product keeps no ModifiedBy, so UserId is not stored).
CREATE OR REPLACE PROCEDURE ProductConfirmDelete(IN productId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Product p SET p.IsDeleted = TRUE, p.IsAwaitingRemoval = FALSE, p.DateModified = NOW()
    WHERE p.ProductId = productId;
END$$

-- Deletes a not-synced patient product whose removal was confirmed.
CREATE OR REPLACE PROCEDURE CRMPatientProductConfirmDelete(IN PatientProductId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE PatientProduct pp SET pp.IsDeleted = TRUE, pp.ModifiedBy = UserId, pp.DateModified = NOW()
    WHERE pp.PatientProductId = PatientProductId;
END$$

DELIMITER ;

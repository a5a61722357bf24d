-- Patient reports and data exports (PatientDataProvider): the report search and its export, the
-- amendment report, the community review (ONS) progress and the patient/product data exports. Patient and
-- user personal fields come back encrypted as stored; the C# decrypts what it reads.

-- The patients as the report search lists them (one row a patient).
CREATE OR REPLACE VIEW vw_PatientReport AS
SELECT v.PatientId, v.CarerName, v.CarerTelephoneNumber, v.ContactMethodId, v.PrefferedLanguageId, v.CarerTypeId, v.Comments,
       v.PatientConsentNotObtainedReason, v.ConsentObtainedId, v.DateOfBirth, v.Age, v.EmailAddress, v.FirstName,
       v.IsConsentObtained, v.IsContactableByEmail, v.IsContactableBySms, v.IsNewNhsNumberSupported, v.Gender,
       v.AdultPaediatric, v.GPId, v.GPPractice AS GPName, v.GPAddressLine1, v.GPAddressLine2, v.GPAddressLine3,
       v.GPAddressPostcode, v.GPAddressTown, v.GPTelephoneNumber, v.HcpId, v.LastName, v.ContactNumber, v.MobileNumber,
       v.PatientAutoNumber, v.PatientHospitalNumber, v.PatientStatusId, v.PatientStatusDescription,
       v.PatientSubmissionStatusId, v.PatientSubmissionStatusDescription, v.SalutationId, v.TrustId, v.TrustName,
       v.DischargeANAId, v.DischargeAncillarySoldToId, v.DischargeDaysFeedTTO, v.DischargeDaysPlasticTTO,
       v.DischargeDeliveryOptionId, v.DischargeDispensingOptionId, v.DischargeFeedSoldToId,
       v.DischargeIsBudgetHolderAgreedToPay, v.DischargeIsRequestedPrescriptionFromGP, v.DischargePlasticsSoldToId,
       v.DischargeReceivingHcpId, v.DischargeReferringHospitalId, v.DischargeReferringHcpId,
       v.DischargeAncillaryInvoiceNumber, v.DischargeFeedInvoiceNumber, v.DischargePlasticsInvoiceNumber,
       v.DischargeRegistrationDate, v.DischargeDeliveryInstructions, v.CreatedBy, v.ModifiedBy, v.DateCreated,
       v.DateModified, v.IsDeleted
FROM vw_PatientDetail v;

DELIMITER $$

-- Live patients matching every filter given.
CREATE OR REPLACE PROCEDURE PatientReportSearch(IN PatientId CHAR(36), IN PatientStatusId CHAR(36),
    IN PatientSubmissionStatusId CHAR(36), IN HcpId CHAR(36), IN TrustId CHAR(36), IN Gender VARCHAR(50),
    IN AdultPaediatric VARCHAR(50))
BEGIN
    SELECT r.* FROM vw_PatientReport r
    WHERE r.IsDeleted = FALSE
      AND (PatientId IS NULL OR r.PatientId = PatientId)
      AND (PatientStatusId IS NULL OR r.PatientStatusId = PatientStatusId)
      AND (PatientSubmissionStatusId IS NULL OR r.PatientSubmissionStatusId = PatientSubmissionStatusId)
      AND (HcpId IS NULL OR r.HcpId = HcpId)
      AND (TrustId IS NULL OR r.TrustId = TrustId)
      AND (Gender IS NULL OR r.Gender = Gender)
      AND (AdultPaediatric IS NULL OR r.AdultPaediatric = AdultPaediatric)
    ORDER BY r.DateCreated;
END$$

-- The report rows of live patients created in a window of day offsets from today.
CREATE OR REPLACE PROCEDURE PatientReportExport(IN PatientStatusId CHAR(36), IN DateCreatedFromDaysAdd INT,
    IN DateCreatedToDaysAdd INT, IN TrustId CHAR(36))
BEGIN
    SELECT r.* FROM vw_PatientReport r
    WHERE r.IsDeleted = FALSE
      AND (PatientStatusId IS NULL OR r.PatientStatusId = PatientStatusId)
      AND (DateCreatedFromDaysAdd IS NULL OR r.DateCreated >= CURDATE() + INTERVAL DateCreatedFromDaysAdd DAY)
      AND (DateCreatedToDaysAdd IS NULL OR r.DateCreated < CURDATE() + INTERVAL (DateCreatedToDaysAdd + 1) DAY)
      AND (TrustId IS NULL OR r.TrustId = TrustId)
    ORDER BY r.DateCreated;
END$$

-- Amendments submitted for the trust's patients in the months from/to (inclusive), counted per patient,
-- submitter and month.
CREATE OR REPLACE PROCEDURE ReportPatientAmendment(IN trustId CHAR(36), IN fromYear INT, IN fromMonth INT, IN toYear INT,
    IN toMonth INT)
BEGIN
    SELECT p.FirstName AS firstName, p.LastName, d.DeliveryOptionDescription, p.IsNewNhsNumberSupported,
           fn_Int32(MONTH(r.DateTimeIssued)) AS Month, fn_Int32(YEAR(r.DateTimeIssued)) AS Year, fn_Int32(COUNT(*)) AS Total,
           p.PatientHospitalNumber, u.FirstName AS SubmittedFirstName, u.LastName AS SubmittedLastName
    FROM Regiment r
    JOIN Patient p ON p.PatientId = r.PatientId
    LEFT JOIN DeliveryOption d ON d.DeliveryOptionId = p.DischargeDeliveryOptionId
    LEFT JOIN [User] u ON u.UserId = r.SubmittedBy
    WHERE r.IsAmendment = TRUE AND p.TrustId = trustId
      AND YEAR(r.DateTimeIssued) * 12 + MONTH(r.DateTimeIssued) BETWEEN fromYear * 12 + fromMonth AND toYear * 12 + toMonth
    GROUP BY p.PatientId, r.SubmittedBy, YEAR(r.DateTimeIssued), MONTH(r.DateTimeIssued)
    ORDER BY Year, Month;
END$$

-- The patient's community review figures (contact date, BMI, weight) with its current feed products
-- (oral nutritional supplements); none when no review figure is recorded.
CREATE OR REPLACE PROCEDURE PatientReviewONSProgressSearch(IN patientId CHAR(36))
BEGIN
    SELECT COALESCE(p.CPContactDate, p.DateModified) AS CPDateCreated, p.CPBMI,
           IF(p.CPWeightKg IS NOT NULL AND p.CPWeightKg <> '', p.CPWeightKg || ' kg',
              CONCAT_WS(' ', p.CPWeightPound || ' lb', p.CPWeightOunce || ' oz')) AS CPWeight,
           (SELECT GROUP_CONCAT(pr.ProductDescription ORDER BY pr.ProductDescription SEPARATOR ', ')
            FROM PatientProduct pp
            JOIN Product pr ON pr.ProductId = pp.ProductId
            JOIN ProductType t ON t.ProductTypeId = pr.ProductTypeId AND t.ProductTypeShortcode = 'FEED'
            WHERE pp.PatientId = p.PatientId AND pp.IsDeleted = FALSE) AS CPONSProducts
    FROM Patient p
    WHERE p.PatientId = patientId AND p.IsDeleted = FALSE
      AND COALESCE(p.CPContactDate, p.CPBMI, p.CPWeightKg, p.CPWeightPound) IS NOT NULL;
END$$

-- Every detail of the trust's live patients (all trusts when none is given); with IsCurrentOnly only
-- the ACTIVE ones.
CREATE OR REPLACE PROCEDURE DataExportGetPatients(IN trustId CHAR(36), IN IsCurrentOnly BOOLEAN)
BEGIN
    SELECT v.* FROM vw_PatientDetail v
    WHERE v.IsDeleted = FALSE
      AND (trustId IS NULL OR v.TrustId = trustId)
      AND (COALESCE(IsCurrentOnly, FALSE) = FALSE OR v.PatientStatusShortcode = 'ACTIVE')
    ORDER BY v.PatientAutoNumber;
END$$

CREATE OR REPLACE PROCEDURE DataExportGetAllPatients(IN trustId CHAR(36))
BEGIN
    CALL DataExportGetPatients(trustId, FALSE);
END$$

-- The patient's current products with their product, type and frequency.
CREATE OR REPLACE PROCEDURE DataExportGetPatientProducts(IN patientId CHAR(36))
BEGIN
    SELECT pp.PatientProductId, pp.PatientId, pp.ProductId, pr.ProductDescription, pr.ListNumber, pr.CrmReference AS ProductCrmReference,
           t.ProductTypeDescription, t.ProductTypeShortcode, pp.CrmReference, pp.PatientAddressId, pp.FeedCasesPerMonth,
           pp.FeedVolumePer24Hours, pp.FeedVolumeInformation, pp.PlasticProductFrequencyTypeId,
           f.ProductFrequencyTypeDescription AS PlasticProductFrequencyTypeDescription, pp.PlasticQuantity,
           pp.PumpDeliveryDate, pp.PumpIsDeliveryRequired, pp.PumpSerialNumber, pp.AdditionalPumpDeliveryReason, pp.PIPCode,
           pp.IsAwaitingAcceptance, pp.IsProductOnHold, pp.DateCreated, pp.DateModified
    FROM PatientProduct pp
    JOIN Product pr ON pr.ProductId = pp.ProductId
    LEFT JOIN ProductType t ON t.ProductTypeId = COALESCE(pp.ProductTypeId, pr.ProductTypeId)
    LEFT JOIN ProductFrequencyType f ON f.ProductFrequencyTypeId = pp.PlasticProductFrequencyTypeId
    WHERE pp.PatientId = patientId AND pp.IsDeleted = FALSE
    ORDER BY t.ProductTypeShortcode, pr.ProductDescription;
END$$

DELIMITER ;

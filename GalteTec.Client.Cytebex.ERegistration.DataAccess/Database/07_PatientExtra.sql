-- Patient transfer and sharing, audit notes, accesses, referrals, the patient's activities and the
-- reports over them (PatientDataProvider). Patient names, numbers, e-mail, telephone and
-- address are stored encrypted with the patient key, user names/e-mail/telephone with the user key;
-- both are returned as stored. Trust names are plain.

-- A patient moved from a referring trust/HCP to a managing one; IsActive = the transfer is complete.
CREATE TABLE PatientTransfer (
    PatientTransferId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    ReferringTrustId CHAR(36) NULL,
    ReferringHCPId CHAR(36) NULL,
    ManagingTrustId CHAR(36) NULL,
    ManagingHCPId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT FALSE,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientTransfer_Patient (PatientId)
);

-- A patient shared with an HCP of another trust, from ShareStartDate until ShareEndDate.
CREATE TABLE PatientShare (
    PatientShareId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    HcpId CHAR(36) NOT NULL,
    TrustId CHAR(36) NULL,
    TrustAccessTypeId CHAR(36) NULL,
    ShareStartDate DATETIME NOT NULL,
    ShareEndDate DATETIME NULL,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientShare_Patient (PatientId),
    KEY IX_PatientShare_Hcp (HcpId)
);

-- Audit notes on a patient (read by PatientAuditSearch of the admin area).
CREATE TABLE PatientAudit (
    PatientAuditId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    AuditNotes VARCHAR(1000) NULL,
    IsDisplayToHCP BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    KEY IX_PatientAudit_Patient (PatientId)
);

-- A user's visit to a patient's record; AccessCounter counts the views of one visit.
CREATE TABLE PatientAccess (
    PatientAccessId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    UserId CHAR(36) NOT NULL,
    AccessCounter INT NOT NULL DEFAULT 1,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientAccess_User (UserId)
);

-- The referral details of a patient activity (read also by the ANA area's task list).
CREATE TABLE PatientReferral (
    PatientReferralId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityId CHAR(36) NOT NULL,
    PatientId CHAR(36) NULL,
    FeedProductName VARCHAR(500) NULL,
    FeedProductList TEXT NULL,
    FeedVolume24Hrs VARCHAR(100) NULL,
    FeedRate24Hrs VARCHAR(100) NULL,
    EnteralFeedingTubeOption VARCHAR(100) NULL,
    ReasonForReferral TEXT NULL,
    EnteralFeedingTubeActivity VARCHAR(100) NULL,
    EnteralFeedingTube VARCHAR(100) NULL,
    TubeType VARCHAR(200) NULL,
    TubeManufacturer VARCHAR(200) NULL,
    TubeSize VARCHAR(100) NULL,
    TubeSite VARCHAR(200) NULL,
    DateInserted VARCHAR(50) NULL,
    DateToBeInserted VARCHAR(50) NULL,
    TypeOfWater VARCHAR(200) NULL,
    SyringePolicy VARCHAR(200) NULL,
    GravityFeeding BOOLEAN NULL,
    BolusFeeding BOOLEAN NULL,
    PumpFeeding BOOLEAN NULL,
    GravityBolusTrainingRequired BOOLEAN NOT NULL DEFAULT FALSE,
    PumpTrainingRequired BOOLEAN NOT NULL DEFAULT FALSE,
    TubeCareTrainingRequired BOOLEAN NOT NULL DEFAULT FALSE,
    NPSARedFlagAdviceRequired BOOLEAN NOT NULL DEFAULT FALSE,
    StomaSiteCheck BOOLEAN NOT NULL DEFAULT FALSE,
    TubeCheck BOOLEAN NOT NULL DEFAULT FALSE,
    ReviewVisit BOOLEAN NOT NULL DEFAULT FALSE,
    TroubleShootVisit BOOLEAN NOT NULL DEFAULT FALSE,
    TroubleShootVisitFor TEXT NULL,
    DeviceChange BOOLEAN NOT NULL DEFAULT FALSE,
    FirstTubeChange BOOLEAN NOT NULL DEFAULT FALSE,
    NewTubeType VARCHAR(200) NULL,
    NewTubeManufacturer VARCHAR(200) NULL,
    NewTubeSize VARCHAR(100) NULL,
    DateChangeRequired VARCHAR(50) NULL,
    OtherCauseForPatientVisit TEXT NULL,
    AdditionalInfo TEXT NULL,
    DateCreated DATETIME NOT NULL,
    KEY IX_PatientReferral_Activity (ActivityId)
);

DELIMITER $$

-- ---- transfer ----

-- The transfer rows as the transfer pages read them (one query for the three readers below).
CREATE OR REPLACE PROCEDURE PatientTransferList(IN transferId CHAR(36), IN hcpId CHAR(36), IN onlyPending BOOLEAN,
    IN fromDays INT, IN toDays INT, IN topRecords INT)
BEGIN
    SELECT t.PatientTransferId, p.PatientHospitalNumber, p.FirstName, p.LastName, p.DateOfBirth, p.Gender,
           rt.TrustName AS DischargeReferringTrust, ru.FirstName AS ReferringHCPFirstName, ru.LastName AS ReferringHCPLastName,
           mt.TrustName AS DischargeReceivingTrust, mu.FirstName AS ReceivingHCPFirstName, mu.LastName AS ReceivingHCPLastName,
           p.EmailAddress, t.DateCreated AS TransferDate, p.ContactNumber, s.PatientSubmissionStatusDescription,
           mu.TelephoneNumber AS ReceivingHCPTelephone, mu.EmailAddress AS ReceivingHCPEmail
    FROM PatientTransfer t
    JOIN Patient p ON p.PatientId = t.PatientId
    LEFT JOIN Trust rt ON rt.TrustId = t.ReferringTrustId
    LEFT JOIN Trust mt ON mt.TrustId = t.ManagingTrustId
    LEFT JOIN [User] ru ON ru.UserId = t.ReferringHCPId
    LEFT JOIN [User] mu ON mu.UserId = t.ManagingHCPId
    LEFT JOIN PatientSubmissionStatus s ON s.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    WHERE (transferId IS NULL OR t.PatientTransferId = transferId)
      AND (hcpId IS NULL OR t.ManagingHCPId = hcpId)
      AND (onlyPending = FALSE OR t.IsActive = FALSE)
      AND (fromDays IS NULL OR t.DateCreated >= CURDATE() + INTERVAL fromDays DAY)
      AND (toDays IS NULL OR t.DateCreated < CURDATE() + INTERVAL (toDays + 1) DAY)
    ORDER BY t.DateCreated DESC
    LIMIT topRecords;
END$$

-- Transfers waiting for the receiving HCP (all HCPs when none is given).
CREATE OR REPLACE PROCEDURE PatientTransferGet(IN HCPId CHAR(36))
BEGIN
    CALL PatientTransferList(NULL, HCPId, TRUE, NULL, NULL, 2147483647);
END$$

CREATE OR REPLACE PROCEDURE PatientTransferGetById(IN PatientTransferId CHAR(36))
BEGIN
    CALL PatientTransferList(IFNULL(PatientTransferId, ''), NULL, FALSE, NULL, NULL, 1);
END$$

-- A row when the patient already has a transfer to this HCP waiting.
CREATE OR REPLACE PROCEDURE PatientTransferDetail(IN PatientId CHAR(36), IN HCPId CHAR(36))
BEGIN
    SELECT t.PatientTransferId FROM PatientTransfer t
    WHERE t.PatientId = PatientId AND t.ManagingHCPId = HCPId AND t.IsActive = FALSE;
END$$

-- Starts a transfer, or updates (and with IsActive completes) the patient's waiting one.
CREATE OR REPLACE PROCEDURE PatientTransferSave(IN PatientId CHAR(36), IN ReferringTrustId CHAR(36),
    IN ReferringHCPId CHAR(36), IN ManagingTrustId CHAR(36), IN ManagingHCPId CHAR(36), IN IsActive BOOLEAN)
BEGIN
    DECLARE id CHAR(36);
    SELECT t.PatientTransferId INTO id FROM PatientTransfer t
    WHERE t.PatientId = PatientId AND t.IsActive = FALSE ORDER BY t.DateCreated DESC LIMIT 1;
    IF id IS NULL THEN
        SET id = UUID();
        INSERT INTO PatientTransfer (PatientTransferId, PatientId, ReferringTrustId, ReferringHCPId, ManagingTrustId,
                                     ManagingHCPId, IsActive, DateCreated, DateModified)
        VALUES (id, PatientId, ReferringTrustId, ReferringHCPId, ManagingTrustId, ManagingHCPId, IFNULL(IsActive, FALSE),
                NOW(), NOW());
    ELSE
        UPDATE PatientTransfer t SET t.ReferringTrustId = COALESCE(ReferringTrustId, t.ReferringTrustId),
            t.ReferringHCPId = COALESCE(ReferringHCPId, t.ReferringHCPId),
            t.ManagingTrustId = COALESCE(ManagingTrustId, t.ManagingTrustId),
            t.ManagingHCPId = COALESCE(ManagingHCPId, t.ManagingHCPId), t.IsActive = IFNULL(IsActive, FALSE),
            t.DateModified = NOW()
        WHERE t.PatientTransferId = id;
    END IF;
END$$

-- Transfers made in a window of day offsets from today, newest first (EmailAddress/TelephoneNumber: the
-- receiving HCP's).
CREATE OR REPLACE PROCEDURE PatientTransferredPatientSearch(IN dateAuditFromDaysAdd INT, IN dateAuditToDaysAdd INT,
    IN topRecords INT)
BEGIN
    DECLARE n INT DEFAULT COALESCE(topRecords, 2147483647);
    SELECT t.PatientTransferId, p.PatientHospitalNumber, p.FirstName, p.LastName, p.DateOfBirth, p.Gender,
           rt.TrustName AS DischargeReferringTrust, ru.FirstName AS ReferringHCPFirstName, ru.LastName AS ReferringHCPLastName,
           mt.TrustName AS DischargeReceivingTrust, mu.FirstName AS ReceivingHCPFirstName, mu.LastName AS ReceivingHCPLastName,
           mu.EmailAddress, t.DateCreated AS TransferDate, mu.TelephoneNumber, s.PatientSubmissionStatusDescription, t.IsActive
    FROM PatientTransfer t
    JOIN Patient p ON p.PatientId = t.PatientId
    LEFT JOIN Trust rt ON rt.TrustId = t.ReferringTrustId
    LEFT JOIN Trust mt ON mt.TrustId = t.ManagingTrustId
    LEFT JOIN [User] ru ON ru.UserId = t.ReferringHCPId
    LEFT JOIN [User] mu ON mu.UserId = t.ManagingHCPId
    LEFT JOIN PatientSubmissionStatus s ON s.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    WHERE (dateAuditFromDaysAdd IS NULL OR t.DateCreated >= CURDATE() + INTERVAL dateAuditFromDaysAdd DAY)
      AND (dateAuditToDaysAdd IS NULL OR t.DateCreated < CURDATE() + INTERVAL (dateAuditToDaysAdd + 1) DAY)
    ORDER BY t.DateCreated DESC
    LIMIT n;
END$$

-- ---- sharing ----

-- Shares the patient with an HCP (an open share with that HCP is brought up to date).
CREATE OR REPLACE PROCEDURE PatientShareSave(IN PatientID CHAR(36), IN LoggedUserId CHAR(36), IN HCPId CHAR(36),
    IN TrustId CHAR(36), IN TrustAccessTypeId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM PatientShare s WHERE s.PatientId = PatientID AND s.HcpId = HCPId AND s.ShareEndDate IS NULL) THEN
        UPDATE PatientShare s SET s.TrustId = TrustId, s.TrustAccessTypeId = TrustAccessTypeId, s.ModifiedBy = LoggedUserId,
            s.DateModified = NOW()
        WHERE s.PatientId = PatientID AND s.HcpId = HCPId AND s.ShareEndDate IS NULL;
    ELSE
        INSERT INTO PatientShare (PatientShareId, PatientId, HcpId, TrustId, TrustAccessTypeId, ShareStartDate, CreatedBy,
                                  ModifiedBy, DateCreated, DateModified)
        VALUES (UUID(), PatientID, HCPId, TrustId, TrustAccessTypeId, NOW(), LoggedUserId, LoggedUserId, NOW(), NOW());
    END IF;
END$$

-- Ends a share.
CREATE OR REPLACE PROCEDURE PatientShareUpdate(IN PatientShareId CHAR(36), IN PatientID CHAR(36), IN LoggedUserId CHAR(36))
BEGIN
    UPDATE PatientShare s SET s.ShareEndDate = NOW(), s.ModifiedBy = LoggedUserId, s.DateModified = NOW()
    WHERE s.PatientShareId = PatientShareId AND s.PatientId = PatientID AND s.ShareEndDate IS NULL;
END$$

-- Shares with the HCP's details, the HCP's trust and the patient's address.
CREATE OR REPLACE PROCEDURE PatientShareList(IN patientid CHAR(36), IN onlyOpen BOOLEAN)
BEGIN
    SELECT s.PatientShareId, s.PatientId, s.HcpId AS HCPId, u.FirstName AS HCPFirstName, u.LastName AS HCPLastName,
           u.EmailAddress, s.TrustId, t.TrustName AS CoreTrustName, s.TrustAccessTypeId, p.AddressLine1, p.AddressLine2,
           p.AddressLine3, p.AddressTown, p.AddressPostcode AS AddressPostCode, s.CreatedBy, s.ShareStartDate, s.ShareEndDate,
           a.TrustAccessTypeShortcode AS TrustAccessTypeShortCode, u.TelephoneNumber, u.MobileNumber,
           a.TrustAccessTypeDescription
    FROM PatientShare s
    JOIN Patient p ON p.PatientId = s.PatientId
    LEFT JOIN [User] u ON u.UserId = s.HcpId
    LEFT JOIN Trust t ON t.TrustId = s.TrustId
    LEFT JOIN TrustAccessType a ON a.TrustAccessTypeId = s.TrustAccessTypeId
    WHERE (patientid IS NULL OR s.PatientId = patientid) AND (onlyOpen = FALSE OR s.ShareEndDate IS NULL)
    ORDER BY s.ShareStartDate DESC;
END$$

-- The patient's open shares.
CREATE OR REPLACE PROCEDURE PatientShareGet(IN patientid CHAR(36))
BEGIN
    CALL PatientShareList(IFNULL(patientid, ''), TRUE);
END$$

-- Every share of the patient (all patients when none is given), ended ones too.
CREATE OR REPLACE PROCEDURE PatientShareSearch(IN patientid CHAR(36))
BEGIN
    CALL PatientShareList(patientid, FALSE);
END$$

-- The patients shared with the HCP now.
CREATE OR REPLACE PROCEDURE PatientViewSharedPatientsGet(IN HCPId CHAR(36))
BEGIN
    SELECT s.PatientShareId, s.PatientId, s.TrustId, s.HcpId AS HCPId, t.TrustName AS HcpTrustName,
           a.TrustAccessTypeShortcode AS TrustAccessTypeShortCode, s.TrustAccessTypeId, s.ShareStartDate,
           a.TrustAccessTypeDescription, p.PatientHospitalNumber, p.FirstName, p.LastName, p.DateOfBirth, p.Gender,
           p.EmailAddress, p.ContactNumber, p.PatientSubmissionStatusId, ss.PatientSubmissionStatusDescription
    FROM PatientShare s
    JOIN Patient p ON p.PatientId = s.PatientId AND p.IsDeleted = FALSE
    LEFT JOIN Trust t ON t.TrustId = s.TrustId
    LEFT JOIN TrustAccessType a ON a.TrustAccessTypeId = s.TrustAccessTypeId
    LEFT JOIN PatientSubmissionStatus ss ON ss.PatientSubmissionStatusId = p.PatientSubmissionStatusId
    WHERE s.HcpId = IFNULL(HCPId, '') AND s.ShareEndDate IS NULL
    ORDER BY s.ShareStartDate DESC;
END$$

-- ---- reports ----

-- The trusts whose patients are shared with the HCP now.
CREATE OR REPLACE PROCEDURE ReportUserShareAccessDetails(IN HCPID CHAR(36))
BEGIN
    SELECT DISTINCT t.TrustId, t.TrustName
    FROM PatientShare s
    JOIN Patient p ON p.PatientId = s.PatientId AND p.IsDeleted = FALSE
    JOIN Trust t ON t.TrustId = p.TrustId
    WHERE s.HcpId = HCPID AND s.ShareEndDate IS NULL
    ORDER BY t.TrustName;
END$$

-- Records a view of a patient: a new visit (no id) or one more view of the given visit; returns the visit's id.
CREATE OR REPLACE PROCEDURE PatientAccessSave(IN patientAccessId CHAR(36), IN patientId CHAR(36), IN userId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(patientAccessId, UUID());
    IF EXISTS (SELECT 1 FROM PatientAccess a WHERE a.PatientAccessId = id) THEN
        UPDATE PatientAccess a SET a.AccessCounter = a.AccessCounter + 1, a.DateModified = NOW() WHERE a.PatientAccessId = id;
    ELSE
        INSERT INTO PatientAccess (PatientAccessId, PatientId, UserId, AccessCounter, DateCreated, DateModified)
        VALUES (id, patientId, userId, 1, NOW(), NOW());
    END IF;
    SELECT id AS PatientAccessId;
END$$

-- The patients the user looked at last (ten, newest first).
CREATE OR REPLACE PROCEDURE GetRecentlyWorkedItem(IN UserId CHAR(36))
BEGIN
    SELECT p.PatientId AS Patientid, p.FirstName, p.LastName
    FROM (SELECT a.PatientId, MAX(a.DateModified) AS LastSeen FROM PatientAccess a WHERE a.UserId = UserId
          GROUP BY a.PatientId) x
    JOIN Patient p ON p.PatientId = x.PatientId AND p.IsDeleted = FALSE
    ORDER BY x.LastSeen DESC
    LIMIT 10;
END$$

-- Views of the trust's patients in the months from/to (inclusive), newest first.
CREATE OR REPLACE PROCEDURE ReportPatientAccess(IN trustId CHAR(36), IN fromYear INT, IN fromMonth INT, IN toYear INT,
    IN toMonth INT)
BEGIN
    SELECT p.FirstName, p.LastName, p.IsNewNhsNumberSupported, a.DateCreated, a.AccessCounter, p.PatientHospitalNumber,
           u.FirstName AS AccessFirstName, u.LastName AS AccessLastName
    FROM PatientAccess a
    JOIN Patient p ON p.PatientId = a.PatientId
    LEFT JOIN [User] u ON u.UserId = a.UserId
    WHERE p.TrustId = trustId
      AND YEAR(a.DateCreated) * 12 + MONTH(a.DateCreated) BETWEEN fromYear * 12 + fromMonth AND toYear * 12 + toMonth
    ORDER BY a.DateCreated DESC;
END$$

-- Order lines delivered to the trust's patients with dispatch dates in a window of day offsets from today.
CREATE OR REPLACE PROCEDURE ReportPatientExpenditure(IN trustId CHAR(36), IN fromDaysAdd INT, IN toDaysAdd VARCHAR(10))
BEGIN
    SELECT p.FirstName, p.LastName, hu.FirstName AS DischargeReceivingHcpFirstName, hu.LastName AS DischargeReceivingHcpLastName,
           g.GPAddressPostcode, g.GPPractice, p.PatientHospitalNumber, p.IsNewNhsNumberSupported, p.DischargeIsVatExemption,
           p.AddressPostcode, pr.ListNumber, pr.ProductDescription, l.Quantity, IFNULL(l.CostPerProduct, 0) AS CostPerProduct,
           IFNULL(l.CostPerLine, 0) AS CostPerLine, o.OrderNumber, l.DispatchDate, p.PatientId, o.OrderId, l.ProductId,
           p.AdultPaediatric, pt.ProductTypeDescription, pr.ProductTypeId, l.DeliveryReferenceNumber,
           ps.OrganisationName AS DischargePlasticsSoldToOrganisationName,
           ans.OrganisationName AS DischargeAncillarySoldToOrganisationName,
           fs.OrganisationName AS DischargeFeedSoldToOrganisationName
    FROM OrderLine l
    JOIN [Order] o ON o.OrderId = l.OrderId
    JOIN Patient p ON p.PatientId = o.PatientId
    LEFT JOIN Product pr ON pr.ProductId = l.ProductId
    LEFT JOIN ProductType pt ON pt.ProductTypeId = pr.ProductTypeId
    LEFT JOIN [User] hu ON hu.UserId = p.DischargeReceivingHcpId
    LEFT JOIN GP g ON g.GPId = p.GPId
    LEFT JOIN SoldTo ps ON ps.SoldToId = p.DischargePlasticsSoldToId
    LEFT JOIN SoldTo ans ON ans.SoldToId = p.DischargeAncillarySoldToId
    LEFT JOIN SoldTo fs ON fs.SoldToId = p.DischargeFeedSoldToId
    WHERE p.TrustId = trustId
      AND (fromDaysAdd IS NULL OR l.DispatchDate >= CURDATE() + INTERVAL fromDaysAdd DAY)
      AND (toDaysAdd IS NULL OR l.DispatchDate < CURDATE() + INTERVAL (CAST(toDaysAdd AS INT) + 1) DAY)
    ORDER BY l.DispatchDate DESC, o.OrderNumber;
END$$

-- The trust's patients counted per status for a month (New: registered in the month, Inactive: made
-- inactive in the month), adults (A) and paediatrics (P).
CREATE OR REPLACE PROCEDURE ReportPatientNumber(IN trustId CHAR(36), IN year INT, IN month INT)
BEGIN
    SELECT CAST(IFNULL(SUM(p.AdultPaediatric = 'A'), 0) AS INT) AS Adult, CAST(IFNULL(SUM(p.AdultPaediatric = 'P'), 0) AS INT) AS Paediatric,
           CAST(COUNT(p.PatientId) AS INT) AS Total, x.Status, year AS Year, month AS Month
    FROM (SELECT 'New' AS Status UNION ALL SELECT 'Inactive') x
    LEFT JOIN Patient p ON p.TrustId = trustId AND p.IsDeleted = FALSE
         AND YEAR(IF(x.Status = 'New', p.DischargeRegistrationDate, p.DateInactive)) = year
         AND MONTH(IF(x.Status = 'New', p.DischargeRegistrationDate, p.DateInactive)) = month
    GROUP BY x.Status
    ORDER BY x.Status DESC;
END$$

-- The patients behind one ReportPatientNumber figure, over a range of months (inclusive).
CREATE OR REPLACE PROCEDURE ReportPatientNumberPatientsExport(IN status VARCHAR(20), IN trustId CHAR(36), IN fromYear INT,
    IN fromMonth INT, IN toYear INT, IN toMonth INT)
BEGIN
    SELECT p.PatientId, p.FirstName AS firstName, p.LastName, p.AdultPaediatric, p.PatientHospitalNumber,
           p.IsNewNhsNumberSupported, p.DischargeRegistrationDate, p.DateInactive
    FROM Patient p
    WHERE p.TrustId = trustId AND p.IsDeleted = FALSE
      AND YEAR(IF(status = 'Inactive', p.DateInactive, p.DischargeRegistrationDate)) * 12
          + MONTH(IF(status = 'Inactive', p.DateInactive, p.DischargeRegistrationDate))
          BETWEEN fromYear * 12 + fromMonth AND toYear * 12 + toMonth
    ORDER BY IF(status = 'Inactive', p.DateInactive, p.DischargeRegistrationDate);
END$$

CREATE OR REPLACE PROCEDURE ReportPatientNumberPatients(IN status VARCHAR(20), IN trustId CHAR(36), IN year INT, IN month INT)
BEGIN
    CALL ReportPatientNumberPatientsExport(status, trustId, year, month, year, month);
END$$

-- ---- audit ----

CREATE OR REPLACE PROCEDURE PatientAuditSave(IN patientId CHAR(36), IN auditNotes VARCHAR(1000), IN loggedUserId CHAR(36))
BEGIN
    INSERT INTO PatientAudit (PatientAuditId, PatientId, AuditNotes, CreatedBy, DateCreated)
    VALUES (UUID(), patientId, auditNotes, loggedUserId, NOW());
END$$

-- ---- referrals, the patient's activities, trust timings ----

-- A new activity (status Requested) for a referral; ActivitySource/RecipientType/Type are ids.
CREATE OR REPLACE PROCEDURE PatientReferralActivityCreate(IN Requestor VARCHAR(500), IN RequestorPosition VARCHAR(500),
    IN RequestorId CHAR(36), IN RequestorTrustid CHAR(36), IN ReceivingANAId CHAR(36), IN ActivitySource CHAR(36),
    IN ActivityRecipientType CHAR(36), IN ActivityRecipientId CHAR(36), IN ActivityType CHAR(36), IN DateRequiredBy DATETIME,
    IN IsKpiRelated BOOLEAN, IN KpiReason VARCHAR(500), IN IsWithinKpiTimeframe BOOLEAN, IN IsOutOfOffice BOOLEAN,
    IN ReasonForReferral TEXT, IN LoggedUserId CHAR(36), IN AdditionalInfo TEXT)
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO Activity (ActivityId, DateRequested, DateRequiredBy, Requestor, RequestorPosition, RequestorId, RequestorTrustId,
                          ReceivingANAId, ActivitySourceId, ActivityRecipientTypeId, ActivityRecipientId, ActivityTypeId,
                          ActivityStatusId, IsActivityKPIRelated, KPIReason, IsWithinKPITimeFrame, IsOutofOffice, AdditionalInfo,
                          CreatedBy, ModifiedBy, DateCreated, DateModified)
    VALUES (id, NOW(), DateRequiredBy, Requestor, RequestorPosition, RequestorId, RequestorTrustid, ReceivingANAId,
            ActivitySource, ActivityRecipientType, ActivityRecipientId, ActivityType,
            (SELECT s.ActivityStatusId FROM ActivityStatus s WHERE s.ActivityStatusName = 'Requested' LIMIT 1),
            IFNULL(IsKpiRelated, FALSE), KpiReason, IFNULL(IsWithinKpiTimeframe, FALSE), IFNULL(IsOutOfOffice, FALSE),
            AdditionalInfo, LoggedUserId, LoggedUserId, NOW(), NOW());
    SELECT 10000 AS ResponseCode, id AS ActivityId;
END$$

-- The referral details of an activity; an activity that is not there gives RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE PatientReferralCreate(IN ActivityId CHAR(36), IN PatientId CHAR(36), IN FeedProductName VARCHAR(500),
    IN FeedProductList TEXT, IN FeedVolume24Hrs VARCHAR(100), IN FeedRate24Hrs VARCHAR(100),
    IN EnteralFeedingTubeOption VARCHAR(100), IN ReasonForReferral TEXT, IN EnteralFeedingTubeActivity VARCHAR(100),
    IN EnteralFeedingTube VARCHAR(100), IN TubeType VARCHAR(200), IN TubeManufacturer VARCHAR(200), IN TubeSize VARCHAR(100),
    IN TubeSite VARCHAR(200), IN DateInserted VARCHAR(50), IN DateToBeInserted VARCHAR(50), IN TypeOfWater VARCHAR(200),
    IN SyringePolicy VARCHAR(200), IN GravityFeeding BOOLEAN, IN BolusFeeding BOOLEAN, IN PumpFeeding BOOLEAN,
    IN GravityBolusTrainingRequired BOOLEAN, IN PumpTrainingRequired BOOLEAN, IN TubeCareTrainingRequired BOOLEAN,
    IN NPSARedFlagAdviceRequired BOOLEAN, IN StomaSiteCheck BOOLEAN, IN TubeCheck BOOLEAN, IN ReviewVisit BOOLEAN,
    IN TroubleShootVisit BOOLEAN, IN TroubleShootVisitFor TEXT, IN DeviceChange BOOLEAN, IN FirstTubeChange BOOLEAN,
    IN NewTubeType VARCHAR(200), IN NewTubeManufacturer VARCHAR(200), IN NewTubeSize VARCHAR(100),
    IN DateChangeRequired VARCHAR(50), IN OtherCauseForPatientVisit TEXT, IN AdditionalInfo TEXT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Activity a WHERE a.ActivityId = ActivityId AND a.IsDeleted = FALSE) THEN
        SELECT 90001 AS ResponseCode;
    ELSE
        INSERT INTO PatientReferral (PatientReferralId, ActivityId, PatientId, FeedProductName, FeedProductList, FeedVolume24Hrs,
            FeedRate24Hrs, EnteralFeedingTubeOption, ReasonForReferral, EnteralFeedingTubeActivity, EnteralFeedingTube, TubeType,
            TubeManufacturer, TubeSize, TubeSite, DateInserted, DateToBeInserted, TypeOfWater, SyringePolicy, GravityFeeding,
            BolusFeeding, PumpFeeding, GravityBolusTrainingRequired, PumpTrainingRequired, TubeCareTrainingRequired,
            NPSARedFlagAdviceRequired, StomaSiteCheck, TubeCheck, ReviewVisit, TroubleShootVisit, TroubleShootVisitFor,
            DeviceChange, FirstTubeChange, NewTubeType, NewTubeManufacturer, NewTubeSize, DateChangeRequired,
            OtherCauseForPatientVisit, AdditionalInfo, DateCreated)
        VALUES (UUID(), ActivityId, PatientId, FeedProductName, FeedProductList, FeedVolume24Hrs, FeedRate24Hrs,
            EnteralFeedingTubeOption, ReasonForReferral, EnteralFeedingTubeActivity, EnteralFeedingTube, TubeType,
            TubeManufacturer, TubeSize, TubeSite, DateInserted, DateToBeInserted, TypeOfWater, SyringePolicy, GravityFeeding,
            BolusFeeding, PumpFeeding, IFNULL(GravityBolusTrainingRequired, FALSE), IFNULL(PumpTrainingRequired, FALSE),
            IFNULL(TubeCareTrainingRequired, FALSE), IFNULL(NPSARedFlagAdviceRequired, FALSE), IFNULL(StomaSiteCheck, FALSE),
            IFNULL(TubeCheck, FALSE), IFNULL(ReviewVisit, FALSE), IFNULL(TroubleShootVisit, FALSE), TroubleShootVisitFor,
            IFNULL(DeviceChange, FALSE), IFNULL(FirstTubeChange, FALSE), NewTubeType, NewTubeManufacturer, NewTubeSize,
            DateChangeRequired, OtherCauseForPatientVisit, AdditionalInfo, NOW());
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE PatientReferralDetailsGet(IN ActivityId CHAR(36))
BEGIN
    SELECT r.* FROM PatientReferral r WHERE r.ActivityId = ActivityId ORDER BY r.DateCreated;
END$$

-- The patient's activities, newest first; CreatedBy is the creator's stored (encrypted) first and last name.
CREATE OR REPLACE PROCEDURE p_GetPatientActivityList(IN patientid CHAR(36))
BEGIN
    SELECT a.ActivityId, a.DateRequested, a.DateRequiredBy, t.ActivityTypeName, s.ActivityStatusName,
           a.ReceivingANAId, u.FirstName || ' ' || u.LastName AS CreatedBy
    FROM Activity a
    LEFT JOIN ActivityType t ON t.ActivityTypeId = a.ActivityTypeId
    LEFT JOIN ActivityStatus s ON s.ActivityStatusId = a.ActivityStatusId
    LEFT JOIN [User] u ON u.UserId = a.CreatedBy
    WHERE a.ActivityRecipientId = patientid AND a.IsDeleted = FALSE
    ORDER BY a.DateRequested DESC;
END$$

-- The ANA user behind a patient's ANA (the user itself, or the ANA user with the ANA's CRM reference).
CREATE OR REPLACE PROCEDURE ANAUserIdGet(IN DischargeANAId CHAR(36))
BEGIN
    SELECT u.UserId
    FROM [User] u
    JOIN Role r ON r.RoleId = u.RoleId AND r.RoleShortcode = 'ANA'
    WHERE u.UserId = DischargeANAId
       OR u.CrmReference = (SELECT a.CrmReference FROM ANA a WHERE a.ANAId = DischargeANAId);
END$$

-- The trust's working hours and cut-off times.
CREATE OR REPLACE PROCEDURE TrustTimingsGet(IN TrustId CHAR(36))
BEGIN
    SELECT w.* FROM TrustWorkingHours w WHERE w.TrustId = TrustId;
END$$

-- The HCP receiving an activity: the patient's receiving HCP, else the recipient itself.
CREATE OR REPLACE PROCEDURE p_GetReceivingHCPForActivity(IN activityid CHAR(36))
BEGIN
    SELECT u.FirstName AS Firstname, u.LastName
    FROM Activity a
    LEFT JOIN Patient p ON p.PatientId = a.ActivityRecipientId
    JOIN [User] u ON u.UserId = COALESCE(p.DischargeReceivingHcpId, a.ActivityRecipientId)
    WHERE a.ActivityId = activityid;
END$$

-- ---- message board ----

-- The message board items the patient has acknowledged.
CREATE OR REPLACE PROCEDURE PatientMessageBoardGet(IN PatientId CHAR(36))
BEGIN
    SELECT m.MessageBoardId AS messageboardid
    FROM PatientMessageBoard m
    WHERE m.PatientId = PatientId
    ORDER BY m.DateCreated;
END$$

DELIMITER ;

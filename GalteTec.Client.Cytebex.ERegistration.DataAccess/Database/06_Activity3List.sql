-- ANA activity lists and recipient lookups (EREGDataProvider): the iPad and web task lists, staff
-- lists, trust and patient search for recipients, patient feeds, regions. Patients are read from
-- Patient / PatientReferral / PatientProduct only when the rows asked for include patients.

DELIMITER $$

-- The iPad task list of an ANA for requested dates from FromDate to ToDate (whole days): activities,
-- patients, HCP users, trusts, master and user change-log ids, task timings, out-of-hours calls,
-- forms, training requests, tube-feeding data (not read) and patient referrals.
CREATE OR REPLACE PROCEDURE p_ViewTaskList(IN anaid CHAR(36), IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmp_ViewTask;
    CREATE TEMPORARY TABLE tmp_ViewTask AS
        SELECT a.ActivityId, a.ActivityRecipientId, r.ActivityRecipientTypeName
        FROM Activity a LEFT JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
        WHERE a.ReceivingANAId = anaid AND a.IsDeleted = FALSE
          AND a.DateRequested >= DATE(FromDate) AND a.DateRequested < DATE(ToDate) + INTERVAL 1 DAY;

    SELECT a.ActivityId AS activityid, a.ActivitySourceId, s.ActivitySourceName, a.ActivityRecipientTypeId,
           r.ActivityRecipientTypeName, a.ActivityTypeId, t.ActivityTypeName, a.ActivityRecipientId,
           a.ActivityRecipientName, a.ActivityStatusId, st.ActivityStatusName, NULL AS DOB, NULL AS ADDRESS,
           a.DateRequested, a.DateAcknowledged, a.DateVisitBooked, a.DateVisitCompleted AS DateVistiCompleted,
           a.IsActivityKPIRelated, a.KPIReason, a.DateRequiredBy, a.ReceivingANAId, a.Requestor AS requestor,
           a.RequestorPosition AS requestorposition, a.RequestorId, a.RequestorTrustId, a.CancellationBy,
           a.TotalVisitTime, a.IsWithinKPITimeFrame, a.IsCancelled, a.IsWeekendOrBankHolidayVisit, a.IsAFridayVisit,
           a.DidNotAttend, a.IsVisitWithin30daysOfDischarge, a.IsHospitalReferralPrevented, a.TravelTime,
           a.DateVisitTimings, a.ActivityLocationId, a.ActivityReferralId, a.CancellationReason, a.NMReason,
           a.StatusCancellationBy, a.FormPath AS Formpath, a.IsOutofOffice, a.LocationOtherText, a.LocationDetails,
           a.AdditionalInfo, a.ActivityTaskIds AS activitytaskids
    FROM tmp_ViewTask v JOIN Activity a ON a.ActivityId = v.ActivityId
    LEFT JOIN ActivitySource s ON s.ActivitySourceId = a.ActivitySourceId
    LEFT JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
    LEFT JOIN ActivityType t ON t.ActivityTypeId = a.ActivityTypeId
    LEFT JOIN ActivityStatus st ON st.ActivityStatusId = a.ActivityStatusId
    ORDER BY a.DateRequested DESC;

    IF EXISTS (SELECT 1 FROM tmp_ViewTask v WHERE v.ActivityRecipientTypeName = 'Patient') THEN
        SELECT p.PatientId, p.FirstName, p.LastName, p.DateOfBirth, p.Gender, p.AddressPostcode, p.ContactNumber,
               p.AddressLine1, p.AddressLine2, p.AddressLine3, p.AddressTown, p.TrustId, p.PatientTypeId AS patienttypeid,
               p.PatientHospitalNumber, p.IsNewNhsNumberSupported, p.AdultPaediatric
        FROM Patient p
        WHERE p.PatientId IN (SELECT v.ActivityRecipientId FROM tmp_ViewTask v WHERE v.ActivityRecipientTypeName = 'Patient');
    ELSE
        SELECT NULL AS PatientId WHERE FALSE;
    END IF;

    SELECT u.UserId, u.AddressLine1, u.AddressLine2, u.AddressLine3, u.AddressPostcode, u.FirstName, u.LastName
    FROM [User] u
    WHERE u.UserId IN (SELECT v.ActivityRecipientId FROM tmp_ViewTask v
                       WHERE v.ActivityRecipientTypeName IN ('HCP', 'ANA Administration'));

    SELECT t.TrustId, t.AddressLine1, t.AddressLine2, t.AddressLine3, t.AddressPostcode, c.ContractName AS contractname,
           t.TrustName
    FROM Trust t LEFT JOIN Contract c ON c.ContractId = t.ContractId
    WHERE t.TrustId IN (SELECT v.ActivityRecipientId FROM tmp_ViewTask v WHERE v.ActivityRecipientTypeName = 'Trust');

    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'USER';

    SELECT tt.ActivityId, tt.ActivityTaskId, tt.ActivityTaskTimings, k.ActivityTasksName
    FROM ActivityTaskTiming tt JOIN ActivityTasks k ON k.ActivityTasksId = tt.ActivityTaskId
    WHERE tt.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);

    SELECT o.ActivityId AS activityid, o.ActivityOutOfHoursId, a.DateRequested, a.ActivitySourceId AS ActvitySourceId,
           a.ActivityRecipientTypeId, a.ActivityRecipientId, a.ActivityTypeId, o.DateOfDischarge, o.JAMCallTimings,
           o.ANACallStartTime, o.ANACallEndTime, o.NatureOfProblemId, o.ReasonForProblemId, o.OtherProblemText,
           o.PhoneCallOutcomeId AS PhoneCallOutComeId, o.OutComeDetail, o.GastrostomyTubeForPatient, o.DateTubeInserted,
           o.RedFlagAdvice, a.ReceivingANAId, o.FollowUpBy, a.IsHospitalReferralPrevented,
           a.IsVisitWithin30daysOfDischarge AS IsVisitWithin30daysofDischarge, a.IsWeekendOrBankHolidayVisit,
           o.FollowupOutcomeId AS followupoutcome, o.AdvisedBy, o.TrustId AS trustid,
           o.DateOfCallFromJAMCoordinator AS dateofcallfromjamcoordinator, o.DateOfANACallToPatient AS dateofanacalltopatient,
           a.FollowupOutcomeOtherText AS Followoutcomeother, a.FollowupActivity AS followupactivity,
           a.FollowupDate AS followupdate, o.PhoneCallOutcomeOtherText, o.AdvisedByOtherText AS advisedbyothertext,
           a.DateRequiredBy, a.FollowOutcomeOther AS FollowupOutcomeOther, o.Priority
    FROM ActivityOutOfHours o JOIN Activity a ON a.ActivityId = o.ActivityId
    WHERE o.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);

    SELECT fa.ActivityId AS activityid, fa.FormId AS formid, f.FormName AS formname, fa.FormPath AS formpath,
           fa.DateCreated AS createddate, fa.DateModified AS modifieddate, f.FormName AS DisplayName,
           fa.FormAssociationId AS FromassociationId
    FROM FormAssociation fa JOIN ActivityForm f ON f.FormId = fa.FormId
    WHERE fa.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);

    SELECT h.ActivityId AS activityid, a.DateRequested, rt.TrustName AS RequestorHCPTrust, a.ReceivingANAId,
           a.ActivityRecipientId, h.TrainingType, h.CreatedBy AS createdby, h.IsExistingPatient, h.IsThisPersonToBeTrained,
           h.IsThisTrainingLocation, h.TrainingRequirements, h.PersonToBeTrained, h.TrainingLocation,
           a.ActivityRecipientName, a.IsRequestorHCPCytebex AS isRequestorHCPCytebex,
           a.IsRecipientHCPCytebex AS isRecipientHCPCytebex, a.RequestorHCPTrustId AS RequestorHCPTrustid,
           a.RecipientHCPTrustId AS RecipientHCPTrustid
    FROM HCPTrainingRequest h JOIN Activity a ON a.ActivityId = h.ActivityId
    LEFT JOIN Trust rt ON rt.TrustId = a.RequestorHCPTrustId
    WHERE h.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);

    SELECT tf.ActivityId, tf.TubeFeed, tf.Size, tf.Manufacturer, tf.Site, tf.DateInserted
    FROM ActivityTubeFeed tf WHERE tf.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);

    IF EXISTS (SELECT 1 FROM tmp_ViewTask v WHERE v.ActivityRecipientTypeName = 'Patient') THEN
        SELECT pr.ActivityId, pr.PatientReferralId, pr.PatientId, pr.FeedProductName, pr.FeedProductList,
               pr.FeedVolume24Hrs, pr.FeedRate24Hrs, pr.EnteralFeedingTubeOption, pr.ReasonForReferral,
               pr.EnteralFeedingTubeActivity, pr.EnteralFeedingTube, pr.TubeType, pr.TubeManufacturer, pr.TubeSize,
               pr.TubeSite, pr.DateInserted, pr.DateToBeInserted, pr.TypeOfWater, pr.SyringePolicy, pr.GravityFeeding,
               pr.BolusFeeding, pr.PumpFeeding, pr.GravityBolusTrainingRequired, pr.PumpTrainingRequired,
               pr.TubeCareTrainingRequired, pr.NPSARedFlagAdviceRequired, pr.StomaSiteCheck, pr.TubeCheck, pr.ReviewVisit,
               pr.TroubleShootVisit, pr.TroubleShootVisitFor, pr.DeviceChange, pr.FirstTubeChange, pr.NewTubeType,
               pr.NewTubeManufacturer, pr.NewTubeSize, pr.DateChangeRequired, pr.OtherCauseForPatientVisit,
               pr.AdditionalInfo
        FROM PatientReferral pr WHERE pr.ActivityId IN (SELECT v.ActivityId FROM tmp_ViewTask v);
    ELSE
        SELECT NULL AS ActivityId WHERE FALSE;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmp_ViewTask;
END$$

-- The web task list. role ANA: activities the user receives; role HCP: activities the user
-- requested or created; other roles: all (or those of anaid). status / type filter by name (empty or
-- 'All' = any), today = requested today, fromdate / todate = requested within, leave = only
-- activities raised while the ANA was out of office. Names come as stored (the data layer decrypts).
CREATE OR REPLACE PROCEDURE p_ViewTaskListData(IN userid CHAR(36), IN role VARCHAR(50), IN status VARCHAR(200),
    IN type VARCHAR(200), IN today VARCHAR(10), IN fromdate DATE, IN todate DATE, IN `leave` VARCHAR(10), IN anaid CHAR(36))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmp_TaskListData;
    CREATE TEMPORARY TABLE tmp_TaskListData AS
        SELECT a.ActivityId, a.DateRequested, a.DateRequiredBy, s.ActivitySourceName, t.ActivityTypeName,
               st.ActivityStatusName, r.ActivityRecipientTypeName, a.ActivityRecipientId,
               CAST(CASE r.ActivityRecipientTypeName WHEN 'Trust' THEN tr.TrustName ELSE u.FirstName END AS CHAR(500)) AS FirstName,
               CAST(u.LastName AS CHAR(500)) AS LastName,
               CAST(ana.FirstName AS CHAR(1000)) AS ANAFirstName, ana.LastName AS ANALastName,
               CAST(NULL AS CHAR(500)) AS PatientHospitalNumber, a.ActivityRecipientName AS ActivityRecipientname,
               a.ReceivingANAId, a.IsOutofOffice
        FROM Activity a
        LEFT JOIN ActivitySource s ON s.ActivitySourceId = a.ActivitySourceId
        LEFT JOIN ActivityType t ON t.ActivityTypeId = a.ActivityTypeId
        LEFT JOIN ActivityStatus st ON st.ActivityStatusId = a.ActivityStatusId
        LEFT JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
        LEFT JOIN [User] u ON u.UserId = a.ActivityRecipientId AND r.ActivityRecipientTypeName IN ('HCP', 'ANA Administration')
        LEFT JOIN Trust tr ON tr.TrustId = a.ActivityRecipientId AND r.ActivityRecipientTypeName = 'Trust'
        LEFT JOIN [User] ana ON ana.UserId = a.ReceivingANAId
        WHERE a.IsDeleted = FALSE
          AND (role <> 'ANA' OR a.ReceivingANAId = userid)
          AND (role <> 'HCP' OR a.RequestorId = userid OR a.CreatedBy = userid)
          AND (anaid IS NULL OR a.ReceivingANAId = anaid)
          AND (COALESCE(status, '') IN ('', 'All') OR st.ActivityStatusName = status)
          AND (COALESCE(type, '') IN ('', 'All') OR t.ActivityTypeName = type)
          AND (IFNULL(fn_IsTrue(today), FALSE) = FALSE OR DATE(a.DateRequested) = CURDATE())
          AND (fromdate IS NULL OR DATE(a.DateRequested) >= fromdate)
          AND (todate IS NULL OR todate < '1900-01-01' OR DATE(a.DateRequested) <= todate)
          AND (IFNULL(fn_IsTrue(`leave`), FALSE) = FALSE OR a.IsOutofOffice = TRUE);
    IF EXISTS (SELECT 1 FROM tmp_TaskListData x WHERE x.ActivityRecipientTypeName = 'Patient') THEN
        UPDATE tmp_TaskListData x JOIN Patient p ON p.PatientId = x.ActivityRecipientId
        SET x.FirstName = p.FirstName, x.LastName = p.LastName, x.PatientHospitalNumber = p.PatientHospitalNumber
        WHERE x.ActivityRecipientTypeName = 'Patient';
    END IF;
    SELECT x.* FROM tmp_TaskListData x ORDER BY x.DateRequested DESC;
    DROP TEMPORARY TABLE IF EXISTS tmp_TaskListData;
END$$

-- Trusts and roles for the iPad's user list (users come from the Lucene user index).
CREATE OR REPLACE PROCEDURE p_getUserlist()
BEGIN
    SELECT t.TrustId AS TRUSTID, t.TrustName AS TRUSTNAME, t.AddressLine1 AS ADDRESSLINE1, t.AddressLine2 AS ADDRESSLINE2,
           t.AddressLine3 AS ADDRESSLINE3, t.AddressPostcode
    FROM Trust t WHERE t.IsDeleted = FALSE AND t.IsActive = TRUE ORDER BY t.TrustName;
    SELECT r.RoleShortcode AS RoleShortCode, r.RoleId FROM Role r;
END$$

-- Nurse managers (role NM).
CREATE OR REPLACE PROCEDURE p_GetNMList()
BEGIN
    SELECT u.UserId, u.FirstName, u.LastName, u.Username, u.MobileNumber
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId
    WHERE r.RoleShortcode = 'NM' AND u.IsDeleted = FALSE;
END$$

-- ANAs (role ANA).
CREATE OR REPLACE PROCEDURE p_GetANAList()
BEGIN
    SELECT u.UserId, u.FirstName, u.LastName, u.Username, u.EmailAddress, u.MobileNumber
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId
    WHERE r.RoleShortcode = 'ANA' AND u.IsDeleted = FALSE;
END$$

-- An ANA's first and last name, as stored (encrypted).
CREATE OR REPLACE PROCEDURE p_GetANAByUserId(IN UserId CHAR(36))
BEGIN
    SELECT u.FirstName, u.LastName
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId
    WHERE u.UserId = UserId AND r.RoleShortcode = 'ANA';
END$$

-- HCPs (role HCP) with their town and job title.
CREATE OR REPLACE PROCEDURE p_GetHCPData()
BEGIN
    SELECT u.UserId AS HCPId, u.FirstName, u.LastName, u.AddressTown AS Location, j.JobTitleDescription AS Title
    FROM [User] u JOIN Role r ON r.RoleId = u.RoleId
    LEFT JOIN JobTitle j ON j.JobTitleId = u.JobTitleId
    WHERE r.RoleShortcode = 'HCP' AND u.IsDeleted = FALSE;
END$$

-- Trusts whose name or postcode contains the search key.
CREATE OR REPLACE PROCEDURE p_searchdata(IN searrchkey VARCHAR(200))
BEGIN
    SELECT t.TrustId AS trustid, t.TrustName AS trustname, t.AddressPostcode, t.AddressLine1, t.AddressLine2,
           t.AddressLine3, t.IsActive, t.IsSetup
    FROM Trust t
    WHERE t.IsDeleted = FALSE AND (t.TrustName LIKE CONCAT('%', COALESCE(searrchkey, ''), '%')
       OR t.AddressPostcode LIKE CONCAT('%', COALESCE(searrchkey, ''), '%'))
    ORDER BY t.TrustName;
END$$

CREATE OR REPLACE PROCEDURE p_GetTrustdata()
BEGIN
    SELECT t.TrustId AS trustid, t.TrustName AS trustname, t.AddressPostcode, t.AddressLine1, t.AddressLine2,
           t.AddressLine3, t.IsActive, t.IsSetup
    FROM Trust t WHERE t.IsDeleted = FALSE ORDER BY t.TrustName;
END$$

-- Patients for the iPad's recipient search (of one patient type, or all), then the master and user
-- change-log ids.
CREATE OR REPLACE PROCEDURE p_searchPatient(IN patienttypeid CHAR(36))
BEGIN
    SELECT p.PatientId, p.FirstName, p.LastName, p.EmailAddress, p.PatientTypeId, p.Gender, p.AdultPaediatric,
           p.AddressPostcode, p.PatientHospitalNumber, p.AddressLine1, p.AddressLine2, p.AddressLine3, p.DateOfBirth,
           p.ContactNumber, p.MobileNumber, p.TrustId AS Trustid, p.IsNewNhsNumberSupported
    FROM Patient p
    WHERE patienttypeid IS NULL OR p.PatientTypeId = patienttypeid;
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'USER';
END$$

-- A patient's products of one product type (shortcode, e.g. FEED).
CREATE OR REPLACE PROCEDURE p_GetPatientFeed(IN PatientId CHAR(36), IN ProdType VARCHAR(50))
BEGIN
    SELECT pp.PatientProductId, pp.ProductId, pr.ProductDescription, pp.FeedVolumePer24Hours, pp.FeedVolumeInformation
    FROM PatientProduct pp JOIN Product pr ON pr.ProductId = pp.ProductId
    JOIN ProductType pt ON pt.ProductTypeId = pr.ProductTypeId
    WHERE pp.PatientId = PatientId AND pt.ProductTypeShortcode = ProdType;
END$$

-- Regions (countries) for regional holidays.
CREATE OR REPLACE PROCEDURE p_GetRegiondata()
BEGIN
    SELECT c.CountryId, c.CountryDescription FROM Country c ORDER BY c.CountryDescription;
END$$

DELIMITER ;

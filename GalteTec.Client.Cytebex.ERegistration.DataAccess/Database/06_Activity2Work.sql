-- ANA activities (EREGDataProvider): saving from the iPad and the web, managed activities with tasks
-- and timings, out-of-hours calls, HCP training requests, form associations, tube-feeding data and
-- the activity and task lists. Recipients are read from [User] (HCP / ANA Administration), Trust
-- (+ Contract) and Patient (+ PatientReferral) by the recipient type's name.

CREATE TABLE Activity (
    ActivityId CHAR(36) NOT NULL PRIMARY KEY,
    DateRequested DATETIME NOT NULL,
    DateRequiredBy DATETIME NULL,
    Requestor VARCHAR(500) NULL,
    RequestorPosition VARCHAR(500) NULL,
    RequestorId CHAR(36) NULL,
    RequestorTrustId CHAR(36) NULL,
    ReceivingANAId CHAR(36) NULL,
    PreReceivingANAId CHAR(36) NULL,
    ActivitySourceId CHAR(36) NULL,
    ActivityRecipientTypeId CHAR(36) NULL,
    ActivityRecipientId CHAR(36) NULL,
    ActivityRecipientName VARCHAR(500) NULL,
    ActivityTypeId CHAR(36) NULL,
    ActivityStatusId CHAR(36) NULL,
    PreActivityStatusId CHAR(36) NULL,
    ActivityLocationId CHAR(36) NULL,
    ActivityReferralId CHAR(36) NULL,
    IsActivityKPIRelated BOOLEAN NOT NULL DEFAULT FALSE,
    IsWithinKPITimeFrame BOOLEAN NOT NULL DEFAULT FALSE,
    KPIReason VARCHAR(500) NULL,
    DateAcknowledged DATETIME NULL,
    DateVisitBooked DATETIME NULL,
    DateVisitTimings TIME NULL,
    TravelTime TIME NULL,
    TotalVisitTime TIME NULL,
    DateVisitCompleted DATETIME NULL,
    IsHospitalReferralPrevented BOOLEAN NOT NULL DEFAULT FALSE,
    IsVisitWithin30daysOfDischarge BOOLEAN NOT NULL DEFAULT FALSE,
    DidNotAttend BOOLEAN NOT NULL DEFAULT FALSE,
    IsAFridayVisit BOOLEAN NOT NULL DEFAULT FALSE,
    IsWeekendOrBankHolidayVisit BOOLEAN NOT NULL DEFAULT FALSE,
    IsCancelled BOOLEAN NOT NULL DEFAULT FALSE,
    CancellationBy CHAR(36) NULL,
    CancellationReason TEXT NULL,
    StatusCancellationBy CHAR(36) NULL,
    NMReason TEXT NULL,
    IsActivityAssigned BOOLEAN NOT NULL DEFAULT FALSE,
    IsOutofOffice BOOLEAN NOT NULL DEFAULT FALSE,
    LocationDetails TEXT NULL,
    LocationOtherText TEXT NULL,
    AdditionalInfo TEXT NULL,
    IsRequestorHCPCytebex BOOLEAN NOT NULL DEFAULT FALSE,
    IsRecipientHCPCytebex BOOLEAN NOT NULL DEFAULT FALSE,
    RequestorHCPTrustId CHAR(36) NULL,
    RecipientHCPTrustId CHAR(36) NULL,
    ActivityTaskIds TEXT NULL,
    FollowupOutcomeId CHAR(36) NULL,
    FollowupActivity TEXT NULL,
    FollowupDate DATETIME NULL,
    FollowupOutcomeOtherText TEXT NULL,
    FollowOutcomeOther TEXT NULL,
    FormPath TEXT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- Tasks done in an activity with their timings (p_SaveActivityTimings).
CREATE TABLE ActivityTaskTiming (
    ActivityId CHAR(36) NOT NULL,
    ActivityTaskId CHAR(36) NOT NULL,
    IsInclude BOOLEAN NOT NULL DEFAULT FALSE,
    ActivityTaskTimings TIME NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    PRIMARY KEY (ActivityId, ActivityTaskId)
);

-- The out-of-hours call details of an activity.
CREATE TABLE ActivityOutOfHours (
    ActivityOutOfHoursId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityId CHAR(36) NOT NULL,
    DateOfDischarge VARCHAR(50) NULL,
    JAMCallTimings TIME NULL,
    ANACallStartTime TIME NULL,
    ANACallEndTime TIME NULL,
    NatureOfProblemId CHAR(36) NULL,
    ReasonForProblemId CHAR(36) NULL,
    OtherProblemText TEXT NULL,
    PhoneCallOutcomeId CHAR(36) NULL,
    PhoneCallOutcomeOtherText TEXT NULL,
    OutComeDetail TEXT NULL,
    GastrostomyTubeForPatient BOOLEAN NULL,
    DateTubeInserted VARCHAR(50) NULL,
    RedFlagAdvice TEXT NULL,
    FollowUpBy VARCHAR(500) NULL,
    FollowupOutcomeId CHAR(36) NULL,
    AdvisedBy VARCHAR(500) NULL,
    AdvisedByOtherText TEXT NULL,
    TrustId CHAR(36) NULL,
    DateOfCallFromJAMCoordinator DATETIME NULL,
    DateOfANACallToPatient DATETIME NULL,
    Priority VARCHAR(100) NULL,
    PathName TEXT NULL
);

-- The training details of an HCP training request activity.
CREATE TABLE HCPTrainingRequest (
    ActivityId CHAR(36) NOT NULL PRIMARY KEY,
    TrainingType CHAR(36) NULL,
    IsExistingPatient BOOLEAN NOT NULL DEFAULT FALSE,
    IsThisPersonToBeTrained BOOLEAN NOT NULL DEFAULT FALSE,
    IsThisTrainingLocation BOOLEAN NOT NULL DEFAULT FALSE,
    TrainingRequirements TEXT NULL,
    PersonToBeTrained TEXT NULL,
    TrainingLocation TEXT NULL,
    IsSendSMS BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL
);

-- Forms of the form pack filled in for an activity.
CREATE TABLE FormAssociation (
    FormAssociationId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityId CHAR(36) NOT NULL,
    FormId CHAR(36) NOT NULL,
    FormPath TEXT NULL,
    NoOfAttendees INT NULL,
    ReplacementType VARCHAR(200) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- Tube-feeding training form data of an activity.
CREATE TABLE ActivityTubeFeed (
    ActivityId CHAR(36) NOT NULL PRIMARY KEY,
    TubeFeed VARCHAR(500) NULL,
    Size VARCHAR(100) NULL,
    Manufacturer VARCHAR(500) NULL,
    Site VARCHAR(500) NULL,
    DateInserted DATETIME NULL
);

-- Contact preferences: whether an HCP may view the task list; an ANA's alerts and covering ANA.
CREATE TABLE HCPPreference (
    HCPId CHAR(36) NOT NULL PRIMARY KEY,
    HasViewAccess BOOLEAN NOT NULL DEFAULT FALSE,
    ModifiedBy CHAR(36) NULL,
    DateModified DATETIME NOT NULL
);
CREATE TABLE ANAPreference (
    ANAId CHAR(36) NOT NULL PRIMARY KEY,
    MappingANAId CHAR(36) NULL,
    IsReceiveAlerts BOOLEAN NOT NULL DEFAULT FALSE,
    ModifiedBy CHAR(36) NULL,
    DateModified DATETIME NOT NULL
);

DELIMITER $$

-- A new activity from the iPad: InsertSuccessful (41008), the new master change-log id, the activity id.
CREATE OR REPLACE PROCEDURE p_ActivitySave(IN daterequested DATETIME, IN requestor VARCHAR(500),
    IN requestorposition VARCHAR(500), IN requestorid CHAR(36), IN requestortrustid CHAR(36),
    IN receivinganaid CHAR(36), IN activitysourceid CHAR(36), IN activityrecipienttypeid CHAR(36),
    IN activityrecipientid CHAR(36), IN activitytypeid CHAR(36), IN iskpirelated VARCHAR(10),
    IN iswithinkpitimeframe VARCHAR(10), IN kpireason VARCHAR(500), IN datevistbooked DATETIME,
    IN datevisittimings TIME, IN traveltime TIME, IN activitylocationid CHAR(36), IN activitystatusid CHAR(36),
    IN ishospitalreferralprevented VARCHAR(10), IN isvisitwithin30daysofdischarge VARCHAR(10),
    IN didnotattend VARCHAR(10), IN isafridayvisit VARCHAR(10), IN isweekendorbankholidayvisit VARCHAR(10),
    IN iscancelled VARCHAR(10), IN daterequiredby DATETIME, IN datevisitcompleted DATETIME,
    IN activityreferralid CHAR(36), IN isactivityassigned VARCHAR(10), IN createdby CHAR(36),
    IN isoutofoffice VARCHAR(10), IN locationdetails VARCHAR(1000), IN additionalinfo VARCHAR(4000),
    IN isrequestinghcpabbott VARCHAR(10), IN isrecipienthcpabbott VARCHAR(10), IN requestinghcptrustid CHAR(36),
    IN recipienthcptrustid CHAR(36), IN activityrecipientname VARCHAR(500), IN activitytaskids VARCHAR(4000))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO Activity (ActivityId, DateRequested, DateRequiredBy, Requestor, RequestorPosition, RequestorId,
        RequestorTrustId, ReceivingANAId, ActivitySourceId, ActivityRecipientTypeId, ActivityRecipientId,
        ActivityRecipientName, ActivityTypeId, ActivityStatusId, ActivityLocationId, ActivityReferralId,
        IsActivityKPIRelated, IsWithinKPITimeFrame, KPIReason, DateVisitBooked, DateVisitTimings, TravelTime,
        DateVisitCompleted, IsHospitalReferralPrevented, IsVisitWithin30daysOfDischarge, DidNotAttend, IsAFridayVisit,
        IsWeekendOrBankHolidayVisit, IsCancelled, IsActivityAssigned, IsOutofOffice, LocationDetails, AdditionalInfo,
        IsRequestorHCPCytebex, IsRecipientHCPCytebex, RequestorHCPTrustId, RecipientHCPTrustId, ActivityTaskIds,
        CreatedBy, ModifiedBy, DateCreated, DateModified)
    VALUES (id, daterequested, daterequiredby, requestor, requestorposition, requestorid, requestortrustid,
        receivinganaid, activitysourceid, activityrecipienttypeid, activityrecipientid, activityrecipientname,
        activitytypeid, activitystatusid, activitylocationid, activityreferralid,
        IFNULL(fn_IsTrue(iskpirelated), FALSE), IFNULL(fn_IsTrue(iswithinkpitimeframe), FALSE), kpireason,
        datevistbooked, datevisittimings, traveltime, datevisitcompleted,
        IFNULL(fn_IsTrue(ishospitalreferralprevented), FALSE), IFNULL(fn_IsTrue(isvisitwithin30daysofdischarge), FALSE),
        IFNULL(fn_IsTrue(didnotattend), FALSE), IFNULL(fn_IsTrue(isafridayvisit), FALSE),
        IFNULL(fn_IsTrue(isweekendorbankholidayvisit), FALSE), IFNULL(fn_IsTrue(iscancelled), FALSE),
        IFNULL(fn_IsTrue(isactivityassigned), FALSE), IFNULL(fn_IsTrue(isoutofoffice), FALSE), locationdetails,
        additionalinfo, IFNULL(fn_IsTrue(isrequestinghcpabbott), FALSE), IFNULL(fn_IsTrue(isrecipienthcpabbott), FALSE),
        requestinghcptrustid, recipienthcptrustid, activitytaskids, createdby, createdby, NOW(), NOW());
    UPDATE DataChangeLog d SET d.Id = d.Id + 1 WHERE d.LogType = 'MASTER';
    SELECT 41008 AS ResponseCode;
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT id AS ActivityId;
END$$

-- Updates a managed activity: SuccessfullySubmitted (41002) and the new master change-log id; an
-- activity that is gone gives DataConflictOccuredPleaseTryAgain (40005) alone. The previous status
-- and receiving ANA are kept when they change.
CREATE OR REPLACE PROCEDURE p_SaveManagedActivity(IN activityid CHAR(36), IN receivinganaid CHAR(36),
    IN iskpirealated VARCHAR(10), IN iskpiwithintimeframe VARCHAR(10), IN kpireason VARCHAR(500),
    IN activityrefferalid CHAR(36), IN activitylocationid CHAR(36), IN activitystatusid CHAR(36),
    IN ishospitalprevented VARCHAR(10), IN isdischargevisit VARCHAR(10), IN didnotattend VARCHAR(10),
    IN isafridayvisit VARCHAR(10), IN isweekendorbankholidayvisit VARCHAR(10), IN iscancelled VARCHAR(10),
    IN daterequiredby DATETIME, IN dateacknowledged DATETIME, IN datevisitbooked DATETIME, IN datevisittimings TIME,
    IN traveltime TIME, IN datevisitvompleted DATETIME, IN cancellationreason VARCHAR(1000), IN cancelaltionby CHAR(36),
    IN statuscancellationby CHAR(36), IN totalvisittime TIME, IN followupoutcomeother VARCHAR(1000),
    IN followupactivity VARCHAR(1000), IN followupoutcome CHAR(36), IN followupdate DATETIME, IN nmreason VARCHAR(1000),
    IN locationothertext VARCHAR(1000), IN additionalinfo VARCHAR(4000), IN locationdetails VARCHAR(1000),
    IN followoutcomeother VARCHAR(1000))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Activity a WHERE a.ActivityId = activityid AND a.IsDeleted = FALSE) THEN
        SELECT 40005 AS ResponseCode;
    ELSE
        UPDATE Activity a SET
            a.PreReceivingANAId = CASE WHEN a.ReceivingANAId <> receivinganaid THEN a.ReceivingANAId ELSE a.PreReceivingANAId END,
            a.PreActivityStatusId = CASE WHEN activitystatusid IS NOT NULL AND a.ActivityStatusId <> activitystatusid
                                         THEN a.ActivityStatusId ELSE a.PreActivityStatusId END,
            a.ReceivingANAId = receivinganaid,
            a.IsActivityKPIRelated = IFNULL(fn_IsTrue(iskpirealated), FALSE),
            a.IsWithinKPITimeFrame = IFNULL(fn_IsTrue(iskpiwithintimeframe), FALSE),
            a.KPIReason = kpireason,
            a.ActivityReferralId = activityrefferalid,
            a.ActivityLocationId = activitylocationid,
            a.ActivityStatusId = COALESCE(activitystatusid, a.ActivityStatusId),
            a.IsHospitalReferralPrevented = IFNULL(fn_IsTrue(ishospitalprevented), FALSE),
            a.IsVisitWithin30daysOfDischarge = IFNULL(fn_IsTrue(isdischargevisit), FALSE),
            a.DidNotAttend = IFNULL(fn_IsTrue(didnotattend), FALSE),
            a.IsAFridayVisit = IFNULL(fn_IsTrue(isafridayvisit), FALSE),
            a.IsWeekendOrBankHolidayVisit = IFNULL(fn_IsTrue(isweekendorbankholidayvisit), FALSE),
            a.IsCancelled = IFNULL(fn_IsTrue(iscancelled), FALSE),
            a.DateRequiredBy = COALESCE(daterequiredby, a.DateRequiredBy),
            a.DateAcknowledged = dateacknowledged,
            a.DateVisitBooked = datevisitbooked,
            a.DateVisitTimings = datevisittimings,
            a.TravelTime = traveltime,
            a.DateVisitCompleted = datevisitvompleted,
            a.CancellationReason = cancellationreason,
            a.CancellationBy = cancelaltionby,
            a.StatusCancellationBy = statuscancellationby,
            a.TotalVisitTime = totalvisittime,
            a.FollowupOutcomeOtherText = followupoutcomeother,
            a.FollowupActivity = followupactivity,
            a.FollowupOutcomeId = followupoutcome,
            a.FollowupDate = followupdate,
            a.NMReason = nmreason,
            a.LocationOtherText = locationothertext,
            a.AdditionalInfo = additionalinfo,
            a.LocationDetails = locationdetails,
            a.FollowOutcomeOther = followoutcomeother,
            a.DateModified = NOW()
        WHERE a.ActivityId = activityid;
        UPDATE DataChangeLog d SET d.Id = d.Id + 1 WHERE d.LogType = 'MASTER';
        SELECT 41002 AS ResponseCode;
        SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteActivityTasklist(IN ActivityId CHAR(36))
BEGIN
    DELETE FROM ActivityTaskTiming WHERE ActivityTaskTiming.ActivityId = ActivityId;
END$$

CREATE OR REPLACE PROCEDURE p_SaveActivityTimings(IN ActivityId CHAR(36), IN ActivityTaskId CHAR(36),
    IN IsInclude VARCHAR(10), IN ActivityTaskTimings TIME, IN IsActive VARCHAR(10))
BEGIN
    INSERT INTO ActivityTaskTiming (ActivityId, ActivityTaskId, IsInclude, ActivityTaskTimings, IsActive)
    VALUES (ActivityId, ActivityTaskId, IFNULL(fn_IsTrue(IsInclude), FALSE), ActivityTaskTimings,
            IFNULL(fn_IsTrue(IsActive), TRUE))
    ON DUPLICATE KEY UPDATE IsInclude = VALUES(IsInclude), ActivityTaskTimings = VALUES(ActivityTaskTimings),
        IsActive = VALUES(IsActive);
END$$

-- One activity for the manage page: the activity, its recipient, the tasks of its type, its task
-- timings, follow-up (two sets), training request and patient referral.
CREATE OR REPLACE PROCEDURE p_GetActivityData(IN activityid CHAR(36))
BEGIN
    DECLARE recipienttype VARCHAR(200);
    SELECT r.ActivityRecipientTypeName INTO recipienttype
    FROM Activity a JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
    WHERE a.ActivityId = activityid;

    SELECT a.ActivityRecipientId, a.ActivityId AS activityid, a.ActivitySourceId, s.ActivitySourceName,
           a.ActivityRecipientTypeId, r.ActivityRecipientTypeName, a.ActivityTypeId, t.ActivityTypeName,
           a.ActivityStatusId, st.ActivityStatusName, a.DateRequested, a.DateRequiredBy, a.IsActivityKPIRelated,
           a.IsWithinKPITimeFrame, a.ReceivingANAId, ana.FirstName AS ANAFirstname, ana.LastName AS ANALastname,
           a.KPIReason, a.DateVisitBooked, a.DateAcknowledged, a.DateVisitTimings, a.TravelTime,
           a.IsHospitalReferralPrevented, a.IsVisitWithin30daysOfDischarge, a.DidNotAttend, a.IsAFridayVisit,
           a.IsWeekendOrBankHolidayVisit, a.IsCancelled, a.CancellationBy, a.CancellationReason, a.StatusCancellationBy,
           a.ActivityReferralId, a.ActivityLocationId, a.Requestor, a.RequestorPosition, a.RequestorId,
           a.RequestorTrustId AS Requestortrustid, a.TotalVisitTime, a.FormPath, a.DateVisitCompleted AS DateVistiCompleted,
           a.CreatedBy, a.NMReason, a.LocationOtherText, a.LocationDetails, a.AdditionalInfo, a.ActivityTaskIds
    FROM Activity a
    LEFT JOIN ActivitySource s ON s.ActivitySourceId = a.ActivitySourceId
    LEFT JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
    LEFT JOIN ActivityType t ON t.ActivityTypeId = a.ActivityTypeId
    LEFT JOIN ActivityStatus st ON st.ActivityStatusId = a.ActivityStatusId
    LEFT JOIN [User] ana ON ana.UserId = a.ReceivingANAId
    WHERE a.ActivityId = activityid AND a.IsDeleted = FALSE;

    IF recipienttype = 'Patient' THEN
        SELECT p.AddressLine1 AS addressline1, p.AddressLine2 AS addressline2, p.AddressLine3 AS addressline3,
               p.FirstName AS firstname, NULL AS ContractName, p.AddressPostcode AS postcode, p.DateOfBirth AS dob,
               NULL AS JobTitleDescription, p.LastName AS lastname, a.ActivityRecipientName AS ActivityRecipientname
        FROM Activity a JOIN Patient p ON p.PatientId = a.ActivityRecipientId
        WHERE a.ActivityId = activityid;
    ELSEIF recipienttype = 'Trust' THEN
        SELECT t.AddressLine1 AS addressline1, t.AddressLine2 AS addressline2, t.AddressLine3 AS addressline3,
               t.TrustName AS firstname, c.ContractName, t.AddressPostcode AS postcode, NULL AS dob,
               NULL AS JobTitleDescription, NULL AS lastname, a.ActivityRecipientName AS ActivityRecipientname
        FROM Activity a JOIN Trust t ON t.TrustId = a.ActivityRecipientId
        LEFT JOIN Contract c ON c.ContractId = t.ContractId
        WHERE a.ActivityId = activityid;
    ELSE
        SELECT u.AddressLine1 AS addressline1, u.AddressLine2 AS addressline2, u.AddressLine3 AS addressline3,
               u.FirstName AS firstname, NULL AS ContractName, u.AddressPostcode AS postcode, NULL AS dob,
               j.JobTitleDescription, u.LastName AS lastname, a.ActivityRecipientName AS ActivityRecipientname
        FROM Activity a LEFT JOIN [User] u ON u.UserId = a.ActivityRecipientId
        LEFT JOIN JobTitle j ON j.JobTitleId = u.JobTitleId
        WHERE a.ActivityId = activityid;
    END IF;

    SELECT k.ActivityTasksId, k.ActivityTasksName, k.IsFavourite
    FROM Activity a JOIN ActivityTasks k ON k.ActivityTypeId = a.ActivityTypeId
    WHERE a.ActivityId = activityid AND k.IsDeleted = FALSE
    ORDER BY k.ActivityTasksName;

    SELECT tt.ActivityId, tt.ActivityTaskId, tt.ActivityTaskTimings, tt.IsInclude, k.ActivityTasksName
    FROM ActivityTaskTiming tt JOIN ActivityTasks k ON k.ActivityTasksId = tt.ActivityTaskId
    WHERE tt.ActivityId = activityid
    ORDER BY k.ActivityTasksName;

    SELECT a.FollowupActivity AS followupactivity, DATE_FORMAT(a.FollowupDate, '%d/%m/%Y %H:%i') AS formattedfollowupdate,
           a.FollowupOutcomeOtherText AS Followoutcomeother, f.FollowupOutcomeName
    FROM Activity a LEFT JOIN FollowupOutcome f ON f.FollowupOutcomeId = a.FollowupOutcomeId
    WHERE a.ActivityId = activityid AND a.FollowupOutcomeId IS NOT NULL;

    SELECT a.FollowOutcomeOther AS FollowupOutcomeOther
    FROM Activity a WHERE a.ActivityId = activityid AND a.FollowOutcomeOther IS NOT NULL;

    SELECT fn_Bool(h.IsExistingPatient = FALSE) AS iscreatereferral, rt.TrustName AS RequestorHCPTrust,
           h.IsThisTrainingLocation, h.TrainingLocation, h.IsThisPersonToBeTrained, h.PersonToBeTrained,
           h.TrainingRequirements
    FROM HCPTrainingRequest h JOIN Activity a ON a.ActivityId = h.ActivityId
    LEFT JOIN Trust rt ON rt.TrustId = a.RequestorHCPTrustId
    WHERE h.ActivityId = activityid;

    IF recipienttype = 'Patient' THEN
        SELECT pr.FeedProductName, pr.FeedProductList, pr.FeedVolume24Hrs, pr.FeedRate24Hrs, pr.EnteralFeedingTubeOption,
               pr.EnteralFeedingTubeActivity, pr.EnteralFeedingTube, pr.TubeType, pr.TubeManufacturer, pr.TubeSize,
               pr.TubeSite, pr.DateInserted, pr.DateToBeInserted, pr.TypeOfWater, pr.GravityFeeding, pr.BolusFeeding,
               pr.PumpFeeding, pr.GravityBolusTrainingRequired, pr.PumpTrainingRequired, pr.TubeCareTrainingRequired,
               pr.NPSARedFlagAdviceRequired, pr.StomaSiteCheck, pr.TubeCheck, pr.ReviewVisit, pr.TroubleShootVisit,
               pr.TroubleShootVisitFor, pr.DeviceChange, pr.FirstTubeChange, pr.NewTubeType, pr.NewTubeManufacturer,
               pr.NewTubeSize, pr.DateChangeRequired, pr.OtherCauseForPatientVisit, a.DateRequiredBy, pr.ReasonForReferral
        FROM PatientReferral pr JOIN Activity a ON a.ActivityId = pr.ActivityId WHERE pr.ActivityId = activityid;
    ELSE
        SELECT NULL AS FeedProductName WHERE FALSE;
    END IF;
END$$

-- The activity's creator, read as createdbyId (EREGDataProvider) and as the e-mail notification
-- recipient (UserDataProvider.GetEMailNotificationRecipientForActivity).
CREATE OR REPLACE PROCEDURE p_GetCreatedByIdForAnActivity(IN activityid CHAR(36))
BEGIN
    SELECT a.CreatedBy AS createdbyId, a.CreatedBy AS EMailNotificationRecipientForActivity FROM Activity a WHERE a.ActivityId = activityid;
END$$

CREATE OR REPLACE PROCEDURE p_GetPreStatusIdForAnActivity(IN activityid CHAR(36))
BEGIN
    SELECT a.PreActivityStatusId FROM Activity a WHERE a.ActivityId = activityid;
END$$

CREATE OR REPLACE PROCEDURE p_GetPreReceivingAnaIdForAnActivity(IN activityid CHAR(36))
BEGIN
    SELECT a.PreReceivingANAId AS PreReceivingAnaIdForAnActivity FROM Activity a WHERE a.ActivityId = activityid;
END$$

-- Reallocates an activity to another ANA: result 1, or 0 when there is no such activity.
CREATE OR REPLACE PROCEDURE p_UpdateRecevingANA(IN activityid CHAR(36), IN receivinganaid CHAR(36))
BEGIN
    UPDATE Activity a SET a.PreReceivingANAId = a.ReceivingANAId, a.ReceivingANAId = receivinganaid,
        a.DateModified = NOW()
    WHERE a.ActivityId = activityid AND a.IsDeleted = FALSE;
    SELECT CASE WHEN ROW_COUNT() > 0 THEN '1' ELSE '0' END AS result;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteActivity(IN ActivityId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE Activity a SET a.IsDeleted = TRUE, a.ModifiedBy = UserId, a.DateModified = NOW()
    WHERE a.ActivityId = ActivityId;
END$$

-- The activity when it was changed after the device's last sync (no row: no conflict).
CREATE OR REPLACE PROCEDURE p_CheckSyncActivity(IN activityid CHAR(36), IN syncdatetime DATETIME)
BEGIN
    SELECT a.ActivityId, a.DateModified FROM Activity a
    WHERE a.ActivityId = activityid AND a.DateModified > syncdatetime;
END$$

-- The length of the ANA's out-of-hours call and the time from the coordinator's call to it.
CREATE OR REPLACE PROCEDURE p_GetCallTimeDiff(IN activityid CHAR(36))
BEGIN
    SELECT o.ActivityId, TIMEDIFF(o.ANACallEndTime, o.ANACallStartTime) AS CallTimeDiff,
           TIMESTAMPDIFF(MINUTE, o.DateOfCallFromJAMCoordinator, o.DateOfANACallToPatient) AS ResponseTimeMinutes
    FROM ActivityOutOfHours o WHERE o.ActivityId = activityid;
END$$

-- Out-of-hours activities still open (neither completed nor cancelled).
CREATE OR REPLACE PROCEDURE p_CheckOOHActivity()
BEGIN
    SELECT a.ActivityId, a.DateRequested, a.ReceivingANAId, st.ActivityStatusName
    FROM ActivityOutOfHours o JOIN Activity a ON a.ActivityId = o.ActivityId
    LEFT JOIN ActivityStatus st ON st.ActivityStatusId = a.ActivityStatusId
    WHERE a.IsDeleted = FALSE AND a.IsCancelled = FALSE
      AND COALESCE(st.ActivityStatusName, '') NOT IN ('Completed', 'Cancelled')
    ORDER BY a.DateRequested;
END$$

-- The lists of the out-of-hours page.
CREATE OR REPLACE PROCEDURE p_OutofHoursInitialData()
BEGIN
    SELECT n.NatureOfProblemId, n.NatureOfProblemName FROM NatureOfProblem n ORDER BY n.NatureOfProblemName;
    SELECT r.ReasonForProblemId, r.Reason, r.NatureOfProblemId FROM ReasonForProblem r ORDER BY r.Reason;
    SELECT p.PhoneCallOutcomeId, p.PhoneCallOutcomeName AS PhoneCallOutcome FROM PhoneCallOutcome p
    ORDER BY p.PhoneCallOutcomeName;
    SELECT f.FollowupOutcomeId, f.FollowupOutcomeName AS FollowupOutcome FROM FollowupOutcome f
    ORDER BY f.FollowupOutcomeName;
    SELECT p.PriorityId, p.PriorityName FROM FormPriority p ORDER BY p.PriorityName;
END$$

-- A new out-of-hours call (an activity for the patient, else the trust): Success (10000), the new
-- master change-log id, the activity id.
CREATE OR REPLACE PROCEDURE p_SaveOutofHoursActivity(IN daterequested DATETIME, IN actvitysourceid CHAR(36),
    IN activitytypeid CHAR(36), IN activityrecipientid CHAR(36), IN dateofdischarge VARCHAR(50),
    IN jamcalltimings TIME, IN anacallstarttime TIME, IN anacallendtime TIME, IN reasonforproblemid CHAR(36),
    IN otherproblemtext VARCHAR(1000), IN phonecalloutcomeid CHAR(36), IN outcomedetail VARCHAR(4000),
    IN gastrostomytubeforpatient VARCHAR(10), IN datetubeinserted VARCHAR(50), IN redflagadvice VARCHAR(4000),
    IN receivinganaid CHAR(36), IN followupby VARCHAR(500), IN ishospitalreferralprevented VARCHAR(10),
    IN isvisitwithin30daysofdischarge VARCHAR(10), IN isweekendorbankholidayvisit VARCHAR(10),
    IN natureofproblemid CHAR(36), IN followupoutcome CHAR(36), IN advisedby VARCHAR(500), IN createdby CHAR(36),
    IN pathname VARCHAR(1000), IN trustid CHAR(36), IN dateofcallfromjamcoordinator DATETIME,
    IN dateofanacalltopatient DATETIME, IN daterequiredby DATETIME, IN advisedbyext VARCHAR(1000),
    IN phonecalloutcomeothertext VARCHAR(1000), IN isoutofoffice VARCHAR(10), IN priority VARCHAR(100),
    IN requestor VARCHAR(500), IN requestorposition VARCHAR(500), IN requestorid CHAR(36), IN requestortrustid CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO Activity (ActivityId, DateRequested, DateRequiredBy, Requestor, RequestorPosition, RequestorId,
        RequestorTrustId, ReceivingANAId, ActivitySourceId, ActivityRecipientTypeId, ActivityRecipientId, ActivityTypeId,
        ActivityStatusId, IsHospitalReferralPrevented, IsVisitWithin30daysOfDischarge, IsWeekendOrBankHolidayVisit,
        IsOutofOffice, FollowupOutcomeId, CreatedBy, ModifiedBy, DateCreated, DateModified)
    SELECT id, COALESCE(daterequested, NOW()), daterequiredby, requestor, requestorposition, requestorid,
        requestortrustid, receivinganaid, actvitysourceid,
        (SELECT r.ActivityRecipientTypeId FROM ActivityRecipientType r
         WHERE r.ActivityRecipientTypeName = CASE WHEN activityrecipientid IS NULL THEN 'Trust' ELSE 'Patient' END),
        COALESCE(activityrecipientid, trustid),
        COALESCE(activitytypeid, (SELECT t.ActivityTypeId FROM ActivityType t WHERE t.ActivityTypeName = 'Out of Hours Call')),
        (SELECT st.ActivityStatusId FROM ActivityStatus st WHERE st.ActivityStatusName = 'Requested'),
        IFNULL(fn_IsTrue(ishospitalreferralprevented), FALSE), IFNULL(fn_IsTrue(isvisitwithin30daysofdischarge), FALSE),
        IFNULL(fn_IsTrue(isweekendorbankholidayvisit), FALSE), IFNULL(fn_IsTrue(isoutofoffice), FALSE), followupoutcome,
        createdby, createdby, NOW(), NOW();
    INSERT INTO ActivityOutOfHours (ActivityOutOfHoursId, ActivityId, DateOfDischarge, JAMCallTimings, ANACallStartTime,
        ANACallEndTime, NatureOfProblemId, ReasonForProblemId, OtherProblemText, PhoneCallOutcomeId,
        PhoneCallOutcomeOtherText, OutComeDetail, GastrostomyTubeForPatient, DateTubeInserted, RedFlagAdvice, FollowUpBy,
        FollowupOutcomeId, AdvisedBy, AdvisedByOtherText, TrustId, DateOfCallFromJAMCoordinator, DateOfANACallToPatient,
        Priority, PathName)
    VALUES (UUID(), id, dateofdischarge, jamcalltimings, anacallstarttime, anacallendtime, natureofproblemid,
        reasonforproblemid, otherproblemtext, phonecalloutcomeid, phonecalloutcomeothertext, outcomedetail,
        fn_IsTrue(gastrostomytubeforpatient), datetubeinserted, redflagadvice, followupby, followupoutcome, advisedby,
        advisedbyext, trustid, dateofcallfromjamcoordinator, dateofanacalltopatient, priority, pathname);
    UPDATE DataChangeLog d SET d.Id = d.Id + 1 WHERE d.LogType = 'MASTER';
    SELECT 10000 AS ResponseCode;
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT id AS ActivityId;
END$$

-- A new HCP training request (an activity for an HCP): Success (10000), the master and user
-- change-log ids, the activity id.
CREATE OR REPLACE PROCEDURE p_SaveHCPTrainingRequest(IN daterequested DATETIME, IN requestor VARCHAR(500),
    IN requestorposition VARCHAR(500), IN requestorid CHAR(36), IN requestortrustid CHAR(36), IN receivinganaid CHAR(36),
    IN actvitysourceid CHAR(36), IN activityrecipientid CHAR(36), IN activitytypeid CHAR(36), IN daterequiredby DATETIME,
    IN trainingtype CHAR(36), IN createdby CHAR(36), IN additionalinfo VARCHAR(4000), IN kpireason VARCHAR(500),
    IN issendsms VARCHAR(10), IN isexistingpatient VARCHAR(10), IN isthispersontobetrained VARCHAR(10),
    IN isthistraininglocation VARCHAR(10), IN trainingrequirements VARCHAR(4000), IN persontobetrained VARCHAR(1000),
    IN traininglocation VARCHAR(1000), IN isactivitykpirelated VARCHAR(10), IN iswithinkpitimeframe VARCHAR(10),
    IN isrequestinghcpabbott VARCHAR(10), IN requestinghcptrustid CHAR(36), IN isrecipienthcpabbott VARCHAR(10),
    IN recipienthcptrustid CHAR(36), IN activityrecipientname VARCHAR(500), IN activitytaskids VARCHAR(4000))
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    INSERT INTO Activity (ActivityId, DateRequested, DateRequiredBy, Requestor, RequestorPosition, RequestorId,
        RequestorTrustId, ReceivingANAId, ActivitySourceId, ActivityRecipientTypeId, ActivityRecipientId,
        ActivityRecipientName, ActivityTypeId, ActivityStatusId, IsActivityKPIRelated, IsWithinKPITimeFrame, KPIReason,
        AdditionalInfo, IsRequestorHCPCytebex, IsRecipientHCPCytebex, RequestorHCPTrustId, RecipientHCPTrustId,
        ActivityTaskIds, CreatedBy, ModifiedBy, DateCreated, DateModified)
    SELECT id, COALESCE(daterequested, NOW()), daterequiredby, requestor, requestorposition, requestorid,
        requestortrustid, receivinganaid, actvitysourceid,
        (SELECT r.ActivityRecipientTypeId FROM ActivityRecipientType r WHERE r.ActivityRecipientTypeName = 'HCP'),
        activityrecipientid, activityrecipientname, activitytypeid,
        (SELECT st.ActivityStatusId FROM ActivityStatus st WHERE st.ActivityStatusName = 'Requested'),
        IFNULL(fn_IsTrue(isactivitykpirelated), FALSE), IFNULL(fn_IsTrue(iswithinkpitimeframe), FALSE), kpireason,
        additionalinfo, IFNULL(fn_IsTrue(isrequestinghcpabbott), FALSE), IFNULL(fn_IsTrue(isrecipienthcpabbott), FALSE),
        requestinghcptrustid, recipienthcptrustid, activitytaskids, createdby, createdby, NOW(), NOW();
    INSERT INTO HCPTrainingRequest (ActivityId, TrainingType, IsExistingPatient, IsThisPersonToBeTrained,
        IsThisTrainingLocation, TrainingRequirements, PersonToBeTrained, TrainingLocation, IsSendSMS, CreatedBy, DateCreated)
    VALUES (id, trainingtype, IFNULL(fn_IsTrue(isexistingpatient), FALSE), IFNULL(fn_IsTrue(isthispersontobetrained), FALSE),
        IFNULL(fn_IsTrue(isthistraininglocation), FALSE), trainingrequirements, persontobetrained, traininglocation,
        IFNULL(fn_IsTrue(issendsms), FALSE), createdby, NOW());
    UPDATE DataChangeLog d SET d.Id = d.Id + 1 WHERE d.LogType = 'MASTER';
    SELECT 10000 AS ResponseCode;
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'USER';
    SELECT id AS ActivityId;
END$$

-- The web's training request for an activity: saves the training details of the activity (creating
-- the activity when it is new) and gives Success (10000).
CREATE OR REPLACE PROCEDURE p_SaveHCPRequest(IN activityid CHAR(36), IN daterequested DATETIME,
    IN requestor VARCHAR(500), IN receivinganaid CHAR(36), IN recipienttypeid CHAR(36), IN activityrecipientid CHAR(36),
    IN trainingtype CHAR(36), IN isexistingpatient VARCHAR(10), IN isthispersontobetrained VARCHAR(10),
    IN isthistraininglocation VARCHAR(10), IN trainingrequirements VARCHAR(4000), IN persontobetrained VARCHAR(1000),
    IN traininglocation VARCHAR(1000), IN createdby CHAR(36))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Activity a WHERE a.ActivityId = activityid) THEN
        INSERT INTO Activity (ActivityId, DateRequested, Requestor, ReceivingANAId, ActivityRecipientTypeId,
            ActivityRecipientId, ActivityStatusId, CreatedBy, ModifiedBy, DateCreated, DateModified)
        SELECT activityid, daterequested, requestor, receivinganaid, recipienttypeid, activityrecipientid,
            (SELECT st.ActivityStatusId FROM ActivityStatus st WHERE st.ActivityStatusName = 'Requested'),
            createdby, createdby, NOW(), NOW();
    ELSE
        UPDATE Activity a SET a.Requestor = requestor, a.ReceivingANAId = receivinganaid,
            a.ActivityRecipientId = COALESCE(activityrecipientid, a.ActivityRecipientId), a.ModifiedBy = createdby,
            a.DateModified = NOW()
        WHERE a.ActivityId = activityid;
    END IF;
    INSERT INTO HCPTrainingRequest (ActivityId, TrainingType, IsExistingPatient, IsThisPersonToBeTrained,
        IsThisTrainingLocation, TrainingRequirements, PersonToBeTrained, TrainingLocation, CreatedBy, DateCreated)
    VALUES (activityid, trainingtype, IFNULL(fn_IsTrue(isexistingpatient), FALSE),
        IFNULL(fn_IsTrue(isthispersontobetrained), FALSE), IFNULL(fn_IsTrue(isthistraininglocation), FALSE),
        trainingrequirements, persontobetrained, traininglocation, createdby, NOW())
    ON DUPLICATE KEY UPDATE TrainingType = VALUES(TrainingType), IsExistingPatient = VALUES(IsExistingPatient),
        IsThisPersonToBeTrained = VALUES(IsThisPersonToBeTrained), IsThisTrainingLocation = VALUES(IsThisTrainingLocation),
        TrainingRequirements = VALUES(TrainingRequirements), PersonToBeTrained = VALUES(PersonToBeTrained),
        TrainingLocation = VALUES(TrainingLocation);
    SELECT 10000 AS ResponseCode;
END$$

-- Links a filled-in form to an activity (one per form and activity) and gives Success (10000).
CREATE OR REPLACE PROCEDURE p_saveformassociation(IN activityid CHAR(36), IN formid CHAR(36), IN formpath VARCHAR(1000),
    IN noofattendees INT, IN replacementtype VARCHAR(200))
BEGIN
    IF EXISTS (SELECT 1 FROM FormAssociation f WHERE f.ActivityId = activityid AND f.FormId = formid) THEN
        UPDATE FormAssociation f SET f.FormPath = COALESCE(formpath, f.FormPath),
            f.NoOfAttendees = COALESCE(noofattendees, f.NoOfAttendees),
            f.ReplacementType = COALESCE(replacementtype, f.ReplacementType), f.DateModified = NOW()
        WHERE f.ActivityId = activityid AND f.FormId = formid;
    ELSE
        INSERT INTO FormAssociation (FormAssociationId, ActivityId, FormId, FormPath, NoOfAttendees, ReplacementType,
                                     DateCreated, DateModified)
        VALUES (UUID(), activityid, formid, formpath, noofattendees, replacementtype, NOW(), NOW());
    END IF;
    UPDATE Activity a SET a.FormPath = COALESCE(formpath, a.FormPath) WHERE a.ActivityId = activityid;
    SELECT 10000 AS ResponseCode;
END$$

CREATE OR REPLACE PROCEDURE p_getformassociationdata(IN activityid CHAR(36))
BEGIN
    SELECT fa.ActivityId AS activityid, fa.FormId AS formid, fa.FormPath AS formpath, f.FormName AS formname,
           fa.DateCreated AS createddate, fa.DateModified AS modifieddate, f.FormName AS DisplayName,
           fa.FormAssociationId AS FromassociationId, a.ActivityStatusId, a.ActivityTypeId
    FROM FormAssociation fa JOIN ActivityForm f ON f.FormId = fa.FormId
    JOIN Activity a ON a.ActivityId = fa.ActivityId
    WHERE (activityid IS NULL OR fa.ActivityId = activityid) AND a.IsDeleted = FALSE
    ORDER BY f.FormCode;
END$$

CREATE OR REPLACE PROCEDURE p_GetFileName(IN activityid CHAR(36), IN formid CHAR(36))
BEGIN
    SELECT fa.FormPath AS filename FROM FormAssociation fa WHERE fa.ActivityId = activityid AND fa.FormId = formid;
END$$

-- The data a form of the pack prints: recipient (patient fields for a patient), requesting HCP and
-- trust; the activity's dates; its out-of-hours call.
CREATE OR REPLACE PROCEDURE p_GetFormData(IN activityid CHAR(36))
BEGIN
    DECLARE recipienttype VARCHAR(200);
    SELECT r.ActivityRecipientTypeName INTO recipienttype
    FROM Activity a JOIN ActivityRecipientType r ON r.ActivityRecipientTypeId = a.ActivityRecipientTypeId
    WHERE a.ActivityId = activityid;

    IF recipienttype = 'Patient' THEN
        SELECT p.PatientId AS patientid, p.FirstName, p.LastName, p.DateOfBirth, p.Gender, p.AddressLine1, p.AddressLine2,
               p.AddressLine3, p.AddressTown, p.PatientHospitalNumber, p.AddressPostcode, p.ContactNumber AS Contactnumber,
               p.MobileNumber, p.TrustId AS trustid, p.AdultPaediatric, t.TrustName AS trustname, j.JobTitleDescription,
               fn_Bool(COALESCE(p.IsHcpDeleted, FALSE)) AS IsHcpDeleted, h.FirstName AS hcpfirstname,
               h.LastName AS hcplastname, fn_Bool(COALESCE(p.IsNewNhsNumberSupported, FALSE)) AS IsNewNhsNumberSupported,
               s.ActivitySourceName AS activitySource, a.AdditionalInfo AS additionalInfo
        FROM Activity a JOIN Patient p ON p.PatientId = a.ActivityRecipientId
        LEFT JOIN Trust t ON t.TrustId = p.TrustId
        LEFT JOIN [User] h ON h.UserId = a.RequestorId
        LEFT JOIN JobTitle j ON j.JobTitleId = h.JobTitleId
        LEFT JOIN ActivitySource s ON s.ActivitySourceId = a.ActivitySourceId
        WHERE a.ActivityId = activityid;
    ELSE
        SELECT NULL AS patientid, NULL AS FirstName, NULL AS LastName, NULL AS DateOfBirth, NULL AS Gender,
               NULL AS AddressLine1, NULL AS AddressLine2, NULL AS AddressLine3, NULL AS AddressTown,
               NULL AS PatientHospitalNumber, NULL AS AddressPostcode, NULL AS Contactnumber, NULL AS MobileNumber,
               a.RequestorTrustId AS trustid, NULL AS AdultPaediatric, t.TrustName AS trustname, j.JobTitleDescription,
               fn_Bool(0) AS IsHcpDeleted, h.FirstName AS hcpfirstname, h.LastName AS hcplastname,
               fn_Bool(0) AS IsNewNhsNumberSupported, s.ActivitySourceName AS activitySource,
               a.AdditionalInfo AS additionalInfo
        FROM Activity a
        LEFT JOIN Trust t ON t.TrustId = a.RequestorTrustId
        LEFT JOIN [User] h ON h.UserId = a.RequestorId
        LEFT JOIN JobTitle j ON j.JobTitleId = h.JobTitleId
        LEFT JOIN ActivitySource s ON s.ActivitySourceId = a.ActivitySourceId
        WHERE a.ActivityId = activityid;
    END IF;

    SELECT DATE_FORMAT(a.DateVisitCompleted, '%d/%m/%Y') AS DateVistiCompleted, a.DateVisitTimings AS VisitTimings,
           DATE_FORMAT(a.DateRequested, '%d/%m/%Y') AS ReferralDate, DATE_FORMAT(a.DateRequested, '%H:%i') AS ReferralTime,
           DATE_FORMAT(a.DateRequiredBy, '%d/%m/%Y') AS RequiredByDate, DATE_FORMAT(a.DateRequiredBy, '%H:%i') AS RequiredByTime,
           a.ActivityTypeId, a.ActivityStatusId
    FROM Activity a WHERE a.ActivityId = activityid;

    SELECT o.AdvisedBy, o.AdvisedByOtherText AS advisedbyothertext, o.NatureOfProblemId, n.NatureOfProblemName,
           o.ReasonForProblemId, r.Reason, o.PhoneCallOutcomeId, pc.PhoneCallOutcomeName AS PhoneCallOutcome,
           o.PhoneCallOutcomeOtherText, o.OtherProblemText, o.GastrostomyTubeForPatient, o.DateTubeInserted, o.RedFlagAdvice,
           o.FollowUpBy, a.IsHospitalReferralPrevented, a.IsVisitWithin30daysOfDischarge AS IsVisitWithin30daysofDischarge,
           a.IsWeekendOrBankHolidayVisit, f.FollowupOutcomeName AS FollowupOutComeName, o.FollowupOutcomeId AS followupoutcome,
           a.FollowOutcomeOther AS followupoutcomeother,
           DATE_FORMAT(o.DateOfCallFromJAMCoordinator, '%d/%m/%Y') AS dateofcallfromjamcoordinator,
           DATE_FORMAT(o.DateOfANACallToPatient, '%d/%m/%Y') AS dateofanacalltopatient,
           DATE_FORMAT(a.FollowupDate, '%d/%m/%Y %H:%i') AS followupdate, o.DateOfDischarge, o.JAMCallTimings,
           o.ANACallStartTime, o.ANACallEndTime, a.FollowupOutcomeOtherText AS Followoutcomeother,
           a.FollowupActivity AS followupactivity, t.TrustName, DATE_FORMAT(o.DateOfANACallToPatient, '%H:%i') AS timeofanacalltopatient,
           a.ReceivingANAId, o.OutComeDetail, o.Priority, a.DateVisitBooked
    FROM ActivityOutOfHours o JOIN Activity a ON a.ActivityId = o.ActivityId
    LEFT JOIN NatureOfProblem n ON n.NatureOfProblemId = o.NatureOfProblemId
    LEFT JOIN ReasonForProblem r ON r.ReasonForProblemId = o.ReasonForProblemId
    LEFT JOIN PhoneCallOutcome pc ON pc.PhoneCallOutcomeId = o.PhoneCallOutcomeId
    LEFT JOIN FollowupOutcome f ON f.FollowupOutcomeId = o.FollowupOutcomeId
    LEFT JOIN Trust t ON t.TrustId = o.TrustId
    WHERE o.ActivityId = activityid;
END$$

CREATE OR REPLACE PROCEDURE p_GetTubeFeed(IN activityid CHAR(36))
BEGIN
    SELECT t.TubeFeed, t.Size, t.Manufacturer, t.Site, t.DateInserted FROM ActivityTubeFeed t WHERE t.ActivityId = activityid;
END$$

-- Saves an activity's tube-feeding training data and gives Success (10000).
CREATE OR REPLACE PROCEDURE p_SetTubeFeed(IN ActivityId CHAR(36), IN TubeFeed VARCHAR(500), IN Size VARCHAR(100),
    IN Manufacturer VARCHAR(500), IN Site VARCHAR(500), IN DateInserted DATETIME)
BEGIN
    INSERT INTO ActivityTubeFeed (ActivityId, TubeFeed, Size, Manufacturer, Site, DateInserted)
    VALUES (ActivityId, TubeFeed, Size, Manufacturer, Site, DateInserted)
    ON DUPLICATE KEY UPDATE TubeFeed = VALUES(TubeFeed), Size = VALUES(Size), Manufacturer = VALUES(Manufacturer),
        Site = VALUES(Site), DateInserted = VALUES(DateInserted);
    SELECT 10000 AS ResponseCode;
END$$

-- The tasks of an activity for the timings grid. With timings saved (id 1): the saved tasks, then
-- the other tasks of its type; else (id 0) the tasks of its type. Tasks chosen when the activity
-- was created are selected and cannot be removed.
CREATE OR REPLACE PROCEDURE p_GetActivityTaskList(IN activityid CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM ActivityTaskTiming tt WHERE tt.ActivityId = activityid) THEN
        SELECT '1' AS id;
        SELECT tt.ActivityTaskId, k.ActivityTasksName AS ActivityTaskName, tt.ActivityTaskTimings, k.IsFavourite,
               tt.IsInclude AS IsSelected,
               fn_Bool(FIND_IN_SET(tt.ActivityTaskId, REPLACE(COALESCE(a.ActivityTaskIds, ''), ' ', '')) > 0) AS IsDisabled
        FROM ActivityTaskTiming tt JOIN ActivityTasks k ON k.ActivityTasksId = tt.ActivityTaskId
        JOIN Activity a ON a.ActivityId = tt.ActivityId
        WHERE tt.ActivityId = activityid
        ORDER BY k.ActivityTasksName;
        SELECT k.ActivityTasksId AS ActivityTaskId, k.ActivityTasksName AS ActivityTaskName, NULL AS ActivityTaskTimings,
               k.IsFavourite, fn_Bool(0) AS IsSelected, fn_Bool(0) AS IsDisabled
        FROM Activity a JOIN ActivityTasks k ON k.ActivityTypeId = a.ActivityTypeId
        WHERE a.ActivityId = activityid AND k.IsDeleted = FALSE
          AND k.ActivityTasksId NOT IN (SELECT x.ActivityTaskId FROM ActivityTaskTiming x WHERE x.ActivityId = activityid)
        ORDER BY k.ActivityTasksName;
    ELSE
        SELECT '0' AS id;
        SELECT k.ActivityTasksId AS ActivityTaskId, k.ActivityTasksName AS ActivityTaskName, NULL AS ActivityTaskTimings,
               k.IsFavourite,
               fn_Bool(FIND_IN_SET(k.ActivityTasksId, REPLACE(COALESCE(a.ActivityTaskIds, ''), ' ', '')) > 0) AS IsSelected,
               fn_Bool(FIND_IN_SET(k.ActivityTasksId, REPLACE(COALESCE(a.ActivityTaskIds, ''), ' ', '')) > 0) AS IsDisabled
        FROM Activity a JOIN ActivityTasks k ON k.ActivityTypeId = a.ActivityTypeId
        WHERE a.ActivityId = activityid AND k.IsDeleted = FALSE
        ORDER BY k.ActivityTasksName;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_SaveHCPPreference(IN HCPId CHAR(36), IN HasViewAccess VARCHAR(10), IN UserId CHAR(36))
BEGIN
    INSERT INTO HCPPreference (HCPId, HasViewAccess, ModifiedBy, DateModified)
    VALUES (HCPId, IFNULL(fn_IsTrue(HasViewAccess), FALSE), UserId, NOW())
    ON DUPLICATE KEY UPDATE HasViewAccess = VALUES(HasViewAccess), ModifiedBy = VALUES(ModifiedBy),
        DateModified = VALUES(DateModified);
    UPDATE [User] u SET u.IsHCPHasViewTaskAccess = IFNULL(fn_IsTrue(HasViewAccess), FALSE) WHERE u.UserId = HCPId;
    SELECT 10000 AS ResponseCode;
END$$

CREATE OR REPLACE PROCEDURE p_SaveANAPreference(IN ANAId CHAR(36), IN MappingANAId CHAR(36), IN IsReceiveAlerts VARCHAR(10),
    IN UserId CHAR(36))
BEGIN
    INSERT INTO ANAPreference (ANAId, MappingANAId, IsReceiveAlerts, ModifiedBy, DateModified)
    VALUES (ANAId, MappingANAId, IFNULL(fn_IsTrue(IsReceiveAlerts), FALSE), UserId, NOW())
    ON DUPLICATE KEY UPDATE MappingANAId = VALUES(MappingANAId), IsReceiveAlerts = VALUES(IsReceiveAlerts),
        ModifiedBy = VALUES(ModifiedBy), DateModified = VALUES(DateModified);
    UPDATE [User] u SET u.IsReceiveAlerts = IFNULL(fn_IsTrue(IsReceiveAlerts), FALSE) WHERE u.UserId = ANAId;
    SELECT 10000 AS ResponseCode;
END$$

DELIMITER ;

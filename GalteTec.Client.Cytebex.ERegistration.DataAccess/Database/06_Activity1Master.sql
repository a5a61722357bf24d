-- ANA activity master data (EREGDataProvider p_GetMasterdata, p_getDataChangeLog, the activity task
-- master and the form pack): reference lists of the activity workflow and the change-log markers.

-- Change-log markers the iPad compares: 'MASTER' (activity and master data) and 'USER' (user data);
-- each save of an activity raises the 'MASTER' marker.
CREATE TABLE DataChangeLog (
    LogType VARCHAR(20) NOT NULL PRIMARY KEY,
    Id INT NOT NULL
);
INSERT INTO DataChangeLog (LogType, Id) VALUES ('MASTER', 1), ('USER', 1);

CREATE TABLE ActivityLocation (
    ActivityLocationId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityLocationName VARCHAR(200) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
INSERT INTO ActivityLocation (ActivityLocationId, ActivityLocationName) VALUES
    (UUID(), 'Patient Home'), (UUID(), 'Hospital'), (UUID(), 'Clinic'), (UUID(), 'Nursing Home'), (UUID(), 'Other');

-- PatientTypeId: the patient type whose patients the source serves (p_getpatientypeid); NULL = any.
CREATE TABLE ActivitySource (
    ActivitySourceId CHAR(36) NOT NULL PRIMARY KEY,
    ActivitySourceName VARCHAR(200) NOT NULL,
    OrderId INT NOT NULL,
    PatientTypeId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
INSERT INTO ActivitySource (ActivitySourceId, ActivitySourceName, OrderId) VALUES
    (UUID(), 'Telephone', 1), (UUID(), 'Email', 2), (UUID(), 'Referral Form', 3), (UUID(), 'Face to Face', 4);

CREATE TABLE ActivityStatus (
    ActivityStatusId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityStatusName VARCHAR(200) NOT NULL,
    OrderId INT NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
-- 'In Progress' keeps the id of Common.ActivityStatusConstant.INPROGRESS.
INSERT INTO ActivityStatus (ActivityStatusId, ActivityStatusName, OrderId) VALUES
    (UUID(), 'Requested', 1), ('f79ac75f-d7a5-4f28-9ea0-8363a5993f0e', 'In Progress', 2),
    (UUID(), 'Visit Booked', 3), (UUID(), 'Completed', 4), (UUID(), 'Cancelled', 5);

CREATE TABLE ActivityMainType (
    ActivityMainTypeId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityMainTypeName VARCHAR(200) NOT NULL
);
INSERT INTO ActivityMainType (ActivityMainTypeId, ActivityMainTypeName) VALUES
    (UUID(), 'Patient Visit'), (UUID(), 'HCP Training'), (UUID(), 'Out of Hours'), (UUID(), 'Administration');

CREATE TABLE ActivityType (
    ActivityTypeId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityTypeName VARCHAR(200) NOT NULL,
    ActivityMainTypeId CHAR(36) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
INSERT INTO ActivityType (ActivityTypeId, ActivityTypeName, ActivityMainTypeId)
SELECT UUID(), t.Name, m.ActivityMainTypeId
FROM (SELECT 'Tube Change' AS Name, 'Patient Visit' AS MainType UNION ALL SELECT 'Troubleshooting', 'Patient Visit'
      UNION ALL SELECT 'New Patient Referral', 'Patient Visit' UNION ALL SELECT 'HCP Training', 'HCP Training'
      UNION ALL SELECT 'Tube Feeding Training', 'HCP Training' UNION ALL SELECT 'Out of Hours Call', 'Out of Hours'
      UNION ALL SELECT 'Administration', 'Administration') t
JOIN ActivityMainType m ON m.ActivityMainTypeName = t.MainType;

-- Recipient type names are the ones the data layer tests (Patient, HCP, Trust, ANA Administration).
CREATE TABLE ActivityRecipientType (
    ActivityRecipientTypeId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityRecipientTypeName VARCHAR(200) NOT NULL
);
INSERT INTO ActivityRecipientType (ActivityRecipientTypeId, ActivityRecipientTypeName) VALUES
    (UUID(), 'Patient'), (UUID(), 'HCP'), (UUID(), 'Trust'), (UUID(), 'ANA Administration');

-- The activity task master (p_*MaintTask): tasks per activity type.
CREATE TABLE ActivityTasks (
    ActivityTasksId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityTasksName VARCHAR(200) NOT NULL,
    ActivityTypeId CHAR(36) NOT NULL,
    IsFavourite BOOLEAN NOT NULL DEFAULT FALSE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);
INSERT INTO ActivityTasks (ActivityTasksId, ActivityTasksName, ActivityTypeId, IsFavourite, DateCreated, DateModified)
SELECT UUID(), t.Name, a.ActivityTypeId, t.Fav, NOW(), NOW()
FROM (SELECT 'Stoma site check' AS Name, 'Tube Change' AS TypeName, TRUE AS Fav UNION ALL SELECT 'Tube replacement', 'Tube Change', FALSE
      UNION ALL SELECT 'Tube check', 'Troubleshooting', TRUE UNION ALL SELECT 'Unblock tube', 'Troubleshooting', FALSE
      UNION ALL SELECT 'Pump training', 'HCP Training', TRUE UNION ALL SELECT 'Tube care training', 'HCP Training', FALSE
      UNION ALL SELECT 'Gravity and bolus training', 'Tube Feeding Training', TRUE) t
JOIN ActivityType a ON a.ActivityTypeName = t.TypeName;

CREATE TABLE KPIReason (
    ReasonId CHAR(36) NOT NULL PRIMARY KEY,
    Reason VARCHAR(200) NOT NULL
);
INSERT INTO KPIReason (ReasonId, Reason) VALUES
    (UUID(), 'Patient unavailable'), (UUID(), 'ANA unavailable'), (UUID(), 'Referral incomplete');

CREATE TABLE ActivityReferral (
    ActivityReferralId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityReferralName VARCHAR(200) NOT NULL
);
INSERT INTO ActivityReferral (ActivityReferralId, ActivityReferralName) VALUES
    (UUID(), 'Hospital'), (UUID(), 'Community'), (UUID(), 'GP');

CREATE TABLE ActivityCancellationBy (
    Id CHAR(36) NOT NULL PRIMARY KEY,
    Cancellationby VARCHAR(200) NOT NULL
);
INSERT INTO ActivityCancellationBy (Id, Cancellationby) VALUES (UUID(), 'Patient'), (UUID(), 'HCP'), (UUID(), 'ANA');

CREATE TABLE FollowupOutcome (
    FollowupOutcomeId CHAR(36) NOT NULL PRIMARY KEY,
    FollowupOutcomeName VARCHAR(200) NOT NULL
);
INSERT INTO FollowupOutcome (FollowupOutcomeId, FollowupOutcomeName) VALUES
    (UUID(), 'No further action'), (UUID(), 'Follow-up visit'), (UUID(), 'Refer to HCP'), (UUID(), 'Other');

CREATE TABLE NatureOfProblem (
    NatureOfProblemId CHAR(36) NOT NULL PRIMARY KEY,
    NatureOfProblemName VARCHAR(200) NOT NULL
);
INSERT INTO NatureOfProblem (NatureOfProblemId, NatureOfProblemName) VALUES
    (UUID(), 'Tube blocked'), (UUID(), 'Tube dislodged'), (UUID(), 'Stoma site problem'), (UUID(), 'Other');

CREATE TABLE ReasonForProblem (
    ReasonForProblemId CHAR(36) NOT NULL PRIMARY KEY,
    Reason VARCHAR(200) NOT NULL,
    NatureOfProblemId CHAR(36) NOT NULL
);
INSERT INTO ReasonForProblem (ReasonForProblemId, Reason, NatureOfProblemId)
SELECT UUID(), r.Reason, n.NatureOfProblemId
FROM (SELECT 'Feed residue' AS Reason, 'Tube blocked' AS Nature UNION ALL SELECT 'Medication residue', 'Tube blocked'
      UNION ALL SELECT 'Balloon failure', 'Tube dislodged' UNION ALL SELECT 'Pulled out', 'Tube dislodged'
      UNION ALL SELECT 'Infection', 'Stoma site problem' UNION ALL SELECT 'Other', 'Other') r
JOIN NatureOfProblem n ON n.NatureOfProblemName = r.Nature;

CREATE TABLE PhoneCallOutcome (
    PhoneCallOutcomeId CHAR(36) NOT NULL PRIMARY KEY,
    PhoneCallOutcomeName VARCHAR(200) NOT NULL
);
INSERT INTO PhoneCallOutcome (PhoneCallOutcomeId, PhoneCallOutcomeName) VALUES
    (UUID(), 'Resolved by phone'), (UUID(), 'Visit required'), (UUID(), 'Referred to hospital'), (UUID(), 'Other');

CREATE TABLE FormPriority (
    PriorityId CHAR(36) NOT NULL PRIMARY KEY,
    PriorityName VARCHAR(200) NOT NULL
);
INSERT INTO FormPriority (PriorityId, PriorityName) VALUES (UUID(), 'Routine'), (UUID(), 'Urgent');

CREATE TABLE HCPTrainingType (
    HCPTrainingTypeId CHAR(36) NOT NULL PRIMARY KEY,
    HCPTrainingTypeName VARCHAR(200) NOT NULL
);
INSERT INTO HCPTrainingType (HCPTrainingTypeId, HCPTrainingTypeName) VALUES
    (UUID(), 'Pump training'), (UUID(), 'Gravity and bolus training'), (UUID(), 'Tube care training');

-- The activity form pack (p_GetFormNames, master data set 18).
CREATE TABLE ActivityForm (
    FormId CHAR(36) NOT NULL PRIMARY KEY,
    FormName VARCHAR(200) NOT NULL,
    FormCode VARCHAR(50) NOT NULL,
    NurseFormTypeId CHAR(36) NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);
INSERT INTO ActivityForm (FormId, FormName, FormCode) VALUES
    (UUID(), 'Visit Record', 'FORM1'), (UUID(), 'Tube Feeding Training Record', 'FORM2'),
    (UUID(), 'Out of Hours Call Record', 'FORM3');

DELIMITER $$

-- Master data for the iPad: twenty result sets in the order GetMasterdata reads them.
CREATE OR REPLACE PROCEDURE p_GetMasterdata()
BEGIN
    SELECT l.ActivityLocationId, l.ActivityLocationName FROM ActivityLocation l
    WHERE l.IsActive = TRUE ORDER BY l.ActivityLocationName;
    SELECT s.ActivitySourceId, s.ActivitySourceName, s.OrderId AS orderid FROM ActivitySource s
    WHERE s.IsActive = TRUE ORDER BY s.OrderId;
    SELECT s.ActivityStatusId, s.ActivityStatusName, s.OrderId AS orderid FROM ActivityStatus s
    WHERE s.IsActive = TRUE ORDER BY s.OrderId;
    SELECT t.ActivityTypeId, t.ActivityTypeName, m.ActivityMainTypeId, m.ActivityMainTypeName
    FROM ActivityType t JOIN ActivityMainType m ON m.ActivityMainTypeId = t.ActivityMainTypeId
    WHERE t.IsActive = TRUE ORDER BY t.ActivityTypeName;
    SELECT r.ActivityRecipientTypeId, r.ActivityRecipientTypeName FROM ActivityRecipientType r
    ORDER BY r.ActivityRecipientTypeName;
    SELECT k.ActivityTasksId, k.ActivityTasksName, k.ActivityTypeId, k.IsFavourite FROM ActivityTasks k
    WHERE k.IsDeleted = FALSE ORDER BY k.ActivityTasksName;
    SELECT k.ReasonId, k.Reason FROM KPIReason k ORDER BY k.Reason;
    SELECT r.ActivityReferralId, r.ActivityReferralName FROM ActivityReferral r ORDER BY r.ActivityReferralName;
    SELECT c.Id, c.Cancellationby FROM ActivityCancellationBy c ORDER BY c.Cancellationby;
    SELECT f.FollowupOutcomeId AS FollowupOutcomeid, f.FollowupOutcomeName AS FollowupOutcome FROM FollowupOutcome f
    ORDER BY f.FollowupOutcomeName;
    SELECT n.NatureOfProblemId, n.NatureOfProblemName FROM NatureOfProblem n ORDER BY n.NatureOfProblemName;
    SELECT r.ReasonForProblemId, r.Reason, r.NatureOfProblemId FROM ReasonForProblem r ORDER BY r.Reason;
    SELECT p.PhoneCallOutcomeId, p.PhoneCallOutcomeName AS PhoneCallOutcome FROM PhoneCallOutcome p
    ORDER BY p.PhoneCallOutcomeName;
    SELECT p.PriorityId, p.PriorityName FROM FormPriority p ORDER BY p.PriorityName;
    SELECT p.PatientTypeId, p.PatientTypeDescription FROM PatientType p ORDER BY p.PatientTypeDescription;
    SELECT m.ActivityMainTypeId, m.ActivityMainTypeName FROM ActivityMainType m ORDER BY m.ActivityMainTypeName;
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'USER';
    SELECT h.HCPTrainingTypeId, h.HCPTrainingTypeName FROM HCPTrainingType h ORDER BY h.HCPTrainingTypeName;
    SELECT f.FormId AS Formid, f.FormName, f.FormCode FROM ActivityForm f WHERE f.IsActive = TRUE ORDER BY f.FormCode;
    SELECT j.JobTitleId, j.JobTitleDescription, j.JobTitleShortcode AS JobTitleShortCode FROM JobTitle j
    WHERE j.IsDeleted = FALSE AND j.IsActive = TRUE ORDER BY j.JobTitleDescription;
END$$

-- The change-log markers: master data, then user data.
CREATE OR REPLACE PROCEDURE p_getDataChangeLog()
BEGIN
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'MASTER';
    SELECT d.Id AS id FROM DataChangeLog d WHERE d.LogType = 'USER';
END$$

-- The task master: every task with its activity type name.
CREATE OR REPLACE PROCEDURE p_GetMaintTask()
BEGIN
    SELECT k.ActivityTasksId AS TaskId, t.ActivityTypeName AS ActivityType, k.ActivityTasksName AS ActivityTask,
           k.IsFavourite
    FROM ActivityTasks k JOIN ActivityType t ON t.ActivityTypeId = k.ActivityTypeId
    WHERE k.IsDeleted = FALSE
    ORDER BY t.ActivityTypeName, k.ActivityTasksName;
END$$

CREATE OR REPLACE PROCEDURE p_GetMaintTaskById(IN TaskId CHAR(36))
BEGIN
    SELECT k.ActivityTasksId AS TaskId, k.ActivityTypeId, t.ActivityTypeName AS ActivityType,
           k.ActivityTasksName AS ActivityTask, k.IsFavourite, k.DateCreated AS CreatedDate,
           k.DateModified AS ModifiedDate
    FROM ActivityTasks k JOIN ActivityType t ON t.ActivityTypeId = k.ActivityTypeId
    WHERE k.ActivityTasksId = TaskId AND k.IsDeleted = FALSE;
END$$

-- Inserts (no id) or updates a task; a name already used for the activity type gives Duplicate (40001).
CREATE OR REPLACE PROCEDURE p_SaveMaintTask(IN ActivityTaskId CHAR(36), IN ActivityTypeId CHAR(36),
    IN ActivityTaskName VARCHAR(200), IN IsFavourite VARCHAR(10), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(ActivityTaskId, UUID());
    IF EXISTS (SELECT 1 FROM ActivityTasks k WHERE k.IsDeleted = FALSE AND k.ActivityTasksId <> id
               AND k.ActivityTypeId = ActivityTypeId AND k.ActivityTasksName = ActivityTaskName) THEN
        SELECT 40001 AS ResponseCode;
    ELSEIF ActivityTaskId IS NULL THEN
        INSERT INTO ActivityTasks (ActivityTasksId, ActivityTasksName, ActivityTypeId, IsFavourite, CreatedBy, ModifiedBy,
                                   DateCreated, DateModified)
        VALUES (id, ActivityTaskName, ActivityTypeId, fn_IsTrue(IsFavourite), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    ELSE
        UPDATE ActivityTasks k SET k.ActivityTasksName = ActivityTaskName, k.ActivityTypeId = ActivityTypeId,
            k.IsFavourite = fn_IsTrue(IsFavourite), k.ModifiedBy = UserId, k.DateModified = NOW()
        WHERE k.ActivityTasksId = id;
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteMaintTask(IN TaskId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE ActivityTasks k SET k.IsDeleted = TRUE, k.ModifiedBy = UserId, k.DateModified = NOW()
    WHERE k.ActivityTasksId = TaskId;
END$$

CREATE OR REPLACE PROCEDURE p_GetActivityTaskListByActivityType(IN activitytypeid CHAR(36))
BEGIN
    SELECT k.ActivityTasksId AS ActivityTaskId, k.ActivityTasksName AS ActivityTaskName
    FROM ActivityTasks k
    WHERE k.ActivityTypeId = activitytypeid AND k.IsDeleted = FALSE
    ORDER BY k.IsFavourite DESC, k.ActivityTasksName;
END$$

-- The form pack.
CREATE OR REPLACE PROCEDURE p_GetFormNames()
BEGIN
    SELECT f.FormId AS Formid, f.FormName, f.FormCode, f.NurseFormTypeId
    FROM ActivityForm f WHERE f.IsActive = TRUE ORDER BY f.FormCode;
END$$

-- Activity statuses and activity types for the task list filters.
CREATE OR REPLACE PROCEDURE p_GetStatusTypedata()
BEGIN
    SELECT s.ActivityStatusId, s.ActivityStatusName FROM ActivityStatus s WHERE s.IsActive = TRUE ORDER BY s.OrderId;
    SELECT t.ActivityTypeId, t.ActivityTypeName FROM ActivityType t WHERE t.IsActive = TRUE ORDER BY t.ActivityTypeName;
END$$

-- The patient type of an activity source (NULL = patients of any type).
CREATE OR REPLACE PROCEDURE p_getpatientypeid(IN ActivitySourceId CHAR(36))
BEGIN
    SELECT s.PatientTypeId AS patienttypeid FROM ActivitySource s WHERE s.ActivitySourceId = ActivitySourceId;
END$$

DELIMITER ;

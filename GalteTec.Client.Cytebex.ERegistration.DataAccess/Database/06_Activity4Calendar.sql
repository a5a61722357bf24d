-- The ANA calendar (EREGDataProvider): regional holidays, ANA out of office, trust working hours,
-- monthly activity closure and business days. A recipient's region is the country of its trust
-- (Trust.AddressCountryId; a patient's or user's trust by TrustId).

CREATE TABLE RegionalHoliday (
    HolidayId CHAR(36) NOT NULL PRIMARY KEY,
    HolidayName VARCHAR(200) NOT NULL,
    HolidayDate DATE NOT NULL,
    CountryId CHAR(36) NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

CREATE TABLE ANAOutOfOffice (
    LeaveId CHAR(36) NOT NULL PRIMARY KEY,
    ANAId CHAR(36) NOT NULL,
    LeaveStart DATE NOT NULL,
    LeaveEnd DATE NOT NULL,
    Reason TEXT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

-- A trust's contract days, cut-off times and opening hours per weekday (times as text, e.g. 17:00).
CREATE TABLE TrustWorkingHours (
    TrustId CHAR(36) NOT NULL PRIMARY KEY,
    ContractDays VARCHAR(50) NULL,
    WeekDayCutOff VARCHAR(10) NULL,
    WeekEndCutOff VARCHAR(10) NULL,
    MonStartTime VARCHAR(10) NULL, MonEndTime VARCHAR(10) NULL,
    TueStartTime VARCHAR(10) NULL, TueEndTime VARCHAR(10) NULL,
    WedStartTime VARCHAR(10) NULL, WedEndTime VARCHAR(10) NULL,
    ThuStartTime VARCHAR(10) NULL, ThuEndTime VARCHAR(10) NULL,
    FriStartTime VARCHAR(10) NULL, FriEndTime VARCHAR(10) NULL,
    SatStartTime VARCHAR(10) NULL, SatEndTime VARCHAR(10) NULL,
    SunStartTime VARCHAR(10) NULL, SunEndTime VARCHAR(10) NULL,
    ModifiedBy CHAR(36) NULL,
    DateModified DATETIME NOT NULL
);

-- Months whose activities are closed.
CREATE TABLE ActivityClosure (
    ClosureId CHAR(36) NOT NULL PRIMARY KEY,
    ActivityYear INT NOT NULL,
    ActivityMonth INT NOT NULL,
    IsClosed BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL
);

DELIMITER $$

-- The region (country id) of a recipient: its trust's country. type is the recipient type name.
CREATE OR REPLACE FUNCTION fn_RecipientCountryId(type VARCHAR(200), recipientid CHAR(36), trustid CHAR(36))
RETURNS CHAR(36) READS SQL DATA
BEGIN
    DECLARE tid CHAR(36) DEFAULT trustid;
    IF tid IS NULL THEN
        IF type = 'Trust' THEN
            SET tid = recipientid;
        ELSEIF type = 'Patient' THEN
            SET tid = (SELECT p.TrustId FROM Patient p WHERE p.PatientId = recipientid);
        ELSE
            SET tid = (SELECT u.TrustId FROM [User] u WHERE u.UserId = recipientid);
        END IF;
    END IF;
    RETURN (SELECT t.AddressCountryId FROM Trust t WHERE t.TrustId = tid);
END$$

-- Saturday, Sunday or a holiday of the region.
CREATE OR REPLACE FUNCTION fn_IsNonBusinessDay(d DATE, countryid CHAR(36)) RETURNS BOOLEAN READS SQL DATA
BEGIN
    RETURN DAYOFWEEK(d) IN (1, 7)
        OR EXISTS (SELECT 1 FROM RegionalHoliday h WHERE h.IsDeleted = FALSE AND h.HolidayDate = d AND h.CountryId = countryid);
END$$

-- The first business day after d.
CREATE OR REPLACE FUNCTION fn_NextBusinessDay(d DATE, countryid CHAR(36)) RETURNS DATE READS SQL DATA
BEGIN
    DECLARE n DATE DEFAULT d + INTERVAL 1 DAY;
    WHILE fn_IsNonBusinessDay(n, countryid) DO
        SET n = n + INTERVAL 1 DAY;
    END WHILE;
    RETURN n;
END$$

CREATE OR REPLACE PROCEDURE p_GetHolidayDet()
BEGIN
    SELECT h.HolidayId, h.HolidayName, h.HolidayDate, c.CountryDescription
    FROM RegionalHoliday h LEFT JOIN Country c ON c.CountryId = h.CountryId
    WHERE h.IsDeleted = FALSE
    ORDER BY h.HolidayDate;
END$$

-- Inserts (no id) or updates a holiday; a date already set for the region gives Duplicate (40001).
CREATE OR REPLACE PROCEDURE p_SaveHolidayDet(IN HolidayId CHAR(36), IN HolidayName VARCHAR(200), IN HolidayDate DATE,
    IN Region CHAR(36), IN UserId CHAR(36))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(HolidayId, UUID());
    IF EXISTS (SELECT 1 FROM RegionalHoliday h WHERE h.IsDeleted = FALSE AND h.HolidayId <> id
               AND h.HolidayDate = HolidayDate AND h.CountryId = Region) THEN
        SELECT 40001 AS ResponseCode;
    ELSEIF HolidayId IS NULL THEN
        INSERT INTO RegionalHoliday (HolidayId, HolidayName, HolidayDate, CountryId, CreatedBy, ModifiedBy, DateCreated,
                                     DateModified)
        VALUES (id, HolidayName, HolidayDate, Region, UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    ELSE
        UPDATE RegionalHoliday h SET h.HolidayName = HolidayName, h.HolidayDate = HolidayDate, h.CountryId = Region,
            h.ModifiedBy = UserId, h.DateModified = NOW()
        WHERE h.HolidayId = id;
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteHolidayDet(IN HolidayId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE RegionalHoliday h SET h.IsDeleted = TRUE, h.ModifiedBy = UserId, h.DateModified = NOW()
    WHERE h.HolidayId = HolidayId;
END$$

-- Out-of-office periods of one ANA, or of all.
CREATE OR REPLACE PROCEDURE p_GetOutofOfficeDet(IN ANAId CHAR(36))
BEGIN
    SELECT o.LeaveId, o.ANAId, u.FirstName, u.LastName, o.LeaveStart, o.LeaveEnd, o.Reason
    FROM ANAOutOfOffice o LEFT JOIN [User] u ON u.UserId = o.ANAId
    WHERE o.IsDeleted = FALSE AND (ANAId IS NULL OR o.ANAId = ANAId)
    ORDER BY o.LeaveStart;
END$$

-- A new out-of-office period; one overlapping another of the same ANA gives Duplicate (40001).
CREATE OR REPLACE PROCEDURE p_SaveOutofOffice(IN ANAId CHAR(36), IN startDate DATE, IN endDate DATE, IN Reason VARCHAR(1000),
    IN UserId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM ANAOutOfOffice o WHERE o.IsDeleted = FALSE AND o.ANAId = ANAId
               AND o.LeaveStart <= endDate AND o.LeaveEnd >= startDate) THEN
        SELECT 40001 AS ResponseCode;
    ELSE
        INSERT INTO ANAOutOfOffice (LeaveId, ANAId, LeaveStart, LeaveEnd, Reason, CreatedBy, ModifiedBy, DateCreated,
                                    DateModified)
        VALUES (UUID(), ANAId, startDate, endDate, Reason, UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteOutofOffice(IN LeaveId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE ANAOutOfOffice o SET o.IsDeleted = TRUE, o.ModifiedBy = UserId, o.DateModified = NOW()
    WHERE o.LeaveId = LeaveId;
END$$

-- The ANA's out-of-office period on a date, with the next business day after it; no result set at
-- all when the ANA is in office.
CREATE OR REPLACE PROCEDURE p_checkOutOfOffice(IN anaid CHAR(36), IN date DATETIME)
BEGIN
    IF EXISTS (SELECT 1 FROM ANAOutOfOffice o WHERE o.IsDeleted = FALSE AND o.ANAId = anaid
               AND DATE(date) BETWEEN o.LeaveStart AND o.LeaveEnd) THEN
        SELECT o.LeaveStart AS StartDate, o.LeaveEnd AS EndDate, fn_NextBusinessDay(o.LeaveEnd, NULL) AS NextBusinessDate
        FROM ANAOutOfOffice o
        WHERE o.IsDeleted = FALSE AND o.ANAId = anaid AND DATE(date) BETWEEN o.LeaveStart AND o.LeaveEnd
        ORDER BY o.LeaveEnd DESC LIMIT 1;
    END IF;
END$$

-- The ANA's out-of-office period on a date (no row when in office), with the next business day
-- after it in the recipient's region (recipient by type and id, or the recipient trust).
CREATE OR REPLACE PROCEDURE P_CheckANAOutofOffice(IN type VARCHAR(200), IN recipientid CHAR(36), IN anaid CHAR(36),
    IN date DATETIME, IN recipienttrustid CHAR(36))
BEGIN
    DECLARE countryid CHAR(36) DEFAULT fn_RecipientCountryId(type, recipientid, recipienttrustid);
    SELECT o.LeaveStart AS StartDate, o.LeaveEnd AS EndDate, fn_NextBusinessDay(o.LeaveEnd, countryid) AS NextBusinessDate
    FROM ANAOutOfOffice o
    WHERE o.IsDeleted = FALSE AND o.ANAId = anaid AND DATE(date) BETWEEN o.LeaveStart AND o.LeaveEnd
    ORDER BY o.LeaveEnd DESC LIMIT 1;
END$$

-- result 1 when the date is a weekend day or a holiday in the recipient's region, else 0.
CREATE OR REPLACE PROCEDURE p_IsBusinessDay(IN date DATETIME, IN recipientid CHAR(36), IN type VARCHAR(200))
BEGIN
    SELECT CASE WHEN fn_IsNonBusinessDay(DATE(date), fn_RecipientCountryId(type, recipientid, NULL)) THEN '1' ELSE '0' END
           AS result;
END$$

-- Inserts or replaces a trust's working hours.
CREATE OR REPLACE PROCEDURE p_SaveWorkingHours(IN TrustId CHAR(36), IN Contract VARCHAR(50), IN WeekDay VARCHAR(10),
    IN WeekEnd VARCHAR(10), IN MonStart VARCHAR(10), IN MonEnd VARCHAR(10), IN TueStart VARCHAR(10), IN TueEnd VARCHAR(10),
    IN WedStart VARCHAR(10), IN WedEnd VARCHAR(10), IN ThuStart VARCHAR(10), IN ThuEnd VARCHAR(10), IN FriStart VARCHAR(10),
    IN FriEnd VARCHAR(10), IN SatStart VARCHAR(10), IN SatEnd VARCHAR(10), IN SunStart VARCHAR(10), IN SunEnd VARCHAR(10),
    IN UserId CHAR(36))
BEGIN
    DELETE w FROM TrustWorkingHours w WHERE w.TrustId = TrustId;
    INSERT INTO TrustWorkingHours (TrustId, ContractDays, WeekDayCutOff, WeekEndCutOff, MonStartTime, MonEndTime,
        TueStartTime, TueEndTime, WedStartTime, WedEndTime, ThuStartTime, ThuEndTime, FriStartTime, FriEndTime,
        SatStartTime, SatEndTime, SunStartTime, SunEndTime, ModifiedBy, DateModified)
    VALUES (TrustId, Contract, WeekDay, WeekEnd, MonStart, MonEnd, TueStart, TueEnd, WedStart, WedEnd, ThuStart, ThuEnd,
        FriStart, FriEnd, SatStart, SatEnd, SunStart, SunEnd, UserId, NOW());
END$$

CREATE OR REPLACE PROCEDURE p_GetWorkingHoursById(IN TrustId CHAR(36))
BEGIN
    SELECT w.TrustId, w.ContractDays, w.WeekDayCutOff, w.WeekEndCutOff, w.MonStartTime, w.MonEndTime, w.TueStartTime,
           w.TueEndTime, w.WedStartTime, w.WedEndTime, w.ThuStartTime, w.ThuEndTime, w.FriStartTime, w.FriEndTime,
           w.SatStartTime, w.SatEndTime, w.SunStartTime, w.SunEndTime
    FROM TrustWorkingHours w WHERE w.TrustId = TrustId;
END$$

-- The twelve months of a year with whether each is closed.
CREATE OR REPLACE PROCEDURE p_GetMonthdata(IN Year INT)
BEGIN
    WITH RECURSIVE m(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM m WHERE n < 12)
    SELECT m.n AS MonthId, MONTHNAME(MAKEDATE(Year, 1) + INTERVAL (m.n - 1) MONTH) AS MonthName,
           fn_Bool(EXISTS (SELECT 1 FROM ActivityClosure c WHERE c.IsDeleted = FALSE AND c.IsClosed = TRUE
                           AND c.ActivityYear = Year AND c.ActivityMonth = m.n)) AS IsClosed
    FROM m ORDER BY m.n;
END$$

-- Closes a month; a month already closed gives Duplicate (40001).
CREATE OR REPLACE PROCEDURE p_SaveActivityClosure(IN Year INT, IN Month INT, IN UserID CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM ActivityClosure c WHERE c.IsDeleted = FALSE AND c.ActivityYear = Year
               AND c.ActivityMonth = Month) THEN
        SELECT 40001 AS ResponseCode;
    ELSE
        INSERT INTO ActivityClosure (ClosureId, ActivityYear, ActivityMonth, IsClosed, CreatedBy, ModifiedBy, DateCreated,
                                     DateModified)
        VALUES (UUID(), Year, Month, TRUE, UserID, UserID, NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE p_GetClosureMonth()
BEGIN
    SELECT c.ClosureId, c.ActivityYear, c.ActivityMonth, c.IsClosed AS isClosed
    FROM ActivityClosure c WHERE c.IsDeleted = FALSE
    ORDER BY c.ActivityYear DESC, c.ActivityMonth DESC;
END$$

CREATE OR REPLACE PROCEDURE p_DeleteClosureMonth(IN ClosureId CHAR(36), IN UserId CHAR(36))
BEGIN
    UPDATE ActivityClosure c SET c.IsDeleted = TRUE, c.ModifiedBy = UserId, c.DateModified = NOW()
    WHERE c.ClosureId = ClosureId;
END$$

-- val 1 when the month of the date is closed, else 0.
CREATE OR REPLACE PROCEDURE p_CheckActivityClosure(IN date DATETIME)
BEGIN
    SELECT CASE WHEN EXISTS (SELECT 1 FROM ActivityClosure c WHERE c.IsDeleted = FALSE AND c.IsClosed = TRUE
                             AND c.ActivityYear = YEAR(date) AND c.ActivityMonth = MONTH(date))
                THEN '1' ELSE '0' END AS val;
END$$

DELIMITER ;

-- The CRM's SQL database as LookupManagement.MigrationTaskProcess reads it (through
-- CrmReaderDataProvider, connection string CrmReader): the columns its two queries name, and a few
-- patients to migrate. Loaded into ERegistrationCrm by scripts/db.sh.
-- Option sets are integers (GenderCode 1 = male, 2 = female; asp_consenttype 1 = patient, 2 = carer),
-- yes/no fields are BOOLEAN (asp_paedeatricoradult: true = paediatric), references are lower-case ids.

CREATE TABLE Contact (
    ContactId CHAR(36) NOT NULL PRIMARY KEY,
    asp_type INT NOT NULL,
    DeletionStateCode INT NOT NULL DEFAULT 0,
    StateCode INT NOT NULL DEFAULT 0,
    asp_ismigrated BOOLEAN NULL,
    asp_patientstatus INT NULL,
    asp_eregpatientstatus INT NULL,
    Asp_nhsnumber VARCHAR(20) NULL,
    Asp_title VARCHAR(100) NULL,
    FirstName VARCHAR(100) NULL,
    LastName VARCHAR(100) NULL,
    BirthDate DATETIME NULL,
    asp_paedeatricoradult BOOLEAN NULL,
    GenderCode INT NULL,
    address1_line1 VARCHAR(200) NULL,
    address1_line2 VARCHAR(200) NULL,
    address1_line3 VARCHAR(200) NULL,
    address1_city VARCHAR(100) NULL,
    asp_postcodeouter VARCHAR(10) NULL,
    asp_postcodeinner VARCHAR(10) NULL,
    asp_country VARCHAR(100) NULL,
    asp_contactcarer VARCHAR(200) NULL,
    telephone1 VARCHAR(50) NULL,
    telephone2 VARCHAR(50) NULL,
    mobilephone VARCHAR(50) NULL,
    EmailAddress1 VARCHAR(200) NULL,
    asp_relationshiptocontact VARCHAR(100) NULL,
    Preferredcontactmethodcode INT NULL,
    asp_preferredcontactlanguage VARCHAR(100) NULL,
    asp_consentobtained BOOLEAN NULL,
    asp_consenttype INT NULL,
    asp_nopatientconsent VARCHAR(500) NULL,
    asp_alertreason VARCHAR(500) NULL,
    asp_gpnameid VARCHAR(100) NULL,
    asp_gpsurgeryid VARCHAR(100) NULL,
    asp_referringhospitalid VARCHAR(100) NULL,
    asp_dateofdischarge DATETIME NULL,
    asp_dieticiancompletingformid VARCHAR(100) NULL,
    asp_referringdietitianid VARCHAR(100) NULL,
    asp_communitydietitianid VARCHAR(100) NULL,
    parentcustomerid VARCHAR(100) NULL,
    asp_deliveryinstructions VARCHAR(500) NULL,
    asp_patientconsentstoemail BOOLEAN NULL,
    asp_patientconsentstosms BOOLEAN NULL,
    cts_ancillariessoldtoid VARCHAR(100) NULL,
    cts_plasticssoldtoid VARCHAR(100) NULL,
    cts_feedsoldtoid VARCHAR(100) NULL,
    asp_dispensingoption VARCHAR(100) NULL,
    asp_confbudgetholder BOOLEAN NULL,
    asp_daysplasticstto INT NULL,
    asp_daysfeedtto INT NULL,
    asp_anaid VARCHAR(100) NULL,
    asp_customerordernumber VARCHAR(100) NULL,
    asp_customerordernumber2 VARCHAR(100) NULL,
    asp_customerordernumber3 VARCHAR(100) NULL,
    asp_scheduledelivery VARCHAR(100) NULL,
    asp_gpcontactedcheckbox BOOLEAN NULL
);

CREATE TABLE asp_PatientProduct (
    asp_patientproductid CHAR(36) NOT NULL PRIMARY KEY,
    asp_ContactId CHAR(36) NOT NULL,
    asp_ProductNameId VARCHAR(100) NULL,
    asp_productnameidname VARCHAR(200) NULL,
    asp_InvoiceCategory INT NULL,
    ASP_Quantity INT NULL,
    asp_frequency VARCHAR(100) NULL,
    Asp_volumeper24hours INT NULL,
    asp_volumeinformation VARCHAR(500) NULL,
    asp_deliverydate DATETIME NULL,
    StateCode INT NOT NULL DEFAULT 0,
    DeletionStateCode INT NOT NULL DEFAULT 0
);

-- Two patients ready to migrate, both under community dietitian d1000000-…-000000000001 and referring
-- dietitian d1000000-…-000000000002; a third is already migrated and a fourth is a dietitian (type 2).
INSERT INTO Contact (ContactId, asp_type, asp_ismigrated, asp_patientstatus, asp_eregpatientstatus, Asp_nhsnumber, FirstName, LastName,
    BirthDate, asp_paedeatricoradult, GenderCode, address1_line1, address1_city, asp_postcodeouter, asp_postcodeinner, telephone1,
    mobilephone, EmailAddress1, asp_contactcarer, telephone2, Preferredcontactmethodcode, asp_consentobtained, asp_consenttype,
    asp_dateofdischarge, asp_referringdietitianid, asp_communitydietitianid, asp_deliveryinstructions, asp_patientconsentstoemail,
    asp_patientconsentstosms, asp_confbudgetholder, asp_daysplasticstto, asp_daysfeedtto, asp_gpcontactedcheckbox, asp_alertreason)
VALUES
    ('c1000000-0000-4000-8000-000000000001', 1, 0, 1, 1, '9434765919', 'Edith', 'Migrant', '1948-02-11', FALSE, 2,
     '3 Mill Lane', 'York', 'YO1', '7HH', '01904 000001', '07700 900001', 'edith@example.org', 'Tom Migrant', '01904 000002', 1, TRUE, 1,
     '2023-11-20', 'd1000000-0000-4000-8000-000000000002', 'd1000000-0000-4000-8000-000000000001', 'Leave with neighbour', TRUE,
     FALSE, TRUE, 10, NULL, FALSE, 'None'),
    ('c1000000-0000-4000-8000-000000000002', 1, NULL, 3, 6, '9434765927', 'Oliver', 'Migrant', '2015-06-30', TRUE, 1,
     '5 Mill Lane', 'York', 'YO1', '7HJ', '01904 000003', NULL, NULL, 'Sue Migrant', '01904 000004', 2, TRUE, 2,
     '2024-01-05', 'd1000000-0000-4000-8000-000000000002', 'd1000000-0000-4000-8000-000000000001', NULL, FALSE,
     TRUE, FALSE, NULL, 14, TRUE, NULL),
    ('c1000000-0000-4000-8000-000000000003', 1, 1, 1, 1, '9434765935', 'Ada', 'Moved', '1960-09-09', FALSE, 2,
     '7 Mill Lane', 'York', 'YO1', '7HK', NULL, NULL, NULL, NULL, NULL, 1, TRUE, 1,
     '2022-05-01', 'd1000000-0000-4000-8000-000000000002', 'd1000000-0000-4000-8000-000000000001', NULL, FALSE,
     FALSE, FALSE, NULL, NULL, FALSE, NULL),
    ('d1000000-0000-4000-8000-000000000001', 2, NULL, NULL, NULL, NULL, 'Dana', 'Community', NULL, NULL, 2,
     NULL, NULL, NULL, NULL, NULL, NULL, 'dana@example.org', NULL, NULL, NULL, NULL, NULL,
     NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);

INSERT INTO asp_PatientProduct (asp_patientproductid, asp_ContactId, asp_ProductNameId, asp_productnameidname, asp_InvoiceCategory,
    ASP_Quantity, asp_frequency, Asp_volumeper24hours, asp_volumeinformation, asp_deliverydate)
VALUES
    ('e1000000-0000-4000-8000-000000000001', 'c1000000-0000-4000-8000-000000000001', 'f1000000-0000-4000-8000-000000000001', 'Feed 1.5kcal', 2, 6, NULL, 1000, '1000ml over 20 hours', NULL),
    ('e1000000-0000-4000-8000-000000000002', 'c1000000-0000-4000-8000-000000000001', 'f1000000-0000-4000-8000-000000000002', 'Giving set', 3, 30, '1', NULL, NULL, NULL),
    ('e1000000-0000-4000-8000-000000000003', 'c1000000-0000-4000-8000-000000000002', 'f1000000-0000-4000-8000-000000000003', 'Syringe 60ml', 1, 0, '1', 0, NULL, NULL);

-- Shared helpers of the eRegistration schema (MariaDB, sql_mode=MSSQL, lower_case_table_names=1).
DELIMITER $$

-- A flag sent as text ('True'/'False', '1'/'0') by the data layer, as a BOOLEAN.
CREATE OR REPLACE FUNCTION fn_IsTrue(v VARCHAR(10)) RETURNS BOOLEAN DETERMINISTIC
BEGIN
    RETURN LOWER(TRIM(v)) IN ('true', '1');
END$$

-- A computed flag as a BOOLEAN column (an expression alone comes back as an integer).
CREATE OR REPLACE FUNCTION fn_Bool(v INT) RETURNS BOOLEAN DETERMINISTIC
BEGIN
    RETURN v <> 0;
END$$

DELIMITER ;

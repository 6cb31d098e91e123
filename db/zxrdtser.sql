-- The teacher computer's database that the student client reads (user root, password pass).
CREATE DATABASE IF NOT EXISTS zxrdtser CHARACTER SET utf8mb4;
USE zxrdtser;

-- Named values read by getValueByPara: km (4-character subject code), fm (2-character paper
-- code) and school (the school's name).
CREATE TABLE IF NOT EXISTS syspara (
    paraName VARCHAR(50) NOT NULL PRIMARY KEY,
    paraValue VARCHAR(255) NOT NULL DEFAULT ''
);

-- Files copied into the student's install folder; datafile_<km> and datafile_<fm> have the same
-- columns. md5 is the file's MD5 in upper-case hex: UPPER(MD5(fileBin)).
CREATE TABLE IF NOT EXISTS datafile_sysdll (
    fileName VARCHAR(255) NOT NULL,
    filePath VARCHAR(255) NOT NULL DEFAULT '',
    fileBin LONGBLOB NOT NULL,
    md5 CHAR(32) NOT NULL
);

DELIMITER //
CREATE OR REPLACE PROCEDURE getConStat(OUT my_con VARCHAR(20))
BEGIN
    SET my_con = 'success';
    SELECT my_con;
END //
CREATE OR REPLACE PROCEDURE getValueByPara(OUT my_Value VARCHAR(255), IN para_Name VARCHAR(50))
BEGIN
    SET my_Value = (SELECT paraValue FROM syspara WHERE paraName = para_Name);
    SELECT my_Value;
END //
DELIMITER ;

-- The program's database (MariaDB): design codes, concretes, spacer bolts, anchor geometry, order numbers and
-- variable names, with the stored procedures the program calls by name. Load as the server's root user:
--   mariadb < OBDETIA.Data/sql/OBDETIA.DB.sql
CREATE DATABASE IF NOT EXISTS obdetia CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'obdetia'@'localhost' IDENTIFIED BY 'obdetia';
CREATE USER IF NOT EXISTS 'obdetia'@'127.0.0.1' IDENTIFIED BY 'obdetia';
GRANT ALL PRIVILEGES ON obdetia.* TO 'obdetia'@'localhost';
GRANT ALL PRIVILEGES ON obdetia.* TO 'obdetia'@'127.0.0.1';
USE obdetia;

DROP TABLE IF EXISTS TAB_DESIGNCODES, TAB_CONCRETES, TAB_DS, TAB_LB_GEO, TAB_OBDETIA3_GEO, TAB_STB_GEO, TAB_ORDERNO,
                     TAB_VALUEVARENUM, TAB_VARNAMES;

-- ID is the EDesignCode value; the unit symbols are those of the project file.
CREATE TABLE TAB_DESIGNCODES (
  ID INT NOT NULL PRIMARY KEY, Description VARCHAR(50) NOT NULL, CountryCode INT NOT NULL,
  MainLinearUnit VARCHAR(10) NOT NULL, MainPointLoadUnit VARCHAR(10) NOT NULL, Enabled BOOLEAN NOT NULL);
INSERT INTO TAB_DESIGNCODES VALUES
  (1, 'ETAD', 49, 'cm', 'kN', FALSE),
  (2, 'DiBt', 49, 'cm', 'kN', FALSE),
  (5, 'NDS', 49, 'cm', 'kN', FALSE),
  (7, 'Classic', 49, 'cm', 'kN', TRUE),
  (8, 'FEM', 49, 'mm', 'kN', TRUE);

-- Moduli and strengths in N/mm².
CREATE TABLE TAB_CONCRETES (
  DesignCodeID INT NOT NULL, Description VARCHAR(20) NOT NULL, EModul DOUBLE NOT NULL, FckCyl DOUBLE NOT NULL,
  FckCube DOUBLE NOT NULL, IsEnabled BOOLEAN NOT NULL);
INSERT INTO TAB_CONCRETES VALUES
  (1, 'C30/37', 33000, 30, 37, TRUE), (1, 'C35/45', 34000, 35, 45, TRUE), (1, 'C40/50', 35000, 40, 50, TRUE),
  (5, 'C30/37', 33000, 30, 37, TRUE), (5, 'C35/45', 34000, 35, 45, TRUE),
  (7, 'C25/30', 31000, 25, 30, TRUE), (7, 'C30/37', 33000, 30, 37, TRUE), (7, 'C35/45', 34000, 35, 45, TRUE),
  (7, 'C45/55', 36000, 45, 55, FALSE),
  (8, 'C30/37', 33000, 30, 37, TRUE), (8, 'C35/45', 34000, 35, 45, TRUE),
  (2, 'C30/37', 33000, 30, 37, TRUE);

-- Spacer bolts (Druckschraube) by thread: diameters and e, t, LH, Hef, Hmin, Cmin, Smin in mm, FYK and EMODUL in
-- N/mm², resistances Nrd_g / Nrd_w in kN; DS13/DS18/DS25 tell which spacer-bolt types take the thread.
CREATE TABLE TAB_DS (
  Thread INT NOT NULL PRIMARY KEY, Enabled BOOLEAN NOT NULL, DS DOUBLE NOT NULL, DK DOUBLE NOT NULL,
  DSC DOUBLE NOT NULL, FYK DOUBLE NOT NULL, EMODUL DOUBLE NOT NULL, e DOUBLE NOT NULL, t DOUBLE NOT NULL,
  LH DOUBLE NOT NULL, DS13 BOOLEAN NOT NULL, DS18 BOOLEAN NOT NULL, DS25 BOOLEAN NOT NULL, Hef DOUBLE NOT NULL,
  Nrd_g DOUBLE NOT NULL, Nrd_w DOUBLE NOT NULL, Hmin DOUBLE NOT NULL, Cmin DOUBLE NOT NULL, Smin DOUBLE NOT NULL);
INSERT INTO TAB_DS VALUES
  (12, TRUE, 12, 30, 9.85, 640, 210000, 40, 20, 30, TRUE, TRUE, FALSE, 50, 9.5, 7.2, 80, 60, 100),
  (16, TRUE, 16, 40, 13.55, 640, 210000, 45, 25, 35, TRUE, TRUE, TRUE, 60, 14.2, 10.6, 100, 80, 120),
  (20, TRUE, 20, 50, 16.93, 640, 210000, 50, 30, 40, FALSE, TRUE, TRUE, 70, 19.8, 14.8, 120, 100, 150),
  (24, FALSE, 24, 60, 20.32, 640, 210000, 55, 35, 45, FALSE, FALSE, TRUE, 80, 25.0, 18.7, 140, 120, 180);

-- Anchor ties by load step (kN): D_VB, L_GWS, M in mm (rows[0] supplies them); per length category L_Kat (S, M, L,
-- XL, the classes of the order number) the hole positions Z1..Z{nHoles} (mm) at spacing a; a category's last hole
-- is the next one's second, so a length of about 115 to 510 mm meets an inner hole of one of them.
CREATE TABLE TAB_LB_GEO (
  Laststufe_kN DOUBLE NOT NULL, L_Kat VARCHAR(10) NOT NULL, D_VB INT NOT NULL, L_GWS INT NOT NULL, M INT NOT NULL,
  nHoles INT NOT NULL, a DOUBLE NOT NULL, Z1 INT NOT NULL, Z2 INT NOT NULL, Z3 INT NOT NULL, Z4 INT NOT NULL,
  Z5 INT NOT NULL, Z6 INT NOT NULL);
INSERT INTO TAB_LB_GEO
  SELECT s.kN, k.L_Kat, 16, 120, 20, 6, 25, k.Z1, k.Z1 + 25, k.Z1 + 50, k.Z1 + 75, k.Z1 + 100, k.Z1 + 125
  FROM (SELECT 5.0 AS kN UNION SELECT 8.0 UNION SELECT 11.5 UNION SELECT 16.0 UNION SELECT 22.0 UNION SELECT 34.0
        UNION SELECT 46.0 UNION SELECT 56.0) s
  CROSS JOIN (SELECT 'S' AS L_Kat, 100 AS Z1 UNION SELECT 'M', 200 UNION SELECT 'L', 300 UNION SELECT 'XL', 400) k
  ORDER BY s.kN, k.Z1;

-- Geometry of the OBDETIA-3 anchor per load step (mm).
CREATE TABLE TAB_OBDETIA3_GEO (
  Laststufe_kN DOUBLE NOT NULL PRIMARY KEY, bRT DOUBLE NOT NULL, P DOUBLE NOT NULL, t0 DOUBLE NOT NULL,
  R_MU_US_PB DOUBLE NOT NULL, H_ULW DOUBLE NOT NULL);
INSERT INTO TAB_OBDETIA3_GEO VALUES
  (5.0, 20, 8, 120, 15, 25), (8.0, 22, 9, 130, 16, 27), (11.5, 24, 10, 140, 18, 29), (16.0, 26, 11, 150, 20, 31),
  (22.0, 28, 12, 160, 22, 33), (34.0, 30, 13, 170, 24, 35), (46.0, 32, 14, 180, 26, 37), (56.0, 34, 15, 190, 28, 39);

-- Geometry of the OBDETIA-5 family per type (TYP: 5, 5Z, 5A, 5AZ; 5S, S and ST on the offsets of 5) and load step
-- (mm).
CREATE TABLE TAB_STB_GEO (
  TYP VARCHAR(10) NOT NULL, Laststufe_kN DOUBLE NOT NULL, Hxv_m DOUBLE NOT NULL, R_STB DOUBLE NOT NULL,
  H_ULW DOUBLE NOT NULL, R_Rohr DOUBLE NOT NULL, H_MU_US DOUBLE NOT NULL, PRIMARY KEY (TYP, Laststufe_kN));
INSERT INTO TAB_STB_GEO
  SELECT t.TYP, s.kN, 30 + s.n * 2 + t.d, 110 + s.n * 5, 25 + s.n, 12 + s.n, 18 + s.n
  FROM (SELECT 5.0 AS kN, 0 AS n UNION SELECT 8.0, 1 UNION SELECT 11.5, 2 UNION SELECT 16.0, 3 UNION SELECT 22.0, 4
        UNION SELECT 34.0, 5 UNION SELECT 46.0, 6 UNION SELECT 56.0, 7) s
  CROSS JOIN (SELECT '5' AS TYP, 0 AS d UNION SELECT '5Z', 5 UNION SELECT '5A', 2 UNION SELECT '5AZ', 7
              UNION SELECT '5S', 0 UNION SELECT 'S', 0 UNION SELECT 'ST', 0) t;

-- Order numbers of the components by key name.
CREATE TABLE TAB_ORDERNO (KeyName VARCHAR(100) NOT NULL PRIMARY KEY, OrderNo VARCHAR(30) NOT NULL);
INSERT INTO TAB_ORDERNO VALUES
  ('DS-13-12-100', '0250.130.012.100'), ('DS-13-16-100', '0250.130.016.100'), ('DS-18-16-100', '0250.180.016.100'),
  ('DS-18-16-120', '0250.180.016.120'), ('DS-18-20-100', '0250.180.020.100'), ('DS-25-20-100', '0250.250.020.100'),
  ('HFV', '0260.100.000'), ('HFV-B 1', '0260.110.001'), ('LD 13', '0270.130.000'), ('SPV', '0280.100.000'),
  ('OBDETIA-3-E-8.0', '0240.250.00002'), ('OBDETIA-3-M-8.0-M', '0240.220.00005'), ('OBDETIA-3-R-8.0', '0240.110.00002');

-- Variable names: the properties that have a symbol, and the symbol (name and index) per design code;
-- DesignCodeID 0 is the default entry.
CREATE TABLE TAB_VALUEVARENUM (ID VARCHAR(50) NOT NULL PRIMARY KEY);
INSERT INTO TAB_VALUEVARENUM VALUES ('Fv'), ('Fh'), ('Wd');
CREATE TABLE TAB_VARNAMES (
  VarProperty VARCHAR(50) NOT NULL, DesignCodeID INT NOT NULL, VarName VARCHAR(20) NOT NULL,
  VarIndex VARCHAR(20) NOT NULL, PRIMARY KEY (VarProperty, DesignCodeID));
INSERT INTO TAB_VARNAMES VALUES
  ('Fv', 0, 'F', 'v'), ('Fh', 0, 'F', 'h'), ('Wd', 0, 'w', 'd'),
  ('Fv', 1, 'N', 'Ed'), ('Fh', 1, 'V', 'Ed');

DROP PROCEDURE IF EXISTS qryDesignCodes;
DROP PROCEDURE IF EXISTS qryConcretesByDesignCode;
DROP PROCEDURE IF EXISTS QueryVarEnums;
DROP PROCEDURE IF EXISTS QueryVarNameByName;
CREATE PROCEDURE qryDesignCodes()
  SELECT ID, Description, CountryCode, MainLinearUnit, MainPointLoadUnit, Enabled FROM TAB_DESIGNCODES ORDER BY ID;
CREATE PROCEDURE qryConcretesByDesignCode(IN DesignCodeID INT)
  SELECT c.Description, c.EModul, c.FckCyl, c.FckCube, c.IsEnabled FROM TAB_CONCRETES c
  WHERE c.DesignCodeID = DesignCodeID ORDER BY c.FckCyl;
CREATE PROCEDURE QueryVarEnums()
  SELECT ID FROM TAB_VALUEVARENUM ORDER BY ID;
CREATE PROCEDURE QueryVarNameByName(IN PropertyName VARCHAR(50), IN DesignCode INT)
  SELECT v.VarProperty, v.VarName, v.VarIndex FROM TAB_VARNAMES v
  WHERE v.VarProperty = PropertyName AND v.DesignCodeID = DesignCode;

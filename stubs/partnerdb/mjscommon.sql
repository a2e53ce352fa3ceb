-- Stand-in for the partner product's common database (ASA "MJSCOMMON"), read by 036
-- MLWPridazoDatabaseClass over ODBC: the tables and columns the code reads, the two accounts it
-- logs on with (as 036 MLWPridazoDBExtractionClass passes them) and plain sample rows.
-- Run by start.sh as the cluster's owner; it may run again (rows are reset).
SET client_min_messages = warning;
SELECT 'CREATE ROLE "MJSDBOWNER" LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'MJSDBOWNER') \gexec
SELECT 'CREATE ROLE "MJSSESSION" LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'MJSSESSION') \gexec
ALTER ROLE "MJSDBOWNER" PASSWORD '<DBOWNER_PASSWORD>';
ALTER ROLE "MJSSESSION" PASSWORD '<SESSION_PASSWORD>';
SELECT 'CREATE DATABASE mjscommon OWNER "MJSDBOWNER" ENCODING ''UTF8'' TEMPLATE template0' WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'mjscommon') \gexec
\connect mjscommon
SET client_min_messages = warning;
SET ROLE "MJSDBOWNER";
CREATE TABLE IF NOT EXISTS SDT_DCTL (
  SysCD numeric(5) NOT NULL, OptCD numeric(5) NOT NULL, DTCD numeric(8) NOT NULL, DBCD numeric(8) NOT NULL,
  DTCtlCD1 numeric(8), DTCtlCD2 numeric(8), DTCtlCD3 numeric(8), DTCtlCD4 numeric(8),
  DTName varchar(128), SubDTName varchar(128), SProj date, EProj date,
  FreeFlg1 numeric(5), FreeFlg2 numeric(5), FreeFlg5 numeric(5), FreeItm1 numeric(10), FreeTxt1 varchar(32),
  PRIMARY KEY (SysCD, OptCD, DTCD, DBCD));
CREATE TABLE IF NOT EXISTS MENU_SYSINFO (
  SysCD numeric(5) NOT NULL, OptCD numeric(5) NOT NULL, DBFolder varchar(32), PRIMARY KEY (SysCD, OptCD));
GRANT SELECT ON SDT_DCTL, MENU_SYSINFO TO "MJSSESSION";
TRUNCATE SDT_DCTL, MENU_SYSINFO;
-- a corporation's accounts and corporate tax return, payroll, and a person's income tax return
INSERT INTO SDT_DCTL VALUES
  (4110, 0, 1, 1, 0, 2004, 0, 0, 'サンプル商事株式会社', 'サンプル商事', '2004-04-01', '2005-03-31', 1, NULL, NULL, NULL, NULL),
  (4410, 0, 2, 1, 2004, 0, 3, 1, 'サンプル商事株式会社', 'サンプル商事', '2004-04-01', '2005-03-31', NULL, NULL, NULL, NULL, NULL),
  (4210, 0, 3, 1, 0, 0, 0, 0, 'サンプル商事株式会社', 'サンプル商事', '2004-01-01', '2004-12-31', NULL, 16, NULL, NULL, NULL),
  (4430, 0, 4, 1, 2004, 0, 0, 0, '見本 太郎', '見本', '2004-01-01', '2004-12-31', NULL, NULL, NULL, NULL, NULL);
INSERT INTO MENU_SYSINFO VALUES (4110, 0, 'MAS'), (4410, 0, 'JUR'), (4210, 0, 'SUP'), (4430, 0, 'INC');

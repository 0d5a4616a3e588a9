-- The tables and columns SelroRo uses, in SQL Server's dialect (plainest form).

-- The service's start, its pass and the housekeeping
CREATE TABLE sfc_queueserver (queueserverid varchar(20), servername varchar(50), modulecode varchar(20), runintervalseconds int, active char(1), serverstate int, latestexecutionstamp datetime, created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE sfc_queueitem (commandsequenceid numeric(9,0), queueserverid varchar(20), commandaction varchar(20), commandobjectclass varchar(50), commandobjectid varchar(100), commandstate int, activationtime datetime, processstartstamp datetime, processstopstamp datetime, commandprocessor varchar(50), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE sfc_queueitemlog (commandsequenceid numeric(9,0), queueserverid varchar(20), commandaction varchar(20), commandobjectclass varchar(50), commandobjectid varchar(100), commandstate int, activationtime datetime, processstartstamp datetime, processstopstamp datetime, commandprocessor varchar(50), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE sfc_queuelog (commandsequenceid numeric(9,0), queueserverid varchar(20), logseverity int, messagetext varchar(4000), datatext varchar(8000), created datetime, created_by varchar(20));
CREATE TABLE programsetup (parm varchar(30), value varchar(100));
CREATE TABLE app_settings (app_section varchar(30), app_key varchar(50), app_value varchar(500), encrypted char(1));
CREATE TABLE geo_ext_appl_version_expired (appl_id varchar(50), version_number varchar(20));
CREATE TABLE increment (table_name varchar(50), last_used numeric(9,0));

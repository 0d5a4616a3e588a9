-- The tables and columns SelroRo uses (src/SelroRo/Database*.cs), in SQL Server's dialect, plainest form:
-- no keys or defaults; sequence keys numeric(9,0), flags char(1), dates datetime, blobs image.
-- The SQL Server stand-in loads it into an empty database (datetime and image come from its tsql.sql).

-- =====================================================================================
-- (1) Service start, every pass, housekeeping
--     (OnStart/first tick, SetLatestExecutionStamp, ServiceVersionOK, OdbcOK, ServiceIsActive,
--      DatabaseVersionOK, GetTeltevikConfiguration, InsertQueueLogRecord, queue item lists,
--      MoveDoneSfcQueueItemsToLog, run interval; increment is the key counter used by jobs 3 and 4)
-- =====================================================================================

CREATE TABLE sfc_queueserver (queueserverid varchar(20), servername varchar(60), modulecode varchar(20), runintervalseconds int, active char(1), serverstate int, latestexecutionstamp datetime, created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));

CREATE TABLE sfc_queueitem (commandsequenceid numeric(9,0), queueserverid varchar(20), commandaction varchar(20), commandobjectclass varchar(60), commandobjectid varchar(255), commandstate int, activationtime datetime, processstartstamp datetime, processstopstamp datetime, commandprocessor varchar(60), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));

CREATE TABLE sfc_queueitemlog (commandsequenceid numeric(9,0), queueserverid varchar(20), commandaction varchar(20), commandobjectclass varchar(60), commandobjectid varchar(255), commandstate int, activationtime datetime, processstartstamp datetime, processstopstamp datetime, commandprocessor varchar(60), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));

CREATE TABLE sfc_queuelog (commandsequenceid numeric(9,0), queueserverid varchar(20), logseverity int, messagetext varchar(8000), datatext varchar(8000), created datetime, created_by varchar(20));

CREATE TABLE programsetup (parm varchar(40), value varchar(255));

CREATE TABLE app_settings (app_section varchar(40), app_key varchar(60), app_value varchar(2000), encrypted char(1));

CREATE TABLE geo_ext_appl_version_expired (appl_id varchar(40), version_number varchar(20));

CREATE TABLE increment (table_name varchar(60), last_used numeric(9,0));

-- =====================================================================================
-- (2) Delete job (SelroRo.DeleteInspections: GetListOfInspectionsToDelete, SetInspectionDeleted,
--     SetInspectionCheckedIn, InsertQueueLogRecord) - queue tables are in (1)
-- =====================================================================================

CREATE TABLE ind_inspec_real (insp_seq_no numeric(9,0), site_seq_no numeric(9,0), inspec_type_id varchar(10), type char(1), act_date datetime, participants varchar(1024), control_note varchar(8000), terminal_inspec_mode varchar(10), act_init varchar(10), checked_out_init varchar(10), changed datetime, changed_by varchar(20));


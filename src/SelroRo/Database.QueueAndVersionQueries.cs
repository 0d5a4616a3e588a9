/*
 * Builds the SQL text that the rest of the Database class runs for a queue worker: reading and
 * setting the queue server's run interval, selecting queued items by action, moving an item
 * through processing, done, deleted or failed states, writing log rows, copying finished items
 * into a log table before deleting them, checking application versions and creating default rows
 * for an inspection's site. Each method only returns a string; running it is left to the callers.
 * Values are spliced in as SQL literals, with the queue server id 'MICRO', the audit user 'MT_srv'
 * and a local timestamp repeated across methods. The command states written here (2, 3, 4) must
 * stay in step with the states the purge queries filter on.
 */
using System;
using System.Configuration;

namespace SelroRo
{
  public partial class Database
  {
    /// <summary>
    /// Returns one T-SQL batch that makes sure the site of the given inspection has a placeholder
    /// row in each of fifteen wcat tables, inserting only where none exists. The site is found
    /// through ind_inspec_real, so insp_seq_no needs to match a row there, because every existence
    /// check and insert uses that site_seq_no. Re-running the batch for the same site inserts
    /// nothing new.
    /// </summary>
    private string Sql_Insert_auto_records(string insp_seq_no)
    {
      // The treatment facility block must run first, because the seven tables keyed on tf_seq_no
      // (filter through other technique) read it back with TOP 1. If a site has several
      // facilities, any one of them may be picked. The remaining seven tables are keyed on
      // site_seq_no directly. Every flag column gets '9' through @none, and preparedness has no
      // comments column. Each block runs in its own transaction so that the counter bump and the
      // insert commit together. A new key is the SOURCE counter times 1000000 plus the table's
      // counter after the bump: SOURCE 7 and wcat_filter counter 41 gives 7 * 1000000 + 42 =
      // 7000042.
      var sql = 
      @"
      DECLARE @site_seq_no numeric(9);
      DECLARE @comments varchar(100);
      DECLARE @element_no varchar(10);
      DECLARE @created datetime;
      DECLARE @created_by varchar(6);
      DECLARE @none varchar(1);

      SET @site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + @");
      SET @comments = 'Auto oprettet af MT_srv';
      SET @element_no = 'auto';
      SET @created = GETDATE();
      SET @created_by = 'MT_srv';
      SET @none = '9';

      if not exists (SELECT 'x' FROM wcat_treatment_facility WHERE wcat_treatment_facility.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_treatment_facility';
        INSERT INTO wcat_treatment_facility (tf_seq_no, site_seq_no, locked, enclosed, alarm_security, ventilation, fire_fighting_water_collect, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_treatment_facility')), @site_seq_no, @none, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      DECLARE @tf_seq_no numeric(9);
      SET @tf_seq_no = (SELECT TOP 1 tf_seq_no FROM wcat_treatment_facility WHERE site_seq_no = @site_seq_no);

      if not exists (SELECT 'x' FROM wcat_filter WHERE wcat_filter.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_filter';
        INSERT INTO wcat_filter (filter_seq_no, tf_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_filter')), @tf_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_oxygenation WHERE wcat_oxygenation.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_oxygenation';
        INSERT INTO wcat_oxygenation (oxy_seq_no, tf_seq_no, element_no, reaction_basin, air_ventilation, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_oxygenation')), @tf_seq_no, @element_no, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_special_water_treatment WHERE wcat_special_water_treatment.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_special_water_treatment';
        INSERT INTO wcat_special_water_treatment (spec_treat_seq_no, tf_seq_no, element_no, status, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_special_water_treatment')), @tf_seq_no, @element_no, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_flush_water WHERE wcat_flush_water.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_flush_water';
        INSERT INTO wcat_flush_water (flush_seq_no, tf_seq_no, settling_basin, settling_basin_enclosed, settling_basin_locked, flush_water_reuse, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_flush_water')), @tf_seq_no, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_flush_pump WHERE wcat_flush_pump.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_flush_pump';
        INSERT INTO wcat_flush_pump (pump_seq_no, tf_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_flush_pump')), @tf_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_water_gauge WHERE wcat_water_gauge.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_water_gauge';
        INSERT INTO wcat_water_gauge (gauge_seq_no, tf_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_water_gauge')), @tf_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_other_technique WHERE wcat_other_technique.tf_seq_no = @tf_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_other_technique';
        INSERT INTO wcat_other_technique (other_seq_no, tf_seq_no, other_compressors, sro_plants, dehumidifiers, other, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_other_technique')), @tf_seq_no, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_service_reservoir WHERE wcat_service_reservoir.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_service_reservoir';
        INSERT INTO wcat_service_reservoir (reservoir_seq_no, site_seq_no, element_no, ventilation, overflow, alarm_w_level_high, alarm_w_level_low, alarm_trespass, enclosed, planting_nearby, fire_hydrant, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_service_reservoir')), @site_seq_no, @element_no, @none, @none, @none, @none, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_hydrophore WHERE wcat_hydrophore.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_hydrophore';
        INSERT INTO wcat_hydrophore (hydro_seq_no, site_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_hydrophore')), @site_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_service_pump WHERE wcat_service_pump.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_service_pump';
        INSERT INTO wcat_service_pump (pump_seq_no, site_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_service_pump')), @site_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_water_tower WHERE wcat_water_tower.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_water_tower';
        INSERT INTO wcat_water_tower (tower_seq_no, site_seq_no, element_no, ventilation, overflow, alarm_w_level_high, alarm_w_level_low, alarm_trespass, enclosed, planting_nearby, fire_hydrant, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_water_tower')), @site_seq_no, @element_no, @none, @none, @none, @none, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_booster WHERE wcat_booster.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_booster';
        INSERT INTO wcat_booster (booster_seq_no, site_seq_no, element_no, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_booster')), @site_seq_no, @element_no, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_dist_system WHERE wcat_dist_system.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_dist_system';
        INSERT INTO wcat_dist_system (system_seq_no, site_seq_no, sectioning, return_flow_protection, standpipes, wells, comments, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_dist_system')), @site_seq_no, @none, @none, @none, @none, @comments, @created, @created_by;
        COMMIT TRANSACTION;
      end

      if not exists (SELECT 'x' FROM wcat_preparedness WHERE wcat_preparedness.site_seq_no = @site_seq_no)
      begin
        BEGIN TRANSACTION;
        UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'wcat_preparedness';
        INSERT INTO wcat_preparedness (preparedness_seq_no, site_seq_no, waterquality, control_by_law, notification_obligations, management_system, waterworks_operation, waterworks_hygiene, condition_report_own, condition_report_other, maintenance_schedule, contingency_plan, emergency_water, emergency_power, exeption, created, created_by)
        SELECT CONVERT(NUMERIC,(SELECT increment.last_used * 1000000 FROM increment WHERE increment.table_name = 'SOURCE') + (SELECT last_used FROM increment WHERE table_name = 'wcat_preparedness')), @site_seq_no, @none, @none, @none, @none, @none, @none, @none, @none, @none, @none, @none, @none, @none, @created, @created_by;
        COMMIT TRANSACTION;
      end
      ";

      return sql;
    }

    /// <summary>
    /// Builds an INSERT ... SELECT of constant values, so running it adds exactly one queue server
    /// row. Every value is fixed apart from the creation time. Running it twice adds a second row
    /// with the same QueueServerId unless the table prevents that.
    /// </summary>
    private string Sql_InsertSFC_QueueServer()
    {
      string queueServerId = @"'MICRO'";
      string serverName = @"'GeoServer for Teltevik'";
      string moduleCode = @"'MICRO'";
      string runIntervalSeconds = @"60";
      string active = @"'1'";
      // This value is an int, so it is concatenated without quotes. The string values above
      // already carry their own quotes, and runIntervalSeconds is deliberately unquoted.
      int serverState = 1;
      // The "s" format gives local time as yyyy-MM-ddTHH:mm:ss with no offset. It is wrapped in
      // quotes so SQL Server parses it as a datetime literal.
      string created = @"'" + DateTime.Now.ToString("s") + @"'";
      string created_by = @"'MT_srv'";
      
      string sql = "INSERT INTO SFC_QueueServer ( QueueServerId, ServerName, ModuleCode, RunIntervalSeconds, Active, ServerState, created, created_by)";
      sql = sql + " SELECT ";
      sql = sql + queueServerId + ", ";
      sql = sql + serverName + ", ";
      sql = sql + moduleCode + ", ";
      sql = sql + runIntervalSeconds + ", ";
      sql = sql + active + ", ";
      sql = sql + serverState + ", ";
      sql = sql + created + ", ";
      sql = sql + created_by;
      return sql;
    }

    /// <summary>
    /// Only the active row ('1') is read. The result is empty if no such row exists, so callers
    /// must handle a missing interval.
    /// </summary>
    private string Sql_SelectQueueServerRunIntervalSeconds()
    {
      string sql = "SELECT s.runintervalseconds FROM sfc_queueserver s WHERE s.queueserverid = 'MICRO' AND s.active = '1'";
      return sql;
    }

    /// <summary>
    /// The update ignores the active flag, so every row with this server id gets the new interval.
    /// The parameter is an int, so it is concatenated unquoted. For example, 120 yields
    /// "runintervalseconds = 120".
    /// </summary>
    private string Sql_UpdateQueueServerRunIntervalSeconds(int runIntervalSeconds)
    {
      string queueServerId = @"'MICRO'";
      string newRunIntervalSeconds = runIntervalSeconds.ToString();
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueserver SET runintervalseconds = " + newRunIntervalSeconds + ", changed = " + changed + ", changed_by = " + changed_by + " WHERE queueserverid = " + queueServerId;
      return sql;
    }

    /// <summary>
    /// Selects pending items for one command action, ordered by commandsequenceid so items are
    /// handled in sequence order. Both branches return two columns: the sequence id and an object
    /// id string.
    /// </summary>
    private string Sql_SelectQueueItems(Action action)
    {
      // Any action other than Retrieve or Delete falls through to "Send".
      string selectedAction = "Send";
      if (action == Action.Retrieve) selectedAction = "Retrieve";
      if (action == Action.Delete) selectedAction = "Delete";

      // The setting is read on every call and must be present, since its Length is read. An empty
      // value selects the plain query.
      string debugsiteid = ConfigurationManager.AppSettings["debug_site_id"];
      if (action == Action.Send && debugsiteid.Length > 0)
      {
        // For Send only, the debug site id is appended to each object id with a pipe. Object id
        // "123" and setting "X" come back as "123|X", so the caller splits the same way in both
        // branches.
        string sql = "SELECT q.commandsequenceid, q.commandobjectid + '|' + '" + debugsiteid + "' FROM sfc_queueitem q WHERE q.queueserverid = 'MICRO' AND q.commandaction = '" + selectedAction + "' ORDER BY q.commandSequenceid";
        return sql;
      }
      else
      {
        string sql = "SELECT q.commandsequenceid, q.commandobjectid FROM sfc_queueitem q WHERE q.queueserverid = 'MICRO' AND q.commandaction = '" + selectedAction + "' ORDER BY q.commandSequenceid";
        return sql;
      }
    }

    /// <summary>
    /// Moves an item into processing. It rewrites the action to 'Retrieve', so a later Retrieve
    /// selection picks the item up again. It sets state 2, stamps the start time and stores the
    /// three relation ids joined by pipes. For example, insp 5, site 7 and ext 9 become "5|7|9"
    /// before SqlLiteral is applied.
    /// </summary>
    private string Sql_UpdateQueueItemProcessing(RelationId relationId)
    {
      string commandSequenceId = SqlLiteral(relationId.queue_id);
      string newCommandAction = "'Retrieve'";
      string newCommandObjectId = SqlLiteral(relationId.insp_seq_no + "|" + relationId.site_id + "|" + relationId.ext_id);
      // State 2 is not in the purge filters, which keep 3 and optionally 4, so a processing item
      // is never archived or deleted.
      int newCommandState = 2;
      string newProcessStartStamp = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueitem SET commandaction = " + newCommandAction + ", commandobjectid = " + newCommandObjectId + ", commandstate = " + newCommandState + ", processstartstamp = " + newProcessStartStamp + ", changed = " + changed + ", changed_by = " + changed_by + " WHERE commandsequenceid = " + commandSequenceId;
      return sql;
    }

    /// <summary>
    /// Marks an item as failed with state 4. Only insp_seq_no and site_id are kept in the object
    /// id, without ext_id. The failure time goes into processstartstamp, not processstopstamp.
    /// </summary>
    private string Sql_UpdateQueueItemFailed(RelationId relationId)
    {
      string commandSequenceId = SqlLiteral(relationId.queue_id);
      string newCommandAction = "'Failed'";
      string newCommandObjectId = SqlLiteral(relationId.insp_seq_no + "|" + relationId.site_id);
      int newCommandState = 4;
      string newProcessStartStamp = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueitem SET commandaction = " + newCommandAction + ", commandobjectid = " + newCommandObjectId + ", commandstate = " + newCommandState + ", processstartstamp = " + newProcessStartStamp + ", changed = " + changed + ", changed_by = " + changed_by + " WHERE commandsequenceid = " + commandSequenceId;
      return sql;
    }

    /// <summary>
    /// Finishes a retrieve with state 3 and a stop stamp. The object id is left as it was during
    /// processing.
    /// </summary>
    private string Sql_UpdateQueueItemDone(RelationId relationId)
    {
      string commandSequenceId = SqlLiteral(relationId.queue_id);
      string newCommandAction = "'Retrieved'";
      int newCommandState = 3;
      string newProcessStopStamp = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueitem SET commandaction = " + newCommandAction + ", commandstate = " + newCommandState + ", processstopstamp = " + newProcessStopStamp + ", changed = " + changed + ", changed_by = " + changed_by + " WHERE commandsequenceid = " + commandSequenceId;
      return sql;
    }

    /// <summary>
    /// Deletion uses the same state 3 as a finished retrieve. Only the action text 'Deleted' tells
    /// the two apart, and both are purged by the state-3 filter.
    /// </summary>
    private string Sql_UpdateQueueItemDeleted(RelationId relationId)
    {
      string commandSequenceId = SqlLiteral(relationId.queue_id);
      string newCommandAction = "'Deleted'";
      int newCommandState = 3;
      string newProcessStopStamp = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueitem SET commandaction = " + newCommandAction + ", commandstate = " + newCommandState + ", processstopstamp = " + newProcessStopStamp + ", changed = " + changed + ", changed_by = " + changed_by + " WHERE commandsequenceid = " + commandSequenceId;
      return sql;
    }

    /// <summary>
    /// Builds one sfc_queuelog insert. logseverity is inserted exactly as passed, so the caller
    /// must supply a ready SQL literal or number. The message text has its apostrophes doubled and
    /// is always quoted, and null becomes an empty string.
    /// </summary>
    private string Sql_InsertQueueLogRecord(string a_commandsequenceid, string a_logseverity, string a_messagetext, Exception e = null)
    {
      string commandsequenceid = "NULL";
      string queueserverid = @"'MICRO'";
      string logseverity = a_logseverity;
      string messagetext = @"'" + (a_messagetext ?? "").Replace("'", "''") + @"'";
      string datatext = "NULL";
      string created = @"'" + DateTime.Now.ToString("s") + @"'";
      string created_by = @"'MT_srv'";

      // An empty sequence id writes SQL NULL, for log lines that belong to no item. A non-empty
      // one is inserted unquoted, so it must be a numeric literal. The argument itself must not be
      // null, because its Length is read.
      if (a_commandsequenceid.Length > 0) commandsequenceid = a_commandsequenceid;

      if (e != null)
      {
        // Apostrophes in the exception text are replaced with an acute accent rather than doubled,
        // so the stored text differs from e.ToString() there. The full ToString output, including
        // the stack trace, goes into datatext with an "Exception: " prefix.
        string exception = e.ToString().Replace("'", "´");
        datatext = "'Exception: " + exception + "'";
      }
      string sql = "INSERT INTO sfc_queuelog ( commandsequenceid, queueserverid, logseverity, messagetext, datatext, created, created_by ) VALUES ( " + commandsequenceid + ", " + queueserverid + ", " + logseverity + ", " + messagetext + ", " + datatext + ", " + created + ", " + created_by + ")";

      return sql;
    }

    /// <summary>
    /// Copies finished items (state 3, plus failed state 4 when asked) into sfc_queueitemlog column
    /// for column. Run it before Sql_DeleteQueueItemRecords with the same flag. Otherwise the
    /// delete removes rows that were never copied, or the copy leaves rows that are copied again on
    /// the next run.
    /// </summary>
    private string Sql_InsertQueueItemLogRecords(bool includeFailedCommands)
    {
      string whereStatePart = "AND i.commandstate = 3";
      if (includeFailedCommands) whereStatePart = "AND (i.commandstate = 3 OR i.commandstate = 4)";

      string sql = "INSERT INTO sfc_queueitemlog ( commandsequenceid, queueserverid, commandaction, commandobjectclass, commandobjectid, commandstate, activationtime, processstartstamp, processstopstamp, commandprocessor, created, created_by, changed, changed_by) SELECT i.commandsequenceid, i.queueserverid, i.commandaction, i.commandobjectclass, i.commandobjectid, i.commandstate, i.activationtime, i.processstartstamp, i.processstopstamp, i.commandprocessor, i.created, i.created_by, i.changed, i.changed_by FROM sfc_queueitem i WHERE i.queueserverid = 'MICRO' " + whereStatePart;
      return sql;
    }

    /// <summary>
    /// Uses the same state filter as the archive query, so that together they move rather than lose
    /// rows. State 2 items are never touched.
    /// </summary>
    private string Sql_DeleteQueueItemRecords(bool includeFailedCommands)
    {
      string whereStatePart = "AND commandstate = 3";
      if (includeFailedCommands) whereStatePart = "AND (commandstate = 3 OR commandstate = 4)";

      string sql = "DELETE FROM sfc_queueitem WHERE queueserverid = 'MICRO' " + whereStatePart;
      return sql;
    }

    /// <summary>
    /// latestexecutionstamp comes from the database clock (GETDATE), while changed uses the
    /// application's local clock, so the two can differ.
    /// </summary>
    private string Sql_UpdateQueueServerLatestExecutionStamp()
    {
      string queueServerId = @"'MICRO'";
      string changed = @"'" + DateTime.Now.ToString("s") + @"'";
      string changed_by = @"'MT_srv'";
      string sql = "UPDATE sfc_queueserver SET latestexecutionstamp = GETDATE(), changed = " + changed + ", changed_by = " + changed_by + " WHERE queueserverid = " + queueServerId;
      return sql;
    }

    /// <summary>
    /// Calls the stored procedure geokon.up_geo_ext_appl_version_current with the application id,
    /// the version and a fixed '1'. Null arguments become empty strings, and apostrophes are
    /// doubled.
    /// </summary>
    private string Sql_UpdateGeoExtApplVersionCurrent(string applId, string versionNumber)
    {
      string appl_id = "'" + (applId ?? "").Replace("'", "''") + "'";
      string version_number = "'" + (versionNumber ?? "").Replace("'", "''") + "'";
      string sql = "geokon.up_geo_ext_appl_version_current " + appl_id + ", " + version_number + ", '1'";
      return sql;
    }

    /// <summary>
    /// Returns '0' when the pair is listed in geo_ext_appl_version_expired and '1' otherwise. The
    /// inner query is a scalar subquery, so it needs at most one matching row; otherwise SQL Server
    /// raises an error instead of returning a value.
    /// </summary>
    private string Sql_SelectGeoExtApplVersionExpired(string applId, string versionNumber)
    {
      string appl_id = "'" + (applId ?? "").Replace("'", "''") + "'";
      string version_number = "'" + (versionNumber ?? "").Replace("'", "''") + "'";
      string sql = "SELECT COALESCE((SELECT '0' FROM geo_ext_appl_version_expired WHERE appl_id = " + appl_id + " AND version_number = " + version_number + "), '1')";
      return sql;
    }
  }
}

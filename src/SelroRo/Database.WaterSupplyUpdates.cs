/*
 * Builds SQL text for writing water-supply inspection data into per-table records, one builder per
 * target table. Nothing here opens a connection or runs a command; each method only returns a
 * string. Values are spliced in as literals: EscapeSqlLiteral doubles single quotes and
 * QuoteSqlIdentifier brackets column names. Every update and insert except the preparedness date
 * update stamps changed or created with the local time in "s" format and the fixed user 'MT_srv'.
 * The per-table updates share one shape (a non-empty value is written only where the column
 * differs or is NULL, an empty value clears it), and the media inserts expect the executing
 * command to bind the file bytes as @file.
 */
namespace SelroRo
{
    using System;
    using System.Data.SqlClient;
    using System.Linq;

    public partial class Database
    {
        #region UPDATE DATABASE QUERIES
        /// <summary>
        /// Escapes a value for use inside a quoted sql literal
        /// </summary>
        /// <param name="value">raw value</param>
        /// <returns>escaped value</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // A null input comes back as null, and because C# treats a null operand of string + as
            // empty, callers that wrap the result in quotes end up with the literal ''. Only the
            // single quote is touched: it's becomes it''s, which the server reads back as it's
            // inside the quotes. Percent, underscore and brackets pass through unchanged, so a
            // LIKE pattern needs its own escaping on top of this.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Delimits a column name for use as a sql identifier
        /// </summary>
        /// <param name="name">column name</param>
        /// <returns>delimited identifier</returns>
        private static string QuoteSqlIdentifier(string name)
        {
            // Brackets the name and doubles every closing bracket so it stays one identifier, e.g.
            // a]b becomes [a]]b], and null becomes []. The update builders then prefix it with the
            // table name and a dot, as in sampling_place.[a]]b].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Update sampling place
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_sampling_place(string columnName, string a_place_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // The parameter is overwritten once with its bracketed form, so the SET clause and
            // both WHERE tests below use the same text.
            columnName = QuoteSqlIdentifier(columnName);
            // The key goes in as a quoted string literal whatever the column type, leaving any
            // conversion to the server; a null key becomes '' here.
            string place_seq_no = "'" + EscapeSqlLiteral(a_place_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // The "s" pattern gives local time as yyyy-MM-ddTHH:mm:ss with no offset and the same
            // layout in every culture. It is taken when the text is built, so a query kept and run
            // later carries the build time, not the run time.
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            // Fixed user written to changed_by; the other writers here store the same string in
            // changed_by or created_by.
            string changed_by = "'MT_srv'";
            // Tested on the raw argument, so only an exact empty string takes the clearing branch.
            // A single space is written as a value, and a null a_value throws
            // NullReferenceException at this Length read.
            if (a_value.Length > 0)
            {
                // Rows already holding the value are skipped, so changed and changed_by move only
                // on a real change and the affected-row count reports real changes. Example with
                // a_value "A": a row holding 'A' gives 0 rows. For a row holding NULL, col <> 'A'
                // is unknown rather than true, which is why IS NULL is ORed in, and that row is
                // updated.
                sql = "UPDATE sampling_place " +
                      "SET sampling_place." + columnName + " = " + value + ", sampling_place.changed = " + changed + ", sampling_place.changed_by = " + changed_by + " " +
                      "WHERE (sampling_place." + columnName + " <> " + value + " OR sampling_place." + columnName + " IS NULL) AND sampling_place.place_seq_no = " + place_seq_no;

                return sql;
            }

            // An empty value clears the column. The IS NOT NULL guard leaves an already-NULL
            // column untouched with its old changed stamp, so "" on a NULL column updates 0 rows.
            sql = "UPDATE sampling_place " +
                "SET sampling_place." + columnName + " = NULL, sampling_place.changed = " + changed + ", sampling_place.changed_by = " + changed_by + " " +
                "WHERE (sampling_place." + columnName + " IS NOT NULL) AND sampling_place.place_seq_no = " + place_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_treatment_facility
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_treatment_facility(string columnName, string a_tf_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Same build as the sampling_place update with table and key swapped: bracket the
            // column, quote key and value, stamp time and user.
            columnName = QuoteSqlIdentifier(columnName);
            // Rows are found by tf_seq_no; Sql_Insert_Media_Water reads tf_seq_no from this same
            // table to link media to the inspected site's treatment facility.
            string tf_seq_no = "'" + EscapeSqlLiteral(a_tf_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value selects the NULL branch; any other string, however short, is written
            // as given.
            if (a_value.Length > 0)
            {
                // Example: a column holding '12' with a_value "12" is not rewritten and keeps its
                // changed time, while a_value "15" updates it and stamps changed.
                sql = "UPDATE wcat_treatment_facility " +
                      "SET wcat_treatment_facility." + columnName + " = " + value + ", wcat_treatment_facility.changed = " + changed + ", wcat_treatment_facility.changed_by = " + changed_by + " " +
                      "WHERE (wcat_treatment_facility." + columnName + " <> " + value + " OR wcat_treatment_facility." + columnName + " IS NULL) AND wcat_treatment_facility.tf_seq_no = " + tf_seq_no;

                return sql;
            }

            // Clearing applies only where the column currently holds something, so repeating a
            // clear changes nothing.
            sql = "UPDATE wcat_treatment_facility " +
                "SET wcat_treatment_facility." + columnName + " = NULL, wcat_treatment_facility.changed = " + changed + ", wcat_treatment_facility.changed_by = " + changed_by + " " +
                "WHERE (wcat_treatment_facility." + columnName + " IS NOT NULL) AND wcat_treatment_facility.tf_seq_no = " + tf_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_filter
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_filter(string columnName, string a_filter_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // The caller's column name is bracketed as given; if the table has no such column the
            // server rejects the statement when it runs.
            columnName = QuoteSqlIdentifier(columnName);
            string filter_seq_no = "'" + EscapeSqlLiteral(a_filter_seq_no) + "'";
            // A numeric-looking value such as 3.5 still goes in quoted as '3.5'; turning it into
            // the column's type is left to the server.
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Only an empty string clears; the check reads the raw argument before any quoting is
            // applied.
            if (a_value.Length > 0)
            {
                // Both WHERE parts must hold, so a filter_seq_no with no row yields 0 affected
                // rows rather than an error.
                sql = "UPDATE wcat_filter " +
                      "SET wcat_filter." + columnName + " = " + value + ", wcat_filter.changed = " + changed + ", wcat_filter.changed_by = " + changed_by + " " +
                      "WHERE (wcat_filter." + columnName + " <> " + value + " OR wcat_filter." + columnName + " IS NULL) AND wcat_filter.filter_seq_no = " + filter_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_filter " +
                "SET wcat_filter." + columnName + " = NULL, wcat_filter.changed = " + changed + ", wcat_filter.changed_by = " + changed_by + " " +
                "WHERE (wcat_filter." + columnName + " IS NOT NULL) AND wcat_filter.filter_seq_no = " + filter_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_oxygenation
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_oxygenation(string columnName, string a_oxy_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // As in the other per-table builders, the bracketed column is reused for SET and for
            // the comparisons.
            columnName = QuoteSqlIdentifier(columnName);
            // oxy_seq_no keys the row; it is quoted and its single quotes doubled like every other
            // literal in this file.
            string oxy_seq_no = "'" + EscapeSqlLiteral(a_oxy_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Non-empty values overwrite only differing or NULL columns and empty ones clear only
            // non-NULL columns, so either branch may legitimately touch 0 rows.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_oxygenation " +
                      "SET wcat_oxygenation." + columnName + " = " + value + ", wcat_oxygenation.changed = " + changed + ", wcat_oxygenation.changed_by = " + changed_by + " " +
                      "WHERE (wcat_oxygenation." + columnName + " <> " + value + " OR wcat_oxygenation." + columnName + " IS NULL) AND wcat_oxygenation.oxy_seq_no = " + oxy_seq_no;

                return sql;
            }

            // A clear still stamps changed and changed_by, since setting NULL counts as a change
            // to the row.
            sql = "UPDATE wcat_oxygenation " +
                "SET wcat_oxygenation." + columnName + " = NULL, wcat_oxygenation.changed = " + changed + ", wcat_oxygenation.changed_by = " + changed_by + " " +
                "WHERE (wcat_oxygenation." + columnName + " IS NOT NULL) AND wcat_oxygenation.oxy_seq_no = " + oxy_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_special_water_treatment
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_special_water_treatment(string columnName, string a_spec_treat_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Same pattern, keyed by spec_treat_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string spec_treat_seq_no = "'" + EscapeSqlLiteral(a_spec_treat_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // Each builder reads the clock on its own, so two queries built for one save can carry
            // different changed times.
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            if (a_value.Length > 0)
            {
                // Example: a_value "x'y" is sent as 'x''y' in both the SET and the <> test, so the
                // comparison sees the same text the column would be given.
                sql = "UPDATE wcat_special_water_treatment " +
                      "SET wcat_special_water_treatment." + columnName + " = " + value + ", wcat_special_water_treatment.changed = " + changed + ", wcat_special_water_treatment.changed_by = " + changed_by + " " +
                      "WHERE (wcat_special_water_treatment." + columnName + " <> " + value + " OR wcat_special_water_treatment." + columnName + " IS NULL) AND wcat_special_water_treatment.spec_treat_seq_no = " + spec_treat_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_special_water_treatment " +
                "SET wcat_special_water_treatment." + columnName + " = NULL, wcat_special_water_treatment.changed = " + changed + ", wcat_special_water_treatment.changed_by = " + changed_by + " " +
                "WHERE (wcat_special_water_treatment." + columnName + " IS NOT NULL) AND wcat_special_water_treatment.spec_treat_seq_no = " + spec_treat_seq_no;

            return sql;
        }


        /// <summary>
        /// Update wcat_flush_water
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_flush_water(string columnName, string a_flush_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by flush_seq_no; the table name is written into every clause of both
            // statements, so renaming the table means editing each string.
            columnName = QuoteSqlIdentifier(columnName);
            string flush_seq_no = "'" + EscapeSqlLiteral(a_flush_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Only the empty string clears; nothing trims the value, so "  " is sent as two
            // spaces.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_flush_water " +
                      "SET wcat_flush_water." + columnName + " = " + value + ", wcat_flush_water.changed = " + changed + ", wcat_flush_water.changed_by = " + changed_by + " " +
                      "WHERE (wcat_flush_water." + columnName + " <> " + value + " OR wcat_flush_water." + columnName + " IS NULL) AND wcat_flush_water.flush_seq_no = " + flush_seq_no;

                return sql;
            }

            // The clear branch compares no value, only the key and whether the column is non-NULL.
            sql = "UPDATE wcat_flush_water " +
                "SET wcat_flush_water." + columnName + " = NULL, wcat_flush_water.changed = " + changed + ", wcat_flush_water.changed_by = " + changed_by + " " +
                "WHERE (wcat_flush_water." + columnName + " IS NOT NULL) AND wcat_flush_water.flush_seq_no = " + flush_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_flush_pump
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_flush_pump(string columnName, string a_pump_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // This table's key is named pump_seq_no, as in wcat_service_pump; only the table name
            // in the text keeps the two apart.
            columnName = QuoteSqlIdentifier(columnName);
            string pump_seq_no = "'" + EscapeSqlLiteral(a_pump_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Same empty-string rule: "" clears, anything else is written.
            if (a_value.Length > 0)
            {
                // Changed and changed_by are set in the same statement as the column, so they move
                // together or not at all.
                sql = "UPDATE wcat_flush_pump " +
                      "SET wcat_flush_pump." + columnName + " = " + value + ", wcat_flush_pump.changed = " + changed + ", wcat_flush_pump.changed_by = " + changed_by + " " +
                      "WHERE (wcat_flush_pump." + columnName + " <> " + value + " OR wcat_flush_pump." + columnName + " IS NULL) AND wcat_flush_pump.pump_seq_no = " + pump_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_flush_pump " +
                "SET wcat_flush_pump." + columnName + " = NULL, wcat_flush_pump.changed = " + changed + ", wcat_flush_pump.changed_by = " + changed_by + " " +
                "WHERE (wcat_flush_pump." + columnName + " IS NOT NULL) AND wcat_flush_pump.pump_seq_no = " + pump_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_other_technique
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_other_technique(string columnName, string a_other_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by other_seq_no; the rest of the build matches the other per-table updates.
            columnName = QuoteSqlIdentifier(columnName);
            string other_seq_no = "'" + EscapeSqlLiteral(a_other_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The branch choice decides both the SET and the WHERE, so the two statements differ
            // in their value test as well.
            if (a_value.Length > 0)
            {
                // A changed column is written and stamped in one statement; an unchanged one
                // leaves the row as it was.
                sql = "UPDATE wcat_other_technique " +
                      "SET wcat_other_technique." + columnName + " = " + value + ", wcat_other_technique.changed = " + changed + ", wcat_other_technique.changed_by = " + changed_by + " " +
                      "WHERE (wcat_other_technique." + columnName + " <> " + value + " OR wcat_other_technique." + columnName + " IS NULL) AND wcat_other_technique.other_seq_no = " + other_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_other_technique " +
                "SET wcat_other_technique." + columnName + " = NULL, wcat_other_technique.changed = " + changed + ", wcat_other_technique.changed_by = " + changed_by + " " +
                "WHERE (wcat_other_technique." + columnName + " IS NOT NULL) AND wcat_other_technique.other_seq_no = " + other_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_water_gauge
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_water_gauge(string columnName, string a_gauge_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by gauge_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string gauge_seq_no = "'" + EscapeSqlLiteral(a_gauge_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Example: a_value "" on a row whose column holds '7' takes the clearing branch, sets
            // it to NULL and updates 1 row.
            if (a_value.Length > 0)
            {
                // The same quoted value appears twice, once to write and once to compare, so both
                // always agree.
                sql = "UPDATE wcat_water_gauge " +
                      "SET wcat_water_gauge." + columnName + " = " + value + ", wcat_water_gauge.changed = " + changed + ", wcat_water_gauge.changed_by = " + changed_by + " " +
                      "WHERE (wcat_water_gauge." + columnName + " <> " + value + " OR wcat_water_gauge." + columnName + " IS NULL) AND wcat_water_gauge.gauge_seq_no = " + gauge_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_water_gauge " +
                "SET wcat_water_gauge." + columnName + " = NULL, wcat_water_gauge.changed = " + changed + ", wcat_water_gauge.changed_by = " + changed_by + " " +
                "WHERE (wcat_water_gauge." + columnName + " IS NOT NULL) AND wcat_water_gauge.gauge_seq_no = " + gauge_seq_no;

            return sql;
        }


        /// <summary>
        /// Update wcat_service_reservoir
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_service_reservoir(string columnName, string a_reservoir_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by reservoir_seq_no; no other filter limits which rows with that key are
            // touched.
            columnName = QuoteSqlIdentifier(columnName);
            string reservoir_seq_no = "'" + EscapeSqlLiteral(a_reservoir_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The raw argument decides the branch; the quoted copy is only spliced into the text.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_service_reservoir " +
                      "SET wcat_service_reservoir." + columnName + " = " + value + ", wcat_service_reservoir.changed = " + changed + ", wcat_service_reservoir.changed_by = " + changed_by + " " +
                      "WHERE (wcat_service_reservoir." + columnName + " <> " + value + " OR wcat_service_reservoir." + columnName + " IS NULL) AND wcat_service_reservoir.reservoir_seq_no = " + reservoir_seq_no;

                return sql;
            }

            // Clears the column and stamps the row only where a value was present.
            sql = "UPDATE wcat_service_reservoir " +
                "SET wcat_service_reservoir." + columnName + " = NULL, wcat_service_reservoir.changed = " + changed + ", wcat_service_reservoir.changed_by = " + changed_by + " " +
                "WHERE (wcat_service_reservoir." + columnName + " IS NOT NULL) AND wcat_service_reservoir.reservoir_seq_no = " + reservoir_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_hydrophore
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_hydrophore(string columnName, string a_hydro_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Each call writes one column, so saving several fields means one query per field,
            // each with its own change test.
            columnName = QuoteSqlIdentifier(columnName);
            string hydro_seq_no = "'" + EscapeSqlLiteral(a_hydro_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty clears, non-empty writes.
            if (a_value.Length > 0)
            {
                // Example: a_value "on" against a column holding 'off' updates 1 row; against 'on'
                // it updates 0.
                sql = "UPDATE wcat_hydrophore " +
                      "SET wcat_hydrophore." + columnName + " = " + value + ", wcat_hydrophore.changed = " + changed + ", wcat_hydrophore.changed_by = " + changed_by + " " +
                      "WHERE (wcat_hydrophore." + columnName + " <> " + value + " OR wcat_hydrophore." + columnName + " IS NULL) AND wcat_hydrophore.hydro_seq_no = " + hydro_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_hydrophore " +
                "SET wcat_hydrophore." + columnName + " = NULL, wcat_hydrophore.changed = " + changed + ", wcat_hydrophore.changed_by = " + changed_by + " " +
                "WHERE (wcat_hydrophore." + columnName + " IS NOT NULL) AND wcat_hydrophore.hydro_seq_no = " + hydro_seq_no;

            return sql;
        }


        /// <summary>
        /// Update wcat_service_pump
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_service_pump(string columnName, string a_pump_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by pump_seq_no within wcat_service_pump.
            columnName = QuoteSqlIdentifier(columnName);
            string pump_seq_no = "'" + EscapeSqlLiteral(a_pump_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Same branch rule as the other builders; a null a_value throws here.
            if (a_value.Length > 0)
            {
                // Rows already equal to the value keep their changed and changed_by as they were.
                sql = "UPDATE wcat_service_pump " +
                      "SET wcat_service_pump." + columnName + " = " + value + ", wcat_service_pump.changed = " + changed + ", wcat_service_pump.changed_by = " + changed_by + " " +
                      "WHERE (wcat_service_pump." + columnName + " <> " + value + " OR wcat_service_pump." + columnName + " IS NULL) AND wcat_service_pump.pump_seq_no = " + pump_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_service_pump " +
                "SET wcat_service_pump." + columnName + " = NULL, wcat_service_pump.changed = " + changed + ", wcat_service_pump.changed_by = " + changed_by + " " +
                "WHERE (wcat_service_pump." + columnName + " IS NOT NULL) AND wcat_service_pump.pump_seq_no = " + pump_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_water_tower
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_water_tower(string columnName, string a_tower_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Builds and returns text only; running it and reading the affected-row count is left
            // to the caller.
            columnName = QuoteSqlIdentifier(columnName);
            string tower_seq_no = "'" + EscapeSqlLiteral(a_tower_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // "" takes the NULL branch below.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_water_tower " +
                      "SET wcat_water_tower." + columnName + " = " + value + ", wcat_water_tower.changed = " + changed + ", wcat_water_tower.changed_by = " + changed_by + " " +
                      "WHERE (wcat_water_tower." + columnName + " <> " + value + " OR wcat_water_tower." + columnName + " IS NULL) AND wcat_water_tower.tower_seq_no = " + tower_seq_no;

                return sql;
            }

            // Clearing is guarded by IS NOT NULL, so a second clear reports 0 rows.
            sql = "UPDATE wcat_water_tower " +
                "SET wcat_water_tower." + columnName + " = NULL, wcat_water_tower.changed = " + changed + ", wcat_water_tower.changed_by = " + changed_by + " " +
                "WHERE (wcat_water_tower." + columnName + " IS NOT NULL) AND wcat_water_tower.tower_seq_no = " + tower_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_booster
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_booster(string columnName, string a_booster_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by booster_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string booster_seq_no = "'" + EscapeSqlLiteral(a_booster_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Both branches share the key test on booster_seq_no and differ only in the value
            // test.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_booster " +
                      "SET wcat_booster." + columnName + " = " + value + ", wcat_booster.changed = " + changed + ", wcat_booster.changed_by = " + changed_by + " " +
                      "WHERE (wcat_booster." + columnName + " <> " + value + " OR wcat_booster." + columnName + " IS NULL) AND wcat_booster.booster_seq_no = " + booster_seq_no;

                return sql;
            }

            // Example: a_value "" with a NULL column matches nothing; with a column holding 'x' it
            // sets NULL and stamps changed.
            sql = "UPDATE wcat_booster " +
                "SET wcat_booster." + columnName + " = NULL, wcat_booster.changed = " + changed + ", wcat_booster.changed_by = " + changed_by + " " +
                "WHERE (wcat_booster." + columnName + " IS NOT NULL) AND wcat_booster.booster_seq_no = " + booster_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_dist_system
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_dist_system(string columnName, string a_system_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by system_seq_no; the pipeline builder below uses its own key,
            // pipeline_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string system_seq_no = "'" + EscapeSqlLiteral(a_system_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty clears; anything else is compared and written.
            if (a_value.Length > 0)
            {
                // The OR sits inside parentheses so it binds before the key test; without them a
                // row of any key holding NULL in the column would match.
                sql = "UPDATE wcat_dist_system " +
                      "SET wcat_dist_system." + columnName + " = " + value + ", wcat_dist_system.changed = " + changed + ", wcat_dist_system.changed_by = " + changed_by + " " +
                      "WHERE (wcat_dist_system." + columnName + " <> " + value + " OR wcat_dist_system." + columnName + " IS NULL) AND wcat_dist_system.system_seq_no = " + system_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_dist_system " +
                "SET wcat_dist_system." + columnName + " = NULL, wcat_dist_system.changed = " + changed + ", wcat_dist_system.changed_by = " + changed_by + " " +
                "WHERE (wcat_dist_system." + columnName + " IS NOT NULL) AND wcat_dist_system.system_seq_no = " + system_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_dist_system_pipeline
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_dist_system_pipeline(string columnName, string a_pipeline_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Keyed by pipeline_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string pipeline_seq_no = "'" + EscapeSqlLiteral(a_pipeline_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Same empty-string branch as the other builders.
            if (a_value.Length > 0)
            {
                // Only a value that differs from the stored one, or fills a NULL, is written.
                sql = "UPDATE wcat_dist_system_pipeline " +
                      "SET wcat_dist_system_pipeline." + columnName + " = " + value + ", wcat_dist_system_pipeline.changed = " + changed + ", wcat_dist_system_pipeline.changed_by = " + changed_by + " " +
                      "WHERE (wcat_dist_system_pipeline." + columnName + " <> " + value + " OR wcat_dist_system_pipeline." + columnName + " IS NULL) AND wcat_dist_system_pipeline.pipeline_seq_no = " + pipeline_seq_no;

                return sql;
            }

            sql = "UPDATE wcat_dist_system_pipeline " +
                "SET wcat_dist_system_pipeline." + columnName + " = NULL, wcat_dist_system_pipeline.changed = " + changed + ", wcat_dist_system_pipeline.changed_by = " + changed_by + " " +
                "WHERE (wcat_dist_system_pipeline." + columnName + " IS NOT NULL) AND wcat_dist_system_pipeline.pipeline_seq_no = " + pipeline_seq_no;

            return sql;
        }


        /// <summary>
        /// Update bor_borings_info
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_bor_borings_info(string columnName, string a_bor_info_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Same pattern for bor_borings_info, keyed by bor_info_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string bor_info_seq_no = "'" + EscapeSqlLiteral(a_bor_info_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // "" clears the column; other strings are written as given.
            if (a_value.Length > 0)
            {
                // Unchanged values leave the row and its stamps alone.
                sql = "UPDATE bor_borings_info " +
                      "SET bor_borings_info." + columnName + " = " + value + ", bor_borings_info.changed = " + changed + ", bor_borings_info.changed_by = " + changed_by + " " +
                      "WHERE (bor_borings_info." + columnName + " <> " + value + " OR bor_borings_info." + columnName + " IS NULL) AND bor_borings_info.bor_info_seq_no = " + bor_info_seq_no;

                return sql;
            }

            sql = "UPDATE bor_borings_info " +
                "SET bor_borings_info." + columnName + " = NULL, bor_borings_info.changed = " + changed + ", bor_borings_info.changed_by = " + changed_by + " " +
                "WHERE (bor_borings_info." + columnName + " IS NOT NULL) AND bor_borings_info.bor_info_seq_no = " + bor_info_seq_no;

            return sql;
        }

        /// <summary>
        /// Select report_seq_no from wcat_inspec_report
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Select_report_seq_no(string insp_seq_no, string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            // Looks up report rows by the five identifying columns; the caller reads report_seq_no
            // from the result.
            string sql;
            // All five filters are ANDed, so a row is found only when every one of them matches
            // exactly; if several rows match, all their report_seq_no values come back.
            sql = "SELECT report_seq_no FROM wcat_inspec_report " +
                  "WHERE insp_seq_no = '" + EscapeSqlLiteral(insp_seq_no) + "' AND ext_seq_no = '" + EscapeSqlLiteral(ext_seq_no) + "' AND table_name = '" + EscapeSqlLiteral(table_name) + "' AND column_name = '" + EscapeSqlLiteral(column_name) + "' AND attr_name = '" + EscapeSqlLiteral(attr_name) + "'";

            return sql;
        }

        /// <summary>
        /// Update wcat_inspec_report
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_inspec_report(string columnName, string a_report_seq_no, string a_value)
        {
            // build sql query for update
            string sql;
            // Updates a report row by report_seq_no, e.g. one found first with
            // Sql_Select_report_seq_no.
            columnName = QuoteSqlIdentifier(columnName);
            string report_seq_no = "'" + EscapeSqlLiteral(a_report_seq_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Same branch rule: "" clears, anything else is written where it differs.
            if (a_value.Length > 0)
            {
                // Only the row with this report_seq_no is considered.
                sql = "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = " + value + ", wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                      "WHERE (wcat_inspec_report." + columnName + " <> " + value + " OR wcat_inspec_report." + columnName + " IS NULL) AND wcat_inspec_report.report_seq_no = " + report_seq_no;

                return sql;
            }

            // Clears the column where it holds a value.
            sql = "UPDATE wcat_inspec_report " +
                "SET wcat_inspec_report." + columnName + " = NULL, wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                "WHERE (wcat_inspec_report." + columnName + " IS NOT NULL) AND wcat_inspec_report.report_seq_no = " + report_seq_no;

            return sql;
        }

        /// <summary>
        /// Update wcat_inspec_report
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_inspec_report(string columnName, string a_insp_seq_no, string a_ext_seq_no, string a_table_name, string a_column_name, string a_attr_name, string a_value)
        {
            // This overload finds rows by the five identifying columns instead of report_seq_no,
            // so no lookup query is needed first; every row matching all five is updated.
            columnName = QuoteSqlIdentifier(columnName);
            string insp_seq_no = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string ext_seq_no = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string table_name = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string column_name = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string attr_name = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            // The value is quoted once and used both to write and to compare.
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            // Empty clears, non-empty writes, as in the per-table builders.
            if (a_value.Length > 0)
            {
                // The leading spaces before AND only format the text; the key test spans two
                // string pieces.
                return "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = " + value + ", wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                      "WHERE (wcat_inspec_report." + columnName + " <> " + value + " OR wcat_inspec_report." + columnName + " IS NULL) AND wcat_inspec_report.insp_seq_no = " + insp_seq_no + " " +
                      "   AND wcat_inspec_report.ext_seq_no = " + ext_seq_no + " AND wcat_inspec_report.table_name = " + table_name + " AND wcat_inspec_report.column_name = " + column_name + " AND wcat_inspec_report.attr_name = " + attr_name;
            }
            else
            {
                // Clears the column on every matching row that still holds a value.
                return "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = NULL, wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                      "WHERE (wcat_inspec_report." + columnName + " IS NOT NULL) AND wcat_inspec_report.insp_seq_no = " + insp_seq_no + " " +
                      "   AND wcat_inspec_report.ext_seq_no = " + ext_seq_no + " AND wcat_inspec_report.table_name = " + table_name + " AND wcat_inspec_report.column_name = " + column_name + " AND wcat_inspec_report.attr_name = " + attr_name;
            }
        }

        /// <summary>
        /// Update wcat_inspec_report
        /// </summary>
        /// <param name="columnName">column name</param>
        /// <param name="a_value">new value</param>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_inspec_report(string columnName, string a_insp_seq_no, string a_ext_seq_no, string a_table_name, string a_column_name, string a_attr_name, string type, string a_value)
        {
            columnName = QuoteSqlIdentifier(columnName);
            string insp_seq_no = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string ext_seq_no = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string table_name = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string column_name = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string attr_name = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            // This quoted value is the appended text in the "new" branch and the std_code in the
            // other; the LIKE pattern in the "new" branch is built separately from the raw
            // a_value.
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            // Equals here is ordinal and case-sensitive, so only "new" appends; "New" or any other
            // string takes the standard-comment branch, and a null type throws. In the append,
            // COALESCE makes a NULL column become just the value, e.g. NULL plus "leak" gives
            // "leak".
            if (type.Equals("new"))
            {
                // The append runs only when the column does not already end with the value, so a
                // repeated call adds nothing. Example: "pump ok" plus " leak" gives "pump ok
                // leak", and a second call with " leak" finds the LIKE '%' + ' leak' suffix and
                // skips the row. Wildcards in the value are escaped, so they match only themselves.
                return "UPDATE wcat_inspec_report " +
                    "SET wcat_inspec_report." + columnName + " = COALESCE(wcat_inspec_report." + columnName + ", '') + " + value + ", wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                    "WHERE wcat_inspec_report.insp_seq_no = " + insp_seq_no + " " +
                    "   AND wcat_inspec_report.ext_seq_no = " + ext_seq_no + " AND wcat_inspec_report.table_name = " + table_name + " AND wcat_inspec_report.column_name = " + column_name + " AND wcat_inspec_report.attr_name = " + attr_name + " " +
                    "   AND COALESCE(wcat_inspec_report." + columnName + ", '') NOT LIKE '%" + EscapeSqlLiteral(a_value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_").Replace("[", "\\[")) + "' ESCAPE '\\'";
            }
            else
            {
                // Treats the value as a std_code, looks up its std_comments text and puts it in
                // front with a space. Example: text "Cleaned" and column "tank ok" gives "Cleaned
                // tank ok", and a rerun finds the column already starts with "Cleaned" and skips
                // it; a NULL column gives "Cleaned " with a trailing space. If no std_code
                // matches, the lookup is NULL, NOT LIKE NULL is unknown, and no row is updated.
                return "UPDATE wcat_inspec_report " +
                    "SET wcat_inspec_report." + columnName + " = (SELECT std_comments FROM wcat_std_comments WHERE std_code = " + value + ") + ' ' + COALESCE(wcat_inspec_report." + columnName + ", ''), wcat_inspec_report.changed = " + changed + ", wcat_inspec_report.changed_by = " + changed_by + " " +
                    "WHERE wcat_inspec_report.insp_seq_no = " + insp_seq_no + " " +
                    "   AND wcat_inspec_report.ext_seq_no = " + ext_seq_no + " AND wcat_inspec_report.table_name = " + table_name + " AND wcat_inspec_report.column_name = " + column_name + " AND wcat_inspec_report.attr_name = " + attr_name + " " +
                    "   AND COALESCE(wcat_inspec_report." + columnName + ", '') NOT LIKE (SELECT std_comments FROM wcat_std_comments WHERE std_code = " + value + ") + '%'";
            }
        }

        /// <summary>
        /// Insert wcat_inspec_report record
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Insert_wcat_inspec_report_Record(string a_report_seq_no, string a_insp_seq_no, string a_ext_seq_no, string a_table_name, string a_column_name, string a_attr_name, string a_attr_condition)
        {
            // build sql query for insert
            string report_seq_no = "'" + EscapeSqlLiteral(a_report_seq_no) + "'";
            // Each key part is quoted and escaped; report_seq_no above comes from the caller, as
            // the insert does not generate it.
            string insp_seq_no = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string ext_seq_no = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string table_name = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string column_name = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string attr_name = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            // attr_condition is stored as given; an empty string is stored as '' rather than NULL.
            string attr_condition = "'" + EscapeSqlLiteral(a_attr_condition) + "'";
            // An insert stamps created and created_by; changed and changed_by are left to later
            // updates.
            string created = "'" + System.DateTime.Now.ToString("s") + "'";
            string created_by = "'MT_srv'";
            // The VALUES order must match the column list, which names each column explicitly.
            string sql = "INSERT INTO wcat_inspec_report ( report_seq_no, insp_seq_no, ext_seq_no, table_name, column_name, attr_name, attr_condition, created, created_by) " +
                         "VALUES( " + report_seq_no + ", " + insp_seq_no + ", " + ext_seq_no + ", " + table_name + ", " + column_name + ", " + attr_name + ", " + attr_condition + ", " + created + ", " + created_by + ")";

            return sql;
        }

        /// <summary>
        /// Insert into wcat_inspec_report_media
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Insert_File_Water(string a_media_seq_no, string a_insp_seq_no, string a_ext_seq_no, string a_table_name, string a_column_name, string a_attr_name
                                             , string a_filename, string a_filetype, string a_geo_x_coor, string a_geo_y_coor, string a_geo_altitude
                                             , string a_geo_heading, string a_geo_accuracy, string a_geo_timestamp, string a_geo_longitude, string a_geo_latitude)
        {
            // build sql query for insert
            string report_seq_no = "(SELECT TOP 1 report_seq_no FROM wcat_inspec_report WHERE insp_seq_no = '" + EscapeSqlLiteral(a_insp_seq_no) + "' AND ext_seq_no = '" + EscapeSqlLiteral(a_ext_seq_no) + "' AND table_name = '" + EscapeSqlLiteral(a_table_name) + "' AND column_name = '" + EscapeSqlLiteral(a_column_name) + "' AND attr_name = '" + EscapeSqlLiteral(a_attr_name) + "')";
            // report_seq_no above is a subquery, not a literal: TOP 1 without ORDER BY takes
            // whichever matching report row the server returns first, and with no match the
            // inserted report_seq_no is NULL.
            string media_seq_no = "'" + EscapeSqlLiteral(a_media_seq_no) + "'";
            string filename = "'" + EscapeSqlLiteral(a_filename) + "'";
            string filetype = "'" + EscapeSqlLiteral(a_filetype) + "'";
            // Geo fields start as unquoted NULL and are replaced only when an argument is
            // non-empty.
            string geo_x_coor = "NULL";
            string geo_y_coor = "NULL";
            string geo_altitude = "NULL";
            string geo_heading = "NULL";
            string geo_accuracy = "NULL";
            string geo_timestamp = "NULL";
            string geo_longitude = "NULL";
            string geo_latitude = "NULL";
            // merge_field_word is always '0' for rows inserted here.
            string merge_field_word = "'0'";
            string created = "'" + System.DateTime.Now.ToString("s") + "'";
            string created_by = "'MT_srv'";
            // Each geo argument must be non-null since Length is read. Example: a_geo_altitude ""
            // stays NULL, while "12.5" is sent as '12.5'.
            if (a_geo_x_coor.Length > 0)
            {
                geo_x_coor = "'" + EscapeSqlLiteral(a_geo_x_coor) + "'";
            }
            if (a_geo_y_coor.Length > 0)
            {
                geo_y_coor = "'" + EscapeSqlLiteral(a_geo_y_coor) + "'";
            }
            if (a_geo_altitude.Length > 0)
            {
                geo_altitude = "'" + EscapeSqlLiteral(a_geo_altitude) + "'";
            }
            if (a_geo_heading.Length > 0)
            {
                geo_heading = "'" + EscapeSqlLiteral(a_geo_heading) + "'";
            }
            if (a_geo_accuracy.Length > 0)
            {
                geo_accuracy = "'" + EscapeSqlLiteral(a_geo_accuracy) + "'";
            }
            if (a_geo_timestamp.Length > 0)
            {
                geo_timestamp = "'" + EscapeSqlLiteral(a_geo_timestamp) + "'";
            }
            if (a_geo_longitude.Length > 0)
            {
                geo_longitude = "'" + EscapeSqlLiteral(a_geo_longitude) + "'";
            }
            if (a_geo_latitude.Length > 0)
            {
                geo_latitude = "'" + EscapeSqlLiteral(a_geo_latitude) + "'";
            }
            // INSERT ... SELECT with no FROM produces exactly one row. The @file placeholder must
            // be bound on the command that runs this text, or the server reports an undeclared
            // variable.
            return "INSERT INTO wcat_inspec_report_media (media_seq_no, report_seq_no, media, filename, filetype, geo_x_coor, geo_y_coor, geo_altitude, geo_heading, geo_accuracy, geo_timestamp, geo_longitude, geo_latitude, merge_field_word, created, created_by) " +
                 "SELECT " +
                 media_seq_no + ", " +
                 report_seq_no + ", " +
                 "@file , " +
                 filename + ", " +
                 filetype + ", " +
                 geo_x_coor + ", " +
                 geo_y_coor + ", " +
                 geo_altitude + ", " +
                 geo_heading + ", " +
                 geo_accuracy + ", " +
                 geo_timestamp + ", " +
                 geo_longitude + ", " +
                 geo_latitude + ", " +
                 merge_field_word + ", " +
                 created + ", " +
                 created_by;
        }

        /// <summary>
        /// Insert into wcat_media
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Insert_Media_Water(string a_media_seq_no, string a_insp_seq_no, string a_filename, string a_filetype, string a_geo_x_coor, string a_geo_y_coor, string a_geo_altitude
                                             , string a_geo_heading, string a_geo_accuracy, string a_geo_timestamp, string a_geo_longitude, string a_geo_latitude)
        {
            // build sql query for insert
            string tf_seq_no = "(SELECT TOP 1 tf_seq_no FROM wcat_treatment_facility WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = '" + EscapeSqlLiteral(a_insp_seq_no) + "'))";
            // tf_seq_no above finds the inspection's site through ind_inspec_real and takes the
            // first treatment facility of that site; if the inspection row is missing the value is
            // NULL, and if the inner lookup finds more than one site the statement fails when run.
            string media_seq_no = "'" + EscapeSqlLiteral(a_media_seq_no) + "'";
            string filename = "'" + EscapeSqlLiteral(a_filename) + "'";
            string filetype = "'" + EscapeSqlLiteral(a_filetype) + "'";
            // Geo fields default to SQL NULL, as in Sql_Insert_File_Water; this table has no
            // merge_field_word column.
            string geo_x_coor = "NULL";
            string geo_y_coor = "NULL";
            string geo_altitude = "NULL";
            string geo_heading = "NULL";
            string geo_accuracy = "NULL";
            string geo_timestamp = "NULL";
            string geo_longitude = "NULL";
            string geo_latitude = "NULL";
            string created = "'" + System.DateTime.Now.ToString("s") + "'";
            string created_by = "'MT_srv'";
            // Same non-empty test per geo field; a null argument throws at its Length read.
            if (a_geo_x_coor.Length > 0)
            {
                geo_x_coor = "'" + EscapeSqlLiteral(a_geo_x_coor) + "'";
            }
            if (a_geo_y_coor.Length > 0)
            {
                geo_y_coor = "'" + EscapeSqlLiteral(a_geo_y_coor) + "'";
            }
            if (a_geo_altitude.Length > 0)
            {
                geo_altitude = "'" + EscapeSqlLiteral(a_geo_altitude) + "'";
            }
            if (a_geo_heading.Length > 0)
            {
                geo_heading = "'" + EscapeSqlLiteral(a_geo_heading) + "'";
            }
            if (a_geo_accuracy.Length > 0)
            {
                geo_accuracy = "'" + EscapeSqlLiteral(a_geo_accuracy) + "'";
            }
            if (a_geo_timestamp.Length > 0)
            {
                geo_timestamp = "'" + EscapeSqlLiteral(a_geo_timestamp) + "'";
            }
            if (a_geo_longitude.Length > 0)
            {
                geo_longitude = "'" + EscapeSqlLiteral(a_geo_longitude) + "'";
            }
            if (a_geo_latitude.Length > 0)
            {
                geo_latitude = "'" + EscapeSqlLiteral(a_geo_latitude) + "'";
            }
            // One row is inserted with @file as the media bytes; the caller must bind @file before
            // running it.
            return "INSERT INTO wcat_media (media_seq_no, tf_seq_no, media, filename, filetype, geo_x_coor, geo_y_coor, geo_altitude, geo_heading, geo_accuracy, geo_timestamp, geo_longitude, geo_latitude, created, created_by) " +
                 "SELECT " +
                 media_seq_no + ", " +
                 tf_seq_no + ", " +
                 "@file , " +
                 filename + ", " +
                 filetype + ", " +
                 geo_x_coor + ", " +
                 geo_y_coor + ", " +
                 geo_altitude + ", " +
                 geo_heading + ", " +
                 geo_accuracy + ", " +
                 geo_timestamp + ", " +
                 geo_longitude + ", " +
                 geo_latitude + ", " +
                 created + ", " +
                 created_by;
        }

        /// <summary>
        /// Update wcat_preparedness
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_preparedness_dates(string insp_seq_no)
        {
            // build sql query for update
            string str_insp_seq_no = "'" + EscapeSqlLiteral(insp_seq_no) + "'";

            // One batch: the variable is declared and filled from the inspection's act_date, then
            // all thirteen *_dt columns of every wcat_preparedness row for that inspection's site
            // get that date. Both parts must run in a single command so @myDate is in scope. With
            // no inspection row, @myDate is NULL and site_seq_no = NULL matches nothing, so no
            // rows change; no changed stamp is written.
            return "DECLARE @myDate datetime; SET @myDate = (SELECT act_date FROM ind_inspec_real WHERE insp_seq_no = " + str_insp_seq_no + "); " +
                "UPDATE wcat_preparedness SET " +
                "wcat_preparedness.waterquality_dt = @myDate, wcat_preparedness.control_by_law_dt = @myDate, wcat_preparedness.notification_obligations_dt = @myDate, wcat_preparedness.management_system_dt = @myDate, wcat_preparedness.waterworks_operation_dt = @myDate, " +
                "wcat_preparedness.waterworks_hygiene_dt = @myDate, wcat_preparedness.condition_report_own_dt = @myDate, wcat_preparedness.condition_report_other_dt = @myDate, wcat_preparedness.maintenance_schedule_dt = @myDate, wcat_preparedness.contingency_plan_dt = @myDate, " +
                "wcat_preparedness.emergency_water_dt = @myDate, wcat_preparedness.emergency_power_dt = @myDate, wcat_preparedness.exeption_dt = @myDate " +
                "WHERE wcat_preparedness.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + str_insp_seq_no + ")";
        }
        #endregion
    }
}

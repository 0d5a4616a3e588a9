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
            // Null passes through unchanged. Doubling each quote keeps the value inside a '...'
            // literal, so O'Brien becomes O''Brien. Nothing else is escaped, so LIKE wildcards
            // keep their meaning.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Delimits a column name for use as a sql identifier
        /// </summary>
        /// <param name="name">column name</param>
        /// <returns>delimited identifier</returns>
        private static string QuoteSqlIdentifier(string name)
        {
            // Any ] inside the name is doubled, so a name like a]b becomes [a]]b] and cannot end
            // the bracketed identifier early. A null name becomes [], which SQL Server rejects as
            // an empty identifier.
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
            // The column name is the only part that is placed as an identifier, not as a literal,
            // so it must be bracketed here before any use in the statement.
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_place_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            // The timestamp comes from local server time, formatted with fixed digits so that SQL
            // Server reads it as a date whatever the culture. All statements built in the same
            // second share this value.
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            // A null a_value throws here. An empty string is not stored as ''; it takes the second
            // branch and clears the column to NULL.
            if (a_value.Length > 0)
            {
                // The <> OR IS NULL guard means the row, along with changed and changed_by, is
                // touched only when the value really differs. Writing the same value again leaves
                // the audit columns unchanged and reports 0 rows affected.
                sql = "UPDATE sampling_place " +
                      "SET sampling_place." + columnName + " = " + p3 + ", sampling_place.changed = " + p4 + ", sampling_place.changed_by = " + p5 + " " +
                      "WHERE (sampling_place." + columnName + " <> " + p3 + " OR sampling_place." + columnName + " IS NULL) AND sampling_place.place_seq_no = " + p2;

                return sql;
            }

            // Clearing skips rows that are already NULL, so repeated empty input does not refresh
            // changed.
            sql = "UPDATE sampling_place " +
                "SET sampling_place." + columnName + " = NULL, sampling_place.changed = " + p4 + ", sampling_place.changed_by = " + p5 + " " +
                "WHERE (sampling_place." + columnName + " IS NOT NULL) AND sampling_place.place_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_tf_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            // The same empty-means-NULL rule and the same change-only guard apply here as in every
            // Sql_Update_ builder below. Only the table and the key column differ.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_treatment_facility " +
                      "SET wcat_treatment_facility." + columnName + " = " + p3 + ", wcat_treatment_facility.changed = " + p4 + ", wcat_treatment_facility.changed_by = " + p5 + " " +
                      "WHERE (wcat_treatment_facility." + columnName + " <> " + p3 + " OR wcat_treatment_facility." + columnName + " IS NULL) AND wcat_treatment_facility.tf_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_treatment_facility " +
                "SET wcat_treatment_facility." + columnName + " = NULL, wcat_treatment_facility.changed = " + p4 + ", wcat_treatment_facility.changed_by = " + p5 + " " +
                "WHERE (wcat_treatment_facility." + columnName + " IS NOT NULL) AND wcat_treatment_facility.tf_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_filter_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_filter " +
                      "SET wcat_filter." + columnName + " = " + p3 + ", wcat_filter.changed = " + p4 + ", wcat_filter.changed_by = " + p5 + " " +
                      "WHERE (wcat_filter." + columnName + " <> " + p3 + " OR wcat_filter." + columnName + " IS NULL) AND wcat_filter.filter_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_filter " +
                "SET wcat_filter." + columnName + " = NULL, wcat_filter.changed = " + p4 + ", wcat_filter.changed_by = " + p5 + " " +
                "WHERE (wcat_filter." + columnName + " IS NOT NULL) AND wcat_filter.filter_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_oxy_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_oxygenation " +
                      "SET wcat_oxygenation." + columnName + " = " + p3 + ", wcat_oxygenation.changed = " + p4 + ", wcat_oxygenation.changed_by = " + p5 + " " +
                      "WHERE (wcat_oxygenation." + columnName + " <> " + p3 + " OR wcat_oxygenation." + columnName + " IS NULL) AND wcat_oxygenation.oxy_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_oxygenation " +
                "SET wcat_oxygenation." + columnName + " = NULL, wcat_oxygenation.changed = " + p4 + ", wcat_oxygenation.changed_by = " + p5 + " " +
                "WHERE (wcat_oxygenation." + columnName + " IS NOT NULL) AND wcat_oxygenation.oxy_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_spec_treat_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_special_water_treatment " +
                      "SET wcat_special_water_treatment." + columnName + " = " + p3 + ", wcat_special_water_treatment.changed = " + p4 + ", wcat_special_water_treatment.changed_by = " + p5 + " " +
                      "WHERE (wcat_special_water_treatment." + columnName + " <> " + p3 + " OR wcat_special_water_treatment." + columnName + " IS NULL) AND wcat_special_water_treatment.spec_treat_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_special_water_treatment " +
                "SET wcat_special_water_treatment." + columnName + " = NULL, wcat_special_water_treatment.changed = " + p4 + ", wcat_special_water_treatment.changed_by = " + p5 + " " +
                "WHERE (wcat_special_water_treatment." + columnName + " IS NOT NULL) AND wcat_special_water_treatment.spec_treat_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_flush_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_flush_water " +
                      "SET wcat_flush_water." + columnName + " = " + p3 + ", wcat_flush_water.changed = " + p4 + ", wcat_flush_water.changed_by = " + p5 + " " +
                      "WHERE (wcat_flush_water." + columnName + " <> " + p3 + " OR wcat_flush_water." + columnName + " IS NULL) AND wcat_flush_water.flush_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_flush_water " +
                "SET wcat_flush_water." + columnName + " = NULL, wcat_flush_water.changed = " + p4 + ", wcat_flush_water.changed_by = " + p5 + " " +
                "WHERE (wcat_flush_water." + columnName + " IS NOT NULL) AND wcat_flush_water.flush_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_pump_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_flush_pump " +
                      "SET wcat_flush_pump." + columnName + " = " + p3 + ", wcat_flush_pump.changed = " + p4 + ", wcat_flush_pump.changed_by = " + p5 + " " +
                      "WHERE (wcat_flush_pump." + columnName + " <> " + p3 + " OR wcat_flush_pump." + columnName + " IS NULL) AND wcat_flush_pump.pump_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_flush_pump " +
                "SET wcat_flush_pump." + columnName + " = NULL, wcat_flush_pump.changed = " + p4 + ", wcat_flush_pump.changed_by = " + p5 + " " +
                "WHERE (wcat_flush_pump." + columnName + " IS NOT NULL) AND wcat_flush_pump.pump_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_other_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_other_technique " +
                      "SET wcat_other_technique." + columnName + " = " + p3 + ", wcat_other_technique.changed = " + p4 + ", wcat_other_technique.changed_by = " + p5 + " " +
                      "WHERE (wcat_other_technique." + columnName + " <> " + p3 + " OR wcat_other_technique." + columnName + " IS NULL) AND wcat_other_technique.other_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_other_technique " +
                "SET wcat_other_technique." + columnName + " = NULL, wcat_other_technique.changed = " + p4 + ", wcat_other_technique.changed_by = " + p5 + " " +
                "WHERE (wcat_other_technique." + columnName + " IS NOT NULL) AND wcat_other_technique.other_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_gauge_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_water_gauge " +
                      "SET wcat_water_gauge." + columnName + " = " + p3 + ", wcat_water_gauge.changed = " + p4 + ", wcat_water_gauge.changed_by = " + p5 + " " +
                      "WHERE (wcat_water_gauge." + columnName + " <> " + p3 + " OR wcat_water_gauge." + columnName + " IS NULL) AND wcat_water_gauge.gauge_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_water_gauge " +
                "SET wcat_water_gauge." + columnName + " = NULL, wcat_water_gauge.changed = " + p4 + ", wcat_water_gauge.changed_by = " + p5 + " " +
                "WHERE (wcat_water_gauge." + columnName + " IS NOT NULL) AND wcat_water_gauge.gauge_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_reservoir_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_service_reservoir " +
                      "SET wcat_service_reservoir." + columnName + " = " + p3 + ", wcat_service_reservoir.changed = " + p4 + ", wcat_service_reservoir.changed_by = " + p5 + " " +
                      "WHERE (wcat_service_reservoir." + columnName + " <> " + p3 + " OR wcat_service_reservoir." + columnName + " IS NULL) AND wcat_service_reservoir.reservoir_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_service_reservoir " +
                "SET wcat_service_reservoir." + columnName + " = NULL, wcat_service_reservoir.changed = " + p4 + ", wcat_service_reservoir.changed_by = " + p5 + " " +
                "WHERE (wcat_service_reservoir." + columnName + " IS NOT NULL) AND wcat_service_reservoir.reservoir_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_hydro_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_hydrophore " +
                      "SET wcat_hydrophore." + columnName + " = " + p3 + ", wcat_hydrophore.changed = " + p4 + ", wcat_hydrophore.changed_by = " + p5 + " " +
                      "WHERE (wcat_hydrophore." + columnName + " <> " + p3 + " OR wcat_hydrophore." + columnName + " IS NULL) AND wcat_hydrophore.hydro_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_hydrophore " +
                "SET wcat_hydrophore." + columnName + " = NULL, wcat_hydrophore.changed = " + p4 + ", wcat_hydrophore.changed_by = " + p5 + " " +
                "WHERE (wcat_hydrophore." + columnName + " IS NOT NULL) AND wcat_hydrophore.hydro_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_pump_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_service_pump " +
                      "SET wcat_service_pump." + columnName + " = " + p3 + ", wcat_service_pump.changed = " + p4 + ", wcat_service_pump.changed_by = " + p5 + " " +
                      "WHERE (wcat_service_pump." + columnName + " <> " + p3 + " OR wcat_service_pump." + columnName + " IS NULL) AND wcat_service_pump.pump_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_service_pump " +
                "SET wcat_service_pump." + columnName + " = NULL, wcat_service_pump.changed = " + p4 + ", wcat_service_pump.changed_by = " + p5 + " " +
                "WHERE (wcat_service_pump." + columnName + " IS NOT NULL) AND wcat_service_pump.pump_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_tower_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_water_tower " +
                      "SET wcat_water_tower." + columnName + " = " + p3 + ", wcat_water_tower.changed = " + p4 + ", wcat_water_tower.changed_by = " + p5 + " " +
                      "WHERE (wcat_water_tower." + columnName + " <> " + p3 + " OR wcat_water_tower." + columnName + " IS NULL) AND wcat_water_tower.tower_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_water_tower " +
                "SET wcat_water_tower." + columnName + " = NULL, wcat_water_tower.changed = " + p4 + ", wcat_water_tower.changed_by = " + p5 + " " +
                "WHERE (wcat_water_tower." + columnName + " IS NOT NULL) AND wcat_water_tower.tower_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_booster_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_booster " +
                      "SET wcat_booster." + columnName + " = " + p3 + ", wcat_booster.changed = " + p4 + ", wcat_booster.changed_by = " + p5 + " " +
                      "WHERE (wcat_booster." + columnName + " <> " + p3 + " OR wcat_booster." + columnName + " IS NULL) AND wcat_booster.booster_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_booster " +
                "SET wcat_booster." + columnName + " = NULL, wcat_booster.changed = " + p4 + ", wcat_booster.changed_by = " + p5 + " " +
                "WHERE (wcat_booster." + columnName + " IS NOT NULL) AND wcat_booster.booster_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_system_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_dist_system " +
                      "SET wcat_dist_system." + columnName + " = " + p3 + ", wcat_dist_system.changed = " + p4 + ", wcat_dist_system.changed_by = " + p5 + " " +
                      "WHERE (wcat_dist_system." + columnName + " <> " + p3 + " OR wcat_dist_system." + columnName + " IS NULL) AND wcat_dist_system.system_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_dist_system " +
                "SET wcat_dist_system." + columnName + " = NULL, wcat_dist_system.changed = " + p4 + ", wcat_dist_system.changed_by = " + p5 + " " +
                "WHERE (wcat_dist_system." + columnName + " IS NOT NULL) AND wcat_dist_system.system_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_pipeline_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_dist_system_pipeline " +
                      "SET wcat_dist_system_pipeline." + columnName + " = " + p3 + ", wcat_dist_system_pipeline.changed = " + p4 + ", wcat_dist_system_pipeline.changed_by = " + p5 + " " +
                      "WHERE (wcat_dist_system_pipeline." + columnName + " <> " + p3 + " OR wcat_dist_system_pipeline." + columnName + " IS NULL) AND wcat_dist_system_pipeline.pipeline_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_dist_system_pipeline " +
                "SET wcat_dist_system_pipeline." + columnName + " = NULL, wcat_dist_system_pipeline.changed = " + p4 + ", wcat_dist_system_pipeline.changed_by = " + p5 + " " +
                "WHERE (wcat_dist_system_pipeline." + columnName + " IS NOT NULL) AND wcat_dist_system_pipeline.pipeline_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_bor_info_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            if (a_value.Length > 0)
            {
                sql = "UPDATE bor_borings_info " +
                      "SET bor_borings_info." + columnName + " = " + p3 + ", bor_borings_info.changed = " + p4 + ", bor_borings_info.changed_by = " + p5 + " " +
                      "WHERE (bor_borings_info." + columnName + " <> " + p3 + " OR bor_borings_info." + columnName + " IS NULL) AND bor_borings_info.bor_info_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE bor_borings_info " +
                "SET bor_borings_info." + columnName + " = NULL, bor_borings_info.changed = " + p4 + ", bor_borings_info.changed_by = " + p5 + " " +
                "WHERE (bor_borings_info." + columnName + " IS NOT NULL) AND bor_borings_info.bor_info_seq_no = " + p2;

            return sql;
        }

        /// <summary>
        /// Select report_seq_no from wcat_inspec_report
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Select_report_seq_no(string insp_seq_no, string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            string sql;
            // The lookup matches on the five natural key columns. If more than one row matches,
            // the caller receives several report_seq_no values.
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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_report_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p4 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p5 = "'MT_srv'";
            // Because the match is by report_seq_no, this overload can only reach a row that has
            // already been inserted.
            if (a_value.Length > 0)
            {
                sql = "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = " + p3 + ", wcat_inspec_report.changed = " + p4 + ", wcat_inspec_report.changed_by = " + p5 + " " +
                      "WHERE (wcat_inspec_report." + columnName + " <> " + p3 + " OR wcat_inspec_report." + columnName + " IS NULL) AND wcat_inspec_report.report_seq_no = " + p2;

                return sql;
            }

            sql = "UPDATE wcat_inspec_report " +
                "SET wcat_inspec_report." + columnName + " = NULL, wcat_inspec_report.changed = " + p4 + ", wcat_inspec_report.changed_by = " + p5 + " " +
                "WHERE (wcat_inspec_report." + columnName + " IS NOT NULL) AND wcat_inspec_report.report_seq_no = " + p2;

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
            columnName = QuoteSqlIdentifier(columnName);
            string p2 = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string p4 = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string p5 = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string p6 = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            string p7 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p8 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p9 = "'MT_srv'";

            // This overload finds the row by the five key columns, not by report_seq_no. Every row
            // sharing those keys is updated together.
            if (a_value.Length > 0)
            {
                return "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = " + p7 + ", wcat_inspec_report.changed = " + p8 + ", wcat_inspec_report.changed_by = " + p9 + " " +
                      "WHERE (wcat_inspec_report." + columnName + " <> " + p7 + " OR wcat_inspec_report." + columnName + " IS NULL) AND wcat_inspec_report.insp_seq_no = " + p2 + " " +
                      "   AND wcat_inspec_report.ext_seq_no = " + p3 + " AND wcat_inspec_report.table_name = " + p4 + " AND wcat_inspec_report.column_name = " + p5 + " AND wcat_inspec_report.attr_name = " + p6;
            }
            else
            {
                return "UPDATE wcat_inspec_report " +
                      "SET wcat_inspec_report." + columnName + " = NULL, wcat_inspec_report.changed = " + p8 + ", wcat_inspec_report.changed_by = " + p9 + " " +
                      "WHERE (wcat_inspec_report." + columnName + " IS NOT NULL) AND wcat_inspec_report.insp_seq_no = " + p2 + " " +
                      "   AND wcat_inspec_report.ext_seq_no = " + p3 + " AND wcat_inspec_report.table_name = " + p4 + " AND wcat_inspec_report.column_name = " + p5 + " AND wcat_inspec_report.attr_name = " + p6;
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
            string p2 = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string p4 = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string p5 = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string p6 = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            string p7 = "'" + EscapeSqlLiteral(a_value) + "'";
            string p8 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p9 = "'MT_srv'";

            // Only the exact string "new" takes the append branch; any other type, including a
            // different case, goes to the prepend branch. A null type throws
            // NullReferenceException.
            if (type.Equals("new"))
            {
                // The append runs only when the column does not already end with the value, so a
                // repeated call adds nothing. Example: "pump ok" plus " leak" gives "pump ok
                // leak", and a second call with " leak" finds the LIKE '%' + ' leak' suffix and
                // skips the row. Wildcards in the value are escaped, so they match only themselves.
                return "UPDATE wcat_inspec_report " +
                    "SET wcat_inspec_report." + columnName + " = COALESCE(wcat_inspec_report." + columnName + ", '') + " + p7 + ", wcat_inspec_report.changed = " + p8 + ", wcat_inspec_report.changed_by = " + p9 + " " +
                    "WHERE wcat_inspec_report.insp_seq_no = " + p2 + " " +
                    "   AND wcat_inspec_report.ext_seq_no = " + p3 + " AND wcat_inspec_report.table_name = " + p4 + " AND wcat_inspec_report.column_name = " + p5 + " AND wcat_inspec_report.attr_name = " + p6 + " " +
                    "   AND COALESCE(wcat_inspec_report." + columnName + ", '') NOT LIKE '%" + EscapeSqlLiteral(a_value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_").Replace("[", "\\[")) + "' ESCAPE '\\'";
            }
            else
            {
                // The value is used as a std_code and looked up in wcat_std_comments, and the
                // matching comment text is put in front of the existing text, joined by a space.
                // If no code matches, the subquery yields NULL and the whole new value becomes
                // NULL.
                return "UPDATE wcat_inspec_report " +
                    "SET wcat_inspec_report." + columnName + " = (SELECT std_comments FROM wcat_std_comments WHERE std_code = " + p7 + ") + ' ' + COALESCE(wcat_inspec_report." + columnName + ", ''), wcat_inspec_report.changed = " + p8 + ", wcat_inspec_report.changed_by = " + p9 + " " +
                    "WHERE wcat_inspec_report.insp_seq_no = " + p2 + " " +
                    "   AND wcat_inspec_report.ext_seq_no = " + p3 + " AND wcat_inspec_report.table_name = " + p4 + " AND wcat_inspec_report.column_name = " + p5 + " AND wcat_inspec_report.attr_name = " + p6 + " " +
                    "   AND COALESCE(wcat_inspec_report." + columnName + ", '') NOT LIKE (SELECT std_comments FROM wcat_std_comments WHERE std_code = " + p7 + ") + '%'";
            }
        }

        /// <summary>
        /// Insert wcat_inspec_report record
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Insert_wcat_inspec_report_Record(string a_report_seq_no, string a_insp_seq_no, string a_ext_seq_no, string a_table_name, string a_column_name, string a_attr_name, string a_attr_condition)
        {
            // build sql query for insert
            string p2 = "'" + EscapeSqlLiteral(a_report_seq_no) + "'";
            string p3 = "'" + EscapeSqlLiteral(a_insp_seq_no) + "'";
            string p4 = "'" + EscapeSqlLiteral(a_ext_seq_no) + "'";
            string p5 = "'" + EscapeSqlLiteral(a_table_name) + "'";
            string p6 = "'" + EscapeSqlLiteral(a_column_name) + "'";
            string p7 = "'" + EscapeSqlLiteral(a_attr_name) + "'";
            string p8 = "'" + EscapeSqlLiteral(a_attr_condition) + "'";
            string p9 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p10 = "'MT_srv'";
            // Only the created columns are set on insert. changed and changed_by stay empty until
            // one of the Sql_Update_wcat_inspec_report overloads alters the row.
            string sql = "INSERT INTO wcat_inspec_report ( report_seq_no, insp_seq_no, ext_seq_no, table_name, column_name, attr_name, attr_condition, created, created_by) " +
                         "VALUES( " + p2 + ", " + p3 + ", " + p4 + ", " + p5 + ", " + p6 + ", " + p7 + ", " + p8 + ", " + p9 + ", " + p10 + ")";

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
            string v2 = "(SELECT TOP 1 report_seq_no FROM wcat_inspec_report WHERE insp_seq_no = '" + EscapeSqlLiteral(a_insp_seq_no) + "' AND ext_seq_no = '" + EscapeSqlLiteral(a_ext_seq_no) + "' AND table_name = '" + EscapeSqlLiteral(a_table_name) + "' AND column_name = '" + EscapeSqlLiteral(a_column_name) + "' AND attr_name = '" + EscapeSqlLiteral(a_attr_name) + "')";
            string p2 = "'" + EscapeSqlLiteral(a_media_seq_no) + "'";
            string p3 = v2;
            string p4 = "'" + EscapeSqlLiteral(a_filename) + "'";
            string p5 = "'" + EscapeSqlLiteral(a_filetype) + "'";
            // Each geo field defaults to SQL NULL, and an empty input keeps it NULL instead of
            // storing ''. A null input string throws on .Length.
            string p6 = "NULL";
            string p7 = "NULL";
            string p8 = "NULL";
            string p9 = "NULL";
            string p10 = "NULL";
            string p11 = "NULL";
            string p12 = "NULL";
            string p13 = "NULL";
            // merge_field_word is always written as '0' from this path.
            string p14 = "'0'";
            string p15 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p16 = "'MT_srv'";
            if (a_geo_x_coor.Length > 0)
            {
                p6 = "'" + EscapeSqlLiteral(a_geo_x_coor) + "'";
            }
            if (a_geo_y_coor.Length > 0)
            {
                p7 = "'" + EscapeSqlLiteral(a_geo_y_coor) + "'";
            }
            if (a_geo_altitude.Length > 0)
            {
                p8 = "'" + EscapeSqlLiteral(a_geo_altitude) + "'";
            }
            if (a_geo_heading.Length > 0)
            {
                p9 = "'" + EscapeSqlLiteral(a_geo_heading) + "'";
            }
            if (a_geo_accuracy.Length > 0)
            {
                p10 = "'" + EscapeSqlLiteral(a_geo_accuracy) + "'";
            }
            if (a_geo_timestamp.Length > 0)
            {
                p11 = "'" + EscapeSqlLiteral(a_geo_timestamp) + "'";
            }
            if (a_geo_longitude.Length > 0)
            {
                p12 = "'" + EscapeSqlLiteral(a_geo_longitude) + "'";
            }
            if (a_geo_latitude.Length > 0)
            {
                p13 = "'" + EscapeSqlLiteral(a_geo_latitude) + "'";
            }
            // @file is a parameter placeholder, not a literal. The caller must add a @file
            // parameter holding the file bytes to the SqlCommand, or execution fails. INSERT ...
            // SELECT is used so that the report_seq_no subquery can sit in the value list.
            return "INSERT INTO wcat_inspec_report_media (media_seq_no, report_seq_no, media, filename, filetype, geo_x_coor, geo_y_coor, geo_altitude, geo_heading, geo_accuracy, geo_timestamp, geo_longitude, geo_latitude, merge_field_word, created, created_by) " +
                 "SELECT " +
                 p2 + ", " +
                 p3 + ", " +
                 "@file , " +
                 p4 + ", " +
                 p5 + ", " +
                 p6 + ", " +
                 p7 + ", " +
                 p8 + ", " +
                 p9 + ", " +
                 p10 + ", " +
                 p11 + ", " +
                 p12 + ", " +
                 p13 + ", " +
                 p14 + ", " +
                 p15 + ", " +
                 p16;
        }

        /// <summary>
        /// Insert into wcat_media
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Insert_Media_Water(string a_media_seq_no, string a_insp_seq_no, string a_filename, string a_filetype, string a_geo_x_coor, string a_geo_y_coor, string a_geo_altitude
                                             , string a_geo_heading, string a_geo_accuracy, string a_geo_timestamp, string a_geo_longitude, string a_geo_latitude)
        {
            // build sql query for insert
            string v2 = "(SELECT TOP 1 tf_seq_no FROM wcat_treatment_facility WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = '" + EscapeSqlLiteral(a_insp_seq_no) + "'))";
            string p2 = "'" + EscapeSqlLiteral(a_media_seq_no) + "'";
            string p3 = v2;
            string p4 = "'" + EscapeSqlLiteral(a_filename) + "'";
            string p5 = "'" + EscapeSqlLiteral(a_filetype) + "'";
            string p6 = "NULL";
            string p7 = "NULL";
            string p8 = "NULL";
            string p9 = "NULL";
            string p10 = "NULL";
            string p11 = "NULL";
            string p12 = "NULL";
            string p13 = "NULL";
            string p14 = "'" + System.DateTime.Now.ToString("s") + "'";
            string p15 = "'MT_srv'";
            if (a_geo_x_coor.Length > 0)
            {
                p6 = "'" + EscapeSqlLiteral(a_geo_x_coor) + "'";
            }
            if (a_geo_y_coor.Length > 0)
            {
                p7 = "'" + EscapeSqlLiteral(a_geo_y_coor) + "'";
            }
            if (a_geo_altitude.Length > 0)
            {
                p8 = "'" + EscapeSqlLiteral(a_geo_altitude) + "'";
            }
            if (a_geo_heading.Length > 0)
            {
                p9 = "'" + EscapeSqlLiteral(a_geo_heading) + "'";
            }
            if (a_geo_accuracy.Length > 0)
            {
                p10 = "'" + EscapeSqlLiteral(a_geo_accuracy) + "'";
            }
            if (a_geo_timestamp.Length > 0)
            {
                p11 = "'" + EscapeSqlLiteral(a_geo_timestamp) + "'";
            }
            if (a_geo_longitude.Length > 0)
            {
                p12 = "'" + EscapeSqlLiteral(a_geo_longitude) + "'";
            }
            if (a_geo_latitude.Length > 0)
            {
                p13 = "'" + EscapeSqlLiteral(a_geo_latitude) + "'";
            }
            // As with the report media insert, this statement depends on the caller binding @file.
            return "INSERT INTO wcat_media (media_seq_no, tf_seq_no, media, filename, filetype, geo_x_coor, geo_y_coor, geo_altitude, geo_heading, geo_accuracy, geo_timestamp, geo_longitude, geo_latitude, created, created_by) " +
                 "SELECT " +
                 p2 + ", " +
                 p3 + ", " +
                 "@file , " +
                 p4 + ", " +
                 p5 + ", " +
                 p6 + ", " +
                 p7 + ", " +
                 p8 + ", " +
                 p9 + ", " +
                 p10 + ", " +
                 p11 + ", " +
                 p12 + ", " +
                 p13 + ", " +
                 p14 + ", " +
                 p15;
        }

        /// <summary>
        /// Update wcat_preparedness
        /// </summary>
        /// <returns>sql query</returns>
        private string Sql_Update_wcat_preparedness_dates(string insp_seq_no)
        {
            // build sql query for update
            string p2 = "'" + EscapeSqlLiteral(insp_seq_no) + "'";

            // Every readiness date is set to the inspection's act_date. If the inspection is not
            // found, @myDate is NULL, which clears all thirteen dates. The site subquery then
            // yields NULL too, so in that case the WHERE matches no row. The statement is one
            // batch, so it needs a command that accepts several statements.
            return "DECLARE @myDate datetime; SET @myDate = (SELECT act_date FROM ind_inspec_real WHERE insp_seq_no = " + p2 + "); " +
                "UPDATE wcat_preparedness SET " +
                "wcat_preparedness.waterquality_dt = @myDate, wcat_preparedness.control_by_law_dt = @myDate, wcat_preparedness.notification_obligations_dt = @myDate, wcat_preparedness.management_system_dt = @myDate, wcat_preparedness.waterworks_operation_dt = @myDate, " +
                "wcat_preparedness.waterworks_hygiene_dt = @myDate, wcat_preparedness.condition_report_own_dt = @myDate, wcat_preparedness.condition_report_other_dt = @myDate, wcat_preparedness.maintenance_schedule_dt = @myDate, wcat_preparedness.contingency_plan_dt = @myDate, " +
                "wcat_preparedness.emergency_water_dt = @myDate, wcat_preparedness.emergency_power_dt = @myDate, wcat_preparedness.exeption_dt = @myDate " +
                "WHERE wcat_preparedness.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + p2 + ")";
        }
        #endregion
    }
}

/*
 * Builds SQL Server statement text that updates single columns, or seeds default child rows,
 * across agricultural storage, inspection, evaluation and preparedness tables, and runs that text
 * over the partial class's shared myConnection and myCommand. Text values are spliced in as quoted
 * literals with single quotes doubled, and column names are bracketed. Every UPDATE built here
 * also stamps changed with the process's local time and changed_by with 'MT_srv'. The Sql_ methods
 * only return strings; UpdateDB executes them and opens the connection if it is closed, while
 * Sql_Insert_File's text carries an @file placeholder that only SaveFileToDB binds. Get_seq_no
 * reserves a key inside a transaction and always closes the connection afterwards, so the next
 * executing call has to reopen it.
 */
using System;
using System.Data.SqlClient;

namespace SelroRo
{
    public partial class Database
    {
        #region SQL UPDATE

        /// <summary>
        /// Turns a column name into a bracketed identifier and doubles any closing bracket, so the
        /// name cannot end the brackets early: "flag" becomes "[flag]" and "a]b" becomes "[a]]b]".
        /// A null name throws on Replace.
        /// </summary>
        private static string SqlColumn(string columnName)
        {
            return "[" + columnName.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds an UPDATE for one column of the agr_storage_tank_risk row with the given
        /// risk_seq_no. A non-empty a_value is written as a quoted literal, but only where the
        /// column differs from it or is NULL. An empty a_value clears the column, but only where it
        /// is not NULL already. In both cases a row that already holds the wanted state matches
        /// nothing, so its changed and changed_by stay as they were. A null a_value throws on
        /// Replace before the length test is reached.
        /// </summary>
        private string Sql_Update_agr_storage_tank_risk(string columnName, string a_risk_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string risk_seq_no = SqlLiteral(a_risk_seq_no);
            // Doubling single quotes keeps the value one string literal: it's becomes 'it''s'. The
            // value is always sent as text, and the server converts it to the column's type.
            string value = "'" + a_value.Replace("'", "''") + "'";
            // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss pattern with no offset, taken
            // from this process's local clock rather than the database server's.
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            // Length is tested on the raw value, so a single space counts as a value and is stored
            // as ' ' rather than cleared.
            if (a_value.Length > 0)
            {
                // Trace with 'x' stored and 'x' sent: the <> test is false and the IS NULL test is
                // false, so zero rows are affected and the audit stamp does not move.
                return
                "UPDATE agr_storage_tank_risk " +
                "SET agr_storage_tank_risk." + columnName + " = " + value + ", agr_storage_tank_risk.changed = " + changed + ", agr_storage_tank_risk.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_risk." + columnName + " <> " + value + " OR agr_storage_tank_risk." + columnName + " IS NULL) AND " +
                "agr_storage_tank_risk.risk_seq_no = " + risk_seq_no;
            }
            else
            {
                // NULL is written instead of an empty literal, so "no value" is always stored one
                // way. The IS NOT NULL guard makes a repeated clear affect zero rows.
                return
                "UPDATE agr_storage_tank_risk " +
                "SET agr_storage_tank_risk." + columnName + " = NULL, " +
                "agr_storage_tank_risk.changed = " + changed + ", " +
                "agr_storage_tank_risk.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_risk." + columnName + " IS NOT NULL AND agr_storage_tank_risk.risk_seq_no = " + risk_seq_no;
            }
        }

        /// <summary>
        /// The same guarded pattern as the risk update, keyed on alarm_seq_no in
        /// agr_storage_tank_alarm. A value is written only when it differs from the stored one or
        /// nothing is stored, and an empty value becomes NULL only when something is stored.
        /// </summary>
        private string Sql_Update_agr_storage_tank_alarm(string columnName, string a_alarm_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string alarm_seq_no = SqlLiteral(a_alarm_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // The alarm_seq_no test is last in the WHERE and joined by AND, so the value guard
                // never widens the update beyond that one key.
                return
                "UPDATE agr_storage_tank_alarm " +
                "SET agr_storage_tank_alarm." + columnName + " = " + value + ", agr_storage_tank_alarm.changed = " + changed + ", agr_storage_tank_alarm.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_alarm." + columnName + " <> " + value + " OR agr_storage_tank_alarm." + columnName + " IS NULL) AND " +
                "agr_storage_tank_alarm.alarm_seq_no = " + alarm_seq_no;
            }
            else
            {
                // Clearing stamps changed_by as well, so a cleared column still shows when it was
                // last edited here.
                return
                "UPDATE agr_storage_tank_alarm " +
                "SET agr_storage_tank_alarm." + columnName + " = NULL, " +
                "agr_storage_tank_alarm.changed = " + changed + ", " +
                "agr_storage_tank_alarm.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_alarm." + columnName + " IS NOT NULL AND agr_storage_tank_alarm.alarm_seq_no = " + alarm_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of the agr_storage_tank_control row picked by storage_control_seq_no.
        /// A non-empty value is set only when it is new or the column is NULL, and an empty value
        /// clears the column only when it holds something.
        /// </summary>
        private string Sql_Update_agr_storage_tank_control(string columnName, string a_storage_control_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string storage_control_seq_no = SqlLiteral(a_storage_control_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // Because the key and the column name are both spliced into the same text, the
                // column must exist in agr_storage_tank_control, or the statement fails when it is
                // executed and UpdateDB returns false.
                return
                "UPDATE agr_storage_tank_control " +
                "SET agr_storage_tank_control." + columnName + " = " + value + ", agr_storage_tank_control.changed = " + changed + ", agr_storage_tank_control.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_control." + columnName + " <> " + value + " OR agr_storage_tank_control." + columnName + " IS NULL) AND " +
                "agr_storage_tank_control.storage_control_seq_no = " + storage_control_seq_no;
            }
            else
            {
                return
                "UPDATE agr_storage_tank_control " +
                "SET agr_storage_tank_control." + columnName + " = NULL, " +
                "agr_storage_tank_control.changed = " + changed + ", " +
                "agr_storage_tank_control.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_control." + columnName + " IS NOT NULL AND agr_storage_tank_control.storage_control_seq_no = " + storage_control_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of the agr_storage_tank_log row picked by log_seq_no, with the same
        /// rules: write only on change, clear only when set, and stamp changed and changed_by
        /// whenever a row is touched.
        /// </summary>
        private string Sql_Update_agr_storage_tank_log(string columnName, string a_log_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string log_seq_no = SqlLiteral(a_log_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // The log rows this edits are the ones Sql_Insert_agr_storage_tank_auto_records
                // seeds with the fixed value '9' in each flag column. Sending '9' again therefore
                // affects no row.
                return
                "UPDATE agr_storage_tank_log " +
                "SET agr_storage_tank_log." + columnName + " = " + value + ", agr_storage_tank_log.changed = " + changed + ", agr_storage_tank_log.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_log." + columnName + " <> " + value + " OR agr_storage_tank_log." + columnName + " IS NULL) AND " +
                "agr_storage_tank_log.log_seq_no = " + log_seq_no;
            }
            else
            {
                return
                "UPDATE agr_storage_tank_log " +
                "SET agr_storage_tank_log." + columnName + " = NULL, " +
                "agr_storage_tank_log.changed = " + changed + ", " +
                "agr_storage_tank_log.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_log." + columnName + " IS NOT NULL AND agr_storage_tank_log.log_seq_no = " + log_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of the agr_storage_tank_pump row picked by pump_seq_no. The guards in
        /// both branches make an unchanged value a no-op for that row.
        /// </summary>
        private string Sql_Update_agr_storage_tank_pump(string columnName, string a_pump_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string pump_seq_no = SqlLiteral(a_pump_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return
                "UPDATE agr_storage_tank_pump " +
                "SET agr_storage_tank_pump." + columnName + " = " + value + ", agr_storage_tank_pump.changed = " + changed + ", agr_storage_tank_pump.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_pump." + columnName + " <> " + value + " OR agr_storage_tank_pump." + columnName + " IS NULL) AND " +
                "agr_storage_tank_pump.pump_seq_no = " + pump_seq_no;
            }
            else
            {
                return
                "UPDATE agr_storage_tank_pump " +
                "SET agr_storage_tank_pump." + columnName + " = NULL, " +
                "agr_storage_tank_pump.changed = " + changed + ", " +
                "agr_storage_tank_pump.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_pump." + columnName + " IS NOT NULL AND agr_storage_tank_pump.pump_seq_no = " + pump_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of the agr_storage_tank_drainage row picked by drainage_seq_no,
        /// following the same write-on-change and clear-when-set rules as the other tank tables.
        /// </summary>
        private string Sql_Update_agr_storage_tank_drainage(string columnName, string a_drainage_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string drainage_seq_no = SqlLiteral(a_drainage_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return
                "UPDATE agr_storage_tank_drainage " +
                "SET agr_storage_tank_drainage." + columnName + " = " + value + ", agr_storage_tank_drainage.changed = " + changed + ", agr_storage_tank_drainage.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_storage_tank_drainage." + columnName + " <> " + value + " OR agr_storage_tank_drainage." + columnName + " IS NULL) AND " +
                "agr_storage_tank_drainage.drainage_seq_no = " + drainage_seq_no;
            }
            else
            {
                return
                "UPDATE agr_storage_tank_drainage " +
                "SET agr_storage_tank_drainage." + columnName + " = NULL, " +
                "agr_storage_tank_drainage.changed = " + changed + ", " +
                "agr_storage_tank_drainage.changed_by = " + changed_by + " " +
                "WHERE agr_storage_tank_drainage." + columnName + " IS NOT NULL AND agr_storage_tank_drainage.drainage_seq_no = " + drainage_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of an agr_arrangement row, which is found only by all four of
        /// ind_seq_no, argmt_type, partner and from_date. If any of the four does not match,
        /// nothing is updated and no error is raised.
        /// </summary>
        private string Sql_Update_agr_arrangement(string columnName, string a_ind_seq_no, string a_argmt_type, string a_partner, string a_from_date, string a_value)
        {
            columnName = SqlColumn(columnName);
            string ind_seq_no = SqlLiteral(a_ind_seq_no);
            string argmt_type = "'" + a_argmt_type.Replace("'", "''") + "'";
            string partner = SqlLiteral(a_partner);
            // from_date is quoted as text like argmt_type rather than passed through SqlLiteral,
            // so the caller's date string reaches the comparison as it arrives and the server
            // converts it.
            string from_date = "'" + a_from_date.Replace("'", "''") + "'";
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // Every key condition is joined with AND after the value guard, so one call
                // touches at most the rows that share all four key values.
                return
                "UPDATE agr_arrangement " +
                "SET agr_arrangement." + columnName + " = " + value + ", agr_arrangement.changed = " + changed + ", agr_arrangement.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_arrangement." + columnName + " <> " + value + " OR agr_arrangement." + columnName + " IS NULL) AND " +
                "agr_arrangement.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_arrangement.argmt_type = " + argmt_type + " AND " +
                "agr_arrangement.partner = " + partner + " AND " +
                "agr_arrangement.from_date = " + from_date;
            }
            else
            {
                return
                "UPDATE agr_arrangement " +
                "SET agr_arrangement." + columnName + " = NULL, " +
                "agr_arrangement.changed = " + changed + ", " +
                "agr_arrangement.changed_by = " + changed_by + " " +
                "WHERE agr_arrangement." + columnName + " IS NOT NULL AND " +
                "agr_arrangement.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_arrangement.argmt_type = " + argmt_type + " AND " +
                "agr_arrangement.partner = " + partner + " AND " +
                "agr_arrangement.from_date = " + from_date;
            }
        }

        /// <summary>
        /// Updates one column of an agr_subst_used row, matched on ind_seq_no, spread_type and
        /// spread_year. spread_type is quoted as text, while the other two keys go through
        /// SqlLiteral.
        /// </summary>
        private string Sql_Update_agr_subst_used(string columnName, string a_ind_seq_no, string a_spread_type, string a_spread_year, string a_value)
        {
            columnName = SqlColumn(columnName);
            string ind_seq_no = SqlLiteral(a_ind_seq_no);
            string spread_type = "'" + a_spread_type.Replace("'", "''") + "'";
            string spread_year = SqlLiteral(a_spread_year);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // As elsewhere, an unchanged value matches no row, so resending a whole form only
                // stamps the rows whose values really changed.
                return
                "UPDATE agr_subst_used " +
                "SET agr_subst_used." + columnName + " = " + value + ", agr_subst_used.changed = " + changed + ", agr_subst_used.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_subst_used." + columnName + " <> " + value + " OR agr_subst_used." + columnName + " IS NULL) AND " +
                "agr_subst_used.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_subst_used.spread_type = " + spread_type + " AND " +
                "agr_subst_used.spread_year = " + spread_year;
            }
            else
            {
                return
                "UPDATE agr_subst_used " +
                "SET agr_subst_used." + columnName + " = NULL, " +
                "agr_subst_used.changed = " + changed + ", " +
                "agr_subst_used.changed_by = " + changed_by + " " +
                "WHERE agr_subst_used." + columnName + " IS NOT NULL AND " +
                "agr_subst_used.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_subst_used.spread_type = " + spread_type + " AND " +
                "agr_subst_used.spread_year = " + spread_year;
            }
        }

        /// <summary>
        /// Updates one column of the agr_w_water_emis row matched on ind_seq_no and act_emis_type.
        /// One column name, recip_type, is handled specially because its value carries two columns
        /// at once.
        /// </summary>
        private string Sql_Update_agr_w_water_emis(string columnName, string a_ind_seq_no, string a_act_emis_type, string a_value)
        {
            string ind_seq_no = SqlLiteral(a_ind_seq_no);
            string act_emis_type = "'" + a_act_emis_type.Replace("'", "''") + "'";
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            // The test is an exact, case-sensitive match on the raw name and runs before
            // bracketing. The first character of the value becomes recip_type and the rest becomes
            // recip_no: "A123" gives 'A' and '123', while "A" alone gives 'A' and NULL.
            if (columnName.Equals("recip_type"))
            {
                // An empty value yields an empty string, which UpdateDB treats as success without
                // running anything, so this path never clears recip_type.
                if (a_value.Length < 1)
                    return "";

                // Substring(0, 1) is safe here because the length check above guarantees at least
                // one character.
                string recip_type = "'" + a_value.Substring(0, 1).Replace("'", "''") + "'";
                string recip_no = "'" + a_value.Substring(1).Replace("'", "''") + "'";

                if (a_value.Substring(1).Length == 0)
                {
                    recip_no = "NULL";
                }

                // This branch has no changed-value guard, so each matching row is rewritten and
                // its changed stamp moves even when recip_type and recip_no already hold these
                // values.
                return
                "UPDATE agr_w_water_emis " +
                "SET agr_w_water_emis.recip_type = " + recip_type + ", agr_w_water_emis.recip_no = " + recip_no + ", agr_w_water_emis.changed = " + changed + ", agr_w_water_emis.changed_by = " + changed_by + " " +
                "WHERE " +
                "agr_w_water_emis.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_w_water_emis.act_emis_type = " + act_emis_type;
            }

            // Any other column name falls through to the usual guarded pattern, and the bracketing
            // happens only here.
            columnName = SqlColumn(columnName);

            if (a_value.Length > 0)
            {
                return
                "UPDATE agr_w_water_emis " +
                "SET agr_w_water_emis." + columnName + " = " + value + ", agr_w_water_emis.changed = " + changed + ", agr_w_water_emis.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_w_water_emis." + columnName + " <> " + value + " OR agr_w_water_emis." + columnName + " IS NULL) AND " +
                "agr_w_water_emis.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_w_water_emis.act_emis_type = " + act_emis_type;
            }
            else
            {
                return
                "UPDATE agr_w_water_emis " +
                "SET agr_w_water_emis." + columnName + " = NULL, " +
                "agr_w_water_emis.changed = " + changed + ", " +
                "agr_w_water_emis.changed_by = " + changed_by + " " +
                "WHERE agr_w_water_emis." + columnName + " IS NOT NULL AND " +
                "agr_w_water_emis.ind_seq_no = " + ind_seq_no + " AND " +
                "agr_w_water_emis.act_emis_type = " + act_emis_type;
            }
        }

        /// <summary>
        /// Updates one column of the agr_washing_site row picked by wash_seq_no. A non-empty value
        /// is written when it is new, and an empty one becomes NULL when something is stored.
        /// </summary>
        private string Sql_Update_agr_washing_site(string columnName, string a_wash_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string wash_seq_no = SqlLiteral(a_wash_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return
                "UPDATE agr_washing_site " +
                "SET agr_washing_site." + columnName + " = " + value + ", agr_washing_site.changed = " + changed + ", agr_washing_site.changed_by = " + changed_by + " " +
                "WHERE " +
                "(agr_washing_site." + columnName + " <> " + value + " OR agr_washing_site." + columnName + " IS NULL) AND " +
                "agr_washing_site.wash_seq_no = " + wash_seq_no;
            }
            else
            {
                return
                "UPDATE agr_washing_site " +
                "SET agr_washing_site." + columnName + " = NULL, " +
                "agr_washing_site.changed = " + changed + ", " +
                "agr_washing_site.changed_by = " + changed_by + " " +
                "WHERE agr_washing_site." + columnName + " IS NOT NULL AND agr_washing_site.wash_seq_no = " + wash_seq_no;
            }
        }

        /// <summary>
        /// Updates one column of an ind_evaluation row matched on site_seq_no, label_code and
        /// sys_type. These are the same three columns that Sql_Insert_ind_evaluation fills when it
        /// seeds rows, so it edits the rows that method creates.
        /// </summary>
        private string Sql_Update_ind_evaluation(string columnName, string a_site_seq_no, string a_label_code, string a_sys_type, string a_value)
        {
            columnName = SqlColumn(columnName);
            string site_seq_no = SqlLiteral(a_site_seq_no);
            string label_code = "'" + a_label_code.Replace("'", "''") + "'";
            string sys_type = "'" + a_sys_type.Replace("'", "''") + "'";
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // label_code and sys_type are quoted text, and only site_seq_no goes through
                // SqlLiteral.
                return
                "UPDATE ind_evaluation " +
                "SET ind_evaluation." + columnName + " = " + value + ", ind_evaluation.changed = " + changed + ", ind_evaluation.changed_by = " + changed_by + " " +
                "WHERE " +
                "(ind_evaluation." + columnName + " <> " + value + " OR ind_evaluation." + columnName + " IS NULL) AND " +
                "ind_evaluation.site_seq_no = " + site_seq_no + " AND " +
                "ind_evaluation.label_code = " + label_code + " AND " +
                "ind_evaluation.sys_type = " + sys_type;
            }
            else
            {
                return
                "UPDATE ind_evaluation " +
                "SET ind_evaluation." + columnName + " = NULL, " +
                "ind_evaluation.changed = " + changed + ", " +
                "ind_evaluation.changed_by = " + changed_by + " " +
                "WHERE ind_evaluation." + columnName + " IS NOT NULL AND " +
                "ind_evaluation.site_seq_no = " + site_seq_no + " AND " +
                "ind_evaluation.label_code = " + label_code + " AND " +
                "ind_evaluation.sys_type = " + sys_type;
            }
        }

        /// <summary>
        /// Updates one column of the ind_inspec_real row picked by insp_seq_no, with the same
        /// guards as the other single-key updates.
        /// </summary>
        private string Sql_Update_ind_inspec_real(string columnName, string a_insp_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string insp_seq_no = SqlLiteral(a_insp_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return
                "UPDATE ind_inspec_real " +
                "SET ind_inspec_real." + columnName + " = " + value + ", ind_inspec_real.changed = " + changed + ", ind_inspec_real.changed_by = " + changed_by + " " +
                "WHERE " +
                "(ind_inspec_real." + columnName + " <> " + value + " OR ind_inspec_real." + columnName + " IS NULL) AND " +
                "ind_inspec_real.insp_seq_no = " + insp_seq_no;
            }
            else
            {
                return
                "UPDATE ind_inspec_real " +
                "SET ind_inspec_real." + columnName + " = NULL, " +
                "ind_inspec_real.changed = " + changed + ", " +
                "ind_inspec_real.changed_by = " + changed_by + " " +
                "WHERE ind_inspec_real." + columnName + " IS NOT NULL AND ind_inspec_real.insp_seq_no = " + insp_seq_no;
            }
        }

        /// <summary>
        /// Returns query text that reads the control_note of the ind_inspec_real row with this
        /// insp_seq_no. It carries no audit stamps because it reads rather than writes.
        /// </summary>
        private string Sql_Select_ind_inspec_real(string insp_seq_no)
        {
            return "SELECT control_note FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no);
        }

        /// <summary>
        /// Updates one column of an ind_inspec_report row picked by insp_seq_no together with
        /// control_item_id. One inspection has a row per control item, so both keys are needed.
        /// </summary>
        private string Sql_Update_ind_inspec_report(string columnName, string a_insp_seq_no, string a_control_item_id, string a_value)
        {
            columnName = SqlColumn(columnName);
            string insp_seq_no = SqlLiteral(a_insp_seq_no);
            string control_item_id = "'" + a_control_item_id.Replace("'", "''") + "'";
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return
                "UPDATE ind_inspec_report " +
                "SET ind_inspec_report." + columnName + " = " + value + ", ind_inspec_report.changed = " + changed + ", ind_inspec_report.changed_by = " + changed_by + " " +
                "WHERE " +
                "(ind_inspec_report." + columnName + " <> " + value + " OR ind_inspec_report." + columnName + " IS NULL) AND " +
                "ind_inspec_report.insp_seq_no = " + insp_seq_no + " AND " +
                "ind_inspec_report.control_item_id = " + control_item_id;
            }
            else
            {
                return
                "UPDATE ind_inspec_report " +
                "SET ind_inspec_report." + columnName + " = NULL, " +
                "ind_inspec_report.changed = " + changed + ", " +
                "ind_inspec_report.changed_by = " + changed_by + " " +
                "WHERE ind_inspec_report." + columnName + " IS NOT NULL AND " +
                "ind_inspec_report.insp_seq_no = " + insp_seq_no + " AND " +
                "ind_inspec_report.control_item_id = " + control_item_id;
            }
        }
        #endregion

        #region SQL CRUD OPERATIONS

        /// <summary>
        /// Reserves the next key for tableName and returns it as decimal text, or returns the text
        /// "ERROR" on any failure. It reads SOURCE, raises the table's counter, reads the counter
        /// back and commits. It never opens the connection itself, because BeginTransaction needs
        /// it open already, and it closes the connection in finally whatever happens.
        /// </summary>
        private string Get_seq_no(string tableName)
        {
            #region TRANSACTION BEGIN

            // The transaction is declared outside try so the catch can reach it. If
            // BeginTransaction throws, it stays null, Rollback then throws NullReferenceException,
            // and the inner catch absorbs that.
            SqlTransaction transaction = null;
            #endregion

            try
            {
                #region TRANSACTION INIT

                transaction = myConnection.BeginTransaction();
                // Commands on a connection with an open local transaction must carry that
                // transaction, or SqlCommand throws InvalidOperationException.
                myCommand.Transaction = transaction;
                #endregion

                myCommand.CommandType = System.Data.CommandType.Text;

                #region SEQ NO READ

                // If no SOURCE row exists, ExecuteScalar returns null, ToString throws, and the
                // catch turns this into "ERROR".
                myCommand.CommandText = "SELECT last_used FROM increment WHERE table_name = 'SOURCE'";
                string source = myCommand.ExecuteScalar().ToString();
                #endregion

                #region SEQ NO UPDATE

                // The counter is raised first and then read back, so the row stays locked until
                // Commit and two callers never reserve the same value. Both statements run in the
                // same transaction so a failure between them rolls the counter back.
                myCommand.CommandText = "UPDATE increment SET last_used = last_used + 1 WHERE table_name = '" + tableName.Replace("'", "''") + "'";
                // If tableName has no row in increment, this affects zero rows. The SELECT after
                // it then returns null and the method ends in "ERROR" without inventing a counter.
                myCommand.ExecuteNonQuery();
                myCommand.CommandText = "SELECT last_used FROM increment WHERE table_name = '" + tableName.Replace("'", "''") + "'";
                string target = myCommand.ExecuteScalar().ToString();

                #endregion

                #region TRANSACTION KOMMIT
                // Commit comes before the key is computed, so a parse failure afterwards still
                // leaves the counter raised and that number unused.
                transaction.Commit();
                #endregion

                // The new number is SOURCE * 1000000 + counter, as in the insert scripts below, so
                // SOURCE 12 and target 345 give 12000345.
                return (decimal.Parse(source) * 1000000 + decimal.Parse(target)).ToString();
            }
            catch
            {
                #region TRANSACTION ROLLBACK
                // Rollback itself can fail, for example when the transaction is null or the
                // connection has dropped. It is swallowed, so the caller only ever sees "ERROR".
                try
                {
                    transaction.Rollback();
                }
                catch
                {
                    // do nothing
                }
                #endregion

                // "ERROR" is not numeric, so callers must test for it before using the result as a
                // key.
                return "ERROR";
            }
            finally
            {
                // This runs on success and on failure, leaving the shared connection Closed.
                // UpdateDB reopens it on its next call because it checks for exactly that state.
                CloseConnection();
            }

        }
 
        private string Sql_Insert_File(
            string a_media_seq_no,
            string a_insp_seq_no,
            string a_control_item_id,
            string a_filename,
            string a_filetype,
            string a_geo_x_coor,
            string a_geo_y_coor,
            string a_geo_altitude,
            string a_geo_heading,
            string a_geo_accuracy,
            string a_geo_timestamp,
            string a_geo_longitude,
            string a_geo_latitude
            )
        {

            #region SQL INSERT INTO ind_inspec_report_media COMMAND

            string media_seq_no = SqlLiteral(a_media_seq_no);
            string insp_seq_no = SqlLiteral(a_insp_seq_no);
            string control_item_id = "'" + a_control_item_id.Replace("'", "''") + "'";
            string filename = "'" + a_filename.Replace("'", "''") + "'";
            string filetype = "'" + a_filetype.Replace("'", "''") + "'";
            // Each geo field stays NULL unless its argument is non-empty, so a missing reading is
            // stored as NULL rather than as an empty string.
            string geo_x_coor = "NULL";
            string geo_y_coor = "NULL";
            string geo_altitude = "NULL";
            string geo_heading = "NULL";
            string geo_accuracy = "NULL";
            string geo_timestamp = "NULL";
            string geo_longitude = "NULL";
            string geo_latitude = "NULL";
            // merge_field_word defaults to '0' for every file type.
            string merge_field_word = "'0'";
            string created = "'" + System.DateTime.Now.ToString("s") + "'";
            string created_by = "'MT_srv'";

            if (a_geo_x_coor.Length > 0) { geo_x_coor = "'" + a_geo_x_coor.Replace("'", "''") + "'"; }
            if (a_geo_y_coor.Length > 0) { geo_y_coor = "'" + a_geo_y_coor.Replace("'", "''") + "'"; }
            if (a_geo_altitude.Length > 0) { geo_altitude = "'" + a_geo_altitude.Replace("'", "''") + "'"; }
            if (a_geo_heading.Length > 0) { geo_heading = "'" + a_geo_heading.Replace("'", "''") + "'"; }
            if (a_geo_accuracy.Length > 0) { geo_accuracy = "'" + a_geo_accuracy.Replace("'", "''") + "'"; }
            if (a_geo_timestamp.Length > 0) { geo_timestamp = "'" + a_geo_timestamp.Replace("'", "''") + "'"; }
            if (a_geo_longitude.Length > 0) { geo_longitude = "'" + a_geo_longitude.Replace("'", "''") + "'"; }
            if (a_geo_latitude.Length > 0) { geo_latitude = "'" + a_geo_latitude.Replace("'", "''") + "'"; }
            // Only the exact lowercase "jpg" sets '1'. "JPG" and "jpeg" keep '0'.
            if (a_filetype.Equals("jpg")) { merge_field_word = "'1'"; }

            // INSERT ... SELECT with no FROM produces exactly one row. Since @file is not declared
            // in the text, executing it through UpdateDB would fail, and it has to go through
            // SaveFileToDB, which binds the bytes.
            string command = "INSERT INTO ind_inspec_report_media ("
            + "media_seq_no, insp_seq_no, control_item_id, media, filename, filetype, "
            + "geo_x_coor, geo_y_coor, geo_altitude, geo_heading, geo_accuracy, geo_timestamp, geo_longitude, geo_latitude, "
            + "merge_field_word, created, created_by) SELECT "

            + media_seq_no + ", " + insp_seq_no + ", " + control_item_id + ", @file, " + filename + ", " + filetype + ", "
            + geo_x_coor + ", " + geo_y_coor + ", " + geo_altitude + ", " + geo_heading + ", " + geo_accuracy + ", " + geo_timestamp + ", " + geo_longitude + ", " + geo_latitude + ", "
            + merge_field_word + ", " + created + ", " + created_by;

            #endregion

            // The caller supplies media_seq_no. This method reserves no key itself.
            return command;
        }

        private bool SaveFileToDB(string sql, byte[] filebinaryarray)
        {
            try
            {
                // OpenConnection is called first, because Get_seq_no leaves the shared connection
                // closed.
                OpenConnection();

                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = sql;

                // The parameter goes into the shared myCommand's collection. The
                // SqlParameter(string, object) constructor infers a binary type from the byte
                // array, so the content is sent as data, not as part of the text.
                myCommand.Parameters.Add(new SqlParameter("@file", filebinaryarray));
                myCommand.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region SQL INSERT/UPDATE COMMANDS

        /// <summary>
        /// Marks an inspection as checked in. It copies checked_out_init into act_init and clears
        /// checked_out_init in one SET. SQL Server evaluates the right-hand sides against the row's
        /// old values, so act_init receives the previous checked_out_init even though the same
        /// statement sets that column to NULL.
        /// </summary>
        private string Sql_UpdateIndInspecRealCheckedIn(RelationId relationId)
        {
            string insp_seq_no = SqlLiteral(relationId.insp_seq_no);
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            // There is no guard on checked_out_init, so if it is already NULL, act_init becomes
            // NULL too and changed is still stamped.
            string command =
            "UPDATE ind_inspec_real " +
            "SET ind_inspec_real.act_init = ind_inspec_real.checked_out_init, ind_inspec_real.checked_out_init = NULL, " +
            "ind_inspec_real.changed = " + changed + ", ind_inspec_real.changed_by = " + changed_by + " " +
            "WHERE ind_inspec_real.insp_seq_no = " + insp_seq_no;
            return command;
        }

        /// <summary>
        /// Returns one T-SQL batch that gives a storage site a default row in each of four site
        /// tables that lack one. Each table has its own if-not-exists test and its own transaction,
        /// so existing rows are skipped and a rerun only fills gaps. A block that has committed
        /// stays committed even if a later block fails.
        /// </summary>
        private string Sql_Insert_agr_storage_site_auto_records(string storage_seq_no)
        {
            // In each block the UPDATE raises the table's counter before the INSERT reads it
            // inside the same transaction, and the key is SOURCE * 1000000 + counter, as in
            // Get_seq_no. The flag columns get the fixed value '9', comments gets a fixed text,
            // and created comes from GETDATE, the database server's clock rather than this
            // process's. @created_by is varchar(6), which fits 'MT_srv' exactly.
            string command =
            "DECLARE @storage_seq_no numeric(9); " +
            "DECLARE @comments varchar(100); " +
            "DECLARE @created datetime; " +
            "DECLARE @created_by varchar(6); " +
            "DECLARE @none varchar(1); " +
            "SET @storage_seq_no = " + SqlLiteral(storage_seq_no) + "; " +
            "SET @comments = 'Auto oprettet af MT_srv'; " +
            "SET @created = GETDATE(); " +
            "SET @created_by = 'MT_srv'; " +
            "SET @none = '9'; " +
            "if not exists (SELECT 'x' FROM agr_storage_site_lay_out WHERE agr_storage_site_lay_out.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_site_lay_out'; " +
            "INSERT INTO agr_storage_site_lay_out (lay_out_seq_no, storage_seq_no, dung_heap_side_limit_ok, ensilage_side_limit_ok, " +
                "significant_cracks, influx_of_surface_water, outlet_pipeline_tight, outlet_fall, outlet_blocked, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_site_lay_out')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_site_dist_req WHERE agr_storage_site_dist_req.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_site_dist_req'; " +
            "INSERT INTO agr_storage_site_dist_req (dist_req_seq_no, storage_seq_no, dist_commen_water_catch_ok, " +
                "dist_other_water_catch_ok, dist_streams_ok, dist_roads_ok, dist_food_manufacturers_ok, dist_neighbors_ok, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_site_dist_req')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_site_cover WHERE agr_storage_site_cover.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_site_cover'; " +
            "INSERT INTO agr_storage_site_cover (cover_seq_no, storage_seq_no, dung_heap_covered, " +
                "juice_outlet, ensilage_deep_bedding, all_waterproof_covered, remains_not_covered, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_site_cover')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_site_risk WHERE agr_storage_site_risk.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_site_risk'; " +
            "INSERT INTO agr_storage_site_risk (risk_seq_no, storage_seq_no, risk_of_water_pollution, heaps_covered_immediately, " +
                "heaps_on_sloping_terrain, heaps_on_lowland_area, manure_ensilage_on_rim, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_site_risk')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end";

            // The counter rises only for tables that really get a row, so a rerun on a complete
            // site uses no numbers.
            return command;
        }

        /// <summary>
        /// Returns the same kind of batch for a tank, covering six tables: general, risk, alarm,
        /// log, pump and drainage. Each table is tested, numbered and inserted in its own
        /// transaction, so tables that already have a row for storage_seq_no are left alone.
        /// </summary>
        private string Sql_Insert_agr_storage_tank_auto_records(string storage_seq_no)
        {
            // Most rows put '9' in every flag column. The alarm row instead gets evaluation_date
            // set to @created and necessary_inittiative set to the literal 'none', and the
            // drainage row sets only damper. The update methods above later edit these rows by
            // their seq numbers.
            string command =
            "DECLARE @storage_seq_no numeric(9); " +
            "DECLARE @comments varchar(100); " +
            "DECLARE @created datetime; " +
            "DECLARE @created_by varchar(6); " +
            "DECLARE @none varchar(1); " +
            "SET @storage_seq_no = " + SqlLiteral(storage_seq_no) + "; " +
            "SET @comments = 'Auto oprettet af MT_srv'; " +
            "SET @created = GETDATE(); " +
            "SET @created_by = 'MT_srv'; " +
            "SET @none = '9'; " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_general WHERE agr_storage_tank_general.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_general'; " +
            "INSERT INTO agr_storage_tank_general (general_seq_no, storage_seq_no, inlet_submerged, damper, solid_cover, perimeter_drain, control_well, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_general')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_risk WHERE agr_storage_tank_risk.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_risk'; " +
            "INSERT INTO agr_storage_tank_risk (risk_seq_no, storage_seq_no, container_risk, container_location, alarm_system, container_barrier, terrain_change, settlement_demand, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_risk')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_alarm WHERE agr_storage_tank_alarm.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_alarm'; " +
            "INSERT INTO agr_storage_tank_alarm (alarm_seq_no, storage_seq_no, evaluation_date, necessary_inittiative, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_alarm')), " +
                    "@storage_seq_no, @created, 'none', " +
                    "@comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_log WHERE agr_storage_tank_log.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_log'; " +
            "INSERT INTO agr_storage_tank_log (log_seq_no, storage_seq_no, log_ok, form_ok, floating_layer_1, floating_layer_2, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_log')), " +
                    "@storage_seq_no, @none, @none, @none, @none, " +
                    "@comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_pump WHERE agr_storage_tank_pump.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_pump'; " +
            "INSERT INTO agr_storage_tank_pump (pump_seq_no, storage_seq_no, pump_tube_above_container, pump_tube_stop_valve, " +
                "flush_timer, power_switch, power_switch_locked, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_pump')), " +
                    "@storage_seq_no, @none, @none, @none, @none, @none, " +
                    "@comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end " +
            "if not exists (SELECT 'x' FROM agr_storage_tank_drainage WHERE agr_storage_tank_drainage.storage_seq_no = @storage_seq_no) begin " +
            "BEGIN TRANSACTION; " +
            "UPDATE increment SET last_used = last_used + 1 WHERE table_name = 'agr_storage_tank_drainage'; " +
            "INSERT INTO agr_storage_tank_drainage (drainage_seq_no, storage_seq_no, damper, " +
                "comments, created, created_by) " +
                "SELECT CONVERT(NUMERIC,(SELECT last_used * 1000000 FROM increment WHERE table_name = 'SOURCE') " +
                    "+ (SELECT last_used FROM increment WHERE table_name = 'agr_storage_tank_drainage')), " +
                    "@storage_seq_no, @none, @comments, @created, @created_by; " +
            "COMMIT TRANSACTION; end";

            // The batch is returned unexecuted, and running it through UpdateDB reports any
            // failure as false.
            return command;
        }

        /// <summary>
        /// Seeds one ind_evaluation row per ind_evaluation_label row with the given sys_type, for
        /// the site of the inspection insp_seq_no. The site is found by a subquery that appears
        /// twice in the text. NOT IN skips labels the site already has: with labels A, B and C and
        /// a site holding B, only A and C are inserted, so a rerun adds only labels that are new.
        /// </summary>
        private string Sql_Insert_ind_evaluation(string insp_seq_no, string siteSysType)
        {
            string site_seq_no = "(SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            string sys_type = "'" + siteSysType.Replace("'", "''") + "'";
            string created = "'" + System.DateTime.Now.ToString("s") + "'";
            string created_by = "'MT_srv'";

            // sys_type and label_code are copied from the label table, so the inserted sys_type
            // always equals the filter value.
            string command =
            "INSERT INTO ind_evaluation (site_seq_no, label_code, sys_type, created, created_by) " +
            "SELECT " + site_seq_no +
                ", label_code, sys_type, " +
                created + ", " + created_by + " " +
            "FROM ind_evaluation_label " +
            "WHERE sys_type = " + sys_type +
                " AND label_code NOT IN (SELECT label_code FROM ind_evaluation WHERE site_seq_no = " + site_seq_no + ")";

            return command;
        }

        /// <summary>
        /// Executes any statement text on the shared command and returns true on success. An empty
        /// string returns true without touching the connection, which is how the empty result of
        /// the recip_type path becomes a harmless no-op.
        /// </summary>
        private bool UpdateDB(string sql)
        {
            if (sql.Length == 0)
                return true;

            try
            {
                // Only the Closed state triggers Open. After Get_seq_no this is the state, and
                // UpdateDB itself leaves the connection open for the next call.
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myConnection.Open();
                }

                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = sql;
                myCommand.ExecuteNonQuery();

                return true;
            }
            catch
            {
                // Any exception becomes false, so the caller learns that the statement failed but
                // not why, and affected-row counts are discarded.
                return false;
            }
        }

        /// <summary>
        /// Updates one column of the wcat_preparedness row picked by preparedness_seq_no. A
        /// non-empty value is written only when it differs from the stored one or that is NULL, and
        /// an empty value clears a column that holds something.
        /// </summary>
        private string Sql_Update_wcat_preparedness(string columnName, string a_preparedness_seq_no, string a_value)
        {
            columnName = SqlColumn(columnName);
            string preparedness_seq_no = SqlLiteral(a_preparedness_seq_no);
            string value = "'" + a_value.Replace("'", "''") + "'";
            string changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                // With 'y' stored and 'z' sent, the <> test is true, so the row is updated and
                // changed and changed_by are stamped in the same statement.
                return
                "UPDATE wcat_preparedness " +
                "SET wcat_preparedness." + columnName + " = " + value + ", wcat_preparedness.changed = " + changed + ", wcat_preparedness.changed_by = " + changed_by + " " +
                "WHERE " +
                "(wcat_preparedness." + columnName + " <> " + value + " OR wcat_preparedness." + columnName + " IS NULL) AND " +
                "wcat_preparedness.preparedness_seq_no = " + preparedness_seq_no;
            }
            else
            {
                return
                "UPDATE wcat_preparedness " +
                "SET wcat_preparedness." + columnName + " = NULL, " +
                "wcat_preparedness.changed = " + changed + ", " +
                "wcat_preparedness.changed_by = " + changed_by + " " +
                "WHERE wcat_preparedness." + columnName + " IS NOT NULL AND wcat_preparedness.preparedness_seq_no = " + preparedness_seq_no;
            }
        }

        #endregion
    }
}

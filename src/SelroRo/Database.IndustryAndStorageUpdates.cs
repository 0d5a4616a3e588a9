/*
 * Builds one-column SQL UPDATE statements, with one private builder per table, each matching a row
 * by that table's key columns. Each builder follows the same path. Numeric keys go through
 * NumericSqlLiteral, which checks them and returns them unquoted. Text keys and the new value go
 * through EscapeSqlLiteral and are wrapped in single quotes. Matched rows are stamped with the
 * local time and the fixed changed_by literal. A non-empty value is written only where the stored
 * value differs or is NULL, and an empty value clears the column only where it is not already
 * NULL. The builders only return text and keep no state of their own, so call order does not
 * matter.
 */
using System;
using System.Globalization;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Checks a key that will be placed in the SQL without quotes, then returns the very same
        /// text rather than a reformatted number. The text must parse as a decimal under the
        /// invariant culture. NumberStyles.Integer allows leading and trailing white space and a
        /// leading sign, and AllowDecimalPoint adds one decimal point. So "42", "-3" and "1.5"
        /// pass, while "1,000" (thousands separators are not allowed), "1e3" and "12a" do not.
        /// </summary>
        private static string NumericSqlLiteral(string text)
        {
            // Null or empty text returns at once without any parse, so an empty key reaches the
            // statement as empty text.
            if (string.IsNullOrEmpty(text))
                return text;
            // Only whether the parse succeeds matters; parsed is never read afterwards.
            decimal parsed;
            // The message carries the rejected text, so the failing key shows up in the exception
            // rather than in a database error later.
            if (!decimal.TryParse(text, NumberStyles.Integer | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsed))
                throw new ArgumentException("Value is not numeric: " + text);
            // Returning the input keeps the caller's spelling: "007" stays "007" and " 7 " keeps
            // its spaces, where the parsed decimal would print as 7.
            return text;
        }
        /// <summary>
        /// Returns the UPDATE for one column of ind_env_assesment, matching on the numeric
        /// ind_seq_no and the quoted assesment_date. columnName is joined into the text as it
        /// stands, in the SET and WHERE parts, so it must be a column of this table. Nothing here
        /// runs the statement.
        /// </summary>
        private string Sql_Update_ind_env_assesment(string columnName, string a_ind_seq_no, string a_assesment_date, string a_value)
        {
            // A non-numeric sequence number throws ArgumentException here, before any statement
            // text exists.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            // The date key is taken as text and compared as a quoted literal; no date parsing or
            // reformatting happens on this side.
            string assesment_date = "'" + EscapeSqlLiteral(a_assesment_date) + "'";
            // The quoted form is built even for an empty value, but only the non-empty branch uses
            // it; the empty branch writes NULL instead.
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // The "s" format gives the sortable local-time pattern yyyy-MM-ddTHH:mm:ss, without
            // fractions or an offset. It records when the text was built, not when it runs.
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            // A fixed audit marker: every row this statement changes gets the same changed_by
            // value, whoever called the builder.
            string changed_by = "'MT_srv'";
            // The raw a_value decides the branch, not the quoted value: "" clears the column, and
            // anything else, even a single space, is written as text.
            if (a_value.Length > 0)
            {
                // The parentheses matter because AND binds tighter than OR; without them, the IS
                // NULL test would match rows of any key. The IS NULL test is needed because NULL
                // <> 'v' is unknown in SQL, so rows still holding NULL would be skipped. Running
                // it again with the same value matches no row, so changed and changed_by move only
                // on a real change.
                return
                    "UPDATE ind_env_assesment " +
                    "SET ind_env_assesment." + columnName + " = " + value + ", ind_env_assesment.changed = " + datetimenow + ", ind_env_assesment.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_env_assesment." + columnName + " <> " + value + " " +
                    "   OR ind_env_assesment." + columnName + " IS NULL) " +
                    "AND ind_env_assesment.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_env_assesment.assesment_date = " + assesment_date + "";
            }
            else
            {
                // Clearing touches only rows that still hold a value, so clearing a column that is
                // already NULL updates nothing and leaves the audit columns alone.
                return
                    "UPDATE ind_env_assesment " +
                    "SET ind_env_assesment." + columnName + " = NULL, ind_env_assesment.changed = " + datetimenow + ", ind_env_assesment.changed_by = " + changed_by + " " +
                    "WHERE ind_env_assesment." + columnName + " IS NOT NULL " +
                    "AND ind_env_assesment.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_env_assesment.assesment_date = " + assesment_date + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_surroundings column, keyed only by the numeric
        /// ind_seq_no. For example, ("x", "5", "") gives UPDATE ind_surroundings SET
        /// ind_surroundings.x = NULL, then changed and changed_by, WHERE ind_surroundings.x IS NOT
        /// NULL AND ind_surroundings.ind_seq_no = 5.
        /// </summary>
        private string Sql_Update_ind_surroundings(string columnName, string a_ind_seq_no, string a_value)
        {
            // The sequence number goes into the text unquoted, so it must pass the numeric check
            // or the call throws.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // The timestamp lands only in the SET list; it plays no part in choosing rows.
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // A non-empty value takes the write-if-different form; an empty one takes the clear
            // form.
            if (a_value.Length > 0)
            {
                // With ind_seq_no as the only key condition, every row carrying that number whose
                // column differs gets the new value.
                return
                    "UPDATE ind_surroundings " +
                    "SET ind_surroundings." + columnName + " = " + value + ", ind_surroundings.changed = " + datetimenow + ", ind_surroundings.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_surroundings." + columnName + " <> " + value + " " +
                    "   OR ind_surroundings." + columnName + " IS NULL) " +
                    "AND ind_surroundings.ind_seq_no = " + ind_seq_no + "";
            }
            else
            {
                // Rows already NULL in the column are left out, so repeated clears leave changed
                // untouched.
                return
                    "UPDATE ind_surroundings " +
                    "SET ind_surroundings." + columnName + " = NULL, ind_surroundings.changed = " + datetimenow + ", ind_surroundings.changed_by = " + changed_by + " " +
                    "WHERE ind_surroundings." + columnName + " IS NOT NULL " +
                    "AND ind_surroundings.ind_seq_no = " + ind_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one bld_land_reg_contam column, matching on two text keys,
        /// land_reg_code and land_reg_no. Neither key goes through NumericSqlLiteral, so no input
        /// to this builder raises ArgumentException here.
        /// </summary>
        private string Sql_Update_bld_land_reg_contam(string columnName, string a_land_reg_code, string a_land_reg_no, string a_value)
        {
            // The code key is quoted and escaped like the value, so it is compared as text.
            string land_reg_code = "'" + EscapeSqlLiteral(a_land_reg_code) + "'";
            // The register number is quoted here, as in agr_lease, so a number-like register
            // number is compared as a string, and "12" would not equal " 12".
            string land_reg_no = "'" + EscapeSqlLiteral(a_land_reg_no) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // The timestamp is built once per call and placed in both branches' SET lists.
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Branch choice rests on a_value alone; the keys play no part in it.
            if (a_value.Length > 0)
            {
                // A row must match both land_reg_code and land_reg_no, and its column must differ
                // from the value or be NULL.
                return
                    "UPDATE bld_land_reg_contam " +
                    "SET bld_land_reg_contam." + columnName + " = " + value + ", bld_land_reg_contam.changed = " + datetimenow + ", bld_land_reg_contam.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   bld_land_reg_contam." + columnName + " <> " + value + " " +
                    "   OR bld_land_reg_contam." + columnName + " IS NULL) " +
                    "AND bld_land_reg_contam.land_reg_code = " + land_reg_code + " " +
                    "AND bld_land_reg_contam.land_reg_no = " + land_reg_no + "";
            }
            else
            {
                // This clears only a non-NULL column on the row matched by both text keys.
                return
                    "UPDATE bld_land_reg_contam " +
                    "SET bld_land_reg_contam." + columnName + " = NULL, bld_land_reg_contam.changed = " + datetimenow + ", bld_land_reg_contam.changed_by = " + changed_by + " " +
                    "WHERE bld_land_reg_contam." + columnName + " IS NOT NULL " +
                    "AND bld_land_reg_contam.land_reg_code = " + land_reg_code + " " +
                    "AND bld_land_reg_contam.land_reg_no = " + land_reg_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one bld_land_reg_report column, keyed by the numeric rep_seq_no.
        /// It is the only builder here that returns an empty string for an empty key. Callers must
        /// treat "" as a statement that has nothing to run.
        /// </summary>
        private string Sql_Update_bld_land_reg_report(string columnName, string a_rep_seq_no, string a_value)
        {
            // This check runs before the emptiness test, so a non-numeric key still throws rather
            // than returning "".
            string rep_seq_no = NumericSqlLiteral(a_rep_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            // The value and timestamp are built before the key test below, and they are simply
            // dropped when it returns "".
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The check is made on the checked key: NumericSqlLiteral returns empty input
            // unchanged, so an empty a_rep_seq_no gives Length 0 here.
            if (rep_seq_no.Length == 0)
                return "";
            // This branch is reached only with a non-empty key; then the value alone decides
            // between write and clear.
            if (a_value.Length > 0)
            {
                // This writes to the report row when the stored value differs or is NULL.
                return
                    "UPDATE bld_land_reg_report " +
                    "SET bld_land_reg_report." + columnName + " = " + value + ", bld_land_reg_report.changed = " + datetimenow + ", bld_land_reg_report.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   bld_land_reg_report." + columnName + " <> " + value + " " +
                    "   OR bld_land_reg_report." + columnName + " IS NULL) " +
                    "AND bld_land_reg_report.rep_seq_no = " + rep_seq_no + "";
            }
            else
            {
                // This clears the column on the report row only if it still holds something.
                return
                    "UPDATE bld_land_reg_report " +
                    "SET bld_land_reg_report." + columnName + " = NULL, bld_land_reg_report.changed = " + datetimenow + ", bld_land_reg_report.changed_by = " + changed_by + " " +
                    "WHERE bld_land_reg_report." + columnName + " IS NOT NULL " +
                    "AND bld_land_reg_report.rep_seq_no = " + rep_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_air_emis_source column, keyed by the numeric
        /// source_seq_no. For example, ("c", "8", "v") sets c to the escaped 'v' WHERE (c &lt;&gt;
        /// that value OR c IS NULL) AND source_seq_no = 8.
        /// </summary>
        private string Sql_Update_ind_air_emis_source(string columnName, string a_source_seq_no, string a_value)
        {
            // A key such as "8.0" passes the check and is inserted as 8.0 unchanged.
            string source_seq_no = NumericSqlLiteral(a_source_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value clears the column; a non-empty one writes it.
            if (a_value.Length > 0)
            {
                // The guard compares against the same quoted value it sets, so the SET and the
                // WHERE cannot disagree.
                return
                    "UPDATE ind_air_emis_source " +
                    "SET ind_air_emis_source." + columnName + " = " + value + ", ind_air_emis_source.changed = " + datetimenow + ", ind_air_emis_source.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_air_emis_source." + columnName + " <> " + value + " " +
                    "   OR ind_air_emis_source." + columnName + " IS NULL) " +
                    "AND ind_air_emis_source.source_seq_no = " + source_seq_no + "";
            }
            else
            {
                // This clears only a non-NULL column on that source row.
                return
                    "UPDATE ind_air_emis_source " +
                    "SET ind_air_emis_source." + columnName + " = NULL, ind_air_emis_source.changed = " + datetimenow + ", ind_air_emis_source.changed_by = " + changed_by + " " +
                    "WHERE ind_air_emis_source." + columnName + " IS NOT NULL " +
                    "AND ind_air_emis_source.source_seq_no = " + source_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_air_emis_process column, keyed by the numeric
        /// process_seq_no. It has the same two forms as the source builder, against a different
        /// table and key column.
        /// </summary>
        private string Sql_Update_ind_air_emis_process(string columnName, string a_process_seq_no, string a_value)
        {
            // A sign is accepted, so "-1" passes the check and is matched as a negative key.
            string process_seq_no = NumericSqlLiteral(a_process_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty means set NULL; any other text is written quoted.
            if (a_value.Length > 0)
            {
                // Rows of this process whose column already equals the value are left out, which
                // keeps their changed stamp.
                return
                    "UPDATE ind_air_emis_process " +
                    "SET ind_air_emis_process." + columnName + " = " + value + ", ind_air_emis_process.changed = " + datetimenow + ", ind_air_emis_process.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_air_emis_process." + columnName + " <> " + value + " " +
                    "   OR ind_air_emis_process." + columnName + " IS NULL) " +
                    "AND ind_air_emis_process.process_seq_no = " + process_seq_no + "";
            }
            else
            {
                // This clears only if the column is not already NULL.
                return
                    "UPDATE ind_air_emis_process " +
                    "SET ind_air_emis_process." + columnName + " = NULL, ind_air_emis_process.changed = " + datetimenow + ", ind_air_emis_process.changed_by = " + changed_by + " " +
                    "WHERE ind_air_emis_process." + columnName + " IS NOT NULL " +
                    "AND ind_air_emis_process.process_seq_no = " + process_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_heating column, matching on three keys: the numeric
        /// ind_seq_no, the quoted heating text and the numeric year. All three must match the same
        /// row.
        /// </summary>
        private string Sql_Update_ind_heating(string columnName, string a_ind_seq_no, string a_heating, string a_year, string a_value)
        {
            // The first numeric key is checked; a failure here throws before the other keys are
            // looked at.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            // The heating key is text, so it is escaped and quoted like the value.
            string heating = "'" + EscapeSqlLiteral(a_heating) + "'";
            // The year is also checked as a number and inserted unquoted; "20x" throws, and " 12"
            // passes with its spaces.
            string year = NumericSqlLiteral(a_year);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The value picks the branch; the three keys are the same in both.
            if (a_value.Length > 0)
            {
                // The row is found by ind_seq_no, heating and year together, then the column is
                // written if it differs or is NULL.
                return
                    "UPDATE ind_heating " +
                    "SET ind_heating." + columnName + " = " + value + ", ind_heating.changed = " + datetimenow + ", ind_heating.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_heating." + columnName + " <> " + value + " " +
                    "   OR ind_heating." + columnName + " IS NULL) " +
                    "AND ind_heating.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_heating.heating = " + heating + " " +
                    "AND ind_heating.year = " + year + "";
            }
            else
            {
                // This clears the column for that ind_seq_no, heating and year only where it still
                // holds a value.
                return
                    "UPDATE ind_heating " +
                    "SET ind_heating." + columnName + " = NULL, ind_heating.changed = " + datetimenow + ", ind_heating.changed_by = " + changed_by + " " +
                    "WHERE ind_heating." + columnName + " IS NOT NULL " +
                    "AND ind_heating.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_heating.heating = " + heating + " " +
                    "AND ind_heating.year = " + year + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_w_water_amount column, matching on four keys: the numeric
        /// ind_seq_no and the quoted process_type, permission_id and id. The argument
        /// a_premission_id is compared with the column permission_id.
        /// </summary>
        private string Sql_Update_ind_w_water_amount(string columnName, string a_ind_seq_no, string a_process_type, string a_premission_id, string a_id, string a_value)
        {
            // Only ind_seq_no is checked as a number; the other three keys are taken as text.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            string process_type = "'" + EscapeSqlLiteral(a_process_type) + "'";
            // The parameter a_premission_id ends up in the permission_id condition of both
            // statements.
            string premission_id = "'" + EscapeSqlLiteral(a_premission_id) + "'";
            // id is quoted, so it is compared as a string even if it holds digits.
            string id = "'" + EscapeSqlLiteral(a_id) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The branch depends only on whether a_value is empty.
            if (a_value.Length > 0)
            {
                // Four AND conditions follow the parenthesized change test, so only the row
                // matching every key is considered.
                return
                    "UPDATE ind_w_water_amount " +
                    "SET ind_w_water_amount." + columnName + " = " + value + ", ind_w_water_amount.changed = " + datetimenow + ", ind_w_water_amount.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_w_water_amount." + columnName + " <> " + value + " " +
                    "   OR ind_w_water_amount." + columnName + " IS NULL) " +
                    "AND ind_w_water_amount.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_w_water_amount.process_type = " + process_type + " " +
                    "AND ind_w_water_amount.permission_id = " + premission_id + " " +
                    "AND ind_w_water_amount.id = " + id + "";
            }
            else
            {
                // The clear form carries the same four key conditions.
                return
                    "UPDATE ind_w_water_amount " +
                    "SET ind_w_water_amount." + columnName + " = NULL, ind_w_water_amount.changed = " + datetimenow + ", ind_w_water_amount.changed_by = " + changed_by + " " +
                    "WHERE ind_w_water_amount." + columnName + " IS NOT NULL " +
                    "AND ind_w_water_amount.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_w_water_amount.process_type = " + process_type + " " +
                    "AND ind_w_water_amount.permission_id = " + premission_id + " " +
                    "AND ind_w_water_amount.id = " + id + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_w_water_subst column, matching on the numeric ind_seq_no
        /// and the quoted chem_subst_code and permission_id. As in the water-amount builder,
        /// a_premission_id feeds the permission_id column.
        /// </summary>
        private string Sql_Update_ind_w_water_subst(string columnName, string a_ind_seq_no, string a_chem_subst_code, string a_premission_id, string a_value)
        {
            // Only this key is checked as a number.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            // The substance code is compared as quoted text, so leading zeros or case in it are
            // kept as given.
            string chem_subst_code = "'" + EscapeSqlLiteral(a_chem_subst_code) + "'";
            string premission_id = "'" + EscapeSqlLiteral(a_premission_id) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value selects the NULL-setting form.
            if (a_value.Length > 0)
            {
                // This writes the value where the row matching all three keys has a different
                // value or NULL.
                return
                    "UPDATE ind_w_water_subst " +
                    "SET ind_w_water_subst." + columnName + " = " + value + ", ind_w_water_subst.changed = " + datetimenow + ", ind_w_water_subst.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_w_water_subst." + columnName + " <> " + value + " " +
                    "   OR ind_w_water_subst." + columnName + " IS NULL) " +
                    "AND ind_w_water_subst.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_w_water_subst.chem_subst_code = " + chem_subst_code + " " +
                    "AND ind_w_water_subst.permission_id = " + premission_id + "";
            }
            else
            {
                // This clears only a non-NULL column on that same three-key row.
                return
                    "UPDATE ind_w_water_subst " +
                    "SET ind_w_water_subst." + columnName + " = NULL, ind_w_water_subst.changed = " + datetimenow + ", ind_w_water_subst.changed_by = " + changed_by + " " +
                    "WHERE ind_w_water_subst." + columnName + " IS NOT NULL " +
                    "AND ind_w_water_subst.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_w_water_subst.chem_subst_code = " + chem_subst_code + " " +
                    "AND ind_w_water_subst.permission_id = " + premission_id + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one tank_oil_separator column, keyed by the numeric sep_seq_no.
        /// </summary>
        private string Sql_Update_tank_oil_separator(string columnName, string a_sep_seq_no, string a_value)
        {
            // An empty sep_seq_no passes through unchecked, unlike the report builder, which stops
            // on an empty key.
            string sep_seq_no = NumericSqlLiteral(a_sep_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty input is treated as a request to clear.
            if (a_value.Length > 0)
            {
                // Only the separator whose column differs or is NULL is updated.
                return
                    "UPDATE tank_oil_separator " +
                    "SET tank_oil_separator." + columnName + " = " + value + ", tank_oil_separator.changed = " + datetimenow + ", tank_oil_separator.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   tank_oil_separator." + columnName + " <> " + value + " " +
                    "   OR tank_oil_separator." + columnName + " IS NULL) " +
                    "AND tank_oil_separator.sep_seq_no = " + sep_seq_no + "";
            }
            else
            {
                // The clear form leaves NULL columns and their audit stamps as they are.
                return
                    "UPDATE tank_oil_separator " +
                    "SET tank_oil_separator." + columnName + " = NULL, tank_oil_separator.changed = " + datetimenow + ", tank_oil_separator.changed_by = " + changed_by + " " +
                    "WHERE tank_oil_separator." + columnName + " IS NOT NULL " +
                    "AND tank_oil_separator.sep_seq_no = " + sep_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one tank_sand_trap column, keyed by the numeric sand_trap_seq_no.
        /// </summary>
        private string Sql_Update_tank_sand_trap(string columnName, string a_sand_trap_seq_no, string a_value)
        {
            // The key must be digits, with an optional sign and one decimal point.
            string sand_trap_seq_no = NumericSqlLiteral(a_sand_trap_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The value's emptiness chooses between write and clear.
            if (a_value.Length > 0)
            {
                // The change guard matches the other builders, so this is safe to run again with
                // the same input.
                return
                    "UPDATE tank_sand_trap " +
                    "SET tank_sand_trap." + columnName + " = " + value + ", tank_sand_trap.changed = " + datetimenow + ", tank_sand_trap.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   tank_sand_trap." + columnName + " <> " + value + " " +
                    "   OR tank_sand_trap." + columnName + " IS NULL) " +
                    "AND tank_sand_trap.sand_trap_seq_no = " + sand_trap_seq_no + "";
            }
            else
            {
                // This sets the column to NULL only where it still holds a value.
                return
                    "UPDATE tank_sand_trap " +
                    "SET tank_sand_trap." + columnName + " = NULL, tank_sand_trap.changed = " + datetimenow + ", tank_sand_trap.changed_by = " + changed_by + " " +
                    "WHERE tank_sand_trap." + columnName + " IS NOT NULL " +
                    "AND tank_sand_trap.sand_trap_seq_no = " + sand_trap_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_haz_waste_storage column, keyed by the numeric
        /// storage_seq_no. agr_storage_tank uses a key column with the same name, but in its own
        /// table.
        /// </summary>
        private string Sql_Update_ind_haz_waste_storage(string columnName, string a_storage_seq_no, string a_value)
        {
            // Thousands separators are rejected, so "1,200" throws here.
            string storage_seq_no = NumericSqlLiteral(a_storage_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // A non-empty value writes; an empty value clears.
            if (a_value.Length > 0)
            {
                // This updates the storage row when the column differs or is NULL.
                return
                    "UPDATE ind_haz_waste_storage " +
                    "SET ind_haz_waste_storage." + columnName + " = " + value + ", ind_haz_waste_storage.changed = " + datetimenow + ", ind_haz_waste_storage.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_haz_waste_storage." + columnName + " <> " + value + " " +
                    "   OR ind_haz_waste_storage." + columnName + " IS NULL) " +
                    "AND ind_haz_waste_storage.storage_seq_no = " + storage_seq_no + "";
            }
            else
            {
                // This clears only if not already NULL.
                return
                    "UPDATE ind_haz_waste_storage " +
                    "SET ind_haz_waste_storage." + columnName + " = NULL, ind_haz_waste_storage.changed = " + datetimenow + ", ind_haz_waste_storage.changed_by = " + changed_by + " " +
                    "WHERE ind_haz_waste_storage." + columnName + " IS NOT NULL " +
                    "AND ind_haz_waste_storage.storage_seq_no = " + storage_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one wst_x_prod_exemp_eak_fractions column, keyed by the numeric
        /// exemp_seq_no. For example, ("c", "3", "") gives SET c = NULL with the audit columns,
        /// WHERE c IS NOT NULL AND exemp_seq_no = 3.
        /// </summary>
        private string Sql_Update_wst_x_prod_exemp_eak_fractions(string columnName, string a_exemp_seq_no, string a_value)
        {
            // The key is checked and then inserted as given.
            string exemp_seq_no = NumericSqlLiteral(a_exemp_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value takes the clearing path.
            if (a_value.Length > 0)
            {
                // This writes only where the stored value differs from the new one or is missing.
                return
                    "UPDATE wst_x_prod_exemp_eak_fractions " +
                    "SET wst_x_prod_exemp_eak_fractions." + columnName + " = " + value + ", wst_x_prod_exemp_eak_fractions.changed = " + datetimenow + ", wst_x_prod_exemp_eak_fractions.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   wst_x_prod_exemp_eak_fractions." + columnName + " <> " + value + " " +
                    "   OR wst_x_prod_exemp_eak_fractions." + columnName + " IS NULL) " +
                    "AND wst_x_prod_exemp_eak_fractions.exemp_seq_no = " + exemp_seq_no + "";
            }
            else
            {
                // This is the clearing statement for the exemption row.
                return
                    "UPDATE wst_x_prod_exemp_eak_fractions " +
                    "SET wst_x_prod_exemp_eak_fractions." + columnName + " = NULL, wst_x_prod_exemp_eak_fractions.changed = " + datetimenow + ", wst_x_prod_exemp_eak_fractions.changed_by = " + changed_by + " " +
                    "WHERE wst_x_prod_exemp_eak_fractions." + columnName + " IS NOT NULL " +
                    "AND wst_x_prod_exemp_eak_fractions.exemp_seq_no = " + exemp_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_noise column, matching on the numeric ind_seq_no and the
        /// quoted noise_type and noise_id.
        /// </summary>
        private string Sql_Update_ind_noise(string columnName, string a_ind_seq_no, string a_noise_type, string a_noise_id, string a_value)
        {
            // Only ind_seq_no is checked as numeric.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            string noise_type = "'" + EscapeSqlLiteral(a_noise_type) + "'";
            // noise_id is quoted text, so it is compared as a string.
            string noise_id = "'" + EscapeSqlLiteral(a_noise_id) + "'";
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The branch follows a_value.
            if (a_value.Length > 0)
            {
                // ind_seq_no, noise_type and noise_id must all match before the column is written.
                return
                    "UPDATE ind_noise " +
                    "SET ind_noise." + columnName + " = " + value + ", ind_noise.changed = " + datetimenow + ", ind_noise.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_noise." + columnName + " <> " + value + " " +
                    "   OR ind_noise." + columnName + " IS NULL) " +
                    "AND ind_noise.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_noise.noise_type = " + noise_type + " " +
                    "AND ind_noise.noise_id = " + noise_id + "";
            }
            else
            {
                // The clear form carries the same three key conditions.
                return
                    "UPDATE ind_noise " +
                    "SET ind_noise." + columnName + " = NULL, ind_noise.changed = " + datetimenow + ", ind_noise.changed_by = " + changed_by + " " +
                    "WHERE ind_noise." + columnName + " IS NOT NULL " +
                    "AND ind_noise.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_noise.noise_type = " + noise_type + " " +
                    "AND ind_noise.noise_id = " + noise_id + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one tank column, keyed by the numeric tank_seq_no. For example,
        /// ("c", "42", "v") gives UPDATE tank SET tank.c = 'escaped v', tank.changed = 'now',
        /// tank.changed_by = 'MT_srv' WHERE (tank.c &lt;&gt; 'escaped v' OR tank.c IS NULL) AND
        /// tank.tank_seq_no = 42.
        /// </summary>
        private string Sql_Update_tank(string columnName, string a_tank_seq_no, string a_value)
        {
            // The checked key is inserted unquoted as the last condition.
            string tank_seq_no = NumericSqlLiteral(a_tank_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value switches to the NULL form shown below.
            if (a_value.Length > 0)
            {
                // Every column name is qualified with the table name, both in SET and in WHERE.
                return
                    "UPDATE tank " +
                    "SET tank." + columnName + " = " + value + ", tank.changed = " + datetimenow + ", tank.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   tank." + columnName + " <> " + value + " " +
                    "   OR tank." + columnName + " IS NULL) " +
                    "AND tank.tank_seq_no = " + tank_seq_no + "";
            }
            else
            {
                // This clears the tank column where it is not NULL.
                return
                    "UPDATE tank " +
                    "SET tank." + columnName + " = NULL, tank.changed = " + datetimenow + ", tank.changed_by = " + changed_by + " " +
                    "WHERE tank." + columnName + " IS NOT NULL " +
                    "AND tank.tank_seq_no = " + tank_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_rawmaterial column, keyed by the numeric raw_seq_no.
        /// </summary>
        private string Sql_Update_ind_rawmaterial(string columnName, string a_raw_seq_no, string a_value)
        {
            // A key like "x1" throws ArgumentException here.
            string raw_seq_no = NumericSqlLiteral(a_raw_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Write or clear, depending on the value.
            if (a_value.Length > 0)
            {
                // This writes the raw-material column if it differs or is NULL.
                return
                    "UPDATE ind_rawmaterial " +
                    "SET ind_rawmaterial." + columnName + " = " + value + ", ind_rawmaterial.changed = " + datetimenow + ", ind_rawmaterial.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_rawmaterial." + columnName + " <> " + value + " " +
                    "   OR ind_rawmaterial." + columnName + " IS NULL) " +
                    "AND ind_rawmaterial.raw_seq_no = " + raw_seq_no + "";
            }
            else
            {
                // This clears the raw-material column only when it holds a value.
                return
                    "UPDATE ind_rawmaterial " +
                    "SET ind_rawmaterial." + columnName + " = NULL, ind_rawmaterial.changed = " + datetimenow + ", ind_rawmaterial.changed_by = " + changed_by + " " +
                    "WHERE ind_rawmaterial." + columnName + " IS NOT NULL " +
                    "AND ind_rawmaterial.raw_seq_no = " + raw_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one ind_waste_production column, matching on the numeric
        /// ind_seq_no, the quoted waste_code and the numeric year. The key set follows ind_heating,
        /// with waste_code in place of heating.
        /// </summary>
        private string Sql_Update_ind_waste_production (string columnName, string a_ind_seq_no, string a_waste_code, string a_year, string a_value)
        {
            // The first numeric key is checked here.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            // waste_code is text, so it is quoted and escaped.
            string waste_code = "'" + EscapeSqlLiteral(a_waste_code) + "'";
            // year goes through the same numeric check and is inserted unquoted.
            string year = NumericSqlLiteral(a_year);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value clears; anything else writes.
            if (a_value.Length > 0)
            {
                // All three key conditions plus the change guard must hold before the row is
                // written.
                return
                    "UPDATE ind_waste_production " +
                    "SET ind_waste_production." + columnName + " = " + value + ", ind_waste_production.changed = " + datetimenow + ", ind_waste_production.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_waste_production." + columnName + " <> " + value + " " +
                    "   OR ind_waste_production." + columnName + " IS NULL) " +
                    "AND ind_waste_production.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_waste_production.waste_code = " + waste_code + " " +
                    "AND ind_waste_production.year = " + year + "";
            }
            else
            {
                // This clears the column for that ind_seq_no, waste_code and year.
                return
                    "UPDATE ind_waste_production " +
                    "SET ind_waste_production." + columnName + " = NULL, ind_waste_production.changed = " + datetimenow + ", ind_waste_production.changed_by = " + changed_by + " " +
                    "WHERE ind_waste_production." + columnName + " IS NOT NULL " +
                    "AND ind_waste_production.ind_seq_no = " + ind_seq_no + " " +
                    "AND ind_waste_production.waste_code = " + waste_code + " " +
                    "AND ind_waste_production.year = " + year + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one wst_transp_quantities column, keyed by the numeric
        /// transp_quant_seq_no.
        /// </summary>
        private string Sql_Update_wst_transp_quantities (string columnName, string a_transp_quant_seq_no, string a_value)
        {
            // A decimal point is allowed, so "4.5" passes and is matched as written.
            string transp_quant_seq_no = NumericSqlLiteral(a_transp_quant_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The branch depends on the value only.
            if (a_value.Length > 0)
            {
                // This writes when the stored quantity-row value differs or is NULL.
                return
                    "UPDATE wst_transp_quantities " +
                    "SET wst_transp_quantities." + columnName + " = " + value + ", wst_transp_quantities.changed = " + datetimenow + ", wst_transp_quantities.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   wst_transp_quantities." + columnName + " <> " + value + " " +
                    "   OR wst_transp_quantities." + columnName + " IS NULL) " +
                    "AND wst_transp_quantities.transp_quant_seq_no = " + transp_quant_seq_no + "";
            }
            else
            {
                // This clears only a non-NULL column.
                return
                    "UPDATE wst_transp_quantities " +
                    "SET wst_transp_quantities." + columnName + " = NULL, wst_transp_quantities.changed = " + datetimenow + ", wst_transp_quantities.changed_by = " + changed_by + " " +
                    "WHERE wst_transp_quantities." + columnName + " IS NOT NULL " +
                    "AND wst_transp_quantities.transp_quant_seq_no = " + transp_quant_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one wst_datasheet column, keyed by the numeric datasheet_seq_no.
        /// </summary>
        private string Sql_Update_wst_datasheet(string columnName, string a_datasheet_seq_no, string a_value)
        {
            // The key is checked, then used unquoted.
            string datasheet_seq_no = NumericSqlLiteral(a_datasheet_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty means clear.
            if (a_value.Length > 0)
            {
                // This updates the datasheet row only on a real change.
                return
                    "UPDATE wst_datasheet " +
                    "SET wst_datasheet." + columnName + " = " + value + ", wst_datasheet.changed = " + datetimenow + ", wst_datasheet.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   wst_datasheet." + columnName + " <> " + value + " " +
                    "   OR wst_datasheet." + columnName + " IS NULL) " +
                    "AND wst_datasheet.datasheet_seq_no = " + datasheet_seq_no + "";
            }
            else
            {
                // This clears the datasheet column where it is set.
                return
                    "UPDATE wst_datasheet " +
                    "SET wst_datasheet." + columnName + " = NULL, wst_datasheet.changed = " + datetimenow + ", wst_datasheet.changed_by = " + changed_by + " " +
                    "WHERE wst_datasheet." + columnName + " IS NOT NULL " +
                    "AND wst_datasheet.datasheet_seq_no = " + datasheet_seq_no + "";
            }
        }
            /// <summary>
            /// Returns the UPDATE for one ind_enforce column, keyed by the numeric enforce_seq_no.
            /// </summary>
            private string Sql_Update_ind_enforce (string columnName, string a_enforce_seq_no, string a_value)
        {
            // This throws on a non-numeric enforce_seq_no.
            string enforce_seq_no = NumericSqlLiteral(a_enforce_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Write or clear, chosen by a_value.
            if (a_value.Length > 0)
            {
                // The change guard keeps the changed stamp steady across identical reruns.
                return
                    "UPDATE ind_enforce " +
                    "SET ind_enforce." + columnName + " = " + value + ", ind_enforce.changed = " + datetimenow + ", ind_enforce.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   ind_enforce." + columnName + " <> " + value + " " +
                    "   OR ind_enforce." + columnName + " IS NULL) " +
                    "AND ind_enforce.enforce_seq_no = " + enforce_seq_no + "";
            }
            else
            {
                // This clears only when the column is not NULL.
                return
                    "UPDATE ind_enforce " +
                    "SET ind_enforce." + columnName + " = NULL, ind_enforce.changed = " + datetimenow + ", ind_enforce.changed_by = " + changed_by + " " +
                    "WHERE ind_enforce." + columnName + " IS NOT NULL " +
                    "AND ind_enforce.enforce_seq_no = " + enforce_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_lease column, matching on five keys: the numeric
        /// ind_seq_no, site_seq_no and period_from, and the quoted type_of_lease and land_reg_no.
        /// This is the widest key set in the file, and all five must match.
        /// </summary>
        private string Sql_Update_agr_lease(string columnName, string a_ind_seq_no, string a_type_of_lease, string a_land_reg_no, string a_site_seq_no, string a_period_from, string a_value)
        {
            // The first of three numeric keys is checked, in the order ind_seq_no, site_seq_no,
            // period_from; the first bad one throws.
            string ind_seq_no = NumericSqlLiteral(a_ind_seq_no);
            string type_of_lease = "'" + EscapeSqlLiteral(a_type_of_lease) + "'";
            // The register number is quoted, as in bld_land_reg_contam.
            string land_reg_no = "'" + EscapeSqlLiteral(a_land_reg_no) + "'";
            // site_seq_no is numeric and inserted unquoted.
            string site_seq_no = NumericSqlLiteral(a_site_seq_no);
            // period_from is checked as a number too, so any text with characters other than
            // digits, a sign and one decimal point is rejected here.
            string period_from = NumericSqlLiteral(a_period_from);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The value decides the form; the five keys are the same in both.
            if (a_value.Length > 0)
            {
                // The change test is joined with AND to the five key conditions.
                return
                    "UPDATE agr_lease " +
                    "SET agr_lease." + columnName + " = " + value + ", agr_lease.changed = " + datetimenow + ", agr_lease.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_lease." + columnName + " <> " + value + " " +
                    "   OR agr_lease." + columnName + " IS NULL) " +
                    "AND agr_lease.ind_seq_no = " + ind_seq_no + " " +
                    "AND agr_lease.type_of_lease = " + type_of_lease + " " +
                    "AND agr_lease.land_reg_no = " + land_reg_no + " " +
                    "AND agr_lease.site_seq_no = " + site_seq_no + " " +
                    "AND agr_lease.period_from = " + period_from + "";
            }
            else
            {
                // The clear form repeats all five key conditions.
                return
                    "UPDATE agr_lease " +
                    "SET agr_lease." + columnName + " = NULL, agr_lease.changed = " + datetimenow + ", agr_lease.changed_by = " + changed_by + " " +
                    "WHERE agr_lease." + columnName + " IS NOT NULL " +
                    "AND agr_lease.ind_seq_no = " + ind_seq_no + " " +
                    "AND agr_lease.type_of_lease = " + type_of_lease + " " +
                    "AND agr_lease.land_reg_no = " + land_reg_no + " " +
                    "AND agr_lease.site_seq_no = " + site_seq_no + " " +
                    "AND agr_lease.period_from = " + period_from + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_tank column, keyed by the numeric storage_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_tank (string columnName, string a_storage_seq_no, string a_value)
        {
            // The key is checked as numeric.
            string storage_seq_no = NumericSqlLiteral(a_storage_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value selects the clear form.
            if (a_value.Length > 0)
            {
                // This writes the tank column if it differs or is NULL.
                return
                    "UPDATE agr_storage_tank " +
                    "SET agr_storage_tank." + columnName + " = " + value + ", agr_storage_tank.changed = " + datetimenow + ", agr_storage_tank.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_tank." + columnName + " <> " + value + " " +
                    "   OR agr_storage_tank." + columnName + " IS NULL) " +
                    "AND agr_storage_tank.storage_seq_no = " + storage_seq_no + "";
            }
            else
            {
                // This clears only a non-NULL column on that storage tank.
                return
                    "UPDATE agr_storage_tank " +
                    "SET agr_storage_tank." + columnName + " = NULL, agr_storage_tank.changed = " + datetimenow + ", agr_storage_tank.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_tank." + columnName + " IS NOT NULL " +
                    "AND agr_storage_tank.storage_seq_no = " + storage_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_site_lay_out column, keyed by the numeric
        /// lay_out_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_site_lay_out (string columnName, string a_lay_out_seq_no, string a_value)
        {
            // The checked key is inserted unquoted.
            string lay_out_seq_no = NumericSqlLiteral(a_lay_out_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Write or clear.
            if (a_value.Length > 0)
            {
                // This updates the layout row on a real change only.
                return
                    "UPDATE agr_storage_site_lay_out " +
                    "SET agr_storage_site_lay_out." + columnName + " = " + value + ", agr_storage_site_lay_out.changed = " + datetimenow + ", agr_storage_site_lay_out.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_site_lay_out." + columnName + " <> " + value + " " +
                    "   OR agr_storage_site_lay_out." + columnName + " IS NULL) " +
                    "AND agr_storage_site_lay_out.lay_out_seq_no = " + lay_out_seq_no + "";
            }
            else
            {
                // This clears the layout column where it is set.
                return
                    "UPDATE agr_storage_site_lay_out " +
                    "SET agr_storage_site_lay_out." + columnName + " = NULL, agr_storage_site_lay_out.changed = " + datetimenow + ", agr_storage_site_lay_out.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_site_lay_out." + columnName + " IS NOT NULL " +
                    "AND agr_storage_site_lay_out.lay_out_seq_no = " + lay_out_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_site_dist_req column, keyed by the numeric
        /// dist_req_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_site_dist_req(string columnName, string a_dist_req_seq_no, string a_value)
        {
            // A non-numeric key throws here.
            string dist_req_seq_no = NumericSqlLiteral(a_dist_req_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // An empty value means clear.
            if (a_value.Length > 0)
            {
                // This writes when the column differs or is NULL.
                return
                    "UPDATE agr_storage_site_dist_req " +
                    "SET agr_storage_site_dist_req." + columnName + " = " + value + ", agr_storage_site_dist_req.changed = " + datetimenow + ", agr_storage_site_dist_req.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_site_dist_req." + columnName + " <> " + value + " " +
                    "   OR agr_storage_site_dist_req." + columnName + " IS NULL) " +
                    "AND agr_storage_site_dist_req.dist_req_seq_no = " + dist_req_seq_no + "";
            }
            else
            {
                // This clears only a non-NULL column.
                return
                    "UPDATE agr_storage_site_dist_req " +
                    "SET agr_storage_site_dist_req." + columnName + " = NULL, agr_storage_site_dist_req.changed = " + datetimenow + ", agr_storage_site_dist_req.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_site_dist_req." + columnName + " IS NOT NULL " +
                    "AND agr_storage_site_dist_req.dist_req_seq_no = " + dist_req_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_site_cover column, keyed by the numeric
        /// cover_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_site_cover(string columnName, string a_cover_seq_no, string a_value)
        {
            // The key is checked and used as given.
            string cover_seq_no = NumericSqlLiteral(a_cover_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The branch follows a_value.
            if (a_value.Length > 0)
            {
                // This updates the cover row only on a real change.
                return
                    "UPDATE agr_storage_site_cover " +
                    "SET agr_storage_site_cover." + columnName + " = " + value + ", agr_storage_site_cover.changed = " + datetimenow + ", agr_storage_site_cover.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_site_cover." + columnName + " <> " + value + " " +
                    "   OR agr_storage_site_cover." + columnName + " IS NULL) " +
                    "AND agr_storage_site_cover.cover_seq_no = " + cover_seq_no + "";
            }
            else
            {
                // This clears the cover column where it holds a value.
                return
                    "UPDATE agr_storage_site_cover " +
                    "SET agr_storage_site_cover." + columnName + " = NULL, agr_storage_site_cover.changed = " + datetimenow + ", agr_storage_site_cover.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_site_cover." + columnName + " IS NOT NULL " +
                    "AND agr_storage_site_cover.cover_seq_no = " + cover_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_site_risk column, keyed by the numeric
        /// risk_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_site_risk(string columnName, string a_risk_seq_no, string a_value)
        {
            // This throws on a non-numeric risk_seq_no.
            string risk_seq_no = NumericSqlLiteral(a_risk_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // Empty means clear.
            if (a_value.Length > 0)
            {
                // This writes the risk column if it differs or is NULL.
                return
                    "UPDATE agr_storage_site_risk " +
                    "SET agr_storage_site_risk." + columnName + " = " + value + ", agr_storage_site_risk.changed = " + datetimenow + ", agr_storage_site_risk.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_site_risk." + columnName + " <> " + value + " " +
                    "   OR agr_storage_site_risk." + columnName + " IS NULL) " +
                    "AND agr_storage_site_risk.risk_seq_no = " + risk_seq_no + "";
            }
            else
            {
                // This clears only a non-NULL risk column.
                return
                    "UPDATE agr_storage_site_risk " +
                    "SET agr_storage_site_risk." + columnName + " = NULL, agr_storage_site_risk.changed = " + datetimenow + ", agr_storage_site_risk.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_site_risk." + columnName + " IS NOT NULL " +
                    "AND agr_storage_site_risk.risk_seq_no = " + risk_seq_no + "";
            }
        }
        /// <summary>
        /// Returns the UPDATE for one agr_storage_tank_general column, keyed by the numeric
        /// general_seq_no.
        /// </summary>
        private string Sql_Update_agr_storage_tank_general(string columnName, string a_general_seq_no, string a_value)
        {
            // The key is checked, then inserted unquoted.
            string general_seq_no = NumericSqlLiteral(a_general_seq_no);
            string value = "'" + EscapeSqlLiteral(a_value) + "'";
            string datetimenow = "'" + DateTime.Now.ToString("s") + "'";
            string changed_by = "'MT_srv'";
            // The value chooses write or clear.
            if (a_value.Length > 0)
            {
                // This updates the general row only when the value actually changes.
                return
                    "UPDATE agr_storage_tank_general " +
                    "SET agr_storage_tank_general." + columnName + " = " + value + ", agr_storage_tank_general.changed = " + datetimenow + ", agr_storage_tank_general.changed_by = " + changed_by + " " +
                    "WHERE (" +
                    "   agr_storage_tank_general." + columnName + " <> " + value + " " +
                    "   OR agr_storage_tank_general." + columnName + " IS NULL) " +
                    "AND agr_storage_tank_general.general_seq_no = " + general_seq_no + "";
            }
            else
            {
                // This clears the column where it is not already NULL.
                return
                    "UPDATE agr_storage_tank_general " +
                    "SET agr_storage_tank_general." + columnName + " = NULL, agr_storage_tank_general.changed = " + datetimenow + ", agr_storage_tank_general.changed_by = " + changed_by + " " +
                    "WHERE agr_storage_tank_general." + columnName + " IS NOT NULL " +
                    "AND agr_storage_tank_general.general_seq_no = " + general_seq_no + "";
            }
        }
    }
}

/*
 * Builds SQL Server query text that reads the data for one inspection's site, plus the UPDATE
 * statements that write single edits back. Most read methods take an inspection number, quote it
 * with SqlLiteral and find the site through a subquery on ind_inspec_real, so they return rows for
 * the site that inspection belongs to. The _List methods take no input and return code and name
 * pairs. The update builders stamp each change with the local time and a fixed user literal, and
 * the per-column updates leave rows alone when the value would not change. None of the methods
 * here executes SQL; each one only returns a string.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

namespace SelroRo
{
    public partial class Database
    {
        #region BBR

        /// <summary>
        /// Returns the tank rows for the inspection's site. Both branches give six columns in the
        /// same order: a key, tank type code, type name, volume band code, band name and year. The
        /// T-SQL IF picks the source when the query runs: if app_modules holds a non-null app_key
        /// for 'bbrenvimp', tanks come from the technical installation tables; otherwise they come
        /// from the three tank slots on each linked building.
        /// </summary>
        private string Sql_BBR1(string insp_seq_no)
        {
            // In the first branch the key is a constant, and size is banded: null gives '00',
            // below 6000 gives '01', up to 100000 gives '02', and anything larger gives '03'. So
            // 5999 is '01', 6000 and 100000 are '02', and 100001 is '03'. The type name joins the
            // location name, a marker for abolish codes 1 to 4, and the content name, with
            // fallback text when a lookup is missing. In the second branch each UNION ALL part
            // reads one slot, skips empty slots and keys rows as building_no_1$building_no_2. The
            // final ORDER BY sorts the whole union by year.
            string sql = "if (select app_key from app_modules where app_module = 'bbrenvimp') is not null " +
                "select '000$000000', " +
                "coalesce(tech.location_code, '0') tanktype, " +
                "(case when coalesce(tech.location_code, '0') = '0' then 'Ukendt placering - ' + (case when tech.abolish_code in ('1', '2', '3', '4') then 'Afblændet/opfyldt - ' else '' end) +coalesce(content.name, 'Ukendt indhold') else location.name + ' - ' + (case when tech.abolish_code in ('1', '2', '3', '4') then 'Afblændet/opfyldt - ' else '' end) +coalesce(content.name, 'Ukendt indhold') end) tanktypename, " +
                "(case when tech.ti_size is null then '00' when tech.ti_size < 6000 then '01' when tech.ti_size < 100001 then '02' else '03' end) tankvol, " +
                "(case when tech.ti_size is null then 'Ikke oplyst' when tech.ti_size < 6000 then 'Under 6.000 l' when tech.ti_size < 100001 then '6.000-100.000 l' else 'Over 100.000 l' end) tankvolname, " +
                "tech.construction_year tankyear " +
                "from bbr_site_x_site bbrx join bbr_technical_installation tech on tech.bbrsiteid = bbrx.bbrsiteid and tech.classification_code = '1110' left outer join bbr_code_ti_content content on content.code = tech.content_code left outer join bbr_code_ti_location location on location.code = tech.location_code " +
                "where bbrx.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SqlLiteral(insp_seq_no) + ") order by tech.construction_year " +
                "else " +
                "select xb.building_no_1 + '$' + xb.building_no_2, b.tanktype1 tanktype, s10.name, b.tankvol1 tankvol, s11.name, b.tankyear1 tankyear " +
                "from ind_x_site_build xb join ind_building b on b.building_no_1 = xb.building_no_1 and b.building_no_2 = xb.building_no_2 left outer join std00010 s10 on s10.code = b.tanktype1 left outer join std00011 s11 on s11.code = b.tankvol1 " +
                "where b.tanktype1 is not null and xb.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SqlLiteral(insp_seq_no) + ") " +
                "UNION ALL " +
                "select xb.building_no_1 + '$' + xb.building_no_2, b.tanktype2 tanktype, s10.name, b.tankvol2 tankvol, s11.name, b.tankyear2 tankyear " +
                "from ind_x_site_build xb join ind_building b on b.building_no_1 = xb.building_no_1 and b.building_no_2 = xb.building_no_2 left outer join std00010 s10 on s10.code = b.tanktype2 left outer join std00011 s11 on s11.code = b.tankvol2 " +
                "where b.tanktype2 is not null and xb.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SqlLiteral(insp_seq_no) + ") " +
                "UNION ALL " +
                "select xb.building_no_1 + '$' + xb.building_no_2, b.tanktype3 tanktype, s10.name, b.tankvol3 tankvol, s11.name, b.tankyear3 tankyear " +
                "from ind_x_site_build xb join ind_building b on b.building_no_1 = xb.building_no_1 and b.building_no_2 = xb.building_no_2 left outer join std00010 s10 on s10.code = b.tanktype3 left outer join std00011 s11 on s11.code = b.tankvol3 " +
                "where b.tanktype3 is not null and xb.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SqlLiteral(insp_seq_no) + ") order by tankyear";

            return sql;
        }

        #endregion

        #region Evaluation

        /// <summary>
        /// Returns the evaluation labels stored for the inspection's site, with their text,
        /// description and comments. The first column is a composite key site$label_code$sys_type;
        /// the site number is converted to VARCHAR so it can be concatenated. The join matches on
        /// both label_code and sys_type, so a label code is only found within its own system type.
        /// </summary>
        private string Sql_Evaluation1(string insp_seq_no)
        {
            string sql = "SELECT CONVERT(VARCHAR, e.site_seq_no) + '$' + e.label_code + '$' + e.sys_type, el.label_text, el.label_description, e.comments " +
                "FROM ind_evaluation e JOIN ind_evaluation_label el ON el.label_code = e.label_code AND el.sys_type = e.sys_type " +
                "WHERE e.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") " +
                "ORDER BY e.label_code";
            return sql;
        }

        #endregion

        #region Stacks

        /// <summary>
        /// Builds the stacks control query by passing the inspection number and the fixed section
        /// key "stacks" to Sql_Control.
        /// </summary>
        private string Sql_Stacks_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "stacks");
        }

        #endregion

        #region WCAT

        /// <summary>
        /// Returns the standard comment texts for one subject, sorted by code. The subject is
        /// escaped and quoted inline, which gives the same text SqlLiteral would produce.
        /// </summary>
        private string Sql_StdComments(string std_subject)
        {
            return "SELECT std_code, std_comments FROM wcat_std_comments WHERE std_subject = '" + EscapeSqlLiteral(std_subject) + "' ORDER BY std_code";
        }

        /// <summary>
        /// Returns one row of plant facts for the inspection's site: plant identity, the newest
        /// form address, the current permission, the latest catchment year and amount, and the
        /// total estate count from the newest report. The inner join to wcat_catchment_plant means
        /// a site without a plant row gives no result. Every other source is a left join, so
        /// missing data only leaves those columns null.
        /// </summary>
        private string Sql_CatchmentPlant1(string insp_seq_no)
        {
            // Each category count in estate_count is wrapped in COALESCE, so one missing category
            // adds 0 instead of making the whole sum null. The address is the newest 'form'
            // address by start_date. The permission row must have area '0000', must not expire
            // before the current year, and must carry the newest perm_date whose year is not after
            // the current year. The report row is the one with the highest year for the plant.
            string sql;
            // catch_year and catch_amount choose between two sources. yc is the latest year with
            // gw_catchment_area '0000'; the subqueries find the latest year among all other area
            // codes. If that other year is later, it is used and gw plus sw catch is summed over
            // all its rows; otherwise, equal years included, yc's year and its gw plus sw are
            // used. Example: yc holds an earlier year with 100 and 20, and the other areas hold a
            // later year with 50 and 30, giving the later year and 80. With no rows at all, both
            // sides fall back to '1900', the test is false, and the result is a null year and 0.
            sql = "SELECT p.cp_seq_no, s.site_name, p.central_comp_no, s.site_address, p.ref_person, p.phone_no, a.address_name, a.phone_no, p.plant_id_geus, cp.amount_year, CONVERT(VARCHAR(10), cp.expire_date, 105), " +
                "(CASE WHEN COALESCE((SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = s.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000'), '1900') > COALESCE(yc.year, '1900') THEN (SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = s.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000') ELSE yc.year END) catch_year, " +
                "(CASE WHEN COALESCE((SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = s.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000'), '1900') > COALESCE(yc.year, '1900') THEN (SELECT SUM(COALESCE(ycBor.gw_catch, 0) + COALESCE(ycBor.sw_catch, 0)) FROM wcat_year_catchment ycBor WHERE ycBor.site_seq_no = s.site_seq_no AND COALESCE(ycBor.gw_catchment_area, '') <> '0000' AND ycBor.year = (SELECT MAX(ycBor2.year) FROM wcat_year_catchment ycBor2 WHERE ycBor2.site_seq_no = s.site_seq_no AND COALESCE(ycBor2.gw_catchment_area, '') <> '0000')) ELSE COALESCE(yc.gw_catch, 0) + COALESCE(yc.sw_catch, 0) END) catch_amount, " +
                "rp.year, " +
                "COALESCE(rp.apart_no, 0) +  " +
                "COALESCE(rp.farms_no, 0) +  " +
                "COALESCE(rp.summer_h_no, 0) +  " +
                "COALESCE(rp.allot_no, 0) +  " +
                "COALESCE(rp.agri_no, 0) +  " +
                "COALESCE(rp.gard_no, 0) +  " +
                "COALESCE(rp.indu_no, 0) +  " +
                "COALESCE(rp.inst_no, 0) +  " +
                "COALESCE(rp.hotel_no, 0) +  " +
                "COALESCE(rp.camping_no, 0) +  " +
                "COALESCE(rp.school_no, 0) +  " +
                "COALESCE(rp.parcels_no, 0) +  " +
                "COALESCE(rp.other_no, 0) estate_count " +
                "FROM site s " +
                "JOIN wcat_catchment_plant p ON p.site_seq_no = s.site_seq_no " +
                "LEFT OUTER JOIN addresses a ON a.address_seq_no = (SELECT TOP 1 address_seq_no FROM wcat_fee_address WHERE site_seq_no = s.site_seq_no AND addr_type_id = 'form' ORDER BY start_date desc) " +
                "LEFT OUTER JOIN wcat_catch_permission cp ON s.site_seq_no = cp.site_seq_no AND cp.gw_catchment_area = '0000' AND (cp.expire_date IS NULL OR year(cp.expire_date) >= year(getdate())) AND cp.perm_date = (SELECT max(c2.perm_date) FROM wcat_catch_permission c2 WHERE c2.site_seq_no = s.site_seq_no AND c2.gw_catchment_area = '0000' AND year(c2.perm_date) <= year(getdate())) " +
                "LEFT OUTER JOIN wcat_year_catchment yc ON yc.site_seq_no = s.site_seq_no AND yc.gw_catchment_area = '0000' AND yc.year = (SELECT MAX(yc2.year) FROM wcat_year_catchment yc2 WHERE yc2.site_seq_no = s.site_seq_no AND yc2.gw_catchment_area = '0000') " +
                "LEFT OUTER JOIN wcat_report_cat rp ON rp.cp_seq_no = p.cp_seq_no AND rp.year = (SELECT MAX(rp2.year) FROM wcat_report_cat rp2 WHERE rp2.cp_seq_no = rp.cp_seq_no) " +
                "WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns the preparedness record for the inspection's site. Most items come as three
        /// columns: value, date and comment. Dates are turned into dd-mm-yyyy text by CONVERT style
        /// 105. No column has an alias, so position is the only way to tell the columns apart, and
        /// inserting one shifts every later column.
        /// </summary>
        private string Sql_Preparedness1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT p.preparedness_seq_no, " +
                "p.waterquality, CONVERT(VARCHAR(10), p.waterquality_dt, 105), p.waterquality_comments, " +
                "p.control_by_law, CONVERT(VARCHAR(10), p.control_by_law_dt, 105), p.control_by_law_comments, " +
                "p.notification_obligations, CONVERT(VARCHAR(10), p.notification_obligations_dt, 105), p.notification_obligations_comments, " +
                "p.management_system, CONVERT(VARCHAR(10), p.management_system_dt, 105), p.management_system_comments, " +
                "p.waterworks_operation, CONVERT(VARCHAR(10), p.waterworks_operation_dt, 105), p.waterworks_operation_comments, " +
                "p.waterworks_hygiene, CONVERT(VARCHAR(10), p.waterworks_hygiene_dt, 105), p.waterworks_hygiene_comments, " +
                "p.condition_report_own, CONVERT(VARCHAR(10), p.condition_report_own_dt, 105), p.condition_report_own_comments, " +
                "p.condition_report_other, CONVERT(VARCHAR(10), p.condition_report_other_dt, 105), p.condition_report_other_comments, " +
                "p.maintenance_schedule, CONVERT(VARCHAR(10), p.maintenance_schedule_dt, 105), p.maintenance_schedule_comments, " +
                "p.contingency_plan, CONVERT(VARCHAR(10), p.contingency_plan_dt, 105), p.contingency_plan_comments, " +
                "p.emergency_water, CONVERT(VARCHAR(10), p.emergency_water_dt, 105), p.emergency_water_comments, " +
                "p.emergency_power, CONVERT(VARCHAR(10), p.emergency_power_dt, 105), p.emergency_power_comments, " +
                "p.exeption, CONVERT(VARCHAR(10), p.exeption_dt, 105), p.exeption_comments, " +
                "CONVERT(VARCHAR(10), p.date_approved_tariff_sheet, 105), p.approved_tariff_sheet_comments, " +
                "CONVERT(VARCHAR(10), p.date_last_information, 105), p.last_information_comments, " +
                "p.sectioning_lines, p.sectioning_lines_comments, " +
                "p.inspec_frequence_plant, p.inspec_frequence_plant_comments, p.inspec_frequence_boring, p.inspec_frequence_boring_comments " +
                "FROM wcat_preparedness p " +
                "WHERE p.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns the sampling places on the inspection's site, sorted by place_id. The place type
        /// is returned as its code, not its text.
        /// </summary>
        private string Sql_SamplingPlace1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT sp.place_seq_no, sp.place_id, sp.place_name, sp.place_type_id, sp.comments " +
                "FROM sampling_place sp " +
                "WHERE sp.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY sp.place_id";
            return sql;
        }

        /// <summary>
        /// Returns code and long text pairs for sampling place types, sorted by the text rather
        /// than the code.
        /// </summary>
        private string Sql_SamplingPlace1_Type_List()
        {
            string sql = "SELECT code, long_text FROM std00332 ORDER BY long_text";
            return sql;
        }

        /// <summary>
        /// Returns the treatment facility rows of the inspection's site. The filter, oxygenation,
        /// special treatment, flush water, flush pump, other technique and water gauge queries all
        /// reach the site through this table's tf_seq_no. So a component is only returned when its
        /// facility row exists with that site number.
        /// </summary>
        private string Sql_TreatmentFacility1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT tf.tf_seq_no, tf.established_year, tf.changed_year, tf.locked, tf.enclosed, tf.alarm_security, tf.ventilation, tf.rat_barrier, tf.outer_maintenance, tf.inner_maintenance, tf.fire_fighting_water_collect, tf.comments " +
                "FROM wcat_treatment_facility tf " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns the filters of the site's treatment facilities, sorted by element number. The
        /// inner join on tf_seq_no ties each filter to a facility, and the established date comes
        /// back as dd-mm-yyyy text.
        /// </summary>
        private string Sql_Filter1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT f.filter_seq_no, f.element_no, CONVERT(VARCHAR(10), f.established_date, 105), f.type, f.manufacture, f.capacity, f.comments " +
                "FROM wcat_filter f JOIN wcat_treatment_facility tf ON tf.tf_seq_no = f.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY f.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the oxygenation units of the site's treatment facilities together with their
        /// reaction basin data, one row per unit, sorted by element number.
        /// </summary>
        private string Sql_Oxygenation1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT o.oxy_seq_no, o.element_no, o.type, o.air_ventilation, o.comments, o.reaction_basin, o.reaction_basin_volume, o.reaction_basin_comments " +
                "FROM wcat_oxygenation o JOIN wcat_treatment_facility tf ON tf.tf_seq_no = o.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY o.element_no";
            return sql;
        }

        /// <summary>
        /// Returns oxygenation type codes and names, sorted by name.
        /// </summary>
        private string Sql_Oxygenation1_Type_List()
        {
            string sql = "SELECT code, name FROM std00079 ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns the special water treatment entries with status, case number, and permission and
        /// expiry dates as dd-mm-yyyy text, sorted by element number.
        /// </summary>
        private string Sql_SpecialWaterTreatment1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT swt.spec_treat_seq_no, swt.element_no, swt.type, swt.status, CONVERT(VARCHAR(10), swt.permission_date, 105), CONVERT(VARCHAR(10), swt.expire_date, 105), swt.case_no, swt.comments " +
                "FROM wcat_special_water_treatment swt JOIN wcat_treatment_facility tf ON tf.tf_seq_no = swt.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY swt.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the special water treatment types as code and name, sorted by name.
        /// </summary>
        private string Sql_SpecialWaterTreatment1_Type_List()
        {
            string sql = "SELECT code, name FROM wcat_special_water_treat_type ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns flush water data for the site's treatment facilities, together with the year and
        /// filter_flushing amount from the plant's newest report. Both extra joins are left joins,
        /// so flush water rows still come back when the site has no plant or no report; those two
        /// columns are then null. Several plant rows for one site would give one output row per
        /// combination.
        /// </summary>
        private string Sql_FlushWater1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT fw.flush_seq_no, fw.settling_basin, fw.settling_basin_size, fw.settling_basin_reprive, fw.settling_basin_enclosed, fw.settling_basin_locked, fw.flush_frequency, fw.flush_water, rc.year, rc.filter_flushing, fw.flush_water_method, fw.flush_water_management, fw.flush_water_reuse, fw.flush_water_amount, fw.flush_water_emission, fw.flush_water_recipient, fw.emission_method, fw.emission_max, CONVERT(VARCHAR(10), fw.permission_date, 105), fw.sludge_handling, fw.comments " +
                "FROM wcat_flush_water fw JOIN wcat_treatment_facility tf ON tf.tf_seq_no = fw.tf_seq_no LEFT OUTER JOIN wcat_catchment_plant cp ON cp.site_seq_no = tf.site_seq_no LEFT OUTER JOIN wcat_report_cat rc ON rc.cp_seq_no = cp.cp_seq_no AND rc.year = (SELECT MAX(rc2.year) FROM wcat_report_cat rc2 WHERE rc2.cp_seq_no = cp.cp_seq_no) " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns flush water method codes and names, sorted by name.
        /// </summary>
        private string Sql_FlushWater1_MethodType_List()
        {
            string sql = "SELECT code, name FROM std00080 ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns only recipients with systype '1', as number and name, sorted by name.
        /// </summary>
        private string Sql_FlushWater1_RecipientType_List()
        {
            string sql = "SELECT recip_no, recip_name FROM ind_recipient WHERE systype = '1' ORDER BY recip_name";
            return sql;
        }

        /// <summary>
        /// Returns the flush pumps of the site's treatment facilities, sorted by element number,
        /// with the established date as dd-mm-yyyy text.
        /// </summary>
        private string Sql_FlushPump1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT fp.pump_seq_no, fp.element_no, CONVERT(VARCHAR(10), fp.established_date, 105), fp.type, fp.yield, fp.comments " +
                "FROM wcat_flush_pump fp JOIN wcat_treatment_facility tf ON tf.tf_seq_no = fp.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY fp.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the other technique rows of the site's treatment facilities. There is no ORDER
        /// BY, so row order is not fixed when several rows match.
        /// </summary>
        private string Sql_OtherTechnique1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT ot.other_seq_no, ot.other_compressors, ot.sro_plants, ot.dehumidifiers, ot.other, ot.comments " +
                "FROM wcat_other_technique ot JOIN wcat_treatment_facility tf ON tf.tf_seq_no = ot.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns the water gauges of the site's treatment facilities, sorted by element number;
        /// the measuring method is returned as a code.
        /// </summary>
        private string Sql_WaterGauge1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT wg.gauge_seq_no, wg.element_no, wg.water_type, wg.measuring_method, wg.comments " +
                "FROM wcat_water_gauge wg JOIN wcat_treatment_facility tf ON tf.tf_seq_no = wg.tf_seq_no " +
                "WHERE tf.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY wg.element_no";
            return sql;
        }

        /// <summary>
        /// Returns measuring method codes and names from wcat_measuring_pump, sorted by name.
        /// </summary>
        private string Sql_WaterGauge1_MeasuringMethod_List()
        {
            string sql = "SELECT code, name FROM wcat_measuring_pump ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns the service reservoirs tied directly to the site, not through a treatment
        /// facility, sorted by element number. All three dates come back as dd-mm-yyyy text.
        /// </summary>
        private string Sql_ServiceReservoir1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT sr.reservoir_seq_no, sr.element_no, CONVERT(VARCHAR(10), sr.established_date, 105), CONVERT(VARCHAR(10), sr.changed_date, 105), sr.volume, sr.type, sr.ventilation, sr.overflow, sr.comments, sr.alarm_w_level_high, sr.alarm_w_level_low, sr.terrain_level, sr.enclosed, sr.planting_nearby, sr.fire_hydrant, CONVERT(VARCHAR(10), sr.last_inspec_date, 105), sr.last_inspec_by, sr.alarm_trespass, sr.last_inspec_comments " +
                "FROM wcat_service_reservoir sr " +
                "WHERE sr.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY sr.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the hydrophores tied directly to the site, sorted by element number.
        /// </summary>
        private string Sql_Hydrophore1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT h.hydro_seq_no, h.element_no, CONVERT(VARCHAR(10), h.established_date, 105), h.manufacture, h.volume, h.comments " +
                "FROM wcat_hydrophore h " +
                "WHERE h.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY h.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the service pumps tied directly to the site, sorted by element number, with
        /// pressure and zone data.
        /// </summary>
        private string Sql_ServicePump1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT sp.pump_seq_no, sp.element_no, CONVERT(VARCHAR(10), sp.established_date, 105), sp.type, sp.yield, sp.outlet_pressure, sp.freq_steering, sp.pressure_zone, sp.comments " +
                "FROM wcat_service_pump sp " +
                "WHERE sp.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY sp.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the site's water towers with the land register name and map sheet name looked up
        /// by code. Both lookups are left joins, so a tower with an unknown or missing code is
        /// still listed with a null name.
        /// </summary>
        private string Sql_WaterTower1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT wt.tower_seq_no, wt.element_no, CONVERT(VARCHAR(10), wt.established_date, 105), CONVERT(VARCHAR(10), wt.changed_date, 105), wt.volume, wt.type, wt.ventilation, wt.overflow, wt.comments, wt.alarm_w_level_high, wt.alarm_w_level_low, wt.terrain_level, wt.enclosed, wt.planting_nearby, wt.fire_hydrant, CONVERT(VARCHAR(10), wt.last_inspec_date, 105), wt.last_inspec_by, wt.alarm_trespass, wt.land_reg_no, lr.land_reg_name, m.mapsheet_name, wt.x_coor, wt.y_coor, wt.last_inspec_comments " +
                "FROM wcat_water_tower wt LEFT OUTER JOIN land_register lr ON lr.land_reg_code = wt.land_reg_code LEFT OUTER JOIN mapsheet m ON m.mapsheet_id = wt.mapsheet_id " +
                "WHERE wt.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY wt.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the site's boosters, sorted by element number, with the land register and map
        /// sheet names found through left joins as for water towers.
        /// </summary>
        private string Sql_Booster1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT b.booster_seq_no, b.element_no, CONVERT(VARCHAR(10), b.established_date, 105), b.booster_type, b.type, b.yield, b.inlet_pressure, b.outlet_pressure, b.pressure_zone, b.comments, b.land_reg_no, lr.land_reg_name, m.mapsheet_name, b.x_coor, b.y_coor " +
                "FROM wcat_booster b LEFT OUTER JOIN land_register lr ON lr.land_reg_code = b.land_reg_code LEFT OUTER JOIN mapsheet m ON m.mapsheet_id = b.mapsheet_id " +
                "WHERE b.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY b.element_no";
            return sql;
        }

        /// <summary>
        /// Returns the distribution system record of the site with a catchment year and a computed
        /// difference. The inner join to wcat_catchment_plant drops the row when the site has no
        /// plant. yc and rp are the newest '0000' catchment year and the newest plant report,
        /// chosen the same way as in Sql_CatchmentPlant1.
        /// </summary>
        private string Sql_DistSystem1(string insp_seq_no)
        {
            string sql;
            // catch_year and the starting amount of catch_diff follow the same two-source rule as
            // Sql_CatchmentPlant1. From that amount the query subtracts filter_flushing, adds
            // recieved_works, subtracts delivered_works and subtracts every supply category, with
            // each null taken as 0. Example: catchment 1000, flushing 50, received 20, delivered
            // 100 and supplies summing to 800 give 1000 - 50 + 20 - 100 - 800 = 70. The whole
            // chain appears in both CASE branches, so a change to it must be made in both places.
            sql = "SELECT ds.system_seq_no, ds.prospectus_character, ds.pipeline_total_length, ds.sectioning, ds.sectioning_comments, ds.return_flow_protection, ds.return_flow_protection_comments, ds.standpipes, ds.standpipes_no, ds.standpipes_comments, ds.wells, ds.wells_no, ds.wells_comments, ds.loss_year, ds.loss_year_comments, ds.consum_night, ds.consum_night_comments, " +
                "(CASE WHEN COALESCE((SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = ds.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000'), '1900') > COALESCE(yc.year, '1900') THEN (SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = ds.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000') ELSE yc.year END) catch_year, " +
                "(CASE WHEN COALESCE((SELECT MAX(year) FROM wcat_year_catchment WHERE site_seq_no = ds.site_seq_no AND COALESCE(gw_catchment_area, '') <> '0000'), '1900') > COALESCE(yc.year, '1900') THEN (SELECT SUM(COALESCE(ycBor.gw_catch, 0) + COALESCE(ycBor.sw_catch, 0)) FROM wcat_year_catchment ycBor WHERE ycBor.site_seq_no = ds.site_seq_no AND COALESCE(ycBor.gw_catchment_area, '') <> '0000' AND ycBor.year = (SELECT MAX(ycBor2.year) FROM wcat_year_catchment ycBor2 WHERE ycBor2.site_seq_no = ds.site_seq_no AND COALESCE(ycBor2.gw_catchment_area, '') <> '0000')) - COALESCE(rp.filter_flushing, 0) + COALESCE(rp.recieved_works, 0) - COALESCE(rp.delivered_works, 0) - COALESCE(rp.parcels_supply, 0) - COALESCE(apart_supply, 0) - COALESCE(farms_supply, 0) - COALESCE(summer_h_supply, 0) - COALESCE(allot_supply, 0) - COALESCE(agri_supply, 0) - COALESCE(gard_supply, 0) - COALESCE(indu_supply, 0) - COALESCE(inst_supply, 0) - COALESCE(school_supply, 0) - COALESCE(hotel_supply, 0) - COALESCE(camping_supply, 0) - COALESCE(other_supply, 0) ELSE COALESCE(yc.gw_catch, 0) + COALESCE(yc.sw_catch, 0) - COALESCE(rp.filter_flushing, 0) + COALESCE(rp.recieved_works, 0) - COALESCE(rp.delivered_works, 0) - COALESCE(rp.parcels_supply, 0) - COALESCE(apart_supply, 0) - COALESCE(farms_supply, 0) - COALESCE(summer_h_supply, 0) - COALESCE(allot_supply, 0) - COALESCE(agri_supply, 0) - COALESCE(gard_supply, 0) - COALESCE(indu_supply, 0) - COALESCE(inst_supply, 0) - COALESCE(school_supply, 0) - COALESCE(hotel_supply, 0) - COALESCE(camping_supply, 0) - COALESCE(other_supply, 0) END) catch_diff, ds.comments " +
                "FROM wcat_dist_system ds JOIN wcat_catchment_plant p ON p.site_seq_no = ds.site_seq_no " +
                "LEFT OUTER JOIN wcat_year_catchment yc ON yc.site_seq_no = ds.site_seq_no AND yc.gw_catchment_area = '0000' AND yc.year = (SELECT MAX(yc2.year) FROM wcat_year_catchment yc2 WHERE yc2.site_seq_no = ds.site_seq_no AND yc2.gw_catchment_area = '0000') " +
                "LEFT OUTER JOIN wcat_report_cat rp ON rp.cp_seq_no = p.cp_seq_no AND rp.year = (SELECT MAX(rp2.year) FROM wcat_report_cat rp2 WHERE rp2.cp_seq_no = rp.cp_seq_no) " +
                "WHERE ds.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ")";
            return sql;
        }

        /// <summary>
        /// Returns the pipeline sections of the site's distribution systems, sorted by element
        /// number; the material is returned as a code.
        /// </summary>
        private string Sql_DistSystemPipeline1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT dsp.pipeline_seq_no, dsp.element_no, dsp.area, dsp.pipeline_length, dsp.pipeline_material, dsp.pipeline_dimension, dsp.pipeline_approx_age, dsp.gis_link, dsp.comments " +
                "FROM wcat_dist_system_pipeline dsp JOIN wcat_dist_system ds ON ds.system_seq_no = dsp.system_seq_no " +
                "WHERE ds.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") ORDER BY dsp.element_no";
            return sql;
        }

        /// <summary>
        /// Runs the same code and name query as Sql_BoringInfo1_MaterialType_List; both read the
        /// pipeline_material table.
        /// </summary>
        private string Sql_DistSystemPipeline1_MaterialType_List()
        {
            string sql = "SELECT code, name FROM pipeline_material ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns inspection data for the site's borings, one row per bor_borings_info row, sorted
        /// by bore hole id. Only rows whose inspec_boring is '1' are kept; a null flag becomes '0'
        /// through COALESCE and is left out. The two established dates come back as dd-mm-yyyy
        /// text.
        /// </summary>
        private string Sql_BoringInfo1(string insp_seq_no)
        {
            string sql;
            sql = "SELECT bi.bor_info_seq_no, b.bore_hole_id, bi.preserv_zone, bi.preserv_zone_radius, bi.preserv_zone_enclosed, bi.preserv_zone_comments, bi.protec_zone, bi.protec_zone_enclosed, bi.protec_zone_comments, bi.bnbo, bi.bnbo_radius, bi.bnbo_comments, bi.second_protec_zone, bi.second_protec_zone_radius, bi.second_protec_zone_comments, bi.third_protec_zone, bi.third_protec_zone_radius, bi.third_protec_zone_comments, bi.struct_type, bi.struct_ventilation, bi.struct_alarm_trespass, bi.struct_non_skid_access, bi.struct_terrain_drop, bi.bor_marking, bi.bor_sounding_possible, bi.bor_sampling_tab, bi.bor_ventilation, bi.bor_ventila_pipe_above_terrain, bi.bor_ventila_downwards, CONVERT(VARCHAR(10), bi.pump_established_date, 105), bi.pump_type, bi.pump_yield, bi.pump_applied_yield, bi.pump_work_time, bi.pump_operation, CONVERT(VARCHAR(10), bi.pipeline_established_date, 105), bi.pipeline_total_length, bi.pipeline_material " +
                "FROM bor_borings_info bi JOIN bor_borings b ON b.boring_seq_no = bi.boring_seq_no " +
                "WHERE b.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SqlLiteral(insp_seq_no) + ") AND COALESCE(bi.inspec_boring, '0') = '1' ORDER BY b.bore_hole_id";
            return sql;
        }

        /// <summary>
        /// Returns boring structure type codes and names, sorted by name.
        /// </summary>
        private string Sql_BoringInfo1_StructType_List()
        {
            string sql = "SELECT code, name FROM bor_struct ORDER BY name";
            return sql;
        }

        /// <summary>
        /// Returns pipeline material codes and names for borings, sorted by name.
        /// </summary>
        private string Sql_BoringInfo1_MaterialType_List()
        {
            string sql = "SELECT code, name FROM pipeline_material ORDER BY name";
            return sql;
        }
        #endregion

        #region generic update methods

        /// <summary>
        /// Turns a value into a quoted T-SQL string literal: it escapes the value with
        /// EscapeSqlLiteral and adds single quotes around it. Every method here that writes
        /// insp_seq_no directly into its SQL goes through this helper.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return "'" + EscapeSqlLiteral(value) + "'";
        }

        /// <summary>
        /// Wraps a column name in square brackets and doubles any closing bracket inside it, so
        /// "a]b" becomes "[a]]b]" and is read as one identifier. A null name throws
        /// NullReferenceException at Replace.
        /// </summary>
        private static string SqlIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds an UPDATE that sets the control comment of one checkpoint in an inspection report
        /// and stamps changed and changed_by. The row is matched on both insp_seq_no and
        /// control_item_id; if that pair does not exist, the statement affects no rows.
        /// </summary>
        private string Sql_Update_Comment(string a_insp_seq_no, string a_control_item_id, string a_control_comments)
        {
            string str_insp_seq_no = SqlLiteral(a_insp_seq_no);
            string str_control_item_id = "'" + EscapeSqlLiteral(a_control_item_id) + "'";
            string str_control_comments = "'" + EscapeSqlLiteral(a_control_comments) + "'";
            // changed is the local time of this process in the "s" sortable pattern
            // yyyy-MM-ddTHH:mm:ss, quoted as a literal; it carries no time zone.
            string str_changed = "'" + System.DateTime.Now.ToString("s") + "'";
            // changed_by is a fixed literal, so every change written by the update builders here
            // carries the same user value.
            string str_changed_by = "'MT_srv'";

            return "UPDATE ind_inspec_report " +
                "SET ind_inspec_report.control_comments = " + str_control_comments + ", ind_inspec_report.changed = " + str_changed + ", ind_inspec_report.changed_by = " + str_changed_by + " " +
                "WHERE ind_inspec_report.insp_seq_no = " + str_insp_seq_no + " AND ind_inspec_report.control_item_id = " + str_control_item_id;
        }

        /// <summary>
        /// Same shape as Sql_Update_Comment, but it sets status_code instead of control_comments.
        /// The row is again matched on the pair of inspection number and control item.
        /// </summary>
        private string Sql_Update_Checkpoint_Status(string a_insp_seq_no, string a_control_item_id, string a_status_code)
        {
            string str_insp_seq_no = SqlLiteral(a_insp_seq_no);
            string str_control_item_id = "'" + EscapeSqlLiteral(a_control_item_id) + "'";
            string str_status_code = "'" + EscapeSqlLiteral(a_status_code) + "'";
            string str_changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string str_changed_by = "'MT_srv'";

            return "UPDATE ind_inspec_report " +
                "SET ind_inspec_report.status_code = " + str_status_code + ", ind_inspec_report.changed = " + str_changed + ", ind_inspec_report.changed_by = " + str_changed_by + " " +
                "WHERE ind_inspec_report.insp_seq_no = " + str_insp_seq_no + " AND ind_inspec_report.control_item_id = " + str_control_item_id;
        }

        /// <summary>
        /// Builds an UPDATE of one named column of the site row chosen by site_seq_no. A value that
        /// is already stored matches no row, so changed and changed_by are not restamped for an
        /// edit that changes nothing.
        /// </summary>
        private string Sql_Update_site(string columnName, string a_site_seq_no, string a_value)
        {
            string str_site_seq_no = SqlLiteral(a_site_seq_no);
            // SqlIdentifier bracket-quotes the column name, which is then placed into both the SET
            // and WHERE clauses.
            string str_column = SqlIdentifier(columnName);
            string str_value = "'" + EscapeSqlLiteral(a_value) + "'";
            string str_changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string str_changed_by = "'MT_srv'";

            // An empty string means clearing: the column is set to NULL rather than to ''. Length
            // is read here, so a_value must not be null.
            if(a_value.Length>0)
            {
                // A <> test against a non-null literal is not true when the column is null, so the
                // explicit IS NULL test is needed for a first value to be written.
                return "UPDATE site SET site."+ str_column+" = " + str_value + ", site.changed = " + str_changed + ", site.changed_by = " + str_changed_by + " WHERE (site."+ str_column+ " <> " + str_value + " OR site."+ str_column+" IS NULL) AND site.site_seq_no = " + str_site_seq_no;
            } else
            {
                // Clearing only touches rows where the column is not already NULL, so clearing an
                // empty column affects no rows.
                return "UPDATE site SET site."+ str_column+" = NULL, site.changed = " + str_changed + ", site.changed_by = " + str_changed_by + " WHERE site." + str_column + " IS NOT NULL AND site.site_seq_no = " + str_site_seq_no;
            }
        }

        /// <summary>
        /// Same pattern as Sql_Update_site, applied to the ind_industry row chosen by ind_seq_no,
        /// with one special case for appr_type.
        /// </summary>
        private string Sql_Update_ind_industry(string columnName, string a_ind_seq_no, string a_value)
        {
            string str_ind_seq_no = SqlLiteral(a_ind_seq_no);
            string str_column = SqlIdentifier(columnName);
            string str_value = "'" + EscapeSqlLiteral(a_value) + "'";
            string str_changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string str_changed_by = "'MT_srv'";

            // For appr_type the value "MULLE" becomes an empty string, so it takes the clearing
            // branch and sets the column to NULL. str_value was built from the original value
            // above, but the clearing branch does not use it.
            if (columnName.Equals("appr_type") && a_value.Equals("MULLE"))
            {
                a_value = "";
            }

            if (a_value.Length>0)
            {
                return "UPDATE ind_industry SET ind_industry."+ str_column+" = " + str_value + ", ind_industry.changed = " + str_changed + ", ind_industry.changed_by = " + str_changed_by + " WHERE (ind_industry."+ str_column+" <> " + str_value + " OR ind_industry."+ str_column+" IS NULL) AND ind_industry.ind_seq_no = " + str_ind_seq_no;
            } else
            {
                return "UPDATE ind_industry SET ind_industry."+ str_column+" = NULL, ind_industry.changed = " + str_changed + ", ind_industry.changed_by = " + str_changed_by + " WHERE ind_industry."+ str_column+" IS NOT NULL AND ind_industry.ind_seq_no = " + str_ind_seq_no;
            }
        }

        /// <summary>
        /// Same pattern as Sql_Update_site, applied to ind_descr_product and matched by ind_seq_no.
        /// If several product rows share that number, each of them is updated.
        /// </summary>
        private string Sql_Update_ind_descr_product(string columnName, string a_ind_seq_no, string a_value)
        {
            string str_ind_seq_no = SqlLiteral(a_ind_seq_no);
            string str_column = SqlIdentifier(columnName);
            string str_value = "'" + EscapeSqlLiteral(a_value) + "'";
            string str_changed = "'" + System.DateTime.Now.ToString("s") + "'";
            string str_changed_by = "'MT_srv'";

            if (a_value.Length > 0)
            {
                return "UPDATE ind_descr_product SET ind_descr_product."+ str_column+" = " + str_value + ", ind_descr_product.changed = " + str_changed + ", ind_descr_product.changed_by = " + str_changed_by + " WHERE (ind_descr_product."+ str_column+" <> " + str_value + " OR ind_descr_product."+ str_column+" IS NULL) AND ind_descr_product.ind_seq_no = " + str_ind_seq_no;
            }
            else
            {
                return "UPDATE ind_descr_product SET ind_descr_product."+ str_column+" = NULL, ind_descr_product.changed = " + str_changed + ", ind_descr_product.changed_by = " + str_changed_by + " WHERE ind_descr_product."+ str_column+" IS NOT NULL AND ind_descr_product.ind_seq_no = " + str_ind_seq_no;
            }
        }

        #endregion
    }
}

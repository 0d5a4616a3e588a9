/*
 * Builds SQL text for the control and agriculture sections of an inspection; no method runs a
 * query, each only returns a string. Most queries follow the same lookup chain: ind_inspec_real by
 * insp_seq_no gives site_seq_no, and ind_industry on that site gives ind_seq_no. Numeric columns
 * come paired with literal unit-label columns, and dates are turned into text on the server, so
 * callers get display-ready values. Several queries build a '$'-joined composite key in their
 * first column, the *_List queries supply id/description pairs, and the one-line *_Control methods
 * pass a section key string to Sql_Control.
 */
using System.Data.SqlClient;




namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Id/description pairs from tank_content_types, sorted by description rather than by id.
        /// </summary>
        private string Sql_Tank1_ContentType_List()
        {
            return "SELECT content_type_id, description FROM tank_content_types ORDER BY description";   // returns 2 column
        }
        /// <summary>
        /// Like every *_Control wrapper here, this passes the inspection key on unchanged together
        /// with a fixed section key, here "tank". The SQL itself is built by Sql_Control, so the
        /// wrappers differ only in that key string.
        /// </summary>
        private string Sql_Tank_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "tank");
        }
        /// <summary>
        /// Raw materials of the industry on the inspected site, limited to that industry's latest
        /// year. The correlated subquery takes max(year) per ind_seq_no, so rows from earlier years
        /// are left out. The LEFT JOIN keeps materials whose rawmat_type has no name row and leaves
        /// rawmat_name NULL.
        /// </summary>
        private string Sql_Rawmat1(string insp_seq_no)
        {
            // One unit code feeds both label columns, e.g. 'm3' becomes 'm³' for consumption and
            // for max storage, and any code not listed becomes 'N/A'. The inspection key is placed
            // as-is after "insp_seq_no =". If no industry matches, the scalar subquery yields NULL
            // and no rows come back; more than one industry on the site makes SQL Server reject
            // the statement.
            return "SELECT r.raw_seq_no, t.rawmat_name, r.consump_year, (CASE r.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm2'  THEN 'm²' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' WHEN 'stk' THEN 'stk' ELSE 'N/A' END) consump_year_unit, r.max_store, (CASE r.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm2'  THEN 'm²' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' WHEN 'stk' THEN 'stk' ELSE 'N/A' END) max_store_unit, r.container_type_id, r.volume_container, 'l' AS volume_container_unit, r.protection_type_id, r.year FROM ind_rawmaterial r LEFT OUTER JOIN ind_rawmat_types t ON t.rawmat_type = r.rawmat_type WHERE r.year = (SELECT max(ir.year) FROM ind_rawmaterial ir WHERE ir.ind_seq_no = r.ind_seq_no) AND r.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        /// <summary>
        /// Id/description pairs from wst_container_types, sorted by description; Sql_Rawmat1
        /// returns a container_type_id column of the same name.
        /// </summary>
        private string Sql_Rawmat1_ContainerType_List()
        {
            return "SELECT container_type_id, description FROM wst_container_types ORDER BY description";   // returns 2 column
        }
        /// <summary>
        /// Id/name pairs of storage protection types, sorted by name; Sql_Rawmat1 returns a
        /// protection_type_id column of the same name.
        /// </summary>
        private string Sql_Rawmat1_ProtectionType_List()
        {
            return "SELECT protection_type_id, protection_type_name FROM wst_storage_protection_types ORDER BY protection_type_name";  // returns 2 column
        }
        private string Sql_Rawmat_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "rawmat");
        }
        /// <summary>
        /// The first column is a text key ind_seq_no$waste_code$year, e.g. industry 12 with code A1
        /// gives '12$A1$' followed by the year. Only the industry's latest year is returned, as in
        /// Sql_Rawmat1. Each of the five amounts gets its own label column derived from the single
        /// w.unit. This mapping has no 'm2' entry, so that code yields 'N/A'.
        /// </summary>
        private string Sql_Waprod1(string insp_seq_no)
        {
            return "SELECT CONVERT(VARCHAR, w.ind_seq_no) + '$' + w.waste_code + '$' + CONVERT(VARCHAR, w.year), p.name, w.combust, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) combust_unit, w.reuse, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) reuse_unit, w.treatment_plant, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) treatment_plant_unit, w.deposit, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) deposit_unit, w.amount, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) amount_unit, w.comments, w.year FROM ind_waste_production w LEFT OUTER JOIN ind_waste_products p ON p.code = w.waste_code WHERE w.year = (SELECT max(iw.year) FROM ind_waste_production iw WHERE iw.ind_seq_no = w.ind_seq_no) AND w.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        private string Sql_Waprod_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "waprod");
        }
        /// <summary>
        /// Transport quantities where p_site_seq_no is the inspected site itself, matched without
        /// going through ind_industry, limited to that site's latest rep_year. The site table is
        /// joined twice, for site_seq_no and for tp_site_seq_no. The unit CASE has no ELSE, so an
        /// unlisted code leaves quantity_unit NULL rather than 'N/A'.
        /// </summary>
        private string Sql_Remove1(string insp_seq_no)
        {
            return "SELECT quan.transp_quant_seq_no, frac.fraction_1_name, quan.wst_fraction, site_a.site_name TEST, site_b.site_name, quan.quantity, (CASE quan.unit WHEN '0093' THEN 'Ton' WHEN '0092' THEN 'Kg' WHEN '0097' THEN 'l' WHEN '0098' THEN 'm³' END) quantity_unit, quan.rep_year FROM wst_transp_quantities quan LEFT OUTER JOIN wst_fraction_1 frac ON frac.wst_fraction_1 = quan.wst_fraction LEFT OUTER JOIN site site_a ON site_a.site_seq_no = quan.site_seq_no LEFT OUTER JOIN site site_b ON site_b.site_seq_no = quan.tp_site_seq_no WHERE quan.rep_year = (SELECT max(iquan.rep_year) FROM wst_transp_quantities iquan WHERE iquan.p_site_seq_no = quan.p_site_seq_no) AND quan.p_site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")";   //  returns 8 columns 
        }
        private string Sql_Remove_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "remove");
        }
        /// <summary>
        /// Datasheets for the inspected site's latest waste_year. The unit codes are the same as in
        /// Sql_Remove1, but here an unlisted code gives 'N/A'. The LEFT JOINs keep datasheets that
        /// have no fraction or EAK description and return NULL for those columns.
        /// </summary>
        private string Sql_Stamko1(string insp_seq_no)
        {
            return "SELECT data.datasheet_seq_no, data.datasheet_id, frac.fraction_1_name, eak.descript, data.quantity, (CASE data.unit WHEN '0092' THEN 'Kg' WHEN '0093' THEN 'Ton' WHEN '0098' THEN 'm³' WHEN '0097' THEN 'l' ELSE 'N/A' END) quantity_unit, data.waste_year FROM wst_datasheet data LEFT OUTER JOIN wst_fraction_1 frac ON frac.wst_fraction_1 = data.wst_fraction LEFT OUTER JOIN wst_eak eak ON eak.eak_code = data.wst_eak_code WHERE data.waste_year = (SELECT max(idata.waste_year) FROM wst_datasheet idata WHERE idata.site_seq_no = data.site_seq_no) AND data.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")";    // returns 7 columns
        }
        private string Sql_Stamko_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "stamko");
        }
        /// <summary>
        /// Section key "natur"; the SQL comes from Sql_Control, like the other wrappers.
        /// </summary>
        private string Sql_Natur_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "natur");
        }
        private string Sql_Natenv_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "natenv");
        }
        private string Sql_Wacat_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "wacat");
        }
        /// <summary>
        /// Every washing site of the industry, with no year filter, sorted by element_no.
        /// </summary>
        private string Sql_Wash1(string insp_seq_no)
        {
            return "SELECT s.wash_seq_no, s.element_no, s.location, s.sand_trap, s.sand_disposal, s.oil_separator, s.outlet_to, s.comments FROM agr_washing_site s WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY s.element_no";   // returns 8 columns
        }
        private string Sql_Wash_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "wash");
        }
        private string Sql_Aniwst_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "aniwst");
        }
        private string Sql_Clean_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "clean");
        }
        private string Sql_Vermin_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "vermin");
        }
        private string Sql_Spread_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "spread");
        }
        private string Sql_Sample_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "sample");
        }
        private string Sql_Odour_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "odour");
        }
        private string Sql_Swprot_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "swprot");
        }
        private string Sql_Layout_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "layout");
        }
        private string Sql_Entran_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "entran");
        }
        private string Sql_Report_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "report");
        }
        private string Sql_Guaran_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "guaran");
        }

        /// <summary>
        /// Section key "opdist"; only the string passed to Sql_Control changes.
        /// </summary>
        private string Sql_Opdist_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "opdist");
        }
        private string Sql_Risk_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "risk");
        }
        private string Sql_Termin_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "termin");
        }

        private string Sql_Other_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "other");
        }

        private string Sql_Sustai_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "sustai");
        }

        private string Sql_Genral_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "genral");
        }

        /// <summary>
        /// Style 105 renders a date as dd-mm-yyyy, and VARCHAR(10) holds exactly those ten
        /// characters. ind_industry is searched by site_seq_no directly, so the query returns one
        /// row per industry on the site, or none.
        /// </summary>
        private string Sql_Envapr1(string insp_seq_no)
        {
            return "SELECT i.ind_seq_no, CONVERT(VARCHAR(10), i.approval, 105), i.appr_type, CONVERT(VARCHAR(10), i.appr_date, 105) FROM ind_industry i WHERE i.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")";
        }
        private string Sql_Envapr_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "envapr");
        }
        /// <summary>
        /// number_of_DE is no_of_animals × s160.unit × corr_unit, rounded to two decimals, e.g. 40
        /// × 0.25 × 1.1 = 11.00. Liquid manure uses s160.liquid × corr_manure, and solid manure
        /// also multiplies by s160.ds. The unnamed CASE column reports which correction
        /// descriptions exist for the species ('none', 'parm1', 'parm2' or 'both'), followed by the
        /// descriptions and the row's own parm1/parm2. std00160 must match on both species and
        /// stablesystem, otherwise the computed columns are NULL.
        /// </summary>
        private string Sql_Animal1(string insp_seq_no)
        {
            return "SELECT live.stock_seq_no, s160.species_name, stab.stable_name, live.no_of_animals, live.time_stable, CAST(ROUND(live.no_of_animals * s160.unit * live.corr_unit, 2) AS NUMERIC(10,2)) AS number_of_DE, CAST(ROUND(live.no_of_animals * s160.liquid * live.corr_manure, 2) AS NUMERIC(10,2)) AS liquid_manure, 'm³' AS liquid_manure_unit, CAST(ROUND(live.no_of_animals * s160.solid * live.corr_manure * s160.ds, 2) AS NUMERIC(10,2)) AS solid_manure, 'm³' AS solid_manure_unit, (CASE WHEN corr.param1desc IS NULL AND corr.param2desc IS NULL THEN 'none' WHEN corr.param1desc IS NOT NULL AND corr.param2desc IS NULL THEN 'parm1' WHEN corr.param1desc IS NULL AND corr.param2desc IS NOT NULL THEN 'parm2' WHEN corr.param1desc IS NOT NULL AND corr.param2desc IS NOT NULL THEN 'both' END), corr.param1desc, live.parm1, corr.param2desc, live.parm2 FROM agr_livestock live LEFT OUTER JOIN std00160 s160 ON s160.species = live.species AND s160.stablesystem = live.stablesystem LEFT OUTER JOIN agr_stable_system stab ON stab.stable_id = s160.stablesystem LEFT OUTER JOIN agr_correction_parm corr ON corr.species = live.species WHERE live.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";  // returns 15 columns
        }
        /// <summary>
        /// Only permits in force now: perm_date before the server clock and end_date after it, or
        /// NULL for open-ended. Unlike Sql_Animal1, the animal units use the unit stored on the
        /// permit row (live.unit), not the standard table's, and there are no manure columns.
        /// </summary>
        private string Sql_Animal2(string insp_seq_no)
        {
            return "SELECT live.perm_seq_no, s160.species_name, stab.stable_name, live.no_of_animals, live.time_stable, CAST(ROUND(live.no_of_animals * live.unit * live.corr_unit, 2) AS NUMERIC(10,2)) AS number_of_DE, CONVERT(VARCHAR(10), live.perm_date, 105), CONVERT(VARCHAR(10), live.end_date, 105), (CASE WHEN corr.param1desc IS NULL AND corr.param2desc IS NULL THEN 'none' WHEN corr.param1desc IS NOT NULL AND corr.param2desc IS NULL THEN 'parm1' WHEN corr.param1desc IS NULL AND corr.param2desc IS NOT NULL THEN 'parm2' WHEN corr.param1desc IS NOT NULL AND corr.param2desc IS NOT NULL THEN 'both' END), corr.param1desc, live.parm1, corr.param2desc, live.parm2 FROM agr_perm_livestock live LEFT OUTER JOIN std00160_perm s160 ON s160.species = live.species AND s160.stablesystem = live.stablesystem LEFT OUTER JOIN agr_stable_system stab ON stab.stable_id = s160.stablesystem LEFT OUTER JOIN agr_corr_parm_perm corr ON corr.species = live.species WHERE live.perm_date < getDate() AND (getDate() < live.end_date OR live.end_date IS NULL) AND live.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        /// <summary>
        /// Always one row, because each column is its own subquery. The columns are the current
        /// animal units summed as in Sql_Animal1, the permitted units summed over permits in force
        /// as in Sql_Animal2, and the latest perm_date of any permit, in force or not. SUM over no
        /// rows gives NULL. Rounding happens per row before summing, e.g. 10.004 + 10.004 gives
        /// 10.00 + 10.00 = 20.00.
        /// </summary>
        private string Sql_Animal3(string insp_seq_no)
        {
            return "SELECT (SELECT SUM(CAST(ROUND(live.no_of_animals * s160.unit * live.corr_unit, 2) AS NUMERIC(10,2))) FROM agr_livestock live LEFT OUTER JOIN std00160 s160 ON s160.species = live.species AND s160.stablesystem = live.stablesystem WHERE live.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))) AS curr_livestock, (SELECT SUM(CAST(ROUND(live.no_of_animals * live.unit * live.corr_unit, 2) AS NUMERIC(10,2))) FROM agr_perm_livestock live WHERE live.perm_date < getDate() AND (getDate() < live.end_date OR live.end_date IS NULL) AND live.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))) AS perm_livestock, (SELECT CONVERT(VARCHAR(10), MAX(live.perm_date), 105) FROM agr_perm_livestock live WHERE live.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))) AS perm_date";   // returns 3 columns
        }
        private string Sql_Animal_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "animal");
        }
        /// <summary>
        /// Storages whose std00023 solid_liquid flag is 'p' or 'e'; Sql_Storag2 takes 'b' and 's'.
        /// The inner JOIN drops any tank whose storage_type has no std00023 row.
        /// </summary>
        private string Sql_Storag1(string insp_seq_no)
        {
            return "SELECT s.storage_seq_no, s.element_no, std23.storage_type_name, CONVERT(VARCHAR(10), s.building_date, 105), s.total_area, 'm²' AS total_area_unit, s.covered_area, 'm²' AS covered_area_unit, s.volume, 'm³' AS volume_unit, s.comments FROM agr_storage_tank s JOIN std00023 std23 ON std23.storage_type = s.storage_type AND (std23.solid_liquid = 'p' OR std23.solid_liquid = 'e') WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY s.element_no"; // returns 11 columns
        }
        /// <summary>
        /// Also skips tanks with not_in_use = '1'. Because &lt;&gt; against NULL is not true, a
        /// tank whose not_in_use is NULL is left out as well.
        /// </summary>
        private string Sql_Storag2(string insp_seq_no)
        {
            return "SELECT s.storage_seq_no, s.element_no, std23.storage_type_name, CONVERT(VARCHAR(10), s.building_date, 105), s.make, s.total_area, 'm²' AS total_area_unit, s.covered_area, 'm²' AS covered_area_unit, s.type_cover, s.volume, 'm³' AS volume_unit, s.diameter, 'm' AS diameter_unit, CONVERT(VARCHAR(10), s.request_date, 105), s.control_interval, '' AS control_interval_unit, s.comments FROM agr_storage_tank s JOIN std00023 std23 ON std23.storage_type = s.storage_type AND (std23.solid_liquid = 'b' OR std23.solid_liquid = 's') WHERE s.not_in_use <> '1' AND  s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY s.element_no";
        }
        /// <summary>
        /// The *_current columns recompute months of capacity, e.g. capacity_liquid 1200,
        /// agreement_liquid 200, prod_liquid_stable 400, water_comsump 100 and NULL silage and
        /// extra water (COALESCE makes them 0) give 1000 / 500 × 12 = 24.00. A zero stable
        /// production returns NULL instead of dividing. The calculation date is dd-mm-yyyy plus
        /// style 108 cut to five characters, hh:mi.
        /// </summary>
        private string Sql_Storag3(string insp_seq_no)
        {
            return "SELECT m.ind_seq_no, CONVERT(VARCHAR(10), m.calcul_date , 105) + ' ' + CONVERT(VARCHAR(5), m.calcul_date , 108), m.storage_liquid, 'mdr.' AS storage_liquid_unit, m.storage_solid, 'mdr.' AS storage_solid_unit, (CASE WHEN m.prod_liquid_stable = 0 THEN NULL ELSE CONVERT(NUMERIC(8,2),(((m.capacity_liquid - m.agreement_liquid) / (COALESCE(m.water_comsump, 0) + COALESCE(m.silage_water, 0) + COALESCE(m.extra_water, 0) + m.prod_liquid_stable)) * 12)) END) storage_liquid_current, 'mdr.' AS storage_liquid_unit_current, (CASE WHEN m.prod_solid_stable = 0 THEN NULL ELSE CONVERT(NUMERIC(8,2), (((m.capacity_solid - m.agreement_solid) / m.prod_solid_stable) * 12)) END) storage_solid_current, 'mdr.' AS storage_solid_current_unit FROM agr_manure m WHERE m.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        /// <summary>
        /// Child rows of every storage the industry owns, whatever its solid_liquid flag.
        /// agr_storage_tank is joined only to reach ind_seq_no. Sorting by storage_seq_no, the
        /// first column that Sql_Storag1 and Sql_Storag2 also return, keeps each storage's rows
        /// together.
        /// </summary>
        private string Sql_Storag1_LayOut(string insp_seq_no)
        {
            return "SELECT lo.storage_seq_no, lo.lay_out_seq_no, lo.location, lo.heap_no, lo.dung_heap_side_limit_ok, lo.ensilage_side_limit_ok, lo.significant_cracks, lo.influx_of_surface_water, lo.outlet_lay_out, lo.outlet_to, lo.outlet_pipeline_tight, lo.outlet_fall, lo.outlet_blocked, lo.comments FROM agr_storage_site_lay_out lo JOIN agr_storage_tank s ON s.storage_seq_no = lo.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY lo.storage_seq_no"; // returns 14 columns
        }
        /// <summary>
        /// Distance checks per storage, selected and grouped the same way as Sql_Storag1_LayOut.
        /// </summary>
        private string Sql_Storag1_DistReq(string insp_seq_no)
        {
            return "SELECT dr.storage_seq_no, dr.dist_req_seq_no, dr.dist_commen_water_catch_ok, dr.dist_other_water_catch_ok, dr.dist_streams_ok, dr.dist_roads_ok, dr.dist_food_manufacturers_ok, dr.dist_neighbors_ok, dr.comments FROM agr_storage_site_dist_req dr JOIN agr_storage_tank s ON s.storage_seq_no = dr.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY dr.storage_seq_no"; // returns 9 columns
        }
        /// <summary>
        /// Cover details per storage; storages with no cover row simply have none here.
        /// </summary>
        private string Sql_Storag1_Cover(string insp_seq_no)
        {
            return "SELECT c.storage_seq_no, c.cover_seq_no, c.dung_heap_covered, c.juice_outlet, c.ensilage_deep_bedding, c.solids_procent, c.all_waterproof_covered, c.remains_not_covered, c.comments FROM agr_storage_site_cover c JOIN agr_storage_tank s ON s.storage_seq_no = c.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY c.storage_seq_no"; // returns 9 columns
        }
        /// <summary>
        /// Risk checks per storage, from agr_storage_site_risk rather than the tank risk table
        /// Sql_Storag2_Risk reads.
        /// </summary>
        private string Sql_Storag1_Risk(string insp_seq_no)
        {
            return "SELECT r.storage_seq_no, r.risk_seq_no, r.risk_of_water_pollution, r.heaps_covered_immediately, r.heaps_on_sloping_terrain, r.heaps_on_lowland_area, r.manure_ensilage_on_rim, r.comments FROM agr_storage_site_risk r JOIN agr_storage_tank s ON s.storage_seq_no = r.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY r.storage_seq_no"; // returns 8 columns
        }
        /// <summary>
        /// General tank details per storage, grouped by storage_seq_no.
        /// </summary>
        private string Sql_Storag2_General(string insp_seq_no)
        {
            return "SELECT g.storage_seq_no, g.general_seq_no, g.inlet_submerged, g.damper, g.solid_cover, g.solid_cover_comments, g.perimeter_drain, g.control_well, g.comments FROM agr_storage_tank_general g JOIN agr_storage_tank s ON s.storage_seq_no = g.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY g.storage_seq_no"; // returns 9 columns
        }
        /// <summary>
        /// Tank risk rows from agr_storage_tank_risk, keyed by storage_seq_no and risk_seq_no.
        /// </summary>
        private string Sql_Storag2_Risk(string insp_seq_no)
        {
            return "SELECT r.storage_seq_no, r.risk_seq_no, r.container_risk, r.container_location, r.alarm_system, r.container_barrier, r.terrain_change, r.settlement_demand, r.comments FROM agr_storage_tank_risk r JOIN agr_storage_tank s ON s.storage_seq_no = r.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY r.storage_seq_no"; // returns 9 columns
        }
        /// <summary>
        /// Within each storage, the newest evaluation_date comes first, since it sorts on the date
        /// column itself rather than the dd-mm-yyyy text.
        /// </summary>
        private string Sql_Storag2_Alarm(string insp_seq_no)
        {
            return "SELECT a.storage_seq_no, a.alarm_seq_no, CONVERT(VARCHAR(10), a.evaluation_date, 105), a.necessary_inittiative, CONVERT(VARCHAR(10), a.settlement_date, 105), CONVERT(VARCHAR(10), a.inittiative_estab_date, 105), a.comments FROM agr_storage_tank_alarm a JOIN agr_storage_tank s ON s.storage_seq_no = a.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY a.storage_seq_no, a.evaluation_date desc";
        }
        /// <summary>
        /// Not a Sql_Control wrapper: it reads tank inspection rows from agr_storage_tank_control,
        /// newest control_date first within each storage.
        /// </summary>
        private string Sql_Storag2_Control(string insp_seq_no)
        {
            return "SELECT c.storage_seq_no, c.storage_control_seq_no, CONVERT(VARCHAR(10), c.control_date, 105), c.fault, CONVERT(VARCHAR(10), c.deadline_date, 105), CONVERT(VARCHAR(10), c.performed_date, 105), c.comments FROM agr_storage_tank_control c JOIN agr_storage_tank s ON s.storage_seq_no = c.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY c.storage_seq_no, c.control_date desc";
        }
        /// <summary>
        /// Log checks per tank, grouped by storage_seq_no.
        /// </summary>
        private string Sql_Storag2_Log(string insp_seq_no)
        {
            return "SELECT l.storage_seq_no, l.log_seq_no, l.container_contents, l.log_ok, l.form_ok, l.floating_layer_1, l.floating_layer_2, l.comments FROM agr_storage_tank_log l JOIN agr_storage_tank s ON s.storage_seq_no = l.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY l.storage_seq_no"; // returns 8 columns
        }
        /// <summary>
        /// Pump details per tank, grouped by storage_seq_no.
        /// </summary>
        private string Sql_Storag2_Pump(string insp_seq_no)
        {
            return "SELECT p.storage_seq_no, p.pump_seq_no, p.pump_technique, p.pump_tube_above_container, p.pump_tube_stop_valve, p.flush_timer, p.power_switch, p.power_switch_locked, p.comments FROM agr_storage_tank_pump p JOIN agr_storage_tank s ON s.storage_seq_no = p.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY p.storage_seq_no";
        }
        /// <summary>
        /// Drainage details per tank, grouped by storage_seq_no.
        /// </summary>
        private string Sql_Storag2_Drainage(string insp_seq_no)
        {
            return "SELECT d.storage_seq_no, d.drainage_seq_no, d.outlet_to, d.inlet_from, d.damper, d.outlet_lay_out, d.comments FROM agr_storage_tank_drainage d JOIN agr_storage_tank s ON s.storage_seq_no = d.storage_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + ")) ORDER BY d.storage_seq_no"; // returns 7 columns
        }
        /// <summary>
        /// Section key "stofld" for Sql_Control.
        /// </summary>
        private string Sql_Stofld_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "stofld");
        }
        private string Sql_Stocon_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "stocon");
        }
        private string Sql_Storag_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "storag");
        }
        /// <summary>
        /// The key is ind_seq_no$argmt_type$partner$from_date. Style 102 gives yyyy.mm.dd and
        /// REPLACE turns the dots into dashes, e.g. '12$X$34$yyyy-mm-dd'. The second column maps
        /// plus_minus: 1 and 4 give '110', 2 and 5 give '001', 3 and 6 give '111', and anything
        /// else gives '000'. Only arrangements in force now are returned, and the inner joins drop
        /// those without a type or partner site row.
        /// </summary>
        private string Sql_Manure1(string insp_seq_no)
        {
            return "SELECT CONVERT(VARCHAR, arr.ind_seq_no) + '$' + arr.argmt_type + '$' + CONVERT(VARCHAR, arr.partner) + '$' +  REPLACE(CONVERT(varchar(10), arr.from_date, 102), '.', '-'), (CASE arr_type.plus_minus WHEN '1' THEN '110' WHEN '2' THEN '001' WHEN '3' THEN '111' WHEN '4' THEN '110' WHEN '5' THEN '001' WHEN '6' THEN '111' ELSE '000' END), arr_type.argmt_type_name, site_p.site_name, site_p.site_address, arr.solid_manure, 'm³' AS solid_manure_unit, arr.liquid_manure, 'm³' AS liquid_manure_unit, arr.animal_units, 'DE' AS animal_units_unit FROM agr_arrangement arr JOIN agr_type_arrangement arr_type ON arr_type.argmt_type = arr.argmt_type JOIN site site_p ON site_p.site_seq_no = arr.partner WHERE arr.from_date < getDate() AND (getDate() < arr.to_date OR arr.to_date IS NULL) AND arr.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        private string Sql_Manure_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "manure");
        }
        /// <summary>
        /// The key is ind_seq_no$spread_type$spread_year, limited to the latest spread_year. This
        /// mapping expects 'liter', not 'l', for litres.
        /// </summary>
        private string Sql_Spray1(string insp_seq_no)
        {
            return "SELECT CONVERT(VARCHAR, a.ind_seq_no) + '$' + a.spread_type + '$' + CONVERT(VARCHAR, a.spread_year), t.spread_type_name, a.amount, (CASE a.unit WHEN 'kg' THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3' THEN 'm³' WHEN 'liter' THEN 'l' ELSE 'N/A' END) amount_unit, a.comments, a.spread_year FROM agr_subst_used a LEFT OUTER JOIN agr_spread_type t ON t.spread_type = a.spread_type WHERE a.spread_year = (SELECT max(ia.spread_year) FROM agr_subst_used ia WHERE ia.ind_seq_no = a.ind_seq_no) AND a.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";  // returns 6 columns
        }
        /// <summary>
        /// spray_certificate of the industry on the inspected site.
        /// </summary>
        private string Sql_Spray2(string insp_seq_no)
        {
            return "SELECT i.ind_seq_no, i.spray_certificate FROM ind_industry i WHERE i.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";
        }
        private string Sql_Spray_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "spray");
        }
        /// <summary>
        /// Leases with type_of_lease 't'. The key joins five parts with '$', the last being
        /// period_from converted to text, while period_to comes back unconverted. The inner joins
        /// drop leases with no land_register or site row.
        /// </summary>
        private string Sql_Lease1(string insp_seq_no)
        {
            return "SELECT CONVERT(VARCHAR, l.ind_seq_no) + '$' + l.type_of_lease + '$' + land_reg_no + '$' + CONVERT(VARCHAR, l.site_seq_no) + '$' + CONVERT(VARCHAR, l.period_from), l.land_reg_no, r.land_reg_name, l.period_to, s.site_name, s.site_address, s.postal_codes_id FROM agr_lease l JOIN land_register r ON r.land_reg_code = l.land_reg_code JOIN site s ON s.site_seq_no = l.site_seq_no WHERE l.type_of_lease = 't' AND l.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";   // returns 7 columns                       
        }
        /// <summary>
        /// Same as Sql_Lease1 apart from the filter type_of_lease = 'b', so the two keys differ in
        /// their second part.
        /// </summary>
        private string Sql_Lease2(string insp_seq_no)
        {
            return "SELECT CONVERT(VARCHAR, l.ind_seq_no) + '$' + l.type_of_lease + '$' + land_reg_no + '$' + CONVERT(VARCHAR, l.site_seq_no) + '$' + CONVERT(VARCHAR, l.period_from), l.land_reg_no, r.land_reg_name, l.period_to, s.site_name, s.site_address, s.postal_codes_id FROM agr_lease l JOIN land_register r ON r.land_reg_code = l.land_reg_code JOIN site s ON s.site_seq_no = l.site_seq_no WHERE l.type_of_lease = 'b' AND l.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + insp_seq_no + "))";  // returns 7 columns
        }
        /// <summary>
        /// Section key "lease" for Sql_Control.
        /// </summary>
        private string Sql_Lease_Control(string insp_seq_no)
        {
            return Sql_Control(insp_seq_no, "lease");
        }
    }
}

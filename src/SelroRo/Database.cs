/*
 * Builds SQL Server query text for an environmental inspection report, and holds the connection
 * objects used to run it. Almost every query is keyed by an inspection sequence number: SeqNo
 * turns it into a plain integer, and a subquery on ind_inspec_real finds the site (and often the
 * industry) it belongs to. The per-section builders (basic data, localisation, air, waste water,
 * separators, waste, noise, tanks) return column lists in which value columns are often followed
 * by a literal unit column. OpenConnection creates the shared connection, command, adapter and
 * DataSet fields, and it must run before CloseConnection or any use of those fields.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace SelroRo
{
	public partial class Database
	{
		/// <summary>
		/// Directory path passed to the constructor and only stored here.
		/// </summary>
		private string logsDirectory;

		/// <summary>
		/// Set by OpenConnection. CloseConnection dereferences it, so it must not be called before
		/// OpenConnection.
		/// </summary>
		private SqlConnection myConnection;
		private SqlCommand myCommand;
		/// <summary>
		/// Built around myCommand in OpenConnection, so whatever CommandText is later set on
		/// myCommand is what this adapter runs.
		/// </summary>
		private SqlDataAdapter myDataAdapter;
		private DataSet myDataSet;

		/// <summary>
		/// Only records the logs directory. No configuration is read and no connection is opened
		/// until OpenConnection is called.
		/// </summary>
		public Database(string logsDirectory)
		{
			this.logsDirectory = logsDirectory;
			return;
		}

		/// <summary>
		/// Reads four appSettings keys. A missing key comes back as null, and string concatenation
		/// turns null into an empty value inside the connection string. Trusted_Connection=False
		/// makes SQL Server authenticate with the configured user ID and password instead of
		/// Windows credentials.
		/// </summary>
		private string CreateConnectionString()
		{
			string ServerName = ConfigurationManager.AppSettings.Get("ServerName");
			string DatabaseName = ConfigurationManager.AppSettings.Get("DatabaseName");
			string UserId = ConfigurationManager.AppSettings.Get("UserId");
			string Password = ConfigurationManager.AppSettings.Get("Password");

			string connectionString = "Server=" + ServerName + ";Database=" + DatabaseName + ";User ID=" + UserId + ";Password=" + Password + ";Trusted_Connection=False;";

			return connectionString;
		}

		/// <summary>
		/// Each call replaces all four shared fields with new objects bound to a fresh connection.
		/// Open runs last, so if it throws, the fields already point at the new, unopened objects.
		/// </summary>
		private void OpenConnection()
		{
			string connectionString = CreateConnectionString();

			myConnection = new SqlConnection(connectionString);
			myCommand = new SqlCommand();
			myCommand.Connection = myConnection;
			myDataAdapter = new SqlDataAdapter(myCommand);
			myDataSet = new DataSet();
			// The Danish culture governs culture-sensitive string comparison and sorting inside
			// the DataSet's tables.
			myDataSet.Locale = new CultureInfo("da-DK");
			myConnection.Open();

			return;
		}

		/// <summary>
		/// Closes only when the state is Open, so calling it twice, or on a connection that never
		/// opened, does nothing more.
		/// </summary>
		private void CloseConnection()
		{
			if (myConnection.State == ConnectionState.Open)
			{
				myConnection.Close();
			}

			return;
		}

		/// <summary>
		/// Turns a zero-based index into a one-based row number padded to two digits: i=0 gives
		/// "01", i=8 gives "09", i=9 gives "10". Values from i=99 up give three digits, for example
		/// "100".
		/// </summary>
		private string GetRowNo(int i)
		{
			if (i + 1 > 9)
			{
				return (i + 1).ToString();
			}
			else
			{
				return "0" + (i + 1).ToString();
			}
		}

		/// <summary>
		/// Parses the sequence number as a long in invariant culture and writes it back out. The
		/// text spliced into every query is therefore a bare integer: leading zeros and surrounding
		/// whitespace are dropped ("007" becomes "7"), and non-numeric or out-of-range input throws
		/// before any SQL is built.
		/// </summary>
		private static string SeqNo(string insp_seq_no)
		{
			return long.Parse(insp_seq_no, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One row per report line in sort_no order. Because of the left join, systype is NULL for
		/// lines whose control item is missing.
		/// </summary>
		private string Sql_Systype(string insp_seq_no)
		{
			return "SELECT i.systype FROM ind_inspec_report r LEFT OUTER JOIN ind_control_items i ON i.control_item_id = r.control_item_id WHERE r.insp_seq_no = " + SeqNo(insp_seq_no) + " ORDER BY r.sort_no";
		}

		/// <summary>
		/// The "=" subquery requires at most one ind_inspec_real row per inspection. SQL Server
		/// raises an error if it returns more than one, and no rows come back if it returns none.
		/// </summary>
		private string Sql_SiteSysType(string insp_seq_no)
		{
			return "SELECT t.sys_type FROM site s JOIN site_type t ON t.site_type_id = s.site_type_id WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

        private string Sql_TerminalInspecMode(string insp_seq_no)
        {
            // Runs as dynamic SQL so that the statement still compiles when ind_inspec_real has no
            // terminal_inspec_mode column. col_length returns NULL in that case, and the batch
            // returns the literal 'std' instead. The inner statement is 69 characters plus at most
            // 20 for a long, so it fits in VARCHAR(100).
            return "Declare @sql VARCHAR(100); Set @sql = 'SELECT terminal_inspec_mode FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "'; if (select col_length ('ind_inspec_real', 'terminal_inspec_mode')) is null Set @sql = 'SELECT ''std'''; exec(@sql)";
        }

		private string Sql_TemplateName(string insp_seq_no)
		{
			// GROUP BY makes each template name appear once even when many report lines share a
			// template. A single NULL row stands for lines without a matching template.
			return "SELECT c.tmpl_name FROM ind_inspec_report r LEFT OUTER JOIN ind_control_template c ON c.tmpl_id = r.tmpl_id WHERE r.insp_seq_no = " + SeqNo(insp_seq_no) + " GROUP BY c.tmpl_name";
		}

		private string Sql_InspecNameAndType(string insp_seq_no)
		{
            // Maps the total_insp code '0' to '7' to a fixed label. Any other code, including
            // NULL, falls to the ELSE branch and gets the same label as '0'.
            return "SELECT t.inspec_type_name, (CASE t.total_insp WHEN '1' THEN 'Basis' WHEN '2' THEN 'Prioriteret' WHEN '3' THEN 'Relateret' WHEN '4' THEN 'Kampagne' WHEN '5' THEN 'Risikoinspek' WHEN '6' THEN 'GMO' WHEN '7' THEN '§7 tilsyn' WHEN '0' THEN 'Ingen' ELSE 'Ingen' END) FROM ind_inspec_real i JOIN ind_inspec_types t ON t.inspec_type_id = i.inspec_type_id WHERE i.insp_seq_no = " + SeqNo(insp_seq_no);
		}

		/// <summary>
		/// The first column is a composite key "insp_seq_no$control_item_id", for example 42$A7 for
		/// inspection 42. COALESCE sets each mandatory flag to '0' when no template item matches.
		/// The extra join condition on items.systype keeps only the report lines of the given
		/// section.
		/// </summary>
		private string Sql_Control(string insp_seq_no, string systype)
		{
			return "SELECT CONVERT(VARCHAR, report.insp_seq_no) + '$' + report.control_item_id, items.control_item_name, report.control_comments, items.description, COALESCE(tmpl.mt_comment_mandatory, '0'), COALESCE(tmpl.mt_picture_mandatory, '0'), COALESCE(tmpl.mt_audio_mandatory, '0'), items.systype, report.field_stacks FROM ind_inspec_report report JOIN ind_control_items items ON items.control_item_id = report.control_item_id AND items.systype = '" + systype + "' LEFT OUTER JOIN ind_control_template_items tmpl ON tmpl.control_item_id = items.control_item_id AND tmpl.tmpl_id = report.tmpl_id WHERE report.insp_seq_no = " + SeqNo(insp_seq_no) + " ORDER BY report.sort_no";
		}

		/// <summary>
		/// Same columns and ordering as the two-argument overload, but without the systype
		/// condition, so it returns the lines of every section.
		/// </summary>
		private string Sql_Control(string insp_seq_no)
		{
			return "SELECT CONVERT(VARCHAR, report.insp_seq_no) + '$' + report.control_item_id, items.control_item_name, report.control_comments, items.description, COALESCE(tmpl.mt_comment_mandatory, '0'), COALESCE(tmpl.mt_picture_mandatory, '0'), COALESCE(tmpl.mt_audio_mandatory, '0'), items.systype, report.field_stacks FROM ind_inspec_report report JOIN ind_control_items items ON items.control_item_id = report.control_item_id LEFT OUTER JOIN ind_control_template_items tmpl ON tmpl.control_item_id = items.control_item_id AND tmpl.tmpl_id = report.tmpl_id WHERE report.insp_seq_no = " + SeqNo(insp_seq_no) + " ORDER BY report.sort_no";
		}

		private string Sql_Supervision1(string insp_seq_no)
		{
			return "SELECT i.insp_seq_no, i.participants FROM ind_inspec_real i WHERE i.insp_seq_no = " + SeqNo(insp_seq_no);
		}

		private string Sql_Basic1(string insp_seq_no)
		{
			// Selects the site's name, address and postal code, and looks up the postal code's
			// name in a correlated subquery. That subquery yields NULL when the code is not in
			// postal_codes.
			return "SELECT s.site_seq_no, s.site_name, s.site_address, s.postal_codes_id, (SELECT pc.postal_codes_name FROM postal_codes pc WHERE pc.postal_codes_id = s.postal_codes_id) FROM site s WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Basic2(string insp_seq_no)
		{
            // CONVERT style 105 renders dates as dd-mm-yyyy. report_as codes 'a', 'i', 'ai' and
            // '0' map to labels, and anything else gives 'N/A'. Only environmental control rows
            // flagged insp_report = '1' are joined, and a site with several industries returns one
            // row per industry.
            return "SELECT i.ind_seq_no, CONVERT(VARCHAR(10), i.establish_date, 105), t.ind_type_name, (CASE t.report_as WHEN 'a' THEN 's-mærket' WHEN 'i' THEN 'i-mærket' WHEN 'ai' THEN 's- og i-mærket' WHEN '0' THEN 'Ingen' ELSE 'N/A' END) report_as, t.category, CONVERT(VARCHAR(10), i.approval, 105), CONVERT(VARCHAR(10), i.ww_approval, 105), i.central_company_no, i.company_no, cc.env_control_name, CONVERT(VARCHAR(10), c.env_control_date, 105), i.chr_number, i.spray_certificate FROM ind_industry i LEFT OUTER JOIN ind_indtypes t ON t.ind_type_id = i.main_type LEFT OUTER JOIN ind_env_control c ON c.ind_seq_no = i.ind_seq_no AND c.insp_report = '1' LEFT OUTER JOIN ind_env_control_code cc ON cc.env_control_code = c.env_control_code WHERE i.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Basic3(string insp_seq_no)
		{
			// The first column is the key "site_seq_no$ind_type_id". It lists every industry type
			// attached to the site, with the same report_as labels as Sql_Basic2.
			return "SELECT CONVERT(VARCHAR, i.site_seq_no) + '$' + i.ind_type_id, i.ind_type_id, t.ind_type_name, (CASE t.report_as WHEN 'a' THEN 's-mærket' WHEN 'i' THEN 'i-mærket' WHEN 'ai' THEN 's- og i-mærket' WHEN '0' THEN 'Ingen' ELSE 'N/A' END) report_as, t.category FROM ind_x_ind_types i LEFT OUTER JOIN ind_indtypes t ON t.ind_type_id = i.ind_type_id WHERE i.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Basic4(string insp_seq_no)
		{
			// The nested "=" subqueries assume at most one ind_industry row per site. With more,
			// SQL Server rejects the query, and with none, no rows are returned. The same pattern
			// recurs in the other industry-level queries below.
			return "SELECT p.ind_seq_no, p.product_area, 'm²' AS product_area_unit, p.employee_prod, '' AS employee_prod_unit, p.descr_process, p.operating_time, p.operating_time_sat, p.operating_time_sun FROM ind_descr_product p WHERE p.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Basic5(string insp_seq_no)
		{
			// Keeps only the assessment with the latest date for the industry. The key
			// "ind_seq_no$yyyy-mm-dd" comes from style 102 (yyyy.mm.dd) with the dots replaced by
			// dashes. An inspection frequency of 0 is returned as NULL.
			return "SELECT CONVERT(VARCHAR, e.ind_seq_no) + '$' + REPLACE(CONVERT(varchar(10), e.assesment_date, 102), '.', '-'), CONVERT(VARCHAR(10), e.assesment_date, 105), e.category, (CASE WHEN e.inspec_freq = 0 THEN NULL ELSE e.inspec_freq END), e.score_a, e.score_b, e.calc_probability, e.score_c, e.score_d, e.score_e, e.calc_consequence, e.total_score, e.comments FROM ind_env_assesment e WHERE e.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")) AND e.assesment_date = (SELECT MAX(ie.assesment_date) FROM ind_env_assesment ie WHERE ie.ind_seq_no = e.ind_seq_no)";
		}

		private string Sql_Basic6(string insp_seq_no)
		{
			return "SELECT i.ind_seq_no, i.telephone, i.mobile_phone, i.fax, i.email, i.homepage FROM ind_industry i WHERE i.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Basic7(string insp_seq_no)
		{
            // payment_address picks where each billing column comes from: '1' takes the site and
            // industry, '2' takes the contact address linked with type_pay_address 'j', and '3'
            // takes the building owner. Other codes give 'N/A'. Several linked buildings or pay
            // addresses multiply the rows.
            return "SELECT s.site_seq_no, (CASE i.payment_address WHEN '1' THEN 'Virksomhed' WHEN '2' THEN 'Kontaktadresse' WHEN '3' THEN 'Grundejer' ELSE 'N/A' END) payment, (CASE i.payment_address WHEN '1' THEN s.site_name WHEN '2' THEN a.address_name WHEN '3' THEN ib.owner_name ELSE 'N/A' END) payment_name, (CASE i.payment_address WHEN '1' THEN s.site_address WHEN '2' THEN a.addr WHEN '3' THEN ib.owner_address ELSE 'N/A' END) payment_address, (CASE i.payment_address WHEN '1' THEN s.postal_codes_id + ' ' + (SELECT pc.postal_codes_name FROM postal_codes pc WHERE pc.postal_codes_id = s.postal_codes_id) WHEN '2' THEN a.postal_codes_id + ' ' + (SELECT pc.postal_codes_name FROM postal_codes pc WHERE pc.postal_codes_id = a.postal_codes_id) WHEN '3' THEN ib.owner_postal_code ELSE 'N/A' END) payment_zip_town, (CASE i.payment_address WHEN '1' THEN NULL WHEN '2' THEN a.ref WHEN '3' THEN NULL ELSE 'N/A' END) payment_attension, (CASE i.payment_address WHEN '1' THEN i.central_company_no WHEN '2' THEN a.central_company_no WHEN '3' THEN ib.company_no ELSE 'N/A' END) payment_cvr FROM site s JOIN ind_industry i ON i.site_seq_no = s.site_seq_no LEFT OUTER JOIN ind_addresses ia ON ia.ind_seq_no = i.ind_seq_no AND ia.type_pay_address = 'j' LEFT OUTER JOIN addresses a ON a.address_seq_no = ia.address_seq_no LEFT OUTER JOIN ind_x_site_build ixb ON ixb.site_seq_no = s.site_seq_no LEFT OUTER JOIN ind_building ib ON ib.building_no_1 = ixb.building_no_1 AND ib.building_no_2 = ixb.building_no_2 WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Basic8(string insp_seq_no)
		{
			// Chooses the owner source by whether app_modules has a non-null app_key for
			// 'bbrenvimp'. Both branches return a key and three owner columns. In the first
			// branch, a missing kommune_nr or ejd_nr is replaced by '000' or '000000', so the key
			// is never NULL. Otherwise the key is "building_no_1$building_no_2".
			return "if (select app_key from app_modules where app_module = 'bbrenvimp') is not null select (case when bbro.kommune_nr is null then '000' else convert(varchar, bbro.kommune_nr) end) + '$' + (case when bbro.ejd_nr is null then '000000' else convert(varchar, bbro.ejd_nr) end), bbro.owner_name, bbro.owner_address, bbro.owner_postal_code from bbr_site_x_site bbrx join bbr_owner bbro on bbro.bbrsiteid = bbrx.bbrsiteid where bbrx.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SeqNo(insp_seq_no) + ") else select ixb.building_no_1 + '$' + ixb.building_no_2, ib.owner_name, ib.owner_address, ib.owner_postal_code from ind_x_site_build ixb join ind_building ib on ib.building_no_1 = ixb.building_no_1 and ib.building_no_2 = ixb.building_no_2 where ixb.site_seq_no = (select site_seq_no from ind_inspec_real where insp_seq_no = " + SeqNo(insp_seq_no) + ") ";
		}

		private string Sql_Basic9(string insp_seq_no)
		{
			// Lists the site's enforcements dated on or after the latest act_date among the site's
			// other inspections of type 't'. The current inspection is excluded, and when none
			// exists, the fixed COALESCE date lets through everything from then on. The newest
			// enforcement is listed first.
			return "SELECT e.enforce_seq_no, et.enforce_type_name, e.init, CONVERT(VARCHAR(10), e.enforce_date, 105), e.violation_code, v.name, e.leg_type_id, l.leg_name, e.comments FROM ind_enforce e LEFT OUTER JOIN ind_enforce_types et ON et.enforce_type_id = e.enforce_type_id LEFT OUTER JOIN ind_violation v ON v.code = e.violation_code LEFT OUTER JOIN legislations l ON l.legislation_id = e.leg_type_id WHERE e.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ") AND e.enforce_date >= COALESCE((SELECT MAX(act_date) FROM ind_inspec_real WHERE site_seq_no = e.site_seq_no AND type = 't' AND insp_seq_no <> " + SeqNo(insp_seq_no) + "), '1970-01-01') ORDER BY e.enforce_date desc";
		}

		private string Sql_Basic9_ViolationCode_List(string insp_seq_no)
		{
			// Offers active violation codes for the site type's sys_type plus those marked
			// 'common'. TOP 1 keeps the subquery to a single value when the site type lookup
			// matches several rows.
			return "SELECT code, name FROM ind_violation WHERE (systype = (SELECT TOP 1 t.sys_type FROM site s JOIN site_type t ON t.site_type_id = s.site_type_id WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")) OR systype = 'common') AND active = '1' ORDER BY name";
		}

		private string Sql_Basic9_LegislationId_List()
		{
			return "SELECT legislation_id, leg_name FROM legislations ORDER BY leg_name";
		}

		private string Sql_Basic10(string insp_seq_no)
		{
			// Lists other sites with the same owner whose period covers the current moment. A NULL
			// from_date or to_date counts as open-ended, and both bounds are strict comparisons.
			return "SELECT CONVERT(VARCHAR, o.ind_seq_no) + '$' + CONVERT(VARCHAR, o.other_site), s.site_name, s.site_address FROM agr_same_owner o JOIN site s ON s.site_seq_no = o.other_site WHERE (o.from_date < getDate() OR o.from_date IS NULL) AND (getDate() < o.to_date OR o.to_date IS NULL) AND o.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Localisation1(string insp_seq_no)
		{
			// std00004, std00005 and std00007 are code tables joined on code. Their names are
			// exposed under the aliases zone, plan_type and water_supply, and a code with no match
			// gives NULL. The query returns one row per building linked to the site.
			return "SELECT  ii.ind_seq_no, s5.name zone, s4.name plan_type, ib.plan_no, s7.name water_supply, isr.dist_other_area, 'm' AS dist_other_area_unit FROM ind_x_site_build ixb JOIN ind_building ib ON ib.building_no_1 = ixb.building_no_1 AND ib.building_no_2 = ixb.building_no_2 LEFT OUTER JOIN std00005 s5 ON s5.code = ib.zone LEFT OUTER JOIN std00004 s4 ON s4.code = ib.plan_type LEFT OUTER JOIN std00007 s7 ON s7.code = ib.water_supply LEFT OUTER JOIN ind_industry ii ON ii.site_seq_no = ixb.site_seq_no LEFT OUTER JOIN ind_surroundings isr ON isr.ind_seq_no = ii.ind_seq_no WHERE ixb.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Localisation2(string insp_seq_no)
		{
			return "SELECT s.ind_seq_no, s.vulnerability_code, s.pollution_code FROM ind_surroundings s WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Localisation2_VulnerabilityCode_List()
		{
			return "SELECT code, name FROM ind_vulnerability WHERE active = '1' ORDER BY name";
		}

		private string Sql_Localisation2_PollutionCode_List()
		{
			return "SELECT code, name FROM ind_pollution WHERE active = '1' ORDER BY name";
		}

		private string Sql_Localisation3(string insp_seq_no)
		{
			// Returns one row per land register parcel linked to the site. Contamination status
			// and mapping report columns are NULL when the parcel has no such rows, and dates use
			// style 105.
			return "SELECT r.rep_seq_no, xlr.land_reg_code, xlr.land_reg_no, c.mapping_status, CONVERT(VARCHAR(10), c.registered, 105), c.comments, r.mapping_id, CONVERT(VARCHAR(10), c.un_registered, 105) FROM x_site_land_register xlr LEFT OUTER JOIN bld_land_reg_contam c ON c.land_reg_code = xlr.land_reg_code AND c.land_reg_no = xlr.land_reg_no LEFT OUTER JOIN bld_land_reg_report r ON r.land_reg_code = xlr.land_reg_code AND r.land_reg_no = xlr.land_reg_no WHERE xlr.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Localisation4(string insp_seq_no)
		{
			// Resolves the surroundings' wastewater site, catchment area and both recipients to
			// names through left joins, so any unmatched code becomes NULL rather than dropping
			// the row.
			return "SELECT sur.ind_seq_no, site_a.site_name, area.name, rec2.recip_name, rec1.recip_name FROM ind_surroundings sur LEFT OUTER JOIN site site_a ON site_a.site_seq_no = sur.ww_site_seq_no LEFT OUTER JOIN wcat_gw_catch_area area ON area.code = sur.catch_area LEFT OUTER JOIN ind_recipient rec2 ON rec2.recip_no = sur.recip_no2 LEFT OUTER JOIN ind_recipient rec1 ON rec1.recip_no = sur.recip_no WHERE sur.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Plan_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "plan");
		}

		private string Sql_Air1(string insp_seq_no)
		{
			// Each measurement column is followed by a constant unit column ('m', 'Nm³/s', 'm/s',
			// 'ºC'), so the units travel with the result rather than being stored in the table.
			return "SELECT s.source_seq_no, s.source_id, s.discharge_height_gnd, 'm' AS discharge_height_gnd_unit, s.discharge_height_roof, 'm' AS discharge_height_roof_unit, s.inside_diam, 'm' AS inside_diam_unit, s.outside_diam, 'm' AS outside_diam_unit, s.vol_stream, 'Nm³/s' AS vol_stream_unit, s.air_flow, 'm/s' AS air_flow_unit, s.temperature, 'ºC' AS temperature_unit, s.comments FROM ind_air_emis_source s WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Air2(string insp_seq_no)
		{
            // The inner join keeps only processes whose emission source belongs to the inspected
            // industry. The substance name comes from a correlated subquery that yields NULL for
            // an unknown code.
            return "SELECT p.process_seq_no, s.source_id, p.process_type, (SELECT name FROM std00019 WHERE code = p.substance_id), p.emission_rate, 'mg/m³' AS emission_rate_unit, p.decontam_type FROM ind_air_emis_process p JOIN ind_air_emis_source s ON s.source_seq_no = p.source_seq_no WHERE s.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Air2_ProcessType_List()
		{
			return "SELECT process_type, process_type_name FROM ind_process_types WHERE systype = 'luft' ORDER BY process_type_name";
		}

		private string Sql_Air2_DecontamType_List()
		{
			return "SELECT decontam_type, decontam_type_name FROM ind_decontam_types WHERE media_type = 'a' ORDER BY decontam_type_name";
		}

		private string Sql_Air3(string insp_seq_no)
		{
			// Keeps only the rows for the most recent year recorded for the industry. The key is
			// "ind_seq_no$heating$year", and unit codes 'gj', 'kj' and 'm3' become display units,
			// with 'N/A' for anything else.
			return "SELECT CONVERT(VARCHAR, h.ind_seq_no) + '$' + h.heating + '$' + CONVERT(VARCHAR, h.year), t.energy_type_name, h.amount_year, (CASE h.unit WHEN 'gj' THEN 'GJ' WHEN 'kj' THEN 'KJ' WHEN 'm3' THEN 'm³' ELSE 'N/A' END) amount_year_unit, h.comments, h.year FROM ind_heating h LEFT OUTER JOIN ind_energy_types t ON t.energy_type = h.heating WHERE h.year = (SELECT max(ih.year) FROM ind_heating ih WHERE ih.ind_seq_no = h.ind_seq_no) AND h.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Air_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "air");
		}

		private string Sql_Voc1(string insp_seq_no)
		{
			// Finds the industry through its site and then selects it by its own ind_seq_no,
			// returning whether VOC is included.
			return "SELECT i.ind_seq_no, i.voc_included FROM ind_industry i WHERE i.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Voc_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "voc");
		}

		private string Sql_Wwater1(string insp_seq_no)
		{
            // The key is "ind_seq_no$process_type". The annual amount unit codes 'kg', 'ton', 'm3'
            // and 'l' map to display text, and any other code gives 'N/A'.
            return "SELECT CONVERT(VARCHAR, wa.ind_seq_no) + '$' + wa.process_type, wa.permission_id, wa.id, p.process_type_name, wa.amount_lsec, 'l/s' AS amount_unit, wa.amount_year, (CASE wa.unit WHEN 'kg'  THEN 'kg' WHEN 'ton' THEN 'ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' ELSE 'N/A' END) amount_year_unit, wa.decontam_type FROM ind_w_water_amount wa LEFT OUTER JOIN ind_process_types p ON p.process_type = wa.process_type WHERE wa.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Wwater1_DecontamType_List()
		{
			return "SELECT decontam_type, decontam_type_name FROM ind_decontam_types WHERE media_type = 'w' ORDER BY decontam_type_name";
		}

		private string Sql_WwaterAgr1(string insp_seq_no)
		{
			// The third column joins recip_type and recip_no, and COALESCE keeps a NULL recip_no
			// from blanking it. This gives the same shape as the first column of
			// Sql_WwaterAgr1_RecipType_List, 't' or systype plus recip_no.
			return "SELECT CONVERT(VARCHAR, w.ind_seq_no) + '$' + w.act_emis_type, t.act_emis_type_name, w.recip_type + COALESCE(w.recip_no, ''), w.amount, 'm³' AS amount_unit, w.comments FROM agr_w_water_emis w LEFT OUTER JOIN ind_act_type_emis t ON t.act_emis_type = w.act_emis_type WHERE w.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")) ORDER BY w.act_emis_type";
		}

		private string Sql_WwaterAgr1_RecipType_List()
		{
			// Adds the fixed 't' container entry to every recipient. UNION removes duplicates, and
			// ORDER BY 2 sorts by label. A recipient whose systype is not '1', '2' or '3' gets a
			// NULL label.
			return "SELECT 't', 'Beholder' UNION SELECT\tr.systype + r.recip_no, (CASE r.systype WHEN '1' THEN 'Recipient - ' + r.recip_name WHEN '2' THEN 'Regnvandsbassin - ' + r.recip_name WHEN '3' THEN 'Rensningsanlæg - ' + r.recip_name END) FROM ind_recipient r ORDER BY 2";
		}

		private string Sql_Wwater2(string insp_seq_no)
		{
			// The key is "ind_seq_no$chem_subst_code$permission_id". The low and high permission
			// values each carry the unit's long name, taken from the same gsc_unit row.
			return "SELECT CONVERT(VARCHAR, w.ind_seq_no) + '$' + w.chem_subst_code + '$' + w.permission_id, s.name, w.permission_value_low, u.long_name AS low_unit, w.permission_value_high, u.long_name AS high_unit FROM ind_w_water_subst w LEFT OUTER JOIN std00019 s ON s.code = w.chem_subst_code LEFT OUTER JOIN gsc_unit u ON u.code = w.unit WHERE w.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Wwater_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "wwater");
		}

		private string Sql_Sep1(string insp_seq_no)
		{
			// The inner join with ind_w_water_amount leaves out separators that have no water
			// amount row. sum_sand_trap_volume adds up the volumes of sand traps linked through
			// tank_x_sep_sand, and it is NULL when none are linked.
			return "SELECT s.sep_seq_no, a.id, t.process_type_name, s.sep_type, s.capacity, 'l/s' AS capacity_unit, s.volume, 'l' AS volume_unit, (SELECT SUM(st.sand_trap_volume) FROM tank_sand_trap st WHERE st.sand_trap_seq_no IN (SELECT x.sand_trap_seq_no FROM tank_x_sep_sand x WHERE x.sep_seq_no = s.sep_seq_no)) AS sum_sand_trap_volume, 'l' AS sum_sand_trap_volume_unit FROM tank_oil_separator s JOIN ind_w_water_amount a ON a.sep_seq_no = s.sep_seq_no LEFT OUTER JOIN ind_process_types t ON t.process_type = a.process_type WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_SepAgr1(string insp_seq_no)
		{
            // systype 'o', 'f' and 'b' map to separator type labels, and others give 'N/A'.
            // Approval and notification dates use style 105, and frequency carries the constant
            // unit 'mdr'.
            return "SELECT o.sep_seq_no, (CASE o.systype WHEN 'o' THEN 'Olieudskiller' WHEN 'f' THEN 'Fedtudskiller' WHEN 'b' THEN 'Benzinudskiller' ELSE 'N/A' END), o.volume, 'l' AS volume_unit, o.capacity, 'l/s' AS capacity_unit, o.alarmtype, o.location, CONVERT(VARCHAR(10), o.approve_date, 105), o.sep_id, o.diameter, 'mm' AS diameter_unit, CONVERT(VARCHAR(10), o.notify_date, 105), o.frequency, 'mdr' AS frequency_unit FROM tank_oil_separator o WHERE o.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Sep1_OilsepType_List()
		{
			return "SELECT oilsep_type, oilsep_type_name FROM ind_oilsep_type ORDER BY oilsep_type_name";
		}

		private string Sql_Sep_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "sep");
		}

		private string Sql_Satrap1(string insp_seq_no)
		{
			// Lists every sand trap on the site with its approval date in style 105 and constant
			// volume and drainage frequency units.
			return "SELECT s.sand_trap_seq_no, s.sand_trap_id, s.location, CONVERT(VARCHAR(10), s.approve_date, 105), s.sand_trap_volume, 'l' AS sand_trap_volume_unit, s.drainage_frequecy, 'mdr' AS drainage_frequecy_unit FROM tank_sand_trap s WHERE s.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}

		private string Sql_Satrap_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "satrap");
		}

		private string Sql_Waste1(string insp_seq_no)
		{
            // Unit codes map to display text, with 'N/A' for unknown codes. Container and
            // protection types are returned as raw ids, matching the first columns of the two list
            // queries that follow.
            return "SELECT w.storage_seq_no, f.fraction_1_name, w.size_store, (CASE w.unit WHEN 'kg'  THEN 'Kg' WHEN 'ton' THEN 'Ton' WHEN 'm3'  THEN 'm³' WHEN 'l'   THEN 'l' WHEN 'stk' THEN 'stk' ELSE 'N/A' END) size_store_unit, w.container_type_id, w.volume_container, 'l' AS volume_container_unit, w.protection_type_id, w.transporter, w.treatment_plant, w.comments FROM ind_haz_waste_storage w LEFT OUTER JOIN wst_fraction_1 f ON f.wst_fraction_1 = w.wst_fraction_1 WHERE w.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Waste1_ContainerType_List()
		{
			return "SELECT container_type_id, description FROM wst_container_types ORDER BY description";
		}

		private string Sql_Waste1_ProtectionType_List()
		{
			return "SELECT protection_type_id, protection_type_name FROM wst_storage_protection_types ORDER BY protection_type_name";
		}

		private string Sql_Waste_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "waste");
		}

		private string Sql_Exemp1(string insp_seq_no)
		{
			// Lists the waste fractions of every producer exemption on the site, with transporter
			// and treatment plant site names. The numeric unit codes map to display units, and
			// anything else gives 'N/A'.
			return "SELECT fraction.exemp_seq_no, fraction1.fraction_1_name, CONVERT(VARCHAR(10), producer.to_date, 105), transp.site_name, tp.site_name, fraction.quantity, (CASE fraction.unit WHEN '0093' THEN 'Ton' WHEN '0092' THEN 'Kg' WHEN '0098' THEN 'm³' WHEN '0097' THEN 'l' WHEN '0006' THEN 'stk' ELSE 'N/A' END) unit FROM wst_x_prod_exemp_eak_fractions fraction JOIN wst_producer_exemptions producer ON producer.exemp_seq_no = fraction.exemp_seq_no LEFT OUTER JOIN wst_fraction_1 fraction1 ON fraction1.wst_fraction_1 = fraction.wst_fraction LEFT OUTER JOIN site transp ON transp.site_seq_no = fraction.transp_site_seq_no LEFT OUTER JOIN site tp ON tp.site_seq_no = fraction.tp_site_seq_no WHERE fraction.exemp_seq_no IN (SELECT p.exemp_seq_no FROM wst_producer_exemptions p WHERE p.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Exemp_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "exemp");
		}

		private string Sql_Noise1(string insp_seq_no)
		{
            // The key is "ind_seq_no$noise_type$noise_id", and the constant unit 'dB(A)'
            // accompanies each level. reduction_type is the raw code, listed by
            // Sql_Noise1_ReductionType_List.
            return "SELECT CONVERT(VARCHAR, n.ind_seq_no) + '$' + n.noise_type + '$' + n.noise_id, n.noise_id, t.noise_type_name, n.level, 'dB(A)' AS unit, n.reduction_type, n.comments FROM ind_noise n LEFT OUTER JOIN ind_noise_types t ON t.noise_type = n.noise_type WHERE n.ind_seq_no = (SELECT ind_seq_no FROM ind_industry WHERE site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + "))";
		}

		private string Sql_Noise1_ReductionType_List()
		{
			return "SELECT reduction_type, reduction_name FROM ind_noise_reduction ORDER BY reduction_name";
		}

		private string Sql_Noise_Control(string insp_seq_no)
		{
			return Sql_Control(insp_seq_no, "noise");
		}

		private string Sql_Tank1(string insp_seq_no)
		{
			// Keeps only tanks with none of the four removal or cover-up columns set, exact or
			// approximate, so any one of them being filled in hides the tank.
			return "SELECT t.tank_seq_no, t.tank_id, t.tank_content_type, t.volume, 'l' AS unit, CONVERT(VARCHAR(10), t.established_date, 105), t.buried, t.petrol_pump, t.prod_year, t.comments FROM tank t WHERE t.removed_date IS NULL AND t.removed_approx IS NULL AND t.covered_up_date IS NULL AND t.covered_up_approx IS NULL AND t.site_seq_no = (SELECT site_seq_no FROM ind_inspec_real WHERE insp_seq_no = " + SeqNo(insp_seq_no) + ")";
		}
	}
}

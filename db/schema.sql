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

-- =====================================================================================
-- (3) Upload job (Database.CreateInspection: GetSiteSysType, GetInspectionData, GetInspectionDataWater,
--     CreateAgrStorageTankAutoRecords / Sql_Insert_agr_storage_site|tank_auto_records,
--     Sql_Insert_auto_records, Sql_Insert_ind_evaluation)
-- =====================================================================================

-- inspection, checkpoints, templates
CREATE TABLE ind_inspec_report (insp_seq_no numeric(9,0), control_item_id varchar(20), tmpl_id varchar(20), sort_no numeric(5,0), control_comments varchar(8000), field_stacks numeric(4,0), status_code char(2), changed datetime, changed_by varchar(20));
CREATE TABLE ind_control_items (control_item_id varchar(20), control_item_name varchar(255), description varchar(4000), systype varchar(10));
CREATE TABLE ind_control_template (tmpl_id varchar(20), tmpl_name varchar(100));
CREATE TABLE ind_control_template_items (tmpl_id varchar(20), control_item_id varchar(20), mt_comment_mandatory char(1), mt_picture_mandatory char(1), mt_audio_mandatory char(1));
CREATE TABLE ind_inspec_types (inspec_type_id varchar(10), inspec_type_name varchar(60), total_insp char(1));

-- site, company, addresses, buildings
CREATE TABLE site (site_seq_no numeric(9,0), site_type_id varchar(10), site_name varchar(50), site_address varchar(60), postal_codes_id char(4), changed datetime, changed_by varchar(20));
CREATE TABLE site_type (site_type_id varchar(10), sys_type varchar(10));
CREATE TABLE postal_codes (postal_codes_id char(4), postal_codes_name varchar(40));
CREATE TABLE ind_industry (ind_seq_no numeric(9,0), site_seq_no numeric(9,0), main_type varchar(10), establish_date datetime, approval datetime, ww_approval datetime, appr_type varchar(10), appr_date datetime, central_company_no varchar(10), company_no varchar(10), chr_number varchar(6), spray_certificate char(1), telephone varchar(12), mobile_phone varchar(12), fax varchar(12), email varchar(60), homepage varchar(120), payment_address char(1), voc_included char(1), changed datetime, changed_by varchar(20));
CREATE TABLE ind_indtypes (ind_type_id varchar(10), ind_type_name varchar(100), report_as varchar(2), category varchar(10));
CREATE TABLE ind_x_ind_types (site_seq_no numeric(9,0), ind_type_id varchar(10));
CREATE TABLE ind_env_control (ind_seq_no numeric(9,0), env_control_code varchar(10), env_control_date datetime, insp_report char(1));
CREATE TABLE ind_env_control_code (env_control_code varchar(10), env_control_name varchar(100));
CREATE TABLE ind_descr_product (ind_seq_no numeric(9,0), product_area numeric(10,2), employee_prod numeric(7,0), descr_process varchar(4000), operating_time varchar(12), operating_time_sat varchar(12), operating_time_sun varchar(12), changed datetime, changed_by varchar(20));
CREATE TABLE ind_env_assesment (ind_seq_no numeric(9,0), assesment_date datetime, category varchar(10), inspec_freq numeric(5,2), score_a numeric(5,2), score_b numeric(5,2), calc_probability numeric(7,2), score_c numeric(5,2), score_d numeric(5,2), score_e numeric(5,2), calc_consequence numeric(7,2), total_score numeric(7,2), comments varchar(5000), changed datetime, changed_by varchar(20));
CREATE TABLE ind_addresses (ind_seq_no numeric(9,0), address_seq_no numeric(9,0), type_pay_address char(1));
CREATE TABLE addresses (address_seq_no numeric(9,0), address_name varchar(80), addr varchar(60), postal_codes_id char(4), ref varchar(60), central_company_no varchar(10), phone_no varchar(15));
CREATE TABLE ind_x_site_build (site_seq_no numeric(9,0), building_no_1 varchar(10), building_no_2 varchar(10));
CREATE TABLE ind_building (building_no_1 varchar(10), building_no_2 varchar(10), owner_name varchar(60), owner_address varchar(60), owner_postal_code varchar(60), company_no varchar(10), plan_no varchar(20), zone varchar(10), plan_type varchar(10), water_supply varchar(10), tanktype1 varchar(10), tankvol1 varchar(10), tankyear1 numeric(4,0), tanktype2 varchar(10), tankvol2 varchar(10), tankyear2 numeric(4,0), tanktype3 varchar(10), tankvol3 varchar(10), tankyear3 numeric(4,0));
CREATE TABLE app_modules (app_module varchar(40), app_key varchar(255));
CREATE TABLE bbr_site_x_site (bbrsiteid varchar(40), site_seq_no numeric(9,0));
CREATE TABLE bbr_owner (bbrsiteid varchar(40), kommune_nr numeric(9,0), ejd_nr numeric(9,0), owner_name varchar(60), owner_address varchar(60), owner_postal_code varchar(60));
CREATE TABLE bbr_technical_installation (bbrsiteid varchar(40), classification_code varchar(10), location_code varchar(10), content_code varchar(10), abolish_code varchar(10), ti_size numeric(9,0), construction_year numeric(4,0));
CREATE TABLE bbr_code_ti_content (code varchar(10), name varchar(100));
CREATE TABLE bbr_code_ti_location (code varchar(10), name varchar(100));
CREATE TABLE std00010 (code varchar(10), name varchar(100));
CREATE TABLE std00011 (code varchar(10), name varchar(100));
CREATE TABLE std00004 (code varchar(10), name varchar(100));
CREATE TABLE std00005 (code varchar(10), name varchar(100));
CREATE TABLE std00007 (code varchar(10), name varchar(100));

-- enforcements, same owner
CREATE TABLE ind_enforce (enforce_seq_no numeric(9,0), site_seq_no numeric(9,0), enforce_type_id varchar(10), init varchar(10), enforce_date datetime, violation_code varchar(10), leg_type_id varchar(10), comments varchar(4000), changed datetime, changed_by varchar(20));
CREATE TABLE ind_enforce_types (enforce_type_id varchar(10), enforce_type_name varchar(100));
CREATE TABLE ind_violation (code varchar(10), name varchar(100), systype varchar(10), active char(1));
CREATE TABLE legislations (legislation_id varchar(10), leg_name varchar(100));
CREATE TABLE agr_same_owner (ind_seq_no numeric(9,0), other_site numeric(9,0), from_date datetime, to_date datetime);

-- localisation
CREATE TABLE ind_surroundings (ind_seq_no numeric(9,0), vulnerability_code varchar(10), pollution_code varchar(10), dist_other_area numeric(10,2), ww_site_seq_no numeric(9,0), catch_area varchar(10), recip_no varchar(10), recip_no2 varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE ind_vulnerability (code varchar(10), name varchar(100), active char(1));
CREATE TABLE ind_pollution (code varchar(10), name varchar(100), active char(1));
CREATE TABLE x_site_land_register (site_seq_no numeric(9,0), land_reg_code varchar(10), land_reg_no varchar(20));
CREATE TABLE bld_land_reg_contam (land_reg_code varchar(10), land_reg_no varchar(20), mapping_status varchar(10), registered datetime, un_registered datetime, comments varchar(4000), changed datetime, changed_by varchar(20));
CREATE TABLE bld_land_reg_report (rep_seq_no numeric(9,0), land_reg_code varchar(10), land_reg_no varchar(20), mapping_id varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_gw_catch_area (code varchar(10), name varchar(100));
CREATE TABLE ind_recipient (recip_no varchar(10), recip_name varchar(100), systype char(1));

-- air, VOC, heating
CREATE TABLE ind_air_emis_source (source_seq_no numeric(9,0), ind_seq_no numeric(9,0), source_id varchar(10), discharge_height_gnd numeric(10,2), discharge_height_roof numeric(10,2), inside_diam numeric(10,2), outside_diam numeric(10,2), vol_stream numeric(10,2), air_flow numeric(10,2), temperature numeric(10,2), comments varchar(120), changed datetime, changed_by varchar(20));
CREATE TABLE ind_air_emis_process (process_seq_no numeric(9,0), source_seq_no numeric(9,0), process_type varchar(10), substance_id varchar(10), emission_rate numeric(10,2), decontam_type varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE std00019 (code varchar(10), name varchar(100));
CREATE TABLE ind_process_types (process_type varchar(10), process_type_name varchar(100), systype varchar(10));
CREATE TABLE ind_decontam_types (decontam_type varchar(10), decontam_type_name varchar(100), media_type char(1));
CREATE TABLE ind_heating (ind_seq_no numeric(9,0), heating varchar(10), year numeric(9,0), amount_year numeric(10,2), unit varchar(10), comments varchar(120), changed datetime, changed_by varchar(20));
CREATE TABLE ind_energy_types (energy_type varchar(10), energy_type_name varchar(100));

-- waste water
CREATE TABLE ind_w_water_amount (ind_seq_no numeric(9,0), process_type varchar(10), permission_id varchar(20), id varchar(20), amount_lsec numeric(10,2), amount_year numeric(10,2), unit varchar(10), decontam_type varchar(10), sep_seq_no numeric(9,0), changed datetime, changed_by varchar(20));
CREATE TABLE agr_w_water_emis (ind_seq_no numeric(9,0), act_emis_type varchar(10), recip_type char(1), recip_no varchar(10), amount numeric(10,2), comments varchar(8000), changed datetime, changed_by varchar(20));
CREATE TABLE ind_act_type_emis (act_emis_type varchar(10), act_emis_type_name varchar(100));
CREATE TABLE ind_w_water_subst (ind_seq_no numeric(9,0), chem_subst_code varchar(10), permission_id varchar(20), permission_value_low numeric(12,3), permission_value_high numeric(12,3), unit varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE gsc_unit (code varchar(10), long_name varchar(60));

-- separators, sand traps
CREATE TABLE tank_oil_separator (sep_seq_no numeric(9,0), site_seq_no numeric(9,0), sep_id varchar(10), sep_type varchar(10), systype char(1), capacity numeric(10,2), volume numeric(10,2), alarmtype varchar(2), location varchar(120), approve_date datetime, diameter numeric(10,2), notify_date datetime, frequency numeric(7,0), changed datetime, changed_by varchar(20));
CREATE TABLE ind_oilsep_type (oilsep_type varchar(10), oilsep_type_name varchar(100));
CREATE TABLE tank_sand_trap (sand_trap_seq_no numeric(9,0), site_seq_no numeric(9,0), sand_trap_id varchar(10), location varchar(120), approve_date datetime, sand_trap_volume numeric(10,2), drainage_frequecy numeric(7,0), changed datetime, changed_by varchar(20));
CREATE TABLE tank_x_sep_sand (sep_seq_no numeric(9,0), sand_trap_seq_no numeric(9,0));

-- waste, exemptions, raw materials, transports, data sheets
CREATE TABLE ind_haz_waste_storage (storage_seq_no numeric(9,0), ind_seq_no numeric(9,0), wst_fraction_1 varchar(10), size_store numeric(10,2), unit varchar(10), container_type_id varchar(10), volume_container numeric(10,2), protection_type_id varchar(10), transporter varchar(50), treatment_plant varchar(50), comments varchar(8000), changed datetime, changed_by varchar(20));
CREATE TABLE wst_fraction_1 (wst_fraction_1 varchar(10), fraction_1_name varchar(100));
CREATE TABLE wst_container_types (container_type_id varchar(10), description varchar(100));
CREATE TABLE wst_storage_protection_types (protection_type_id varchar(10), protection_type_name varchar(100));
CREATE TABLE wst_x_prod_exemp_eak_fractions (exemp_seq_no numeric(9,0), wst_fraction varchar(10), transp_site_seq_no numeric(9,0), tp_site_seq_no numeric(9,0), quantity numeric(12,3), unit char(4), changed datetime, changed_by varchar(20));
CREATE TABLE wst_producer_exemptions (exemp_seq_no numeric(9,0), site_seq_no numeric(9,0), to_date datetime);
CREATE TABLE ind_rawmaterial (raw_seq_no numeric(9,0), ind_seq_no numeric(9,0), rawmat_type varchar(10), year numeric(4,0), consump_year numeric(10,2), max_store numeric(10,2), unit varchar(10), container_type_id varchar(10), volume_container numeric(10,2), protection_type_id varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE ind_rawmat_types (rawmat_type varchar(10), rawmat_name varchar(100));
CREATE TABLE ind_waste_production (ind_seq_no numeric(9,0), waste_code varchar(10), year numeric(9,0), combust numeric(10,2), reuse numeric(10,2), treatment_plant numeric(10,2), deposit numeric(10,2), amount numeric(10,2), unit varchar(10), comments varchar(120), changed datetime, changed_by varchar(20));
CREATE TABLE ind_waste_products (code varchar(10), name varchar(100));
CREATE TABLE wst_transp_quantities (transp_quant_seq_no numeric(9,0), p_site_seq_no numeric(9,0), site_seq_no numeric(9,0), tp_site_seq_no numeric(9,0), wst_fraction varchar(10), quantity numeric(12,3), unit char(4), rep_year numeric(4,0), changed datetime, changed_by varchar(20));
CREATE TABLE wst_datasheet (datasheet_seq_no numeric(9,0), site_seq_no numeric(9,0), datasheet_id varchar(20), wst_fraction varchar(10), wst_eak_code varchar(10), quantity numeric(12,3), unit char(4), waste_year numeric(4,0), changed datetime, changed_by varchar(20));
CREATE TABLE wst_eak (eak_code varchar(10), descript varchar(255));

-- noise, tanks
CREATE TABLE ind_noise (ind_seq_no numeric(9,0), noise_type varchar(10), noise_id varchar(6), level numeric(10,2), reduction_type varchar(10), comments varchar(120), changed datetime, changed_by varchar(20));
CREATE TABLE ind_noise_types (noise_type varchar(10), noise_type_name varchar(100));
CREATE TABLE ind_noise_reduction (reduction_type varchar(10), reduction_name varchar(100));
CREATE TABLE tank (tank_seq_no numeric(9,0), site_seq_no numeric(9,0), tank_id varchar(10), tank_content_type varchar(10), volume numeric(12,2), established_date datetime, buried char(1), petrol_pump char(1), prod_year numeric(4,0), comments varchar(400), removed_date datetime, removed_approx varchar(10), covered_up_date datetime, covered_up_approx varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE tank_content_types (content_type_id varchar(10), description varchar(100));

-- agriculture: washing site, livestock, storage, manure, spraying, lease
CREATE TABLE agr_washing_site (wash_seq_no numeric(9,0), ind_seq_no numeric(9,0), element_no varchar(10), location varchar(255), sand_trap char(1), sand_disposal varchar(255), oil_separator char(1), outlet_to varchar(255), comments varchar(4000), changed datetime, changed_by varchar(20));
CREATE TABLE agr_livestock (stock_seq_no numeric(9,0), ind_seq_no numeric(9,0), species varchar(10), stablesystem varchar(10), no_of_animals numeric(9,0), time_stable numeric(5,2), corr_unit numeric(10,4), corr_manure numeric(10,4), parm1 numeric(10,2), parm2 numeric(10,2));
CREATE TABLE std00160 (species varchar(10), stablesystem varchar(10), species_name varchar(60), unit numeric(10,4), liquid numeric(10,4), solid numeric(10,4), ds numeric(10,4));
CREATE TABLE agr_stable_system (stable_id varchar(10), stable_name varchar(40));
CREATE TABLE agr_correction_parm (species varchar(10), param1desc varchar(60), param2desc varchar(60));
CREATE TABLE agr_perm_livestock (perm_seq_no numeric(9,0), ind_seq_no numeric(9,0), species varchar(10), stablesystem varchar(10), no_of_animals numeric(9,0), time_stable numeric(5,2), unit numeric(10,4), corr_unit numeric(10,4), perm_date datetime, end_date datetime, parm1 numeric(10,2), parm2 numeric(10,2));
CREATE TABLE std00160_perm (species varchar(10), stablesystem varchar(10), species_name varchar(60));
CREATE TABLE agr_corr_parm_perm (species varchar(10), param1desc varchar(60), param2desc varchar(60));
CREATE TABLE agr_storage_tank (storage_seq_no numeric(9,0), ind_seq_no numeric(9,0), element_no varchar(10), storage_type varchar(10), building_date datetime, make varchar(60), total_area numeric(10,2), covered_area numeric(10,2), type_cover varchar(10), volume numeric(10,2), diameter numeric(10,2), request_date datetime, control_interval numeric(7,0), not_in_use char(1), comments varchar(500), changed datetime, changed_by varchar(20));
CREATE TABLE std00023 (storage_type varchar(10), storage_type_name varchar(100), solid_liquid char(1));
CREATE TABLE agr_manure (ind_seq_no numeric(9,0), calcul_date datetime, storage_liquid numeric(10,2), storage_solid numeric(10,2), prod_liquid_stable numeric(12,2), capacity_liquid numeric(12,2), agreement_liquid numeric(12,2), water_comsump numeric(12,2), silage_water numeric(12,2), extra_water numeric(12,2), prod_solid_stable numeric(12,2), capacity_solid numeric(12,2), agreement_solid numeric(12,2));
CREATE TABLE agr_storage_site_lay_out (lay_out_seq_no numeric(9,0), storage_seq_no numeric(9,0), location varchar(4000), heap_no varchar(10), dung_heap_side_limit_ok char(1), ensilage_side_limit_ok char(1), significant_cracks char(1), influx_of_surface_water char(1), outlet_lay_out varchar(4000), outlet_to varchar(4000), outlet_pipeline_tight char(1), outlet_fall char(1), outlet_blocked char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_site_dist_req (dist_req_seq_no numeric(9,0), storage_seq_no numeric(9,0), dist_commen_water_catch_ok char(1), dist_other_water_catch_ok char(1), dist_streams_ok char(1), dist_roads_ok char(1), dist_food_manufacturers_ok char(1), dist_neighbors_ok char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_site_cover (cover_seq_no numeric(9,0), storage_seq_no numeric(9,0), dung_heap_covered char(1), juice_outlet char(1), ensilage_deep_bedding char(1), solids_procent numeric(5,2), all_waterproof_covered char(1), remains_not_covered char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_site_risk (risk_seq_no numeric(9,0), storage_seq_no numeric(9,0), risk_of_water_pollution char(1), heaps_covered_immediately char(1), heaps_on_sloping_terrain char(1), heaps_on_lowland_area char(1), manure_ensilage_on_rim char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_general (general_seq_no numeric(9,0), storage_seq_no numeric(9,0), inlet_submerged char(1), damper char(1), solid_cover char(1), solid_cover_comments varchar(4000), perimeter_drain char(1), control_well char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_risk (risk_seq_no numeric(9,0), storage_seq_no numeric(9,0), container_risk char(1), container_location char(1), alarm_system char(1), container_barrier char(1), terrain_change char(1), settlement_demand char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_alarm (alarm_seq_no numeric(9,0), storage_seq_no numeric(9,0), evaluation_date datetime, necessary_inittiative varchar(10), settlement_date datetime, inittiative_estab_date datetime, comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_control (storage_control_seq_no numeric(9,0), storage_seq_no numeric(9,0), control_date datetime, fault char(1), deadline_date datetime, performed_date datetime, comments varchar(4000), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_log (log_seq_no numeric(9,0), storage_seq_no numeric(9,0), container_contents varchar(4000), log_ok char(1), form_ok char(1), floating_layer_1 char(1), floating_layer_2 char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_pump (pump_seq_no numeric(9,0), storage_seq_no numeric(9,0), pump_technique char(1), pump_tube_above_container char(1), pump_tube_stop_valve char(1), flush_timer char(1), power_switch char(1), power_switch_locked char(1), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_storage_tank_drainage (drainage_seq_no numeric(9,0), storage_seq_no numeric(9,0), outlet_to varchar(4000), inlet_from varchar(4000), damper char(1), outlet_lay_out varchar(4000), comments varchar(4000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE agr_arrangement (ind_seq_no numeric(9,0), argmt_type varchar(10), partner numeric(9,0), from_date datetime, to_date datetime, solid_manure numeric(10,2), liquid_manure numeric(10,2), animal_units numeric(10,2), changed datetime, changed_by varchar(20));
CREATE TABLE agr_type_arrangement (argmt_type varchar(10), argmt_type_name varchar(100), plus_minus char(1));
CREATE TABLE agr_subst_used (ind_seq_no numeric(9,0), spread_type varchar(10), spread_year numeric(9,0), amount numeric(10,2), unit varchar(10), comments varchar(120), changed datetime, changed_by varchar(20));
CREATE TABLE agr_spread_type (spread_type varchar(10), spread_type_name varchar(100));
CREATE TABLE agr_lease (ind_seq_no numeric(9,0), type_of_lease char(1), land_reg_code varchar(10), land_reg_no varchar(20), site_seq_no numeric(9,0), period_from numeric(9,0), period_to numeric(4,0), changed datetime, changed_by varchar(20));
CREATE TABLE land_register (land_reg_code varchar(10), land_reg_name varchar(60));

-- evaluation
CREATE TABLE ind_evaluation (site_seq_no numeric(9,0), label_code varchar(10), sys_type varchar(10), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE ind_evaluation_label (label_code varchar(10), sys_type varchar(10), label_text varchar(255), label_description varchar(4000));

-- water supply (GetInspectionDataWater, Sql_Insert_auto_records)
CREATE TABLE wcat_std_comments (std_subject varchar(10), std_code varchar(10), std_comments varchar(1000));
CREATE TABLE wcat_catchment_plant (cp_seq_no numeric(9,0), site_seq_no numeric(9,0), central_comp_no varchar(10), ref_person varchar(40), phone_no varchar(15), plant_id_geus varchar(8));
CREATE TABLE wcat_fee_address (site_seq_no numeric(9,0), address_seq_no numeric(9,0), addr_type_id varchar(10), start_date datetime);
CREATE TABLE wcat_catch_permission (site_seq_no numeric(9,0), gw_catchment_area char(4), perm_date datetime, expire_date datetime, amount_year numeric(12,2));
CREATE TABLE wcat_year_catchment (site_seq_no numeric(9,0), gw_catchment_area char(4), year numeric(4,0), gw_catch numeric(12,2), sw_catch numeric(12,2));
CREATE TABLE wcat_report_cat (cp_seq_no numeric(9,0), year numeric(4,0), apart_no numeric(9,0), farms_no numeric(9,0), summer_h_no numeric(9,0), allot_no numeric(9,0), agri_no numeric(9,0), gard_no numeric(9,0), indu_no numeric(9,0), inst_no numeric(9,0), hotel_no numeric(9,0), camping_no numeric(9,0), school_no numeric(9,0), parcels_no numeric(9,0), other_no numeric(9,0), filter_flushing numeric(12,2), recieved_works numeric(12,2), delivered_works numeric(12,2), parcels_supply numeric(12,2), apart_supply numeric(12,2), farms_supply numeric(12,2), summer_h_supply numeric(12,2), allot_supply numeric(12,2), agri_supply numeric(12,2), gard_supply numeric(12,2), indu_supply numeric(12,2), inst_supply numeric(12,2), school_supply numeric(12,2), hotel_supply numeric(12,2), camping_supply numeric(12,2), other_supply numeric(12,2));
CREATE TABLE wcat_preparedness (preparedness_seq_no numeric(9,0), site_seq_no numeric(9,0), waterquality char(1), waterquality_dt datetime, waterquality_comments varchar(5000), control_by_law char(1), control_by_law_dt datetime, control_by_law_comments varchar(5000), notification_obligations char(1), notification_obligations_dt datetime, notification_obligations_comments varchar(5000), management_system char(1), management_system_dt datetime, management_system_comments varchar(5000), waterworks_operation char(1), waterworks_operation_dt datetime, waterworks_operation_comments varchar(5000), waterworks_hygiene char(1), waterworks_hygiene_dt datetime, waterworks_hygiene_comments varchar(5000), condition_report_own char(1), condition_report_own_dt datetime, condition_report_own_comments varchar(5000), condition_report_other char(1), condition_report_other_dt datetime, condition_report_other_comments varchar(5000), maintenance_schedule char(1), maintenance_schedule_dt datetime, maintenance_schedule_comments varchar(5000), contingency_plan char(1), contingency_plan_dt datetime, contingency_plan_comments varchar(5000), emergency_water char(1), emergency_water_dt datetime, emergency_water_comments varchar(5000), emergency_power char(1), emergency_power_dt datetime, emergency_power_comments varchar(5000), exeption char(1), exeption_dt datetime, exeption_comments varchar(5000), date_approved_tariff_sheet datetime, approved_tariff_sheet_comments varchar(5000), date_last_information datetime, last_information_comments varchar(5000), sectioning_lines char(1), sectioning_lines_comments varchar(5000), inspec_frequence_plant char(1), inspec_frequence_plant_comments varchar(5000), inspec_frequence_boring char(1), inspec_frequence_boring_comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE sampling_place (place_seq_no numeric(9,0), site_seq_no numeric(9,0), place_id varchar(10), place_name varchar(60), place_type_id varchar(10), comments varchar(255), changed datetime, changed_by varchar(20));
CREATE TABLE std00332 (code varchar(10), long_text varchar(100));
CREATE TABLE wcat_treatment_facility (tf_seq_no numeric(9,0), site_seq_no numeric(9,0), established_year numeric(4,0), changed_year numeric(4,0), locked char(1), enclosed char(1), alarm_security char(1), ventilation char(1), rat_barrier char(1), outer_maintenance char(1), inner_maintenance char(1), fire_fighting_water_collect char(1), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_filter (filter_seq_no numeric(9,0), tf_seq_no numeric(9,0), element_no varchar(10), established_date datetime, type char(1), manufacture varchar(40), capacity numeric(10,2), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_oxygenation (oxy_seq_no numeric(9,0), tf_seq_no numeric(9,0), element_no varchar(10), type varchar(10), air_ventilation char(1), comments varchar(5000), reaction_basin char(1), reaction_basin_volume numeric(10,2), reaction_basin_comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE std00079 (code varchar(10), name varchar(100));
CREATE TABLE wcat_special_water_treatment (spec_treat_seq_no numeric(9,0), tf_seq_no numeric(9,0), element_no varchar(10), type varchar(10), status char(1), permission_date datetime, expire_date datetime, case_no varchar(25), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_special_water_treat_type (code varchar(10), name varchar(100));
CREATE TABLE wcat_flush_water (flush_seq_no numeric(9,0), tf_seq_no numeric(9,0), settling_basin char(1), settling_basin_size numeric(10,2), settling_basin_reprive numeric(10,2), settling_basin_enclosed char(1), settling_basin_locked char(1), flush_frequency varchar(30), flush_water char(1), flush_water_method varchar(10), flush_water_management char(1), flush_water_reuse char(1), flush_water_amount numeric(10,2), flush_water_emission char(1), flush_water_recipient varchar(10), emission_method varchar(255), emission_max numeric(10,2), permission_date datetime, sludge_handling varchar(255), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE std00080 (code varchar(10), name varchar(100));
CREATE TABLE wcat_flush_pump (pump_seq_no numeric(9,0), tf_seq_no numeric(9,0), element_no varchar(10), established_date datetime, type varchar(100), yield numeric(10,2), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_other_technique (other_seq_no numeric(9,0), tf_seq_no numeric(9,0), other_compressors char(1), sro_plants char(1), dehumidifiers char(1), other char(1), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_water_gauge (gauge_seq_no numeric(9,0), tf_seq_no numeric(9,0), element_no varchar(10), water_type char(1), measuring_method varchar(10), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_measuring_pump (code varchar(10), name varchar(100));
CREATE TABLE wcat_service_reservoir (reservoir_seq_no numeric(9,0), site_seq_no numeric(9,0), element_no varchar(10), established_date datetime, changed_date datetime, volume numeric(10,2), type varchar(100), ventilation char(1), overflow char(1), comments varchar(5000), alarm_w_level_high char(1), alarm_w_level_low char(1), terrain_level char(1), enclosed char(1), planting_nearby char(1), fire_hydrant char(1), last_inspec_date datetime, last_inspec_by varchar(30), alarm_trespass char(1), last_inspec_comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_hydrophore (hydro_seq_no numeric(9,0), site_seq_no numeric(9,0), element_no varchar(10), established_date datetime, manufacture varchar(40), volume numeric(10,2), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_service_pump (pump_seq_no numeric(9,0), site_seq_no numeric(9,0), element_no varchar(10), established_date datetime, type varchar(100), yield numeric(10,2), outlet_pressure numeric(10,2), freq_steering char(1), pressure_zone varchar(100), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_water_tower (tower_seq_no numeric(9,0), site_seq_no numeric(9,0), element_no varchar(10), established_date datetime, changed_date datetime, volume numeric(10,2), type varchar(100), ventilation char(1), overflow char(1), comments varchar(5000), alarm_w_level_high char(1), alarm_w_level_low char(1), terrain_level char(1), enclosed char(1), planting_nearby char(1), fire_hydrant char(1), last_inspec_date datetime, last_inspec_by varchar(30), alarm_trespass char(1), land_reg_code varchar(10), land_reg_no varchar(20), mapsheet_id varchar(20), x_coor numeric(17,8), y_coor numeric(17,8), last_inspec_comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE mapsheet (mapsheet_id varchar(20), mapsheet_name varchar(30));
CREATE TABLE wcat_booster (booster_seq_no numeric(9,0), site_seq_no numeric(9,0), element_no varchar(10), established_date datetime, booster_type char(1), type varchar(100), yield numeric(10,2), inlet_pressure numeric(10,2), outlet_pressure numeric(10,2), pressure_zone varchar(100), comments varchar(5000), land_reg_code varchar(10), land_reg_no varchar(20), mapsheet_id varchar(20), x_coor numeric(17,8), y_coor numeric(17,8), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_dist_system (system_seq_no numeric(9,0), site_seq_no numeric(9,0), prospectus_character varchar(255), pipeline_total_length numeric(10,2), sectioning char(1), sectioning_comments varchar(255), return_flow_protection char(1), return_flow_protection_comments varchar(255), standpipes char(1), standpipes_no numeric(6,0), standpipes_comments varchar(255), wells char(1), wells_no numeric(6,0), wells_comments varchar(255), loss_year numeric(12,2), loss_year_comments varchar(255), consum_night numeric(10,2), consum_night_comments varchar(255), comments varchar(5000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));
CREATE TABLE wcat_dist_system_pipeline (pipeline_seq_no numeric(9,0), system_seq_no numeric(9,0), element_no varchar(10), area varchar(100), pipeline_length numeric(10,2), pipeline_material varchar(10), pipeline_dimension varchar(100), pipeline_approx_age char(1), gis_link varchar(255), comments varchar(5000), changed datetime, changed_by varchar(20));
CREATE TABLE pipeline_material (code varchar(10), name varchar(100));
CREATE TABLE bor_borings (boring_seq_no numeric(9,0), site_seq_no numeric(9,0), bore_hole_id varchar(20));
CREATE TABLE bor_borings_info (bor_info_seq_no numeric(9,0), boring_seq_no numeric(9,0), inspec_boring char(1), preserv_zone char(1), preserv_zone_radius numeric(10,2), preserv_zone_enclosed char(1), preserv_zone_comments varchar(255), protec_zone char(1), protec_zone_enclosed char(1), protec_zone_comments varchar(255), bnbo char(1), bnbo_radius numeric(10,2), bnbo_comments varchar(255), second_protec_zone char(1), second_protec_zone_radius numeric(10,2), second_protec_zone_comments varchar(255), third_protec_zone char(1), third_protec_zone_radius numeric(10,2), third_protec_zone_comments varchar(255), struct_type varchar(10), struct_ventilation char(1), struct_alarm_trespass char(1), struct_non_skid_access char(1), struct_terrain_drop char(1), bor_marking char(1), bor_sounding_possible char(1), bor_sampling_tab char(1), bor_ventilation char(1), bor_ventila_pipe_above_terrain char(1), bor_ventila_downwards char(1), pump_established_date datetime, pump_type varchar(100), pump_yield numeric(10,2), pump_applied_yield numeric(10,2), pump_work_time numeric(10,2), pump_operation varchar(255), pipeline_established_date datetime, pipeline_total_length numeric(10,2), pipeline_material varchar(10), changed datetime, changed_by varchar(20));
CREATE TABLE bor_struct (code varchar(10), name varchar(100));

-- =====================================================================================
-- (4) Download/save job (Database.SaveInspection -> SaveInspectionVirkAgr / SaveInspectionWater,
--     Sql_Update_* / Sql_Insert_* of Database.*Updates*.cs, Get_seq_no, SaveNote)
--     Tables first needed here; every other table the save path writes is above, with its columns.
-- =====================================================================================

CREATE TABLE ind_inspec_report_media (media_seq_no numeric(9,0), insp_seq_no numeric(9,0), control_item_id varchar(20), media image, filename varchar(60), filetype varchar(10), geo_x_coor numeric(16,6), geo_y_coor numeric(16,6), geo_altitude numeric(12,6), geo_heading numeric(12,6), geo_accuracy numeric(12,6), geo_timestamp datetime, geo_longitude numeric(12,6), geo_latitude numeric(12,6), merge_field_word char(1), created datetime, created_by varchar(20));

CREATE TABLE wcat_inspec_report (report_seq_no numeric(9,0), insp_seq_no numeric(9,0), ext_seq_no numeric(9,0), table_name varchar(60), column_name varchar(60), attr_name varchar(100), attr_condition char(1), attr_value char(1), attr_comments varchar(8000), created datetime, created_by varchar(20), changed datetime, changed_by varchar(20));

CREATE TABLE wcat_inspec_report_media (media_seq_no numeric(9,0), report_seq_no numeric(9,0), media image, filename varchar(60), filetype varchar(10), geo_x_coor numeric(16,6), geo_y_coor numeric(16,6), geo_altitude numeric(12,6), geo_heading numeric(12,6), geo_accuracy numeric(12,6), geo_timestamp datetime, geo_longitude numeric(12,6), geo_latitude numeric(12,6), merge_field_word char(1), created datetime, created_by varchar(20));

CREATE TABLE wcat_media (media_seq_no numeric(9,0), tf_seq_no numeric(9,0), media image, filename varchar(60), filetype varchar(10), geo_x_coor numeric(16,6), geo_y_coor numeric(16,6), geo_altitude numeric(12,6), geo_heading numeric(12,6), geo_accuracy numeric(12,6), geo_timestamp datetime, geo_longitude numeric(12,6), geo_latitude numeric(12,6), created datetime, created_by varchar(20));

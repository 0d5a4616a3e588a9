-- A farm ("agr") with an inspection (44): livestock, registered and permitted, a slurry tank and a dung heap (their auto records
-- are inserted by the upload), and an evaluation label.
INSERT INTO site_type (site_type_id, sys_type) VALUES ('LAND', 'agr');
INSERT INTO postal_codes (postal_codes_id, postal_codes_name) VALUES ('8300', 'Odder');
INSERT INTO site (site_seq_no, site_type_id, site_name, site_address, postal_codes_id) VALUES (9, 'LAND', 'Bakkegården', 'Bakken 4', '8300');
INSERT INTO ind_industry (ind_seq_no, site_seq_no, main_type, central_company_no, chr_number, payment_address) VALUES (90, 9, 'SVIN', '11223344', '123456', '1');
INSERT INTO ind_inspec_types (inspec_type_id, inspec_type_name, total_insp) VALUES ('LT', 'Landbrugstilsyn', '2');
INSERT INTO ind_inspec_real (insp_seq_no, site_seq_no, inspec_type_id, act_date, participants, terminal_inspec_mode, checked_out_init) VALUES (44, 9, 'LT', '2024-03-07', 'Ole Sørensen', 'std', 'OS');
INSERT INTO ind_control_items (control_item_id, control_item_name, description, systype) VALUES ('ANIMAL1', 'Dyrehold', 'Svarer dyreholdet til tilladelsen?', 'animal');
INSERT INTO ind_control_items (control_item_id, control_item_name, description, systype) VALUES ('STOCON1', 'Beholderkontrol', 'Er beholderen kontrolleret?', 'stocon');
INSERT INTO ind_control_items (control_item_id, control_item_name, description, systype) VALUES ('GENRAL1', 'Generelt', 'Er bedriften ryddelig?', 'genral');
INSERT INTO ind_inspec_report (insp_seq_no, control_item_id, sort_no) VALUES (44, 'ANIMAL1', 1);
INSERT INTO ind_inspec_report (insp_seq_no, control_item_id, sort_no) VALUES (44, 'STOCON1', 2);
INSERT INTO ind_inspec_report (insp_seq_no, control_item_id, sort_no) VALUES (44, 'GENRAL1', 3);
INSERT INTO ind_evaluation_label (label_code, sys_type, label_text, label_description) VALUES ('L01', 'agr', 'Samlet vurdering', 'Bedriftens samlede miljøtilstand');
INSERT INTO agr_stable_system (stable_id, stable_name) VALUES ('FS', 'Fuldspaltegulv');
INSERT INTO std00160 (species, stablesystem, species_name, unit, liquid, solid, ds) VALUES ('SLAGT', 'FS', 'Slagtesvin', 0.0286, 0.4, 0, 0);
INSERT INTO agr_livestock (stock_seq_no, ind_seq_no, species, stablesystem, no_of_animals, time_stable, corr_unit, corr_manure) VALUES (700, 90, 'SLAGT', 'FS', 1200, 100, 1, 1);
INSERT INTO std00023 (storage_type, storage_type_name, solid_liquid) VALUES ('GY', 'Gyllebeholder', 'b');
INSERT INTO std00023 (storage_type, storage_type_name, solid_liquid) VALUES ('MP', 'Møddingsplads', 'p');
INSERT INTO agr_storage_tank (storage_seq_no, ind_seq_no, element_no, storage_type, building_date, volume, not_in_use) VALUES (600, 90, 'B1', 'GY', '2001-05-01', 2000, '0');
INSERT INTO agr_storage_tank (storage_seq_no, ind_seq_no, element_no, storage_type, building_date, total_area, not_in_use) VALUES (601, 90, 'M1', 'MP', '2003-05-01', 120, '0');
INSERT INTO std00160_perm (species, stablesystem, species_name) VALUES ('SLAGT', 'FS', 'Slagtesvin');
INSERT INTO agr_perm_livestock (perm_seq_no, ind_seq_no, species, stablesystem, no_of_animals, time_stable, unit, corr_unit, perm_date) VALUES (710, 90, 'SLAGT', 'FS', 1500, 100, 0.0286, 1, '2020-01-01');

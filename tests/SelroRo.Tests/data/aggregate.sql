-- An industry site ("virk") with an inspection (42) whose checkpoints are of two system types (tank, noise).
INSERT INTO site_type (site_type_id, sys_type) VALUES ('VIRK', 'virk');
INSERT INTO postal_codes (postal_codes_id, postal_codes_name) VALUES ('8000', 'Aarhus C');
INSERT INTO site (site_seq_no, site_type_id, site_name, site_address, postal_codes_id) VALUES (7, 'VIRK', 'Smedens Værksted', 'Søndergade 1', '8000');
INSERT INTO ind_industry (ind_seq_no, site_seq_no, main_type, central_company_no, company_no, telephone, email, payment_address) VALUES (70, 7, 'SMED', '12345678', '1012345678', '86123456', 'smed@example.dk', '1');
INSERT INTO ind_inspec_types (inspec_type_id, inspec_type_name, total_insp) VALUES ('BT', 'Basistilsyn', '1');
INSERT INTO ind_inspec_real (insp_seq_no, site_seq_no, inspec_type_id, act_date, participants, control_note, terminal_inspec_mode, checked_out_init) VALUES (42, 7, 'BT', '2024-03-05', 'Jens Hansen', 'Ejerens note: tank''en er ny', 'std', 'JH');
INSERT INTO ind_control_template (tmpl_id, tmpl_name) VALUES ('T1', 'Værksteder');
INSERT INTO ind_control_template_items (tmpl_id, control_item_id, mt_comment_mandatory, mt_picture_mandatory, mt_audio_mandatory) VALUES ('T1', 'TANK01', '1', '0', '0');
INSERT INTO ind_control_items (control_item_id, control_item_name, description, systype) VALUES ('TANK01', 'Tankens tilstand', 'Er tanken tæt og afmærket?', 'tank');
INSERT INTO ind_control_items (control_item_id, control_item_name, description, systype) VALUES ('NOISE01', 'Støjkilder', 'Overholdes støjgrænserne?', 'noise');
INSERT INTO ind_inspec_report (insp_seq_no, control_item_id, tmpl_id, sort_no) VALUES (42, 'TANK01', 'T1', 1);
INSERT INTO ind_inspec_report (insp_seq_no, control_item_id, tmpl_id, sort_no) VALUES (42, 'NOISE01', 'T1', 2);
INSERT INTO tank_content_types (content_type_id, description) VALUES ('OLIE', 'Fyringsolie');
INSERT INTO tank (tank_seq_no, site_seq_no, tank_id, tank_content_type, volume, established_date, buried, prod_year) VALUES (88, 7, 'T-1', 'OLIE', 1500, '1998-06-01', '0', 1998);
INSERT INTO ind_noise_types (noise_type, noise_type_name) VALUES ('VENT', 'Ventilation');
INSERT INTO ind_noise (ind_seq_no, noise_type, noise_id, level, comments) VALUES (70, 'VENT', 'N1', 55.5, 'Tag-ventilator');

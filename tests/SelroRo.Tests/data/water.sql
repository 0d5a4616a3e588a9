-- A drinking-water site (sys_type "water") with an inspection (43); its auto records are inserted by the upload.
INSERT INTO site_type (site_type_id, sys_type) VALUES ('VV', 'water');
INSERT INTO postal_codes (postal_codes_id, postal_codes_name) VALUES ('8200', 'Aarhus N');
INSERT INTO site (site_seq_no, site_type_id, site_name, site_address, postal_codes_id) VALUES (8, 'VV', 'Skovby Vandværk', 'Åvej 3', '8200');
INSERT INTO ind_inspec_types (inspec_type_id, inspec_type_name, total_insp) VALUES ('VT', 'Vandværkstilsyn', '1');
INSERT INTO ind_inspec_real (insp_seq_no, site_seq_no, inspec_type_id, act_date, participants, terminal_inspec_mode, checked_out_init) VALUES (43, 8, 'VT', '2024-03-06', 'Anne Bak', 'std', 'AB');
INSERT INTO wcat_catchment_plant (cp_seq_no, site_seq_no, central_comp_no, ref_person, phone_no, plant_id_geus) VALUES (80, 8, '87654321', 'Formand Olsen', '86000000', 'G-1');
INSERT INTO wcat_std_comments (std_subject, std_code, std_comments) VALUES ('treat', 'T1', 'Filtrene skal returskylles oftere');
INSERT INTO ind_evaluation_label (label_code, sys_type, label_text, label_description) VALUES ('A01', 'water', 'Samlet vurdering', 'Vandværkets samlede tilstand');

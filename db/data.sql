-- The rows a first start needs. baseurl points at the Teltevik stand-in (stubs/Teltevik) on this machine.
INSERT INTO programsetup (parm, value) VALUES ('databasever', '12.3.0');
INSERT INTO increment (table_name, last_used) VALUES ('SOURCE', 1);
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'baseurl', 'http://#/teltevik', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'teltevikserver', '127.0.0.1:18080', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'token', 'selroro-token', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'protocol', '1', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'multiApprovalEnabled', '0', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'geolocationEnabled', '1', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'fastNavigationEnabled', '0', '0');
INSERT INTO app_settings (app_section, app_key, app_value, encrypted) VALUES ('Teltevik', 'locEditEnabled', '0', '0');

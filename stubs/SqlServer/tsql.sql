-- What PostgreSQL can be given as objects of the T-SQL the service sends (the rest is rewritten
-- by the stand-in). Loaded once into an empty database, before db/schema.sql.

CREATE DOMAIN datetime AS timestamp(3);
CREATE DOMAIN image AS bytea;

-- GETDATE(): local time, as SQL Server gives it.
CREATE FUNCTION getdate() RETURNS timestamp(3) AS $$ SELECT localtimestamp(3) $$ LANGUAGE sql STABLE;

CREATE FUNCTION year(value timestamp) RETURNS integer AS $$ SELECT CAST(extract(year FROM value) AS integer) $$ LANGUAGE sql IMMUTABLE;

-- COL_LENGTH(table, column): the column's length, NULL when it does not exist.
CREATE FUNCTION col_length(table_name text, column_name text) RETURNS integer AS $$
  SELECT CAST(coalesce(c.character_maximum_length, c.numeric_precision, 8) AS integer)
  FROM information_schema.columns c
  WHERE c.table_schema = 'public' AND c.table_name = lower($1) AND c.column_name = lower($2)
$$ LANGUAGE sql STABLE;

-- '+' on text is concatenation; NULL on either side gives NULL, as in T-SQL.
CREATE FUNCTION tsql_concat(a text, b text) RETURNS text AS $$ SELECT a || b $$ LANGUAGE sql IMMUTABLE STRICT;
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);

-- ROUND on floating point values.
CREATE FUNCTION round(value double precision, places integer) RETURNS numeric AS $$ SELECT round(CAST(value AS numeric), places) $$ LANGUAGE sql IMMUTABLE;

-- The host database's procedure: records the given version as the application's current one.
CREATE SCHEMA geokon;
CREATE TABLE geokon.geo_ext_appl_version_current (appl_id varchar(50), version_number varchar(20), current_flag char(1), changed timestamp(3));
CREATE PROCEDURE geokon.up_geo_ext_appl_version_current(appl_id text, version_number text, current_flag text) AS $$
  DELETE FROM geokon.geo_ext_appl_version_current v WHERE v.appl_id = $1;
  INSERT INTO geokon.geo_ext_appl_version_current VALUES ($1, $2, $3, localtimestamp(3));
$$ LANGUAGE sql;

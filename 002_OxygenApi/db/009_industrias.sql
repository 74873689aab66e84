-- Industries and sub-industries for TagsBD (the audience-source form), read from the EF store's tables.
CREATE SCHEMA IF NOT EXISTS cons;

CREATE OR REPLACE FUNCTION cons.prc_get_industrias()
RETURNS TABLE(ID int, NOMBRE text, DESCRIPCION text) AS $$
    SELECT i.id, i.nombre, i.descripcion FROM "mIndustria" i ORDER BY i.id
$$ LANGUAGE sql;

CREATE OR REPLACE FUNCTION cons.prc_get_subindustrias(x_id_industria int)
RETURNS TABLE(ID int, NOMBRE text, INDUSTRIA int) AS $$
    SELECT s.id, s.nombre, s."mIndustriaid" FROM "mSubIndustria" s WHERE s."mIndustriaid" = x_id_industria ORDER BY s.id
$$ LANGUAGE sql;

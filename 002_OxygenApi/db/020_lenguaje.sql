-- Languages the sign-up form lists (TagsBD.Get_Lenguajes -> CONS.PRC_GET_LENGUAJE, cursor X_CURSOR).
CREATE SCHEMA IF NOT EXISTS cons;

CREATE TABLE IF NOT EXISTS lenguaje (
    id_lenguaje   integer PRIMARY KEY,
    desc_lenguaje text NOT NULL,
    abr_leng      text NOT NULL
);

INSERT INTO lenguaje (id_lenguaje, desc_lenguaje, abr_leng) VALUES
    (1, 'Español', 'ES'),
    (2, 'English', 'EN')
ON CONFLICT (id_lenguaje) DO NOTHING;

CREATE OR REPLACE FUNCTION cons.prc_get_lenguaje()
RETURNS TABLE (id_lenguaje integer, desc_lenguaje text, abr_leng text)
LANGUAGE sql STABLE AS $$
    SELECT l.id_lenguaje, l.desc_lenguaje, l.abr_leng FROM lenguaje l ORDER BY l.id_lenguaje;
$$;

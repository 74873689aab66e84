-- TareasBD: proxies, the insert answering with a status row
-- (ID_TIPO, ID_ERROR, DES_ERROR, VALOR); VALOR '1' is one row stored.
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS proxy (
    id serial PRIMARY KEY,
    usuario text,
    pass text,
    address text NOT NULL,
    pais text,
    max_task int,
    tarea_prioridad int
);

CREATE OR REPLACE FUNCTION mant.prc_insert_proxy(x_userproxy text, x_passproxy text, x_addressproxy text,
    x_pais text, x_max_task int, x_tarea_prioridad int)
RETURNS TABLE(id_tipo int, id_error text, des_error text, valor text) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO proxy (usuario, pass, address, pais, max_task, tarea_prioridad)
    VALUES (x_userproxy, x_passproxy, x_addressproxy, x_pais, x_max_task, x_tarea_prioridad);
    RETURN QUERY SELECT 0, '0', 'Proxy insertado'::text, '1';
END
$$;

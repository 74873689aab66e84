-- TareasBD: proxies (J25) and sign-up tasks, each insert answering with a status row
-- (ID_TIPO, ID_ERROR, DES_ERROR, VALOR); VALOR '1' is one row stored.
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS proxy (
    id serial PRIMARY KEY,
    usuario text,
    pass text,
    address text NOT NULL,
    pais text,
    max_task int,
    tarea_prioridad int,
    UNIQUE (address, usuario)
);

CREATE OR REPLACE FUNCTION mant.prc_insert_proxy(x_userproxy text, x_passproxy text, x_addressproxy text,
    x_pais text, x_max_task int, x_tarea_prioridad int)
RETURNS TABLE(id_tipo int, id_error text, des_error text, valor text) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO proxy (usuario, pass, address, pais, max_task, tarea_prioridad)
    VALUES (x_userproxy, x_passproxy, x_addressproxy, x_pais, x_max_task, x_tarea_prioridad)
    ON CONFLICT (address, usuario) DO NOTHING;
    IF FOUND THEN
        RETURN QUERY SELECT 0, '0', 'Proxy insertado'::text, '1';
    ELSE
        RETURN QUERY SELECT 1, '1', 'El proxy ya existe'::text, '0';
    END IF;
END
$$;

CREATE TABLE IF NOT EXISTS tarea_login (
    id serial PRIMARY KEY,
    usuario text,
    pass text,
    pais text,
    ciudad text,
    subscripcion int,
    free_trial int,
    nombre text,
    primer_apellido text,
    segundo_apellido text,
    numero_telefono text,
    cod_audiencia text,
    id_lenguaje int
);

CREATE OR REPLACE FUNCTION mant.prc_insert_tarea_login(x_usuario text, x_pass text, x_pais text, x_ciudad text,
    x_subscripcion int, x_freetrial int, x_nombre text, x_primer_apellido text, x_segundo_apellido text,
    x_numero_telefono text, x_cod_audiencia text, x_lenguaje int)
RETURNS TABLE(id_tipo int, id_error text, des_error text, valor text) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO tarea_login (usuario, pass, pais, ciudad, subscripcion, free_trial, nombre, primer_apellido,
        segundo_apellido, numero_telefono, cod_audiencia, id_lenguaje)
    VALUES (x_usuario, x_pass, x_pais, x_ciudad, x_subscripcion, x_freetrial, x_nombre, x_primer_apellido,
        x_segundo_apellido, x_numero_telefono, x_cod_audiencia, x_lenguaje);
    RETURN QUERY SELECT 0, '0', 'Tarea insertada'::text, '1';
END
$$;

-- Engagement tasks (EngagementBD): one row per task, for the client PK (its Instagram id), with
-- the Instagram ids of the fans to engage (USUARIOS, comma-separated), its speed, its on/off flag
-- (FLG_ACT, 1 on), its state flag (FLG_EST) and its result. USUARIO and PASS (the task's Instagram
-- login) are sent by no call here, so the read returns them empty.
CREATE SCHEMA IF NOT EXISTS cons;
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS tarea_engagement (
    id_engagement serial PRIMARY KEY,
    pk text NOT NULL,
    usuarios text,
    velocidad int,
    flg_act int NOT NULL DEFAULT 1,
    flg_est int NOT NULL DEFAULT 1,
    resultado text
);

-- PRC_ENGAGEMENT_INSERT: a new task, switched on; VALOR is its id (the id_engagement of later updates).
CREATE OR REPLACE FUNCTION mant.prc_engagement_insert(x_usuarios text, x_pk_login text, x_velocidad int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    nuevo int;
BEGIN
    INSERT INTO tarea_engagement (pk, usuarios, velocidad)
    VALUES (x_pk_login, x_usuarios, x_velocidad)
    RETURNING id_engagement INTO nuevo;
    RETURN QUERY SELECT 0, '0'::text, 'Tarea de engagement insertada'::text, nuevo::text;
END
$$;

-- PRC_ENGAGEMENT_UPDATE: the task's speed, state flag, result and fan list.
CREATE OR REPLACE FUNCTION mant.prc_engagement_update(x_id_engagement text, x_velocidad int, x_flg_est int,
    x_resultado text, x_usuarios text)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_engagement SET velocidad = x_velocidad, flg_est = x_flg_est, resultado = x_resultado, usuarios = x_usuarios
    WHERE id_engagement = x_id_engagement::int;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe la tarea de engagement: ' || coalesce(x_id_engagement, ''), 'Tarea de engagement actualizada');
END
$$;

-- PRC_ACT_DESCT_ENG: turns the client's engagement task on (1) or off (0).
CREATE OR REPLACE FUNCTION mant.prc_act_desct_eng(x_id_client text, x_flg_act int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_engagement SET flg_act = x_flg_act WHERE pk = x_id_client;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe tarea de engagement para el cliente: ' || coalesce(x_id_client, ''), 'Tarea de engagement actualizada');
END
$$;

-- PRC_GET_ENGAGEMENT_BY_CID: the client's latest engagement task, its fans in FOLLOWERS and its
-- on/off flag in FLG_ENG.
CREATE OR REPLACE FUNCTION cons.prc_get_engagement_by_cid(x_id_client text)
RETURNS TABLE(ID_ENGAGEMENT int, VELOCIDAD int, FOLLOWERS text, PK text, USUARIO text, PASS text, FLG_ENG int)
LANGUAGE sql STABLE AS $$
    SELECT t.id_engagement, t.velocidad, t.usuarios, t.pk, NULL::text, NULL::text, t.flg_act
    FROM tarea_engagement t WHERE t.pk = x_id_client
    ORDER BY t.id_engagement DESC LIMIT 1
$$;

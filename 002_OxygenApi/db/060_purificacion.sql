-- Purification tasks (PurificacionBd): one row per task, for the client PK_MLOGIN (its Instagram
-- id), with the Instagram ids of the fans to purify (USUARIOS, comma-separated), its aggressiveness,
-- its on/off flag (FLG_ACT, 1 on) and its state flag (FLG_EST). USUARIO and PASS (the task's
-- Instagram login) are sent by no call here, so the reads return them empty.
CREATE SCHEMA IF NOT EXISTS cons;
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS tarea_purificacion (
    id_purificador serial PRIMARY KEY,
    pk_mlogin text NOT NULL,
    usuarios text,
    agresividad int,
    flg_act int NOT NULL DEFAULT 1,
    flg_est int NOT NULL DEFAULT 1
);

-- PRC_PURIFICADOR_INSERTAR: a new task, switched on; VALOR is its id (the id_purificador of later updates).
CREATE OR REPLACE FUNCTION mant.prc_purificador_insertar(x_usuarios text, x_pk_login text, x_agresividad int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    nuevo int;
BEGIN
    INSERT INTO tarea_purificacion (pk_mlogin, usuarios, agresividad)
    VALUES (x_pk_login, x_usuarios, x_agresividad)
    RETURNING id_purificador INTO nuevo;
    RETURN QUERY SELECT 0, '0'::text, 'Tarea de purificacion insertada'::text, nuevo::text;
END
$$;

-- PRC_UPDATE_PURIFICACION: the task's fan list and state flag.
CREATE OR REPLACE FUNCTION mant.prc_update_purificacion(x_usuarios text, x_id_purificacion text, x_flg_est int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_purificacion SET usuarios = x_usuarios, flg_est = x_flg_est
    WHERE id_purificador = x_id_purificacion::int;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe la tarea de purificacion: ' || coalesce(x_id_purificacion, ''), 'Tarea de purificacion actualizada');
END
$$;

-- PRC_ACT_DESCT_PUR: turns the client's purification task on (1) or off (0).
CREATE OR REPLACE FUNCTION mant.prc_act_desct_pur(x_id_client text, x_flg_act int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_purificacion SET flg_act = x_flg_act WHERE pk_mlogin = x_id_client;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe tarea de purificacion para el cliente: ' || coalesce(x_id_client, ''), 'Tarea de purificacion actualizada');
END
$$;

-- PRC_GET_EXPANCION_BY_CID, as PurificacionBd.Get_tarea_purificacionByClientId calls it (its only
-- caller; ActivarTareaPurificacion reads whether the client's purification task is on): the client's
-- latest purification task, its on/off flag in FLG_EXP.
CREATE OR REPLACE FUNCTION cons.prc_get_expancion_by_cid(x_id_client text)
RETURNS TABLE(ID_PURIFICADOR int, AGRESIVIDAD int, USUARIOS text, PK text, USUARIO text, PASS text, FLG_EXP int)
LANGUAGE sql STABLE AS $$
    SELECT t.id_purificador, t.agresividad, t.usuarios, t.pk_mlogin, NULL::text, NULL::text, t.flg_act
    FROM tarea_purificacion t WHERE t.pk_mlogin = x_id_client
    ORDER BY t.id_purificador DESC LIMIT 1
$$;

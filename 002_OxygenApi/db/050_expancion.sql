-- Expansion tasks (ExpancionBd): one row per client (PK, the client's Instagram id) with its on/off flag.
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS tarea_expancion (
    id_expancion serial PRIMARY KEY,
    pk text NOT NULL,
    usuarios text,
    velocidad int,
    flg_act int NOT NULL DEFAULT 1
);

-- PRC_ACT_DESCT_EXP: turns the client's expansion task on (1) or off (0).
CREATE OR REPLACE FUNCTION mant.prc_act_desct_exp(x_id_client text, x_flg_act int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_expancion SET flg_act = x_flg_act WHERE pk = x_id_client;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe tarea de expancion para el cliente: ' || coalesce(x_id_client, ''), 'Tarea de expancion actualizada');
END
$$;

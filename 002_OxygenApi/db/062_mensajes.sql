-- Mass-message tasks (MasSendingBD): one row per client (PK, its Instagram id) with its on/off
-- flag. Nothing in the program creates them; DesacTivarMensajesMass switches them off.
CREATE SCHEMA IF NOT EXISTS mant;

CREATE TABLE IF NOT EXISTS tarea_mensaje_mas (
    id_mensaje_mas serial PRIMARY KEY,
    pk text NOT NULL,
    flg_act int NOT NULL DEFAULT 1
);

-- PRC_ACT_DESCT_MAS: turns the client's mass-message task on (1) or off (0).
CREATE OR REPLACE FUNCTION mant.prc_act_desct_mas(x_id_client text, x_flg_act int)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE plpgsql AS $$
DECLARE
    n int;
BEGIN
    UPDATE tarea_mensaje_mas SET flg_act = x_flg_act WHERE pk = x_id_client;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT * FROM estado_actualizacion(n, 'No existe tarea de mensajes masivos para el cliente: ' || coalesce(x_id_client, ''), 'Tarea de mensajes masivos actualizada');
END
$$;

-- Screen texts: VistaBusquedaUserBd reads, for each screen of the mobile app, its elements
-- (PRC_GET_VTA_*: NAME_ELEMENTO, DESC_ELEMENTO) and its texts (PRC_GET_TXT_*: NAME_TEXTO, DESC_TEXTO)
-- in the language X_LANGUAJE. Rows are kept per screen (the name of its VistaController action
-- without Get_VTA_, upper case: 'PERFIL' for api/Vista/Get_VTA_Perfil) and language. No data shipped.
CREATE SCHEMA IF NOT EXISTS cons;

CREATE TABLE IF NOT EXISTS vista_elemento (
    id serial PRIMARY KEY,
    pantalla text NOT NULL,
    id_lenguaje int NOT NULL,
    name_elemento text,
    desc_elemento text
);

CREATE TABLE IF NOT EXISTS vista_texto (
    id serial PRIMARY KEY,
    pantalla text NOT NULL,
    id_lenguaje int NOT NULL,
    name_texto text,
    desc_texto text
);

-- One routine per procedure the code calls, each reading its own screen's rows.
DO $$
DECLARE
    r text[];
BEGIN
    FOREACH r SLICE 1 IN ARRAY ARRAY[
        ['prc_get_vta_comunidad_perfil', 'COMUNIDAD_PERFIL'],
        ['prc_get_vta_error_pago', 'ERROR_EN_PAGO'],
        ['prc_get_vta_procesando_pago', 'PROCESANDO_PAGO'],
        ['prc_get_vta_metodo_pago_cuba', 'SUBSCRIPCION_PAGO_CUBA'],
        ['prc_get_vta_metodo_pago_mundo', 'SUBSCRIPCION_PAGO_MUNDO'],
        ['prc_get_vta_subscripcion', 'SUBSCRIPCION'],
        ['prc_get_vta_lista_videos', 'LISTA_VIDEOS'],
        ['prc_get_vta_videos', 'VIDEOS'],
        ['prc_get_vta_analisis_culminado', 'ANALISIS_CULMINADO'],
        ['prc_get_vta_opciones_subsc', 'OPCIONES_DE_SUBSCRIPCION'],
        ['prc_get_vta_industria_prof', 'INDUSTRIA_PROFESION'],
        ['prc_get_vta_perfil', 'PERFIL'],
        ['prc_get_vta_user_instagram', 'LOGIN_USUARIO_INSTAGRAM'],
        ['prc_get_vta_oxygen', 'OXYGEN'],
        ['prc_get_vta_confirmar_cuenta', 'CONFIRMAR_CUENTA'],
        ['prc_get_vta_codigo_verif_inst', 'CODIGO_VERIFICACION_INSTAGRAM'],
        ['prc_get_vta_codigo_verif_movil', 'CODIGO_VERIFICACION_MOVIL'],
        ['prc_get_vta_conect_inst_passwd', 'CONECTAR_INSTAGRAM_PASSWORD'],
        ['prc_get_vta_verificar_session', 'VERIFICAR_SESSION'],
        ['prc_get_vta_purificacion', 'PURIFICACION'],
        ['prc_get_vta_expancion', 'EXPANCION'],
        ['prc_get_vta_potenciador', 'POTENCIADOR'],
        ['prc_get_vta_inicio', 'INICIO'],
        ['prc_get_vta_empecemos', 'EMPECEMOS'],
        ['prc_get_vta_ingresar_inf', 'INGRESAR_INFORMACION'],
        ['prc_get_vta_metodo_pago_ok', 'METODO_PAGO_OK'],
        ['prc_get_vta_cambio_metodo_pago', 'CAMBIO_METODO_PAGO'],
        ['prc_get_vta_cambio_mi_instag', 'CAMBIAR_MI_INSTAGRAM'],
        ['prc_get_vta_datos_contacto', 'DATOS_CONTACTO'],
        ['prc_get_vta_config_funciona', 'CONFIGURAR_FUNCIONALIDADES'],
        ['prc_get_vta_config_industria', 'CONFIGURAR_INDUSTRIA'],
        ['prc_get_vta_desacti_subscrip', 'DESACTIVAR_SUBSCRIPCION'],
        ['prc_get_vta_desact_subscrip_ok', 'DESACTIVAR_SUBSCRIPCION_OK'],
        ['prc_get_vta_deshabilitar_pago', 'DESHABILITAR_PAGO'],
        ['prc_get_vta_historial_pago', 'HISTORIAL_PAGO'],
        ['prc_get_vta_subscrip_activa', 'SUBSCRIPCION_ACTIVA'],
        ['prc_get_vta_configuracion', 'CONFIGURACION'],
        ['prc_get_vta_subscrip_caducada', 'SUBSCRIPCION_CADUCADA'],
        ['prc_get_vta_subscrip_pagada', 'SUBSCRIPCION_PAGADA'],
        ['prc_get_vta_instagram_inactiva', 'CUENTA_INSTAGRAM_INACTIVA'],
        ['prc_get_vta_eliminar_cuenta', 'ELIMINAR_CUENTA'],
        ['prc_get_vta_del_cuenta_motivo', 'ELIMINAR_CUENTA_MOTIVO'],
        ['prc_get_vta_pago_fallado', 'PAGO_FALLADO'],
        ['prc_get_vta_pagar_subscripcion', 'PAGAR_SUBSCRIPCION'],
        ['prc_get_vta_updte_passwd', 'INGRESAR_PASSWD_INSTAGRAM'],
        ['prc_get_vta_evolucion_fans', 'EVOLUCION_FANS'],
        ['prc_get_vta_evolucion_empatia', 'EVOLUCION_EMPATIA'],
        ['prc_get_vta_interacciones_fans', 'INTERACCION_FANS'],
        ['prc_get_vta_engagement', 'ENGAGEMENTS'],
        ['prc_get_vta_interaccion_users', 'INTERACCION_USUARIOS'],
        ['prc_get_vta_origen', 'ORIGEN'],
        ['prc_get_vta_servicios_stop', 'SERVICIOS_DETENIDOS'],
        ['prc_get_vta_login', 'LOGIN'],
        ['prc_get_vta_detalles_campana', 'DETALLES_CAMPANA'],
        ['prc_get_vta_add_campana_sms', 'ADD_CAMAPANA_SMS'],
        ['prc_get_vta_campana_sms_nuevo', 'CAMPANA_SMS_NUEVO'],
        ['prc_get_vta_campana_fecha_i', 'CAMPANA_FECHA_INICIO'],
        ['prc_get_vta_campana_fecha_f', 'CAMPANA_FECHA_FINAL'],
        ['prc_get_vta_confirmar_campana', 'CONFIRMAR_CAMPANA_SMS'],
        ['prc_get_vta_sms_no_aprobado', 'CAMPANA_SMS_NO_APROBADO'],
        ['prc_get_vta_eliminar_campana', 'ELIMINAR_CAMPANA'],
        ['prc_get_vta_rev_sms_campana', 'CAMPANA_REVISAR_SMS'],
        ['prc_get_vta_noticifaciones', 'NOTIFICACIONES'],
        ['prc_get_vta_confirm_perfil', 'CONFIRMACION_PERFIL'],
        ['prc_get_vta_datos_cliente', 'DATOS_CLIENTE'],
        ['prc_get_vta_pago_confirmado', 'PAGO_CONFIRMADO'],
        ['prc_get_vta_reporte_ok', 'REPORTE_OK'],
        ['prc_get_vta_texto_reporte', 'TEXTO_REPORTE'],
        ['prc_get_vta_usuario_no_existe', 'USUARIO_NO_EXISTE'],
        ['prc_get_vta_passwd_incorrecto', 'PASSWORD_INCORRECTO']]
    LOOP
        EXECUTE format(
            'CREATE OR REPLACE FUNCTION cons.%I(x_languaje int)
             RETURNS TABLE(name_elemento text, desc_elemento text) LANGUAGE sql STABLE AS
             $f$ SELECT e.name_elemento, e.desc_elemento FROM vista_elemento e
                 WHERE e.pantalla = %L AND e.id_lenguaje = x_languaje ORDER BY e.id $f$', r[1], r[2]);
    END LOOP;

    FOREACH r SLICE 1 IN ARRAY ARRAY[
        ['prc_txt_comunidad_perfil', 'COMUNIDAD_PERFIL'],
        ['prc_get_txt_error_pago', 'ERROR_EN_PAGO'],
        ['prc_get_txt_procesando_pago', 'PROCESANDO_PAGO'],
        ['prc_get_txt_metodo_pago_cuba', 'SUBSCRIPCION_PAGO_CUBA'],
        ['prc_get_txt_metodo_pago_mundo', 'SUBSCRIPCION_PAGO_MUNDO'],
        ['prc_get_txt_subscripcion', 'SUBSCRIPCION'],
        ['prc_get_txt_lista_videos', 'LISTA_VIDEOS'],
        ['prc_get_txt_videos', 'VIDEOS'],
        ['prc_get_txt_analisis_culminado', 'ANALISIS_CULMINADO'],
        ['prc_get_txt_opciones_subsc', 'OPCIONES_DE_SUBSCRIPCION'],
        ['prc_get_txt_industria_prof', 'INDUSTRIA_PROFESION'],
        ['prc_get_txt_perfil', 'PERFIL'],
        ['prc_get_txt_user_instagram', 'LOGIN_USUARIO_INSTAGRAM'],
        ['prc_get_txt_oxygen', 'OXYGEN'],
        ['prc_get_txt_confirmar_cuenta', 'CONFIRMAR_CUENTA'],
        ['prc_get_txt_codigo_verif_inst', 'CODIGO_VERIFICACION_INSTAGRAM'],
        ['prc_get_txt_codigo_verif_movil', 'CODIGO_VERIFICACION_MOVIL'],
        ['prc_get_txt_conectar_cuenta', 'CONECTAR_INSTAGRAM_PASSWORD'],
        ['prc_get_txt_verificar_session', 'VERIFICAR_SESSION'],
        ['prc_get_txt_purificacion', 'PURIFICACION'],
        ['prc_get_txt_expancion', 'EXPANCION'],
        ['prc_get_txt_potenciador', 'POTENCIADOR'],
        ['prc_get_txt_inicio', 'INICIO'],
        ['prc_get_txt_empecemos', 'EMPECEMOS'],
        ['prc_get_txt_ingresar_inf', 'INGRESAR_INFORMACION'],
        ['prc_get_txt_metodo_pago_ok', 'METODO_PAGO_OK'],
        ['prc_get_txt_cambio_metodo_pago', 'CAMBIO_METODO_PAGO'],
        ['prc_get_txt_cambio_mi_instag', 'CAMBIAR_MI_INSTAGRAM'],
        ['prc_get_txt_datos_contacto', 'DATOS_CONTACTO'],
        ['prc_get_txt_config_funciona', 'CONFIGURAR_FUNCIONALIDADES'],
        ['prc_get_txt_config_industria', 'CONFIGURAR_INDUSTRIA'],
        ['prc_get_txt_desacti_subscrip', 'DESACTIVAR_SUBSCRIPCION'],
        ['prc_get_txt_desact_subscrip_ok', 'DESACTIVAR_SUBSCRIPCION_OK'],
        ['prc_get_txt_deshabilitar_pago', 'DESHABILITAR_PAGO'],
        ['prc_get_txt_historial_pago', 'HISTORIAL_PAGO'],
        ['prc_get_txt_subscrip_activa', 'SUBSCRIPCION_ACTIVA'],
        ['prc_get_txt_configuracion', 'CONFIGURACION'],
        ['prc_get_txt_subscrip_caducada', 'SUBSCRIPCION_CADUCADA'],
        ['prc_get_txt_subscrip_pagada', 'SUBSCRIPCION_PAGADA'],
        ['prc_get_txt_instagram_inactiva', 'CUENTA_INSTAGRAM_INACTIVA'],
        ['prc_get_txt_eliminar_cuenta', 'ELIMINAR_CUENTA'],
        ['prc_get_txt_del_cuenta_motivo', 'ELIMINAR_CUENTA_MOTIVO'],
        ['prc_get_txt_pago_fallado', 'PAGO_FALLADO'],
        ['prc_get_txt_pagar_subscripcion', 'PAGAR_SUBSCRIPCION'],
        ['prc_get_txt_updte_passwd', 'INGRESAR_PASSWD_INSTAGRAM'],
        ['prc_get_txt_evolucion_fans', 'EVOLUCION_FANS'],
        ['prc_get_txt_evolucion_empatia', 'EVOLUCION_EMPATIA'],
        ['prc_get_txt_interacciones_fans', 'INTERACCION_FANS'],
        ['prc_get_txt_engagement', 'ENGAGEMENTS'],
        ['prc_get_txt_interaccion_users', 'INTERACCION_USUARIOS'],
        ['prc_get_txt_origen', 'ORIGEN'],
        ['prc_get_txt_servicios_stop', 'SERVICIOS_DETENIDOS'],
        ['prc_get_txt_login', 'LOGIN'],
        ['prc_get_txt_detalles_campana', 'DETALLES_CAMPANA'],
        ['prc_get_txt_add_campana_sms', 'ADD_CAMAPANA_SMS'],
        ['prc_get_txt_campana_sms_nuevo', 'CAMPANA_SMS_NUEVO'],
        ['prc_get_txt_campana_fecha_i', 'CAMPANA_FECHA_INICIO'],
        ['prc_get_txt_campana_fecha_f', 'CAMPANA_FECHA_FINAL'],
        ['prc_get_txt_confirmar_campana', 'CONFIRMAR_CAMPANA_SMS'],
        ['prc_get_txt_sms_no_aprobado', 'CAMPANA_SMS_NO_APROBADO'],
        ['prc_get_txt_eliminar_campana', 'ELIMINAR_CAMPANA'],
        ['prc_get_txt_rev_sms_campana', 'CAMPANA_REVISAR_SMS'],
        ['prc_get_txt_notificaciones', 'NOTIFICACIONES'],
        ['prc_get_txt_confirm_perfil', 'CONFIRMACION_PERFIL'],
        ['prc_get_txt_datos_cliente', 'DATOS_CLIENTE'],
        ['prc_get_txt_pago_confirmado', 'PAGO_CONFIRMADO'],
        ['prc_get_txt_reporte_ok', 'REPORTE_OK'],
        ['prc_get_txt_texto_reporte', 'TEXTO_REPORTE'],
        ['prc_get_txt_usuario_no_existe', 'USUARIO_NO_EXISTE'],
        ['prc_get_txt_passwd_incorrecto', 'PASSWORD_INCORRECTO']]
    LOOP
        EXECUTE format(
            'CREATE OR REPLACE FUNCTION cons.%I(x_languaje int)
             RETURNS TABLE(name_texto text, desc_texto text) LANGUAGE sql STABLE AS
             $f$ SELECT t.name_texto, t.desc_texto FROM vista_texto t
                 WHERE t.pantalla = %L AND t.id_lenguaje = x_languaje ORDER BY t.id $f$', r[1], r[2]);
    END LOOP;
END
$$;

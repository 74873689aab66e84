-- The status row of a task routine that updated n rows: error '1' with the message for no task when
-- none was updated, else error '0' with the message for an update and the count in VALOR.
CREATE OR REPLACE FUNCTION public.estado_actualizacion(n int, sin_tarea text, actualizada text)
RETURNS TABLE(ID_TIPO int, ID_ERROR text, DES_ERROR text, VALOR text)
LANGUAGE sql IMMUTABLE AS $$
    SELECT 1, '1', sin_tarea, '0' WHERE n = 0
    UNION ALL
    SELECT 0, '0', actualizada, n::text WHERE n <> 0
$$;

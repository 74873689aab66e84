/*
 * Runs an Oracle stored procedure and turns the rows of one of its output ref cursors into a list.
 * ExecuteToList, ExecuteToEntity and ExecuteToEntityMant build the PAQUETE.PROCEDIMIENTO name from
 * a package enum value, and all of them go through Ejecutar, which opens a new connection for each
 * call.
 */
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using OxygenApi.ApiDb;
using OxygenApi.Utiles;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// Runs the stored procedure PAQUETE.PROCEDIMIENTO with the given parameters and maps each row of
/// the ref cursor named by the output parameter through the RowMapper.
/// </summary>
internal static class OracleDatabaseHelper
{
    public delegate T RowMapper<T>(OracleDataReader oracleDataReader);

    public static List<T> ExecuteToList<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper, TipoPaquete paquete)
    {
        return Ejecutar(paquete.ToString(), procedimiento, parametros, cursor, r => mapper(r), false);
    }

    /// <summary>
    /// The first row of the cursor, or the default of T when it has none.
    /// </summary>
    public static T ExecuteToEntity<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper, TipoPaquete paquete)
    {
        List<T> lista = Ejecutar(paquete.ToString(), procedimiento, parametros, cursor, r => mapper(r), true);
        // When the cursor has no rows, this returns null for a reference type T.
        return lista.Count > 0 ? lista[0] : default(T);
    }

    public static T ExecuteToEntityMant<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper)
    {
        return ExecuteToEntity(procedimiento, parametros, cursor, mapper, TipoPaquete.MANT);
    }

    internal static List<T> Ejecutar<T>(string paquete, string procedimiento, List<OracleParameter> parametros, string cursor, System.Func<OracleDataReader, T> mapper, bool soloPrimera)
    {
        List<T> lista = new List<T>();
        using (OracleConnection conexion = new OracleConnection(UtilBD.GetKeyAppsettingsjson("ConnectionStrings:DefaultConnection")))
        using (OracleCommand comando = new OracleCommand(paquete + "." + procedimiento, conexion))
        {
            comando.CommandType = CommandType.StoredProcedure;
            comando.Parameters.AddRange(parametros);
            conexion.Open();
            // The procedure must run before the cursor is read, because the ref cursor parameter
            // only gets its value after execution.
            comando.ExecuteNonQuery();
            // The cursor argument must name an output RefCursor parameter in parametros. Otherwise
            // the lookup or the cast throws.
            using (OracleDataReader reader = ((OracleRefCursor)comando.Parameters[cursor].Value).GetDataReader())
            {
                while (reader.Read())
                {
                    lista.Add(mapper(reader));
                    // With soloPrimera, the loop stops after mapping one row, so the list holds
                    // zero or one item.
                    if (soloPrimera) break;
                }
            }
        }
        return lista;
    }
}

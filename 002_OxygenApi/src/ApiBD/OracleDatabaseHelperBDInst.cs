using Oracle.ManagedDataAccess.Client;
using System.Collections.Generic;

namespace OxygenApi.ApiBD
{
    /// <summary>
    /// OracleDatabaseHelper for the classes that name their package with TipoPaqueteinst.
    /// </summary>
    internal static class OracleDatabaseHelperBDInst
    {
        public delegate T RowMapper<T>(OracleDataReader oracleDataReader);

        public static List<T> ExecuteToList<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper, TipoPaqueteinst paquete)
        {
            return OracleDatabaseHelper.Ejecutar(paquete.ToString(), procedimiento, parametros, cursor, r => mapper(r), false);
        }

        /// <summary>
        /// The first row of the cursor, or the default of T when it has none.
        /// </summary>
        public static T ExecuteToEntity<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper, TipoPaqueteinst paquete)
        {
            List<T> lista = OracleDatabaseHelper.Ejecutar(paquete.ToString(), procedimiento, parametros, cursor, r => mapper(r), true);
            return lista.Count > 0 ? lista[0] : default(T);
        }

        public static T ExecuteToEntityMant<T>(string procedimiento, List<OracleParameter> parametros, string cursor, RowMapper<T> mapper)
        {
            return ExecuteToEntity(procedimiento, parametros, cursor, mapper, TipoPaqueteinst.MANT);
        }
    }
}

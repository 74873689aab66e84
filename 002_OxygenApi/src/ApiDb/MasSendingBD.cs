/*
 * Runs the Oracle procedure PRC_ACT_DESCT_MAS for one client and flag, and turns the row it
 * returns into an mResultadoBd. The input values, the X_ERROR cursor parameter, the row mapper and
 * the procedure name all go together to OracleDatabaseHelperBDInst.ExecuteToEntityMant, which
 * makes the call.
 */
using OxygenApi.ApiBD;
using OxygenApi.Models;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;

namespace OxygenApi.ApiDb
{
    /// <summary>
    /// Data access for mass-message tasks, built like EngagementBD.
    /// </summary>
    public class MasSendingBD
    {
        /// <summary>
        /// Switches mass messages for a whole client: X_ID_CLIENT takes PK, X_FLG_ACT the flag.
        /// </summary>
        public mResultadoBd ActDesctMensajeMas(mMasSending mensajes)
        {
            // Parameter names must match the procedure's own. X_ERROR is an output ref cursor, so
            // the outcome comes back as rows and not as scalar output values.
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_ID_CLIENT",OracleDbType.Varchar2, mensajes.PK, ParameterDirection.Input),
                new OracleParameter("X_FLG_ACT", OracleDbType.Int32, mensajes.FLG_Act, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> _mapper = delegate (OracleDataReader oracleDataReader)
            {
                mResultadoBd Resultado = new mResultadoBd();

                // GetOrdinal throws when the cursor lacks a column, so all four columns must be
                // present. A null value leaves that field at its default.
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO")))
                {
                    Resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]);
                }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR")))
                {
                    Resultado.ID_ERROR = (oracleDataReader["ID_ERROR"]).ToString();
                }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR")))
                {
                    Resultado.DES_ERROR = (oracleDataReader["DES_ERROR"]).ToString();
                }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR")))
                {
                    Resultado.VALOR = (oracleDataReader["VALOR"]).ToString();
                }
                return Resultado;
            };

            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_ACT_DESCT_MAS", parameters, "X_ERROR", _mapper);
        }
    }
}

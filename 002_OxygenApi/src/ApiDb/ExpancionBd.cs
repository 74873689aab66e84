/*
 * Calls Oracle stored procedures for expansion tasks through OracleDatabaseHelperBDInst, in the
 * same shape as the engagement data access code. Insert, update and activate/deactivate send
 * mExpancion values as inputs and map the status row from the X_ERROR ref cursor into an
 * mResultadoBd. Two reads use X_CURSOR. One builds an mExpancion and parses its comma-separated
 * USUARIOS text into ids; the other returns the audience code string for a client. Each method
 * builds its parameters and a RowMapper delegate on every call, and the class holds no state.
 */
using OxygenApi.ApiBD;
using OxygenApi.Models;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace OxygenApi.ApiDb
{
    /// <summary>
    /// Has no fields, so nothing is shared between calls.
    /// </summary>
    public class ExpancionBd
    {
        /// <summary>
        /// Sends UserList, PK and speed to PRC_INSERTAR_EXPANCION using the same parameter names as
        /// the engagement insert; only the procedure differs.
        /// </summary>
        public mResultadoBd insertarTareasExpancion(mExpancion expancion)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_USUARIOS",OracleDbType.Varchar2, expancion.UserList, ParameterDirection.Input),
                new OracleParameter("X_PK_LOGIN", OracleDbType.Varchar2, expancion.PK, ParameterDirection.Input),
                new OracleParameter("X_VELOCIDAD", OracleDbType.Int32, expancion.velocidad, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            // GetOrdinal throws if a column is missing from the cursor, so PRC_INSERTAR_EXPANCION
            // must return ID_TIPO, ID_ERROR, DES_ERROR and VALOR even when they are null; a null
            // column leaves the matching property at its default.
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> _mapper = delegate (OracleDataReader oracleDataReader)
            {
                mResultadoBd Resultado = new mResultadoBd();

                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO")))
                {
                    // Convert.ToInt32 throws OverflowException for a number outside the Int32
                    // range, for example 3000000000.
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
             
            // Write procedures use ExecuteToEntityMant, which is given no TipoPaqueteinst value,
            // unlike the reads below.
            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_INSERTAR_EXPANCION", parameters, "X_ERROR", _mapper);
        }

        /// <summary>
        /// Sends the expansion id, result code, result description and user list to
        /// PRC_UPDATE_EXPANCION; unlike the engagement update, it carries no speed or state flag.
        /// </summary>
        public mResultadoBd UpdateTareasExpancion(mExpancion expancion)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_ID_EXPANCION",OracleDbType.Varchar2, expancion.id_expancion, ParameterDirection.Input),
                new OracleParameter("X_RESULTADO", OracleDbType.Varchar2, expancion.resultado, ParameterDirection.Input),
                new OracleParameter("X_DESC_RESULT", OracleDbType.Varchar2, expancion.desc_resultado, ParameterDirection.Input),
                new OracleParameter("X_USUARIOS", OracleDbType.Varchar2, expancion.UserList, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            // This is the same status-row mapping as in the insert, so any change to the status
            // columns has to be repeated in each of these mappers.
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> _mapper = delegate (OracleDataReader oracleDataReader)
            {
                mResultadoBd Resultado = new mResultadoBd();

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

            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_UPDATE_EXPANCION", parameters, "X_ERROR", _mapper);
        }

        /// <summary>
        /// Turns expansion on or off for a client: PK goes out as X_ID_CLIENT and flg_act as
        /// X_FLG_ACT to PRC_ACT_DESCT_EXP.
        /// </summary>
        public mResultadoBd ActDesctExpancion(mExpancion expancion)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_ID_CLIENT",OracleDbType.Varchar2, expancion.PK, ParameterDirection.Input),
                new OracleParameter("X_FLG_ACT", OracleDbType.Int32, expancion.flg_act, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> _mapper = delegate (OracleDataReader oracleDataReader)
            {
                mResultadoBd Resultado = new mResultadoBd();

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

            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_ACT_DESCT_EXP", parameters, "X_ERROR", _mapper);
        }

        
        /// <summary>
        /// Reads the expansion task for a client id from PRC_GET_EXPANCION_BY_CID; any failure
        /// reaches the caller as a plain Exception that holds only the original message.
        /// </summary>
        public mExpancion Get_tarea_expancionByClientId(string id)
        {
            try
            {
                // Starts empty, so a null USUARIOS column yields an empty id list.
                string usuarios = string.Empty;

                List<OracleParameter> parameters = new List<OracleParameter>()
                {
                     new OracleParameter("X_ID_CLIENT", OracleDbType.Varchar2, id, ParameterDirection.Input),
                     new OracleParameter("X_CURSOR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
                };
                OracleDatabaseHelperBDInst.RowMapper<mExpancion> _mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mExpancion tarea = new mExpancion();
                    // The list is created before the columns are read, so the result always has a
                    // non-null ListUser.
                    tarea.ListUser = new List<long>();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_METHODLIKE")))
                    {
                        // The id for id_expancion is read from the ID_METHODLIKE column.
                        tarea.id_expancion = Convert.ToInt32(oracleDataReader["ID_METHODLIKE"]);
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VELOCIDAD")))
                    {
                        tarea.velocidad = Convert.ToInt32(oracleDataReader["VELOCIDAD"]);
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIOS")))
                    {
                        usuarios = (oracleDataReader["USUARIOS"]).ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("PK")))
                    {
                        tarea.PK = (oracleDataReader["PK"]).ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIO")))
                    {
                        tarea.User = (oracleDataReader["USUARIO"]).ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("PASS")))
                    {
                        tarea.Pass = (oracleDataReader["PASS"]).ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("flg_ENG")))
                    {
                        // flg_ENG fills flg_act, the flag that ActDesctExpancion sends back as
                        // X_FLG_ACT.
                        tarea.flg_act = Convert.ToInt32(oracleDataReader["flg_ENG"]);
                    }
                    // USUARIOS holds integer ids separated by commas; for example, "7,8" gives
                    // [7, 8], and an empty value gives an empty list. A non-digit entry makes
                    // Convert.ToInt64 throw FormatException, which the catch below rewraps.
                    var followers = usuarios.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    // Entries are appended in text order and duplicates are kept, so "7,7" gives
                    // [7, 7]; a value above 9223372036854775807 makes Convert.ToInt64 throw
                    // OverflowException.
                    for (int i = 0; i < followers.Length; i++)
                    {
                        tarea.ListUser.Add(Convert.ToInt64(followers[i]));
                    }
                    return tarea;
                };
                return (OracleDatabaseHelperBDInst.ExecuteToEntity<mExpancion>("PRC_GET_EXPANCION_BY_CID", parameters, "X_CURSOR", _mapper, TipoPaqueteinst.CONS));
            }
            catch (Exception e) { throw new Exception(e.Message); }
        }

        /// <summary>
        /// Returns the COD_AUDIENCIA value for a client id from PRC_GET_COD_AUD_BY_CID, and errors
        /// are rewrapped the same way as in the task lookup.
        /// </summary>
        public string GetCod_Aud_by_id(string id)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>()
                {
                     new OracleParameter("X_ID_CLIENT", OracleDbType.Varchar2, id, ParameterDirection.Input),
                     new OracleParameter("X_CURSOR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
                };
                OracleDatabaseHelperBDInst.RowMapper<string> _mapper = delegate (OracleDataReader oracleDataReader)
                {
                    // Defaults to an empty string, so a null COD_AUDIENCIA is returned as ""
                    // rather than null.
                    string codigo = string.Empty;
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("COD_AUDIENCIA")))
                    {
                        codigo = (oracleDataReader["COD_AUDIENCIA"]).ToString();
                    }
                    
                    return codigo;
                };
                // Uses the same CONS read path as Get_tarea_expancionByClientId, with string as
                // the mapped type.
                return (OracleDatabaseHelperBDInst.ExecuteToEntity<string>("PRC_GET_COD_AUD_BY_CID", parameters, "X_CURSOR", _mapper, TipoPaqueteinst.CONS));
            }
            catch (Exception e) { throw new Exception(e.Message); }
        }
    }
}

/*
 * Calls Oracle stored procedures that create, read, update and toggle purification tasks, and maps
 * their cursors into model objects. Each method builds its own list of input parameters plus one
 * output RefCursor, defines a row mapper, and passes the procedure name, the parameters, the
 * cursor name and the mapper to a helper. The insert, update and discount calls read back an
 * mResultadoBd status row through ExecuteToEntityMant. The two lookups return a single
 * mPurificador through ExecuteToEntity with a CONS package type. Some methods go through
 * OracleDatabaseHelperBDInst and others through OracleDatabaseHelper.
 */
using Oracle.ManagedDataAccess.Client;
using OxygenApi.ApiBD;
using OxygenApi.Models;
using Oracle.ManagedDataAccess.Types;
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace OxygenApi.ApiDb
{
    /// <summary>
    /// The class has no fields, so calls share no state and can run in any order.
    /// </summary>
    public class PurificacionBd
    {
        #region Mantenimiento
        /// <summary>
        /// Sends the user list text, the login key and the aggressiveness level to
        /// PRC_PURIFICADOR_INSERTAR, and returns the procedure's outcome as read from the X_ERROR
        /// cursor.
        /// </summary>
        public mResultadoBd insertarTareasPurificacion(mPurificador purificador)
        {
            // The output cursor name X_ERROR is given again as the third argument of
            // ExecuteToEntityMant, so the two strings must be changed together.
            List<OracleParameter> paramVec = new List<OracleParameter>
                {
                    new OracleParameter("X_USUARIOS", OracleDbType.Varchar2, purificador.UserList, ParameterDirection.Input),
                    new OracleParameter("X_PK_LOGIN", OracleDbType.Varchar2, purificador.PK, ParameterDirection.Input),
                    new OracleParameter("X_AGRESIVIDAD", OracleDbType.Int32, purificador.agresividad, ParameterDirection.Input),
                    new OracleParameter("X_ERROR", OracleDbType.RefCursor) {Direction = ParameterDirection.Output},
                };
            // GetOrdinal throws when the cursor lacks a named column, so the status cursor must
            // expose ID_TIPO, ID_ERROR, DES_ERROR and VALOR; a NULL column leaves that property at
            // its default.
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> map = (OracleDataReader oracleDataReader) =>
            {
                mResultadoBd resultado = new mResultadoBd();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO"))) { resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR"))) { resultado.ID_ERROR = oracleDataReader["ID_ERROR"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR"))) { resultado.DES_ERROR = oracleDataReader["DES_ERROR"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR"))) { resultado.VALOR = oracleDataReader["VALOR"].ToString(); }
                return resultado;
            };
            return OracleDatabaseHelperBDInst.ExecuteToEntityMant("PRC_PURIFICADOR_INSERTAR", paramVec, "X_ERROR", map);
        }
        /// <summary>
        /// Fetches one task by its numeric id from PRC_GET_TAREA_PURIFICACION, using the BDInst
        /// helper with TipoPaqueteinst.CONS.
        /// </summary>
        public mPurificador GetTareaPurificacion(int ID)
        {
            List<OracleParameter> paramVector = new List<OracleParameter>();
            paramVector.Add(new OracleParameter("X_ID_TAREA", OracleDbType.Int32, ID, ParameterDirection.Input));
            paramVector.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            OracleDatabaseHelperBDInst.RowMapper<mPurificador> map = (OracleDataReader oracleDataReader) =>
            {
                mPurificador Purif = new mPurificador();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_PURIFICADOR"))) { Purif.id_purificador = Convert.ToInt32(oracleDataReader["ID_PURIFICADOR"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIO"))) { Purif.User = oracleDataReader["USUARIO"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIOS"))) { Purif.UserList = oracleDataReader["USUARIOS"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("PK_MLOGIN"))) { Purif.PK = oracleDataReader["PK_MLOGIN"].ToString();}
                // int.Parse works on the text form of the value, so a stored 3 becomes 3, but text
                // with a fractional part throws FormatException instead of being converted.
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("AGRESIVIDAD"))) { Purif.agresividad = int.Parse(oracleDataReader["AGRESIVIDAD"].ToString()); }
                // The FLG_ACT column fills FLG_EST, the property that UpdateTareaPurificacion
                // sends as X_FLG_EST, not flg_act.
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("FLG_ACT"))) { Purif.FLG_EST = int.Parse(oracleDataReader["FLG_ACT"].ToString()); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("RESULTADO"))) { Purif.resultado = oracleDataReader["RESULTADO"].ToString(); }
                return Purif;
            };
            return OracleDatabaseHelperBDInst.ExecuteToEntity("PRC_GET_TAREA_PURIFICACION", paramVector, "X_CURSOR", map, TipoPaqueteinst.CONS);
        }
        /// <summary>
        /// Sends the user list, the task id and the state flag to PRC_UPDATE_PURIFICACION through
        /// OracleDatabaseHelper rather than the BDInst helper that the insert uses.
        /// </summary>
        public mResultadoBd UpdateTareaPurificacion(mPurificador purificador)
        {
            List<OracleParameter> paramVector = new List<OracleParameter>();
            paramVector.Add(new OracleParameter("X_USUARIOS", OracleDbType.Varchar2, purificador.UserList, ParameterDirection.Input));
            paramVector.Add(new OracleParameter("X_ID_PURIFICACION", OracleDbType.Varchar2, purificador.id_purificador, ParameterDirection.Input));
            paramVector.Add(new OracleParameter("X_FLG_EST", OracleDbType.Int32, purificador.FLG_EST, ParameterDirection.Input));
            paramVector.Add(new OracleParameter("X_ERROR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            // Applies the same four-column status mapping as the insert, so the same columns must
            // be present in the cursor.
            OracleDatabaseHelper.RowMapper<mResultadoBd> mapResult = (OracleDataReader oracleDataReader) =>
            {
                mResultadoBd resultado = new mResultadoBd();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO"))) { resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR"))) { resultado.ID_ERROR = (oracleDataReader["ID_ERROR"]).ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR"))) { resultado.DES_ERROR = (oracleDataReader["DES_ERROR"]).ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR"))) { resultado.VALOR = (oracleDataReader["VALOR"]).ToString(); }
                return resultado;
            };
            return OracleDatabaseHelper.ExecuteToEntityMant("PRC_UPDATE_PURIFICACION", paramVector, "X_ERROR", mapResult);

        }
        #endregion
        #region Descuento
        /// <summary>
        /// Sends the client key from PK and the flag from flg_act to PRC_ACT_DESCT_PUR and returns
        /// the procedure's status row.
        /// </summary>
        public mResultadoBd ActDesctPurificacion(mPurificador purificador)
        {
        
         List<OracleParameter> paramVecModelo = new List<OracleParameter>
            {
                new OracleParameter("X_ID_CLIENT",OracleDbType.Varchar2, purificador.PK, ParameterDirection.Input),
                new OracleParameter("X_FLG_ACT", OracleDbType.Int32, purificador.flg_act, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor) {Direction = ParameterDirection.Output},
            };
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> map = (OracleDataReader oracleDataReader) =>
            {
                mResultadoBd resultado = new mResultadoBd();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO"))) { resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR"))) { resultado.ID_ERROR = oracleDataReader["ID_ERROR"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR"))) { resultado.DES_ERROR = oracleDataReader["DES_ERROR"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR"))) { resultado.VALOR = oracleDataReader["VALOR"].ToString(); }
                return resultado;
            };
            return OracleDatabaseHelperBDInst.ExecuteToEntityMant("PRC_ACT_DESCT_PUR", paramVecModelo, "X_ERROR", map);
        }
        #endregion
        #region Consultas
        /// <summary>
        /// Looks up a client's task through PRC_GET_EXPANCION_BY_CID and turns its stored user list
        /// into numeric ids in ListUser.
        /// </summary>
        public mPurificador Get_tarea_purificacionByClientId(string id)
        {
            try
            {
                // usuarios is declared outside the mapper, so a NULL USUARIOS column leaves it at
                // its earlier value, which on the first mapped row is string.Empty.
                string usuarios = string.Empty;
                List<OracleParameter> paramVector = new List<OracleParameter>
                    {
                        new OracleParameter("X_ID_CLIENT", OracleDbType.Varchar2, id, ParameterDirection.Input),
                        new OracleParameter("X_CURSOR", OracleDbType.RefCursor) {Direction = ParameterDirection.Output}
                    };

                OracleDatabaseHelper.RowMapper<mPurificador> map = (OracleDataReader oracleDataReader) =>
                {
                    mPurificador tarea = new mPurificador();
                    // ListUser is created before any column is read, so it is never null even when
                    // no ids are parsed.
                    tarea.ListUser = new List<Int64>();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_PURIFICADOR"))) { tarea.id_purificador = Convert.ToInt32(oracleDataReader["ID_PURIFICADOR"]); }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("AGRESIVIDAD"))) { tarea.agresividad = Convert.ToInt32(oracleDataReader["AGRESIVIDAD"]); }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIOS"))) { usuarios = oracleDataReader["USUARIOS"].ToString(); }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("PK"))) { tarea.PK = oracleDataReader["PK"].ToString(); }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("USUARIO"))) { tarea.User = oracleDataReader["USUARIO"].ToString(); }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("PASS"))) { tarea.Pass = oracleDataReader["PASS"].ToString(); }
                    // The flg_exp column fills flg_act, the property that ActDesctPurificacion
                    // sends as X_FLG_ACT.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("flg_exp"))) { tarea.flg_act = Convert.ToInt32(oracleDataReader["flg_exp"]); }
                    // USUARIOS holds comma-separated integers, so "12, 34" yields ListUser
                    // [12, 34]; an empty list (as Purificador stores when no fan is left) yields an
                    // empty ListUser. A non-digit piece throws FormatException.
                    var ids = usuarios.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    for (int x = 0; x < ids.Length; x++)
                    {
                        tarea.ListUser.Add(Convert.ToInt64(ids[x]));
                    }
                    return tarea;
                };
                // Unlike GetTareaPurificacion, this lookup uses OracleDatabaseHelper with
                // TipoPaquete.CONS.
                return OracleDatabaseHelper.ExecuteToEntity("PRC_GET_EXPANCION_BY_CID", paramVector, "X_CURSOR", map, TipoPaquete.CONS);

            }
            catch (Exception e)
            {

                // Callers get a plain Exception that holds only the original message, without the
                // original exception type or its stack trace.
                throw new Exception(e.Message);
            }


        }
        #endregion

    }

    
}

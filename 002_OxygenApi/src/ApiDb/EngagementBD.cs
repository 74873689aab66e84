/*
 * Calls Oracle stored procedures for engagement tasks through the OracleDatabaseHelperBDInst
 * helper. Three write methods (insert, update, activate/deactivate) send values from an
 * mEngagement as input parameters and read a status row from the X_ERROR ref cursor into an
 * mResultadoBd. The read method fills an mEngagement from the X_CURSOR ref cursor and turns its
 * comma-separated FOLLOWERS text into a list of ids. Each method builds its parameter list and a
 * RowMapper delegate on every call, then hands both to the helper along with the procedure name
 * and the cursor parameter name.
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
    /// Has no fields, so nothing is shared between calls and each method builds everything it needs
    /// afresh.
    /// </summary>
    public class EngagementBD
    {
        /// <summary>
        /// Sends the user list, the PK login value and the speed to PRC_ENGAGEMENT_INSERT; UserList
        /// goes out as one Varchar2 text value rather than as an array.
        /// </summary>
        public mResultadoBd insertarTareasEngagement(mEngagement engagement)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_USUARIOS",OracleDbType.Varchar2, engagement.UserList, ParameterDirection.Input),
                new OracleParameter("X_PK_LOGIN", OracleDbType.Varchar2, engagement.PK, ParameterDirection.Input),
                new OracleParameter("X_VELOCIDAD", OracleDbType.Int32, engagement.velocidad, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            // Maps a status row; GetOrdinal throws if a column is absent from the cursor, so the
            // procedure must return ID_TIPO, ID_ERROR, DES_ERROR and VALOR even when they are
            // null, and a null column leaves the matching property at its default.
            OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> _mapper = delegate (OracleDataReader oracleDataReader)
            {
                mResultadoBd Resultado = new mResultadoBd();
                
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO")))
                {
                    // Convert.ToInt32 throws OverflowException when the stored number lies outside
                    // the Int32 range, for example 3000000000.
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

            // The write procedures go through ExecuteToEntityMant, while the read method below
            // uses ExecuteToEntity with TipoPaqueteinst.CONS.
            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_ENGAGEMENT_INSERT", parameters, "X_ERROR", _mapper);
            
        }

        /// <summary>
        /// Sends the engagement id, speed, state flag, result text and user list to
        /// PRC_ENGAGEMENT_UPDATE; unlike the insert, it sends no PK.
        /// </summary>
        public mResultadoBd UpdateTareasEngagement(mEngagement engagement)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_ID_ENGAGEMENT",OracleDbType.Varchar2, engagement.id_engagement, ParameterDirection.Input),
                new OracleParameter("X_VELOCIDAD", OracleDbType.Int32, engagement.velocidad, ParameterDirection.Input),
                new OracleParameter("X_FLG_EST", OracleDbType.Int32, engagement.flg_est, ParameterDirection.Input),
                new OracleParameter("X_RESULTADO", OracleDbType.Varchar2, engagement.resultado, ParameterDirection.Input),
                  new OracleParameter("X_USUARIOS",OracleDbType.Varchar2, engagement.UserList, ParameterDirection.Input),
                new OracleParameter("X_ERROR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
            };
            // This is the same status-row mapping as in the insert, so any change to the status
            // columns has to be repeated in every one of these mappers.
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

            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_ENGAGEMENT_UPDATE", parameters, "X_ERROR", _mapper);
        }

        /// <summary>
        /// Switches engagement on or off for a client: PK is sent as X_ID_CLIENT and flg_act as
        /// X_FLG_ACT to PRC_ACT_DESCT_ENG.
        /// </summary>
        public mResultadoBd ActDesctEngagement(mEngagement engagement)
        {
            List<OracleParameter> parameters = new List<OracleParameter>()
            {
                new OracleParameter("X_ID_CLIENT",OracleDbType.Varchar2, engagement.PK, ParameterDirection.Input),
                new OracleParameter("X_FLG_ACT", OracleDbType.Int32, engagement.flg_act, ParameterDirection.Input),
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

            return OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_ACT_DESCT_ENG", parameters, "X_ERROR", _mapper);

        }

        /// <summary>
        /// Loads the engagement task for a client id from PRC_GET_ENGAGEMENT_BY_CID; any exception,
        /// including one raised in the mapper, is rethrown as a plain Exception that carries only
        /// the original message, so callers cannot catch it by its original type.
        /// </summary>
        public mEngagement Get_Tarea_Engagement_by_Id(string id)
        {
            try
            {
                // Starts empty, so when FOLLOWERS is null the split below yields no entries.
                string usuarios = string.Empty;

                List<OracleParameter> parameters = new List<OracleParameter>()
                {
                     new OracleParameter("X_ID_CLIENT", OracleDbType.Varchar2, id, ParameterDirection.Input),
                     new OracleParameter("X_CURSOR", OracleDbType.RefCursor){Direction = ParameterDirection.Output}
                };
                OracleDatabaseHelperBDInst.RowMapper<mEngagement> _mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mEngagement tarea = new mEngagement();
                    // ListUser is created before any column is checked, so the returned task
                    // always has a non-null list, empty when there are no followers.
                    tarea.ListUser = new List<long>();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ENGAGEMENT")))
                    {
                        tarea.id_engagement = Convert.ToInt32(oracleDataReader["ID_ENGAGEMENT"]);
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VELOCIDAD")))
                    {
                        tarea.velocidad = Convert.ToInt32(oracleDataReader["VELOCIDAD"]);
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("FOLLOWERS")))
                    {
                        usuarios = (oracleDataReader["FOLLOWERS"]).ToString();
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
                        // The flag column flg_ENG fills flg_act, the same property that
                        // ActDesctEngagement sends as X_FLG_ACT.
                        tarea.flg_act = Convert.ToInt32(oracleDataReader["flg_ENG"]);
                    }
                    // FOLLOWERS holds integer ids separated by commas; for example,
                    // "101,202,303" gives [101, 202, 303]. Spaces around an id are accepted, and an
                    // empty value (a task stored for a client with no fans) gives an empty list.
                    var followers = usuarios.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    // Ids are added in text order and duplicates are kept; a non-numeric entry
                    // such as "12a" makes Convert.ToInt64 throw FormatException, which ends the
                    // read and is rewrapped by the catch.
                    for(int i = 0; i < followers.Length; i++)
                    {
                        tarea.ListUser.Add(Convert.ToInt64(followers[i]));
                    }
                    return tarea;
                };
                // TipoPaqueteinst.CONS is passed only on the read paths; the write methods call
                // ExecuteToEntityMant without it.
                return (OracleDatabaseHelperBDInst.ExecuteToEntity<mEngagement>("PRC_GET_ENGAGEMENT_BY_CID", parameters, "X_CURSOR", _mapper, TipoPaqueteinst.CONS));
            }
            catch (Exception e) { throw new Exception(e.Message); }
        }
    }
}

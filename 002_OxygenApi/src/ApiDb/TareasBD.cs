/*
 * Passes login and proxy records to Oracle stored procedures and maps each procedure's result
 * cursor into an mResultadoBd. Both methods follow the same path: they copy the model's properties
 * into a list of input parameters, add an output ref cursor named X_ERROR, and define a row mapper
 * for that cursor's columns. They then hand the procedure name, parameters, cursor name and mapper
 * to ApiBD.OracleDatabaseHelperBDInst.ExecuteToEntityMant. Any exception is rethrown as a plain
 * Exception that keeps only the message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace OxygenApi.ApiDb
{
    public class TareasBD
    {

        /// <summary>
        /// Builds the parameters for PRC_INSERT_TAREA_LOGIN from the mLogin and returns whatever
        /// result the helper maps from the X_ERROR cursor.
        /// </summary>
        public mResultadoBd InsertarLogin(mLogin usuario)
        {
            try
            {
                List<OracleParameter> param = new List<OracleParameter>();
                param.Add(new OracleParameter("X_USUARIO", OracleDbType.Varchar2, usuario.User, ParameterDirection.Input));
                param.Add(new OracleParameter("X_PASS", OracleDbType.Varchar2, usuario.Pass, ParameterDirection.Input));
                param.Add(new OracleParameter("X_PAIS", OracleDbType.Varchar2, usuario.Country, ParameterDirection.Input));
                param.Add(new OracleParameter("X_CIUDAD", OracleDbType.Varchar2, usuario.Ciudad, ParameterDirection.Input));
                // Subscripcion, Free_Trial and Id_lenguaje are sent as Int32; every other login
                // field is sent as Varchar2.
                param.Add(new OracleParameter("X_SUBSCRIPCION", OracleDbType.Int32, usuario.Subscripcion, ParameterDirection.Input));
                param.Add(new OracleParameter("X_FREETRIAL", OracleDbType.Int32, usuario.Free_Trial, ParameterDirection.Input));
                param.Add(new OracleParameter("X_NOMBRE", OracleDbType.Varchar2, usuario.Nombre, ParameterDirection.Input));
                param.Add(new OracleParameter("X_PRIMER_APELLIDO", OracleDbType.Varchar2, usuario.Primer_Apellido, ParameterDirection.Input));
                param.Add(new OracleParameter("X_SEGUNDO_APELLIDO", OracleDbType.Varchar2, usuario.Segundo_Apillido, ParameterDirection.Input));
                param.Add(new OracleParameter("X_NUMERO_TELEFONO", OracleDbType.Varchar2, usuario.Num_Telefono, ParameterDirection.Input));
                param.Add(new OracleParameter("X_COD_AUDIENCIA", OracleDbType.Varchar2, usuario.Cod_Audiencia, ParameterDirection.Input));
                param.Add(new OracleParameter("X_LENGUAJE", OracleDbType.Int32, usuario.Id_lenguaje, ParameterDirection.Input));
               

                // This is the only output parameter. Its name is passed again to
                // ExecuteToEntityMant, so the two strings must stay identical or the helper will
                // not find the cursor.
                param.Add(new OracleParameter("X_ERROR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });


                // Reads the four result columns by name. A column that holds DBNull is skipped, so
                // its property keeps its default value. GetOrdinal throws if the cursor has no
                // column with that name, so the procedure must return all four columns even when
                // they are null.
                ApiBD.OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> mapper = (OracleDataReader oracleDataReader) =>
                {
                    var resultado = new mResultadoBd();

                    // ID_TIPO is the only column converted to a number; for example, a cursor
                    // value of 2 becomes the int 2. ID_ERROR, DES_ERROR and VALOR are kept as
                    // strings.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO")))
                    { resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR")))
                    { resultado.ID_ERROR = oracleDataReader["ID_ERROR"].ToString(); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR")))
                    { resultado.DES_ERROR = oracleDataReader["DES_ERROR"].ToString(); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR")))
                    { resultado.VALOR = oracleDataReader["VALOR"].ToString(); }

                    return resultado;
                };

                return ApiBD.OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_INSERT_TAREA_LOGIN", param, "X_ERROR", mapper);


            }
            catch (Exception e)
            {
                // Callers get a new Exception with the same message. The caught exception is not
                // attached as the inner exception.
                throw new Exception(e.Message);

            }
        }

        /// <summary>
        /// Uses the same pattern as InsertarLogin, but calls PRC_INSERT_PROXY with the proxy's
        /// credentials, address, country and task limits.
        /// </summary>
        public mResultadoBd Insertar_Proxy(mProxy proxy)
        {
            try
            {
                List<OracleParameter> param = new List<OracleParameter>();
                param.Add(new OracleParameter("X_USERPROXY", OracleDbType.Varchar2, proxy.UsernameProxy, ParameterDirection.Input));
                param.Add(new OracleParameter("X_PASSPROXY", OracleDbType.Varchar2, proxy.PassProxy, ParameterDirection.Input));
                param.Add(new OracleParameter("X_ADDRESSPROXY", OracleDbType.Varchar2, proxy.AddressProxy, ParameterDirection.Input));
                param.Add(new OracleParameter("X_PAIS", OracleDbType.Varchar2, proxy.Pais, ParameterDirection.Input));
                // Max_task and TareaPrioridad are sent as Int32; the other proxy fields are sent
                // as Varchar2.
                param.Add(new OracleParameter("X_MAX_TASK", OracleDbType.Int32, proxy.Max_task, ParameterDirection.Input));
                param.Add(new OracleParameter("X_TAREA_PRIORIDAD", OracleDbType.Int32, proxy.TareaPrioridad, ParameterDirection.Input));
                param.Add(new OracleParameter("X_ERROR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });


                // Uses the same column-by-column, null-skipping mapping as the login mapper, so
                // both procedures must return the same four columns.
                ApiBD.OracleDatabaseHelperBDInst.RowMapper<mResultadoBd> mapper = (OracleDataReader oracleDataReader) =>
                {
                    var resultado = new mResultadoBd();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_TIPO")))
                    { resultado.ID_TIPO = Convert.ToInt32(oracleDataReader["ID_TIPO"]); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_ERROR")))
                    { resultado.ID_ERROR = oracleDataReader["ID_ERROR"].ToString(); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DES_ERROR")))
                    { resultado.DES_ERROR = oracleDataReader["DES_ERROR"].ToString(); }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("VALOR")))
                    { resultado.VALOR = oracleDataReader["VALOR"].ToString(); }

                    return resultado;
                };

                return ApiBD.OracleDatabaseHelperBDInst.ExecuteToEntityMant<mResultadoBd>("PRC_INSERT_PROXY", param, "X_ERROR", mapper);


            }
            catch (Exception e)
            {
                // Only the message of the original exception reaches the caller.
                throw new Exception(e.Message);

            }
        }
    }
}

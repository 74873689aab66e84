/*
 * Five read methods each call an Oracle stored procedure with a language number and return the
 * rows of its output cursor as a list. Every method builds the same two parameters: an Int32 input
 * X_LANGUAJE holding lang and an output RefCursor X_CURSOR. It then passes the procedure name, a
 * row mapper and TipoPaquete.CONS to OracleDatabaseHelper.ExecuteToList. Each mapper copies a name
 * column to Codigo and a description column to Descripcion; mTexto rows read NAME_TEXTO and
 * DESC_TEXTO, mElemento rows read NAME_ELEMENTO and DESC_ELEMENTO. Any exception is rethrown as a
 * plain Exception that carries only the original message.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Data;
using Telegram.Bot.Requests;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {

        /// <summary>
        /// Returns one mTexto per row of the cursor opened by PRC_GET_TXT_TEXTO_REPORTE for the
        /// given lang.
        /// </summary>
        public List<mTexto> Get_TXT_Texto_Reporte(int lang)
        {
            try
            {
                //Lista de parametros de entrada y salida.
                List<OracleParameter> parameters = new List<OracleParameter>();
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // ExecuteToList receives the name "X_CURSOR" as an argument, so this parameter
                // name and that argument have to stay identical for the helper to find the result
                // set to map.
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // Runs once per cursor row; columns are looked up by name, so GetOrdinal throws if
                // the procedure's cursor does not contain NAME_TEXTO or DESC_TEXTO.
                OracleDatabaseHelper.RowMapper<mTexto> mapper = oracleDataReader =>
                {
                    mTexto item = new mTexto();
                    // Reading a NULL column gives DBNull, whose ToString is an empty string; the
                    // check leaves Codigo untouched instead of storing that empty string.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        item.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        item.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return item;
                };

                // The mapper is only handed over here; it runs inside ExecuteToList while the
                // cursor is read.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_TEXTO_REPORTE", parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Only the message text survives, so callers always get a base Exception; an
                // OracleException thrown by the call, for example, reaches them as a plain
                // Exception without its error number.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_USUARIO_NO_EXISTE; Get_TXT_Usuario_No_Existe
        /// reads text rows for the same lang through a separate procedure.
        /// </summary>
        public List<mElemento> Get_VTA_Usuario_No_Existe(int lang)
        {
            try
            {
                //Lista de parametros de entrada y salida.
                List<OracleParameter> parameters = new List<OracleParameter>();
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = oracleDataReader =>
                {
                    mElemento item = new mElemento();
                    // A NULL in either column is skipped on its own, so a row can yield an item
                    // with only one of Codigo or Descripcion filled.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        item.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        item.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }


                    return item;
                };

                // Uses the same cursor name and package kind as every other method here; only the
                // procedure name and mapper type change.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_USUARIO_NO_EXISTE", parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_USUARIO_NO_EXISTE; its mapper is the same as the
        /// one in Get_TXT_Texto_Reporte.
        /// </summary>
        public List<mTexto> Get_TXT_Usuario_No_Existe(int lang)
        {
            try
            {
                //Lista de parametros de entrada y salida.
                List<OracleParameter> parameters = new List<OracleParameter>();
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = oracleDataReader =>
                {
                    mTexto item = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        item.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        item.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }

                    return item;
                };

                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_USUARIO_NO_EXISTE", parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns mElemento rows for the incorrect-password case, paired by name with
        /// Get_TXT_Password_Incorrecto.
        /// </summary>
        public List<mElemento> Get_VTA_Password_Incorrecto(int lang)
        {
            try
            {
                //Lista de parametros de entrada y salida.
                List<OracleParameter> parameters = new List<OracleParameter>();
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = oracleDataReader =>
                {
                    mElemento item = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        item.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        item.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }


                    return item;
                };

                // The procedure name spells PASSWD while the method name spells Password, so a
                // search by the method's wording will not find the procedure.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_PASSWD_INCORRECTO", parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_PASSWD_INCORRECTO for the given lang.
        /// </summary>
        public List<mTexto> Get_TXT_Password_Incorrecto(int lang)
        {
            try
            {
                //Lista de parametros de entrada y salida.
                List<OracleParameter> parameters = new List<OracleParameter>();
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = oracleDataReader =>
                {
                    mTexto item = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        item.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        item.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }

                    return item;
                };

                // Calls the same helper as the other four methods; here only the procedure name
                // differs from Get_TXT_Usuario_No_Existe.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_PASSWD_INCORRECTO", parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}

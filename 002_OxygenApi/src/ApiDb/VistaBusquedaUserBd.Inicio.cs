/*
 * Reads code/description pairs for a given language from a series of Oracle stored procedures, one
 * method per procedure. Each method follows the same path: it builds an input parameter X_LANGUAJE
 * holding the caller's lang and an output ref cursor X_CURSOR, then defines a RowMapper that turns
 * one cursor row into an object. It passes the procedure name, parameters, cursor name, mapper and
 * TipoPaquete.CONS to ExecuteToList from the statically imported OracleDatabaseHelper. The
 * Get_VTA_* methods yield mElemento from NAME_ELEMENTO and DESC_ELEMENTO, while the Get_TXT_*
 * methods yield mTexto from NAME_TEXTO and DESC_TEXTO. These methods read no fields and cache
 * nothing, so they can be called in any order and every call goes to the database again.
 */
using Microsoft.Extensions.Configuration;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using static OracleDatabaseHelper;
namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {


        /// <summary>
        /// Returns the mTexto objects mapped from the PRC_GET_TXT_INICIO cursor. The lang value is
        /// passed through unchecked, so any int, including zero or a negative value, reaches the
        /// procedure, and the procedure's rows alone decide what comes back.
        /// </summary>
        public List<mTexto> Get_TXT_Inicio(int lang)
        {
            // The try covers both the parameter setup and the ExecuteToList call. Any failure
            // while running the procedure or mapping its rows therefore ends up in the same catch.
            try
            {
                // A new list is built on every call, so the OracleParameter objects, including the
                // output cursor, are never shared between calls or threads.
                List<OracleParameter> paramList = new List<OracleParameter>();
                // The language parameter is added first and the cursor second. This order matters
                // if the command binds parameters by position, so keep the same order when adding
                // a parameter.
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                // The ref cursor is given no value, only a direction. Its name is repeated as the
                // third argument of ExecuteToList, so the two strings must stay identical or the
                // cursor will not be found.
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // The mapper receives a reader positioned on a single cursor row and builds one
                // new mTexto from it. It does not advance the reader itself.
                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    // The object starts with the mTexto defaults. A NULL column leaves the
                    // matching property untouched instead of setting it.
                    mTexto obj = new mTexto();

                    // GetOrdinal finds the column position by name and throws if the cursor has no
                    // NAME_TEXTO column, so renaming that column in the procedure breaks this
                    // mapper. The IsDBNull guard matters because DBNull.ToString() returns an
                    // empty string, which would otherwise replace the default.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        // The indexer looks the column up by name a second time. ToString turns
                        // the provider value into text, so a non-text column would arrive as its
                        // string form.
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    // The description is guarded on its own. A row with a code but a NULL
                    // DESC_TEXTO yields an object whose Descripcion keeps its default.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    // The mapper never returns null and never skips a row. A row where both
                    // columns are NULL still produces an object with only default values.
                    return obj;
                };
                // ExecuteToList receives the procedure name, the parameter list, the name of the
                // cursor to read, the mapper and TipoPaquete.CONS. Every loader in this class
                // passes TipoPaquete.CONS unchanged.
                return ExecuteToList<mTexto>("PRC_GET_TXT_INICIO", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Only the message text is kept. Callers get a plain Exception without the
                // original type, such as an OracleException, and without its stack trace or an
                // inner exception, so they can only catch Exception and read Message.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Returns mElemento objects from PRC_GET_VTA_EMPECEMOS. It takes the same lang as
        /// Get_TXT_Empecemos, but the two are independent, so a caller may invoke either one, both,
        /// or both in any order.
        /// </summary>
        public List<mElemento> Get_VTA_Empecemos(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // The VTA mapper reads NAME_ELEMENTO and DESC_ELEMENTO instead of the TEXTO
                // columns. If a cursor lacks either column, GetOrdinal throws and the whole call
                // fails through the catch.
                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        // NAME_ELEMENTO fills Codigo, the same property name the TXT mappers fill
                        // from NAME_TEXTO, so both model types expose the code under Codigo.
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                // The procedure name is the only argument that changes between VTA loaders. The
                // parameter list, cursor name and TipoPaquete.CONS are the same in each.
                return ExecuteToList<mElemento>("PRC_GET_VTA_EMPECEMOS", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads PRC_GET_TXT_EMPECEMOS with the same mapping as Get_TXT_Inicio. If the cursor
        /// returns no rows, the mapper is never called and the result is whatever ExecuteToList
        /// returns for zero rows.
        /// </summary>
        public List<mTexto> Get_TXT_Empecemos(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mTexto>("PRC_GET_TXT_EMPECEMOS", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Reads PRC_GET_VTA_INGRESAR_INF. The procedure name is shortened to INF, so searching the
        /// database for the full method wording will not find it.
        /// </summary>
        public List<mElemento> Get_VTA_Ingresar_Informacion(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // This mapper is identical to every other VTA mapper, but each method owns its own
                // lambda, so editing this one changes only this screen.
                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mElemento>("PRC_GET_VTA_INGRESAR_INF", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads the texts of the same screen from PRC_GET_TXT_INGRESAR_INF, which uses the same
        /// shortened INF suffix as its VTA counterpart.
        /// </summary>
        public List<mTexto> Get_TXT_Ingresar_Informacion(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mTexto>("PRC_GET_TXT_INGRESAR_INF", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Reads PRC_GET_VTA_METODO_PAGO_OK. Here the procedure name follows the method name word
        /// for word.
        /// </summary>
        public List<mElemento> Get_VTA_Metodo_Pago_OK(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    // Worked row: NAME_ELEMENTO 'A' with DESC_ELEMENTO NULL gives Codigo "A" and
                    // Descripcion left at its default. With the guard removed, Descripcion would
                    // become "" from DBNull.ToString().
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mElemento>("PRC_GET_VTA_METODO_PAGO_OK", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads the texts for the same screen from PRC_GET_TXT_METODO_PAGO_OK, mapping NAME_TEXTO
        /// and DESC_TEXTO into mTexto.
        /// </summary>
        public List<mTexto> Get_TXT_Metodo_Pago_OK(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mTexto>("PRC_GET_TXT_METODO_PAGO_OK", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Loads the change-payment-method screen elements from PRC_GET_VTA_CAMBIO_METODO_PAGO.
        /// </summary>
        public List<mElemento> Get_VTA_Cambio_Metodo_Pago(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                // The procedure name is the only part that differs from the other VTA loaders.
                return ExecuteToList<mElemento>("PRC_GET_VTA_CAMBIO_METODO_PAGO", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// This is the text counterpart of Get_VTA_Cambio_Metodo_Pago. It reads
        /// PRC_GET_TXT_CAMBIO_METODO_PAGO with the same language parameter and the same cursor
        /// name.
        /// </summary>
        public List<mTexto> Get_TXT_Cambio_Metodo_Pago(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                // Procedure names here run longer than in the other loaders. The string must match
                // the database object exactly, because nothing in this class checks it before the
                // call.
                return ExecuteToList<mTexto>("PRC_GET_TXT_CAMBIO_METODO_PAGO", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Reads PRC_GET_VTA_CAMBIO_MI_INSTAG. The method name says Cambiar while the procedure
        /// uses CAMBIO and shortens the last word to INSTAG.
        /// </summary>
        public List<mElemento> Get_VTA_Cambiar_Mi_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                // Calls with lang 1 and lang 2 are two separate round trips. Nothing here keeps an
                // earlier result, so repeated calls for the same lang also query again.
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mElemento>("PRC_GET_VTA_CAMBIO_MI_INSTAG", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text counterpart reading PRC_GET_TXT_CAMBIO_MI_INSTAG, with the same CAMBIO wording and
        /// INSTAG shortening as the VTA loader.
        /// </summary>
        public List<mTexto> Get_TXT_Cambiar_Mi_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mTexto>("PRC_GET_TXT_CAMBIO_MI_INSTAG", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Reads PRC_GET_VTA_DATOS_CONTACTO and returns one mElemento for each row the cursor
        /// yields.
        /// </summary>
        public List<mElemento> Get_VTA_Datos_Contacto(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    // A description column that holds an empty string is not NULL, so it is copied
                    // and sets Descripcion to "".
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mElemento>("PRC_GET_VTA_DATOS_CONTACTO", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads PRC_GET_TXT_DATOS_CONTACTO. The mapping is the same as every other TXT loader, and
        /// only the procedure name distinguishes it.
        /// </summary>
        public List<mTexto> Get_TXT_Datos_Contacto(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                return ExecuteToList<mTexto>("PRC_GET_TXT_DATOS_CONTACTO", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Reads PRC_GET_VTA_CONFIG_FUNCIONA, whose name shortens both words of the method name.
        /// </summary>
        public List<mElemento> Get_VTA_Configurar_Funcionalidades(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mElemento> rowMapper = (oracleDataReader) =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    return obj;
                };
                // The cursor name "X_CURSOR" must match the output parameter added above. Both are
                // written out by hand in each method, so renaming one without the other breaks
                // only this loader.
                return ExecuteToList<mElemento>("PRC_GET_VTA_CONFIG_FUNCIONA", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Loads the feature-configuration screen texts from PRC_GET_TXT_CONFIG_FUNCIONA. A new screen
        /// follows the same pattern of two loaders with matching cursor columns.
        /// </summary>
        public List<mTexto> Get_TXT_Configurar_Funcionalidades(int lang)
        {
            try
            {
                List<OracleParameter> paramList = new List<OracleParameter>();
                paramList.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                paramList.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                RowMapper<mTexto> rowMapper = (oracleDataReader) =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    return obj;
                };
                // PRC_GET_TXT_CONFIG_FUNCIONA shares its shortened stem with the VTA procedure
                // above, which keeps the pair easy to match by name.
                return ExecuteToList<mTexto>("PRC_GET_TXT_CONFIG_FUNCIONA", paramList, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // As in every loader here, the original exception is not attached, so code above
                // this layer that logs the failure sees only the message text.
                throw new Exception(ex.Message);
            }
        }
    }
}

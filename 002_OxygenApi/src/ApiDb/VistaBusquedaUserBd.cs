/*
 * Reads language-dependent display entries from Oracle stored procedures. Each public method
 * passes its language number as the X_LANGUAJE input of one procedure and gets the rows back
 * through the X_CURSOR ref-cursor output. The methods come in VTA/TXT pairs per topic: VTA methods
 * map NAME_ELEMENTO and DESC_ELEMENTO into mElemento, TXT methods map NAME_TEXTO and DESC_TEXTO
 * into mTexto, and Get_VTA_Videos has no TXT partner. Running the procedure and building the list
 * are left to OracleDatabaseHelper.ExecuteToList, called every time with TipoPaquete.CONS. No
 * method uses instance fields, so they can be called in any order, and any exception comes back as
 * a plain Exception carrying only the original message.
 */
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Returns the element rows of PRC_GET_VTA_COMUNIDAD_PERFIL for one language. lang is
        /// passed on unchecked, so 0, negative or unknown numbers reach the procedure, and what
        /// they return is decided in the database.
        /// </summary>
        public List<mElemento> Get_Vista_Comunidad_Perfil(int lang)
        {
            try
            {
                // The input goes first and the cursor second. ODP.NET binds by position unless
                // BindByName is set on the command, so in that case this order must match the
                // procedure's parameter list.
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                // A RefCursor carries no input value. Marking it Output lets the procedure open
                // it, and the same name "X_CURSOR" is given to ExecuteToList below, so the two
                // strings must stay identical.
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // The mapper builds one mElemento from the reader's current row and reads only the
                // two named columns, so any extra columns in the cursor are ignored.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    // GetOrdinal looks the column up by name and throws IndexOutOfRangeException
                    // if the cursor lacks it. A NULL value skips the assignment and leaves Codigo
                    // as mElemento's constructor set it. Calling ToString on DBNull would instead
                    // give an empty string.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    // The same NULL rule applies per column. A row with NAME_ELEMENTO 'A1' and a
                    // NULL DESC_ELEMENTO yields Codigo "A1" with Descripcion left untouched.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // The procedure name, parameter list, cursor name, mapper and TipoPaquete.CONS are
                // all handed to the helper, and its list is returned as is, with no filtering or
                // sorting here.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_COMUNIDAD_PERFIL", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Only the message text is carried over. The new Exception has no InnerException,
                // no original type such as OracleException, and no original stack trace, so
                // callers above can only catch it as Exception.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text counterpart of Get_Vista_Comunidad_Perfil. It calls PRC_TXT_COMUNIDAD_PERFIL, the
        /// only procedure in this class whose name has no GET_ segment, and returns mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Comunidad_Perfil(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // The TXT mapper reads NAME_TEXTO and DESC_TEXTO, so every TXT procedure's cursor
                // has to expose exactly these column names.
                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    // A NULL NAME_TEXTO leaves Codigo at its constructor value rather than an
                    // empty string.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                // Same call shape as the element readers; only the procedure name and the mapper's
                // target type differ.
                return OracleDatabaseHelper.ExecuteToList("PRC_TXT_COMUNIDAD_PERFIL", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the payment-error topic, from PRC_GET_VTA_ERROR_PAGO. The method name
        /// says Error_en_Pago while the procedure drops "en".
        /// </summary>
        public List<mElemento> Get_VTA_Error_en_Pago(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                // Identical to the other element mappers. A change to the mElemento columns has to
                // be repeated in each VTA method, since none of them share a mapper.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Each call builds a new parameter list and mapper, so nothing is cached between
                // calls or between languages.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_ERROR_PAGO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the payment-error topic, from PRC_GET_TXT_ERROR_PAGO, paired with
        /// Get_VTA_Error_en_Pago through the same language number.
        /// </summary>
        public List<mTexto> Get_TXT_Error_en_Pago(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    // The column must exist even when it is NULL, because GetOrdinal runs before
                    // the IsDBNull test.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                // An exception thrown inside the mapper happens during this call, so it is caught
                // by the catch below and rewrapped like a database error.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_ERROR_PAGO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the payment-in-progress topic, from PRC_GET_VTA_PROCESANDO_PAGO.
        /// </summary>
        public List<mElemento> Get_VTA_Procesando_Pago(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                // Type Int32 matches the C# int, so no conversion happens before binding.
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Returns whatever list the helper builds from X_CURSOR.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_PROCESANDO_PAGO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the payment-in-progress topic, from PRC_GET_TXT_PROCESANDO_PAGO.
        /// </summary>
        public List<mTexto> Get_TXT_Procesando_Pago(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                // Only the procedure name sets this method apart from the other TXT readers.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_PROCESANDO_PAGO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the Cuba subscription payment topic. The procedure it calls is
        /// PRC_GET_VTA_METODO_PAGO_CUBA, so the database name uses METODO_PAGO where the method
        /// name uses Subscripcion_Pago.
        /// </summary>
        public List<mElemento> Get_VTA_Subscripcion_Pago_Cuba(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Search the database for the METODO_PAGO_CUBA name when tracing this method.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_METODO_PAGO_CUBA", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the same Cuba topic, from PRC_GET_TXT_METODO_PAGO_CUBA, again named after
        /// METODO_PAGO rather than Subscripcion.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion_Pago_Cuba(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_METODO_PAGO_CUBA", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the Mundo subscription payment topic, from
        /// PRC_GET_VTA_METODO_PAGO_MUNDO. It follows the same naming split as the Cuba pair.
        /// </summary>
        public List<mElemento> Get_VTA_Subscripcion_Pago_Mundo(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Apart from the procedure name, this call is identical to the Cuba one, so the
                // two regions differ only in what their procedures return.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_METODO_PAGO_MUNDO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the Mundo topic, from PRC_GET_TXT_METODO_PAGO_MUNDO.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion_Pago_Mundo(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                // The cursor name, mapper and package type match the Cuba text reader, so only the
                // procedure name distinguishes the regions.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_METODO_PAGO_MUNDO", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the subscription topic, from PRC_GET_VTA_SUBSCRIPCION. The method
        /// name's SubsCripcion casing differs from its text partner Get_TXT_Subscripcion, so
        /// callers must use each spelling as written.
        /// </summary>
        public List<mElemento> Get_VTA_SubsCripcion(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // These are the general subscription rows, distinct from the METODO_PAGO
                // procedures used by the Cuba and Mundo methods.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_SUBSCRIPCION", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the subscription topic, from PRC_GET_TXT_SUBSCRIPCION.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_SUBSCRIPCION", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the video-list topic, from PRC_GET_VTA_LISTA_VIDEOS.
        /// </summary>
        public List<mElemento> Get_VTA_Lista_Videos(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Row order is whatever the procedure's cursor yields; nothing here sorts by
                // Codigo.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_LISTA_VIDEOS", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Text rows for the video-list topic, from PRC_GET_TXT_LISTA_VIDEOS.
        /// </summary>
        public List<mTexto> Get_TXT_Lista_Videos(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();

                    return obj;
                };
                // As in every method here, the cursor is named X_CURSOR both in the parameter list
                // and in this call.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_LISTA_VIDEOS", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Element rows for the videos topic, from PRC_GET_VTA_VIDEOS. It is the only topic here
        /// with no matching TXT method.
        /// </summary>
        public List<mElemento> Get_VTA_Videos(int lang)
        {
            try
            {
                List<OracleParameter> Parametros = new List<OracleParameter>();
                Parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                Parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();

                    return obj;
                };
                // Same helper call as the other VTA readers; a text reader for videos would pair
                // with this one through the shared language number.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_VIDEOS", Parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // As elsewhere, only the message survives the rethrow.
                throw new Exception(ex.Message);
            }
        }
    }
}

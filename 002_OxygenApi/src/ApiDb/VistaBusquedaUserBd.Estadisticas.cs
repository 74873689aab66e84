/*
 * Wraps Oracle stored procedures that return code/description pairs selected by a language number,
 * two per screen section. The VTA methods map NAME_ELEMENTO/DESC_ELEMENTO cursor rows into
 * mElemento objects, and the TXT methods map NAME_TEXTO/DESC_TEXTO rows into mTexto objects. Every
 * method builds the same two parameters, an input X_LANGUAJE holding lang and an output ref cursor
 * X_CURSOR. It hands them, with a row-mapping delegate, the procedure name and TipoPaquete.CONS,
 * to OracleDatabaseHelper.ExecuteToList. The methods share no state and do not call one another,
 * so any of them can be called alone and in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MongoDB.Bson;
using MongoDB.Driver;
using Oracle.ManagedDataAccess.Types;
using OxygenApi.Models;
using Oracle.ManagedDataAccess.Client;


namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {

        #region MEDICION DE SENTIMIENTO

        /// <summary>
        /// Returns one mElemento per row that the helper maps from PRC_GET_VTA_EVOLUCION_FANS for
        /// the language number lang.
        /// </summary>
        public List<mElemento> Get_VTA_Evolucion_Fans(int lang)
        {

            // Any exception from building parameters, mapping rows or the helper lands in the
            // catch below. There it is replaced by a new Exception carrying only the message, so
            // callers cannot catch OracleException by type here and the original exception is not
            // attached as an inner exception.
            try
            {
                // A new parameter list and new OracleParameter objects are created on every call;
                // nothing is kept between calls.
                List<OracleParameter> parametros = new List<OracleParameter>();
                // lang is sent unchanged as a 32-bit Oracle integer with no range check, so lang =
                // 3 reaches the procedure as 3 and whatever the procedure returns for that number
                // comes back.
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // The ref cursor is given no value, only the output direction, because Oracle
                // fills it when the procedure runs. The input is added before the cursor, and
                // ODP.NET binds by position unless BindByName is set, so this order should follow
                // the procedure's argument order.
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // The delegate turns the reader's current row into one mElemento, reading columns
                // by name, so the cursor's column order does not matter. GetOrdinal throws
                // IndexOutOfRangeException if a named column is absent from the cursor.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    // Each column is checked with IsDBNull first, and a NULL leaves the property
                    // unassigned. For example, a row with NAME_ELEMENTO 'TITLE' and DESC_ELEMENTO
                    // NULL yields Codigo "TITLE" and Descripcion at whatever value a new mElemento
                    // holds.
                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    // ToString also turns non-text column values into strings, so a NUMBER column
                    // holding 7 would give "7".
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();


                    return item;
                };
                // "X_CURSOR" here must match the name given to the output parameter above, since
                // it tells the helper which output to read rows from; TipoPaquete.CONS is passed
                // the same way by every method in this file.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_EVOLUCION_FANS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Only ex.Message survives this rethrow; the exception type and stack trace of the
                // failure are not passed on.
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart of Get_VTA_Evolucion_Fans, with the same language input and cursor
        /// output, but it reads PRC_GET_TXT_EVOLUCION_FANS into mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Evolucion_Fans(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // This mapper reads NAME_TEXTO and DESC_TEXTO, not the element columns. Handing it
                // a cursor with only the element columns would make GetOrdinal throw rather than
                // return empty items.
                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    // NULL columns are skipped as in the element mappers, so mTexto keeps its
                    // initial values for them.
                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();


                    return item;
                };
                // The procedure name is the only thing that separates this call from the other TXT
                // methods in this file.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_EVOLUCION_FANS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region EVOLUCIÓN DE LA EMPATÍA Y VELOCIDAD DE RESPUESTA

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_EVOLUCION_EMPATIA for the language number lang,
        /// built the same way as the other element methods.
        /// </summary>
        public List<mElemento> Get_VTA_Evolucion_Empatia(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // This mapper reads the same two element columns as every other VTA mapper in this
                // file.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // Each row read through the cursor becomes one list entry, and the entries are
                // returned as the helper builds them, with no sorting or filtering here.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_EVOLUCION_EMPATIA", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for the empathy section, reading PRC_GET_TXT_EVOLUCION_EMPATIA into
        /// mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Evolucion_Empatia(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();


                    return item;
                };
                // As in the other methods, the procedure name is a literal; renaming the procedure
                // in the database means changing this string.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_EVOLUCION_EMPATIA", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region INTERACCIONES CON LOS FANS

        /// <summary>
        /// The procedure this method calls is spelled PRC_GET_VTA_INTERACCIONES_FANS, with a double
        /// C and a plural, so a search by the method's name will not find it.
        /// </summary>
        public List<mElemento> Get_VTA_Interacion_Fans(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // The output cursor name and the package type are the same as in every other
                // method in this file; only the procedure name changes.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_INTERACCIONES_FANS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for fan interactions; its procedure is PRC_GET_TXT_INTERACCIONES_FANS,
        /// again spelled differently from the method name.
        /// </summary>
        public List<mTexto> Get_TXT_Interacion_Fans(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();

                    return item;
                };
                // An exception thrown here, including one raised by the row mapper, is caught and
                // rewrapped below.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_INTERACCIONES_FANS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region ENGAGEMENT

        /// <summary>
        /// The method name is plural, but the procedure is PRC_GET_VTA_ENGAGEMENT in the singular.
        /// </summary>
        public List<mElemento> Get_VTA_Engagements(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // Returns mElemento rows for the language number lang, built like the other
                // element lists.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_ENGAGEMENT", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for engagement, calling PRC_GET_TXT_ENGAGEMENT in the singular.
        /// </summary>
        public List<mTexto> Get_TXT_Engagements(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();

                    return item;
                };
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_ENGAGEMENT", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region INTERACCIONES CON LOS USUARIOS

        /// <summary>
        /// Calls PRC_GET_VTA_INTERACCION_USERS, whose name uses USERS where the method uses
        /// Usuarios.
        /// </summary>
        public List<mElemento> Get_VTA_Interaccion_Usuarios(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // The language number is the only input; the procedure decides which rows belong
                // in the cursor.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_INTERACCION_USERS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for user interactions, reading PRC_GET_TXT_INTERACCION_USERS into
        /// mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Interaccion_Usuarios(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();

                    return item;
                };
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_INTERACCION_USERS", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region ORIGEN

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_ORIGEN for the language number lang.
        /// </summary>
        public List<mElemento> Get_VTA_Origen(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    // When both columns are NULL, the row still adds an mElemento to the list,
                    // with both properties left at their initial values.
                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_ORIGEN", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for the origin section, reading PRC_GET_TXT_ORIGEN.
        /// </summary>
        public List<mTexto> Get_TXT_Origen(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();


                    return item;
                };
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_ORIGEN", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region SERVICIOS DETENIDOS

        /// <summary>
        /// The stopped-services section calls procedures ending in SERVICIOS_STOP, not in the
        /// method's own wording.
        /// </summary>
        public List<mElemento> Get_VTA_Servicios_Detenidos(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // Calls PRC_GET_VTA_SERVICIOS_STOP and returns its rows as mElemento objects.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_SERVICIOS_STOP", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Text counterpart for stopped services, reading PRC_GET_TXT_SERVICIOS_STOP into mTexto
        /// objects.
        /// </summary>
        public List<mTexto> Get_TXT_Servicios_Detenidos(int lang)
        {

            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper = delegate (OracleDataReader fila)
                {
                    mTexto item = new mTexto();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_TEXTO"))) item.Codigo = fila["NAME_TEXTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_TEXTO"))) item.Descripcion = fila["DESC_TEXTO"].ToString();

                    return item;
                };
                // The mTexto mapper above is copied in each TXT method, so a change to the text
                // column mapping has to be made in every copy.
                return OracleDatabaseHelper.ExecuteToList<mTexto>("PRC_GET_TXT_SERVICIOS_STOP", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region LOGIN MOBILE
        /// <summary>
        /// Returns the mobile login screen labels; Get_TXT_Login returns its texts.
        /// </summary>
        public List<mElemento> Get_VTA_Login(int lang)
        {

            // Follows the same pattern as the other VTA methods, with PRC_GET_VTA_LOGIN as the
            // procedure. Its rows map to mElemento, so the code and description come from
            // NAME_ELEMENTO and DESC_ELEMENTO.
            try
            {
                List<OracleParameter> parametros = new List<OracleParameter>();
                parametros.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parametros.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // The element mapper is repeated here too, so a change to element column handling
                // has to be made in every VTA method.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = delegate (OracleDataReader fila)
                {
                    mElemento item = new mElemento();

                    if (!fila.IsDBNull(fila.GetOrdinal("NAME_ELEMENTO"))) item.Codigo = fila["NAME_ELEMENTO"].ToString();
                    if (!fila.IsDBNull(fila.GetOrdinal("DESC_ELEMENTO"))) item.Descripcion = fila["DESC_ELEMENTO"].ToString();

                    return item;
                };
                // Returns the list from ExecuteToList directly; this method adds no caching or
                // post-processing.
                return OracleDatabaseHelper.ExecuteToList<mElemento>("PRC_GET_VTA_LOGIN", parametros, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // As in every other method here, only the message of the failure reaches the
                // caller.
                throw new Exception(ex.Message);
            }

        }
        #endregion
    }
}

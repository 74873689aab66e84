/*
 * Loads language-dependent lists of elements and texts for several screens by calling Oracle
 * stored procedures. Each procedure takes a language number and returns its rows through a ref
 * cursor. Every public method builds the same two-parameter list and a row mapper that copies a
 * code/description column pair into a model object. It then hands the procedure name, the
 * parameters, the cursor name, the mapper and TipoPaquete.CONS to
 * OracleDatabaseHelper.ExecuteToList. VTA methods read NAME_ELEMENTO/DESC_ELEMENTO into mElemento,
 * and TXT methods read NAME_TEXTO/DESC_TEXTO into mTexto. The methods share no state, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System.Data;
using System.Data.Common;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Returns the element list for the campaign-deletion view in language lang; which rows
        /// come back, and in what order, is decided entirely by the procedure's cursor.
        /// </summary>
        public List<mElemento> Get_VTA_Eliminar_Campana(int lang)
        {
            try
            {
                // A new list on every call, so concurrent calls never share parameter objects.
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                // lang goes in unchanged as an Int32 input; nothing here checks its range, so any
                // int reaches the procedure, and the procedure alone decides what an unknown
                // language returns.
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // An output RefCursor with no value set; the same name "X_CURSOR" is passed to
                // ExecuteToList below, so both strings must change together if the parameter is
                // renamed.
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // Turns the reader's current row into one mElemento; columns are looked up by
                // name, so their position in the cursor does not matter.
                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        // A new object per row, so list entries never share an instance.
                        mElemento Elemento = new mElemento();

                        // GetOrdinal throws if the cursor has no NAME_ELEMENTO column, so the
                        // procedure must return that column even when its value is null. A DB null
                        // leaves Codigo at the new object's default. Any other value goes through
                        // ToString, so a numeric 42 would arrive as "42".
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        // Same guard for DESC_ELEMENTO into Descripcion; a row with both columns
                        // null still yields an entry, just with neither property set.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Passes the procedure name, the parameter list, the name of the output parameter
                // that holds the cursor, the row mapper and TipoPaquete.CONS, which every method
                // in this file uses.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_ELIMINAR_CAMPANA", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Any failure, including one from the helper or the mapper, is rethrown as a plain
                // Exception with only the message; the original type (for example OracleException)
                // and its stack trace are not attached, so callers cannot catch by database error
                // type.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text counterpart of Get_VTA_Eliminar_Campana: same lang input and cursor shape, but rows
        /// are read into mTexto from PRC_GET_TXT_ELIMINAR_CAMPANA.
        /// </summary>
        public List<mTexto> Get_TXT_Eliminar_Campana(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                // Bound exactly like the element query, so both lists of one view are fetched for
                // the same language value.
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        // One mTexto per row, filled only from the two text columns.
                        mTexto Texto = new mTexto();
                        // The cursor must expose NAME_TEXTO, or GetOrdinal throws; a null value
                        // leaves Codigo unset.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        // DESC_TEXTO into Descripcion, converted with ToString when not null.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                // Same helper call as the element query; only the procedure name and mapper type
                // differ.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_ELIMINAR_CAMPANA", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Caller sees only the message text of the underlying error.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the campaign SMS review view, from PRC_GET_VTA_REV_SMS_CAMPANA; the
        /// method name and the procedure name differ in wording, so search by the procedure name
        /// when tracing this on the database side.
        /// </summary>
        public List<mElemento> Get_VTA_Campana_Revisar_SMS(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                // Language number as Int32 input; no default is applied when the caller passes 0
                // or a negative value.
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        // Both NAME_ELEMENTO and DESC_ELEMENTO must be present in the cursor for
                        // GetOrdinal to succeed.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // The result list is built by the helper from the rows the mapper produces.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_REV_SMS_CAMPANA", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Rethrown without the inner exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the campaign SMS review view, read from PRC_GET_TXT_REV_SMS_CAMPANA into
        /// mTexto.
        /// </summary>
        public List<mTexto> Get_TXT_Campana_Revisar_SMS(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        // Null-guarded reads; a null column leaves the property as constructed
                        // instead of failing the whole call.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                // Same cursor name and package kind as every other query here.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_REV_SMS_CAMPANA", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Element list for the notifications view; the procedure is named
        /// PRC_GET_VTA_NOTICIFACIONES exactly as written, and the call depends on that spelling
        /// matching the database.
        /// </summary>
        public List<mElemento> Get_VTA_Notificaciones(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        // Reads NAME_ELEMENTO and DESC_ELEMENTO by name, as in every element query
                        // in this file.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Returns whatever list the helper builds from the cursor.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_NOTICIFACIONES", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the notifications view, from PRC_GET_TXT_NOTIFICACIONES.
        /// </summary>
        public List<mTexto> Get_TXT_Notificaciones(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                // The procedure must declare X_LANGUAJE and X_CURSOR to match the two parameters
                // built above.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_NOTIFICACIONES", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Element list for the profile-confirmation view, from PRC_GET_VTA_CONFIRM_PERFIL.
        /// </summary>
        public List<mElemento> Get_VTA_Confirmacion_Perfil(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Only the procedure name distinguishes this call from the other element queries.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONFIRM_PERFIL", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the profile-confirmation view, from PRC_GET_TXT_CONFIRM_PERFIL.
        /// </summary>
        public List<mTexto> Get_TXT_Confirmacion_Perfil(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        // Codigo comes from NAME_TEXTO, and Descripcion from DESC_TEXTO below,
                        // each set only when the column is not null.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONFIRM_PERFIL", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the customer-data view, from PRC_GET_VTA_DATOS_CLIENTE; despite the
        /// name, only lang is sent, so the result depends on no customer.
        /// </summary>
        public List<mElemento> Get_VTA_Datos_Cliente(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Executes with the language and cursor parameters only.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_DATOS_CLIENTE", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the customer-data view, from PRC_GET_TXT_DATOS_CLIENTE, also keyed only by
        /// lang.
        /// </summary>
        public List<mTexto> Get_TXT_Datos_Cliente(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_DATOS_CLIENTE", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the payment-confirmed view, from PRC_GET_VTA_PAGO_CONFIRMADO; like the
        /// others, it takes no payment identifier.
        /// </summary>
        public List<mElemento> Get_VTA_Pago_Confirmado(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Same mapping and error handling as the other element queries.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_PAGO_CONFIRMADO", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the payment-confirmed view, from PRC_GET_TXT_PAGO_CONFIRMADO.
        /// </summary>
        public List<mTexto> Get_TXT_Pago_Confirmado(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                // Returns the helper's list of mTexto objects.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_PAGO_CONFIRMADO", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the successful-report view, from PRC_GET_VTA_REPORTE_OK.
        /// </summary>
        public List<mElemento> Get_VTA_Reporte_OK(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Depends on X_CURSOR being filled by the procedure.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_REPORTE_OK", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Text list for the successful-report view, from PRC_GET_TXT_REPORTE_OK.
        /// </summary>
        public List<mTexto> Get_TXT_Reporte_OK(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mTexto Texto = new mTexto();
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO"))) { Texto.Codigo = oracleDataReader["NAME_TEXTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO"))) { Texto.Descripcion = oracleDataReader["DESC_TEXTO"].ToString(); }
                        return Texto;
                    };

                // Same helper call as the element query above, with the text mapper.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_REPORTE_OK", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the report-text view, from PRC_GET_VTA_TEXTO_REPORTE; it returns
        /// mElemento rows like the other VTA methods.
        /// </summary>
        public List<mElemento> Get_VTA_Texto_Reporte(int lang)
        {
            try
            {
                List<OracleParameter> PARAMETROS = new List<OracleParameter>();
                PARAMETROS.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                PARAMETROS.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> mapper =
                    delegate (OracleDataReader oracleDataReader)
                    {
                        mElemento Elemento = new mElemento();

                        // Reads the same two element columns, so the procedure must return
                        // NAME_ELEMENTO and DESC_ELEMENTO.
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO"))) { Elemento.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString(); }
                        if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO"))) { Elemento.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString(); }
                        return Elemento;
                    };

                // Last query in this part of the class; it is built exactly like the others.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_TEXTO_REPORTE", PARAMETROS, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Rethrown with only the message, as everywhere in this file.
                throw new Exception(ex.Message);
            }
        }
    }
}

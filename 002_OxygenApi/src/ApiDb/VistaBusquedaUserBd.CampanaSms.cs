/*
 * Fetches language-dependent lists of code/description pairs by calling Oracle stored procedures,
 * one procedure per public method. Every method follows the same path: it builds a numeric
 * language input parameter and a ref-cursor output parameter, defines a lambda that turns one
 * cursor row into an object, and hands the procedure name, parameters, cursor name and lambda to
 * OracleDatabaseHelper.ExecuteToList, whose list it returns. Most methods come in pairs that
 * differ only in the returned model: mElemento filled from the NAME_ELEMENTO and DESC_ELEMENTO
 * columns, or mTexto filled from NAME_TEXTO and DESC_TEXTO. No fields are read or written, so the
 * methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Obtiene los textos para el modal del login correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Login(int lang)
        {
            // Anything that throws inside this block is caught below and rethrown as a plain
            // Exception: building parameters, mapping a row, or the helper call itself.
            try
            {
                // A fresh parameter list is built on every call. X_LANGUAJE carries lang unchanged
                // as an Oracle Int32, with no range or sign check, so any int, including 0 or a
                // negative value, reaches the procedure. X_CURSOR is declared as an output
                // RefCursor, and its name is passed again to ExecuteToList below.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // The mapper receives a reader positioned on one row and returns a new mTexto
                // built from it. GetOrdinal throws if the cursor has no column with that name, so
                // renaming NAME_TEXTO or DESC_TEXTO in the procedure breaks every call through
                // this mapper.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    // A NULL column is skipped rather than read, which leaves the property at
                    // whatever value mTexto gives it on construction. A non-null value goes
                    // through ToString, so a numeric code arrives as text; for example, a NUMBER
                    // 12 becomes "12".
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // The cursor name passed here must stay identical to the output parameter declared
                // above. TipoPaquete.CONS is passed to the helper as is.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_LOGIN", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Only the message text survives. The original exception type, its inner exception
                // and its stack trace are not carried over, so callers cannot catch
                // OracleException specifically, and the trace they see starts at this throw.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the text methods, this one returns mElemento items read from the NAME_ELEMENTO
        /// and DESC_ELEMENTO columns. It takes the same single language argument.
        /// </summary>
        public List<mElemento> Get_VTA_Detalles_Campana(int lang)
        {
            try
            {
                // The parameter names and types match every other method in this class, so a
                // procedure called from here must accept X_LANGUAJE and X_CURSOR under exactly
                // those names.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // A row with both columns NULL still yields an mElemento, with neither property
                // set, so callers can receive items whose Codigo and Descripcion were never
                // assigned.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    // Each column is located by name on every row through GetOrdinal, so column
                    // order in the cursor does not matter, but the spelling does.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // The procedure name is a literal, so renaming the procedure in the database means
                // editing this string.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_DETALLES_CAMPANA", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Same rethrow as the other methods: callers get a bare Exception carrying only
                // the message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Detalles_Campana(int lang)
        {
            try
            {
                // Identical in shape to the login text method. Only the procedure name further
                // down separates this method from the other text methods.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Maps the NAME_TEXTO value to Codigo and DESC_TEXTO to Descripcion. Any extra
                // columns in the cursor are ignored because they are never read.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Reads the cursor named X_CURSOR from PRC_GET_TXT_DETALLES_CAMPANA. The result
                // has one mTexto per row the mapper is given.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_DETALLES_CAMPANA", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the procedure whose name ends in ADD_CAMPANA_SMS. Its body mirrors the
        /// other element methods.
        /// </summary>
        public List<mElemento> Get_VTA_Add_Camapana_Sms(int lang)
        {
            try
            {
                // lang is bound directly. A value the procedure does not know is not rejected
                // here, and what comes back depends entirely on the procedure.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Same element mapper shape: an IsDBNull check guards each column before it is
                // read, so NULLs never reach ToString.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // The procedure string spells CAMPANA in full. Search by this string when tracing
                // the call into the database.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_ADD_CAMPANA_SMS", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Add_Camapana_Sms(int lang)
        {
            try
            {
                // The text counterpart of the element method above. It uses the same parameter
                // pair but a different procedure and model.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Builds one mTexto per row. A NULL DESC_TEXTO leaves Descripcion unassigned while
                // Codigo can still be set from its own column.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_ADD_CAMPANA_SMS. Its result is independent of the element list
                // fetched by the paired method.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_ADD_CAMPANA_SMS", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Element list for the procedure ending in CAMPANA_SMS_NUEVO. It follows the same
        /// build-map-execute sequence.
        /// </summary>
        public List<mElemento> Get_VTA_Campana_Sms_Nuevo(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // The mapper is created per call and captures nothing from the method, so it
                // depends only on the reader it is given.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // Executes PRC_GET_VTA_CAMPANA_SMS_NUEVO with the cursor name X_CURSOR.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CAMPANA_SMS_NUEVO", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Campana_Sms_Nuevo(int lang)
        {
            try
            {
                // Parameter list for the text variant. The X_LANGUAJE spelling must match the
                // procedure's parameter name exactly.
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_CAMPANA_SMS_NUEVO. Its output maps the same way as every other
                // text method.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CAMPANA_SMS_NUEVO", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// The procedure called here is PRC_GET_VTA_CAMPANA_FECHA_I, a shortened form that cannot
        /// be derived mechanically from the method name.
        /// </summary>
        public List<mElemento> Get_VTA_Campana_Fecha_Inicio(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Element mapper: NAME_ELEMENTO goes to Codigo and DESC_ELEMENTO goes to
                // Descripcion, each only when not NULL.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // The procedure name ends in FECHA_I rather than FECHA_INICIO, so look it up by
                // this exact literal.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CAMPANA_FECHA_I", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Campana_Fecha_Inicio(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Text mapper for the same screen. It reads NAME_TEXTO and DESC_TEXTO, not the
                // element columns.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_CAMPANA_FECHA_I, the shortened name paired with the element
                // procedure above.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CAMPANA_FECHA_I", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Element list for PRC_GET_VTA_CAMPANA_FECHA_F, another shortened procedure name.
        /// </summary>
        public List<mElemento> Get_VTA_Campana_Fecha_Final(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // The same row mapping as the other element methods. Changing the shape of
                // mElemento affects all seven element mappers in this class.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // The procedure name ends in FECHA_F. The method name does not match it letter for
                // letter.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CAMPANA_FECHA_F", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Campana_Fecha_Final(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_CAMPANA_FECHA_F with the standard language and cursor
                // parameters.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CAMPANA_FECHA_F", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Element list from PRC_GET_VTA_CONFIRMAR_CAMPANA. That procedure name omits the SMS part
        /// that appears in the method name.
        /// </summary>
        public List<mElemento> Get_VTA_Confirmar_Campana_Sms(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Each row becomes an mElemento. Whether rows are unique or ordered is left
                // entirely to the procedure.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // Executes PRC_GET_VTA_CONFIRMAR_CAMPANA. The name must match the database object
                // exactly.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONFIRMAR_CAMPANA", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Confirmar_Campana_Sms(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Text mapper for the confirmation lists. It uses the same null checks and
                // ToString conversion as the others.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_CONFIRMAR_CAMPANA, which also omits SMS from its name.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONFIRMAR_CAMPANA", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Element list from PRC_GET_VTA_SMS_NO_APROBADO. The word order in that procedure name
        /// differs from the method name.
        /// </summary>
        public List<mElemento> Get_VTA_Campana_Sms_no_Aprobado(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // Same element mapping. A cursor missing NAME_ELEMENTO or DESC_ELEMENTO makes
                // GetOrdinal throw, and the catch below turns that into a plain Exception.
                OracleDatabaseHelper.RowMapper<mElemento> rowMapper = oracleDataReader =>
                {
                    mElemento obj = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        obj.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        obj.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return obj;
                };

                // Executes PRC_GET_VTA_SMS_NO_APROBADO with the standard pair of parameters.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_SMS_NO_APROBADO", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los textos  correspondiente al lenguaje del usuario
        /// </summary>
        public List<mTexto> Get_TXT_Campana_Sms_no_Aprobado(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>
                {
                    new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang,ParameterDirection.Input),
                    new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output }
                };

                // The last text mapper. It reads the same two columns as all the other mTexto
                // methods.
                OracleDatabaseHelper.RowMapper<mTexto> rowMapper = oracleDataReader =>
                {
                    mTexto obj = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        obj.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        obj.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return obj;
                };

                // Calls PRC_GET_TXT_SMS_NO_APROBADO and returns the helper's list directly,
                // without filtering or copying.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_SMS_NO_APROBADO", parameters, "X_CURSOR", rowMapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // As in every method here, only ex.Message is preserved in the rethrown exception.
                throw new Exception(ex.Message);
            }
        }
    }
}

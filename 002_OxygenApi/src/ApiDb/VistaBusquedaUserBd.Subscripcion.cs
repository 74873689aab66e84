/*
 * Fetches language-dependent lists of code and description pairs from Oracle stored procedures,
 * with one public method per procedure, all following the same pattern. Each method binds the int
 * lang to an X_LANGUAJE input, declares an X_CURSOR ref cursor output, and passes the procedure
 * name, the parameters, the cursor name and a row-mapping lambda to ExecuteToList, which is
 * imported statically from OracleDatabaseHelper, always with TipoPaquete.CONS. The lambda turns
 * each cursor row into one object, copying a NAME_ column into Codigo and a DESC_ column into
 * Descripcion. Most topics have a VTA method that fills mElemento from the ELEMENTO columns and a
 * TXT method that fills mTexto from the TEXTO columns; Subscripcion_Caducada has only the TXT
 * method. None of the methods reads or writes a field of the class, so calls do not depend on each
 * other's order.
 */
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Data;
using static OracleDatabaseHelper;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Returns the TXT rows for Subscripcion_Caducada from PRC_GET_TXT_SUBSCRIP_CADUCADA. lang
        /// is passed through unchanged and is not range-checked here, so any int reaches the
        /// procedure.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion_Caducada(int lang)
        {
            try
            {
                // Each call builds a fresh parameter list, so no OracleParameter object is shared
                // between calls or threads.
                List<OracleParameter> parameters = new List<OracleParameter>();

                // lang travels as an Oracle Int32 input and is the only value the caller controls.
                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // The ref cursor is given no value because the procedure opens it. The same name,
                // X_CURSOR, is passed again to ExecuteToList as the cursor to read, so the two
                // strings must be changed together.
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // ExecuteToList calls this RowMapper with the reader positioned on a row. It reads
                // only that row and returns a new mTexto built from it.
                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    // GetOrdinal looks the column up by name and throws if the cursor has no
                    // NAME_TEXTO column. The IsDBNull check keeps a SQL NULL out of Codigo:
                    // without it, ToString on DBNull.Value would store an empty string, and Codigo
                    // would no longer keep the value a new mTexto starts with.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    // DESC_TEXTO is checked independently of NAME_TEXTO, so a row can come back
                    // with only one of Codigo and Descripcion set.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // Returns the list ExecuteToList builds from the cursor. The procedure name string
                // is the only link between this method and the database, so a procedure rename
                // must be mirrored here.
                return ExecuteToList("PRC_GET_TXT_SUBSCRIP_CADUCADA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                // Only the message survives this rethrow: the new Exception sets no inner
                // exception, so callers see a plain System.Exception without the original Oracle
                // exception type or stack trace.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Subscripcion_Pagada. It uses the same lang input and cursor as the TXT
        /// methods, but reads PRC_GET_VTA_SUBSCRIP_PAGADA and builds mElemento objects instead of
        /// mTexto.
        /// </summary>
        public List<mElemento> Get_VTA_Subscripcion_Pagada(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // The mapper differs from the TXT ones only in its result type and in the column
                // names it reads.
                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    // This cursor must expose NAME_ELEMENTO and DESC_ELEMENTO; NAME_TEXTO is not
                    // read here. A row with both columns NULL still yields an mElemento, just with
                    // neither property set.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // The procedure name follows the pattern PRC_GET_VTA plus a shortened topic, here
                // SUBSCRIP_PAGADA.
                return ExecuteToList("PRC_GET_VTA_SUBSCRIP_PAGADA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                // Same message-only rethrow as in every method here; the original exception type
                // is lost.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT partner of Get_VTA_Subscripcion_Pagada. Its body matches
        /// Get_TXT_Subscripcion_Caducada except for the procedure name,
        /// PRC_GET_TXT_SUBSCRIP_PAGADA.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion_Pagada(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    // As in every TXT mapper, a NULL NAME_TEXTO leaves Codigo untouched rather
                    // than setting it to an empty string.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // The cursor name given here must match the name of the output parameter added
                // above, or ExecuteToList is pointed at a parameter that does not exist.
                return ExecuteToList("PRC_GET_TXT_SUBSCRIP_PAGADA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Cuenta_Instagram_Inactiva, read from PRC_GET_VTA_INSTAGRAM_INACTIVA; it
        /// returns one mElemento per cursor row.
        /// </summary>
        public List<mElemento> Get_VTA_Cuenta_Instagram_Inactiva(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    // Descripcion is filled only from a non-NULL DESC_ELEMENTO, independently of
                    // Codigo.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // The procedure name drops Cuenta and keeps only INSTAGRAM_INACTIVA.
                return ExecuteToList("PRC_GET_VTA_INSTAGRAM_INACTIVA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Cuenta_Instagram_Inactiva, read from PRC_GET_TXT_INSTAGRAM_INACTIVA, the
        /// TXT twin of the procedure used by the method above.
        /// </summary>
        public List<mTexto> Get_TXT_Cuenta_Instagram_Inactiva(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // Passing the same lang to this method and to Get_VTA_Cuenta_Instagram_Inactiva
                // returns both lists for one language.
                return ExecuteToList("PRC_GET_TXT_INSTAGRAM_INACTIVA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Eliminar_Cuenta, read from PRC_GET_VTA_ELIMINAR_CUENTA.
        /// </summary>
        public List<mElemento> Get_VTA_Eliminar_Cuenta(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    // Column names are looked up by name on every row; GetOrdinal throws if the
                    // procedure's cursor renames NAME_ELEMENTO.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // This procedure keeps the method's topic words, ELIMINAR_CUENTA, unabbreviated.
                return ExecuteToList("PRC_GET_VTA_ELIMINAR_CUENTA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Eliminar_Cuenta, read from PRC_GET_TXT_ELIMINAR_CUENTA.
        /// </summary>
        public List<mTexto> Get_TXT_Eliminar_Cuenta(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // Zero cursor rows mean the mapper is never called. Whatever list ExecuteToList
                // builds in that case is returned as is.
                return ExecuteToList("PRC_GET_TXT_ELIMINAR_CUENTA", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Eliminar_Cuenta_Motivo. Its procedure shortens the topic to
        /// DEL_CUENTA_MOTIVO, so searching the database for ELIMINAR will not find it.
        /// </summary>
        public List<mElemento> Get_VTA_Eliminar_Cuenta_Motivo(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // PRC_GET_VTA_DEL_CUENTA_MOTIVO is distinct from PRC_GET_VTA_ELIMINAR_CUENTA used
                // by Get_VTA_Eliminar_Cuenta, even though both methods share the Eliminar_Cuenta
                // prefix.
                return ExecuteToList("PRC_GET_VTA_DEL_CUENTA_MOTIVO", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Eliminar_Cuenta_Motivo, read from PRC_GET_TXT_DEL_CUENTA_MOTIVO, with the
        /// same DEL abbreviation as its VTA partner.
        /// </summary>
        public List<mTexto> Get_TXT_Eliminar_Cuenta_Motivo(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        // DESC_TEXTO values reach the caller as text through ToString, whatever
                        // their column type in the cursor.
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                return ExecuteToList("PRC_GET_TXT_DEL_CUENTA_MOTIVO", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Pago_Fallado, read from PRC_GET_VTA_PAGO_FALLADO.
        /// </summary>
        public List<mElemento> Get_VTA_Pago_Fallado(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // As everywhere in this file, the call uses TipoPaquete.CONS; no method here
                // passes another TipoPaquete value.
                return ExecuteToList("PRC_GET_VTA_PAGO_FALLADO", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Pago_Fallado, read from PRC_GET_TXT_PAGO_FALLADO.
        /// </summary>
        public List<mTexto> Get_TXT_Pago_Fallado(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    // For example, a row with NAME_TEXTO set and DESC_TEXTO NULL yields an mTexto
                    // whose Codigo is filled and whose Descripcion is left as constructed.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                return ExecuteToList("PRC_GET_TXT_PAGO_FALLADO", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Pagar_Subscripcion, read from PRC_GET_VTA_PAGAR_SUBSCRIPCION. The
        /// procedure name spells SUBSCRIPCION in full, unlike the SUBSCRIP used for
        /// Subscripcion_Pagada.
        /// </summary>
        public List<mElemento> Get_VTA_Pagar_Subscripcion(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // Any Oracle error here, such as a missing procedure or an invalid cursor,
                // surfaces through the catch below as a message-only Exception.
                return ExecuteToList("PRC_GET_VTA_PAGAR_SUBSCRIPCION", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Pagar_Subscripcion, read from PRC_GET_TXT_PAGAR_SUBSCRIPCION.
        /// </summary>
        public List<mTexto> Get_TXT_Pagar_Subscripcion(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // Same parameter list shape as every other method: one Int32 input followed by one
                // ref cursor output.
                return ExecuteToList("PRC_GET_TXT_PAGAR_SUBSCRIPCION", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// VTA method for Ingresar_Passwd_Instagram. Its procedure name, PRC_GET_VTA_UPDTE_PASSWD,
        /// does not follow the method name, so the string below is the only place the two are tied
        /// together.
        /// </summary>
        public List<mElemento> Get_VTA_Ingresar_Passwd_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mElemento> result = (oracleDataReader) =>
                {
                    mElemento row = new mElemento();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    }
                    
                    return row;
                };

                // This procedure is distinct from the TXT one used by the next method, although
                // both share the UPDTE_PASSWD suffix.
                return ExecuteToList("PRC_GET_VTA_UPDTE_PASSWD", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// TXT method for Ingresar_Passwd_Instagram, read from PRC_GET_TXT_UPDTE_PASSWD.
        /// </summary>
        public List<mTexto> Get_TXT_Ingresar_Passwd_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> parameters = new List<OracleParameter>();

                parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                RowMapper<mTexto> result = (oracleDataReader) =>
                {
                    mTexto row = new mTexto();

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                    {
                        row.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    }

                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                    {
                        row.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    }
                    
                    return row;
                };

                // Returns one mTexto per cursor row, in the order ExecuteToList reads them from
                // the cursor.
                return ExecuteToList("PRC_GET_TXT_UPDTE_PASSWD", parameters, "X_CURSOR", result, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {

                // The rethrow keeps only ex.Message, so callers of this method, like callers of
                // every other method here, cannot tell an Oracle failure from a mapping failure by
                // exception type.
                throw new Exception(ex.Message);
            }

        }
    }
}

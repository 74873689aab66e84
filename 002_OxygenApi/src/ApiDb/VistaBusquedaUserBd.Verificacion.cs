/*
 * Reads localized label and text lists for several screens from Oracle stored procedures, with one
 * method per procedure. Every method follows the same path. It builds a language input parameter
 * and a ref-cursor output parameter, then defines a row mapper that copies two cursor columns into
 * a model. It hands the procedure name, parameters, cursor name and mapper to
 * OracleDatabaseHelper.ExecuteToList with TipoPaquete.CONS. Get_VTA_ methods map NAME_ELEMENTO and
 * DESC_ELEMENTO into mElemento, while Get_TXT_ methods map NAME_TEXTO and DESC_TEXTO into mTexto.
 * No fields are shared between calls, so the methods can be called in any order.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;

using OxygenApi.Models;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_CODIGO_VERIF_MOVIL for the given language. The
        /// list's contents and order come from the procedure's cursor as passed back by
        /// ExecuteToList.
        /// </summary>
        public List<mElemento> Get_VTA_Codigo_Verificacion_Cell(int lang)
        {
            // Any exception raised while building parameters, mapping rows or running the
            // procedure is caught below and rethrown as a base Exception that carries only the
            // message text.
            try
            {
                // A new parameter list is built on every call, so no OracleParameter object is
                // reused across methods or calls.
                List<OracleParameter> par = new List<OracleParameter>();
                // lang is passed unchanged as an Int32 input named X_LANGUAJE, with no range check
                // here. For example, lang = 2 reaches the procedure as 2, and any selection by
                // language happens in the database.
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // The ref-cursor output carries the result rows. Its name must match the
                // "X_CURSOR" string given to ExecuteToList, because that string tells the helper
                // which parameter to read rows from.
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // The mapper runs once per cursor row and builds a fresh model each time, so rows
                // in the returned list never share one object.
                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    // GetOrdinal looks the column up by name and throws if the cursor has no
                    // NAME_ELEMENTO column, even when the value would have been null. The IsDBNull
                    // check skips the assignment for a null value, so Codigo keeps whatever
                    // mElemento initializes it to.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    // The description follows the same null rule. A row with NAME_ELEMENTO 'A' and
                    // a null DESC_ELEMENTO yields Codigo "A" and an untouched Descripcion. A
                    // non-null numeric or date value is turned into its string form by ToString.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    // Each row is mapped on its own, so a row whose two columns are both null
                    // still adds a model to the list.
                    return mModel;
                };

                // The procedure name string is the only value that differs between the Get_VTA_
                // methods here. The cursor name, mapper columns and TipoPaquete.CONS are the same
                // in each.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CODIGO_VERIF_MOVIL", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                // Rethrowing this way keeps e.Message but attaches neither the original exception
                // type nor the original as an inner exception. A caller catching OracleException
                // or another specific type will therefore not match it.
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// The mTexto counterpart of Get_VTA_Codigo_Verificacion_Cell. It reads
        /// PRC_GET_TXT_CODIGO_VERIF_MOVIL with the same language and cursor parameters.
        /// </summary>
        public List<mTexto> Get_TXT_Codigo_Verificacion_Cell(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                // This mapper matches the mElemento one except for the column names NAME_TEXTO and
                // DESC_TEXTO and the target type mTexto.
                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    // GetOrdinal throws if the cursor lacks NAME_TEXTO. A null value leaves Codigo
                    // at the mTexto default.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // The cursor name passed here must stay "X_CURSOR" to match the output parameter
                // added above.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CODIGO_VERIF_MOVIL", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);                                    
            }
            catch (Exception e)
            {
                // Same rethrow as the other methods: the message text is kept and the original
                // exception type is dropped.
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Same shape as the Cell variant, but it reads PRC_GET_VTA_CODIGO_VERIF_INST. Each method
        /// has its own copy of the mapper, so a change to the mapping has to be repeated in every
        /// copy.
        /// </summary>
        public List<mElemento> Get_VTA_Codigo_Verificacion_Inst(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // The procedure name is the only difference from Get_VTA_Codigo_Verificacion_Cell.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CODIGO_VERIF_INST", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// The mTexto list paired with Get_VTA_Codigo_Verificacion_Inst, read from
        /// PRC_GET_TXT_CODIGO_VERIF_INST.
        /// </summary>
        public List<mTexto> Get_TXT_Codigo_Verificacion_Inst(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // The procedure name is the only value that distinguishes this call from
                // Get_TXT_Codigo_Verificacion_Cell.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CODIGO_VERIF_INST", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Reads PRC_GET_VTA_CONECT_INST_PASSWD into mElemento with the usual language and cursor
        /// parameters.
        /// </summary>
        public List<mElemento> Get_VTA_Conectar_Instagram_Password(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // This procedure name does not spell out the method name. Look for
                // PRC_GET_VTA_CONECT_INST_PASSWD when tracing this call into the database.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONECT_INST_PASSWD", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns the mTexto list for the same screen as Get_VTA_Conectar_Instagram_Password. It
        /// reads a procedure whose name does not follow the method name.
        /// </summary>
        public List<mTexto> Get_TXT_Conectar_Instagram_Password(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // Calls PRC_GET_TXT_CONECTAR_CUENTA, so changing which procedure this method reads
                // means editing only this string.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONECTAR_CUENTA", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_VERIFICAR_SESSION, mapped from NAME_ELEMENTO and
        /// DESC_ELEMENTO.
        /// </summary>
        public List<mElemento> Get_VTA_Verificar_Session(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // The procedure receives only the language value, because this method passes no
                // user or session data.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_VERIFICAR_SESSION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_VERIFICAR_SESSION for the given language.
        /// </summary>
        public List<mTexto> Get_TXT_Verificar_Session(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // This call uses the same parameter names as every other method here. The
                // procedure must therefore accept a number as X_LANGUAJE and return a ref cursor
                // as X_CURSOR.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_VERIFICAR_SESSION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_PURIFICACION using the shared parameter pattern.
        /// </summary>
        public List<mElemento> Get_VTA_Purificacion(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // As in the other Get_VTA_ methods, the cursor must expose NAME_ELEMENTO and
                // DESC_ELEMENTO, or the mapper throws on the first row it reads.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_PURIFICACION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_PURIFICACION using the shared parameter pattern.
        /// </summary>
        public List<mTexto> Get_TXT_Purificacion(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // Any failure here, including a missing NAME_TEXTO or DESC_TEXTO column, reaches
                // the caller through the catch below as a base Exception.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_PURIFICACION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_EXPANCION. The procedure string must match the
        /// database object exactly, spelling included.
        /// </summary>
        public List<mElemento> Get_VTA_Expancion(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // The mapping matches every other Get_VTA_ method; only this procedure name
                // differs.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_EXPANCION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_EXPANCION; this is the text side of
        /// Get_VTA_Expancion.
        /// </summary>
        public List<mTexto> Get_TXT_Expancion(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // An empty cursor produces no mapper calls, and the list returned in that case is
                // whatever ExecuteToList builds from no rows.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_EXPANCION", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// Returns mElemento rows from PRC_GET_VTA_POTENCIADOR with the usual language and cursor
        /// parameters.
        /// </summary>
        public List<mElemento> Get_VTA_Potenciador(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // The X_CURSOR name and TipoPaquete.CONS match every other call here; only the
                // procedure name is specific to this method.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_POTENCIADOR", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Returns mTexto rows from PRC_GET_TXT_POTENCIADOR with the usual language and cursor
        /// parameters.
        /// </summary>
        public List<mTexto> Get_TXT_Potenciador(int lang)
        {
            try
            {
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mTexto> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mTexto mModel = new mTexto();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        mModel.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        mModel.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    return mModel;
                };

                // The NAME_TEXTO and DESC_TEXTO columns must be present in this procedure's cursor
                // for the mapper above to succeed.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_POTENCIADOR", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// Labels of the Inicio screen; Get_TXT_Inicio returns its texts.
        /// </summary>
        public List<mElemento> Get_VTA_Inicio(int lang)
        {
            try
            {
                // Same two parameters as every method here: the language first, then the output
                // cursor.
                List<OracleParameter> par = new List<OracleParameter>();
                par.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                par.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

                OracleDatabaseHelper.RowMapper<mElemento> _RowMapper = delegate (OracleDataReader oracleDataReader)
                {
                    mElemento mModel = new mElemento();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        mModel.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        mModel.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    return mModel;
                };

                // Reads PRC_GET_VTA_INICIO and maps its rows exactly as the other Get_VTA_ methods
                // do.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_INICIO", par, "X_CURSOR", _RowMapper, TipoPaquete.CONS);

            }
            catch (Exception e)
            {
                // As elsewhere, only the message of the caught exception survives into the new
                // Exception.
                throw new Exception(e.Message);
            }

        }

    }
}

/*
 * Fetches code and description pairs for a given integer language from Oracle stored procedures,
 * with one public method per procedure and every method built the same way. Each call creates its
 * own parameter list, with the language as input and a ref cursor as output. It passes the
 * procedure name, that list, the cursor's parameter name, a row mapper and TipoPaquete.CONS to
 * OracleDatabaseHelper.ExecuteToList, and returns the list that comes back. VTA methods map
 * NAME_ELEMENTO and DESC_ELEMENTO into mElemento, while TXT methods map NAME_TEXTO and DESC_TEXTO
 * into mTexto. The methods share no state, need no call order, and turn any failure into a plain
 * Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        #region VISTA CONFIGURAR INDUSTRIA
        /// <summary>
        /// Runs PRC_GET_VTA_CONFIG_INDUSTRIA for the given language and returns one mElemento per
        /// row the helper maps. The TXT method that follows reads the other column pair from its
        /// own procedure, so a caller that needs both makes two separate database calls.
        /// </summary>
        public List<mElemento> Get_VTA_Configurar_Industria(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                // The language goes out unchanged as an Oracle Int32 input, so lang = 2 reaches
                // the procedure as 2. Nothing here checks its range, which means any integer,
                // including zero or a negative value, is left for the procedure to deal with.
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                // The output ref cursor carries the result rows. Its name must stay identical to
                // the "X_CURSOR" string passed to ExecuteToList below, because that string is the
                // only link telling the helper which parameter to read.
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                // The mapper gets a reader positioned on one row and builds one object from it. It
                // reads columns by name, so the procedure's cursor must expose both named columns.
                // If a name is missing, GetOrdinal throws and the error surfaces through the catch
                // below.
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    // A NULL column is skipped instead of converted, so the property is left
                    // unassigned. For example, a row with NAME_ELEMENTO 'A1' and DESC_ELEMENTO
                    // NULL yields Codigo "A1" and a Descripcion that this code never sets.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // Returns the helper's list directly. This method adds no filtering, sorting or
                // de-duplication, so rows come back in whatever order the procedure and helper
                // produce.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONFIG_INDUSTRIA", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Callers receive a System.Exception whose Message equals the original one. The
                // original exception type, stack trace and inner exception are not attached, so an
                // OracleException cannot be caught by type above this point.
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO CONFIGURAR INDUSTRIA
        /// <summary>
        /// Same flow as the VTA method above, but it calls PRC_GET_TXT_CONFIG_INDUSTRIA and fills
        /// mTexto objects from the TEXTO columns.
        /// </summary>
        public List<mTexto> Get_TXT_Configurar_Industria(int lang)
        {
            //Store Procedure
            try
            {
                // A new list per call means concurrent callers never share parameter objects.
                // ODP.NET binds by position unless BindByName is set, so if parameters are added,
                // keep their order in line with the procedure's declaration.
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    // The TXT mappers read NAME_TEXTO and DESC_TEXTO rather than the ELEMENTO
                    // pair. A mapper copied from a VTA method without renaming these columns would
                    // make GetOrdinal throw on every row.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // The procedure name is a string literal that the compiler does not check, so a
                // wrong name only shows up at runtime as a database error, which the catch below
                // rewraps.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONFIG_INDUSTRIA", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA DESACTIVAR SUBSCRIPCION
        /// <summary>
        /// Runs PRC_GET_VTA_DESACTI_SUBSCRIP for the language and maps each row into an mElemento
        /// with the same null-skipping rules as the other VTA methods.
        /// </summary>
        public List<mElemento> Get_VTA_Desactivar_Subscripcion(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                // The cursor parameter is created without a value. Only its direction is set,
                // because the procedure opens it and the helper reads it back after execution.
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    // GetOrdinal runs twice per column, once inside IsDBNull and once implicitly
                    // through the string indexer. Both lookups must resolve to the same column
                    // name, so change both literals together.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // The abbreviated procedure name here differs from the longer one in the _Ok
                // method below, so each name must be copied exactly when code is moved between the
                // two methods.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_DESACTI_SUBSCRIP", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO DESACTIVAR SUBSCRIPCION
        /// <summary>
        /// Runs PRC_GET_TXT_DESACTI_SUBSCRIP and returns mTexto objects, each carrying a code and a
        /// description when those columns are not NULL.
        /// </summary>
        public List<mTexto> Get_TXT_Desactivar_Subscripcion(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    // ToString is applied only after the NULL check, so a DBNull value is never
                    // turned into a string. A non-null value arrives as its string form.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // Same helper call as every other method here. Only the procedure name and the
                // mapper's column names set this method apart from its siblings.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_DESACTI_SUBSCRIP", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA DESACTIVAR SUBSCRIPCION OK
        /// <summary>
        /// Runs PRC_GET_VTA_DESACT_SUBSCRIP_OK and fills mElemento objects. Its parameters and
        /// mapping are identical to Get_VTA_Desactivar_Subscripcion, so the two differ only in the
        /// procedure they call.
        /// </summary>
        public List<mElemento> Get_VTA_Desactivar_Subscripcion_Ok(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    // If the procedure returns NAME_ELEMENTO as NULL, the object still goes into
                    // the result list, with Codigo unassigned. Callers must therefore not assume
                    // every entry has a code.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_DESACT_SUBSCRIP_OK", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO DESACTIVAR SUBSCRIPCION OK
        /// <summary>
        /// Runs PRC_GET_TXT_DESACT_SUBSCRIP_OK and fills mTexto objects from the TEXTO column pair.
        /// </summary>
        public List<mTexto> Get_TXT_Desactivar_Subscripcion_Ok(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    // The column checks are independent, so a row with NAME_TEXTO NULL and
                    // DESC_TEXTO 'x' gives an mTexto with only Descripcion set to "x".
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_DESACT_SUBSCRIP_OK", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Wrapping happens for any exception raised inside the try, whether it comes from
                // building parameters, running the mapper or executing inside the helper. Callers
                // cannot tell these sources apart except by the message text.
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA DESHABILITAR PAGO
        /// <summary>
        /// Runs PRC_GET_VTA_DESHABILITAR_PAGO for the language and returns mElemento code and
        /// description pairs.
        /// </summary>
        public List<mElemento> Get_VTA_Deshabilitar_Pago(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                // The positional Int32 constructor sets name, type, value and direction in one
                // step, while the cursor below uses an object initializer to set its direction.
                // Both forms produce a named parameter the helper receives in list order.
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // The list is handed over and not reused afterwards, so the helper is free to read
                // the output cursor from it after execution.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_DESHABILITAR_PAGO", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO DESHABILITAR PAGO
        /// <summary>
        /// Runs PRC_GET_TXT_DESHABILITAR_PAGO and returns mTexto pairs, following the same steps as
        /// every other TXT method in this class.
        /// </summary>
        public List<mTexto> Get_TXT_Deshabilitar_Pago(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // The same TipoPaquete.CONS value is passed here as in every method, so any change
                // to how CONS is handled applies to all of these queries at once.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_DESHABILITAR_PAGO", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA HISTORIAL PAGOS
        /// <summary>
        /// Runs PRC_GET_VTA_HISTORIAL_PAGO and maps its rows into mElemento. The language is the
        /// only input, and nothing identifying a user or an account is sent.
        /// </summary>
        public List<mElemento> Get_VTA_Historial_Pago(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    // Values are read through the string indexer rather than typed getters, which
                    // lets the column hold any type whose string form is acceptable as a code.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_HISTORIAL_PAGO", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO HISTORIAL PAGOS
        /// <summary>
        /// Runs PRC_GET_TXT_HISTORIAL_PAGO and returns mTexto pairs, using the same single language
        /// input as its VTA sibling.
        /// </summary>
        public List<mTexto> Get_TXT_Historial_Pago(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // Same execution path as Get_VTA_Historial_Pago except for the procedure name and
                // the mapper's row type.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_HISTORIAL_PAGO", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA SUBSCRIPCION ACTIVA
        /// <summary>
        /// Runs PRC_GET_VTA_SUBSCRIP_ACTIVA and fills mElemento pairs from the ELEMENTO columns.
        /// </summary>
        public List<mElemento> Get_VTA_Subscripcion_Activa(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // The same "X_CURSOR" literal appears both in the parameter list and in this call,
                // so renaming one without the other breaks the link between them.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_SUBSCRIP_ACTIVA", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO SUBSCRIPCION ACTIVA
        /// <summary>
        /// Runs PRC_GET_TXT_SUBSCRIP_ACTIVA and returns mTexto pairs for the given language.
        /// </summary>
        public List<mTexto> Get_TXT_Subscripcion_Activa(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    // Each row produces exactly one new object, even when both columns are NULL.
                    // In that case an empty mTexto with neither property assigned is added.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_SUBSCRIP_ACTIVA", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA CONFIGURACION
        /// <summary>
        /// Runs PRC_GET_VTA_CONFIGURACION for the language and maps each row into an mElemento.
        /// </summary>
        public List<mElemento> Get_VTA_Configuracion(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // As in the other methods, any list the helper returns is passed back unchanged,
                // without a null check or a copy.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONFIGURACION", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region VISTA TEXTO CONFIGURACION
        /// <summary>
        /// Runs PRC_GET_TXT_CONFIGURACION and maps the TEXTO column pair into mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Configuracion(int lang)
        {
            //Store Procedure
            try
            {
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (oracleDataReader) =>
                {
                    mTexto entidadIntemResult = new mTexto();
                                        
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_TEXTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_TEXTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_TEXTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_TEXTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // Differs from Get_VTA_Configuracion only in the procedure name and the column
                // names, so changes to the shared pattern must be made in both.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONFIGURACION", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region VISTA SUBSCRIPCION CADUCADA
        /// <summary>
        /// Loads the element labels of the expired subscription screen. It follows the same pattern
        /// as the other VTA queries; Get_TXT_Subscripcion_Caducada returns its texts.
        /// </summary>
        public List<mElemento> Get_VTA_Subscripcion_Caducada(int lang)
        {
            //Store Procedure
            try
            {
                // Same per-call parameter list as the other methods, with the language input
                // followed by the output cursor, built fresh so that no state outlives the call.
                List<OracleParameter> oracleParameter = new List<OracleParameter>();
                oracleParameter.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, System.Data.ParameterDirection.Input));
                
                oracleParameter.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = System.Data.ParameterDirection.Output });
                        
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (oracleDataReader) =>
                {
                    mElemento entidadIntemResult = new mElemento();
                                        
                    // As in every VTA mapper, the ELEMENTO columns are read only when not NULL,
                    // and anything skipped stays at the object's own default.
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NAME_ELEMENTO")))
                        entidadIntemResult.Codigo = oracleDataReader["NAME_ELEMENTO"].ToString();
                    if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_ELEMENTO")))
                        entidadIntemResult.Descripcion = oracleDataReader["DESC_ELEMENTO"].ToString();
                    
                    return entidadIntemResult;
                };
                
                // Runs PRC_GET_VTA_SUBSCRIP_CADUCADA through the shared helper with the same
                // cursor name and TipoPaquete.CONS as the rest of this class.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_SUBSCRIP_CADUCADA", oracleParameter, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception ex)
            {
                // Wraps failures the same way as the other methods, so callers of this query also
                // receive only the original message text.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}

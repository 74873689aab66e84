/*
 * Fetches lists of code and description pairs for a given language number, each from its own
 * Oracle stored procedure. Every public method builds a fresh parameter list with the language as
 * input X_LANGUAJE and a ref cursor as output X_CURSOR. It then passes that list, the cursor name
 * and a row mapper to OracleDatabaseHelper.ExecuteToList and returns the mapped list. Procedures
 * whose names contain TXT return NAME_TEXTO and DESC_TEXTO columns mapped into mTexto, and those
 * with VTA return NAME_ELEMENTO and DESC_ELEMENTO mapped into mElemento. The methods share no
 * fields, so they can be called in any order and do not depend on each other's results.
 */
using Oracle.ManagedDataAccess.Client;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace OxygenApi.ApiDb
{
    public partial class VistaBusquedaUserBd
    {
        /// <summary>
        /// Returns the rows of PRC_GET_TXT_VIDEOS for the language number as mTexto objects, one
        /// per cursor row, in the order the helper reads them.
        /// </summary>
        public List<mTexto> Get_TXT_Videos(int lang)
        {
            try
            {
                // A new list per call keeps calls independent; OracleParameter objects are not
                // shared between methods or calls.
                List<OracleParameter> Parameters = new List<OracleParameter>();
                // The language number goes to the procedure unchanged; no range check is made
                // here, so what an unknown number returns is decided by the procedure.
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                // The output cursor is created without a value; after execution the helper reads
                // it by the name passed as the third argument below, so that string and this
                // parameter name must stay identical.
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                // Runs once per cursor row and turns that row into one model object; it reads
                // columns by name, so column order in the procedure's select does not matter.
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    // GetOrdinal throws if the cursor has no NAME_TEXTO column at all, while a
                    // present but NULL value is skipped. The skipped property keeps whatever value
                    // a new mTexto starts with.
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        // ToString turns any column type into text, so a numeric code arrives as
                        // its string form.
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    // Example: a row with NAME_TEXTO set to A and DESC_TEXTO NULL yields an mTexto
                    // whose Codigo is "A" and whose Descripcion is left at its initial value.
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                // The procedure name, the parameter list, the cursor name, the mapper and
                // TipoPaquete.CONS together decide what runs and how results are read; the list
                // returned by the helper is passed straight back to the caller.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_VIDEOS", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                // Any failure, including one from the mapper, reaches the caller as a plain
                // Exception carrying only the original message. Callers cannot catch it by its
                // original type and must rely on the message text.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Same flow as Get_TXT_Videos, calling PRC_GET_TXT_ANALISIS_CULMINADO and returning mTexto
        /// rows.
        /// </summary>
        public List<mTexto> Get_TXT_Analisis_Culminado(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                // The mapper is a fresh lambda per call with no captured state, so concurrent
                // calls do not interfere through it.
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                // An empty cursor gives whatever the helper returns for zero rows; this method
                // adds no check of its own.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_ANALISIS_CULMINADO", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_ANALISIS_CULMINADO and returns mElemento rows; unlike the TXT methods,
        /// its cursor must expose NAME_ELEMENTO and DESC_ELEMENTO.
        /// </summary>
        public List<mElemento> Get_VTA_Analisis_Culminado(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    // Reading NAME_TEXTO here would throw from GetOrdinal, because this cursor's
                    // columns carry the ELEMENTO suffix.
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        // Codigo and Descripcion on mElemento receive the same kind of values as
                        // on mTexto, so callers can treat both lists alike.
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_ANALISIS_CULMINADO", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                // Wrapping in a new Exception drops the original exception and its stack from what
                // the caller sees.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_OPCIONES_SUBSC; the procedure name is shorter than the method name, so
        /// a search by method name will not find it.
        /// </summary>
        public List<mElemento> Get_VTA_Opciones_de_Subscripcion(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                // A misspelled procedure name surfaces only at run time, as the message of the
                // rethrown Exception.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_OPCIONES_SUBSC", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// TXT counterpart of Get_VTA_Opciones_de_Subscripcion, calling PRC_GET_TXT_OPCIONES_SUBSC
        /// and mapping NAME_TEXTO and DESC_TEXTO into mTexto.
        /// </summary>
        public List<mTexto> Get_TXT_Opciones_de_Subscripcion(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                // The cursor name here matches the X_CURSOR parameter added above; renaming one
                // without the other stops the helper from finding the result set.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_OPCIONES_SUBSC", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_INDUSTRIA_PROF with the language number and returns the mElemento rows
        /// it yields.
        /// </summary>
        public List<mElemento> Get_VTA_Industria_Profesion(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    // A NULL DESC_ELEMENTO leaves Descripcion unset rather than holding an empty
                    // string, so callers see the difference between NULL and an empty string.
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_INDUSTRIA_PROF", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_TXT_INDUSTRIA_PROF and returns mTexto rows, pairing with
        /// Get_VTA_Industria_Profesion for the same language number.
        /// </summary>
        public List<mTexto> Get_TXT_Industria_Profesion(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_INDUSTRIA_PROF", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_PERFIL and returns its rows as mElemento objects.
        /// </summary>
        public List<mElemento> Get_VTA_Perfil(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                // Both the input and the output parameter are passed in the same list, input
                // first, matching the order in which they were added.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_PERFIL", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_TXT_PERFIL and returns its rows as mTexto objects.
        /// </summary>
        public List<mTexto> Get_TXT_Perfil(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                // As in every method here, no caching is done, so each call runs the procedure
                // again.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_PERFIL", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_USER_INSTAGRAM; the procedure name uses USER where the method name
        /// says Login_Usuario.
        /// </summary>
        public List<mElemento> Get_VTA_Login_Usuario_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                // The result reflects the database at call time for the given language number
                // only.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_USER_INSTAGRAM", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_TXT_USER_INSTAGRAM and returns mTexto rows built from NAME_TEXTO and
        /// DESC_TEXTO.
        /// </summary>
        public List<mTexto> Get_TXT_Login_Usuario_Instagram(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_USER_INSTAGRAM", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_OXYGEN and returns mElemento rows for the language number.
        /// </summary>
        public List<mElemento> Get_VTA_Oxygen(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                // The generic argument of the mapper, mElemento, sets the element type of the
                // returned list.
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_OXYGEN", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_TXT_OXYGEN and returns mTexto rows for the language number.
        /// </summary>
        public List<mTexto> Get_TXT_Oxygen(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_OXYGEN", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_VTA_CONFIRMAR_CUENTA and returns mElemento rows.
        /// </summary>
        public List<mElemento> Get_VTA_Confirmar_Cuenta(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mElemento> mapper = (reader) =>
                {
                    mElemento objData = new mElemento();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_ELEMENTO")))
                    {
                        objData.Codigo = reader["NAME_ELEMENTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_ELEMENTO")))
                    {
                        objData.Descripcion = reader["DESC_ELEMENTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_VTA_CONFIRMAR_CUENTA", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Calls PRC_GET_TXT_CONFIRMAR_CUENTA and returns mTexto rows. Like the other methods, a
        /// failure comes back as a plain Exception holding only the message.
        /// </summary>
        public List<mTexto> Get_TXT_Confirmar_Cuenta(int lang)
        {
            try
            {
                List<OracleParameter> Parameters = new List<OracleParameter>();
                Parameters.Add(new OracleParameter("X_LANGUAJE", OracleDbType.Int32, lang, ParameterDirection.Input));
                Parameters.Add(new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                OracleDatabaseHelper.RowMapper<mTexto> mapper = (reader) =>
                {
                    mTexto objData = new mTexto();
                    if (!reader.IsDBNull(reader.GetOrdinal("NAME_TEXTO")))
                    {
                        objData.Codigo = reader["NAME_TEXTO"].ToString();
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("DESC_TEXTO")))
                    {
                        objData.Descripcion = reader["DESC_TEXTO"].ToString();
                    }
                    return objData;
                };
                return OracleDatabaseHelper.ExecuteToList("PRC_GET_TXT_CONFIRMAR_CUENTA", Parameters, "X_CURSOR", mapper, TipoPaquete.CONS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}

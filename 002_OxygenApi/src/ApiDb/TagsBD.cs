/*
 * Loads lookup lists from Oracle: all industries, the sub-industries of one industry, and the
 * languages. Each method maps an output cursor row by row into a new list through
 * OracleDatabaseHelperBDInst.ExecuteToList in TipoPaqueteinst.CONS mode, and the methods share no
 * state.
 */
using Oracle.ManagedDataAccess.Client;
using OxygenApi.ApiBD;
using OxygenApi.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace OxygenApi.ApiDb
{
    public class TagsBD
    {
       /// <summary>
       /// Returns one mIndustria for each row of PRC_GET_INDUSTRIAS, and a NULL column leaves that
       /// field at its default.
       /// </summary>
       public List<mIndustria> Get_INDUSTRIAS()
        {
            List<OracleParameter> paramVector = new List<OracleParameter>
                {new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output},                    
            };

            OracleDatabaseHelperBDInst.RowMapper<mIndustria> map = (OracleDataReader oracleDataReader) =>
            {
                mIndustria industria = new mIndustria();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID"))) { industria.id = Convert.ToInt32(oracleDataReader["ID"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NOMBRE"))) { industria.nombre = oracleDataReader["NOMBRE"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESCRIPCION"))) { industria.descripcion = oracleDataReader["DESCRIPCION"].ToString(); }
                return industria;
            };


            // The cursor name passed here must match the name of the output parameter declared
            // above.
            return OracleDatabaseHelperBDInst.ExecuteToList("PRC_GET_INDUSTRIAS", paramVector, "X_CURSOR", map, TipoPaqueteinst.CONS);
        }
       /// <summary>
       /// Passes the industry id as X_ID_INDUSTRIA, so the list holds only the rows that
       /// PRC_GET_SUBINDUSTRIAS returns for that id.
       /// </summary>
       public List<mSubIndustria> Get_SUB_INDUSTRIAS_BY_INDUSTRIAS(int ID_INDUSTRIA)
        {
            List<OracleParameter> paramVector = new List<OracleParameter>
                        {   new OracleParameter("X_ID_INDUSTRIA", OracleDbType.Int32, ID_INDUSTRIA, ParameterDirection.Input),
                            new OracleParameter("X_CURSOR", OracleDbType.RefCursor) { Direction = ParameterDirection.Output },                    
                        };

            OracleDatabaseHelperBDInst.RowMapper<mSubIndustria> map = (OracleDataReader oracleDataReader) =>
            {
                // The parent mIndustria is created first so that its id can be set from the
                // INDUSTRIA column. Only that id is filled, and its nombre and descripcion keep
                // their defaults.
                mSubIndustria subIndustria = new mSubIndustria() { mIndustria = new mIndustria() };
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID"))) { subIndustria.id = Convert.ToInt32(oracleDataReader["ID"]); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("NOMBRE"))) { subIndustria.nombre = oracleDataReader["NOMBRE"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("INDUSTRIA"))) { subIndustria.mIndustria.id = Convert.ToInt32(oracleDataReader["INDUSTRIA"]); }
                return subIndustria;
            };


            return OracleDatabaseHelperBDInst.ExecuteToList("PRC_GET_SUBINDUSTRIAS", paramVector, "X_CURSOR", map, TipoPaqueteinst.CONS);
        }

        /// <summary>
        /// Returns one mLenguaje for each row of PRC_GET_LENGUAJE.
        /// </summary>
        public List<mLenguaje> Get_Lenguajes()
        {
            List<OracleParameter> paramVecModelo = new List<OracleParameter>
            {
                new OracleParameter("X_CURSOR", OracleDbType.RefCursor) {Direction = ParameterDirection.Output}
            };
            OracleDatabaseHelperBDInst.RowMapper<mLenguaje> map = (OracleDataReader oracleDataReader) =>
            {
                mLenguaje lenguaje = new mLenguaje();
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ID_LENGUAJE"))) { lenguaje.id_lenguaje = Convert.ToInt32(oracleDataReader["ID_LENGUAJE"]); }
                // The DESC_LENGUAJE column fills the Lenguaje property, and ABR_LENG fills
                // Abr_Leng.
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("DESC_LENGUAJE"))) { lenguaje.Lenguaje = oracleDataReader["DESC_LENGUAJE"].ToString(); }
                if (!oracleDataReader.IsDBNull(oracleDataReader.GetOrdinal("ABR_LENG"))) { lenguaje.Abr_Leng = oracleDataReader["ABR_LENG"].ToString(); }
                return lenguaje;
            };
            return OracleDatabaseHelperBDInst.ExecuteToList("PRC_GET_LENGUAJE", paramVecModelo, "X_CURSOR", map, TipoPaqueteinst.CONS);
        }


    }
}

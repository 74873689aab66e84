/*
 * Two package kinds, CONS and MANT; the retrieval methods pass CONS to
 * OracleDatabaseHelper.ExecuteToList.
 */
namespace OxygenApi.ApiDb
{
    internal enum TipoPaquete
    {
        CONS = 0,
        MANT = 1
    }
}

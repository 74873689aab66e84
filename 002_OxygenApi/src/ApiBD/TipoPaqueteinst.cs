/*
 * Enumeration of three package kinds, CONS, MANT and ERROR, fixed at 0 to 2.
 */
namespace OxygenApi.ApiBD
{
    internal enum TipoPaqueteinst
    {
        CONS = 0,
        MANT = 1,
        ERROR = 2
    }
}

/*
 * Filter outcome; Fail is 0, so an unassigned value reads as Fail, not NoFiltrado.
 */
namespace OxygenApi.Enum
{
    public enum EstadoFiltro
    {
        Ok = 1,
        Fail = 0,
        NoFiltrado = 2
    }
}

/*
 * Status values range from -1 to 2; Inactivo is 0 and is therefore the default.
 */
namespace OxygenApi.Enum
{
    public enum mHealtStatus
    {
        Activo = 1,
        Falso = -1,
        Inactivo = 0,
        NoFiltrado = 2
    }
}

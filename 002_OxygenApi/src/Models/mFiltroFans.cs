/*
 * Empty class; it declares no properties.
 */
namespace OxygenApi.Models
{
    public class mFiltroFans
    {
    }
}

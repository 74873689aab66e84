/*
 * A plain pair of a code and its description.
 */
namespace OxygenApi.Models
{
    public class mElemento
    {
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}

/*
 * A code and description text pair, collected in mVista.Textos.
 */
namespace OxygenApi.Models
{
    public class mTexto
    {
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}

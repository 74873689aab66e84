/*
 * A message text with a numeric id.
 */
namespace OxygenApi.Models
{
    public class mMensaje
    {
        public int id { get; set; }

        public string Message { get; set; }
    }
}

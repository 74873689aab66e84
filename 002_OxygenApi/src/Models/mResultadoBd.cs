/*
 * Outcome of a database call: an int type code, plus an error code, an error description and a
 * value, all stored as strings.
 */
namespace OxygenApi.Models
{
    public class mResultadoBd
    {
        public int ID_TIPO { get; set; }
        public string ID_ERROR { get; set; }
        public string DES_ERROR { get; set; }
        public string VALOR { get; set; }
    }
}

/*
 * A language with its numeric id, its name and its abbreviation.
 */
namespace OxygenApi.Models
{
    public class mLenguaje
    {
        public int id_lenguaje { get; set; }
        public string Lenguaje { get; set; }
        public string Abr_Leng { get; set; }
    }
}

/*
 * Client account fields shared by requests: id, credentials, location, subscription and free-trial
 * values, names, phone, audience code and language id. mExpancion inherits them, so a field added
 * here appears there as well.
 */
namespace OxygenApi.Models
{
    public class mLogin
    {
        //Id del cliente
        public string PK { get; set; }
        public string User { get; set; }
        public string Pass { get; set; }
        public string Country { get; set; }
        public string Ciudad { get; set; }
        public int Subscripcion { get; set; }
        public int Free_Trial { get; set; }
        public string Nombre { get; set; }
        public string Primer_Apellido { get; set; }
        public string Segundo_Apillido { get; set; }
        public string Num_Telefono { get; set; }
        public string Cod_Audiencia { get; set; }
        public int Id_lenguaje { get; set; }
    }
}

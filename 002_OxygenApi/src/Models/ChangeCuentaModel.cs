namespace OxygenApi.Models
{
    public class ChangeCuentaModel
    {
        public string Email { get; set; }
        public string Nombre { get; set; }
        public string Primer_Apellido { get; set; }
        public string Segundo_Apellido { get; set; }
        public string InstaUserName { get; set; }
        public string Telefono { get; set; }
    }
}

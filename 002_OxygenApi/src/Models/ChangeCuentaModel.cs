/*
 * Request body for changing a user's account details, found by Email. Model validation rejects it
 * when email, first name or first surname is missing.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class ChangeCuentaModel
    {
        [Required]
        public string Email { get; set; }
        [Required]
        public string Nombre { get; set; }
        [Required]
        public string Primer_Apellido { get; set; }
        public string Segundo_Apellido { get; set; }
        public string InstaUserName { get; set; }
        public string Telefono { get; set; }
    }
}

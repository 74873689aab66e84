/*
 * Login request body; validation rejects it when the user name or email, or the password, is
 * missing.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class mLoginRequest
    {
        [Required(ErrorMessage = "Usuario o email es requerido")]
        public string UsernameEmail { get; set; }

        [Required(ErrorMessage = "El password es requerido")]
        public string Password { get; set; }
    }
}

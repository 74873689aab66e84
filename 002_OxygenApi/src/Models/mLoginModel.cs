/*
 * Login form model. Its attributes set the validation messages and labels, the password is marked
 * so it renders masked, and LoginExternos lists the external authentication schemes to offer.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Authentication;

namespace OxygenApi.Models
{
    public class mLoginModel
    {
        [Required(ErrorMessage = "Usuario o email es requerido"), Display(Name = "Usuario o Email*")]
        public string UsernameEmail { get; set; }

        [Required(ErrorMessage = "El password es requerido"), DataType(DataType.Password)]
        [Display(Name = "Contraseña*")]
        public string Password { get; set; }

        public string UrlRetorno { get; set; }

        public List<AuthenticationScheme> LoginExternos { get; set; }
    }
}

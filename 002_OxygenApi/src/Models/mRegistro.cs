/*
 * Registration form model holding personal names, account and Instagram user names, contact data,
 * language, location, and a password with its confirmation. Only Email, Password and
 * ConfirmPassword carry Required. DataType marks how a field is rendered and formatted rather than
 * checking its content.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class mRegistro
    {
        [DataType(DataType.Text, ErrorMessage = "El nombre solo contiene letras")]
        [Display(Name = "Nombre*")]
        public string Nombre { get; set; }

        /// <summary>
        /// UserName and InstaUserName carry no attributes, so they get no validation and no display
        /// name.
        /// </summary>
        public string UserName { get; set; }

        public string InstaUserName { get; set; }

        [DataType(DataType.Text, ErrorMessage = "El apellido solo contiene letras")]
        [Display(Name = "Primer Apellido*")]
        public string Primer_Apellido { get; set; }

        [DataType(DataType.Text, ErrorMessage = "El apellido solo contiene letras")]
        [Display(Name = "Segundo Apellido*")]
        public string Segundo_Apellido { get; set; }

        [Required(ErrorMessage = "Email es requerido"), Display(Name = "Email*")]
        [DataType(DataType.EmailAddress, ErrorMessage = "El correo no tiene el formato requerido")]
        public string Email { get; set; }

        [DataType(DataType.PhoneNumber)]
        [Display(Name = "Número de Teléfono*")]
        public string Phone_Number { get; set; }

        /// <summary>
        /// Lenguaje is an int, so a value that is never posted stays 0.
        /// </summary>
        [Display(Name = "Lenguaje*")]
        public int Lenguaje { get; set; }

        [Display(Name = "País*")]
        public string Country { get; set; }

        [Display(Name = "Ciudad*")]
        public string City { get; set; }

        [Required(ErrorMessage = "El password es requerido"), DataType(DataType.Password)]
        [Display(Name = "Contraseña*")]
        public string Password { get; set; }

        /// <summary>
        /// Compare fails validation unless ConfirmPassword equals Password exactly.
        /// </summary>
        [Required(ErrorMessage = "Debe confirmar el password"), DataType(DataType.Password)]
        [Compare("Password", ErrorMessage = "Los password no coinciden")]
        [Display(Name = "Confirmar contraseña*")]
        public string ConfirmPassword { get; set; }
    }
}

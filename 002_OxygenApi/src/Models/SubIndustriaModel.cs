/*
 * Form model for entering a single sub-industry name, which validation requires to be present.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class SubIndustriaModel
    {
        [Required(ErrorMessage = "El campo Nombre, es requerido")]
        [DataType(DataType.Text)]
        [Display(Description = "Sub-Industria")]
        public string Nombre { get; set; }
    }
}

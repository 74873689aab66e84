/*
 * Form model for an industry and its sub-industries. Validation fails with the Spanish messages
 * shown when the name or the description is missing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class IndustriaModel
    {
        [Required(ErrorMessage = "El campo Nombre, es requerido")]
        [DataType(DataType.Text)]
        [Display(Description = "Industria")]
        public string Nombre { get; set; }

        [Required(ErrorMessage = "El campo Descripcion, es requerido")]
        [DataType(DataType.Text)]
        public string Descripcion { get; set; }

        public List<SubIndustriaModel> SubIndustrias { get; set; }
    }
}

/*
 * Country entity stored through AppDContext.Paises, with a key ID, a short abbreviation, a name
 * and a picture reference; each string is required and length-limited.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class Paises
    {
        [Key]
        public int ID{ get; set; }

        /// <summary>
        /// StringLength fails validation past its limit and, under Entity Framework, also sets the
        /// column's maximum length.
        /// </summary>
        [Required(ErrorMessage ="Abreviatura es un campo requerido")]
        [DataType(DataType.Text, ErrorMessage="Abreviatura debe tener solo Texto")]
        [Display(Name ="Abreviatura", ShortName ="Abrev")]
        [StringLength(20)]
        public string Abreviatura { get; set; }

        [Required(ErrorMessage = "El nombre es un campo Requerido")]
        [DataType(DataType.Text, ErrorMessage = "Nombre debe tener solo Texto")]
        [StringLength(50)]
        [Display(Name ="Nombre")]
        public string Nombre { get; set; }

        /// <summary>
        /// Foto holds a string of at most 100 characters, so it keeps a reference to a picture
        /// rather than the image data.
        /// </summary>
        [Required(ErrorMessage = "La foto es un campo Requerido")]
        [Display(Name = "Foto")]
        [StringLength(100)]
        public string Foto { get; set; }

    }
}

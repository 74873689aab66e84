/*
 * Tag fields of an audience source; the controller turns the posted industry id into its name, and
 * sub_industry receives a name because the sub-industry options use names as values.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class Tags
    {
        [Required]
        [Display(Name = "País")]
        public string country { get; set; }

        public string country_target { get; set; }

        [Required]
        [Display(Name = "Industria")]
        public string industry { get; set; }

        [Required]
        [Display(Name = "Sub Industria")]
        public string sub_industry { get; set; }

        public string tag { get; set; }
    }
}

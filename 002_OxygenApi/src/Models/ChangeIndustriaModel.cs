/*
 * Request body for changing a user's industry and sub-industry, found by Email.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class ChangeIndustriaModel
    {
        [Required]
        public string Email { get; set; }
        [Required]
        public string Industria { get; set; }
        [Required]
        public string SubIndustria { get; set; }
        //pais objetivo
        public string Pais { get; set; }

        //Codigo de audiencia: INDUSTRIA_SUBINDUSTRIA_PAIS
        public override string ToString()
        {
            // "salud", "yoga", "co" gives "SALUD_YOGA_CO"; a null part joins as empty text.
            return (Industria + "_" + SubIndustria + "_" + Pais).ToUpper();
        }
    }
}

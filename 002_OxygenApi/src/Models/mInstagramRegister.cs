/*
 * Registration request that links an Instagram user to an account, with contact data, language,
 * location, target country and industry.
 */
namespace OxygenApi.Models
{
    public class mInstagramRegister
    {
        public string InstagramUser { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public int Lenguaje { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string CountryTarget { get; set; }
        public string Industry { get; set; }
        public string SubIndustry { get; set; }

        //Codigo de audiencia: industria_subindustria_pais objetivo
        public string GetTags()
        {
            // The case is kept as given, unlike ChangeIndustriaModel.ToString: "moda", "ropa",
            // "mx" gives "moda_ropa_mx".
            return Industry + "_" + SubIndustry + "_" + CountryTarget;
        }
    }
}

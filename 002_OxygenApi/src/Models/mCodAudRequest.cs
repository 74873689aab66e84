/*
 * Request that sets a user's audience code from industry, sub-industry and target country.
 */
namespace OxygenApi.Models
{
    public class mCodAudRequest
    {
        //id del usuario
        public string Id { get; set; }
        public string Industria { get; set; }
        public string SubIndustria { get; set; }
        public string CountryTarget { get; set; }
    }
}

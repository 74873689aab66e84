using Newtonsoft.Json;

namespace OxygenApi.Models
{
    /// <summary>
    /// Answer of Google's tokeninfo endpoint for an access token.
    /// </summary>
    public class GoogleApiTokenInfo
    {
        public string email { get; set; }

        public string aud { get; set; }

        [JsonProperty("email_verified")]
        public string emailverified { get; set; }

        public string expires_in { get; set; }
    }
}

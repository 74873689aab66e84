/*
 * External login request: the provider name and the URL to return to.
 */
namespace OxygenApi.Models
{
    public class mLoginExterno
    {
        public string proveedor { get; set; }
        public string returnurl { get; set; }
    }
}

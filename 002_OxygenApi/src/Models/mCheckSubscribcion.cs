/*
 * Request pairing a price id with a customer id.
 */
namespace OxygenApi.Models
{
    public class mCheckSubscribcion
    {
        public string idPrice { get; set; }

        public string IdCustomer { get; set; }
    }
}

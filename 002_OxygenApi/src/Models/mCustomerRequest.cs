/*
 * Request carrying a customer's name, email and phone number.
 */
namespace OxygenApi.Models
{
    public class mCustomerRequest
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }
    }
}

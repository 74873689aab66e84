/*
 * Product line item with name, description and quantity; price and tax are kept as text, so their
 * number format is left to whoever fills and reads them.
 */
namespace OxygenApi.Models
{
    public class ProductoEnzona
    {
        public string name { get; set; }

        public string description { get; set; }

        public int quantity { get; set; }

        public string price { get; set; }

        public string tax { get; set; }
    }
}

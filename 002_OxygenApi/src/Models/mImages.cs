/*
 * Product image, with the foreign key mProductsId and a link to its mProducts.
 */
namespace OxygenApi.Models
{
    public class mImages
    {
        public int id { get; set; }

        public string image { get; set; }

        public string mProductsId { get; set; }

        public mProducts mProducts { get; set; }
    }
}

/*
 * Product entity keyed by the string mProductsId. It owns lists of mPrices and mImages, and each
 * of those points back to it through its own mProductsId and mProducts members.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class mProducts
    {
        [Key]
        public string mProductsId { get; set; }

        public bool active { get; set; }

        public string created { get; set; }

        public string name { get; set; }

        public string Object { get; set; }

        public string updated { get; set; }

        public string description { get; set; }

        public bool livemode { get; set; }

        public string url { get; set; }

        public List<mPrices> mPrices { get; set; }

        public List<mImages> mImages { get; set; }
    }
}

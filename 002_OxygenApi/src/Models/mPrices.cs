/*
 * Price entity keyed by the string mPricesId. It holds the active flag, currency, billing interval
 * and count, usage type and amount, plus a foreign key and a link to its mProducts. The tests read
 * unit_amount back as montosubs.
 */
using System.ComponentModel.DataAnnotations;

namespace OxygenApi.Models
{
    public class mPrices
    {
        [Key]
        public string mPricesId { get; set; }

        public bool active { get; set; }

        public string created { get; set; }

        public string currency { get; set; }

        public string interval { get; set; }

        public int interval_count { get; set; }

        public string usage_type { get; set; }

        public string type { get; set; }

        public int unit_amount { get; set; }

        public decimal unit_amount_decimal { get; set; }

        public string mProductsId { get; set; }

        public mProducts mProducts { get; set; }
    }
}

/*
 * Payment record: the price and user it belongs to, a transaction id, currency, and timestamps
 * kept as strings. It also holds a status code and name, a description, invoice, merchant and
 * terminal numbers, an amount, the items bought and the links.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mPagoEnzona
    {
        public string idPrices { get; set; }

        public string UserId { get; set; }

        public string transaction_uuid { get; set; }

        public string currency { get; set; }

        public string created_at { get; set;}

        public string update_at { get; set; }

        public int status_code { get; set; }

        public string status_denom { get; set; }

        public string description { get; set; }

        public double invoice_number { get; set; }

        public int merchant_op_id { get; set; }

        public double terminal_id { get; set; }

        public AmountEnzona amount { get; set; }
        public List<ProductoEnzona> items { get; set; }

        public List<LinksEnzona> links { get; set; }
    }
}

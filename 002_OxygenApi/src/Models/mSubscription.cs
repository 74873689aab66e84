/*
 * Subscription record in AppDContext, owned by an mUsuario and tied to a price, holding period and
 * lifecycle dates and a status string.
 */
using System;

namespace OxygenApi.Models
{
    public class mSubscription
    {
        /// <summary>
        /// The nullable dates may stay null, while the non-nullable dates hold DateTime.MinValue if
        /// they are never set.
        /// </summary>
        public DateTime? Endedat { get; set; }

        public DateTime StartDate { get; set; }

        public string Status { get; set; }
        public string id { get; set; }

        public DateTime? Cancelat { get; set; }

        public DateTime? Canceledat { get; set; }

        public DateTime Created { get; set; }

        public DateTime CurrentPeriodEnd { get; set; }

        public DateTime CurrentPeriodStart { get; set; }
        public string IdCustomer { get; set; }

        /// <summary>
        /// AppDContext maps this user as the one side of a one-to-many with the user's
        /// mSubscription list.
        /// </summary>
        public mUsuario mUsuario { get; set; }
        public mPrices Prices { get; set; }
    }
}

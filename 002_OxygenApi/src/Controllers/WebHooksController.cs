/*
 * Receives webhook events from Stripe and mirrors prices, products with their images, and
 * subscriptions into the application's database through the shared AppDContext. Each action reads
 * the raw request body, parses it with EventUtility.ParseEvent, and branches on the event type to
 * insert, overwrite or remove the matching row, keyed by the Stripe object id. Subscriptions are
 * linked to a locally stored price and to an Identity user found by the Stripe customer's email.
 * Because of this, the price must already have arrived through the Prices action and the user must
 * already be registered before a subscription arrives. Unrecognised event types are logged and
 * still answered with 200.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using OxygenApi.Data;
using OxygenApi.Models;
using Stripe;

namespace OxygenApi.Controllers
{
    /// <summary>
    /// The [controller] token drops the Controller suffix, so the actions are reached at
    /// api/WebHooks/Prices, api/WebHooks/Product and api/WebHooks/Subscription.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class WebHooksController : Controller
    {
        /// <summary>
        /// Request-scoped database context shared by all three actions; every branch ends with its
        /// own SaveChangesAsync.
        /// </summary>
        private readonly AppDContext _appDContext;
        /// <summary>
        /// Used only by Subscription to resolve the owning user from the Stripe customer's email.
        /// </summary>
        private readonly UserManager<mUsuario> gestionUsuarios;
        public WebHooksController(AppDContext appDContext, UserManager<mUsuario> gestionUsuarios)
        {
            this._appDContext = appDContext;
            this.gestionUsuarios = gestionUsuarios;
        }

        [HttpPost]
        public async Task<IActionResult> Prices()
        {
            String json;
            // The body is read whole as text because EventUtility.ParseEvent takes the JSON string
            // rather than a bound model.
            json = await new StreamReader(HttpContext.Request.Body).ReadToEndAsync();

            try
            {
                // A StripeException raised here or in any branch becomes a 400 carrying its
                // message; other exceptions, such as an overflow in Convert.ToInt32, leave the
                // action unhandled.
                var stripeEvent = EventUtility.ParseEvent(json);
                if (stripeEvent.Type == EventTypes.PriceCreated)
                {
                    // The local row reuses the Stripe price id as its key and the Stripe product
                    // id as its foreign key, which is what lets the update and delete branches
                    // find it with FindAsync.
                    var PriceCreated = stripeEvent.Data.Object as Stripe.Price;
                    // Amounts stay in Stripe's smallest currency unit, so a unit_amount of 1999
                    // stores 1999, not 19.99. ToLongDateString keeps only the date in the server's
                    // current culture and discards the time. The Recurring fields are read
                    // directly, so the mapping assumes a recurring price.
                    mPrices DBprice = new mPrices
                    {
                        active = PriceCreated.Active,
                        created = PriceCreated.Created.ToLongDateString(),
                        mPricesId = PriceCreated.Id,
                        mProductsId = PriceCreated.ProductId,
                        currency = PriceCreated.Currency,
                        interval = PriceCreated.Recurring.Interval,
                        interval_count = Convert.ToInt32(PriceCreated.Recurring.IntervalCount),
                        usage_type = PriceCreated.Recurring.UsageType,
                        type = PriceCreated.Type,
                        unit_amount = Convert.ToInt32(PriceCreated.UnitAmount),
                        unit_amount_decimal = PriceCreated.UnitAmountDecimal.Value
                    };
                    await _appDContext.mPrices.AddAsync(DBprice);
                    await _appDContext.SaveChangesAsync();
                }
                else if (stripeEvent.Type == EventTypes.PriceUpdated)
                {
                    var PriceUpdate = stripeEvent.Data.Object as Stripe.Price;
                    // FindAsync looks the row up by primary key, which is the Stripe price id
                    // stored at creation.
                    var PriceDBUpdate = await _appDContext.mPrices.FindAsync(PriceUpdate.Id);
                    PriceDBUpdate.active = PriceUpdate.Active;
                    PriceDBUpdate.currency = PriceUpdate.Currency;
                    // Unlike Convert.ToInt32 in the create branch, this cast reads .Value, so
                    // UnitAmount must be present, and a value beyond int range is truncated
                    // instead of raising an error.
                    PriceDBUpdate.unit_amount = (int)PriceUpdate.UnitAmount.Value;
                    PriceDBUpdate.unit_amount_decimal = PriceUpdate.UnitAmountDecimal.Value;
                    PriceDBUpdate.created = PriceUpdate.Created.ToLongDateString();
                    PriceDBUpdate.usage_type = PriceUpdate.Recurring.UsageType;
                    PriceDBUpdate.type = PriceUpdate.Type;
                    PriceDBUpdate.interval = PriceUpdate.Recurring.Interval;
                    PriceDBUpdate.interval_count = (int)PriceUpdate.Recurring.IntervalCount;

                    // Marking the entity Modified makes EF write every column, not only those
                    // whose values changed.
                    _appDContext.Entry(PriceDBUpdate).State = Microsoft.EntityFrameworkCore.EntityState.Modified;

                    await _appDContext.SaveChangesAsync();

                }
                else if (stripeEvent.Type == EventTypes.PriceDeleted)
                {
                    var PriceDeleted = stripeEvent.Data.Object as Stripe.Price;
                    var DBprice = await _appDContext.mPrices.FindAsync(PriceDeleted.Id);
                    _appDContext.mPrices.Remove(DBprice);

                    await _appDContext.SaveChangesAsync();
                }
                else
                {
                    Console.WriteLine("Unhandled event type: {0}", stripeEvent.Type);
                }

                return Ok();

            }
            catch (StripeException e)
            {
                return BadRequest(e.Message);
            }

        }



        [HttpPost]
        public async Task<IActionResult> Product()
        {
            String json;
            json = await new StreamReader(HttpContext.Request.Body).ReadToEndAsync();

            try
            {
                // Product events follow the same create, overwrite and delete pattern as prices,
                // with images kept in a separate table keyed by product id.
                var stripeEvent = EventUtility.ParseEvent(json);

                if (stripeEvent.Type == EventTypes.ProductCreated)
                {
                    var ProductCreated = stripeEvent.Data.Object as Stripe.Product;

                    mProducts DBProduct = new mProducts()
                    {
                        active = ProductCreated.Active,
                        created = ProductCreated.Created.ToLongDateString(),
                        mProductsId = ProductCreated.Id,
                        name = ProductCreated.Name,
                        Object = ProductCreated.Object,
                        updated = ProductCreated.Updated.ToLongDateString(),
                        description = ProductCreated.Description,
                        livemode = ProductCreated.Livemode,
                        url = ProductCreated.Url
                    };
                    // The product is saved before its images so that every image row points at a
                    // product row that already exists.
                    await _appDContext.mProducts.AddAsync(DBProduct);
                    await _appDContext.SaveChangesAsync();

                    // One mImages row is written per image URL, each with its own
                    // SaveChangesAsync; a product with no images adds none.
                    foreach (String image in ProductCreated.Images)
                    {
                        mImages DBImage = new mImages
                        {
                            image = image,
                            mProductsId = ProductCreated.Id
                        };
                        await _appDContext.mImages.AddAsync(DBImage);
                        await _appDContext.SaveChangesAsync();
                    }

                }
                else if (stripeEvent.Type == EventTypes.ProductUpdated)
                {
                    var productUpdated = stripeEvent.Data.Object as Stripe.Product;

                    // Only the descriptive fields are refreshed here; the id, creation date and
                    // Object value set at creation are left as they are.
                    var DBProductUpdate = await _appDContext.mProducts.FindAsync(productUpdated.Id);
                    DBProductUpdate.active = productUpdated.Active;
                    DBProductUpdate.description = productUpdated.Description;
                    DBProductUpdate.updated = productUpdated.Updated.ToLongDateString();
                    DBProductUpdate.name = productUpdated.Name;
                    DBProductUpdate.livemode = productUpdated.Livemode;
                    DBProductUpdate.url = productUpdated.Url;

                    _appDContext.Entry(DBProductUpdate).State = Microsoft.EntityFrameworkCore.EntityState.Modified;

                    await _appDContext.SaveChangesAsync();

                }
                else if (stripeEvent.Type == EventTypes.ProductDeleted)
                {
                    var ProductDeleted = stripeEvent.Data.Object as Stripe.Product;
                    var DBProduct = await _appDContext.mProducts.FindAsync(ProductDeleted.Id);
                    // The product's images are queued for removal together with the product, and
                    // the single SaveChangesAsync below commits both deletions at once.
                    _appDContext.mImages.RemoveRange(_appDContext.mImages.Where(i => i.mProductsId == ProductDeleted.Id));
                    _appDContext.mProducts.Remove(DBProduct);
                    await _appDContext.SaveChangesAsync();

                }
                else
                {
                    Console.WriteLine("Unhandled event type: {0}", stripeEvent.Type);
                }

                return Ok();

            }
            catch (StripeException e)
            {
                return BadRequest(e.Message);
            }

        }
        [HttpPost]
        public async Task<IActionResult> Subscription()
        {
            String json;
            json = await new StreamReader(HttpContext.Request.Body).ReadToEndAsync();

            // Parsing happens before the try, so only failures after parsing are caught and turned
            // into a 400.
            var subcripcionObject = new mSubscription();
            var stripeEvent = EventUtility.ParseEvent(json);

            try
            {
                Console.WriteLine("Webhook notification with type: " + stripeEvent.Type + " found for " + stripeEvent.Id);

                switch (stripeEvent.Type)
                {
                    case EventTypes.CustomerSubscriptionCreated:
                        // Data is not taken from the event's own subscription object. The action
                        // lists every subscription Stripe holds for that customer and copies the
                        // first entry returned.
                        var subscriptionCreated = stripeEvent.Data.Object as Stripe.Subscription;
                        var serviceListCustomers = new SubscriptionService();
                        var options = new SubscriptionListOptions
                        {
                            Customer = subscriptionCreated.CustomerId
                        };
                        var subsListCreated = serviceListCustomers.List(options);
                       

                        subcripcionObject.id = subsListCreated.Data[0].Id;
                        subcripcionObject.IdCustomer = subsListCreated.Data[0].CustomerId;
                        subcripcionObject.StartDate = subsListCreated.Data[0].StartDate;
                        subcripcionObject.Status = subsListCreated.Data[0].Status;
                        subcripcionObject.Cancelat = subsListCreated.Data[0].CancelAt;
                        subcripcionObject.Canceledat = subsListCreated.Data[0].CanceledAt;
                        subcripcionObject.Created = subsListCreated.Data[0].Created;
                        // The current period bounds come from the first subscription item rather
                        // than from the subscription itself.
                        subcripcionObject.CurrentPeriodEnd = subsListCreated.Data[0].Items.Data[0].CurrentPeriodEnd;
                        subcripcionObject.CurrentPeriodStart = subsListCreated.Data[0].Items.Data[0].CurrentPeriodStart;
                        subcripcionObject.Endedat = subsListCreated.Data[0].EndedAt;

                        // The price is resolved against the local mPrices table, so it links only
                        // if the Prices webhook stored that price id earlier.
                        var priceid = subsListCreated.Data[0].Items.Data[0].Price.Id;
                        subcripcionObject.Prices = await _appDContext.mPrices.FindAsync(priceid);

                        var customerService = new CustomerService();
                        // The customer is fetched from Stripe because the subscription carries
                        // only its id; the email on that customer is the key for finding the local
                        // user.
                        var customer = customerService.Get(subscriptionCreated.CustomerId);


                        var user = await gestionUsuarios.FindByEmailAsync(customer.Email);
                        subcripcionObject.mUsuario = user;
                        await _appDContext.mSubscription.AddAsync(subcripcionObject);
                        await _appDContext.SaveChangesAsync();

                        break;

                    // For a completed schedule, only Status is synchronised, again taken from the
                    // first subscription listed for the schedule's customer.
                    case EventTypes.SubscriptionScheduleCompleted:

                        var service = new SubscriptionService();
                        var schedule = stripeEvent.Data.Object as Stripe.SubscriptionSchedule;
                        var listOptions = new SubscriptionListOptions
                        {
                            Customer = schedule.CustomerId
                        };
                        var subs = service.List(listOptions);

                        var subscomp = await _appDContext.mSubscription.FindAsync(subs.Data[0].Id);
                        subscomp.Status = subs.Data[0].Status;
                        // Update marks the whole entity as modified, so every column is rewritten
                        // even though only Status changed.
                        _appDContext.mSubscription.Update(subscomp);
                        await _appDContext.SaveChangesAsync();

                        break;
                    // These event types are matched but do nothing, so they fall through to the
                    // 200 response like unhandled ones.
                    case EventTypes.CustomerSubscriptionUpdated:


                        break;
                    case EventTypes.CustomerSubscriptionDeleted:


                        break;
                    case EventTypes.CustomerSubscriptionTrialWillEnd:


                        break;

                }

                return Ok();

            }
            catch (Exception ex)
            {
                Console.WriteLine($"Something failed {ex}");
                return BadRequest();
            }
        }

    }

}

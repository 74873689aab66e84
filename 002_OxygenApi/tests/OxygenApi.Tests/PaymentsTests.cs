/*
 * Exercises the payment endpoints against the one app and database that the "app" collection
 * shares. Pay builds the test data in three ways: it creates Identity users through UserManager,
 * posts objects to the /_{kind} routes of the Stripe server configured at Urls:Stripe, and wraps
 * objects as Stripe event JSON to post to the app's webhooks. Catalogue uses all three so a
 * product and price exist both in Stripe and, through the webhooks, in the database. Each test
 * then calls one endpoint and checks the response, or reads rows back through Pay.Db.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OxygenApi.Data;
using OxygenApi.Models;
using Xunit;

namespace OxygenApi.Tests
{
    /// <summary>Test data for the payment jobs: Identity users, DB rows, what the Stripe stand-in holds, events.</summary>
    public static class Pay
    {
        /// <summary>
        /// Opens its own DI scope so the AppDContext is a fresh scoped instance that reads what the
        /// app's requests committed. The scope and context are disposed as soon as read returns, so
        /// read must materialise its result (Single, Any, a tuple) rather than return a deferred
        /// query.
        /// </summary>
        public static T Db<T>(WebApplicationFactory<Program> factory, Func<AppDContext, T> read)
        {
            using var scope = factory.Services.CreateScope();
            return read(scope.ServiceProvider.GetRequiredService<AppDContext>());
        }

        /// <summary>
        /// Creates a password-less user with a unique name and fails the test at once if Identity
        /// rejects it. The returned object is the one saved, so its Id and Email match the stored
        /// row; idCustomer, when given, links the user to that customer id from the start.
        /// </summary>
        public static async Task<mUsuario> User(WebApplicationFactory<Program> factory, string idCustomer = null)
        {
            using var scope = factory.Services.CreateScope();
            var name = AppCollection.Unique("pay");
            var user = new mUsuario { UserName = name, Email = name + "@pay.test", IdCustomer = idCustomer };
            Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().CreateAsync(user)).Succeeded);
            return user;
        }

        /// <summary>Hands the Stripe stand-in an object (POST /stripe/_{kind}) and returns it as held.</summary>
        public static async Task<JsonElement> Hold(WebApplicationFactory<Program> factory, string kind, object value)
        {
            // The base URL comes from the app's own configuration, so the test writes to the same
            // Stripe server the app reads from.
            var stripe = factory.Services.GetRequiredService<IConfiguration>()["Urls:Stripe"];
            // A plain HttpClient is needed because the factory's clients only reach the in-memory
            // app, not an outside URL.
            var response = await new HttpClient().PostAsJsonAsync(stripe + "/_" + kind, value);
            response.EnsureSuccessStatusCode();
            // The body is the object as the server stored it, including fields it fills in itself;
            // the customers and charges calls read the generated id from it.
            return await response.Content.ReadFromJsonAsync<JsonElement>();
        }

        /// <summary>
        /// The same anonymous object serves both to put the product into Stripe and as the
        /// data.object of a product.created event.
        /// </summary>
        public static object Product(string id, string name) => new
        {
            id, @object = "product", active = true, created = 1700000000, updated = 1700000000, name,
            description = "Monthly growth", images = new[] { "https://img.test/" + id + ".png" }, livemode = false
        };

        /// <summary>
        /// count becomes recurring.interval_count, which the Enzona test reads back as the number
        /// of months a subscription lasts; unit_amount_decimal is derived from amount so the two
        /// fields never disagree.
        /// </summary>
        public static object Price(string id, string product, int amount = 999, int count = 3) => new
        {
            id, @object = "price", active = true, created = 1700000000, currency = "usd", product, type = "recurring",
            unit_amount = amount, unit_amount_decimal = amount.ToString(),
            recurring = new { interval = "month", interval_count = count, usage_type = "licensed" }
        };

        /// <summary>
        /// Each event gets a unique id, and api_version is taken from the Stripe library the app
        /// uses so the event's version matches what that library expects when it parses the body.
        /// </summary>
        public static StringContent Event(string type, object data) => new StringContent(
            JsonSerializer.Serialize(new
            {
                id = AppCollection.Unique("evt_"), @object = "event", api_version = Stripe.StripeConfiguration.ApiVersion,
                created = 1700000000, type, data = new { @object = data }
            }), Encoding.UTF8, "application/json");

        /// <summary>A product and its price stored in the DB as the webhooks store them, and held by the stand-in.</summary>
        public static async Task<(string product, string price)> Catalogue(WebApplicationFactory<Program> factory, int count = 3)
        {
            // Unique ids keep tests in the shared database from colliding on product or price
            // rows.
            string product = AppCollection.Unique("prod_"), price = AppCollection.Unique("price_");
            var client = factory.CreateClient();
            await Hold(factory, "products", Product(product, "Plan " + product));
            await Hold(factory, "prices", Price(price, product, count: count));
            (await client.PostAsync("/api/WebHooks/Product", Event("product.created", Product(product, "Plan " + product)))).EnsureSuccessStatusCode();
            (await client.PostAsync("/api/WebHooks/Prices", Event("price.created", Price(price, product, count: count)))).EnsureSuccessStatusCode();
            // Both webhook calls must succeed before this returns, so callers can rely on the
            // product and price rows existing.
            return (product, price);
        }
    }

    /// <summary>
    /// Tests in this collection share the injected factory and run one after another, never in
    /// parallel.
    /// </summary>
    [Collection("app")]
    public class PaymentsTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public PaymentsTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        [Fact]
        public async Task CreateCustomerSavesTheStripeIdOnTheUser()
        {
            // The user must exist before the call; the test expects the endpoint to find it by
            // Email and save the new customer id on it.
            var user = await Pay.User(factory);

            var response = await factory.CreateClient().PostAsJsonAsync("/CreateCustomer",
                new { Name = "Ana", Email = user.Email, PhoneNumber = "+5355555555" });

            response.EnsureSuccessStatusCode();
            // cus_ is Stripe's customer id prefix, so this checks that an id came back from Stripe
            // and was written to the user row.
            Assert.StartsWith("cus_", Pay.Db(factory, db => db.Users.Single(u => u.Id == user.Id).IdCustomer));
        }

        [Fact]
        public async Task CreateSessionForAStoredPrice()
        {
            var (_, price) = await Pay.Catalogue(factory);
            // This customer exists only in Stripe; its id is the one the server generated.
            var customer = (await Pay.Hold(factory, "customers", new { email = "a@pay.test" })).GetProperty("id").GetString();

            var response = await factory.CreateClient().PostAsJsonAsync("/CreateSession", new { idPrice = price, IdCustomer = customer });

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Only checks that the JSON body carries a Checkout Session id, which Stripe prefixes
            // with cs_.
            Assert.Contains("\"id\":\"cs_", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task CustomerPortalRedirectsToThePortalSession()
        {
            var customer = (await Pay.Hold(factory, "customers", new { email = "a@pay.test" })).GetProperty("id").GetString();
            // Redirects are not followed, so the 302 and its Location header can be checked
            // instead of the Stripe page.
            var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

            var response = await client.PostAsync("/CustomerPortal", new FormUrlEncodedContent(new Dictionary<string, string> { ["IdCustomer"] = customer }));

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // The redirect must point into the configured Stripe server at a billing portal
            // session, whose ids start with bps_.
            Assert.StartsWith(factory.Services.GetRequiredService<IConfiguration>()["Urls:Stripe"] + "/p/session/bps_", response.Headers.Location.ToString());
        }

        [Fact]
        public async Task CheckoutShowsProductsWithTheirPrices()
        {
            var (product, price) = await Pay.Catalogue(factory);

            var page = await factory.CreateClient().GetStringAsync("/checkout");

            Assert.Contains("Plan " + product, page);
            // The price id must appear as its own table cell, which shows the page lists each
            // price under its product.
            Assert.Contains("<td>" + price + "</td>", page);
        }

        /// <summary>
        /// Each screen is only checked for its h1 title; /CustomerPortal answers a GET with a page,
        /// while the POST in the test above redirects.
        /// </summary>
        [Theory]
        [InlineData("/CustomerPortal", "Customer portal")]
        [InlineData("/WalletPay", "Wallet")]
        [InlineData("/checkoutcancel", "Checkout cancelled")]
        [InlineData("/checkoutsuccesscshtml", "Checkout completed")]
        public async Task PaymentScreensRender(string url, string title)
        {
            Assert.Contains("<h1>" + title + "</h1>", await factory.CreateClient().GetStringAsync(url));
        }

        [Fact]
        public async Task EnzonaSubscriptionEndsAfterThePricesIntervalCount()
        {
            // With interval_count 3 the subscription must last three months: a start on the 10th
            // of a month gives an end on the 10th three months later.
            var (_, price) = await Pay.Catalogue(factory, count: 3);
            // The user needs a unique customer id because the subscription row is looked up by
            // IdCustomer below.
            var user = await Pay.User(factory, AppCollection.Unique("cus_"));

            var response = await factory.CreateClient().PostAsJsonAsync("/api/Enzona/CrearSubscripcion",
                new { idPrices = price, UserId = user.Id, transaction_uuid = "t-1", amount = new { total = "9.99" } });

            response.EnsureSuccessStatusCode();
            var sub = Pay.Db(factory, db => db.mSubscription.Single(s => s.IdCustomer == user.IdCustomer));
            Assert.Equal("active", sub.Status);
            // Only the date parts are compared, so the time of day doesn't matter; Endedat.Value
            // throws, failing the test, if no end date was stored.
            Assert.Equal(sub.StartDate.AddMonths(3).Date, sub.Endedat.Value.Date);
            Assert.Equal(sub.CurrentPeriodStart.AddMonths(3).Date, sub.CurrentPeriodEnd.Date);
            // Reads the subscription's user and price keys through their navigations; AsEnumerable
            // moves the step to memory first because C# expression trees can't hold a tuple
            // literal.
            Assert.Equal((user.Id, price), Pay.Db(factory, db => db.mSubscription.Where(s => s.id == sub.id).Select(s => new { s.mUsuario.Id, s.Prices.mPricesId }).AsEnumerable().Select(s => (s.Id, s.mPricesId)).Single()));
        }

        [Fact]
        public async Task EnzonaInsertMessageStoresTheMessage()
        {
            var message = AppCollection.Unique("hola ");

            // The message is URL-escaped since it contains a space; the reply repeats it unescaped
            // inside a fixed sentence.
            var answer = await factory.CreateClient().GetStringAsync("/api/Enzona/InsertMessage?message=" + Uri.EscapeDataString(message));

            Assert.Equal("Mensaje " + message + " resivido correctamente", answer);
            Assert.True(Pay.Db(factory, db => db.Mensajes.Any(m => m.Message == message)));
        }

        [Fact]
        public async Task CatalogueCallsReturnWhatStripeHolds()
        {
            var (product, price) = await Pay.Catalogue(factory);
            // The charge id is generated by the server, while the payment method is given a fixed
            // id and card last4 4242.
            var charge = (await Pay.Hold(factory, "charges", new { amount = 999, currency = "usd", customer = "cus_PLACEHOLDER", paid = true })).GetProperty("id").GetString();
            await Pay.Hold(factory, "payment_methods", new { id = "pm_PLACEHOLDER", type = "card", customer = "cus_PLACEHOLDER", card = new { last4 = "4242" } });
            var client = factory.CreateClient();

            // Each endpoint is matched by substring on a serialized id, so the check still passes
            // when Stripe holds objects from other tests too.
            Assert.Contains("\"id\":\"" + product + "\"", await client.GetStringAsync("/api/ProductPrices/Get"));
            Assert.Contains("\"id\":\"" + price + "\"", await client.GetStringAsync("/api/ProductPrices/GetAllPrices"));
            Assert.Contains("\"id\":\"" + charge + "\"", await client.GetStringAsync("/api/ProductPrices/BalanceHistory"));
            Assert.Contains("\"last4\":\"4242\"", await client.GetStringAsync("/api/ProductPrices/PaymentMethod"));
        }
    }
}

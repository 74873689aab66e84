/*
 * Integration tests that post payment webhook events to the running app and check the database.
 * Each test builds its catalogue, user or held objects through the Pay helpers, posts an event
 * built by Pay.Event to a webhook route, then reads the stored rows back with Pay.Db. All tests
 * share one factory, and so one database, which is why ids are made unique rather than cleared
 * between tests.
 */
using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace OxygenApi.Tests
{
    /// <summary>
    /// Being in the "app" collection means xUnit runs these tests one after another and injects the
    /// collection's shared factory through the constructor.
    /// </summary>
    [Collection("app")]
    public class WebHooksTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public WebHooksTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        [Fact]
        public async Task ProductAndPriceEventsCreateUpdateAndDeleteThem()
        {
            var (product, price) = await Pay.Catalogue(factory);
            var client = factory.CreateClient();
            // The catalogue setup is expected to store exactly one image for the product, whose
            // path ends in the product id and ".png".
            Assert.Equal(1, Pay.Db(factory, db => db.mImages.Count(i => i.mProductsId == product && i.image.EndsWith(product + ".png"))));

            (await client.PostAsync("/api/WebHooks/Product", Pay.Event("product.updated", Pay.Product(product, "Gold " + product)))).EnsureSuccessStatusCode();
            (await client.PostAsync("/api/WebHooks/Prices", Pay.Event("price.updated", Pay.Price(price, product, amount: 1999)))).EnsureSuccessStatusCode();
            // Both asserts read through fresh Pay.Db calls, so they see what the webhooks
            // committed.
            Assert.Equal("Gold " + product, Pay.Db(factory, db => db.mProducts.Find(product).name));
            Assert.Equal(1999, Pay.Db(factory, db => db.mPrices.Find(price).unit_amount));

            (await client.PostAsync("/api/WebHooks/Prices", Pay.Event("price.deleted", Pay.Price(price, product)))).EnsureSuccessStatusCode();
            (await client.PostAsync("/api/WebHooks/Product", Pay.Event("product.deleted", Pay.Product(product, "Gold " + product)))).EnsureSuccessStatusCode();
            // Deleting the price before the product keeps each delete on its own row.
            Assert.Null(Pay.Db(factory, db => db.mPrices.Find(price)));
            Assert.Null(Pay.Db(factory, db => db.mProducts.Find(product)));
        }

        [Theory]
        [InlineData("/api/WebHooks/Prices", "price.unknown")]
        [InlineData("/api/WebHooks/Product", "product.unknown")]
        public async Task UnhandledEventsStoreNothing(string url, string type)
        {
            // The unique id keeps this row apart from data that other tests left in the shared
            // database.
            var id = AppCollection.Unique("x_");
            var data = type.StartsWith("price") ? Pay.Price(id, "prod_none") : Pay.Product(id, "Plan " + id);

            var response = await factory.CreateClient().PostAsync(url, Pay.Event(type, data));

            // Unknown event types are still acknowledged with 200, yet neither table may gain a
            // row with the id.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.False(Pay.Db(factory, db => db.mPrices.Any(p => p.mPricesId == id) || db.mProducts.Any(p => p.mProductsId == id)));
        }

        [Fact]
        public async Task SubscriptionEventsStoreAndCompleteTheHeldSubscription()
        {
            var (_, price) = await Pay.Catalogue(factory);
            var user = await Pay.User(factory);
            var customer = (await Pay.Hold(factory, "customers", new { email = user.Email })).GetProperty("id").GetString();
            var held = new
            {
                customer, status = "active", start_date = 1700000000,
                items = new { @object = "list", data = new[] { new { id = "si_1", @object = "subscription_item",
                    current_period_start = 1700000000, current_period_end = 1707776000, price = Pay.Price(price, "prod_x") } } }
            };
            var client = factory.CreateClient();

            var unpaid = await client.PostAsync("/api/WebHooks/Subscription", Pay.Event("customer.subscription.created", new { id = "sub_x", @object = "subscription", customer }));
            // "sub_x" was never held, so the handler cannot load it and must reject the event with
            // 400.
            Assert.Equal(HttpStatusCode.BadRequest, unpaid.StatusCode);

            var sub = (await Pay.Hold(factory, "subscriptions", held)).GetProperty("id").GetString();
            (await client.PostAsync("/api/WebHooks/Subscription", Pay.Event("customer.subscription.created", new { id = sub, @object = "subscription", customer }))).EnsureSuccessStatusCode();
            var stored = Pay.Db(factory, db => db.mSubscription.Where(s => s.IdCustomer == customer)
                .Select(s => new { s.id, s.Status, UserId = s.mUsuario.Id, PriceId = s.Prices.mPricesId, s.CurrentPeriodEnd }).Single());
            // Only the date part of the stored period end is compared, so the time of day from
            // converting the Unix seconds does not affect the check.
            Assert.Equal((sub, "active", user.Id, price, new DateTime(2024, 2, 12)), (stored.id, stored.Status, stored.UserId, stored.PriceId, stored.CurrentPeriodEnd.Date));

            // The same subscription is held again as past_due, and a schedule event must copy that
            // new status into the stored row.
            await Pay.Hold(factory, "subscriptions", new { id = sub, held.customer, status = "past_due", held.start_date, held.items });
            (await client.PostAsync("/api/WebHooks/Subscription", Pay.Event("subscription_schedule.completed", new { id = "sub_sched_1", @object = "subscription_schedule", customer }))).EnsureSuccessStatusCode();
            Assert.Equal("past_due", Pay.Db(factory, db => db.mSubscription.Find(sub).Status));
        }
    }
}

/*
 * Exercises the clients API over HTTP. A client is created from a nested JSON body and read back
 * by Instagram id, by username and in both full lists, and an unknown name must give 404. A client
 * fan is written through IClientFanService, then edited and sent back through Updatefanclient.
 * Responses are parsed as JToken, so fields are checked under the names the API actually sends. An
 * Id the API can't use must end in 500 while the fan list keeps answering.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class ClientsTests
    {
        private readonly WebApplicationFactory<Program> factory;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own HttpClient on the
        /// shared app.
        /// </summary>
        private readonly HttpClient client;

        public ClientsTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            client = factory.CreateClient();
        }

        /// <summary>
        /// Asserts 200 before parsing, so a failing call reports its status code rather than a JSON
        /// parse error.
        /// </summary>
        private static async Task<JToken> Json(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ClientCreatedThroughTheApiIsReadBackByIdAndByName()
        {
            // igid goes into info.id as the Instagram id; it differs from the stored "id" the API
            // returns.
            string igid = AppCollection.Unique("igc"), username = AppCollection.Unique("cli");
            var created = await Json(await client.PostAsJsonAsync("/api/Clients/Create", new
            {
                info = new { id = igid, username, email = username + "@mail.example", client_count_followers = 1200 },
                audience_status = new { status = 0 },
                tags = new { country = "ES", country_target = "MX", industry = "MODA", sub_industry = "ROPA", tag = "MODA_ROPA_MX" },
                posts = new[] { new { edge_liked_by = new { count = 15 }, edge_media_to_comment = new { count = 4 } } },
                FechaIngreso = "2024-05-01T00:00:00Z"
            }));
            // The returned "id" is the API's own key; the lookup below is by igid yet must return
            // this same id.
            string id = (string)created["id"];
            Assert.NotNull(id);

            var byId = await Json(await client.GetAsync("/api/Clients/GetClients?id=" + igid));
            Assert.Equal(id, (string)byId["id"]);
            Assert.Equal(1200, (int)byId["info"]["client_count_followers"]);
            Assert.Equal("MODA_ROPA_MX", (string)byId["tags"]["tag"]);
            // Compares both post counts in one tuple: 15 likes and 4 comments.
            Assert.Equal((15, 4), ((int)byId["posts"][0]["edge_liked_by"]["count"], (int)byId["posts"][0]["edge_media_to_comment"]["count"]));
            var byName = await Json(await client.GetAsync("/api/Clients/GetClientsbyName?name=" + username));
            Assert.Equal(igid, (string)byName["info"]["id"]);
            // Get and GetClients without an id return arrays; Assert.Contains enumerates the
            // JToken's elements.
            Assert.Contains(await Json(await client.GetAsync("/api/Clients/Get")), c => (string)c["id"] == id);
            Assert.Contains(await Json(await client.GetAsync("/api/Clients/GetClients")), c => (string)c["id"] == id);
        }

        [Fact]
        public async Task UnknownClientNameIsNotFound()
        {
            var response = await client.GetAsync("/api/Clients/GetClientsbyName?name=" + AppCollection.Unique("nobody"));

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Fact]
        public async Task ClientFanIsListedAndReplaced()
        {
            string igid = AppCollection.Unique("igf");
            // The fan is written directly through the service; the returned object, with whatever
            // Create set on it, is the one later edited and posted back.
            var fan = factory.Services.GetRequiredService<IClientFanService>().Create(new mClientFan
            {
                user_igid = igid,
                username = igid,
                followed = new List<mFollowed> { new mFollowed { followed = "igc", currentFollower = true, fechaseguido = DateTime.UtcNow.Date } },
                empathy_level = new List<Empatylevel>()
            });
            Assert.Contains(await Json(await client.GetAsync("/api/Clients/Get1")), f => (string)f["user_igid"] == igid);

            fan.fan_name = "Nombre " + igid;
            fan.empathy_level.Add(new Empatylevel { clientuser_igid = "igc", empaty = 50 });
            Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("/api/Clients/Updatefanclient", fan)).StatusCode);

            // Single also fails the test if the same user_igid appears twice in the list.
            var stored = (await Json(await client.GetAsync("/api/Clients/Get1"))).Single(f => (string)f["user_igid"] == igid);
            Assert.Equal(fan.fan_name, (string)stored["fan_name"]);
            // empaty is read as decimal, so the expected value is the decimal 50m.
            Assert.Equal(50m, (decimal)stored["empathy_level"][0]["empaty"]);
        }

        [Fact]
        public async Task ClientFanWithAMalformedIdIsAProblemNotACrash()
        {
            // The Id can't be used by the API, which must answer 500; the Get1 call afterwards
            // checks the app still serves requests.
            var response = await client.PostAsJsonAsync("/api/Clients/Updatefanclient", new { Id = "not-an-object-id", username = "x" });

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Clients/Get1")).StatusCode);
        }
    }
}

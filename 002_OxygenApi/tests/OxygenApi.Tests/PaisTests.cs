/*
 * Drives the /api/Pais controller end to end through the in-process server that
 * WebApplicationFactory builds, with HttpClient calls that carry JSON bodies. Each test takes its
 * names from AppCollection.Unique, so repeated runs against the same store don't find each other's
 * countries. The first test follows one country through create, lookup by abbreviation, listing,
 * edit and delete, and the others pin the exact status codes and Spanish message bodies for
 * missing or mismatched input.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace OxygenApi.Tests
{
    /// <summary>
    /// The xUnit "app" collection hands every test class in it the same factory fixture and runs
    /// those classes one after another, not in parallel.
    /// </summary>
    [Collection("app")]
    public class PaisTests
    {
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;

        public PaisTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            client = factory.CreateClient();
        }

        [Fact]
        public async Task CountryIsCreatedFoundEditedAndDeleted()
        {
            string name = AppCollection.Unique("pais"), abrev = AppCollection.Unique("A");
            (await client.PostAsJsonAsync("/api/Pais/Create", new { Abreviatura = abrev, Nombre = name, Foto = "f.png" })).EnsureSuccessStatusCode();

            var found = JObject.Parse(await client.GetStringAsync("/api/Pais/GetAbreviatura?abreviatura=" + abrev));
            // The id is read from the abbreviation lookup because the Create response is never
            // parsed, and every later step addresses the country by this id.
            int id = (int)found["id"];
            Assert.Equal(name, (string)found["nombre"]);
            Assert.Contains(JArray.Parse(await client.GetStringAsync("/api/Pais/Get")), p => (int)p["id"] == id);

            // The id goes both in the query string and in the body; the mismatch case in the last
            // test shows the two have to agree.
            var edited = await client.PutAsJsonAsync("/api/Pais/Edit?id=" + id, new { ID = id, Abreviatura = abrev, Nombre = name + "x", Foto = "g.png" });
            Assert.Equal(HttpStatusCode.NoContent, edited.StatusCode);
            Assert.Equal("g.png", (string)JObject.Parse(await client.GetStringAsync("/api/Pais/Get?id=" + id))["foto"]);

            // Delete addresses the country by its edited name, the original plus "x", and not by
            // id; the Get by that id then answers 404.
            var deleted = await client.DeleteAsync("/api/Pais/Delete/" + name + "x");
            Assert.Equal($"El Pais: {name}x, ha sido eliminado", await deleted.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/Pais/Get?id=" + id)).StatusCode);
        }

        /// <summary>
        /// string.Format puts the unique name into {0} in both the route and the expected message,
        /// and leaves cases without {0} unchanged, so GetAbreviatura with no query string gets the
        /// empty-abbreviation message.
        /// </summary>
        [Theory]
        [InlineData("Get?id=0", "El Pais con Id: 0, no existe")]
        [InlineData("GetAbreviatura?abreviatura={0}", "El pais con Abreviatura: {0}, no existe")]
        [InlineData("GetAbreviatura", "La Abreviatura no puede ser vacia")]
        public async Task UnknownCountryIsNotFound(string action, string message)
        {
            string name = AppCollection.Unique("none");

            var response = await client.GetAsync("/api/Pais/" + string.Format(action, name));

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal(string.Format(message, name), await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task CountryWithoutItsFieldsOrAnotherIdIsRefused()
        {
            string name = AppCollection.Unique("pais");

            // A body with only Abreviatura, lacking Nombre and Foto, is rejected with 400 before
            // anything is stored.
            Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/Pais/Create", new { Abreviatura = "X" })).StatusCode);
            // Query id 1 against body ID 2 gives 404, not 400.
            Assert.Equal(HttpStatusCode.NotFound, (await client.PutAsJsonAsync("/api/Pais/Edit?id=1", new { ID = 2, Abreviatura = "X", Nombre = name, Foto = "f" })).StatusCode);
            // When no country has the name, the body of the response is just that name echoed
            // back.
            Assert.Equal(name, await (await client.DeleteAsync("/api/Pais/Delete/" + name)).Content.ReadAsStringAsync());
        }
    }
}

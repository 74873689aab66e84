/*
 * Covers the industry API over HTTP: industries with sub-industries are created, read, edited,
 * extended and deleted. The refusals for duplicate names, unknown ids, unknown names and names a
 * client uses are checked against their exact messages. The API stores names and descriptions
 * upper-cased, so lookups compare with ToUpper, while delete messages repeat the name as the
 * request sent it. CreateIndustria finds the new id through the full list, since the create
 * response body isn't read.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;
using static OxygenApi.Tests.AppCollection;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class IndustriaTests
    {
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;

        public IndustriaTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            client = factory.CreateClient();
        }

        // Creates an industry with two sub-industries and returns its id.
        private async Task<int> CreateIndustria(string name)
        {
            // Property names are PascalCase, as the API binds them; both sub-industries are
            // created together with the industry.
            var response = await client.PostAsJsonAsync("/api/Industria/CreateIndustria", new
            {
                Nombre = name,
                Descripcion = "desc " + name,
                SubIndustrias = new[] { new { Nombre = name + "s1" }, new { Nombre = name + "s2" } }
            });
            response.EnsureSuccessStatusCode();
            var all = JArray.Parse(await client.GetStringAsync("/api/Industria/Get"));
            // Matches the upper-cased name; Single fails if another industry already holds that
            // name.
            return (int)all.Single(i => (string)i["nombre"] == name.ToUpper())["id"];
        }

        private async Task<JObject> GetIndustria(int id) =>
            JObject.Parse(await client.GetStringAsync("/api/Industria/Get?id=" + id));

        [Fact]
        public async Task IndustryIsCreatedEditedGivenSubIndustriesAndDeleted()
        {
            string name = AppCollection.Unique("ind");
            int id = await CreateIndustria(name);

            var industria = await GetIndustria(id);
            // The description is upper-cased too: "desc x" is stored as "DESC X".
            Assert.Equal("DESC " + name.ToUpper(), (string)industria["descripcion"]);
            // Sorted before comparing, since the API's order of sub-industries isn't relied on.
            Assert.Equal(new[] { name.ToUpper() + "S1", name.ToUpper() + "S2" }, industria["subIndustrias"].Select(s => (string)s["nombre"]).OrderBy(n => n));

            (await client.PutAsJsonAsync("/api/Industria/EditIndustria?idindustria=" + id, new { Nombre = name + "b", Descripcion = "otra" })).EnsureSuccessStatusCode();
            (await client.PostAsync($"/api/Industria/CreateSubIndustria?idindustria={id}&nombreSubindustria={name}s3", null)).EnsureSuccessStatusCode();
            // EditSubIndustria takes a sub-industry id, so S1's id is read from the industry after
            // the S3 insert.
            int sub1 = (int)(await GetIndustria(id))["subIndustrias"].Single(s => (string)s["nombre"] == name.ToUpper() + "S1")["id"];
            (await client.PutAsJsonAsync("/api/Industria/EditSubIndustria?idsubIndustria=" + sub1, new { Nombre = name + "s1x" })).EnsureSuccessStatusCode();

            industria = await GetIndustria(id);
            Assert.Equal(name.ToUpper() + "B", (string)industria["nombre"]);
            Assert.Equal("OTRA", (string)industria["descripcion"]);
            // After the edits: S1 became S1X, S2 is unchanged and S3 was added; the industry name
            // gained "B".
            Assert.Equal(new[] { name.ToUpper() + "S1X", name.ToUpper() + "S2", name.ToUpper() + "S3" }, industria["subIndustrias"].Select(s => (string)s["nombre"]).OrderBy(n => n));

            // Deletion by industry id plus name in the query string; the parameter is spelled
            // "nombresubindutria", and this message starts "La Sub-industria" while the next
            // starts "La sub-industria".
            Assert.Equal($"La Sub-industria: {name}s2, ha sido eliminada", await Text(await client.DeleteAsync($"/api/Industria/DeleteSubIndustria?idindustria={id}&nombresubindutria={name}s2"), HttpStatusCode.OK));
            // Deletion by name in the route alone; S3 is the only sub-industry with that name.
            Assert.Equal($"La sub-industria: {name}s3, ha sido eliminada", await Text(await client.DeleteAsync($"/api/Industria/DeleteSubIndustria/{name}s3"), HttpStatusCode.OK));
            // The industry is deleted by its edited name "{name}b", echoed in lower case as sent,
            // after which the id lookup gives 404.
            Assert.Equal($"La industria: {name}b, ha sido eliminada", await Text(await client.DeleteAsync($"/api/Industria/DeleteIndustria/{name}b"), HttpStatusCode.OK));
            Assert.Equal($"La Industria con Id: {id}, no existe", await Text(await client.GetAsync("/api/Industria/Get?id=" + id), HttpStatusCode.NotFound));
        }

        [Fact]
        public async Task SubIndustryNameAlreadyUsedOrUnknownIndustryIsRefused()
        {
            string name = AppCollection.Unique("ind");
            int id = await CreateIndustria(name);

            Assert.Equal($"Ya existe una subIndustria con el Nombre: {name.ToUpper()}S1.",
                await Text(await client.PostAsync($"/api/Industria/CreateSubIndustria?idindustria={id}&nombreSubindustria={name.ToUpper()}S1", null), HttpStatusCode.BadRequest));
            // Id 0 matches no industry, so both the insert and the edit are refused with 400.
            Assert.Equal("No existe el id: 0.", await Text(await client.PostAsync("/api/Industria/CreateSubIndustria?idindustria=0&nombreSubindustria=" + name + "x", null), HttpStatusCode.BadRequest));
            Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("/api/Industria/EditIndustria?idindustria=0", new { Nombre = "x", Descripcion = "y" })).StatusCode);
        }

        [Theory]
        [InlineData("DeleteIndustria/{0}", "No existe una industria con el nombre: {0}")]
        [InlineData("DeleteSubIndustria/{0}", "No existe una Sub-industria con el nombre: {0}")]
        [InlineData("DeleteSubIndustria?idindustria=0&nombresubindutria={0}", "No existe una industria con el id: 0")]
        public async Task DeletingWhatDoesNotExistIsNotFound(string action, string message)
        {
            string name = AppCollection.Unique("none");

            Assert.Equal(string.Format(message, name), await Text(await client.DeleteAsync("/api/Industria/" + string.Format(action, name)), HttpStatusCode.NotFound));
        }

        [Fact]
        public async Task IndustryAndSubIndustryOfAClientAreNotDeleted()
        {
            string name = AppCollection.Unique("ind");
            int id = await CreateIndustria(name);
            using (var scope = factory.Services.CreateScope())
            {
                // The client's tags hold the upper-cased names, the form in which the API stores
                // them.
                scope.ServiceProvider.GetRequiredService<ClientService>().Create(new Clients
                {
                    info = new infoClient { id = AppCollection.Unique("igc") },
                    tags = new Tags { industry = name.ToUpper(), sub_industry = name.ToUpper() + "S1" }
                });
            }

            Assert.Equal($"No se puede eliminar la industria: {name}, pq esta asignada a un cliente",
                await Text(await client.DeleteAsync("/api/Industria/DeleteIndustria/" + name), HttpStatusCode.BadRequest));
            Assert.Equal($"No se puede eliminar la sub-industria: {name}s1, pq esta asignada a un cliente",
                await Text(await client.DeleteAsync($"/api/Industria/DeleteSubIndustria/{name}s1"), HttpStatusCode.BadRequest));
            // The refused sub-industry delete leaves both original sub-industries in place.
            Assert.Equal(2, (await GetIndustria(id))["subIndustrias"].Count());
        }
    }
}

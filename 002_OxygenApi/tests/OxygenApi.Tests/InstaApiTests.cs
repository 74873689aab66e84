/*
 * Posts proxy lines to insertar_proxys and counts the stored rows directly in the proxy table
 * through Npgsql. Each line is user, password, host and port joined by colons, and the answer body
 * is the number of lines stored. A line that can't be split that way gives 500, while the lines
 * before it stay stored.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Npgsql;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class InstaApiTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public InstaApiTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        /// <summary>
        /// Pais, Max_task and Tarea are fixed here and matched again by the WHERE clause in Stored.
        /// </summary>
        private Task<HttpResponseMessage> Insert(params string[] proxys) =>
            factory.CreateClient().PostAsJsonAsync("/api/InstaApi/insertar_proxys", new { Proxys = proxys, Pais = "CU", Max_task = 3, Tarea = 1 });

        private async Task<long> Stored(string user)
        {
            await using var db = await AppCollection.Database(factory);
            // The LIKE pattern's "_" matches one character, covering ports 8080 and 8081; the user
            // is passed as parameter @u.
            await using var count = new NpgsqlCommand(
                "SELECT count(*) FROM proxy WHERE usuario = @u AND address LIKE 'http://127.0.0.1:808_' AND pais = 'CU' AND max_task = 3 AND tarea_prioridad = 1", db);
            count.Parameters.AddWithValue("u", user);
            // count(*) returns a PostgreSQL bigint, so the scalar is cast to long.
            return (long)await count.ExecuteScalarAsync();
        }

        [Fact]
        public async Task ProxiesAreStoredAndCounted()
        {
            string first = AppCollection.Unique("px"), second = AppCollection.Unique("px");
            var lines = new[] { first + ":secreto:127.0.0.1:8080", second + ":secreto:127.0.0.1:8081" };

            var response = await Insert(lines);
            Assert.Equal("2", await response.Content.ReadAsStringAsync());
            Assert.Equal(1, await Stored(first));
            Assert.Equal(1, await Stored(second));
        }

        [Fact]
        public async Task AMalformedLineFailsAfterTheLinesBeforeItAreStored()
        {
            string good = AppCollection.Unique("px"), bad = AppCollection.Unique("px");

            // The second line has no host and port, so only the first line can be stored.
            var response = await Insert(good + ":secreto:127.0.0.1:8080", bad + ":sin-puerto");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal(1, await Stored(good));
            Assert.Equal(0, await Stored(bad));
        }
    }
}

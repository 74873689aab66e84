using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OxygenApi.Tests
{
    /// <summary>
    /// The program over its real start, against the PostgreSQL database and the stand-ins that
    /// scripts/test.sh started. One instance for all tests; each test makes its own data.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<WebApplicationFactory<Program>>
    {
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        public static FormUrlEncodedContent Form(params (string, string)[] fields) =>
            new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

        public static async Task<string> Text(HttpResponseMessage response, HttpStatusCode status)
        {
            Assert.Equal(status, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>An open connection to the program's PostgreSQL database.</summary>
        public static async Task<NpgsqlConnection> Database(WebApplicationFactory<Program> factory)
        {
            var connection = new NpgsqlConnection(factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DefaultConnection"));
            await connection.OpenAsync();
            return connection;
        }

        /// <summary>A new Instagram profile, with its picture and one post of today, that the stand-in serves; returns its user name.</summary>
        public static async Task<string> InstagramProfile(WebApplicationFactory<Program> factory, int followers, bool isPrivate = false, string id = null)
        {
            var instagram = factory.Services.GetRequiredService<IConfiguration>()["Urls:Instagram"];
            using var stubs = new HttpClient();
            var name = Unique("ig");
            var profile = new { graphql = new { user = new { id = id ?? Unique("9"), username = name, is_private = isPrivate,
                profile_pic_url = instagram + "pictures/" + name, edge_followed_by = new { count = followers }, edge_follow = new { count = 12 },
                edge_owner_to_timeline_media = new { edges = new[] { new { node = new { taken_at_timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() } } } } } } };
            (await stubs.PostAsJsonAsync(instagram + "_profiles/" + name, profile)).EnsureSuccessStatusCode();
            (await stubs.PostAsync(instagram + "_pictures/" + name, new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }))).EnsureSuccessStatusCode();
            return name;
        }
    }
}

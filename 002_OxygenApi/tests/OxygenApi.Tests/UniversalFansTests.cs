/*
 * Tests the universal fan endpoints: creating and reading fans, adding tags from audience sources,
 * picking fans for a client's expansion, freeing fans, and turning off an expansion task. Fans are
 * created through the API under unique names and read back through GetFansbyName, which must find
 * exactly one. Audience sources and Identity users are added through the app's services, and
 * expansion task rows through SQL. Each check reads the fan again, so it sees what the endpoint
 * saved, not what it replied.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Npgsql;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class UniversalFansTests
    {
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;

        public UniversalFansTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            client = factory.CreateClient();
        }

        /// <summary>
        /// The defaults give an unused fan: no sources, no clients, use_count 0, last_use
        /// default(DateTime) and status 1.
        /// </summary>
        private async Task<JObject> CreateFan(string name, string[] tags, string[] sources = null, int useCount = 0, DateTime? lastUse = null, string[] usedBy = null, int status = 1)
        {
            var response = await client.PostAsJsonAsync("/api/UniversalFans/Create", new
            {
                fan_igid = Random.Shared.NextInt64(1_000_000_000, 9_000_000_000).ToString(),
                fan_user = name,
                sub_industry = tags,
                audience_source = sources ?? new string[0],
                used_by_client = usedBy ?? new string[0],
                use_count = useCount,
                last_use = lastUse ?? default,
                status
            });
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Single fails the test unless exactly one fan has the name, which is why every test here
        /// uses AppCollection.Unique names.
        /// </summary>
        private async Task<JObject> Fan(string name) =>
            (JObject)JArray.Parse(await client.GetStringAsync("/api/UniversalFans/GetFansbyName?name=" + name)).Single();

        [Fact]
        public async Task UniversalFanIsCreatedAndReadBackByName()
        {
            string name = AppCollection.Unique("uf");
            var created = await CreateFan(name, new[] { "MODA_ROPA_ES" });

            var fan = await Fan(name);
            Assert.Equal((string)created["id"], (string)fan["id"]);
            Assert.Equal((string)created["fan_igid"], (string)fan["fan_igid"]);
            Assert.Equal(new[] { "MODA_ROPA_ES" }, fan["sub_industry"].Values<string>());
            Assert.Contains(JArray.Parse(await client.GetStringAsync("/api/UniversalFans/Get")), f => (string)f["fan_user"] == name);
        }

        [Fact]
        public async Task AsignacionTagsGivesEachFanTheTagOfItsUntaggedSources()
        {
            string t1 = AppCollection.Unique("T1_"), t2 = AppCollection.Unique("T2_"), s1 = AppCollection.Unique("s1"), s2 = AppCollection.Unique("s2");
            var sources = factory.Services.GetRequiredService<AudienceSourceService>();
            // Each source has one main tag: s1 maps to t1 and s2 maps to t2.
            sources.Create(new AudienceSource { username = s1, user_igid = s1, main_tag = new Tags { tag = t1 } });
            sources.Create(new AudienceSource { username = s2, user_igid = s2, main_tag = new Tags { tag = t2 } });
            string two = AppCollection.Unique("uf"), one = AppCollection.Unique("uf");
            // Fan two comes from s1 and s2 but has only t1, so s2's tag is missing; fan one
            // already has the tags of all its sources.
            await CreateFan(two, new[] { t1 }, new[] { s1, s2 });
            await CreateFan(one, new[] { t1 }, new[] { s1 });

            var response = await client.PostAsync("/api/UniversalFans/AsignacionTags", null);

            // Only the shape of the reply is checked; the count isn't pinned because fans from
            // other tests may be updated too.
            Assert.Matches("^Se actualizaron [0-9]+ fans$", await response.Content.ReadAsStringAsync());
            var fan = await Fan(two);
            // The missing t2 is appended after t1, and the updated fan's status becomes 2.
            Assert.Equal(new[] { t1, t2 }, fan["sub_industry"].Values<string>());
            Assert.Equal(2, (int)fan["status"]);
            // A fan with no missing tag keeps its tags unchanged.
            Assert.Equal(new[] { t1 }, (await Fan(one))["sub_industry"].Values<string>());
        }

        [Fact]
        public async Task ExpansionPicksTheClientsAudienceOnceAndMarksThePick()
        {
            string tag = AppCollection.Unique("TAG_"), client1 = AppCollection.Unique("cli");
            string twice = AppCollection.Unique("uf"), once = AppCollection.Unique("uf"), usedToday = AppCollection.Unique("uf"),
                usedByClient = AppCollection.Unique("uf"), otherTag = AppCollection.Unique("uf");
            await CreateFan(once, new[] { tag });
            // twice lists the tag twice and has use_count 5; it must still appear only once in the
            // result.
            await CreateFan(twice, new[] { tag, tag }, useCount: 5);
            // A fan used today, one already used by this client, and one whose tag only starts
            // with the client's tag must all be skipped.
            await CreateFan(usedToday, new[] { tag }, lastUse: DateTime.UtcNow);
            await CreateFan(usedByClient, new[] { tag }, usedBy: new[] { client1 });
            await CreateFan(otherTag, new[] { tag + "X" });
            string userId;
            using (var scope = factory.Services.CreateScope())
            {
                // Cod_Audiencia is set to the fans' tag, so this client's audience matches them.
                var user = new mUsuario { UserName = client1, Email = client1 + "@mail.example", Cod_Audiencia = tag, InstagranUser = client1 };
                Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().CreateAsync(user)).Succeeded);
                userId = user.Id;
            }

            var picked = JArray.Parse(await (await client.PostAsJsonAsync("/api/UniversalFans/GetFanToExpancion", new { Id = userId })).Content.ReadAsStringAsync());

            // Exactly these two fans are picked, with twice before once.
            Assert.Equal(new[] { twice, once }, picked.Select(f => (string)f["fan_user"]));
            var marked = await Fan(twice);
            // Picking marks the fan: use_count goes from 5 to 6, status becomes 2, the client's
            // name is added to used_by_client, and last_use is set to the current time.
            Assert.Equal(6, (int)marked["use_count"]);
            Assert.Equal(2, (int)marked["status"]);
            Assert.Equal(new[] { client1 }, marked["used_by_client"].Values<string>());
            Assert.True((DateTime)marked["last_use"] > DateTime.UtcNow.AddMinutes(-5));
            // The skipped fan used today is left untouched.
            Assert.Equal(0, (int)(await Fan(usedToday))["use_count"]);
            var again = JArray.Parse(await (await client.PostAsJsonAsync("/api/UniversalFans/GetFanToExpancion", new { Id = userId })).Content.ReadAsStringAsync());
            // A second call picks nothing, since both fans are now marked for this client.
            Assert.Empty(again);
        }

        [Fact]
        public async Task FreeUserFreesTheFansWithTheseInstagramIds()
        {
            string name = AppCollection.Unique("uf");
            var fan = await CreateFan(name, new[] { "MODA_ROPA_ES" }, status: 2);

            // Sends the fan's igid together with 1, an id no fan created here has; only the
            // matching fan's id comes back.
            var freed = JArray.Parse(await (await client.PostAsJsonAsync("/api/UniversalFans/FreeUser", new[] { (long)fan["fan_igid"], 1L })).Content.ReadAsStringAsync());

            Assert.Equal(new[] { (string)fan["id"] }, freed.Values<string>());
            // Freeing puts status back from 2 to 1.
            Assert.Equal(1, (int)(await Fan(name))["status"]);
        }

        [Fact]
        public async Task DesactivarExpancionTurnsTheClientsTaskOff()
        {
            string pk = AppCollection.Unique("igc");
            await using var connection = await AppCollection.Database(factory);
            // The task row is written by SQL with a fixed user list and speed, and flg_act 1.
            await using (var insert = new NpgsqlCommand("INSERT INTO tarea_expancion (pk, usuarios, velocidad, flg_act) VALUES (@pk, '1,2', 3, 1)", connection))
            {
                insert.Parameters.AddWithValue("pk", pk);
                await insert.ExecuteNonQueryAsync();
            }

            var result = JObject.Parse(await (await client.PostAsJsonAsync("/api/UniversalFans/DesactivarExpancion", new { PK = pk })).Content.ReadAsStringAsync());

            Assert.Equal("0", (string)result["iD_ERROR"]);
            await using var select = new NpgsqlCommand("SELECT flg_act FROM tarea_expancion WHERE pk = @pk", connection);
            select.Parameters.AddWithValue("pk", pk);
            Assert.Equal(0, (int)await select.ExecuteScalarAsync());
            // An unknown PK doesn't fail; deS_ERROR names the PK that has no expansion task.
            var unknown = JObject.Parse(await (await client.PostAsJsonAsync("/api/UniversalFans/DesactivarExpancion", new { PK = pk + "x" })).Content.ReadAsStringAsync());
            Assert.Equal("No existe tarea de expancion para el cliente: " + pk + "x", (string)unknown["deS_ERROR"]);
        }
    }
}

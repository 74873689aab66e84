/*
 * Drives the client task actions under /api/Clients for the purification, engagement and
 * mass-message tasks. Each test creates a client through the API, links fans to it through
 * IClientFanService, and calls the task actions with the client's PK. It then reads the task
 * tables directly over Npgsql to check the stored user list and the flg_act and flg_est flags.
 * Replies are parsed as JTokens whose iD_ERROR is "0" on success and "1" with a deS_ERROR text on
 * refusal; a second activation must be refused and must still leave exactly one active row.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Npgsql;
using OxygenApi.Enum;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;

namespace OxygenApi.Tests
{
    /// <summary>Purification, engagement and mass-message tasks.</summary>
    [Collection("app")]
    public class TasksTests
    {
        /// <summary>
        /// The exact refusal text for activating a task that is already active; it is compared
        /// verbatim.
        /// </summary>
        private const string YaActiva = "la tarea ya se encuentra activa";
        private readonly WebApplicationFactory<Program> factory;
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own client.
        /// </summary>
        private readonly HttpClient client;

        public TasksTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            client = factory.CreateClient();
        }

        // A client created through the API; its Instagram id is the PK the task actions take.
        private async Task<string> CreateClient()
        {
            // A random ten-digit id (1,000,000,000 up to 9,000,000,000) makes clashes unlikely,
            // since every task row is keyed by this PK.
            string pk = Random.Shared.NextInt64(1_000_000_000, 9_000_000_000).ToString();
            var response = await client.PostAsJsonAsync("/api/Clients/Create", new { info = new { id = pk, username = AppCollection.Unique("cli") } });
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return pk;
        }

        /// <summary>
        /// Each fan follows the client from today as a current follower and gets two empathy
        /// entries: score 1 for the unrelated id "otro" and the given score for pk. Only the pk
        /// entry may come back, and only Falso fans are picked for purification.
        /// </summary>
        private mClientFan CreateFan(string pk, mHealtStatus status, decimal empathy = 0) =>
            factory.Services.GetRequiredService<IClientFanService>().Create(new mClientFan
            {
                user_igid = Random.Shared.NextInt64(1_000_000_000, 9_000_000_000).ToString(),
                username = AppCollection.Unique("fan"),
                fan_healt_status = status,
                followed = new List<mFollowed> { new mFollowed { followed = pk, currentFollower = true, fechaseguido = DateTime.UtcNow.Date } },
                empathy_level = new List<Empatylevel> { new Empatylevel { clientuser_igid = "otro", empaty = 1 }, new Empatylevel { clientuser_igid = pk, empaty = empathy } }
            });

        /// <summary>
        /// Any status other than 200 fails the test, so refusals must arrive as 200 with iD_ERROR
        /// set, not as HTTP errors.
        /// </summary>
        private async Task<JToken> Post(string action, object body)
        {
            var response = await client.PostAsJsonAsync("/api/Clients/" + action, body);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        // The client's tasks in the table: (usuarios, flg_act, flg_est).
        private async Task<List<(string, int, int)>> Tasks(string table, string pkColumn, string pk)
        {
            // Uses its own connection, so it reads only what the app has committed.
            await using var connection = await AppCollection.Database(factory);
            // coalesce turns a NULL usuarios into "", so an empty task reads as ("", …) in the
            // asserts; ordering by usuarios keeps the row order stable if a client has several
            // rows.
            await using var select = new NpgsqlCommand($"SELECT coalesce(usuarios, ''), flg_act, flg_est FROM {table} WHERE {pkColumn} = @pk ORDER BY 1", connection);
            select.Parameters.AddWithValue("pk", pk);
            var rows = new List<(string, int, int)>();
            await using var reader = await select.ExecuteReaderAsync();
            while (await reader.ReadAsync()) rows.Add((reader.GetString(0), reader.GetInt32(1), reader.GetInt32(2)));
            return rows;
        }

        [Fact]
        public async Task PurificationTaskTakesTheClientsFakeFansAndIsActivatedOnlyOnce()
        {
            string pk = await CreateClient();
            var fake1 = CreateFan(pk, mHealtStatus.Falso);
            var fake2 = CreateFan(pk, mHealtStatus.Falso);
            CreateFan(pk, mHealtStatus.Activo);

            // Only the two Falso fans are listed, in the order they were created; the Activo fan
            // is left out.
            var listed = await Post("Get_Inactivos_to_Purificador", new { PK = pk });
            Assert.Equal(new[] { fake1.user_igid, fake2.user_igid }, listed.Select(f => (string)f["user_igid"]));
            // Without id_purificador the call creates the task, storing the listed igids
            // comma-joined in usuarios with flg_act and flg_est both 1.
            var inserted = await Post("Purificador", new { PK = pk, agresividad = 2 });
            Assert.Equal("0", (string)inserted["iD_ERROR"]);
            Assert.Equal(new[] { (fake1.user_igid + "," + fake2.user_igid, 1, 1) }, await Tasks("tarea_purificacion", "pk_mlogin", pk));

            // Deactivating clears flg_act on the same row instead of removing it.
            Assert.Equal("0", (string)(await Post("DesacTivarPurificacion", new { PK = pk }))["iD_ERROR"]);
            Assert.Equal(0, (await Tasks("tarea_purificacion", "pk_mlogin", pk))[0].Item2);
            Assert.Equal("0", (string)(await Post("ActivarTareaPurificacion", new { PK = pk }))["iD_ERROR"]);
            // The second activation is refused with the fixed text.
            var again = await Post("ActivarTareaPurificacion", new { PK = pk });
            Assert.Equal(("1", YaActiva), ((string)again["iD_ERROR"], (string)again["deS_ERROR"]));
            // Single proves that activating never added a second row.
            Assert.Equal(1, (await Tasks("tarea_purificacion", "pk_mlogin", pk)).Single().Item2);
        }

        [Fact]
        public async Task ExistingPurificationTaskTakesTheGivenFansOrTheClientsOwnEvenWhenNoneIsLeft()
        {
            string pk = await CreateClient();
            var fake = CreateFan(pk, mHealtStatus.Falso);
            // valor carries the new task's id as a string; passing it back as id_purificador makes
            // later calls update that row instead of creating one.
            int id = int.Parse((string)(await Post("Purificador", new { PK = pk, agresividad = 1 }))["valor"]);

            // With an id and a ListUser, the given ids replace usuarios and FLG_EST is stored as
            // sent: 7 and 8 with FLG_EST 2 give ("7,8", 1, 2).
            await Post("Purificador", new { id_purificador = id, PK = pk, ListUser = new[] { 7L, 8L }, FLG_EST = 2 });
            Assert.Equal(new[] { ("7,8", 1, 2) }, await Tasks("tarea_purificacion", "pk_mlogin", pk));
            // The only fake fan turns Activo, so the client has no fan left to purify.
            fake.fan_healt_status = mHealtStatus.Activo;
            factory.Services.GetRequiredService<IClientFanService>().Updates(fake.Id, fake);
            // An empty ListUser falls back to the client's own fakes; with none left the task is
            // stored with an empty list and flg_est 0, and the call still reports success.
            var emptied = await Post("Purificador", new { id_purificador = id, PK = pk, ListUser = new long[0] });
            Assert.Equal("0", (string)emptied["iD_ERROR"]);
            Assert.Equal(new[] { ("", 1, 0) }, await Tasks("tarea_purificacion", "pk_mlogin", pk));

            // A task emptied this way can still be deactivated and activated again.
            await Post("DesacTivarPurificacion", new { PK = pk });
            Assert.Equal("0", (string)(await Post("ActivarTareaPurificacion", new { PK = pk }))["iD_ERROR"]);
        }

        /// <summary>
        /// Activating a client that has no task creates one from its fans instead of refusing; a
        /// Falso fan with empathy 5 is taken by both tasks.
        /// </summary>
        [Theory]
        [InlineData("ActivarTareaPurificacion", "tarea_purificacion", "pk_mlogin")]
        [InlineData("ActivarTareaEngagement", "tarea_engagement", "pk")]
        public async Task ActivatingWithoutATaskCreatesItFromTheClientsFans(string action, string table, string pkColumn)
        {
            string pk = await CreateClient();
            var fan = CreateFan(pk, mHealtStatus.Falso, 5);

            // agresividad and velocidad are both sent so the same body serves either action.
            var created = await Post(action, new { PK = pk, agresividad = 1, velocidad = 1 });

            Assert.Equal("0", (string)created["iD_ERROR"]);
            Assert.Equal(new[] { (fan.user_igid, 1, 1) }, await Tasks(table, pkColumn, pk));
        }

        [Theory]
        [InlineData("Purificador", "ActivarTareaPurificacion", "tarea_purificacion", "pk_mlogin")]
        [InlineData("Engagement", "ActivarTareaEngagement", "tarea_engagement", "pk")]
        public async Task AClientWithNoFansGetsAnEmptyTaskThatIsReadBack(string insert, string activate, string table, string pkColumn)
        {
            string pk = await CreateClient();

            // With no fans the insert still succeeds, storing an empty list with both flags 1, and
            // that task counts as already active.
            Assert.Equal("0", (string)(await Post(insert, new { PK = pk, agresividad = 1, velocidad = 1 }))["iD_ERROR"]);

            Assert.Equal(new[] { ("", 1, 1) }, await Tasks(table, pkColumn, pk));
            Assert.Equal(YaActiva, (string)(await Post(activate, new { PK = pk }))["deS_ERROR"]);
        }

        [Fact]
        public async Task AFanWithNoEmpathyScoreComesFirstForEngagement()
        {
            string pk = await CreateClient();
            var scored = CreateFan(pk, mHealtStatus.Activo, 20);
            // Built directly rather than through CreateFan, so this fan has no empathy entries and
            // no status set.
            var unscored = factory.Services.GetRequiredService<IClientFanService>().Create(new mClientFan
            {
                user_igid = Random.Shared.NextInt64(1_000_000_000, 9_000_000_000).ToString(),
                followed = new List<mFollowed> { new mFollowed { followed = pk, currentFollower = true, fechaseguido = DateTime.UtcNow.Date } }
            });

            var listed = await Post("Get_Fans_to_Engagement", new { PK = pk });

            // The fan without a score is listed before the one scored 20.
            Assert.Equal(new[] { unscored.user_igid, scored.user_igid }, listed.Select(f => (string)f["user_igid"]));
        }

        [Fact]
        public async Task EngagementTaskTakesTheClientsFansByEmpathyAndIsActivatedOnlyOnce()
        {
            string pk = await CreateClient();
            // Scores 80 and 20 for this client must come back in ascending order, low first.
            var high = CreateFan(pk, mHealtStatus.Activo, 80);
            var low = CreateFan(pk, mHealtStatus.Activo, 20);

            var listed = await Post("Get_Fans_to_Engagement", new { PK = pk });
            Assert.Equal(new[] { low.user_igid, high.user_igid }, listed.Select(f => (string)f["user_igid"]));
            // Only the entry for this client is returned with the fan; the score 1 entry for
            // "otro" is left out.
            Assert.Equal(new[] { 20m }, listed[0]["empathy_level"].Select(e => (decimal)e["empaty"]));
            Assert.Equal("0", (string)(await Post("Engagement", new { PK = pk, velocidad = 3 }))["iD_ERROR"]);
            // The stored list keeps the same ascending empathy order as the listing.
            Assert.Equal(new[] { (low.user_igid + "," + high.user_igid, 1, 1) }, await Tasks("tarea_engagement", "pk", pk));

            Assert.Equal("0", (string)(await Post("DesacTivarEngagement", new { PK = pk }))["iD_ERROR"]);
            Assert.Equal(0, (await Tasks("tarea_engagement", "pk", pk))[0].Item2);
            Assert.Equal("0", (string)(await Post("ActivarTareaEngagement", new { PK = pk }))["iD_ERROR"]);
            var again = await Post("ActivarTareaEngagement", new { PK = pk });
            Assert.Equal(("1", YaActiva), ((string)again["iD_ERROR"], (string)again["deS_ERROR"]));
            Assert.Equal(1, (await Tasks("tarea_engagement", "pk", pk)).Single().Item2);
        }

        [Fact]
        public async Task ExistingEngagementTaskTakesTheGivenFans()
        {
            string pk = await CreateClient();
            CreateFan(pk, mHealtStatus.Activo);
            // The task is created, then turned off, so the update below starts from flg_act 0.
            int id = int.Parse((string)(await Post("Engagement", new { PK = pk, velocidad = 1 }))["valor"]);
            await Post("DesacTivarEngagement", new { PK = pk });

            var updated = await Post("Engagement", new { id_engagement = id, PK = pk, velocidad = 2, ListUser = new[] { 7L, 8L } });

            Assert.Equal("0", (string)updated["iD_ERROR"]);
            // Updating by id_engagement replaces usuarios with "7,8" but leaves flg_act at 0, so
            // an update does not reactivate a task.
            Assert.Equal(new[] { ("7,8", 0, 1) }, await Tasks("tarea_engagement", "pk", pk));
        }

        [Fact]
        public async Task DesacTivarMensajesMassTurnsTheClientsTaskOff()
        {
            string pk = await CreateClient();
            await using var connection = await AppCollection.Database(factory);
            // The row is written by SQL with only pk and flg_act set, because the test needs an
            // active mass-message task to turn off.
            await using (var insert = new NpgsqlCommand("INSERT INTO tarea_mensaje_mas (pk, flg_act) VALUES (@pk, 1)", connection))
            {
                insert.Parameters.AddWithValue("pk", pk);
                await insert.ExecuteNonQueryAsync();
            }

            Assert.Equal("0", (string)(await Post("DesacTivarMensajesMass", new { PK = pk }))["iD_ERROR"]);

            await using var select = new NpgsqlCommand("SELECT flg_act FROM tarea_mensaje_mas WHERE pk = @pk", connection);
            select.Parameters.AddWithValue("pk", pk);
            // The row stays in place with flg_act set to 0.
            Assert.Equal(0, (int)await select.ExecuteScalarAsync());
        }
    }
}

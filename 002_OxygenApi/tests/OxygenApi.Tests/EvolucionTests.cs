/*
 * Checks the audience-evolution endpoints against a client built around the fixed SignUp date.
 * MakeClient stores the client and a spread of fans, and Evolution stores two daily counts. The
 * tests then read the growth figures and the lists of fans gained and lost. Only fans of this
 * client whose follow date is after sign-up count: currently following ones as gained, no longer
 * following ones as lost. Unknown clients get 400 with a plain text message.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class EvolucionTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public EvolucionTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        /// <summary>
        /// DateTimeKind.Utc keeps every offset derived from SignUp in UTC.
        /// </summary>
        private static readonly DateTime SignUp = new DateTime(2024, 1, 10, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Builds a fan with one mFollowed entry for client: following true with since after SignUp
        /// counts as gained, false counts as lost on since.
        /// </summary>
        private static mClientFan Fan(string client, string name, bool following, DateTime since) => new mClientFan
        {
            user_igid = AppCollection.Unique("igf"),
            username = name,
            perfil_pictury = "/" + name + ".jpg",
            empathy_level = new List<Empatylevel>(),
            followed = new List<mFollowed> { new mFollowed { followed = client, currentFollower = following, fechaseguido = since } }
        };

        // A client signed up on SignUp, with fans gained and lost before and after that date.
        private string MakeClient()
        {
            string id = AppCollection.Unique("igc");
            // ClientService is resolved inside a scope, while IClientFanService below is taken
            // from the root provider.
            using var scope = factory.Services.CreateScope();
            scope.ServiceProvider.GetRequiredService<ClientService>().Create(new Clients
            {
                info = new infoClient { id = id, username = id, client_count_followers = 321 },
                tags = new Tags(),
                FechaIngreso = SignUp
            });
            var fans = factory.Services.GetRequiredService<IClientFanService>();
            // Trace: new1 and new2 on day 5 and new3 on day 9 are the 3 gained fans; old (day -3)
            // and lostbefore (day -1) precede sign-up; lost (day 7) is the only lost fan;
            // elsewhere follows another client.
            fans.Create(Fan(id, id + "new1", true, SignUp.AddDays(5).AddHours(9)));
            fans.Create(Fan(id, id + "new2", true, SignUp.AddDays(5).AddHours(20)));
            fans.Create(Fan(id, id + "new3", true, SignUp.AddDays(9)));
            fans.Create(Fan(id, id + "old", true, SignUp.AddDays(-3)));
            fans.Create(Fan(id, id + "lost", false, SignUp.AddDays(7)));
            fans.Create(Fan(id, id + "lostbefore", false, SignUp.AddDays(-1)));
            fans.Create(Fan("other" + id, id + "elsewhere", true, SignUp.AddDays(5)));
            return id;
        }

        // The client's audience evolution: 2 fans gained on the first date, 4 on the second.
        private void Evolution(string id, DateTime first, DateTime second) =>
            factory.Services.GetRequiredService<ClientAudienceEvoService>().Create(new mClientAudienceEvo
            {
                user_id = id,
                fans_evo = new List<mFansEvolucion>
                {
                    new mFansEvolucion { fecha = first, cant_fans = 300, cant_fans_dia = 2 },
                    new mFansEvolucion { fecha = second, cant_fans = 304, cant_fans_dia = 4 }
                }
            });

        /// <summary>
        /// Flattens the per-day estadistica_Fans lists and sorts the usernames, so comparisons
        /// ignore how fans are grouped into days.
        /// </summary>
        private static string[] Names(JToken days) =>
            days.SelectMany(d => d["estadistica_Fans"]).Select(f => (string)f["username"]).OrderBy(n => n).ToArray();

        [Fact]
        public async Task GrowthOfAClientWithFansGainedAndLostAfterSignUp()
        {
            string id = MakeClient();
            Evolution(id, SignUp.AddDays(1), SignUp.AddDays(2));
            var client = factory.CreateClient();

            var growth = JObject.Parse(await client.GetStringAsync("/api/Evolucion/GetEvolucionCrecimiento?user_id=" + id));
            // 321 comes from info.client_count_followers, not from the 304 in the latest evolution
            // entry.
            Assert.Equal(321, (int)growth["cantidadSeguidores"]);
            // 3 = new1, new2 and new3.
            Assert.Equal(3, (int)growth["nuevosSeguidores"]);
            // Daily average 3.0 = (2 + 4) / 2 evolution entries.
            Assert.Equal(3.0, (double)growth["avgSeguidoresDiarios"]);
            Assert.Equal(2, growth["listado"].Count());

            var gained = JArray.Parse(await client.GetStringAsync("/api/Evolucion/Fans_Nuevos?clientid=" + id));
            // new1 and new2 share day 5 but appear as separate names because Names flattens the
            // days.
            Assert.Equal(new[] { id + "new1", id + "new2", id + "new3" }, Names(gained));
            var lost = JArray.Parse(await client.GetStringAsync("/api/Evolucion/Fans_Perdidos?clientid=" + id));
            Assert.Equal(new[] { id + "lost" }, Names(lost));
        }

        [Fact]
        public async Task MonthlyAverageSpreadsTheGainsOverTheMonthsTheDataSpans()
        {
            string id = MakeClient();
            // Entries two months apart give 2 + 4 = 6 gains spread over 2 months, hence the
            // monthly average of 3.0.
            Evolution(id, DateTime.UtcNow.AddMonths(-2), DateTime.UtcNow);

            var growth = JObject.Parse(await factory.CreateClient().GetStringAsync("/api/Evolucion/GetEvolucionCrecimiento?user_id=" + id));

            Assert.Equal(3.0, (double)growth["avgSeguidoresMensuales"]);
        }

        [Theory]
        [InlineData("GetEvolucionCrecimiento?user_id=", "Cliente Incorrecto")]
        [InlineData("Fans_Nuevos?clientid=", "El Cliente {0}, no tiene fans nuevos")]
        [InlineData("Fans_Perdidos?clientid=", "El Cliente {0}, no tiene Fans Perdidos")]
        public async Task UnknownClientGetsTheCodesMessage(string action, string message)
        {
            string id = AppCollection.Unique("nobody");

            var response = await factory.CreateClient().GetAsync("/api/Evolucion/" + action + id);

            // 400 with the exact message as the whole body.
            Assert.Equal(400, (int)response.StatusCode);
            Assert.Equal(string.Format(message, id), await response.Content.ReadAsStringAsync());
        }
    }
}

/*
 * Checks the /api/Vista screen actions, which return a screen's elements and texts for a language
 * id. Tests seed vista_elemento and vista_texto rows over SQL under a random language id, call the
 * action, and compare each returned list as codigo=descripcion strings. The second test finds the
 * screen actions by reflection on VistaController, so every such action is covered without listing
 * them by hand.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Npgsql;
using OxygenApi.Controllers;
using OxygenApi.Models;
using Xunit;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class VistaTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public VistaTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        // A language id no other test uses.
        private static int NewLanguage() => Random.Shared.Next(1000, int.MaxValue);

        /// <summary>
        /// vista_elemento uses the name_elemento and desc_elemento columns, and any other table
        /// uses name_texto and desc_texto.
        /// </summary>
        private async Task Insert(string table, string screen, int language, string name, string desc)
        {
            await using var db = await AppCollection.Database(factory);
            var column = table == "vista_elemento" ? "elemento" : "texto";
            await using var insert = new NpgsqlCommand(
                $"INSERT INTO {table} (pantalla, id_lenguaje, name_{column}, desc_{column}) VALUES (@p, @l, @n, @d)", db);
            insert.Parameters.AddWithValue("p", screen);
            insert.Parameters.AddWithValue("l", language);
            insert.Parameters.AddWithValue("n", name);
            insert.Parameters.AddWithValue("d", desc);
            await insert.ExecuteNonQueryAsync();
        }

        private async Task<JObject> Get(string action, object lenguaje)
        {
            var response = await factory.CreateClient().GetAsync($"/api/Vista/{action}?lenguaje={lenguaje}");
            response.EnsureSuccessStatusCode();
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The list is found by name ignoring case; a row with codigo t and descripcion Get_VTA_X
        /// becomes "t=Get_VTA_X".
        /// </summary>
        private static string[] Rows(JObject vista, string list) =>
            vista.GetValue(list, StringComparison.OrdinalIgnoreCase)
                .Select(r => r.Value<string>("codigo") + "=" + r.Value<string>("descripcion")).ToArray();

        [Fact]
        public async Task ProfileConfirmationAddsTheAccountServiceProfileToTheScreenRows()
        {
            int es = NewLanguage();
            var user = AppCollection.Unique("cuenta");
            await Insert("vista_texto", "CONFIRMACION_PERFIL", es, "titulo", "Confirma tu perfil");
            using var stub = new HttpClient();
            (await stub.PostAsync(factory.Services.GetRequiredService<IConfiguration>()["ApiInstagramlocaldev"] + "_users/" + user, new StringContent(
                "{\"username\":\"" + user + "\",\"PictureProfile\":\"p.jpg\",\"client_count_followers\":1520,\"client_count_posts\":37}",
                System.Text.Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();

            // This action takes a JSON body on a GET, so the request is built by hand instead of
            // with GetAsync.
            var request = new HttpRequestMessage(HttpMethod.Get, "/api/Vista/Get_VTA_Confirmacion_Perfil")
            {
                Content = new StringContent("{\"User\":\"" + user + "\",\"Id_lenguaje\":" + es + "}", System.Text.Encoding.UTF8, "application/json")
            };
            var response = await factory.CreateClient().SendAsync(request);
            response.EnsureSuccessStatusCode();
            var vista = JObject.Parse(await response.Content.ReadAsStringAsync());

            // The texts come only from the seeded row, while the profile's username, follower
            // count and post count come back as ficha_ elements.
            Assert.Equal(new[] { "titulo=Confirma tu perfil" }, Rows(vista, "Textos"));
            Assert.Contains("ficha_username=" + user, Rows(vista, "Elementos"));
            Assert.Contains("ficha_cantidadseguidores=1520", Rows(vista, "Elementos"));
            Assert.Contains("ficha_cantidadpublicaciones=37", Rows(vista, "Elementos"));
        }

        [Fact]
        public async Task EveryScreenReadsItsOwnElementsAndTexts()
        {
            int language = NewLanguage();
            // Keeps the public instance actions declared on VistaController that return mVista and
            // take exactly one int, the language id.
            var actions = typeof(VistaController).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m.ReturnType == typeof(mVista) && m.GetParameters().Single().ParameterType == typeof(int))
                .Select(m => m.Name).ToList();
            // Pins the count, so adding or removing a screen action makes this test fail until the
            // number is changed.
            Assert.Equal(69, actions.Count);
            foreach (var action in actions)
            {
                // The screen name is the action name after Get_VTA_, upper-cased: Get_VTA_Login
                // reads screen LOGIN.
                var screen = action.Substring("Get_VTA_".Length).ToUpperInvariant();
                await Insert("vista_elemento", screen, language, "e", action);
                await Insert("vista_texto", screen, language, "t", action);
            }

            // All screens are seeded before any is read, so an action that reads another screen's
            // rows gets an extra row or the wrong action name and fails.
            foreach (var action in actions)
            {
                var vista = await Get(action, language);
                Assert.Equal(new[] { "e=" + action }, Rows(vista, "Elementos"));
                Assert.Equal(new[] { "t=" + action }, Rows(vista, "Textos"));
            }
        }
    }
}

/*
 * Integration tests that call the api/Clients endpoints on an in-process host built by
 * WebApplicationFactory<Program> and then check what was stored. Tests in the "app" collection
 * share one host, the databases and the stub services, so each test makes its own user and client
 * under unique names. Requests go through the HTTP client. Reads of stored state open a fresh DI
 * scope, so the scoped UserManager, ClientService and AppDContext see committed data. Telegram
 * notices are checked by reading back what the stub at Urls:Telegram recorded.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OxygenApi.Data;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;
using static OxygenApi.Tests.AppCollection;

namespace OxygenApi.Tests
{
    /// <summary>A client's account (api/Clients): Instagram link, empathy, audience code and profile.</summary>
    [Collection("app")]
    public class AccountTests
    {
        private readonly WebApplicationFactory<Program> factory;
        private readonly IConfiguration config;
        private readonly HttpClient client;
        /// <summary>
        /// A plain client with no base address, so calls to the stubs use full URLs taken from
        /// configuration.
        /// </summary>
        private readonly HttpClient stubs = new HttpClient();

        public AccountTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            config = factory.Services.GetRequiredService<IConfiguration>();
            client = factory.CreateClient();
        }

        /// <summary>
        /// Scoped services are resolved inside their own scope. The scope is disposed only after
        /// the awaited work ends, so a DbContext is never disposed in the middle of a query.
        /// </summary>
        private async Task<T> With<T>(Func<IServiceProvider, Task<T>> use)
        {
            using var scope = factory.Services.CreateScope();
            return await use(scope.ServiceProvider);
        }

        /// <summary>
        /// Reads happen after the request, in a new scope, so no entity tracked during setup can
        /// hide what the endpoint saved.
        /// </summary>
        private Task<mUsuario> Stored(string id) => With(s => s.GetRequiredService<UserManager<mUsuario>>().FindByIdAsync(id));

        private Task<Clients> StoredClient(string igid) => With(s => s.GetRequiredService<ClientService>().Get(igid));

        /// <summary>A user linked to an Instagram client with the audience code MODA_ROPA_MX.</summary>
        private async Task<mUsuario> Linked()
        {
            // Unique keeps names apart across tests that share the databases. The follower count,
            // picture path and tags set here are what the update and profile tests later expect.
            var name = AppCollection.Unique("acc");
            var user = new mUsuario { UserName = name, Email = name + "@mail.example", Nombre = "ANA", Primer_Apellido = "SOSA", PhoneNumber = "111",
                InstagranUser = name, IdInstagram = AppCollection.Unique("9"), Cod_Audiencia = "MODA_ROPA_MX" };
            // Asserting Succeeded stops the test here when the Identity create fails, not at some
            // later assertion.
            Assert.True((await With(s => s.GetRequiredService<UserManager<mUsuario>>().CreateAsync(user))).Succeeded);
            // Create returns no task, so Task.FromResult wraps it to fit With.
            await With(s => Task.FromResult(s.GetRequiredService<ClientService>().Create(new Clients
            {
                info = new infoClient { id = user.IdInstagram, username = name, email = user.Email, client_count_followers = 700, PictureProfile = "/" + name + ".jpg" },
                tags = new Tags { country = "ES", country_target = "MX", industry = "MODA", sub_industry = "ROPA", tag = "MODA_ROPA_MX" }
            })));
            return user;
        }

        /// <summary>
        /// The values are lower case because the tests expect the stored code and tags in upper
        /// case: moda, ropa, mx gives MODA_ROPA_MX.
        /// </summary>
        private static object Register(string instagram, string email) => new { InstagramUser = instagram, Email = email, Name = "Eva", PhoneNumber = "555",
            Lenguaje = 1, Country = "es", City = "Madrid", CountryTarget = "mx", Industry = "moda", SubIndustry = "ropa" };

        [Fact]
        public async Task CheckUserLinksTheInstagramAccount()
        {
            var name = AppCollection.Unique("acc");
            var user = new mUsuario { UserName = name, Email = name + "@mail.example" };
            Assert.True((await With(s => s.GetRequiredService<UserManager<mUsuario>>().CreateAsync(user))).Succeeded);
            // Asked for with 5000 followers and not private; the assertions below expect that
            // count on the stored client.
            var instagram = await InstagramProfile(factory, 5000, false);
            var picture = Path.Combine(factory.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "images", instagram + ".jpg");

            var igid = await Text(await client.PostAsJsonAsync("/api/Clients/CheckUser", Register(instagram, user.Email)), HttpStatusCode.OK);

            // The picture must be saved in the web root's images folder as the Instagram name plus
            // .jpg. The test expects 4 bytes and then deletes the file so a rerun starts clean.
            Assert.Equal(4, new FileInfo(picture).Length);
            File.Delete(picture);
            var stored = await Stored(user.Id);
            Assert.Equal(igid, stored.IdInstagram);
            Assert.Equal(instagram, stored.InstagranUser);
            Assert.Equal("MODA_ROPA_MX", stored.Cod_Audiencia);
            var linked = await StoredClient(stored.IdInstagram);
            Assert.Equal(5000, linked.info.client_count_followers);
            Assert.Equal("/" + instagram + ".jpg", linked.info.PictureProfile);
            // ES is expected although Register sends es, because the tags are stored in upper
            // case.
            Assert.Equal(new[] { "ES", "MX", "MODA", "ROPA", "MODA_ROPA_MX" },
                new[] { linked.tags.country, linked.tags.country_target, linked.tags.industry, linked.tags.sub_industry, linked.tags.tag });
        }

        /// <summary>
        /// 100001 is one over the 100k limit named in the message. A private account is refused
        /// whatever its follower count.
        /// </summary>
        [Theory]
        [InlineData(100001, false, "El usuario tiene mas de 100k seguidores")]
        [InlineData(900, true, "es privado")]
        public async Task CheckUserRefusesLargeOrPrivateAccountsAndTellsTelegram(int followers, bool isPrivate, string message)
        {
            var instagram = await InstagramProfile(factory, followers, isPrivate);

            Assert.Contains(message, await Text(await client.PostAsJsonAsync("/api/Clients/CheckUser", Register(instagram, "x@mail.example")), HttpStatusCode.BadRequest));
            // The refusal must also reach Telegram: the stub's recorded messages are searched for
            // one that names the account and gives the reason.
            var sent = JArray.Parse(await stubs.GetStringAsync(config["Urls:Telegram"] + "/_messages"));
            Assert.Contains(sent, m => ((string)m["text"]).Contains(instagram) && ((string)m["text"]).Contains(message));
        }

        /// <summary>
        /// Parsed with the invariant culture so a decimal point in the reply reads the same under
        /// any machine locale.
        /// </summary>
        private async Task<decimal> Empatia(string clientid, string fansid) =>
            decimal.Parse(await Text(await client.PostAsJsonAsync("/api/Clients/GetEmpatia", new { clientid, fansid }), HttpStatusCode.OK), System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public async Task EmpathyIsTheShareOfPostsLikedUpToTheFansLastLikedPost()
        {
            string igid = AppCollection.Unique("9"), fan = AppCollection.Unique("f");
            await With(s => Task.FromResult(s.GetRequiredService<ClientService>().Create(new Clients
            {
                info = new infoClient { id = igid, username = igid },
                posts = new[] { new[] { "a" }, new[] { fan, "a" }, new[] { "b" }, new[] { fan } }.Select(l => new UserPost { likers = l.ToList() }).ToList()
            })));

            // The fan liked the second and fourth of four posts. Up to its last liked post that is
            // 2 of 4, so the result is 50.
            Assert.Equal(50m, await Empatia(igid, fan));
            // An unknown fan or an unknown client gives 0, not an error.
            Assert.Equal(0m, await Empatia(igid, "nadie"));
            Assert.Equal(0m, await Empatia("nadie", fan));
        }

        [Fact]
        public async Task InsertCodAudSetsTheCodeOnTheUserAndTheClient()
        {
            var user = await Linked();

            // Insert_Cod_Aud finds the user by Id and gets the parts in lower case. The user and
            // the client must both end up with the upper-case code.
            await Text(await client.PostAsJsonAsync("/api/Clients/Insert_Cod_Aud", new { user.Id, Industria = "salud", SubIndustria = "yoga", CountryTarget = "ar" }), HttpStatusCode.OK);

            Assert.Equal("SALUD_YOGA_AR", (await Stored(user.Id)).Cod_Audiencia);
            var tags = (await StoredClient(user.IdInstagram)).tags;
            Assert.Equal(new[] { "SALUD", "YOGA", "AR", "SALUD_YOGA_AR" }, new[] { tags.industry, tags.sub_industry, tags.country_target, tags.tag });
        }

        /// <summary>
        /// A null Pais expects the client's existing MX target to be kept; "co" expects it to be
        /// replaced by CO.
        /// </summary>
        [Theory]
        [InlineData(null, "SALUD_YOGA_MX", "MX")]
        [InlineData("co", "SALUD_YOGA_CO", "CO")]
        public async Task UpdateIndustriaBuildsTheCodeFromIndustrySubIndustryAndCountry(string pais, string code, string target)
        {
            var user = await Linked();

            await Text(await client.PostAsJsonAsync("/api/Clients/UpdateIndustria", new { user.Email, Industria = "salud", SubIndustria = "yoga", Pais = pais }), HttpStatusCode.OK);

            Assert.Equal(code, (await Stored(user.Id)).Cod_Audiencia);
            var tags = (await StoredClient(user.IdInstagram)).tags;
            Assert.Equal(new[] { "SALUD", "YOGA", target, code }, new[] { tags.industry, tags.sub_industry, tags.country_target, tags.tag });
        }

        [Fact]
        public async Task UpdateCuentaChangesTheUserAndTheClient()
        {
            var user = await Linked();
            var insta = AppCollection.Unique("new");

            // The first name is sent in mixed case and expected back in upper case. The user and
            // the client both take the new Instagram name and phone.
            await Text(await client.PostAsJsonAsync("/api/Clients/UpdateCuenta", new { user.Email, Nombre = "Eva", Primer_Apellido = "SOSA", InstaUserName = insta, Telefono = "222" }), HttpStatusCode.OK);

            var stored = await Stored(user.Id);
            Assert.Equal(new[] { "EVA", insta, "222" }, new[] { stored.Nombre, stored.InstagranUser, stored.PhoneNumber });
            var linked = await StoredClient(user.IdInstagram);
            Assert.Equal(new[] { insta, "222" }, new[] { linked.info.username, linked.info.phone });
        }

        [Fact]
        public async Task UpdateCuentaWithTheSameInstagramNameChangesTheUserOnly()
        {
            var user = await Linked();

            // Keeping the Instagram name but changing the phone still counts as a change, so the
            // request succeeds.
            await Text(await client.PostAsJsonAsync("/api/Clients/UpdateCuenta", new { user.Email, Nombre = "ANA", Primer_Apellido = "SOSA", InstaUserName = user.InstagranUser, Telefono = "333" }), HttpStatusCode.OK);

            Assert.Equal("333", (await Stored(user.Id)).PhoneNumber);
        }

        [Fact]
        public async Task NothingChangedIsRefused()
        {
            var user = await Linked();

            // Every field equals what Linked stored, the upper-case name included, so both
            // endpoints must report that nothing changed.
            Assert.Contains("No modifico ningun elemento", await Text(await client.PostAsJsonAsync("/api/Clients/UpdateCuenta",
                new { user.Email, Nombre = "ANA", Primer_Apellido = "SOSA", InstaUserName = user.InstagranUser, Telefono = "111" }), HttpStatusCode.BadRequest));
            Assert.Contains("No modifico ningun elemento", await Text(await client.PostAsJsonAsync("/api/Clients/UpdateIndustria",
                new { user.Email, Industria = "MODA", SubIndustria = "ROPA", Pais = "MX" }), HttpStatusCode.BadRequest));
        }

        [Theory]
        [InlineData("UpdateCuenta", "no esta asociado a un usuario")]
        [InlineData("UpdateIndustria", "no esta asociado a un usuario")]
        [InlineData("Insert_Cod_Aud", "El usuario no existe en nuestro sistema")]
        [InlineData("getPerfil", "No existe el usuario")]
        public async Task UnknownEmailOrIdIsRefused(string action, string message)
        {
            var nobody = AppCollection.Unique("nadie");
            // One body carries both Id and Email, so the same request fits endpoints that find the
            // user by either one.
            var body = new { Id = nobody, Email = nobody + "@mail.example", Nombre = "A", Primer_Apellido = "B", Industria = "I", SubIndustria = "S" };

            // getPerfil is a GET that takes the id in the query string; the other actions are
            // POSTs.
            var response = action == "getPerfil" ? await client.GetAsync("/api/Clients/getPerfil?id=" + nobody) : await client.PostAsJsonAsync("/api/Clients/" + action, body);

            Assert.Contains(message, await Text(response, HttpStatusCode.BadRequest));
        }

        [Fact]
        public async Task InsertCodAudForAUserWithoutAClientIsRefused()
        {
            // The user has an Instagram name but no stored client, so the client lookup is the
            // step that fails.
            var name = AppCollection.Unique("acc");
            var user = new mUsuario { UserName = name, Email = name + "@mail.example", InstagranUser = name };
            Assert.True((await With(s => s.GetRequiredService<UserManager<mUsuario>>().CreateAsync(user))).Succeeded);

            Assert.Contains("Ese usuario de instagram no existe", await Text(await client.PostAsJsonAsync("/api/Clients/Insert_Cod_Aud",
                new { user.Id, Industria = "salud", SubIndustria = "yoga", CountryTarget = "ar" }), HttpStatusCode.BadRequest));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task GetPerfilShowsTheUserTheSubscriptionAndTheClient(bool ended)
        {
            var user = await Linked();
            await With(s =>
            {
                var db = s.GetRequiredService<AppDContext>();
                // When ended, Endedat holds the expected expiry and CurrentPeriodEnd is a year
                // earlier; otherwise CurrentPeriodEnd holds it. Both cases expect the same day, so
                // the profile takes Endedat when it is set and drops the time of day. The new
                // price's unit_amount, interval and count come back as montosubs, intervalpayments
                // and intervalpaymentscount.
                db.mSubscription.Add(new mSubscription { id = AppCollection.Unique("sub_"), Status = "active", Endedat = ended ? new DateTime(2031, 3, 4, 10, 0, 0) : null, CurrentPeriodEnd = new DateTime(ended ? 2030 : 2031, 3, 4, 10, 0, 0),
                    mUsuario = db.Users.Find(user.Id), Prices = new mPrices { mPricesId = AppCollection.Unique("price_"), unit_amount = 1500, interval = "month", interval_count = 1 } });
                return db.SaveChangesAsync();
            });

            var perfil = JToken.Parse(await Text(await client.GetAsync("/api/Clients/getPerfil?id=" + user.Id), HttpStatusCode.OK));

            // The display name joins the first name, the first surname and an empty second surname
            // with spaces, hence the trailing space.
            Assert.Equal(new[] { user.InstagranUser, user.IdInstagram, "ANA SOSA ", "111", user.Email, "MODA", "ROPA", "month" },
                new[] { "userName", "id_insta", "nombre", "phonenumber", "email", "industria", "subindustria", "intervalpayments" }.Select(k => (string)perfil[k]));
            Assert.Equal(new[] { 700, 1500, 1 }, new[] { "followers", "montosubs", "intervalpaymentscount" }.Select(k => (int)perfil[k]));
            Assert.Equal(new DateTime(2031, 3, 4), (DateTime)perfil["expireSubs"]);
            // profilePicture is DomainImages, then "/", then the Instagram name and ".jpg".
            Assert.Equal(config["DomainImages"] + "/" + user.InstagranUser + ".jpg", (string)perfil["profilePicture"]);
        }
    }
}

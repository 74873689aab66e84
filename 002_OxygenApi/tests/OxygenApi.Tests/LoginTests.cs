/*
 * Covers sign-up and sign-in through the web forms, the mobile JSON endpoints and Google. It runs
 * against the in-process app and against the Telegram and Google servers named in configuration,
 * which the stubs client seeds and reads directly. Web calls are checked by redirect, Identity
 * cookie and rendered messages; mobile and token calls by status, plain text body or an
 * mLoginResponse whose JWT is validated with the app's key. Google challenges are followed
 * redirect by redirect through GoogleRoundTrip, so every app client has redirects off. Stored
 * users are checked afterwards through UserManager or ClientService in a fresh scope.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;
using static OxygenApi.Tests.AppCollection;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        /// <summary>
        /// Used for every sign-up meant to succeed; the refusal cases pass "corta" or "abc"
        /// instead.
        /// </summary>
        private const string Password = "Secreto_123";
        private readonly WebApplicationFactory<Program> factory;
        private readonly IConfiguration config;
        /// <summary>
        /// A plain HttpClient outside the test server, so it reaches the addresses under
        /// Urls:Telegram and Urls:Google.
        /// </summary>
        private readonly HttpClient stubs = new HttpClient();

        public LoginTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            config = factory.Services.GetRequiredService<IConfiguration>();
        }

        /// <summary>
        /// Redirects stay off so the first response's 302, Location and Set-Cookie can be asserted;
        /// the factory client still keeps cookies between calls.
        /// </summary>
        private HttpClient Client() => factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        /// <summary>
        /// Posts Lenguaje "1", which WebSignUpCreatesTheUserAndSignsIn expects stored as 1.
        /// </summary>
        private async Task<HttpResponseMessage> RegistrarWeb(HttpClient client, string userName, string email, string password = Password) =>
            await client.PostAsync("/Registrar", Form(("UserName", userName), ("Email", email), ("Nombre", "Ana"), ("Lenguaje", "1"),
                ("Password", password), ("ConfirmPassword", password)));

        /// <summary>
        /// The email is derived from userName, which
        /// MobileSignUpRefusesAnUnknownInstagramUserOrAUsedEmail relies on to reuse a web user's
        /// email.
        /// </summary>
        private static object MobileSignUp(string userName, string instagram, string password = Password) =>
            new { UserName = userName, Email = userName + "@mail.example", InstaUserName = instagram, Nombre = "Bea", Lenguaje = 2, Password = password, ConfirmPassword = password };

        /// <summary>
        /// Reads back every message the Telegram server received, through its "/_messages" path.
        /// </summary>
        private async Task<JArray> TelegramMessages() =>
            JArray.Parse(await stubs.GetStringAsync(config["Urls:Telegram"] + "/_messages"));

        /// <summary>
        /// Registers token with the Google server; aud defaults to the app's own Google client id,
        /// so only a case that passes another aud mismatches.
        /// </summary>
        private async Task GoogleToken(string token, string email, string expiresIn, string aud = null, string verified = "true") =>
            (await stubs.PostAsJsonAsync(config["Urls:Google"] + "_tokens/" + token,
                new { email, email_verified = verified, expires_in = expiresIn, aud = aud ?? config["Authentication:Google:ClientId"] })).EnsureSuccessStatusCode();

        private void AssertTokenFor(mLoginResponse login, string email)
        {
            // Validates the JWT with the same symmetric key the app signs with; issuer and
            // audience checks are off, signature and lifetime checks stay on.
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(config["AuthSettings:Key"]));
            new JwtSecurityTokenHandler().ValidateToken(login.AuthToken, new TokenValidationParameters
                { ValidateIssuer = false, ValidateAudience = false, IssuerSigningKey = key }, out var token);
            // The token must carry the user's email in its email claim, and the response must echo
            // it.
            Assert.Contains(((JwtSecurityToken)token).Claims, c => c.Type == JwtRegisteredClaimNames.Email && c.Value == email);
            Assert.Equal(email, login.UserEmail);
        }

        [Fact]
        public async Task LoginScreenShowsTheFormAndGoogle()
        {
            // The returnurl must reach the external login form's action URL-encoded.
            var html = await Client().GetStringAsync("/Login?returnurl=/Home/Privacy");

            Assert.Contains("name=\"UsernameEmail\"", html);
            Assert.Contains("action=\"/LoginExterno?returnurl=%2FHome%2FPrivacy\"", html);
            Assert.Contains("value=\"Google\"", html);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task WebSignInByEmailOrUserNameGoesToAudienceSource(bool byEmail)
        {
            var userName = AppCollection.Unique("web");
            await RegistrarWeb(Client(), userName, userName + "@mail.example");

            var response = await Client().PostAsync("/Login", Form(("UsernameEmail", byEmail ? userName + "@mail.example" : userName), ("Password", Password)));

            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/AudienceSource", response.Headers.Location.OriginalString);
            // A successful web sign-in sets the Identity application cookie.
            Assert.Contains(response.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Identity.Application="));
        }

        [Theory]
        [InlineData("nadie@mail.example", "x", "El email no existe")]
        [InlineData("nadie", "x", "El usuario no existe")]
        [InlineData("{0}@mail.example", "Mala_123", "Contrase&#xF1;a incorrecta")]
        [InlineData("{0}", "Mala_123", "Contrase&#xF1;a incorrecta")]
        public async Task WebSignInShowsTheMessage(string login, string password, string message)
        {
            var userName = AppCollection.Unique("web");
            await RegistrarWeb(Client(), userName, userName + "@mail.example");

            // Logins with {0} become the registered user with a wrong password; the others name an
            // unknown email or user.
            var response = await Client().PostAsync("/Login", Form(("UsernameEmail", string.Format(login, userName)), ("Password", password)));

            // A refused web sign-in re-renders the form with 200 and lists the message in an li
            // element.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("<li>" + message + "</li>", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task SignUpScreenRendersTheRegistrarView()
        {
            var response = await Client().GetAsync("/Registrar");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Codigo Activacion", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task WebSignUpCreatesTheUserAndSignsIn()
        {
            var userName = AppCollection.Unique("web");

            var response = await RegistrarWeb(Client(), userName, userName + "@mail.example");

            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/AudienceSource", response.Headers.Location.OriginalString);
            Assert.Contains(response.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Identity.Application="));
            using var scope = factory.Services.CreateScope();
            var user = await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().FindByNameAsync(userName);
            // Lenguaje is stored from the form value "1".
            Assert.Equal(1, user.Lenguaje);
        }

        [Theory]
        [InlineData(true, Password)]
        [InlineData(false, "corta")]
        public async Task WebSignUpShowsTheScreenAgain(bool emailUsed, string password)
        {
            var email = AppCollection.Unique("web") + "@mail.example";
            // One case reuses an email already registered, the other uses the short password
            // "corta"; both re-render the form with 200.
            if (emailUsed)
            {
                await RegistrarWeb(Client(), AppCollection.Unique("web"), email);
            }

            var response = await RegistrarWeb(Client(), AppCollection.Unique("web"), email, password);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Hola " + email, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task MobileSignUpReturnsATokenOnceAnInstagramAccount()
        {
            // InstagramProfile with 1500 followers returns the Instagram username the sign-up
            // names.
            var instagram = await InstagramProfile(factory, 1500);
            var userName = AppCollection.Unique("mob");

            var response = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(userName, instagram));
            // Same Instagram account, different user name: refused because the Instagram user
            // already exists.
            var again = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(AppCollection.Unique("mob"), instagram));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var login = await response.Content.ReadFromJsonAsync<mLoginResponse>();
            AssertTokenFor(login, userName + "@mail.example");
            Assert.Equal(instagram, login.InstagramUser);
            using (var scope = factory.Services.CreateScope())
            {
                // IdInstagram must equal info.id of the client stored for that Instagram user,
                // showing sign-up created the client.
                Assert.Equal(login.IdInstagram, (await scope.ServiceProvider.GetRequiredService<ClientService>().Get_ClienteBy_Username(instagram)).info.id);
            }
            Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
            Assert.Equal("Este usuario de instagram ya existe", await again.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task MobileSignUpRefusedByIdentityLeavesNoClientForTheRetry()
        {
            var instagram = await InstagramProfile(factory, 1500);
            var userName = AppCollection.Unique("mob");

            // "abc" is refused by Identity; the retry with the same names succeeds only if the
            // refusal left no client behind, which would otherwise trigger "ya existe".
            var refused = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(userName, instagram, "abc"));
            var retry = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(userName, instagram));

            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            Assert.Equal(HttpStatusCode.OK, retry.StatusCode);
            using var scope = factory.Services.CreateScope();
            Assert.Equal(instagram, scope.ServiceProvider.GetRequiredService<ClientService>().Get_ClienteBy_Id((await retry.Content.ReadFromJsonAsync<mLoginResponse>()).IdInstagram).info.username);
        }

        [Theory]
        [InlineData(150000, false, "El usuario tiene mas de 100k seguidores", "El usuario tiene mas de 100k seguidores: Usuario: {0} ")]
        [InlineData(50, true, "El usuario {0} es privado", "El usuario {0} es privado.")]
        public async Task MobileSignUpRefusesTheInstagramAccountAndTellsTelegram(int followers, bool isPrivate, string answer, string message)
        {
            var instagram = await InstagramProfile(factory, followers, isPrivate);
            var userName = AppCollection.Unique("mob");

            var response = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(userName, instagram));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal(string.Format(answer, instagram), await response.Content.ReadAsStringAsync());
            Assert.Contains(await TelegramMessages(), m => ((string)m["text"]).StartsWith(string.Format(message, instagram))
                && (string)m["chat_id"] == config["ChannelId"]);
            using var scope = factory.Services.CreateScope();
            // A refused Instagram account leaves no Identity user.
            Assert.Null(await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().FindByNameAsync(userName));
        }

        [Fact]
        public async Task MobileSignUpRefusesAnUnknownInstagramUserOrAUsedEmail()
        {
            var unknown = AppCollection.Unique("nadie");
            var used = AppCollection.Unique("web");
            await RegistrarWeb(Client(), used, used + "@mail.example");

            var response = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(AppCollection.Unique("mob"), unknown));
            // The 10-follower profile is acceptable, so only the reused email can cause this
            // refusal.
            var emailUsed = await Client().PostAsJsonAsync("/RegistrarMovil", MobileSignUp(used, await InstagramProfile(factory, 10)));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal($"El usuario {unknown} no existe", await response.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.BadRequest, emailUsed.StatusCode);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task MobileSignInByEmailOrUserNameReturnsTheToken(bool byEmail)
        {
            var userName = AppCollection.Unique("web");
            await RegistrarWeb(Client(), userName, userName + "@mail.example");

            // The anonymous object takes its Password property from the constant.
            var response = await Client().PostAsJsonAsync("/LoginMovil", new { UsernameEmail = byEmail ? userName + "@mail.example" : userName, Password });

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            AssertTokenFor(await response.Content.ReadFromJsonAsync<mLoginResponse>(), userName + "@mail.example");
        }

        [Theory]
        [InlineData("nadie@mail.example", "x", "El email no existe")]
        [InlineData("nadie", "x", "El usuario no existe")]
        [InlineData("{0}", "Mala_123", "Contraseña incorrecta")]
        public async Task MobileSignInRefuses(string login, string password, string message)
        {
            var userName = AppCollection.Unique("web");
            await RegistrarWeb(Client(), userName, userName + "@mail.example");

            var response = await Client().PostAsJsonAsync("/LoginMovil", new { UsernameEmail = string.Format(login, userName), Password = password });

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal(message, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task GoogleTokenSignInReturnsATokenForItsEmail()
        {
            var token = AppCollection.Unique("tok");
            var email = AppCollection.Unique("g") + "@mail.example";
            // expires_in "3599" keeps the token valid.
            await GoogleToken(token, email, "3599");

            var first = await Client().PostAsync("/ExternalLogin?AccessToken=" + token, null);
            // Signing in twice with the same token must return the same user id, not a second
            // account.
            var second = await Client().PostAsync("/ExternalLogin?AccessToken=" + token, null);

            Assert.Equal(HttpStatusCode.OK, first.StatusCode);
            var created = await first.Content.ReadFromJsonAsync<mLoginResponse>();
            AssertTokenFor(created, email);
            Assert.Equal(created.id, (await second.Content.ReadFromJsonAsync<mLoginResponse>()).id);
        }

        [Theory]
        [InlineData(null, null, null, "Token invalido")]
        [InlineData("0", null, "true", "El token ha expirado")]
        [InlineData("3599", "another-app", "true", "Token invalido")]
        [InlineData("3599", null, "false", "Token invalido")]
        public async Task GoogleTokenSignInRefusesABadOrExpiredToken(string expiresIn, string aud, string verified, string message)
        {
            var token = AppCollection.Unique("tok");
            if (expiresIn != null)
            {
                await GoogleToken(token, AppCollection.Unique("g") + "@mail.example", expiresIn, aud, verified);
            }

            var response = await Client().PostAsync("/ExternalLogin?AccessToken=" + token, null);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal(message, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task GoogleTokenSignInForAnEmailIdentityRefusesGivesItsErrors()
        {
            var token = AppCollection.Unique("tok");
            // The "é" makes Identity refuse the user, and the body must carry the InvalidUserName
            // error code.
            var email = AppCollection.Unique("josé") + "@mail.example";
            await GoogleToken(token, email, "3599");

            var response = await Client().PostAsync("/ExternalLogin?AccessToken=" + token, null);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("InvalidUserName", await response.Content.ReadAsStringAsync());
        }

        // The challenge goes to the Google stand-in, which sends the browser back to /signin-google;
        // the handler hands on to ExternalLoginCallback, which signs the user in.
        private async Task<HttpResponseMessage> GoogleRoundTrip(HttpClient client, HttpResponseMessage challenge)
        {
            Assert.Equal(HttpStatusCode.Found, challenge.StatusCode);
            // The authorize URL is on the Google server, so a separate client without
            // auto-redirect reads its 302.
            var noRedirect = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var authorize = await noRedirect.GetAsync(challenge.Headers.Location);
            Assert.Equal(HttpStatusCode.Found, authorize.StatusCode);
            // Only path and query are sent on the app client, which carries the cookies the
            // challenge set.
            var callback = await client.GetAsync(authorize.Headers.Location.PathAndQuery);
            Assert.Equal(HttpStatusCode.Found, callback.StatusCode);
            return await client.GetAsync(callback.Headers.Location);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task GoogleChallengeRoundTripEndsSignedIn(bool webForm)
        {
            var sub = AppCollection.Unique("sub");
            var email = AppCollection.Unique("g") + "@mail.example";
            (await stubs.PostAsJsonAsync(config["Urls:Google"] + "_users", new { sub, email, name = "Carla G", given_name = "Carla", family_name = "G" })).EnsureSuccessStatusCode();
            var client = Client();
            HttpResponseMessage challenge;
            if (webForm)
            {
                var html = await client.GetStringAsync("/Login");
                // The web form needs the antiforgery token scraped from the login page; the same
                // client holds the matching cookie.
                var antiforgery = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
                challenge = await client.PostAsync("/LoginExterno?returnurl=/Home/Privacy", Form(("proveedor", "Google"), ("__RequestVerificationToken", antiforgery)));
            }
            else
            {
                // The mobile endpoint takes JSON and no antiforgery token.
                challenge = await client.PostAsJsonAsync("/LoginExternoMovil", new { proveedor = "Google", returnurl = "/Home/Privacy" });
            }

            var signedIn = await GoogleRoundTrip(client, challenge);

            Assert.Equal(HttpStatusCode.Found, signedIn.StatusCode);
            // The round trip ends with a redirect to the returnurl given at the challenge.
            Assert.Equal("/Home/Privacy", signedIn.Headers.Location.OriginalString);
            Assert.Contains(signedIn.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Identity.Application="));
            using var scope = factory.Services.CreateScope();
            // The Google login is recorded under the sub and belongs to the user with this email.
            Assert.Equal(email, (await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().FindByLoginAsync("Google", sub)).Email);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task GoogleChallengeJoinsAnExistingAccountOnlyWhenGoogleVerifiedTheEmail(bool verified)
        {
            var (sub, email) = (AppCollection.Unique("sub"), AppCollection.Unique("g") + "@mail.example");
            using (var scope = factory.Services.CreateScope())
            {
                // An account with the same email exists before Google is used.
                Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().CreateAsync(new mUsuario { UserName = AppCollection.Unique("u"), Email = email }, Password)).Succeeded);
            }
            (await stubs.PostAsJsonAsync(config["Urls:Google"] + "_users", new { sub, email, email_verified = verified, name = "Carla G" })).EnsureSuccessStatusCode();
            var client = Client();

            var response = await GoogleRoundTrip(client, await client.PostAsJsonAsync("/LoginExternoMovil", new { proveedor = "Google", returnurl = "/Home/Privacy" }));

            // Verified: the Google login joins the existing account and redirects with 302.
            // Unverified: a page comes back with 200 and no Google login is recorded.
            Assert.Equal(verified ? HttpStatusCode.Found : HttpStatusCode.OK, response.StatusCode);
            using var check = factory.Services.CreateScope();
            Assert.Equal(verified ? email : null, (await check.ServiceProvider.GetRequiredService<UserManager<mUsuario>>().FindByLoginAsync("Google", sub))?.Email);
        }

        [Fact]
        public async Task GoogleChallengeForAnEmailIdentityRefusesShowsItsErrors()
        {
            var email = AppCollection.Unique("josé") + "@mail.example";
            (await stubs.PostAsJsonAsync(config["Urls:Google"] + "_users", new { sub = AppCollection.Unique("sub"), email, name = "José" })).EnsureSuccessStatusCode();
            var client = Client();

            var response = await GoogleRoundTrip(client, await client.PostAsJsonAsync("/LoginExternoMovil", new { proveedor = "Google", returnurl = "/Home/Privacy" }));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // HtmlDecode undoes the page's encoding of the quotes and "é" before matching
            // Identity's invalid-name message.
            Assert.Contains("'" + email + "' is invalid", WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync()));
        }

        [Fact]
        public async Task GoogleChallengeWithoutEmailShowsTheError()
        {
            (await stubs.PostAsJsonAsync(config["Urls:Google"] + "_users", new { sub = AppCollection.Unique("sub"), name = "Sin Email" })).EnsureSuccessStatusCode();
            var client = Client();

            var response = await GoogleRoundTrip(client, await client.PostAsJsonAsync("/LoginExternoMovil", new { proveedor = "Google", returnurl = "/Home/Privacy" }));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // A Google user without an email ends on the "Email no encontrado" page with 200.
            Assert.Contains("<h1>Email no encontrado</h1>", await response.Content.ReadAsStringAsync());
        }
    }
}

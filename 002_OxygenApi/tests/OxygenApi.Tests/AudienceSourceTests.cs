/*
 * Drives the audience-source screens end to end through the in-process app. An industry with one
 * sub-industry is written straight into the database, and an Instagram profile comes from
 * InstagramProfile. The test then posts the confirm and create forms in the screen's order and
 * reads the result back from every list, detail and JSON endpoint. Confirm is posted with the
 * industry id and must render the industry name, Instagram id and follower count. Create is then
 * posted with those rendered values, so the two posts can't be swapped.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OxygenApi.Data;
using OxygenApi.Models;
using Xunit;
using static OxygenApi.Tests.AppCollection;

namespace OxygenApi.Tests
{
    /// <summary>
    /// Joins the xUnit "app" collection, so the constructor receives the WebApplicationFactory
    /// shared with the other test classes, and tests in the collection don't run in parallel; rows
    /// written here stay in the shared database.
    /// </summary>
    [Collection("app")]
    public class AudienceSourceTests
    {
        private readonly WebApplicationFactory<Program> factory;

        public AudienceSourceTests(WebApplicationFactory<Program> factory) => this.factory = factory;

        [Fact]
        public async Task AudienceSourceIsConfirmedCreatedListedAndItsExtractionStarted()
        {
            var igid = AppCollection.Unique("7");
            var industria = new mIndustria { nombre = AppCollection.Unique("IND"), descripcion = "D", subIndustrias = new List<mSubIndustria> { new mSubIndustria { nombre = "CALZADO" } } };
            // AppDContext is resolved inside a scope and disposed with it; SaveChanges gives
            // industria its generated id, which the option markup and the GetSubIndustrias query
            // then use.
            using (var scope = factory.Services.CreateScope())
            {
                var db = scope.ServiceProvider.GetRequiredService<AppDContext>();
                db.mIndustria.Add(industria);
                db.SaveChanges();
            }
            // Asks InstagramProfile for a profile with 4321 followers and the id above; its return
            // value is the username posted below.
            var user = await InstagramProfile(factory, 4321, id: igid);
            // Redirects are off so the 302 from /Create and its Location header can be asserted
            // instead of being followed.
            var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

            Assert.Contains($"<option value=\"{industria.id}\">{industria.nombre}</option>", await client.GetStringAsync("/AudienceSource"));
            Assert.Contains("\"value\":\"CALZADO\"", await client.GetStringAsync("/GetSubIndustrias?industria=" + industria.id));

            // Confirm takes the industry by id, while the assertion below expects its name in the
            // rendered form.
            var confirm = await client.PostAsync("/CreateConfirm", Form(("username", user), ("main_tag.country", "CUBA"),
                ("main_tag.industry", industria.id.ToString()), ("main_tag.sub_industry", "CALZADO"), ("main_tag.tag", "MODA_CALZADO")));
            var html = await confirm.Content.ReadAsStringAsync();
            Assert.Contains($"name=\"main_tag.industry\" value=\"{industria.nombre}\"", html);
            Assert.Contains($"name=\"user_igid\" value=\"{igid}\"", html);
            Assert.Contains("name=\"followers_count\" value=\"4321\"", html);
            // Confirm is expected to have saved the profile picture as "{username}.jpg" under
            // wwwroot/images.
            var images = Path.Combine(factory.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "images");
            Assert.True(File.Exists(Path.Combine(images, user + ".jpg")));

            // Create receives the industry by name, the same value confirm rendered into its
            // hidden field.
            var created = await client.PostAsync("/Create", Form(("username", user), ("user_igid", igid), ("followers_count", "4321"), ("Avatar", "/" + user + ".jpg"),
                ("main_tag.country", "CUBA"), ("main_tag.industry", industria.nombre), ("main_tag.sub_industry", "CALZADO"), ("main_tag.tag", "MODA_CALZADO")));

            Assert.Equal(HttpStatusCode.Redirect, created.StatusCode);
            Assert.Equal("/AudienceSource", created.Headers.Location.OriginalString);
            Assert.Contains($"<img src=\"/images/{user}.jpg\"", await client.GetStringAsync("/AudienceSourceList"));
            Assert.Contains("<dd>MODA_CALZADO</dd>", await client.GetStringAsync("/AudienceSourceDetails?username=" + user));
            Assert.Contains($"\"user_igid\":\"{igid}\"", await client.GetStringAsync("/GetAudienceSource?id=" + user));
            Assert.Contains($"\"username\":\"{user}\"", await client.GetStringAsync("/Get"));
            // The extraction list row "{user}_Extraction" shows that creating the source also
            // started its extraction.
            Assert.Contains($"<td>{user}_Extraction</td>", await client.GetStringAsync("/api/Parse/List"));
        }
    }
}

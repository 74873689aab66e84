/*
 * Drives the /api/Parse task workflow through the in-process app and through a parser service at
 * the configured Urls:Parser, where a POST to _tasks/{tid} lets a test set fields of a task.
 * Source registers an audience source through the /Create form, and the app creates an
 * "_Extraction" task for it; ParserTask then writes a status or a result onto that task. Results
 * are lines of "igid:username", which InsertResult and InsertResultClientFans turn into
 * UniversalFans or client fans. Both endpoints answer before the work is done, so Status and the
 * inline loops poll, up to 50 times 200 ms apart.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OxygenApi.Enum;
using OxygenApi.Models;
using OxygenApi.Services;
using Xunit;
using static OxygenApi.Tests.AppCollection;

namespace OxygenApi.Tests
{
    [Collection("app")]
    public class ParseTests
    {
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;
        private readonly string parser;

        public ParseTests(WebApplicationFactory<Program> factory)
        {
            this.factory = factory;
            // Redirects are not followed, so the redirect from Check reaches the test as a 302.
            client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            // This value is joined directly with "_tasks/" to reach a task on the parser service.
            parser = factory.Services.GetRequiredService<IConfiguration>()["Urls:Parser"];
        }

        /// <summary>Sets fields of the stand-in's task; returns the task, with the parameters it was created with.</summary>
        private async Task<System.Text.Json.JsonElement> ParserTask(string tid, object fields)
        {
            // A separate HttpClient is needed because the factory's client only reaches the
            // in-process app, not the parser's address.
            using var stubs = new HttpClient();
            // The JSON that comes back holds, under "params", what the app sent when it created
            // the task; the first test reads params.links from it.
            return await (await stubs.PostAsJsonAsync(parser + "_tasks/" + tid, fields)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<System.Text.Json.JsonElement>();
        }

        /// <summary>
        /// The name Task hides System.Threading.Tasks.Task inside this class, which is why the
        /// delays below are fully qualified.
        /// </summary>
        private async Task<mResponseExtractParse> Task(string tid) => await client.GetFromJsonAsync<mResponseExtractParse>("/api/Parse/Get?id=" + tid);

        /// <summary>Waits for the background insertion to give the task a status starting with prefix.</summary>
        private async Task<string> Status(string tid, string prefix)
        {
            // A null status counts as empty. If the prefix never shows up, the last status is
            // returned anyway, so the caller's assertion reports what was actually stored.
            for (var i = 0; i < 50 && !((await Task(tid)).tid_status ?? "").StartsWith(prefix); i++) await System.Threading.Tasks.Task.Delay(200);
            return (await Task(tid)).tid_status;
        }

        /// <summary>An audience source stored through /Create; returns the tid of its extraction task.</summary>
        private async Task<string> Source(string user, string igid, string tag)
        {
            // The tag given here later becomes the sub_industry of the fans inserted from this
            // source.
            await client.PostAsync("/Create", Form(("username", user), ("user_igid", igid), ("main_tag.country", "CUBA"),
                ("main_tag.industry", "MODA"), ("main_tag.sub_industry", "CALZADO"), ("main_tag.tag", tag)));
            // Single throws unless exactly one task is named user plus "_Extraction"; the unique
            // user name keeps that to one.
            return factory.Services.GetRequiredService<ParserService>().Get().Single(t => t.name == user + "_Extraction").tid;
        }

        private async Task<UniversalFans> Fan(string user) =>
            (await client.GetFromJsonAsync<List<UniversalFans>>("/api/UniversalFans/GetFansbyName?name=" + user)).Single();

        [Fact]
        public async Task ExtractionTaskIsCreatedReadUpdatedAndChecked()
        {
            var name = AppCollection.Unique("cuenta") + "_Extraction";
            const string links = "https://www.instagram.com/cuenta/?hl=es&igshid=abc";
            Assert.Contains("name=\"NameTask\"", await client.GetStringAsync("/api/Parse/Extraction"));

            var created = await (await client.PostAsJsonAsync("/api/Parse/Extraction", new { TypeTask = "p1", NameTask = name, Links = links, Act = 1, Limit = 500 }))
                .Content.ReadFromJsonAsync<mResponseExtractParse>();

            Assert.Equal("ok", created.status);
            // Posting an empty object changes no fields and only reads the task back; the links
            // are stored as given, query string included.
            Assert.Equal(links, (await ParserTask(created.tid, new { })).GetProperty("params").GetProperty("links").GetString());
            // A new task's stored status is the literal "Procces".
            Assert.Equal("Procces", (await Task(created.tid)).tid_status);
            (await client.PutAsJsonAsync("/api/Parse/Update?id=" + created.tid, "{ $set: { tid_status: 'Revisado' } }")).EnsureSuccessStatusCode();
            Assert.Equal("Revisado", (await Task(created.tid)).tid_status);
            // After the parser reports "completed", Check copies that status into the stored task
            // and answers with a redirect.
            await ParserTask(created.tid, new { status = "completed" });
            Assert.Equal(HttpStatusCode.Redirect, (await client.GetAsync("/api/Parse/Check?tid=" + created.tid)).StatusCode);
            Assert.Equal("completed", (await Task(created.tid)).tid_status);
            // List renders each task as an HTML table row, with the name cell followed by the tid
            // cell.
            Assert.Contains($"<td>{name}</td><td>{created.tid}</td>", await client.GetStringAsync("/api/Parse/List"));
        }

        [Fact]
        public async Task PushExtractionCreatesTheLimitedTaskAgain()
        {
            var cuenta = AppCollection.Unique("cuenta");
            var created = await (await client.PostAsJsonAsync("/api/Parse/Extraction", new { TypeTask = "p1", NameTask = cuenta + "_Extraction", Links = cuenta, Act = 1, Limit = 500 }))
                .Content.ReadFromJsonAsync<mResponseExtractParse>();
            // The stored task's tid is renamed to limit3.
            await client.PutAsJsonAsync("/api/Parse/Update?id=" + created.tid, "{ $set: { tid: 'limit3' } }");

            // PushExtraction creates the task again on the parser, so its new tid leads to a
            // record with the same name, and a Get of limit3 then answers 204.
            var pushed = await (await client.GetAsync("/api/Parse/PushExtraction")).Content.ReadFromJsonAsync<mResponseExtractParse>();

            Assert.Equal(cuenta + "_Extraction", (await Task(pushed.tid)).name);
            Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/api/Parse/Get?id=limit3")).StatusCode);
        }

        [Fact]
        public async Task ResultLinesBecomeUniversalFansOfTheSource()
        {
            var (user, igid, fan1, fan2) = (AppCollection.Unique("fuente"), AppCollection.Unique("7"), AppCollection.Unique("fan"), AppCollection.Unique("fan"));
            var tid = await Source(user, igid, "MODA_CALZADO");
            // Two result lines, "101:fan1" and "102:fan2", make two new fans, which the status
            // message below counts.
            await ParserTask(tid, new { status = "completed", result = new[] { "101:" + fan1, "102:" + fan2 } });

            var response = await client.PostAsJsonAsync("/api/Parse/InsertResult", new { tid });

            Assert.Equal("Insertando Resultados", await response.Content.ReadAsStringAsync());
            Assert.Equal("Procesado. Se insertaron 2 nuevos fans", await Status(tid, "Procesado"));
            var fan = await Fan(fan1);
            Assert.Equal("101", fan.fan_igid);
            Assert.Equal(new[] { "MODA_CALZADO" }, fan.sub_industry);
            // The sub_industry comes from the source's tag, and audience_source holds the source's
            // igid, not its username.
            Assert.Equal(new[] { igid }, fan.audience_source);
            // After processing, the source's details page shows it as Analizado.
            Assert.Contains("<dd>Analizado</dd>", await client.GetStringAsync("/AudienceSourceDetails?username=" + user));
        }

        [Fact]
        public async Task AKnownFanGetsTheNewSourceAndIsNotCounted()
        {
            var (igid1, igid2, known, nuevo) = (AppCollection.Unique("7"), AppCollection.Unique("7"), AppCollection.Unique("fan"), AppCollection.Unique("fan"));
            var tid1 = await Source(AppCollection.Unique("fuente"), igid1, "MODA_CALZADO");
            // Here result is one string; the next task puts two lines in it, split by \n.
            await ParserTask(tid1, new { result = "201:" + known });
            await client.PostAsJsonAsync("/api/Parse/InsertResult", new { tid = tid1 });
            await Status(tid1, "Procesado");
            var tid2 = await Source(AppCollection.Unique("fuente"), igid2, "MODA_JOYAS");
            await ParserTask(tid2, new { result = "201:" + known + "\n202:" + nuevo });

            await client.PostAsJsonAsync("/api/Parse/InsertResult", new { tid = tid2 });

            // The already known fan isn't counted, so only the new one makes the count 1.
            Assert.Equal("Procesado. Se insertaron 1 nuevos fans", await Status(tid2, "Procesado"));
            var fan = await Fan(known);
            // The known fan gets igid2 appended to audience_source, but its sub_industry stays
            // MODA_CALZADO and does not gain MODA_JOYAS.
            Assert.Equal(new[] { igid1, igid2 }, fan.audience_source);
            Assert.Equal(new[] { "MODA_CALZADO" }, fan.sub_industry);
        }

        [Fact]
        public async Task AResultLineWithoutAUserNameDoesNotStopTheProgram()
        {
            var tid = await Source(AppCollection.Unique("fuente"), AppCollection.Unique("7"), "MODA_CALZADO");
            // The line "301" has no colon and so no user name.
            await ParserTask(tid, new { result = "301" });

            Assert.Equal("Insertando Resultados", await (await client.PostAsJsonAsync("/api/Parse/InsertResult", new { tid })).Content.ReadAsStringAsync());

            // Nothing in the status can be polled for this case, so the test waits a fixed second
            // and then checks that the app still answers for the task.
            await System.Threading.Tasks.Task.Delay(1000);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Parse/Get?id=" + tid)).StatusCode);
        }

        [Fact]
        public async Task ClientFansOfATaskNamedForNoClientFailTheRequestAndNotTheProgram()
        {
            // This tid exists only on the parser side, and no task was created for it through the
            // app.
            var tid = AppCollection.Unique("t");
            await ParserTask(tid, new { result = "1:" + AppCollection.Unique("fan") });

            // The name has the "_ExtractionClients" suffix, but its prefix matches no client, and
            // that gives a 500.
            var response = await client.PostAsJsonAsync("/api/Parse/InsertResultClientFans", new { tid, name = AppCollection.Unique("nadie") + "_ExtractionClients" });

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            // After the failed request the app still serves client requests.
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Clients/Get1")).StatusCode);
        }

        [Fact]
        public async Task ClientFansFromResultsAndAFanMissingLaterIsNoLongerFollowing()
        {
            var (cliente, clientid) = (AppCollection.Unique("cliente"), AppCollection.Unique("8"));
            var (igid1, igid2) = (AppCollection.Unique("9"), AppCollection.Unique("9"));
            (await client.PostAsJsonAsync("/api/Clients/Create", new { info = new { id = clientid, username = cliente } })).EnsureSuccessStatusCode();
            // InstagramProfile returns the username used for this igid in the result lines below.
            var fan1 = await InstagramProfile(factory, 4321, id: igid1);
            var fan2 = await InstagramProfile(factory, 4321, id: igid2);
            var task = await (await client.PostAsJsonAsync("/api/Parse/Extraction", new { TypeTask = "p1", NameTask = cliente + "_ExtractionClients", Links = cliente, Act = 1, Limit = 500 }))
                .Content.ReadFromJsonAsync<mResponseExtractParse>();
            await ParserTask(task.tid, new { result = igid1 + ":" + fan1 + "\n" + igid2 + ":" + fan2 });

            // The whole task object is posted, and the reply "List" comes before the fans are
            // written.
            Assert.Equal("List", await (await client.PostAsJsonAsync("/api/Parse/InsertResultClientFans", task)).Content.ReadAsStringAsync());
            Func<string, Task<mClientFan>> fan = async igid => (await client.GetFromJsonAsync<List<mClientFan>>("/api/Clients/Get1")).SingleOrDefault(f => f.user_igid == igid);
            for (var i = 0; i < 50 && await fan(igid2) == null; i++) await System.Threading.Tasks.Task.Delay(200);
            Assert.Equal(fan2, (await fan(igid2)).username);
            // The profile picture is stored as "/" plus the username plus ".jpg".
            Assert.Equal("/" + fan2 + ".jpg", (await fan(igid2)).perfil_pictury);
            Assert.True((await fan(igid2)).followed.Single(f => f.followed == clientid).currentFollower);
            // After this kind of insertion the task's status is left as "Insertando Resultado".
            Assert.Equal("Insertando Resultado", (await Task(task.tid)).tid_status);

            // The new result leaves fan2 out, and the next insertion should mark it as no longer
            // following.
            await ParserTask(task.tid, new { result = igid1 + ":" + fan1 });
            await client.PostAsJsonAsync("/api/Parse/InsertResultClientFans", task);

            for (var i = 0; i < 50 && (await fan(igid2)).followed.Single().currentFollower; i++) await System.Threading.Tasks.Task.Delay(200);
            Assert.False((await fan(igid2)).followed.Single().currentFollower);
            Assert.True((await fan(igid1)).followed.Single().currentFollower);

            // fan2 comes back, meanwhile with no posts.
            using var stubs = new HttpClient();
            (await stubs.PostAsJsonAsync(factory.Services.GetRequiredService<IConfiguration>()["Urls:Instagram"] + "_profiles/" + fan2, new { graphql = new { user = new { id = igid2, username = fan2,
                edge_followed_by = new { count = 1 }, edge_follow = new { count = 1 }, edge_owner_to_timeline_media = new { edges = new object[0] } } } })).EnsureSuccessStatusCode();
            // fan2 is in the result again, now with a profile whose timeline has no posts.
            await ParserTask(task.tid, new { result = igid1 + ":" + fan1 + "\n" + igid2 + ":" + fan2 });
            await client.PostAsJsonAsync("/api/Parse/InsertResultClientFans", task);

            // Unlike the earlier steps, this is checked right after the post, with no polling:
            // fan2's follow comes back as current.
            Assert.True((await fan(igid2)).followed.Single().currentFollower);
            // With no posts on the timeline, the fan's health status becomes Inactivo.
            Assert.Equal(mHealtStatus.Inactivo, (await fan(igid2)).fan_healt_status);
        }
    }
}

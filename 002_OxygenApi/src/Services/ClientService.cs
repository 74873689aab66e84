/*
 * Stores and queries client documents in a MongoDB collection, and reconciles a client's follower
 * list with the fan records held by the client-fan service. In insertextraction, the client is
 * found by username and each "id:username" entry is split. For each follower, a fan record is then
 * reactivated, given a new link, or created, with profile data from CheckUser setting its health
 * status. Stored fans whose id is missing from the incoming list are then marked as no longer
 * following, and the extraction task's status is set through the parser service. Account and
 * industry updates first confirm that a client with the given info.id exists, using a
 * project-and-match aggregation, before writing.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using OxygenApi.Data;
using OxygenApi.Enum;
using OxygenApi.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Telegram.Bot;
using Microsoft.Extensions.Logging;
using System.Transactions;
using System.Web;
using Newtonsoft.Json;
using Microsoft.EntityFrameworkCore;

namespace OxygenApi.Services
{
    public class ClientService
    {
        /// <summary>
        /// Lookups by client use two different keys: Get(string), Get_ClienteBy_Id and the update
        /// helpers match info.id, while Updates and Remove match the document Id.
        /// </summary>
        private readonly IMongoCollection<Clients> _clients;
        private readonly IClientFanService _clientfanservices;
        private readonly ParserService _parserService;
        private IConfiguration _configuration;
        private readonly AppDContext _appDContext;
        private readonly IDownloadImageService _downloadImageService;
        private TelegramBotClient botClient;

        public ClientService(IOxygenMongoDatabaseSettings settings, IClientFanService clientfanservices, ParserService parseService, IDownloadImageService downloadImageService, IConfiguration configuration,AppDContext appDContext)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _clients = database.GetCollection<Clients>(settings.ClientCollectionName);
            _clientfanservices = clientfanservices;
            _parserService = parseService;
            _configuration = configuration;
            _downloadImageService = downloadImageService;
            botClient = new TelegramBotClient(new TelegramBotClientOptions(_configuration["AccesToken"], _configuration["Urls:Telegram"]));
            _appDContext = appDContext;
        }

        public async Task<List<Clients>> Get() =>
            await _clients.Find(client => true).ToListAsync();

        /// <summary>
        /// Matches info.id, not the document Id, and returns null when no document matches.
        /// </summary>
        public async Task<Clients> Get(string id) =>
            await _clients.Find(client => client.info.id == id).FirstOrDefaultAsync();
        public Clients Create(Clients client)
        {
            _clients.InsertOne(client);
            return client;
        }
        /// <summary>
        /// Replaces the whole document whose Id equals id, so any field missing from the passed
        /// object is lost in storage.
        /// </summary>
        public void Updates(string id, Clients client) =>
            _clients.ReplaceOne(client => client.Id == id, client);
        public void Updates(string id, UpdateDefinition<Clients> updatedefinition)
        {
            _clients.UpdateOne(x => x.Id == id, updatedefinition);
        }
        public void Remove(Clients client) =>
            _clients.DeleteOne(x => x.Id == client.Id);
        public void Remove(string id) =>
            _clients.DeleteOne(client => client.Id == id);

        //Get Cliente
        public Clients Get_ClienteBy_Id(string id)
        {
            try
            {
                // Single throws when no document or more than one document matches, and any such
                // failure surfaces as a plain Exception carrying only the original message.
                return _clients.Find(client => client.info.id == id).Single();
            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }

        public DateTime GetFechaInscripcion(string clientid)
        {
            try
            {
                // Each document is projected to its entry date plus a flag for whether info.id
                // equals clientid, and only flagged rows are kept.
                var result = _clients.Aggregate()
                    .Project(x => new { fecha = x.FechaIngreso, IsTrue = x.info.id.Equals(clientid) })
                    .Match(x => x.IsTrue == true)
                    .ToList();
                // With no match, the current time is returned; with several matches, the loop
                // leaves the last row's date.
                DateTime fechaIngreso = DateTime.Now;
                foreach (var x in result)
                {
                    fechaIngreso = x.fecha;
                }

                return fechaIngreso;

            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }

        }


        public async Task<Clients> Get_ClienteBy_Username(string username)
        {
            var client = await _clients.Find(client => client.info.username == username).FirstOrDefaultAsync();
            // A document found without an Id is treated the same as no match, and null is
            // returned.
            if (client != null && client.Id != null)
            {
                return client;
            }
            return null;

        }


        public mUsuario CheckInstagramName(string username)
        {
            // Queries the relational user store rather than Mongo, and returns null when no user
            // has that Instagram name.
            return _appDContext.Users.Where(x => x.InstagranUser == username).FirstOrDefault();
        }

        public async Task insertextraction(string[] usuariosid, string[] clientename, mResponseExtractParse task)
        {

            List<string> usuarios = new List<string>();
            List<string> ids = new List<string>();

            // Only clientename[0] is used, and the rest of the method reads idclient.info.id, so a
            // client with this username must exist.
            var idclient = Get_ClienteBy_Username(clientename[0]).Result;

            foreach (var x in usuariosid)
            {
                // Each entry must contain a colon: "123:alice" adds "123" to ids and "alice" to
                // usuarios, and anything after a second colon is ignored.
                string[] separado = x.Split(':');
                usuarios.Add(separado[1]);
                ids.Add(separado[0]);
            }
            for (int i = 0; i < usuarios.Count; i++)
            {
                var newfan = new mClientFan
                {
                    empathy_level = new List<Empatylevel>(),
                    followed = new List<mFollowed>(),
                };


                // Only the first fan record returned for this id is read or updated.
                List<mClientFan> existentes = _clientfanservices.Get(ids[i]);
                // The new link is stamped with the date alone (midnight), while a reactivated link
                // below keeps the full current time.
                var newfollowed = new mFollowed { followed = idclient.info.id, currentFollower = true, fechaseguido = DateTime.Now.Date };
                if (existentes.Count > 0)
                {
                    // Three cases follow: an inactive link to this client is reactivated, an
                    // active one is left untouched, and no link at all gets newfollowed pushed.
                    var seguimiento = existentes[0].followed.Find(x => x.followed == idclient.info.id);

                    if (seguimiento != null)
                    {
                        if (seguimiento.currentFollower == false)
                        {
                            seguimiento.currentFollower = true;
                            seguimiento.fechaseguido = DateTime.Now;
                            var userinfoinsta = await CheckUser(usuarios[i]);
                            // A profile with no posts is marked Inactivo; otherwise the first
                            // post's timestamp goes to LastPublic and the resulting day count to
                            // FanStatus.
                            if (userinfoinsta.graphql.user.edge_owner_to_timeline_media.edges.Count == 0)
                            {
                                existentes[0].fan_healt_status = mHealtStatus.Inactivo;
                            }
                            else
                            {
                                double lastday = _parserService.LastPublic(userinfoinsta.graphql.user.edge_owner_to_timeline_media.edges[0].node.taken_at_timestamp);
                                existentes[0].fan_healt_status = _parserService.FanStatus(lastday);
                            }
                            // The stale entry for this client is pulled before the reactivated one is pushed.
                            _clientfanservices.UpdateClientfans(existentes[0].Id, Builders<mClientFan>.Update.PullFilter(x => x.followed, f => f.followed == idclient.info.id));
                            // After the pull, pushing the modified entry leaves one link for this
                            // client, and the same update stores the refreshed health status and
                            // processing time.
                            var update = Builders<mClientFan>.Update.Push(x => x.followed, seguimiento).Set(x => x.fan_healt_status, existentes[0].fan_healt_status).Set(x => x.last_time_process, DateTime.Now);
                            _clientfanservices.UpdateClientfans(existentes[0].Id, update);
                        }
                    }
                    else
                    {
                        // Adding a link to an existing fan does not refresh its health status or
                        // last_time_process.
                        var update = Builders<mClientFan>.Update.Push(x => x.followed, newfollowed);
                        _clientfanservices.UpdateClientfans(existentes[0].Id, update);
                    }
                }
                else
                {
                    var newclientfan = new mClientFan
                    {
                        username = usuarios[i],
                        user_igid = ids[i],
                        followed = new List<mFollowed>(),
                        last_time_process = DateTime.Now

                    };

                    var userinfoinsta = await CheckUser(newclientfan.username);
                    // The profile picture is saved under the username, and the stored path follows
                    // that name: "alice" gives "/alice.jpg".
                    await _downloadImageService.Download(userinfoinsta.graphql.user.profile_pic_url, newclientfan.username);
                    newclientfan.perfil_pictury = "/" + newclientfan.username + ".jpg";

                    if (userinfoinsta.graphql.user.edge_owner_to_timeline_media.edges.Count == 0)
                    {
                        newclientfan.fan_healt_status = mHealtStatus.Inactivo;
                    }
                    else
                    {
                        double lastday = _parserService.LastPublic(userinfoinsta.graphql.user.edge_owner_to_timeline_media.edges[0].node.taken_at_timestamp);
                        newclientfan.fan_healt_status = _parserService.FanStatus(lastday);
                    }
                    newclientfan.followed.Add(newfollowed);
                    // A new fan is created already holding its link to this client, so it is one
                    // of the fans returned by GetidClientFanByFollowed below.
                    _clientfanservices.Create(newclientfan);

                }
            }



            // Fans linked to this client in storage but absent from this extraction are treated as
            // unfollowers: stored ["1","2","3"] with incoming ["2"] gives ["1","3"].
            List<string> idbd = _clientfanservices.GetidClientFanByFollowed(idclient.info.id);
            List<string> UnFollow = UnFollows(ids, idbd);
            if (UnFollow.Count > 0)
            {
                for (int i = 0; i < UnFollow.Count; i++)
                {
                    var fansQueDejaron = _clientfanservices.Get(UnFollow[i]);
                    // The link is pulled while it still holds its stored values, because Pull
                    // removes only an array entry equal to the whole subdocument; it is then
                    // flagged false, re-dated and pushed back.
                    var seguimiento = fansQueDejaron[0].followed.Find(x => x.followed == idclient.info.id);
                    var pull = Builders<mClientFan>.Update.Pull(x => x.followed, seguimiento);
                    _clientfanservices.UpdateClientfans(fansQueDejaron[0].Id, pull);

                    seguimiento.currentFollower = false;
                    seguimiento.fechaseguido = DateTime.Now;
                    var update = Builders<mClientFan>.Update.Push(x => x.followed, seguimiento);
                    _clientfanservices.UpdateClientfans(fansQueDejaron[0].Id, update);
                }

            }

            // The task's status is written only after every fan update above has run.
            var updtask = Builders<mResponseExtractParse>.Update.Set(u => u.tid_status, "Insertando Resultado");
            _parserService.Updates(task.tid, updtask);


        }
        internal bool BuscarSubIndustria(string nombresubindustria)
        {
            try
            {
                // The input is uppercased before an exact comparison, which matches values saved
                // through UpdateIndustria because that method stores sub_industry uppercased.
                var result = _clients.Aggregate()
                    .Project(x => new { IsTrue = x.tags.sub_industry.Equals(nombresubindustria.ToUpper()) })
                    .Match(x => x.IsTrue == true)
                    .ToList();
                // True as soon as any client carries the sub-industry.
                if (result.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        internal bool BuscarIndustria(string nombreindustria)
        {
            try
            {
                // Same check as BuscarSubIndustria, on the industry tag.
                var result = _clients.Aggregate()
                    .Project(x => new { IsTrue = x.tags.industry.Equals(nombreindustria.ToUpper()) })
                    .Match(x => x.IsTrue == true)
                    .ToList();
                if (result.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }
        public List<string> UnFollows(List<string> listainstagram, List<string> listamongodb)
        {


            // Keeps the listamongodb items absent from listainstagram, in their order and with
            // duplicates; each item scans the whole Instagram list.
            var firstNotSecond = listamongodb.Where(l1 => listainstagram.Select(l2 => l2).Contains(l1) == false);

            return firstNotSecond.ToList();
        }
        public bool UpdateCliente(string userid, ChangeCuentaModel cuenta)
        {
            try
            {

                // The aggregation only tests for existence, and the following UpdateOne changes
                // the first client whose info.id matches.
                var result = _clients.Aggregate()
                    .Project(x => new { IsTrue = x.info.id.Equals(userid) })
                    .Match(x => x.IsTrue == true)
                    .ToList();
                if (result.Count > 0)
                {
                    var update = Builders<Clients>.Update
                    .Set(x => x.info.username, cuenta.InstaUserName)
                    .Set(x => x.info.phone, cuenta.Telefono);
                    _clients.UpdateOne(x => x.info.id.Equals(userid), update);
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }
        public bool UpdateIndustria(string userid, ChangeIndustriaModel industria)
        {
            string tag;
            try
            {

                var result = _clients.Aggregate()
                    .Project(x => new { tag = x.tags, IsTrue = x.info.id.Equals(userid) })
                    .Match(x => x.IsTrue == true)
                    .ToList();
                if (result.Count > 0)
                {
                    // With no stored tag, the new tag comes from the model alone; otherwise
                    // ConstruirTag may reuse part of the old one.
                    if (result[0].tag.tag == null)
                    {
                        tag = ConstruirTag(null, industria);
                    }
                    else
                    {
                        tag = ConstruirTag(result[0].tag.tag.ToString(), industria);
                    }


                    // country_target is written only when Pais is given, so otherwise the stored
                    // country stays as it was; industry, sub_industry and tag are always stored
                    // uppercased.
                    if (industria.Pais != null)
                    {
                        var update = Builders<Clients>.Update
                          .Set(x => x.tags.industry, industria.Industria.ToUpper())
                          .Set(x => x.tags.sub_industry, industria.SubIndustria.ToUpper())
                          .Set(x => x.tags.tag, tag.ToUpper())
                          .Set(x => x.tags.country_target, industria.Pais.ToUpper());
                        _clients.UpdateOne(x => x.info.id.Equals(userid), update);
                    }
                    else
                    {
                        var update = Builders<Clients>.Update
                            .Set(x => x.tags.industry, industria.Industria.ToUpper())
                            .Set(x => x.tags.sub_industry, industria.SubIndustria.ToUpper())
                            .Set(x => x.tags.tag, tag.ToUpper());
                        _clients.UpdateOne(x => x.info.id.Equals(userid), update);
                    }
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }

        public async Task<InstagramInfo> CheckUser(string Username)
        {
            // The request URL is the configured base followed by the username and "/?__a=1".
            var client = new RestClient(_configuration["Urls:Instagram"] + Username + "/?__a=1");
            var request = new RestRequest(Method.GET);
            request.AddCookie("sessionid", "INSTAGRAM_SESSION_ID_PLACEHOLDER");
            IRestResponse response = await client.ExecuteAsync(request);

            // The response body is deserialized whatever the HTTP status, and callers then read
            // graphql.user directly.
            return JsonConvert.DeserializeObject<InstagramInfo>(response.Content);
        }

        /// <summary>
        /// With no old tag, or with Pais given, the tag is the model's ToString(). Otherwise the
        /// third underscore-separated part of the old tag is kept: "MODA_ROPA_MX" with Industria
        /// "Tech" and SubIndustria "Web" gives "Tech_Web_MX", which the caller then uppercases.
        /// </summary>
        private string ConstruirTag(string tag_viejo, ChangeIndustriaModel industria)
        {

            string Resultado;
            if (tag_viejo == null)
            {
                Resultado = industria.ToString();

            }
            else
            {
                string[] partes = tag_viejo.Split('_');
                if (industria.Pais != null)
                {
                    Resultado = industria.ToString();
                }
                else
                {
                    // This branch needs an old tag with at least three parts, because partes[2] is
                    // read.
                    Resultado = industria.Industria + "_" + industria.SubIndustria + "_" + partes[2];

                }
            }

            return Resultado;
        }




    }
}

/*
 * Stores fan records in a MongoDB collection and offers plain reads, inserts, whole-document
 * replaces, partial updates and deletes on it. GetFanToExpancion selects up to 60 eligible fans
 * for a client and stamps each one through UpdateFans, which keeps it out of later picks. FreeUser
 * sets matching fans back to free. insertextraction takes extracted users, inserts new fans or
 * extends existing ones, then writes status to the parse task and the audience source.
 */
using System;
using System.Collections.Generic;
using OxygenApi.Models;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using OxygenApi.Enum;
using System.Threading.Tasks;

namespace OxygenApi.Services
{
    public class UniversalFansServices
    {
        private readonly IMongoCollection<UniversalFans> _fans;
        private readonly AudienceSourceService _audienceSourceService;
        private readonly ParserService _parserService;
        private readonly ClientService _clientService;

        /// <summary>
        /// Builds its own MongoClient from the settings, and the collection name comes from
        /// FansCollectionName.
        /// </summary>
        public UniversalFansServices(IOxygenMongoDatabaseSettings settings, AudienceSourceService audienceSourceService,ParserService parserService,ClientService clientService)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _fans = database.GetCollection<UniversalFans>(settings.FansCollectionName);
            _audienceSourceService = audienceSourceService;
            _parserService = parserService;
            _clientService = clientService;
        }

        /// <summary>
        /// The filter is always true, so the whole collection is loaded into memory.
        /// </summary>
        public List<UniversalFans> Get() => _fans.Find(client => true).ToList();

        /// <summary>
        /// Matches fan_user exactly, and insertextraction uses this to detect fans that already
        /// exist.
        /// </summary>
        public List<UniversalFans> Get(string name) => _fans.Find<UniversalFans>(fan => fan.fan_user == name).ToList();

        public UniversalFans Create(UniversalFans fan)
        {
            _fans.InsertOne(fan);
            return fan;
        }
  
        /// <summary>
        /// Replaces the entire stored document, so any field left unset on fan is overwritten in
        /// the database.
        /// </summary>
        public async Task Updates(string id, UniversalFans fan)
        {
            await _fans.ReplaceOneAsync(x => x.Id == id, fan);
        }

        /// <summary>
        /// Applies only the given update definition, and nothing changes when no document has that
        /// Id.
        /// </summary>
        public void UpdateFans(string id, UpdateDefinition<UniversalFans> updatedefinition)
        {
            _fans.UpdateOne(x=>  x.Id == id, updatedefinition);
        }

        public void Remove(UniversalFans fan) => _fans.DeleteOne(client => client.Id == fan.Id);

        public void Remove(string id) => _fans.DeleteOne(fan => fan.Id == id);

        public List<UniversalFans> GetFanToExpancion(string cod_audiencia, string clientid)
        {
            try
            {
                List<UniversalFans> fansrev = new List<UniversalFans>();

                // A fan passes only when sub_industry contains cod_audiencia, it was last used at
                // least one day ago, and used_by_client lacks clientid. Limit keeps the first 1000
                // matches, and only those are then sorted by use_count ascending.
                var returnFans = _fans.Aggregate().Project(x => new
                {
                    id = x.Id,
                    fan_igid = x.fan_igid,
                    fan_user = x.fan_user,
                    cant_use = x.use_count,
                    sub_industry = x.sub_industry,
                IsTrue = (x.sub_industry.Contains(cod_audiencia) && (x.last_use <= DateTime.Now.AddDays(-1) && !x.used_by_client.Contains(clientid)))

            }).Match(x => x.IsTrue == true).Limit(1000).SortBy(x => x.cant_use).ToList();

                foreach (var item in returnFans)
                {
                    UniversalFans fan = new UniversalFans();
                    fan.fan_igid = item.fan_igid;
                    fan.Id = item.id;
                    fan.fan_user = item.fan_user;
                    fan.sub_industry = item.sub_industry;
                    fansrev.Add(fan);

                }

                // Fans whose sub_industry repeats cod_audiencia rank first, so a fan tagged twice
                // precedes one tagged once. OrderByDescending is stable, so ties keep the
                // use_count order.
                fansrev = fansrev.OrderByDescending(x => x.sub_industry.FindAll(y => y.Equals(cod_audiencia)).Count).ToList();

                int count = fansrev.Count;
                // Tomamos maximo 60 fans.
                if (count > 60)
                {
                    // With 75 fans, RemoveRange(60, 15) drops the last 15 and leaves 60.
                    fansrev.RemoveRange(60, (count - 60));
                }

                for (int i = 0; i <= fansrev.Count - 1; i++)
                {

                    // Each kept fan gets use_count plus one, last_use set to now, status busy, and
                    // clientid pushed to used_by_client. The returned objects were built before
                    // this and do not show these values.
                    var update = Builders<UniversalFans>.Update.Inc(u => u.use_count, 1)
                                .Set(u => u.last_use, DateTime.Now)
                                .Set(u => u.status, FanStatus.busy)
                                .Push(u => u.used_by_client, clientid);

                    UpdateFans(fansrev[i].Id, update);
                }

                return fansrev;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }

        public List<UniversalFans> GetFanToUpdateTags()
        {
            List<UniversalFans> fansrev = new List<UniversalFans>();

            // Selects fans with at least one audience source and fewer than three sub_industry
            // entries. No limit is applied, and the projected counts are not copied into the
            // result.
            var returnFans = _fans.Aggregate().Project(x => new
            {
                id = x.Id,
                LastUpdate = x.update_at,
                sub_industry = x.sub_industry,
                audience_source = x.audience_source,
                audiencesourcecount = x.audience_source.Count,
                SubIndustrycount = x.sub_industry.Count,
                IsTrue = x.audience_source.Count != 0 && x.sub_industry.Count < 3
            }).Match(x => x.IsTrue == true).ToList();

            foreach (var item in returnFans)
            {
                UniversalFans fan = new UniversalFans();
                fan.audience_source = item.audience_source;
                fan.Id = item.id;
                fan.sub_industry = item.sub_industry;
                fan.update_at = item.LastUpdate;
                fansrev.Add(fan);
            }

            return fansrev;

        }

        /// <summary>
        /// Runs one query per numeric id, comparing fan_igid with the id's decimal string. Document
        /// ids are collected before any update, so a fan matched twice is listed and set free
        /// twice.
        /// </summary>
        public List<string> FreeUser(List<long> Users)
        {
            List<string> FreeFans = new List<string>();
            for (int i = 0; i <= Users.Count - 1; i++)
            {

                var returnFans = _fans.Aggregate().Project(x => new
                {
                    id = x.Id,
                    IsTrue = x.fan_igid.Equals(Users[i].ToString())
                }).Match(x => x.IsTrue == true).ToList();


                foreach (var item in returnFans)
                {
                    FreeFans.Add(item.id);

                }
            }

            for (int i = 0; i <= FreeFans.Count - 1; i++)
            {
                var update = Builders<UniversalFans>.Update.Set(u => u.status, FanStatus.free);
                UpdateFans(FreeFans[i], update);
            }

            return FreeFans;
        }


        // PROCESO DE EXTRACCION DE USUARIOS
        public async Task insertextraction(string[] usuarios,string[] audiencename, mResponseExtractParse task)
        {
            int count = 0;
            // Only the first name in audiencename is used. The first matching source supplies the
            // tag and user_igid for every user.
            var audiencesource = _audienceSourceService.Get(audiencename[0]);
   

            foreach(var item in usuarios)
            {
                UniversalFans fan = new UniversalFans() { audience_source = new List<string>(), used_by_client = new List<string>(), sub_industry = new List<string>() };

                // Each entry is expected as "igid:user", and an entry without a colon throws when
                // datos[1] is read.
                string[] datos = item.Split(':');
                

                fan.fan_igid = datos[0];
                fan.fan_user = datos[1];
                fan.sub_industry.Add(audiencesource[0].main_tag.tag);


                var existentes = Get(fan.fan_user);

                // For an existing fan, only the source user_igid is appended, even if already
                // present. The new fan's tag is not merged into it, and it is not counted.
                if(existentes.Count > 0)
                {
                    existentes[0].audience_source.Add(audiencesource[0].user_igid);
                    await Updates(existentes[0].Id, existentes[0]);
                }
                else
                {
                    fan.audience_source.Add(audiencesource[0].user_igid);
                    var creado = Create(fan);
                    // Create returns the object it was given, so every insert that did not throw
                    // increments count.
                    if (creado != null)
                    {
                        count++;
                    }
                }

            }

            // An empty usuarios array leaves both the task and the audience source unchanged.
            if(usuarios.Length > 0)
            {
                // With count 3 the status reads "Procesado. Se insertaron 3 nuevos fans".
                var update = Builders<mResponseExtractParse>.Update.Set(u => u.tid_status, "Procesado. Se insertaron " + count.ToString() + " nuevos fans");
                _parserService.Updates(task.tid, update);


                // Marks the audience source as Analizado and stamps update_at with the current
                // time.
                var update2 = Builders<AudienceSource>.Update.Set(u => u.update_at, DateTime.Now).Set(u => u.status, AudienceSourceStatus.Analizado);
                _audienceSourceService.Updates(audiencesource[0].Id, update2);
            }

        }
    }
}

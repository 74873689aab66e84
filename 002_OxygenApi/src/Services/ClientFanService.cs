/*
 * Wraps one MongoDB collection of mClientFan documents, offering plain create, read, replace and
 * delete calls plus queries scoped to a client id. Most client queries test whether any entry of a
 * fan's followed array names that client, either inside a Find filter or as a projected IsTrue
 * flag that a later Match stage keeps. The constructor resolves the collection once from the
 * settings, and every method reuses that handle. The statistics methods also filter followed
 * entries by currentFollower and by a follow date after inscripcion, then either count the
 * matching fans or group them by day.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using OxygenApi.Models;
using OxygenApi.Enum;

namespace OxygenApi.Services
{
    public class ClientFanService : IClientFanService
    {
        private readonly IMongoCollection<mClientFan> _clientFans;
        /// <summary>
        /// Builds the client, database and collection handles from the three settings values and
        /// keeps only the collection for later calls.
        /// </summary>
        public ClientFanService(IOxygenMongoDatabaseSettings settings)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _clientFans = database.GetCollection<mClientFan>(settings.ClientsFansCollectionName);
        }

        public List<mClientFan> Get() =>
            _clientFans.Find(client => true).ToList();


        /// <summary>
        /// Matches on user_igid, not on the document Id, so every document sharing that user_igid
        /// is returned.
        /// </summary>
        public List<mClientFan> Get(string userid) =>
            _clientFans.Find(fan => fan.user_igid == userid).ToList();

        public mClientFan Create(mClientFan fan)
        {
            _clientFans.InsertOne(fan);
            return fan;
        }

        /// <summary>
        /// Replaces the whole stored document whose Id matches; without an upsert option, an
        /// unmatched id changes nothing.
        /// </summary>
        public void Updates(string id, mClientFan fan) =>
        _clientFans.ReplaceOne(x => x.Id == id, fan);

        public void addempathy(Empatylevel empatylevel, string id)
        {


            // Push appends to the empathy_level array, so repeated calls for the same client add
            // further entries rather than overwriting earlier ones.
            var updatedefinition = Builders<mClientFan>.Update.Push(u => u.empathy_level, empatylevel);
            UpdateClientfans(id, updatedefinition);

        }

        /// <summary>
        /// Deletes by the Id carried on the given object; its other fields play no part in the
        /// match.
        /// </summary>
        public void Remove(mClientFan fan) =>
            _clientFans.DeleteOne(x => x.Id == fan.Id);

        public void Remove(string id) =>
            _clientFans.DeleteOne(fan => fan.Id == id);

        public void UpdateClientfans(string id, UpdateDefinition<mClientFan> updatedefinition)
        {
            _clientFans.UpdateOne(x => x.Id == id, updatedefinition);
        }

        public List<mClientFan> GetPurificador(string clientid)
        {
            // Keeps only fans whose status is Falso and who follow this client, at most five, in
            // the order the server returns them.
            return _clientFans.Find(fan => fan.fan_healt_status == mHealtStatus.Falso && fan.followed.Any(x => x.followed == clientid)).Limit(5).ToList();
        }
        public List<string> GetidClientFanByFollowed(string clientid)
        {
            List<string> fans = new List<string>();

            // The projection computes IsTrue for each document so the next Match stage can filter
            // on it; Limit(60) is applied after matching.
            var projection = _clientFans.Aggregate()
           .Project(x => new { fan_igid = x.user_igid, IsTrue = x.followed.Any(x => x.followed == clientid) });
            var result = projection.Match(x => x.IsTrue).Limit(60).ToList();
            foreach (var fan in result)
            {
                fans.Add(fan.fan_igid);
            }

            return fans;
        }
        public List<mClientFan> GetEngagement(string clientid)
        {
            List<mClientFan> fans = new List<mClientFan>();
            var projection = _clientFans.Aggregate()
           .Project(x => new { id = x.Id, fan_igid = x.user_igid, fan_user = x.username, empaty = x.empathy_level, fanname = x.fan_name, seguido = x.followed, IsTrue = x.followed.Any(x => x.followed == clientid) });
            var result = projection.Match(x => x.IsTrue).Limit(60).ToList();
            foreach (var fan in result)
            {
                mClientFan client_fan = new mClientFan();
                client_fan.Id = fan.id;
                client_fan.user_igid = fan.fan_igid;
                client_fan.username = fan.fan_user;
                client_fan.fan_name = fan.fanname;
                // A null array becomes an empty list so the filtering loop and the final sort can
                // run.
                client_fan.empathy_level = fan.empaty ?? new List<Empatylevel>();
                client_fan.followed = fan.seguido;
                // Removes every entry that belongs to another client. After a removal, i is set to
                // -1, so the loop's increment restarts the scan at index 0. For example, entries
                // [A, B, A] for client A: B at index 1 is removed, the scan restarts and [A, A]
                // remains.
                for (int i = 0; i < client_fan.empathy_level.Count; i++)
                {
                    if (!client_fan.empathy_level[i].clientuser_igid.Equals(clientid))
                    {
                        client_fan.empathy_level.RemoveAt(i);
                        i = -1;
                    }

                }
                fans.Add(client_fan);
            }
            // Sorts ascending by the first empathy entry left after filtering. That entry is this
            // client's earliest pushed score, so lower scores come first; a fan with no score for
            // this client sorts as 0.
            return fans.OrderBy(x => x.empathy_level.Select(e => e.empaty).FirstOrDefault()).ToList();
        }
        public List<mClientFan> Send_Message(string clientid)
        {
            // Same client test as GetPurificador, but for Activo fans and with no limit.
            return _clientFans.Find(fan => fan.fan_healt_status == mHealtStatus.Activo && fan.followed.Any(x => x.followed == clientid)).ToList();
        }

        public List<mClientFan> Get_ClientFans(string clientid)
        {
            return _clientFans.Find(fan => fan.fan_healt_status == mHealtStatus.Activo && fan.followed.Any(x => x.followed == clientid)).ToList();
        }
        public List<mListadoEstadisticaFans> Fans_Nuevos(string clientid, DateTime inscripcion)
        {
            try
            {
                mListadoEstadisticaFans fans = new mListadoEstadisticaFans();
                List<mListadoEstadisticaFans> getFans = new List<mListadoEstadisticaFans>();
                // Within the projection, followed is the first entry that passes the same test as
                // IsTrue, so every document kept by Match has one. The date comparison is strict,
                // so a follow dated exactly at inscripcion is excluded.
                var projection = _clientFans.Aggregate()
                .Project(x => new { username = x.username, perfil_pictury = x.perfil_pictury, followed = x.followed.Where(f => f.followed == clientid && f.currentFollower == true && f.fechaseguido > inscripcion).First(), IsTrue = x.followed.Any(x => x.followed == clientid && x.currentFollower == true && x.fechaseguido > inscripcion) });
                var result = projection.Match(x => x.IsTrue).Limit(60).ToList();

                foreach (var item in result)
                {
                    mEstadisticaFans agregar = new mEstadisticaFans { Perfil_pictury = item.perfil_pictury, Username = item.username };
                    // Groups fans by the calendar day of that follow date. Two fans who followed
                    // at 09:00 and 18:00 on the same day share one group, and its Fecha keeps the
                    // time of the first fan seen.
                    if (getFans.Exists(x => x.Fecha.Date.Equals(item.followed.fechaseguido.Date)))
                    {

                        getFans.Find(x => x.Fecha.Date.Equals(item.followed.fechaseguido.Date)).Estadistica_Fans.Add(agregar);
                    }
                    else
                    {
                        fans = new mListadoEstadisticaFans();
                        fans.Estadistica_Fans.Add(agregar);
                        fans.Fecha = item.followed.fechaseguido;
                        getFans.Add(fans);
                    }
                }


                return getFans;
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }


        }
        public int Cantidad_Fans_Nuevos(string clientid, DateTime inscripcion)
        {
            try
            {
                var projection = _clientFans.Aggregate()
                .Project(x => new { IsTrue = x.followed.Any(x => x.followed == clientid && x.currentFollower == true && x.fechaseguido > inscripcion) });
                var result = projection.Match(x => x.IsTrue).Limit(60).ToList();
                // The count comes from the limited list, so it never exceeds 60 even when more
                // fans match.
                return result.Count;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        public List<mListadoEstadisticaFans> Fans_Perdidos(string clientid, DateTime inscripcion)
        {
            mListadoEstadisticaFans fans = new mListadoEstadisticaFans();
            List<mListadoEstadisticaFans> getFans = new List<mListadoEstadisticaFans>();

            // Same grouping as Fans_Nuevos, but it selects entries whose currentFollower is false.
            // There is no try block here, so driver errors reach the caller unchanged.
            var projection = _clientFans.Aggregate()
                .Project(x => new { username = x.username, perfil_pictury = x.perfil_pictury, followed = x.followed.Where(f => f.followed == clientid && f.currentFollower == false && f.fechaseguido > inscripcion).First(), IsTrue = x.followed.Any(x => x.followed == clientid && x.currentFollower == false && x.fechaseguido > inscripcion) });
            var result = projection.Match(x => x.IsTrue).Limit(60).ToList();

            foreach (var item in result)
            {
                mEstadisticaFans agregar = new mEstadisticaFans { Perfil_pictury = item.perfil_pictury, Username = item.username };
                if (getFans.Exists(x => x.Fecha.Date.Equals(item.followed.fechaseguido.Date)))
                {

                    getFans.Find(x => x.Fecha.Date.Equals(item.followed.fechaseguido.Date)).Estadistica_Fans.Add(agregar);
                }
                else
                {
                    fans = new mListadoEstadisticaFans();
                    fans.Estadistica_Fans.Add(agregar);
                    fans.Fecha = item.followed.fechaseguido;
                    getFans.Add(fans);
                }
            }


            return getFans;
        }
        public int Cantidad_Fans_Perdidos(string clientid, DateTime inscripcion)
        {
            try
            {
                var projection = _clientFans.Aggregate()
                .Project(x => new { IsTrue = x.followed.Any(x => x.followed == clientid && x.currentFollower == false && x.fechaseguido > inscripcion) });
                var result = projection.Match(x => x.IsTrue).Limit(60).ToList();
                // As in Cantidad_Fans_Nuevos, the count is capped at 60 by the preceding Limit.
                return result.Count;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}

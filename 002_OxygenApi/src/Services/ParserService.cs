/*
 * Stores parse-request records in a MongoDB collection and rates how active an Instagram account
 * is. The constructor binds one collection from settings, and Get, Create, Updates and Remove act
 * on it by the tid field, while Removebymongo uses Id. GetInfoInstagram fetches a profile as JSON,
 * LastPublic turns a post timestamp into days elapsed, and FanStatus maps those days to Activo,
 * Inactivo or Falso.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver;
using OxygenApi.Models;
using RestSharp;
using OxygenApi.Utiles;
using OxygenApi.Enum;
using Newtonsoft.Json;

namespace OxygenApi.Services
{
    public class ParserService
    {
        /// <summary>
        /// The single collection that every lookup, insert, update and delete in this class works
        /// on.
        /// </summary>
        private readonly IMongoCollection<mResponseExtractParse> _tasks;
        public ParserService(IOxygenMongoDatabaseSettings settings)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _tasks = database.GetCollection<mResponseExtractParse>(settings.ParserIMTaskCollectionName);

        }
        public List<mResponseExtractParse> Get() => _tasks.Find(task => true).ToList();
        /// <summary>
        /// Returns null when no record has this tid, and the first match if several share it.
        /// </summary>
        public mResponseExtractParse Get(string id) => _tasks.Find<mResponseExtractParse>(task => task.tid == id).FirstOrDefault();
        
        //Metodo para crear un registro inicial dentro de la BD de la solicitud dependiendo del canal
        public mResponseExtractParse Create(mResponseExtractParse task, string name)
        {
            task.name = name;
            // Every new record is stored with this status and the given name, overwriting any
            // values the caller set.
            task.tid_status = "Procces";
            _tasks.InsertOne(task);
            return task;
        }
        /// <summary>
        /// UpdateOne changes only the first record whose tid matches.
        /// </summary>
        public void Updates(string id, UpdateDefinition<mResponseExtractParse> updatedefinition) => _tasks.UpdateOne(task => task.tid == id, updatedefinition);
        public void Remove(string id) => _tasks.DeleteOne(task => task.tid == id);
        //Metodo para eliminar una solicitud de la Base de datos utilizando el ID interno de mongo
        public void Removebymongo(string id) => _tasks.DeleteOne(task => task.Id == id);


        //Metodo para extraer data de una cuenta en Instagram a partir del Username
        public async Task<InstagramInfo> GetInfoInstagram(string username)
        {
            var client = new RestClient("https://www.instagram.com/" + username + "/?__a=1");
            var request = new RestRequest(RestSharp.Method.GET);
            var response = await client.ExecuteAsync(request);
            return JsonConvert.DeserializeObject<InstagramInfo>(response.Content);
        }
        //Metodo para obtener la cantidad en dias del ultimo post
        public double LastPublic(long lastpost)
        {
            DateTime dateTimenow = DateTime.UtcNow;
            DateTime fechaUltimoPost = UtilesFecha.ConvertTimeSpan(lastpost);
            // Gives fractional days, so a post 36 hours old yields 1.5. A future timestamp yields
            // a negative value.
            return (dateTimenow - fechaUltimoPost).TotalDays;
        }
        //Metodo para determinar si el fan esta Activo, Inactivo o Falso
        public mHealtStatus FanStatus(double diasDesdeUltimoPost)
        {
            // Worked cases: 95 days gives Falso, exactly 90 gives Inactivo, exactly 30 gives
            // Activo, and any negative value also gives Activo.
            if (diasDesdeUltimoPost > 90)
            {
                return mHealtStatus.Falso;
            }
            else if (90 >= diasDesdeUltimoPost && diasDesdeUltimoPost > 30)
            {
                return mHealtStatus.Inactivo;
            }
            else
                return mHealtStatus.Activo;
        }
    }
}

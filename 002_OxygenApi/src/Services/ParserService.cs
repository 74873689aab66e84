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
        private readonly IMongoCollection<mResponseExtractPArce> _parserService;
        public ParserService(IOxygenMongoDatabaseSettings settings)
        {
            var client = new MongoClient(settings.ConnectionString);
            var database = client.GetDatabase(settings.DatabaseName);
            _parserService = database.GetCollection<mResponseExtractPArce>(settings.ParserIMTaskCollectionName);

        }
        public List<mResponseExtractPArce> Get() => _parserService.Find(task => true).ToList();
        public mResponseExtractPArce Get(string id) => _parserService.Find<mResponseExtractPArce>(task => task.tid == id).FirstOrDefault();
        
        //Metodo para crear un registro inicial dentro de la BD de la solicitud dependiendo del canal
        public mResponseExtractPArce Create(mResponseExtractPArce task, string name)
        {
            task.name = name;
            task.tid_status = "Procces";
            _parserService.InsertOne(task);
            return task;
        }
        public void Updates(string id, UpdateDefinition<mResponseExtractPArce> updatedefinition) => _parserService.UpdateOne(task => task.tid == id, updatedefinition);
        public void Remove(string id) => _parserService.DeleteOne(task => task.tid == id);
        //Metodo para eliminar una solicitud de la Base de datos utilizando el ID interno de mongo
        public void Removebymongo(string id) => _parserService.DeleteOne(task => task.Id == id);


        //Metodo para extraer data de una cuenta en Instagram a partir del Username
        public async Task<InstagramInfo> GetInfoInstagram(string username)
        {
            var ModelClientInstagram = new RestClient("https://www.instagram.com/" + username + "/?__a=1");
            var ModelRequestInstagram = new RestRequest(RestSharp.Method.GET);
            var _response = await ModelClientInstagram.ExecuteAsync(ModelRequestInstagram);
            var _responseobjects = JsonConvert.DeserializeObject<InstagramInfo>(_response.Content);
            return _responseobjects;
        }
        //Metodo para obtener la cantidad en dias del ultimo post
        public double LastPublic(long lastpost)
        {
            DateTime dateTimenow = DateTime.UtcNow;
            DateTime bio_reference_from_unix_utc = UtilesFecha.ConvertTimeSpan(lastpost);
            return (dateTimenow - bio_reference_from_unix_utc).TotalDays;
        }
        //Metodo para aseterisco si el fan esta Activo,Inactivo o Falso
        public mHealtStatus FanStatus(double LastPublic)
        {
            if (LastPublic > 90)
            {
                return mHealtStatus.Falso;
            }
            else if (90 >= LastPublic && LastPublic > 30)
            {
                return mHealtStatus.Inactivo;
            }
            else
                return mHealtStatus.Activo;
        }
    }
}

using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class Clients
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        public infoClient info { get; set; }
        public mClientAudienceStatus audience_status { get; set; }
        public Tags tags { get; set; }
        /*Fecha de inscripcion del cliente, desde ella se cuentan los fans nuevos y perdidos*/
        public DateTime FechaIngreso { get; set; }
        //posts del cliente con los usuarios que les dieron like
        public List<UserPost> posts { get; set; }
    }
}

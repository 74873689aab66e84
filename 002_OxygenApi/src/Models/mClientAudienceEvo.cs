/*
 * MongoDB document that holds, for one client's Instagram id, the dated fan counts tracing its
 * audience growth.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mClientAudienceEvo
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        //id de instagram del cliente
        public string user_id { get; set; }
        public List<mFansEvolucion> fans_evo { get; set; }
    }
}

/*
 * MongoDB document for an extraction job: status, tid, tid_status and name. The string Id is
 * stored as an ObjectId.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json.Linq;

namespace OxygenApi.Models
{
    public class mResponseExtractParse
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        public string status { get; set; }
        public string tid { get; set; }
        public string tid_status { get; set; }
        public string name { get; set; }
    }
}

/*
 * MongoDB document for one fan: its Instagram identity, name and picture, the clients it follows
 * or followed, an empathy score for each client in empathy_level, a health status, and the time it
 * was last processed.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using OxygenApi.Enum;
using System;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mClientFan
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        //id de instagram del fan
        public string user_igid { get; set; }
        public string username { get; set; }
        public string fan_name { get; set; }
        public string perfil_pictury { get; set; }
        //clientes a los que sigue o siguio este fan
        public List<mFollowed> followed { get; set; }
        public List<Empatylevel> empathy_level { get; set; }
        public mHealtStatus fan_healt_status { get; set; }
        public DateTime last_time_process { get; set; }
    }
}

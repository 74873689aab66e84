/*
 * MongoDB document for an audience source: an Instagram account with its avatar, follower count,
 * main tag, status and update time. BsonRepresentation lets Id be a string in C# while it is
 * stored as an ObjectId.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using OxygenApi.Enum;
using System;

namespace OxygenApi.Models
{
    public class AudienceSource
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        public string username { get; set; }
        //id de instagram de la fuente de audiencia
        public string user_igid { get; set; }
        public string Avatar { get; set; }
        public int followers_count { get; set; }
        public Tags main_tag { get; set; }
        public AudienceSourceStatus status { get; set; }
        public DateTime update_at { get; set; }
    }
}

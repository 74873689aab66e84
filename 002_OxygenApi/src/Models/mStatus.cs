/*
 * A checked flag paired with the time the check was made.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using OxygenApi.Enum;
namespace OxygenApi.Models
{
    public class mStatus
    {
        public bool Cheked { get; set; }
        public DateTime chekedtime { get; set; }
    }
 
 }

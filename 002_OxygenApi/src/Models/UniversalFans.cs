/*
 * MongoDB document for one fan user, tracking the fan's id and username, sub-industries, source
 * audiences, status, how often and when it was used, its health state, filter data and the clients
 * that used it.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using OxygenApi.Enum;
using System;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class UniversalFans
    {
        /// <summary>
        /// The id is a string in code but stored as an ObjectId, so it must hold a valid ObjectId
        /// string when set.
        /// </summary>
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        /// <summary>
        /// fan_igid and fan_user keep the fan's id and username as separate strings.
        /// </summary>
        public string fan_igid { get; set; }
        public string fan_user { get; set; }
        /*subscategoria relacionada al usuario ejemplo si este usuario pertecese al evento COVID-19 
         tendria en esta categoria el identicador de COVID-19*/
        public List<string> sub_industry { get;  set; }
        /*Fecha de la ultima actualzacion de la informacion del usuario*/
        public DateTime update_at { get; set; }

        //audiences de donde proviene este usuario
        public List<string>? audience_source { get; set; }
        public FanStatus status { get; set; }

        /// <summary>
        /// use_count is a plain counter; together with last_use it records how often and when the
        /// fan was used.
        /// </summary>
        public int use_count { get; set; }
        /*EN BASE A ESTA FECHA SE DETERMINA SI EL USUARIO ESTA PENSANDO O NO PARA VOLVER A USARSE*/
        public DateTime last_use { get; set; }
        /*ESTADO DE LA SALUD DEL USUARIO PARA SABER SI ESTA ACTIVO O NO PARA EL SISTEMA */
        public mHealtStatus fan_healt_status { get; set; }
        
        public mFiltroFans filtrer { get; set; }

        /// <summary>
        /// Like the other list properties here, used_by_client has no initializer and stays null on
        /// a new instance until it is set.
        /// </summary>
        public List<string> used_by_client { get; set; }
        public string profile_pictury { get; set; }
    }
}

/*
 * Extends mLogin with a purifier id, an aggressiveness level, result text, two flags and lists of
 * users.
 */
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mPurificador : mLogin
    {
        public int id_purificador { get; set; }

        public int agresividad { get; set; }

        public string resultado { get; set; }
        //Lista de usuarios serializados a insertar
        public string UserList { get; set; }
        //flag para saber si hay que actualizar o insertar
        public int flg_act { get; set; }
        //flag del estado
        public int FLG_EST { get; set;}

        /// <summary>
        /// ListUser holds ids as long while ListUserDelete holds strings, so values can't move
        /// between them without conversion.
        /// </summary>
        public List<long> ListUser { get; set; }
        public List<string> ListUserDelete { get; set; }

    }
}

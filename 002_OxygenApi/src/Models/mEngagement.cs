using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mEngagement : mLogin
    {
        public int id_engagement { get; set; }

        public int velocidad { get; set; }

        public string resultado { get; set; }
        //Lista de usuarios serializados a insertar
        public string UserList { get; set; }
        //flag de activacion
        public int flg_act { get; set; }
        //flag del estado
        public int flg_est { get; set; }

        public List<long> ListUser { get; set; }
    }
}

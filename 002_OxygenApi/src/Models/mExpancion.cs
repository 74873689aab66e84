/*
 * Request for an expansion task. It inherits the client fields of mLogin and adds the task id,
 * speed, result, activation flag, and the users as text and as ids.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mExpancion : mLogin
    {
        public int id_expancion { get; set; }

        public int velocidad { get; set; }

        public string resultado { get; set; }

        public string desc_resultado { get; set; }
        //Lista de usuarios serializados a insertar
        public string UserList { get; set; }
        //flag de activacion
        public int flg_act { get; set; }

        public List<long> ListUser { get; set; }
    }
}

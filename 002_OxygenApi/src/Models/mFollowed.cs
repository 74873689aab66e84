using System;

namespace OxygenApi.Models
{
    public class mFollowed
    {
        //id de instagram del cliente seguido
        public string followed { get; set; }
        public bool currentFollower { get; set; }
        /*Fecha en que empezo a seguir, o en que dejo de seguir si currentFollower es false*/
        public DateTime fechaseguido { get; set; }
    }
}

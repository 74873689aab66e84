/*
 * Fan statistics grouped under one date; the list starts empty, not null.
 */
using System;
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mListadoEstadisticaFans
    {
        public DateTime Fecha { get; set; }
        public List<mEstadisticaFans> Estadistica_Fans { get; set; } = new List<mEstadisticaFans>();
    }
}

/*
 * Summary of follower growth: total and new followers, daily and monthly averages, and the dated
 * points. Listado starts empty, never null.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mEvolucionCrecimiento
    {
        public int CantidadSeguidores { get; set; }
        public int NuevosSeguidores { get; set; }
        public double AvgSeguidoresDiarios { get; set; }
        public double AvgSeguidoresMensuales { get; set; }
        public List<mFansEvolucion> Listado { get; set; } = new List<mFansEvolucion>();
    }
}

/*
 * One dated point: total fans and the fans gained that day.
 */
using System;

namespace OxygenApi.Models
{
    public class mFansEvolucion
    {
        public DateTime fecha { get; set; }
        public int cant_fans { get; set; }
        public int cant_fans_dia { get; set; }
    }
}

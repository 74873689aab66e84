using System;

namespace OxygenApi.Utiles
{
    public static class UtilesFecha
    {
        //Convierte una fecha unix (segundos) a DateTime UTC
        public static DateTime ConvertTimeSpan(long unixtime)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixtime);
        }
    }
}

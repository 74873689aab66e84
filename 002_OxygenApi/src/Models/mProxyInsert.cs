/*
 * Batch request that adds proxies which all share one country, one task limit and one task.
 */
using System.Collections.Generic;

namespace OxygenApi.Models
{
    public class mProxyInsert
    {
        //Lineas usuario:password:host:puerto
        public List<string> Proxys { get; set; }
        public string Pais { get; set; }
        public int Max_task { get; set; }
        public int Tarea { get; set; }
    }
}

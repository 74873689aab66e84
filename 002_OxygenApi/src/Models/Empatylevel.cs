/*
 * Empathy score of one fan toward a client, keyed by the client's Instagram id.
 */
namespace OxygenApi.Models
{
    public class Empatylevel
    {
        public string clientuser_igid { get; set; }
        public decimal empaty { get; set; }
    }
}

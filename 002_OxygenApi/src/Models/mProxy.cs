/*
 * Proxy entry: its credentials, address, country, the most tasks it may carry and a task priority.
 */
namespace OxygenApi.Models
{
    public class mProxy
    {
        public string UsernameProxy { get; set; }
        public string PassProxy { get; set; }
        //http://host:puerto
        public string AddressProxy { get; set; }
        public string Pais { get; set; }
        public int Max_task { get; set; }
        public int TareaPrioridad { get; set; }
    }
}

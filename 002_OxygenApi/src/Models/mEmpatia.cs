namespace OxygenApi.Models
{
    public class mEmpatia
    {
        //id de instagram del cliente
        public string clientid { get; set; }
        //id de instagram del fan
        public string fansid { get; set; }
    }
}

/*
 * Profile data stored for a client: Instagram identity, contact fields, counts of followers,
 * followings and posts, account type and picture path. The tests store PictureProfile as "/" plus
 * the user name plus ".jpg".
 */
namespace OxygenApi.Models
{
    public class infoClient
    {
        //id de instagram del cliente
        public string id { get; set; }
        public string username { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string country { get; set; }
        public int client_count_followers { get; set; }
        public int client_count_followings { get; set; }
        public int client_count_posts { get; set; }
        public ClientAccounType account_type { get; set; }
        public string PictureProfile { get; set; }
    }
}

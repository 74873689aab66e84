/*
 * Login reply: the user's id, the auth token and its expiry, the email, the name, and the linked
 * Instagram user and id.
 */
using System;

namespace OxygenApi.Models
{
    public class mLoginResponse
    {
        public string id { get; set; }
        public string AuthToken { get; set; }
        public DateTime DateExpire { get; set; }
        public string UserEmail { get; set; }
        public string Name { get; set; }
        public string InstagramUser { get; set; }
        public string IdInstagram { get; set; }
    }
}

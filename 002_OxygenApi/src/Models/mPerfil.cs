/*
 * Profile reply. The tests read it through camel-case keys such as userName, expireSubs and
 * montosubs: the Instagram user and id, display name, contact, followers, industry pair and
 * picture URL, plus the subscription amount, interval, interval count and expiry.
 */
using System;

namespace OxygenApi.Models
{
    public class mPerfil
    {
        public string UserName { get; set; }
        public string id_insta { get; set; }
        public string Nombre { get; set; }
        public string phonenumber { get; set; }
        public string Email { get; set; }
        public int Followers { get; set; }
        public string industria { get; set; }
        public string subindustria { get; set; }
        public string ProfilePicture { get; set; }
        public int montosubs { get; set; }
        public string intervalpayments { get; set; }
        public int intervalpaymentscount { get; set; }
        public DateTime ExpireSubs { get; set; }
    }
}

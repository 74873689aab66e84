namespace OxygenApi.Models
{
    /// <summary>
    /// Profile JSON of an Instagram user ({username}/?__a=1).
    /// </summary>
    public class InstagramInfo
    {
        public Graphql graphql { get; set; }

        public class Graphql
        {
            public mClientInfo user { get; set; }
        }
    }
}

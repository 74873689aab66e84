namespace OxygenApi.Models
{
    /// <summary>
    /// Reply body of an Instagram user lookup (its user object).
    /// </summary>
    public class instagramuserinfo
    {
        /// <summary>
        /// Null until the reply sets it; check before use.
        /// </summary>
        public mClientInfo user { get; set; }
        public instagramuserinfo()
        {
        }
    }
}

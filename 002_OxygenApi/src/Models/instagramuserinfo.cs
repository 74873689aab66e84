namespace OxygenApi.Models
{
    #region snippet1
    /// <summary>
    /// Reply body from the photo-sharing login, read at sign-in.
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
    #endregion
}

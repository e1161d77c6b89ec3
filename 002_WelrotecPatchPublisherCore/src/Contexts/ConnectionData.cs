/*
 * Holds the site address, credentials and two flags needed to connect to a server; the constructor
 * sets every field and the setters allow later changes.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class ConnectionData
    {
        public string SiteUrl { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseSsl { get; set; }
        public bool IsOnPrem { get; set; }

        /// <summary>
        /// Stores each argument unchanged; nothing is validated, so null URLs or credentials pass
        /// through.
        /// </summary>
        public ConnectionData(string siteUrl, string username, string password, bool useSsl, bool isOnPrem)
        {
            SiteUrl = siteUrl;
            Username = username;
            Password = password;
            UseSsl = useSsl;
            IsOnPrem = isOnPrem;
            
        }
    }
}

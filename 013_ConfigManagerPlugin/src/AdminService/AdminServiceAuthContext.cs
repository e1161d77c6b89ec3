using System;

namespace ConfigManagerPlugin.AdminService
{
    /// <summary>
    /// Authentication context specifically for AdminService operations
    /// </summary>
    public class AdminServiceAuthContext
    {
        /// <summary>
        /// Gets or sets the AdminService server URL
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// Gets or sets the username (can be DOMAIN\username format)
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets whether to use default (Windows) credentials
        /// </summary>
        public bool UseDefaultCredentials { get; set; }

        /// <summary>
        /// Gets or sets whether to use secure HTTPS connection
        /// </summary>
        public bool UseSecureConnection { get; set; }

        /// <summary>
        /// Creates authentication context for server-based authentication
        /// </summary>
        /// <param name="serverUrl">AdminService server URL</param>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="useSecureConnection">Use HTTPS</param>
        public AdminServiceAuthContext(string serverUrl, string username, string password, bool useSecureConnection = true)
        {
            // Trailing slashes are stripped here as well as in FormatServerUrl; a null URL is kept
            // as null and rejected only when a client is built or tested.
            ServerUrl = serverUrl?.TrimEnd('/');
            Username = username;
            Password = password;
            // Explicit credentials always disable Windows default credentials for this
            // constructor.
            UseDefaultCredentials = false;
            UseSecureConnection = useSecureConnection;
        }

        /// <summary>
        /// Creates authentication context for Windows authentication
        /// </summary>
        /// <param name="serverUrl">AdminService server URL</param>
        /// <param name="useDefaultCredentials">Use Windows default credentials</param>
        /// <param name="useSecureConnection">Use HTTPS</param>
        public AdminServiceAuthContext(string serverUrl, bool useDefaultCredentials = true, bool useSecureConnection = true)
        {
            ServerUrl = serverUrl?.TrimEnd('/');
            // Passing false leaves Username and Password null, so any later client build throws
            // ArgumentException from CreateNetworkCredentials.
            UseDefaultCredentials = useDefaultCredentials;
            UseSecureConnection = useSecureConnection;
        }
    }
}

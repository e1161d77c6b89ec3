using System;
using System.Collections.Generic;

namespace ConfigManagerPlugin.Models
{
    /// <summary>
    /// Settings for one target: AdminService login and share staging. All but Version can only be
    /// set in a constructor.
    /// </summary>
    [Serializable]
    public class DeploymentCredentials
    {
        /// <summary>
        /// Name of the connection (used for logging and identification)
        /// </summary>
        public String ConnectionName { get; private set; }
        
        /// <summary>
        /// SCCM Site server hostname or IP address
        /// </summary>
        public String Server { get; private set; }
        
        /// <summary>
        /// Username for SCCM AdminService authentication
        /// </summary>
        public String UserName { get; private set; }
        
        /// <summary>
        /// Password for SCCM AdminService authentication  
        /// </summary>
        public String Password { get; private set; }
        
        /// <summary>
        /// SCCM Site code to target for deployment
        /// </summary>
        public String SiteName { get; private set; }
        
        /// <summary>
        /// Network share path for content staging
        /// </summary>
        public String ShareDirectory { get; private set; }
        
        /// <summary>
        /// Username for network share authentication
        /// </summary>
        public String ShareUserName { get; private set; }
        
        /// <summary>
        /// Password for network share authentication
        /// </summary>
        public String SharePassword { get; private set; }
        
        /// <summary>
        /// Authentication type for network share
        /// </summary>
        public Int32 ShareAuthentication { get; private set; }
        
        /// <summary>
        /// Use secure HTTPS connection to AdminService (default: true)
        /// </summary>
        public Boolean UseSecureConnection { get; private set; }
        
        /// <summary>
        /// SCCM version
        /// </summary>
        public String Version { get; set; }
        
        /// <summary>
        /// Additional SCCM-specific custom data
        /// </summary>
        public Dictionary<String, String> CustomData { get; private set; }

        /// <summary>
        /// Full form with separate share credentials and authentication type.
        /// </summary>
        public DeploymentCredentials(
            String connectionName,
            String server,
            String userName,
            String password,
            String siteName,
            String shareDirectory,
            String shareUserName,
            String sharePassword,
            Int32 shareAuthentication,
            Dictionary<String, String> customData,
            Boolean useSecureConnection = true)
        {
            this.ConnectionName = connectionName;
            this.Server = server;
            this.UserName = userName;
            this.Password = password;
            this.SiteName = siteName;
            this.ShareDirectory = shareDirectory;
            this.ShareUserName = shareUserName;
            this.SharePassword = sharePassword;
            this.ShareAuthentication = shareAuthentication;
            this.UseSecureConnection = useSecureConnection;
            this.CustomData = customData;
        }

        /// <summary>
        /// Leaves ShareUserName and SharePassword null and ShareAuthentication 0. With no share
        /// credentials, content copies skip share login.
        /// </summary>
        public DeploymentCredentials(
            String connectionName,
            String server,
            String userName,
            String password,
            String siteName,
            String shareDirectory,
            Dictionary<String, String> customData,
            Boolean useSecureConnection = true)
        {
            this.ConnectionName = connectionName;
            this.Server = server;
            this.UserName = userName;
            this.Password = password;
            this.SiteName = siteName;
            this.ShareDirectory = shareDirectory;
            this.UseSecureConnection = useSecureConnection;
            this.CustomData = customData;
        }
    }
}

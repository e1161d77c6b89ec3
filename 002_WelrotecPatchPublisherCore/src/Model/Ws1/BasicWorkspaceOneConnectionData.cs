/*
 * Workspace ONE connection that authenticates with user name and password; the password is kept
 * only in encrypted form, and each request header is built fresh from Username and the decrypted
 * Password.
 */
using System;
using System.Text;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    /// <summary>
    /// Workspace ONE connection that logs in with user name and password (HTTP basic).
    /// </summary>
    public class BasicWorkspaceOneConnectionData : WorkspaceOneDistributionSystem
    {
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// Registry migration sets the encrypted form directly.
        /// </summary>
        [JsonProperty("password")]
        public string PasswordEncrypted { get; set; }

        /// <summary>
        /// Decrypts on every read and encrypts on every write with the base class passphrase, so
        /// only PasswordEncrypted is serialized.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            get => Encryptor.Decrypt(this.PasswordEncrypted, PassPhrase);
            set => this.PasswordEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        /// <summary>
        /// Used when a stored connection is read back; authorization_type from the JSON then
        /// overwrites this value.
        /// </summary>
        public BasicWorkspaceOneConnectionData()
        {
            this.AuthorizationType = AuthorizationType.Basic;
        }

        public BasicWorkspaceOneConnectionData(string connectionName, Uri serverUrl, string tenantId, string username, string password,
            string organizationGroup, string smartGroups, string smartGroupIds, bool hideNotification)
            : base(AuthorizationType.Basic, connectionName, serverUrl, tenantId, organizationGroup, smartGroups, smartGroupIds, hideNotification)
        {
            this.Username = username;
            this.Password = password;
        }

        public override string GetAuthorizationHeader(Uri url)
        {
            // Standard HTTP basic value: user "ann" with password "pw" gives "Basic YW5uOnB3".
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{this.Username}:{this.Password}"));
        }
    }
}

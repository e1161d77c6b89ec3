/*
 * BigFixDistributionSystem describes one BigFix connection: server URL, credential, logging flag,
 * and a fixed plugin id and distribution type. Credential stores only the encrypted password as a
 * field. Setting Password encrypts it with the class passphrase through Encryptor, and reading it
 * decrypts again, so the JSON holds only the encrypted form under "password".
 */
using System;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model
{
    public class BigFixDistributionSystem : IDistributionSystem
    {
        public string ConnectionName { get; set; }

        [JsonProperty("server")]
        public Uri ServerUrl { get; set; }

        public string PluginId => "CF60EA41-7C4F-4CAE-BFAE-B46506EBC72E";

        [JsonProperty("credential")]
        public Credential Credential { get; set; }

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.BigFix;

        [JsonProperty("enable_spspkglog")]
        public bool SpsPkgLogging { get; set; }

        /// <summary>
        /// Parameterless constructor that Json.NET can use when reading settings; the properties
        /// are then filled from JSON.
        /// </summary>
        public BigFixDistributionSystem()
        { }
        public BigFixDistributionSystem(string connectionName, Uri server, String username, String password)
        {
            this.ConnectionName = connectionName;
            this.ServerUrl = server;
            // Goes through the Password setter, so the password is stored encrypted at once.
            this.Credential = new Credential { Username = username, Password = password };
        }
    }
    public class Credential
    {
        private const string PassPhrase = "<BIGFIX_PASSPHRASE>";

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [JsonProperty("user")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [JsonProperty("password")]
        public string PasswordEncrypted { get; private set; }

        /// <summary>
        /// Ignored by JSON; each get decrypts PasswordEncrypted anew.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            get
            {
                return Encryptor.Decrypt(PasswordEncrypted, PassPhrase);
            }
            set
            {
                PasswordEncrypted = Encryptor.Encrypt(value, PassPhrase);
            }
        }
    }
}

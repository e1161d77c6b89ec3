using System;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Tanium
{
    /// <summary>
    /// What every Tanium connection kind shares; BasicTaniumConnectionData (API token) is the one
    /// kind there is. AuthorizationType is a number in JSON.
    /// </summary>
    public abstract class TaniumDistributionSystem : IDistributionSystem
    {
        /// <summary>
        /// Own passphrase for the API token; the JSON holds only the Encryptor output.
        /// </summary>
        protected const string PassPhrase = "<TANIUM_PASSPHRASE>";

        public string ConnectionName { get; set; }

        /// <summary>
        /// Fixed id of the Tanium plug-in (019). Computed, so it is not read from JSON.
        /// </summary>
        public string PluginId => "2788940d-df71-4b5a-9ad7-7822f33b5697";

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.Tanium;

        [JsonProperty("server")]
        public Uri ServerUrl { get; set; }

        [JsonProperty("authorization_type")]
        public AuthorizationType AuthorizationType { get; set; }

        /// <summary>
        /// The API token, sent as the session header; stored encrypted.
        /// </summary>
        [JsonProperty("token")]
        public string TokenEncrypted { get; set; }

        [JsonIgnore]
        public string Token
        {
            get => Encryptor.Decrypt(this.TokenEncrypted, PassPhrase);
            set => this.TokenEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        /// <summary>
        /// Comma-separated computer group ids, for example "12,34"; ComputerGroupsName holds their
        /// names in the same order.
        /// </summary>
        [JsonProperty("computer_groups")]
        public string ComputerGroups { get; set; }

        [JsonProperty("computer_groups_name")]
        public string ComputerGroupsName { get; set; }

        protected TaniumDistributionSystem()
        { }

        protected TaniumDistributionSystem(AuthorizationType authorizationType, string connectionName, Uri serverUrl,
            string computerGroups, string computerGroupsName)
        {
            this.AuthorizationType = authorizationType;
            this.ConnectionName = connectionName;
            this.ServerUrl = serverUrl;
            this.ComputerGroups = computerGroups;
            this.ComputerGroupsName = computerGroupsName;
        }

        /// <summary>
        /// The value of the Authorization header for a request to url.
        /// </summary>
        public abstract string GetAuthorizationHeader(Uri url);
    }
}

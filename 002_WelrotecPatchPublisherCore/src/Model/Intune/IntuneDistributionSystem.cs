using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Intune
{
    public class IntuneDistributionSystem : IDistributionSystem
    {
        /// <summary>
        /// The JSON holds only the Encryptor output of the three secrets below. Same passphrase as
        /// the registry values (015 RegSerializer), because registry migration (014
        /// PatchPublisherExtensions) copies those encrypted values into the *Encrypted properties.
        /// </summary>
        private const string PassPhrase = "<encryption-passphrase>";

        public string ConnectionName { get; set; }

        /// <summary>
        /// Fixed id of the Intune (Windows) plug-in, which carries the same id. Computed, so it is
        /// not read from JSON.
        /// </summary>
        public string PluginId => "DD0DC702-845B-47EB-97D7-1CBD4B1FE1CC";

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.Intune;

        /// <summary>
        /// The encrypted forms are what is stored; registry migration sets them directly.
        /// </summary>
        [JsonProperty("client_id")]
        public string ClientIdEncrypted { get; set; }

        [JsonProperty("tenant_id")]
        public string TenantIdEncrypted { get; set; }

        [JsonProperty("client_secret")]
        public string ClientSecretEncrypted { get; set; }

        [JsonIgnore]
        public string ClientId
        {
            get => Encryptor.Decrypt(this.ClientIdEncrypted, PassPhrase);
            set => this.ClientIdEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        [JsonIgnore]
        public string TenantId
        {
            get => Encryptor.Decrypt(this.TenantIdEncrypted, PassPhrase);
            set => this.TenantIdEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        [JsonIgnore]
        public string ClientSecret
        {
            get => Encryptor.Decrypt(this.ClientSecretEncrypted, PassPhrase);
            set => this.ClientSecretEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        [JsonProperty("app_category")]
        public string AppCategory { get; set; }

        /// <summary>
        /// Comma-separated group names; ObjectIds holds their object ids in the same order.
        /// </summary>
        [JsonProperty("assignment_groups")]
        public string AssignmentGroups { get; set; }

        [JsonProperty("object_ids")]
        public string ObjectIds { get; set; }

        [JsonProperty("assignment_groups_master")]
        public IEnumerable<IntuneGroup> AssignmentGroupsMaster { get; set; }

        [JsonProperty("max_detection_rules")]
        public int MaxDetectionRules { get; set; }

        public IntuneDistributionSystem()
        { }

        public IntuneDistributionSystem(string connectionName, string clientId, string tenantId, string clientSecret,
            string appCategory, string assignmentGroups, string objectIds, IEnumerable<IntuneGroup> assignmentGroupsMaster)
        {
            this.ConnectionName = connectionName;
            // Through the setters, so the secrets are stored encrypted immediately.
            this.ClientId = clientId;
            this.TenantId = tenantId;
            this.ClientSecret = clientSecret;
            this.AppCategory = appCategory;
            this.AssignmentGroups = assignmentGroups;
            this.ObjectIds = objectIds;
            this.AssignmentGroupsMaster = assignmentGroupsMaster;
        }
    }
}

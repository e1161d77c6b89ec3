using System;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    /// <summary>
    /// What both Workspace ONE connection kinds share. AuthorizationType (a number in JSON) tells
    /// which concrete type a stored connection is: Basic is BasicWorkspaceOneConnectionData, any
    /// other value CertBasedWorkspaceOneConnectionData.
    /// </summary>
    public abstract class WorkspaceOneDistributionSystem : IDistributionSystem
    {
        /// <summary>
        /// Own passphrase for the secrets of Workspace ONE connections; the JSON holds only the
        /// Encryptor output.
        /// </summary>
        protected const string PassPhrase = "<WORKSPACE_ONE_PASSPHRASE>";

        public string ConnectionName { get; set; }

        /// <summary>
        /// Fixed id of the Workspace ONE plug-in (009). Computed, so it is not read from JSON.
        /// </summary>
        public string PluginId => "F9A0BED5-1B8F-4D1E-BF6C-C724D083BFC7";

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.Ws1;

        [JsonProperty("server")]
        public Uri ServerUrl { get; set; }

        [JsonProperty("authorization_type")]
        public AuthorizationType AuthorizationType { get; set; }

        /// <summary>
        /// The tenant code (API key) sent as aw-tenant-code; stored encrypted, and registry
        /// migration sets the encrypted form directly.
        /// </summary>
        [JsonProperty("tenant_id")]
        public string TenantIdEncrypted { get; set; }

        [JsonIgnore]
        public string TenantId
        {
            get => Encryptor.Decrypt(this.TenantIdEncrypted, PassPhrase);
            set => this.TenantIdEncrypted = Encryptor.Encrypt(value, PassPhrase);
        }

        /// <summary>
        /// The organization group as the user chose it: "Name(Id)", for example "Sales(570)", or
        /// the bare id "570".
        /// </summary>
        [JsonProperty("organization_group")]
        public string OrganizationGroup { get; set; }

        /// <summary>
        /// The id part of OrganizationGroup: "Sales(570)" and "570" both give "570".
        /// </summary>
        [JsonIgnore]
        public string OrganizationGroupId
        {
            get
            {
                var group = this.OrganizationGroup?.Trim();
                if (string.IsNullOrEmpty(group) || !group.EndsWith(")"))
                    return group;
                int open = group.LastIndexOf('(');
                return open < 0 ? group : group.Substring(open + 1, group.Length - open - 2).Trim();
            }
        }

        /// <summary>
        /// Comma-separated smart group names; SmartGroupIds holds their ids in the same order.
        /// </summary>
        [JsonProperty("smart_groups")]
        public string SmartGroups { get; set; }

        [JsonProperty("smart_group_ids")]
        public string SmartGroupIds { get; set; }

        [JsonProperty("hide_notification")]
        public bool HideNotification { get; set; }

        protected WorkspaceOneDistributionSystem()
        { }

        protected WorkspaceOneDistributionSystem(AuthorizationType authorizationType, string connectionName, Uri serverUrl,
            string tenantId, string organizationGroup, string smartGroups, string smartGroupIds, bool hideNotification)
        {
            this.AuthorizationType = authorizationType;
            this.ConnectionName = connectionName;
            this.ServerUrl = serverUrl;
            // Through the setter, so the tenant code is stored encrypted immediately.
            this.TenantId = tenantId;
            this.OrganizationGroup = organizationGroup;
            this.SmartGroups = smartGroups;
            this.SmartGroupIds = smartGroupIds;
            this.HideNotification = hideNotification;
        }

        /// <summary>
        /// The value of the Authorization header for a request to url.
        /// </summary>
        public abstract string GetAuthorizationHeader(Uri url);
    }
}

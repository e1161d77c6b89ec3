/*
 * Builds the JSON body of an SVM connection request. ConnectionRequestContext puts the operation
 * under "typeop" and a ConnectionRequestData under "data". The data carries the connection name,
 * client and tenant ids, secret, app category, connection type, Intune groups, a new name and an
 * external-signing flag, all with snake_case keys. Most data fields are get-only and set once by
 * the constructor; the credential and category fields stay settable.
 */
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm
{
    public class ConnectionRequestContext
    {
        [JsonProperty("data")]
        public ConnectionRequestData Data { get; set; }

        /// <summary>
        /// Serialized as the action type under the key "typeop".
        /// </summary>
        [JsonProperty("typeop")]
        public SvmConnectionActionType ActionType { get; set; }
    }

    /// <summary>
    /// ConnectionName, ConnectionType, NewConnectionName, ExternalSigning and
    /// IntuneGroupsMasterList have getters only, so they are fixed at construction but still
    /// written to JSON.
    /// </summary>
    public class ConnectionRequestData
    {
        [JsonProperty("connection_name")]
        public string ConnectionName { get; }
        [JsonProperty("client_id")]
        public string ClientId { get; set; }
        [JsonProperty("tenant_id")]
        public string TenantId { get; set; }
        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }
        [JsonProperty("app_category")]
        public string AppCategory { get; set; }
        [JsonProperty("connection_type")]
        public DistributionSystemType ConnectionType { get; }
        [JsonProperty("new_connection_name")]
        public string NewConnectionName { get; }
        /// <summary>
        /// An int rather than a bool, written to JSON as is; the constructor defaults it to 0.
        /// </summary>
        [JsonProperty("is_external_signing")]
        public int ExternalSigning { get; }
        [JsonProperty("intune_groups")]
        public List<IntuneGroup> IntuneGroupsMasterList { get; }

        /// <summary>
        /// Example: ("Prod", ..., newConnectionName: "") gives NewConnectionName "Prod", while
        /// newConnectionName "Prod2" keeps "Prod2". A null value is treated like an empty one.
        /// </summary>
        public ConnectionRequestData(string connectionName, string clientId, string tenantId,
            string clientSecret, string appCategory, DistributionSystemType connectionType, List<IntuneGroup> intuneGroupsMasterList,
            string newConnectionName = "", int externalSigning = 0)
        {
            ConnectionName = connectionName;
            ClientId = clientId;
            TenantId = tenantId;
            ClientSecret = clientSecret;
            AppCategory = appCategory;
            ConnectionType = connectionType;
            IntuneGroupsMasterList = intuneGroupsMasterList;
            //new connection name is if name changes, but in SVM, send new connection name as same connection name
            NewConnectionName = string.IsNullOrEmpty(newConnectionName) ? ConnectionName : newConnectionName;
            ExternalSigning = externalSigning;
        }
    }
}

/*
 * Data objects that describe an update server's contents for the daemon's JSON replies: computer
 * groups, computers, updates, per-group install numbers and per-computer install states. Most are
 * plain property bags whose JsonProperty attributes fix the snake_case wire names, and enum values
 * are sent as their names. TargetGroup.Trees nests flat groups into parent–child trees, and
 * ComputerUpdateState.FromComputer reads one computer's per-update state from the administration
 * API.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Welrotec.PatchPublisher.Daemon.Model;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    /// <summary>
    /// A computer target group; in a tree each group holds its child groups.
    /// </summary>
    public class TargetGroup
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("client_count")]
        public int ClientCount { get; set; }

        /// <summary>Null for the root group (All Computers).</summary>
        [JsonProperty("parent_id")]
        public Guid? ParentGroup { get; set; }

        /// <summary>
        /// Trees always assigns a list, possibly empty, so groups built there serialize "children":
        /// []. The property is omitted only on groups that never went through Trees.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<TargetGroup> Children { get; set; }

        /// <summary>
        /// Builds the trees from groups keyed by their parent id: the null key holds the roots.
        /// </summary>
        public static IEnumerable<TargetGroup> Trees(ILookup<Guid?, TargetGroup> byParent)
        {
            // Build sets each group's Children by recursing on its id, and changes the passed-in
            // group objects in place. For the lookup {null: [A], A.Id: [B]}, Build(null) gives
            // [A], with A.Children = [B] and B.Children = [], because a lookup returns an empty
            // sequence for a key it lacks.
            List<TargetGroup> Build(Guid? parent) => byParent[parent].Select(g =>
            {
                g.Children = Build(g.Id);
                return g;
            }).ToList();

            // Only groups reachable from the null key appear in the result. A group whose parent
            // id matches no group is left out.
            return Build(null);
        }
    }

    /// <summary>
    /// A computer known to the update server.
    /// </summary>
    public class TargetComputer
    {
        [JsonProperty("name")]
        public string FullName { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("ip_address")]
        public string IPAddress { get; set; }

        [JsonProperty("last_reported_inventory_time")]
        public DateTime LastReportedInventoryTime { get; set; }

        [JsonProperty("last_reported_status_time")]
        public DateTime LastReportedStatusTime { get; set; }

        /// <summary>
        /// The sync result is sent by name, as with the other enum fields of these classes.
        /// </summary>
        [JsonProperty("last_sync_result"), JsonConverter(typeof(StringEnumConverter))]
        public SynchronizationResult LastSyncResult { get; set; }

        [JsonProperty("last_sync_time")]
        public DateTime LastSyncTime { get; set; }

        [JsonProperty("group_ids")]
        public List<Guid> TargetGroupIds { get; set; }
    }

    /// <summary>
    /// One update revision on the server.
    /// </summary>
    public class UpdateData : IPackageInfo
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("revision")]
        public int Revision { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_approved")]
        public bool IsApproved { get; set; }

        [JsonProperty("is_declined")]
        public bool IsDeclined { get; set; }

        [JsonProperty("is_latest_revision")]
        public bool IsLatestRevision { get; set; }

        [JsonProperty("is_superseded")]
        public bool IsSuperseded { get; set; }

        [JsonProperty("is_expired")]
        public bool IsExpired { get; set; }

        /// <summary>
        /// StringCollection is a plain string list, so the KB articles and, below, the bulletins
        /// serialize as JSON arrays of strings.
        /// </summary>
        [JsonProperty("kb_articles")]
        public StringCollection KnowledgebaseArticles { get; set; }

        [JsonProperty("msrc_severity")]
        public string MsrcSeverity { get; set; }

        [JsonProperty("security_bulletins")]
        public StringCollection SecurityBulletins { get; set; }

        [JsonProperty("state"), JsonConverter(typeof(StringEnumConverter))]
        public UpdateState State { get; set; }
    }

    /// <summary>
    /// What the computers of one group reported for one update.
    /// </summary>
    public class UpdateSummary
    {
        [JsonProperty("group_id")]
        public Guid TargetGroupId { get; set; }

        [JsonProperty("installed")]
        public int InstalledCount { get; set; }

        [JsonProperty("failed")]
        public int FailedCount { get; set; }

        [JsonProperty("downloaded")]
        public int DownloadedCount { get; set; }

        [JsonProperty("pending_reboot")]
        public int PendingRebootCount { get; set; }

        [JsonProperty("not_applicable")]
        public int NotApplicableCount { get; set; }

        [JsonProperty("not_installed")]
        public int NotInstalledCount { get; set; }

        [JsonProperty("unknown")]
        public int UnknownCount { get; set; }
    }

    /// <summary>
    /// The state one computer reported for each update of the scope.
    /// </summary>
    public class ComputerUpdateState
    {
        [JsonProperty("computer_id")]
        public string ComputerId { get; set; }

        [JsonProperty("name")]
        public string FullName { get; set; }

        /// <summary>
        /// ItemConverterType applies StringEnumConverter to each dictionary value. The Guid keys
        /// become JSON property names in their string form.
        /// </summary>
        [JsonProperty("updates", ItemConverterType = typeof(StringEnumConverter))]
        public Dictionary<Guid, UpdateInstallationState> Updates { get; set; }

        /// <param name="scope">Null: every update.</param>
        public static ComputerUpdateState FromComputer(IComputerTarget computer, UpdateScope scope)
        {
            var updates = new Dictionary<Guid, UpdateInstallationState>();
            // Every installation record is read in turn from the object the API call returns.
            foreach (IUpdateInstallationInfo info in computer.GetUpdateInstallationInfoPerUpdate(scope))
            {
                // If an update id comes back more than once, the later record overwrites the
                // earlier one, so each update keeps one state.
                updates[info.UpdateId] = info.UpdateInstallationState;
            }

            return new ComputerUpdateState { ComputerId = computer.Id, FullName = computer.FullDomainName, Updates = updates };
        }
    }

    /// <summary>
    /// Installation numbers of one package in one group of one server.
    /// </summary>
    public class PackageStats
    {
        [JsonProperty("server_name")]
        public string ServerName { get; set; }

        [JsonProperty("server_id")]
        public string ServerId { get; set; }

        [JsonProperty("group_id")]
        public Guid TargetGroupId { get; set; }

        [JsonProperty("group_name")]
        public string TargetGroupName { get; set; }

        [JsonProperty("is_approved")]
        public bool IsApproved { get; set; }

        [JsonProperty("failed")]
        public int FailedCount { get; set; }

        [JsonProperty("installed")]
        public int InstalledCount { get; set; }

        [JsonProperty("not_applicable")]
        public int NotApplicableCount { get; set; }

        /// <summary>Downloaded, pending reboot, not installed and unknown together.</summary>
        [JsonProperty("pending")]
        public int PendingCount { get; set; }
    }

    /// <summary>
    /// A package that is not from Microsoft Update, with its numbers per group.
    /// </summary>
    public class WsusPackage
    {
        [JsonProperty("package_id")]
        public Guid PackageId { get; set; }

        [JsonProperty("package_revision")]
        public int Revision { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("is_approved")]
        public bool IsApproved { get; set; }

        /// <summary>
        /// The statistics are the per-group numbers for this package's id and revision on the
        /// server it was read from.
        /// </summary>
        [JsonProperty("package_status")]
        public IEnumerable<PackageStats> Stats { get; set; }
    }
}

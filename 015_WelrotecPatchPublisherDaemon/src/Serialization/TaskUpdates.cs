/*
 * Response bodies the daemon posts to the server after a task, serialized with Json.NET under
 * snake_case names. TaskUpdateRequest wraps one task's status, type, reason and a result payload,
 * and the other classes are the payloads for the different task kinds. Their lists are built
 * eagerly from the update-server API when the objects are created, so the queries run while the
 * payload is being built and never during serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Welrotec.PatchPublisher.Daemon.Wsus;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    /// <summary>
    /// The body posted to the server for one task: its status, result data and reason.
    /// </summary>
    public class TaskUpdateRequest<T>
    {
        /// <summary>
        /// StringEnumConverter sends the enum member's name rather than its number, here and for
        /// TaskType.
        /// </summary>
        [JsonProperty("status"), JsonConverter(typeof(StringEnumConverter))]
        public DaemonTaskStatus Status { get; set; }

        [JsonProperty("task_type"), JsonConverter(typeof(StringEnumConverter))]
        public TaskType TaskType { get; set; }

        [JsonProperty("data")]
        public T Data { get; set; }

        /// <summary>
        /// Reason is left out of the JSON entirely when it is null, rather than being sent as null.
        /// </summary>
        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }
    }

    /// <summary>
    /// The group trees of one update server.
    /// </summary>
    public class ServerGroups
    {
        public ServerGroups(IWsusApi server)
        {
            // The server's id is written as its string form. Groups is not filled here and has to
            // be assigned after construction.
            ServerId = server.ServerId.ToString();
            ServerName = server.ServerName;
        }

        [JsonProperty("server_id")]
        public string ServerId { get; set; }

        [JsonProperty("server_name")]
        public string ServerName { get; set; }

        [JsonProperty("groups")]
        public IEnumerable<TargetGroup> Groups { get; set; }
    }

    /// <summary>Result of get_groups.</summary>
    public class GroupsTaskUpdate
    {
        [JsonProperty("servers")]
        public IEnumerable<ServerGroups> ServerGroups { get; set; }
    }

    /// <summary>Result of get_info_package.</summary>
    public class PackageStatusTaskUpdate
    {
        public PackageStatusTaskUpdate(string serverId, string packageId, int packageRevision, IEnumerable<PackageStats> packageStatus)
        {
            ServerId = serverId;
            PackageId = packageId;
            PackageRevision = packageRevision;
            // ToList enumerates the statistics at construction. A null sequence stays null and is
            // serialized as null.
            PackageStatus = packageStatus?.ToList();
        }

        [JsonProperty("server_id")]
        public string ServerId { get; set; }

        [JsonProperty("package_id")]
        public string PackageId { get; set; }

        [JsonProperty("package_revision")]
        public int PackageRevision { get; set; }

        [JsonProperty("package_status")]
        public List<PackageStats> PackageStatus { get; set; }
    }

    /// <summary>Result of get_info_all_packages: the packages of each server with their numbers.</summary>
    public class AllPackageStatusTaskUpdate
    {
        [JsonProperty("servers")]
        public List<ServerPackages> Servers { get; set; } = new List<ServerPackages>();

        public class ServerPackages
        {
            [JsonProperty("server_id")]
            public string ServerId { get; set; }

            [JsonProperty("server_name")]
            public string ServerName { get; set; }

            [JsonProperty("packages")]
            public List<WsusPackage> Packages { get; set; }
        }

        /// <summary>
        /// For each server, every update it returns from GetOtherUpdates is paired with that
        /// server's status numbers for the update's id and revision. Both ToList calls run those
        /// queries now, one status query per update.
        /// </summary>
        public static AllPackageStatusTaskUpdate FromServers(IEnumerable<IWsusApi> servers)
        {
            var result = new AllPackageStatusTaskUpdate();
            foreach (var server in servers)
            {
                result.Servers.Add(new ServerPackages
                {
                    ServerId = server.ServerId.ToString(),
                    ServerName = server.ServerName,
                    Packages = server.GetOtherUpdates().Select(u => new WsusPackage
                    {
                        PackageId = u.Id,
                        Revision = u.Revision,
                        Title = u.Title,
                        IsApproved = u.IsApproved,
                        Stats = server.GetPackageStatus(u.Id, u.Revision).ToList()
                    }).ToList()
                });
            }

            return result;
        }
    }

    /// <summary>Result of publish_package.</summary>
    public class PublishPackageTaskUpdate
    {
        [JsonProperty("package_id")]
        public string PackageId { get; set; }

        [JsonProperty("wsus_server")]
        public string WsusServer { get; set; }
    }

    /// <summary>Result of update_daemon: "upgrade" when an installer was started, else "sleep".</summary>
    public class UpdateTaskUpdate
    {
        [JsonProperty("action")]
        public string Action { get; set; }
    }
}

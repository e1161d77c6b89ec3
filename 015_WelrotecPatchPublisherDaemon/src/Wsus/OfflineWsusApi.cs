/*
 * Stands in for an update server that cannot be reached. Identity, version and the two built-in
 * groups are fixed at construction, and the computer count is zero. A package's publish data is
 * written to the file cache as JSON instead of building a real SDP. Each call that would read or
 * change updates, computers, approvals or package state throws OfflineException, so callers must
 * handle that exception rather than expect empty results.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ServerType = Welrotec.PatchPublisher.Core.Model.Enum.ServerType;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    public class OfflineWsusApi : IWsusApi
    {
        private readonly IEnumerable<TargetGroup> targetGroups;
        private readonly IEnumerable<TargetGroup> targetGroupsTree;
        private readonly IServiceProvider services;

        /// <summary>
        /// An update server that is not there: it has the two groups every server has, no
        /// computers and no updates; its id is derived from its name, so each run sees the same one.
        /// </summary>
        public OfflineWsusApi(IServiceProvider services, string serverName)
        {
            this.services = services;
            ServerName = serverName;
            // MD5 yields exactly 16 bytes, the size the Guid byte constructor needs, so the same
            // name always produces the same id; a null name is hashed as an empty string, so null
            // and "" share an id.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                ServerId = new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(serverName ?? string.Empty)));
            }
            ServerVersion = new Version(0, 0);
            // Both collections share the one unassigned instance, which points back to the root
            // through ParentGroup. The flat list's root carries only its id and name, while the
            // tree holds a separate copy of the root whose Children contain the unassigned group.
            var all = new TargetGroup { Id = ComputerTargetGroupId.AllComputers, Name = "All Computers" };
            var unassigned = new TargetGroup { Id = ComputerTargetGroupId.UnassignedComputers, Name = "Unassigned Computers", ParentGroup = all.Id };
            targetGroups = new[] { all, unassigned };
            targetGroupsTree = new[] { new TargetGroup { Id = all.Id, Name = all.Name, Children = new List<TargetGroup> { unassigned } } };
        }

        public Guid ServerId { get; }
        public string ServerName { get; }
        public ServerType ServerType => ServerType.CM;
        public Version ServerVersion { get; }

        /// <summary>
        /// Reports zero computers, whereas GetTargetComputers below throws OfflineException.
        /// </summary>
        public int GetTargetComputerCount() => 0;

        public IEnumerable<TargetGroup> GetTargetGroupsList() => targetGroups;

        public IEnumerable<TargetGroup> GetTargetGroupsTree() => targetGroupsTree;

        /// <summary>
        /// The incoming file is not read. The cache entry is keyed by the task id and the package
        /// GUID and named after the GUID with .sdp.json, and its writer callback stores the
        /// serialized publish data at the entry's local path.
        /// </summary>
        public IFileCacheEntry CreateSdpFile(IFileCacheEntry file, TaskResponse task, SvmPackagePublishData data)
            => services
                .GetService<IFileCache>()
                .AllocateFile(new FileCacheOptions(null, task.TaskId, data.PackageGuid, data.PackageGuid + ".sdp.json"),
                    (e) => File.WriteAllText(e.LocalPath, JsonConvert.SerializeObject(data)));

        public IEnumerable<UpdateData> GetOtherUpdates() => throw new OfflineException();

        public IEnumerable<PackageStats> GetPackageStatus(Guid packageId, int revisionNumber) => throw new OfflineException();

        public IEnumerable<TargetComputer> GetTargetComputers() => throw new OfflineException();

        public IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer() => throw new OfflineException();

        public IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer(UpdateSources wsusUpdateOptions) => throw new OfflineException();

        public IEnumerable<UpdateData> GetUpdates(UpdateSources wsusUpdateOptions) => throw new OfflineException();

        public Task<IPackageInfo> PublishPackageAsync(IFileCacheEntry packageFile, IFileCacheEntry sdpFile, SvmPackagePublishData config) => throw new OfflineException();

        public void SetPackageApproval(Guid updateId, int revisionNumber, IEnumerable<string> targetGroups, out IDictionary<string, string> approvedGroups, out List<string> missingGroups, DateTime deadline = default(DateTime)) => throw new OfflineException();

        public void DeletePackage(Guid updateId, bool deletePkgFolder) => throw new OfflineException();

        public string ExportPackageMetadata(Guid updateId, int revisionNumber, string fileOrDirectory) => throw new OfflineException();
    }
}

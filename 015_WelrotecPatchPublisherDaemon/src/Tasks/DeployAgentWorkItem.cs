/*
 * Publishes the agent as a package to WSUS once for each server referenced by the task's groups,
 * then approves it for that server's groups. A single package GUID is created per run and reused
 * by every publish and approval. Before the first publish, older agent packages with the same
 * major version are deleted. A failed publish or approval on one server is recorded and the loop
 * moves on to the next server. The task completes only when no failure was recorded; otherwise it
 * fails with the collected failure data.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.UpdateServices.Administration;
using Welrotec.PatchPublisher.Daemon.Model;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    class DeployAgentWorkItem : DaemonWorkItem
    {
        private readonly DeployAgentTaskData data;

        public DeployAgentWorkItem(TaskResponse response) : base(response)
        {
            this.GetData(out this.data);
            // A missing AgentVersion defaults to the daemon's own version, so the rest of the code
            // can rely on a non-null version.
            if (this.data.AgentVersion == null)
            {
                DaemonLogger.Log.DeployAgentUsingDaemonVersion(DaemonConstants.Version);
                this.data.AgentVersion = new Version(DaemonConstants.Version);
            }
        }

        public override async Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            // The same GUID is used for every server, and each approval refers to it with revision
            // 0.
            Guid agentPackageGuid = Guid.NewGuid();
            bool previousPackagesRemoved = false;
            List<object> failures = new List<object>();
            IWsusApi wsus = services.GetService<IWsusApi>();

            Version minVersion = new Version(this.data.AgentVersion.Major, 0, 0, 0);

            // Groups are bucketed by ServerId. For example, three groups on two servers give two
            // passes, and the pass for the server holding two groups approves for both of them.
            var servers = this.data.Groups.ToLookup(g => g.ServerId);
            foreach (var serverGroups in servers)
            {
                var matchProduct = "\ncsi_product_id:" + DaemonConstants.AgentProductId + "\n";
                // The trailing dot pins the major version: for 3.x the pattern matches
                // "csi_version:3.2" but not "csi_version:31.0".
                var matchVersion = $"\ncsi_version:{this.data.AgentVersion.Major}.";

                /* Cleanup any previous Agent SPS packages to not clutter WSUS */
                // Only the first pass asks for the old packages: the same update server answers every
                // pass, and a later one would delete the package just published.
                var existingSpsPackages = previousPackagesRemoved ? new List<UpdateData>() : wsus.GetUpdates(UpdateSources.Other)
                    .Where(
                        u => u.Description.Contains(matchProduct) 
                        && u.Description.Contains(matchVersion)
                    )
                    .ToList();
                // The flag is set after the first pass whether or not anything was deleted.
                previousPackagesRemoved = true;

                foreach (var u in existingSpsPackages)
                {
                    try
                    {
                        wsus.DeletePackage(u.Id, true);
                    }
                    catch (WsusObjectNotFoundException) { }
                }

                var publishData = new SvmPackagePublishData()
                {
                    ProductId = DaemonConstants.AgentProductId,
                    PackageGuid = agentPackageGuid,
                    VendorName = DaemonConstants.AgentVendor,
                    PackageName = DaemonConstants.AgentPackageName,
                    ProductName = DaemonConstants.AgentProductName,
                    IsAlwaysInstallable = true,
                    PackagePaths = new List<SpsPackagePath>()
                    {
                        new SpsPackagePath(@"Welrotec\SvmScan.exe", new[] { Csidl.ProgramFiles })
                    },
                    PackageSystem = SpsPackageArchitecture.both32and64,
                    PackageUri = this.data.AgentUri,
                    PackageLocalPath = this.data.AgentLocalPath,
                    PackageFilename = this.data.Filename,
                    ServerId = serverGroups.Key,
                    SpsPackageType = SpsPackageType.AgentDeployment,
                    MinInstalledVersionString = minVersion.ToString(),
                    MinInstalledVersion = minVersion,
                    PatchedVersionString = this.data.AgentVersion.ToString()
                };

                TaskResult publish;
                try
                {
                    // A WorkException becomes a failed result so the remaining servers are still
                    // processed, while any other exception ends the whole task.
                    publish = await PublishPackageWorkItem.PublishToWsusAsync(services, this.Response, publishData);
                }
                catch (WorkException we)
                {
                    publish = TaskResult.FromException(we, DaemonTaskStatus.Failed);
                }

                // When publishing fails, approval is skipped for this server because there would
                // be nothing to approve.
                if (publish.Status != DaemonTaskStatus.Complete)
                {
                    DaemonLogger.Log.DeployAgentPublishFailed(serverGroups.Key);
                    failures.Add(publish.Data);
                    continue;
                }

                var approveData = new PackageApprovalTaskData()
                {
                    PackageId = agentPackageGuid,
                    PackageRevision = 0,
                    ServerId = serverGroups.Key,
                    TargetGroups = serverGroups.Select(g => g.GroupId)
                };

                TaskResult approve;
                try
                {
                    // The approval runs only after a successful publish, because it refers to the
                    // package GUID just published.
                    approve = await ApprovePackageWorkItem.UpdatePackageAsync(services, approveData);
                }
                catch (WorkException we)
                {
                    approve = TaskResult.FromException(we, DaemonTaskStatus.Failed);
                }

                if (approve.Status != DaemonTaskStatus.Complete)
                {
                    DaemonLogger.Log.DeployAgentApproveFailed(serverGroups.Key, string.Join(", ", approveData.TargetGroups));
                    failures.Add(approve.Data);
                    continue;
                }
            }

            // Success requires every server to have both published and approved; the failure list
            // holds the Data of each failed result.
            if (failures.Count == 0)
                return TaskResult.Complete;

            return TaskResult.FromData(failures, DaemonTaskStatus.Failed);
        }

        private class Csidl
        {
            public const int ProgramFiles = 36;
        }
    }
}

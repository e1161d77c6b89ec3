/*
 * Contract for an update server reached through Microsoft.UpdateServices.Administration. It lists
 * target groups, computers, updates and installation states, and publishes, approves, deletes and
 * exports packages. CreateSdpFile returns a cache entry of the kind PublishPackageAsync takes as
 * sdpFile, alongside the package file.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Model;
using Microsoft.UpdateServices.Administration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Cache;
using Action = System.Action;
using Welrotec.PatchPublisher.Core.Utilities;
using Welrotec.PatchPublisher.Core.Responses;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    public interface IWsusApi
    {
        Guid ServerId { get; }
        String ServerName { get; }
        ServerType ServerType { get; }
        Version ServerVersion { get; }

        IEnumerable<TargetGroup> GetTargetGroupsList();
        IEnumerable<TargetGroup> GetTargetGroupsTree();
        int GetTargetComputerCount();
        IEnumerable<TargetComputer> GetTargetComputers();
        IEnumerable<UpdateData> GetOtherUpdates();
        IEnumerable<UpdateData> GetUpdates(UpdateSources wsusUpdateOptions);
        IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer();
        IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer(UpdateSources wsusUpdateOptions);
        /// <summary>
        /// Stats are asked for by package id together with a revision number.
        /// </summary>
        IEnumerable<PackageStats> GetPackageStatus(Guid packageId, int revisionNumber);

        IFileCacheEntry CreateSdpFile(
            IFileCacheEntry file,
            TaskResponse task,
            SvmPackagePublishData config);
        Task<IPackageInfo> PublishPackageAsync(IFileCacheEntry packageFile, IFileCacheEntry sdpFile, SvmPackagePublishData config);

        /// <summary>
        /// Deletes the package folder unless deletePkgFolder is passed as false.
        /// </summary>
        void DeletePackage(Guid updateId, Boolean deletePkgFolder = true);
        /// <summary>
        /// Reports its outcome through the out parameters: the groups approved and the names not
        /// found. The deadline defaults to new DateTime(), which is DateTime.MinValue.
        /// </summary>
        void SetPackageApproval(Guid updateId, 
            Int32 revisionNumber,
            IEnumerable<String> targetGroups, 
            out IDictionary<String, String> approvedGroups,
            out List<String> missingGroups,
            DateTime deadline = new DateTime());
        String ExportPackageMetadata(Guid updateId, int revisionNumber, string fileOrDirectory);
    }
}

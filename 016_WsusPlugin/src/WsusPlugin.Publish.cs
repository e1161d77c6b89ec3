using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Wsus;
using WsusPlugin.Extensions;

namespace WsusPlugin
{
    /// <summary>
    /// Publish and Approve of IDistributionPlugin: the package and its SDP go to the update server
    /// the connection names; approval sets the computer target groups the update is installed for.
    /// </summary>
    public partial class WsusPlugin
    {
        /// <summary>
        /// actionData must be WsusActionData: File is the package, SdpFile the SDP made for it
        /// (CreateSdpPackage), Data the SVM publish data (its package_id is the SDP's PackageId),
        /// TimeStampUrl the timestamp server (none: the server's default certificate, no timestamp).
        /// Any failure comes back as null Data with the Error set.
        /// </summary>
        public async Task<Response<IPluginResult>> Publish(IDistributionSystemData data, IActionData actionData, IPatchPublisherSettings settings)
        {
            var report = actionData?.ProgressReport ?? (_ => { });
            try
            {
                var connection = data.ToWsusSystemConnectionData();
                var wsusData = actionData as WsusActionData;
                wsusData.ThrowIfNull("WSUS publishing needs WsusActionData.");
                wsusData.File.ThrowIfNull("No package file to publish.");
                wsusData.SdpFile.ThrowIfNull("No SDP file to publish.");
                var packageGuid = string.IsNullOrWhiteSpace(wsusData.Data) ? Guid.Empty : JsonConvert.DeserializeObject<SvmPackagePublishData>(wsusData.Data).PackageGuid;
                if (packageGuid == Guid.Empty)
                    throw new ArgumentException("The publish data names no package_id.", nameof(actionData));
                wsusData.CancellationToken.ThrowIfCancellationRequested();

                report($"Connecting to WSUS server {connection.Server}:{connection.Port}.");
                var server = await GetUpdateServer(connection);
                var signedWithDefaultCertificate = string.IsNullOrWhiteSpace(wsusData.TimeStampUrl);
                var publisher = server.GetPublisher(wsusData.SdpFile.LocalPath, signedWithDefaultCertificate);
                PublishingProcessProgressStep? lastStep = null;
                EventHandler<PublishingEventArgs> progress = (sender, e) =>
                {
                    // One line per step, not one per tick.
                    if (lastStep == e.ProgressStep) return;
                    lastStep = e.ProgressStep;
                    report($"{e.ProgressStep}: {e.ProgressInfo}");
                };
                publisher.ProgressHandler += progress;
                try
                {
                    var packagePath = wsusData.File.LocalPath;
                    var packageDirectory = Path.GetDirectoryName(packagePath);
                    report($"Publishing {wsusData.File.OriginalName} to {server.Name}.");
                    // A signed .cab goes as it is; other packages are signed while published, with
                    // the timestamp server when one is given.
                    if (wsusData.File.IsSigned && string.Equals(Path.GetExtension(packagePath), ".cab", StringComparison.OrdinalIgnoreCase))
                        await Task.Run(() => publisher.PublishSignedPackage(packagePath, null), wsusData.CancellationToken);
                    else if (!signedWithDefaultCertificate)
                        await Task.Run(() => publisher.PublishPackage(packageDirectory, null, null, true, wsusData.TimeStampUrl), wsusData.CancellationToken);
                    else
                        await Task.Run(() => publisher.PublishPackage(packageDirectory, null), wsusData.CancellationToken);
                }
                finally
                {
                    publisher.ProgressHandler -= progress;
                }

                var update = await Task.Run(() => server.GetUpdates(new UpdateScope { UpdateSources = UpdateSources.Other })
                    .Cast<IUpdate>().Single(u => u.Id.UpdateId == packageGuid));
                report($"Published {update.Title} ({update.Id.UpdateId}, revision {update.Id.RevisionNumber}) to {server.Name}.");
                return new Response<IPluginResult>(new WsusResult { PackageId = update.Id.UpdateId.ToString(), WsusServer = server.Name });
            }
            catch (Exception ex)
            {
                report($"ERROR: Publishing to WSUS failed. {ex.Message}");
                return Failed(ex);
            }
        }

        /// <summary>
        /// Makes the groups the update (its latest revision) is approved for exactly the groups
        /// given, as the daemon's WSUS approval does: each listed group gets an Install approval,
        /// every other group loses its approvals. The groups are actionData's GroupId (a group id)
        /// or else GroupName; with none listed, the connection's target_groups (ids or names).
        /// Groups the server does not have are named in the result's Error; if none is found, or
        /// the package is unknown, the Response fails.
        /// </summary>
        public async Task<Response<IPluginResult>> Approve(IDistributionSystemData data, Guid packageId, List<IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings)
        {
            try
            {
                var connection = data.ToWsusSystemConnectionData();
                var requested = (actionData ?? new List<IntuneAssignmentsModel>())
                    .Select(a => string.IsNullOrWhiteSpace(a.GroupId) ? a.GroupName : a.GroupId)
                    .Where(g => !string.IsNullOrWhiteSpace(g)).ToList();
                if (requested.Count == 0 && connection.TargetGroups != null)
                    requested = connection.TargetGroups.Where(g => !string.IsNullOrWhiteSpace(g)).ToList();
                if (requested.Count == 0)
                    throw new ArgumentException("No target groups to approve the package for.", nameof(actionData));

                var server = await GetUpdateServer(connection);
                return await Task.Run(() =>
                {
                    var update = server.GetUpdate(new UpdateRevisionId(packageId, 0))
                                 ?? throw new WsusObjectNotFoundException($"Package {packageId} not found");
                    var groups = server.GetComputerTargetGroups().Cast<IComputerTargetGroup>().ToList();
                    IComputerTargetGroup Find(string g) => Guid.TryParse(g, out var id)
                        ? groups.FirstOrDefault(x => x.Id == id)
                        : groups.FirstOrDefault(x => string.Equals(x.Name, g, StringComparison.OrdinalIgnoreCase));
                    var missing = requested.Where(g => Find(g) == null).ToList();
                    var wanted = new HashSet<Guid>(requested.Select(Find).Where(x => x != null).Select(x => x.Id));
                    if (wanted.Count == 0)
                        throw new WsusObjectNotFoundException($"Target groups not found on {server.Name}: {string.Join(", ", missing)}");

                    foreach (var group in groups)
                    {
                        var approvals = update.GetUpdateApprovals(group).Cast<IUpdateApproval>().ToList();
                        // Only the newest approval counts; groups already as asked are left alone.
                        var approved = approvals.OrderBy(a => a.CreationDate).LastOrDefault()?.Action == UpdateApprovalAction.Install;
                        if (wanted.Contains(group.Id) == approved) continue;
                        foreach (var approval in approvals) approval.Delete();
                        if (wanted.Contains(group.Id))
                        {
                            update.Approve(UpdateApprovalAction.Install, group);
                            Logging.Logger.Info($"Approved {update.Title} for {group.Name} ({group.Id}).");
                        }
                        else
                        {
                            Logging.Logger.Info($"Removed the approvals of {update.Title} for {group.Name} ({group.Id}).");
                        }
                    }
                    return new Response<IPluginResult>(new WsusResult
                    {
                        PackageId = update.Id.UpdateId.ToString(),
                        WsusServer = server.Name,
                        Error = missing.Count > 0 ? $"Target groups not found: {string.Join(", ", missing)}" : null
                    });
                });
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Approving WSUS package {packageId} failed. {ex.Message}");
                return Failed(ex);
            }
        }

        private static Response<IPluginResult> Failed(Exception ex)
            => new Response<IPluginResult>(null) { Error = new Error { Exception = ex, Message = ex.Message } };
    }
}

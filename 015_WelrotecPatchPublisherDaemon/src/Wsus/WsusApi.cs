/*
 * Maps a live update server, taken from the service provider, onto the daemon's model; groups,
 * computers, updates and per-group status come back as lazy queries that reach the server when
 * enumerated. Publishing takes two steps: CreateSdpFile checks the package size against the server
 * limit and has SdpCreator build the SDP, then PublishPackageAsync publishes in the signing mode
 * implied by the timestamp setting and finds the new update among locally published ones.
 * SetPackageApproval reconciles approvals with a wanted set of groups, and PublisherProgressLogger
 * thins out progress events during a publish.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.SPS;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    public partial class WsusApi : IWsusApi
    {
        private readonly IServiceProvider _services;
        private readonly IUpdateServer _updateServer;

        /// <summary>
        /// Logs a configuration error and throws NotSupportedException when no IUpdateServer is
        /// registered, so a constructed instance always has a server.
        /// </summary>
        public WsusApi(IServiceProvider services)
        {
            _services = services;
            _updateServer = _services.GetService<IUpdateServer>();
            if (_updateServer == null)
            {
                DaemonLogger.Log.ConfigError("WSUS server URL not provided");
                throw new NotSupportedException("WsusApi cannot be instantiated");
            }
        }

        public Guid ServerId => _updateServer.GetConfiguration().ServerId;
        public string ServerName => _updateServer.Name;
        public ServerType ServerType => ServerType.CM;
        public Version ServerVersion => _updateServer.Version;

        /// <summary>
        /// Lazy: every enumeration queries the groups again and, for each one, its computer targets
        /// to fill ClientCount.
        /// </summary>
        public IEnumerable<TargetGroup> GetTargetGroupsList()
            => (from @group in _updateServer.GetComputerTargetGroups().AsEnum()
                select new TargetGroup
                {
                    Name = @group.Name,
                    Id = @group.Id,
                    ClientCount = @group.GetComputerTargets().Count,
                    ParentGroup = Squash<InvalidOperationException, IComputerTargetGroup, Guid?>(@group, g => g.GetParentTargetGroup().Id)
                });

        /// <summary>
        /// Groups are keyed by parent id, so top-level groups with a null parent share the null key
        /// in the lookup that TargetGroup.Trees receives.
        /// </summary>
        public IEnumerable<TargetGroup> GetTargetGroupsTree() => TargetGroup.Trees(GetTargetGroupsList().ToLookup(g => g.ParentGroup));

        public IEnumerable<TargetComputer> GetTargetComputers()
        {
            var scope = new ComputerTargetScope
            {
                IncludeDownstreamComputerTargets = true
            };
            var computers = _updateServer.GetComputerTargets(scope).AsEnum();
            return from computer in computers
                   select new _TargetComputer(computer);
        }
        public int GetTargetComputerCount() => _updateServer.GetComputerTargetCount();

        public IEnumerable<UpdateData> GetMicrosoftUpdates() => GetUpdates(new UpdateScope { UpdateSources = UpdateSources.MicrosoftUpdate });

        public IEnumerable<UpdateData> GetOtherUpdates() => GetUpdates(new UpdateScope { UpdateSources = UpdateSources.Other });

        /// <summary>
        /// Zero means no source filter: it becomes a null scope, and the private overload then
        /// calls GetUpdates() without a scope. Any other value, such as UpdateSources.Other,
        /// becomes an UpdateScope filter.
        /// </summary>
        public IEnumerable<UpdateData> GetUpdates(UpdateSources sources) => GetUpdates(sources == 0 ? null : new UpdateScope { UpdateSources = sources });

        IEnumerable<UpdateData> GetUpdates(UpdateScope scope)
        {
            var updateList = (scope != null ? _updateServer.GetUpdates(scope) : _updateServer.GetUpdates()).AsEnum();
            return from update in updateList
                   select new _UpdateData(update);
        }

        public IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer() => GetUpdateInstallationStatesByComputer(0);

        public IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer(UpdateSources sources)
            => GetUpdateInstallationStatesByComputer(sources == 0 ? null : new UpdateScope { UpdateSources = sources });

        IEnumerable<ComputerUpdateState> GetUpdateInstallationStatesByComputer(UpdateScope scope)
        {
            var computerScope = new ComputerTargetScope
            {
                IncludeDownstreamComputerTargets = true
            };
            // Each computer becomes a state record through ComputerUpdateState.FromComputer with
            // the same scope, which is null when unfiltered.
            var computers = _updateServer.GetComputerTargets(computerScope).AsEnum();
            return from computer in computers
                   select ComputerUpdateState.FromComputer(computer, scope);
        }

        /// <summary>
        /// Returns one record per group summary of the given revision; GetUpdate throws
        /// WsusObjectNotFoundException if the revision does not exist.
        /// </summary>
        public IEnumerable<PackageStats> GetPackageStatus(Guid updateId, int revisionNumber)
        {
            var update = GetUpdate(updateId, revisionNumber);
            return update
            .GetSummaryPerComputerTargetGroup()
            .AsEnum()
            .Select(summary => new PackageStats
            {
                ServerName = ServerName,
                ServerId = ServerId.ToString(),
                TargetGroupId = summary.ComputerTargetGroupId,
                TargetGroupName = _updateServer.GetComputerTargetGroup(summary.ComputerTargetGroupId).Name,
                IsApproved = update
                            .GetUpdateApprovals(_updateServer.GetComputerTargetGroup(summary.ComputerTargetGroupId))
                            .AsEnum()
                            .OrderByDescending(a => a.CreationDate)
                            .FirstOrDefault()?.Action == UpdateApprovalAction.Install,
                FailedCount = summary.FailedCount,
                InstalledCount = summary.InstalledCount,
                NotApplicableCount = summary.NotApplicableCount,
                PendingCount = summary.DownloadedCount + summary.InstalledPendingRebootCount + summary.NotInstalledCount + summary.UnknownCount,
            });
        }

        public string ExportPackageMetadata(Guid updateId, int revisionNumber, string fileOrDirectory)
        {
            var update = GetUpdate(updateId, revisionNumber);
            // An existing directory gets a file named after the update id in D format with .sdp.
            // Any other value is used as the file path as given, and the path actually written is
            // returned.
            if (Directory.Exists(fileOrDirectory))
            {
                fileOrDirectory = Path.Combine(fileOrDirectory, $"{updateId:D}.sdp");
            }
            update.ExportPackageMetadata(fileOrDirectory);
            return fileOrDirectory;
        }

        public IFileCacheEntry CreateSdpFile(IFileCacheEntry packageFile, TaskResponse task, SvmPackagePublishData config)
        {
            // The server limit is in megabytes; with a limit of 100, a package above 104857600
            // bytes throws SpsException.
            const int MB = 1024 * 1024;
            DaemonLogger.Log.Trace($"CreateSdpFile({packageFile.SourceUri})");
            var info = new FileInfo(packageFile.LocalPath);
            var wsusConfiguration = _updateServer.GetConfiguration();
#pragma warning disable 0618
            if (info.Length > wsusConfiguration.LocalPublishingMaxCabSize * MB)
            {
                throw new SpsException($"{packageFile.OriginalName} is larger than {wsusConfiguration.LocalPublishingMaxCabSize} MB");
            }
#pragma warning restore 0618
            var creator = _services.GetService<SdpCreator>();
            var sdpFile = creator.BuildSdp(packageFile, task, config);
            DaemonLogger.Log.Trace($"CreateSdpFile returning: {sdpFile.LocalPath}");
            return sdpFile;
        }


        public async Task<IPackageInfo> PublishPackageAsync(IFileCacheEntry packageFile, IFileCacheEntry sdpFile, SvmPackagePublishData config)
        {
          
            var settings = _services.GetService<IPatchPublisherSettings>();
            // The flag goes to GetPublisher and also picks the branch below: a blank timestamp URL
            // selects the plain publish call.
            var signedWithDefaultCertificate = string.IsNullOrWhiteSpace(settings.TimestampUrl);

            var publisher = _updateServer.GetPublisher(sdpFile.LocalPath, signedWithDefaultCertificate);
            // The progress logger stays subscribed until the new update has been looked up, and it
            // flushes its last stored progress when disposed.
            using (new PublisherProgressLogger(publisher,ServerName))
            {
                var packageDirectory = Path.GetDirectoryName(packageFile.LocalPath);
                // A signed file whose extension is exactly .cab, compared case-sensitively, is
                // published as is. Other packages are published from their whole directory, with
                // the timestamp URL when one is set.
                if (packageFile.IsSigned && Path.GetExtension(packageFile.LocalPath) == ".cab")
                {
                    // Task.Run moves the blocking publish calls off the calling thread so that the
                    // method can be awaited.
                    await Task.Run(() => publisher.PublishSignedPackage(packageFile.LocalPath, null));
                }
                else if (!signedWithDefaultCertificate)
                {
                    await Task.Run(() => publisher.PublishPackage(packageDirectory, null, null, true, settings.TimestampUrl));
                }
                else
                {
                    await Task.Run(() => publisher.PublishPackage(packageDirectory, null));
                }
                // Single throws unless exactly one locally published update carries the package
                // GUID.
                return GetOtherUpdates().Single(update => update.Id == config.PackageGuid);
            }
        }

        public void SetPackageApproval(Guid updateId, int revisionNumber, IEnumerable<string> targetGroups, out IDictionary<string, string> approvedGroups, out List<string> missingGroups, DateTime deadline = default(DateTime))
        {
            // Both outputs stay null when there are no target groups; approvedGroups also stays
            // null if no group needed a new approval.
            approvedGroups = null;
            missingGroups = null;
            if (targetGroups == null)
            {
                DaemonLogger.Log.Trace("No target groups to approve");
                return;
            }

            var update = GetUpdate(updateId, revisionNumber);
            DaemonLogger.Log.Trace($"Setting package approvals for {update.Title} ({update.Id})");

            // Each entry must be a GUID string; new Guid throws FormatException otherwise.
            var groups = (from @group in targetGroups
                          select new Guid(@group)).ToList();
            var groupIds = new HashSet<Guid>(groups);
            var groupList = from groupId in groups
                            select _updateServer.GetComputerTargetGroup(groupId);
            // Pairs each lookup with the caller's original string, so groups the server returns
            // null for are reported in that text. groupList is lazy and is enumerated once, here.
            missingGroups = (from tuple in groupList.Zip(targetGroups, Tuple.Create)
                             where tuple.Item1 == null
                             select tuple.Item2).ToList();
            foreach (IComputerTargetGroup group in _updateServer.GetComputerTargetGroups())
            {
                // Only groups whose wanted state differs from their current one are touched. For
                // example, if A is requested while A and B are approved, A is skipped and B loses
                // its approvals; approvedGroups stays null because A was already approved.
                if (groupIds.Contains(group.Id) != update.IsApprovedFor(group))
                {
                    // Removing the group's current approvals first means a new Install approval
                    // replaces, rather than adds to, what was there.
                    foreach (IUpdateApproval approval in update.GetUpdateApprovals(group))
                    {
                        approval.Delete();
                    }
                    if (!groupIds.Contains(group.Id))
                    {
                        DaemonLogger.Log.Trace($"Removing approvals for {group.Name} {group.Id}");
                    }
                    else
                    {
                        DaemonLogger.Log.Trace($"Approving for {group.Name} {group.Id}");
                        // The default deadline, DateTime.MinValue, means no deadline.
                        if (deadline != DateTime.MinValue) update.Approve(UpdateApprovalAction.Install, group, deadline);
                        else update.Approve(UpdateApprovalAction.Install, group);
                        if (approvedGroups == null) approvedGroups = new Dictionary<string, string>();
                        approvedGroups.Add(group.Id.ToString(), group.Name);
                    }
                }
            }
        }


        /// <summary>
        /// Shared lookup for the methods above; it turns a missing revision into
        /// WsusObjectNotFoundException instead of a null.
        /// </summary>
        private IUpdate GetUpdate(Guid updateId, int revisionNumber)
        {
            var update = _updateServer.GetUpdate(new UpdateRevisionId(updateId, revisionNumber));
            if (update == null)
            {
                throw new WsusObjectNotFoundException($"Package {updateId},{revisionNumber} not found");
            }
            return update;
        }
        public void DeletePackage(Guid updateId, bool deletePkgFolder)
        {
            DaemonLogger.Log.Trace($"Preparing to delete package {updateId}");
            // Always uses revision 0 of the update, and every approval is deleted before the
            // update itself.
            var update = _updateServer.GetUpdate(new UpdateRevisionId(updateId, 0));
            foreach (IUpdateApproval approval in update.GetUpdateApprovals())
            {
                DaemonLogger.Log.Trace($"Deleting {approval.Action} approval for group {approval.ComputerTargetGroupId}");
                approval.Delete();
            }
            DaemonLogger.Log.Trace("Deleting package " + update.Title);
            _updateServer.DeleteUpdate(updateId);

            // Failures while removing the package folder are only traced, so the update stays
            // deleted even if its files remain.
            try
            {
                if (deletePkgFolder)
                {
                    // The folder sits on the server's UpdateServicesPackages share, for example
                    // \\host\UpdateServicesPackages\{update id}.
                    var path = Path.Combine("\\\\" + ServerName, "UpdateServicesPackages", updateId.ToString());
                    DaemonLogger.Log.Trace("Deleting package folder " + path);
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Trace("Error deleting package folder : " + ex.Message);
            }
        }

        /// <summary>
        /// Logs publisher progress sparingly. Consecutive events with the same step, upper bound
        /// and info only update the stored count. A change logs the last stored event of the old
        /// stage, then the first event of the new one. For events (step 1, 10 of 100), (step 1, 50
        /// of 100) and (step 2, 0 of 5), it logs 10, then 50, then step 2.
        /// </summary>
        private class PublisherProgressLogger : IDisposable
        {
            private readonly string serverName;
            private readonly IPublisher publisher;
            private long? currentProgress = null;
            private long? upperProgressBound = null;
            private PublishingProcessProgressStep? progressStep = null;
            private string progressInfo = null;
            /// <summary>
            /// Starts true so that the first event's LogStored call logs nothing before any event
            /// has been saved.
            /// </summary>
            private bool logged = true;
            public PublisherProgressLogger(IPublisher publisher, string serverName)
            {
                this.publisher = publisher;
                this.serverName = serverName;
                this.publisher.ProgressHandler += ProgressHandler;
            }

            private void ProgressHandler(object sender, PublishingEventArgs e)
            {
                if (progressStep == e.ProgressStep
                    && upperProgressBound == e.UpperProgressBound
                    && progressInfo == e.ProgressInfo)
                {
                    currentProgress = e.CurrentProgress;
                    logged = false;
                    return;
                }
                LogStored();
                Save(e);
                LogStored();
            }

            private void LogStored()
            {
                // Nothing is logged until count, step and bound all have values; logged is set
                // either way, so the same state is not written twice.
                if (!logged && currentProgress.HasValue && progressStep.HasValue && upperProgressBound.HasValue)
                {
                    DaemonLogger.Log.PublisherProgress(
                        currentProgress.Value,
                        upperProgressBound.Value,
                        progressStep.Value,
                        progressInfo,
                        serverName);
                }
                logged = true;
            }

            private void Save(PublishingEventArgs e)
            {
                currentProgress = e?.CurrentProgress;
                upperProgressBound = e?.UpperProgressBound;
                progressStep = e?.ProgressStep;
                progressInfo = e?.ProgressInfo;
                logged = false;
            }

            #region IDisposable Support
            private bool disposedValue = false;

            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        // Flushes the last pending event unless its count or bound is zero, then
                        // unsubscribes so that the publisher no longer calls this instance.
                        if((currentProgress != 0 && upperProgressBound != 0) && !logged)
                        {
                            LogStored();
                        }
                        publisher.ProgressHandler -= ProgressHandler;
                    }

                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }
            #endregion
        }
    }
}

// Stand-in for Microsoft.UpdateServices.Administration: updates, approvals, summaries and the
// publisher. See AdminProxy.cs for how the stand-in keeps its data.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.UpdateServices.Administration
{
    public class UpdateRevisionId
    {
        public UpdateRevisionId(Guid updateId, int revisionNumber)
        {
            UpdateId = updateId;
            RevisionNumber = revisionNumber;
        }

        public Guid UpdateId { get; }
        /// <summary>Counts from 1; 0 in a lookup means the latest revision.</summary>
        public int RevisionNumber { get; }

        public override string ToString() => $"{UpdateId:D},{RevisionNumber}";
    }

    [Flags]
    public enum UpdateSources
    {
        MicrosoftUpdate = 1,
        Other = 2,
        All = MicrosoftUpdate | Other,
    }

    public class UpdateScope
    {
        public UpdateSources UpdateSources { get; set; } = UpdateSources.All;
    }

    public enum PublicationState
    {
        Published,
        Expired,
    }

    public enum UpdateState
    {
        Unknown,
        NotReady,
        Ready,
    }

    public enum UpdateApprovalAction
    {
        Install,
        Uninstall,
        NotApproved,
    }

    public interface IUpdate
    {
        UpdateRevisionId Id { get; }
        string Title { get; }
        string Description { get; }
        bool IsApproved { get; }
        bool IsDeclined { get; }
        bool IsLatestRevision { get; }
        bool IsSuperseded { get; }
        PublicationState PublicationState { get; }
        StringCollection KnowledgebaseArticles { get; }
        string MsrcSeverity { get; }
        StringCollection SecurityBulletins { get; }
        UpdateState State { get; }
        /// <summary>One summary per group that has computers, counted from what they reported.</summary>
        UpdateSummaryCollection GetSummaryPerComputerTargetGroup();
        UpdateApprovalCollection GetUpdateApprovals();
        UpdateApprovalCollection GetUpdateApprovals(IComputerTargetGroup computerTargetGroup);
        /// <summary>Replaces this revision's approval for the group.</summary>
        IUpdateApproval Approve(UpdateApprovalAction action, IComputerTargetGroup targetGroup);
        IUpdateApproval Approve(UpdateApprovalAction action, IComputerTargetGroup targetGroup, DateTime deadline);
        /// <summary>Writes the SDP this revision was published from.</summary>
        void ExportPackageMetadata(string fileName);
    }

    public interface IUpdateApproval
    {
        UpdateApprovalAction Action { get; }
        DateTime CreationDate { get; }
        Guid ComputerTargetGroupId { get; }
        void Delete();
    }

    public interface IUpdateSummary
    {
        Guid ComputerTargetGroupId { get; }
        int DownloadedCount { get; }
        int FailedCount { get; }
        int InstalledCount { get; }
        int InstalledPendingRebootCount { get; }
        int NotApplicableCount { get; }
        int NotInstalledCount { get; }
        int UnknownCount { get; }
    }

    public enum PublishingProcessProgressStep
    {
        Initializing,
        CreateDirectory,
        CopyFile,
        CreateCab,
        SignCab,
        ExpandCab,
        PublishPackage,
    }

    public class PublishingEventArgs : EventArgs
    {
        public PublishingEventArgs(PublishingProcessProgressStep step, string info, long current, long upperBound)
        {
            ProgressStep = step;
            ProgressInfo = info;
            CurrentProgress = current;
            UpperProgressBound = upperBound;
        }

        public PublishingProcessProgressStep ProgressStep { get; set; }
        public string ProgressInfo { get; set; }
        public long CurrentProgress { get; set; }
        public long UpperProgressBound { get; set; }
    }

    public interface IPublisher
    {
        event EventHandler<PublishingEventArgs> ProgressHandler;
        /// <summary>Publishes the SDP with its origin files, found in sourcePath.</summary>
        void PublishPackage(string sourcePath, string packageDirectoryName);
        /// <summary>As above, plus every file of additionalSourcePath (may be null).</summary>
        void PublishPackage(string sourcePath, string additionalSourcePath, string packageDirectoryName, bool dualSign, string httpTimeStamp);
        /// <summary>Publishes the SDP with an already signed cab as its content.</summary>
        void PublishSignedPackage(string signedPackage, string packageDirectoryName);
    }

    internal sealed class Update : IUpdate
    {
        internal const string ContentFolder = "UpdateServicesPackages", MetadataFolder = "Metadata";
        private readonly ServerStore store;
        internal readonly UpdateSources Source;
        internal readonly string SdpFile;

        internal Update(ServerStore store, XElement e, bool isLatest)
        {
            this.store = store;
            Id = new UpdateRevisionId((Guid)e.Attribute("Id"), (int)e.Attribute("Revision"));
            IsLatestRevision = isLatest;
            Title = (string)e.Attribute("Title");
            Description = (string)e.Element("Description");
            Source = (UpdateSources)Enum.Parse(typeof(UpdateSources), (string)e.Attribute("Source"));
            SdpFile = (string)e.Attribute("Sdp");
            SecurityBulletins = new StringCollection();
            if (!string.IsNullOrEmpty((string)e.Attribute("Bulletin"))) SecurityBulletins.Add((string)e.Attribute("Bulletin"));
        }

        public UpdateRevisionId Id { get; }
        public string Title { get; }
        public string Description { get; }
        public bool IsLatestRevision { get; }
        public StringCollection SecurityBulletins { get; }
        /// <summary>
        /// KnowledgebaseArticles always stays empty in this stub, and MsrcSeverity, IsDeclined,
        /// IsSuperseded and PublicationState return fixed values. WSUS instead fills these from the
        /// update's metadata and from whether the update is declined, superseded or expired. So an
        /// update here never shows as declined or expired.
        /// </summary>
        public StringCollection KnowledgebaseArticles { get; } = new StringCollection();
        public string MsrcSeverity => string.Empty;
        public bool IsDeclined => false;
        public bool IsSuperseded => false;
        public PublicationState PublicationState => PublicationState.Published;
        public bool IsApproved => Approvals().Any(a => a.Action == UpdateApprovalAction.Install);

        public UpdateState State
        {
            get
            {
                var content = store.PathOf(Path.Combine(ContentFolder, Id.UpdateId.ToString()));
                return Directory.Exists(content) && Directory.EnumerateFiles(content, "*", SearchOption.AllDirectories).Any() ? UpdateState.Ready : UpdateState.NotReady;
            }
        }

        private IEnumerable<UpdateApproval> Approvals()
            => store.Approvals().Where(a => a.UpdateId == Id.UpdateId && a.Revision == Id.RevisionNumber);

        public UpdateApprovalCollection GetUpdateApprovals() => new UpdateApprovalCollection(Approvals());

        public UpdateApprovalCollection GetUpdateApprovals(IComputerTargetGroup computerTargetGroup)
            => new UpdateApprovalCollection(Approvals().Where(a => a.ComputerTargetGroupId == computerTargetGroup.Id));

        public IUpdateApproval Approve(UpdateApprovalAction action, IComputerTargetGroup targetGroup) => Approve(action, targetGroup, null);

        public IUpdateApproval Approve(UpdateApprovalAction action, IComputerTargetGroup targetGroup, DateTime deadline) => Approve(action, targetGroup, (DateTime?)deadline);

        private IUpdateApproval Approve(UpdateApprovalAction action, IComputerTargetGroup targetGroup, DateTime? deadline)
        {
            if (targetGroup == null) throw new ArgumentNullException(nameof(targetGroup));
            if (store.Groups().All(g => g.Id != targetGroup.Id)) throw new WsusObjectNotFoundException($"Group {targetGroup.Id} not found");
            var approval = new XElement("Approval", new XAttribute("Id", Guid.NewGuid()), new XAttribute("Update", Id.UpdateId),
                new XAttribute("Revision", Id.RevisionNumber), new XAttribute("Group", targetGroup.Id), new XAttribute("Action", action),
                new XAttribute("Created", DateTime.UtcNow), deadline == null ? null : new XAttribute("Deadline", deadline.Value));
            store.Edit(ServerStore.ApprovalsFile, r =>
            {
                r.Elements("Approval").Where(a => (Guid)a.Attribute("Update") == Id.UpdateId && (int)a.Attribute("Revision") == Id.RevisionNumber
                                                  && (Guid)a.Attribute("Group") == targetGroup.Id).Remove();
                r.Add(approval);
            });
            return new UpdateApproval(store, approval);
        }

        public UpdateSummaryCollection GetSummaryPerComputerTargetGroup()
        {
            var computers = store.Computers().ToList();
            return new UpdateSummaryCollection(store.Groups()
                .Select(g => new { g.Id, Members = computers.Where(c => c.ComputerTargetGroupIds.Contains(g.Id)).ToList() })
                .Where(g => g.Members.Count > 0)
                .Select(g => new UpdateSummary(g.Id, g.Members.Select(c => c.StateOf(Id.UpdateId)).ToList())));
        }

        public void ExportPackageMetadata(string fileName) => File.Copy(store.PathOf(SdpFile), fileName, true);

        public override string ToString() => Title;
    }

    internal sealed class UpdateApproval : IUpdateApproval
    {
        private readonly ServerStore store;
        private readonly Guid id;
        internal readonly Guid UpdateId;
        internal readonly int Revision;

        internal UpdateApproval(ServerStore store, XElement e)
        {
            this.store = store;
            id = (Guid)e.Attribute("Id");
            UpdateId = (Guid)e.Attribute("Update");
            Revision = (int)e.Attribute("Revision");
            ComputerTargetGroupId = (Guid)e.Attribute("Group");
            Action = (UpdateApprovalAction)Enum.Parse(typeof(UpdateApprovalAction), (string)e.Attribute("Action"));
            CreationDate = (DateTime)e.Attribute("Created");
        }

        public UpdateApprovalAction Action { get; }
        public DateTime CreationDate { get; }
        public Guid ComputerTargetGroupId { get; }

        public void Delete() => store.Edit(ServerStore.ApprovalsFile, r => r.Elements("Approval").Where(a => (Guid)a.Attribute("Id") == id).Remove());
    }

    internal sealed class UpdateSummary : IUpdateSummary
    {
        internal UpdateSummary(Guid groupId, IList<UpdateInstallationState> states)
        {
            ComputerTargetGroupId = groupId;
            int Count(UpdateInstallationState s) => states.Count(x => x == s);
            DownloadedCount = Count(UpdateInstallationState.Downloaded);
            FailedCount = Count(UpdateInstallationState.Failed);
            InstalledCount = Count(UpdateInstallationState.Installed);
            InstalledPendingRebootCount = Count(UpdateInstallationState.InstalledPendingReboot);
            NotApplicableCount = Count(UpdateInstallationState.NotApplicable);
            NotInstalledCount = Count(UpdateInstallationState.NotInstalled);
            UnknownCount = Count(UpdateInstallationState.Unknown);
        }

        public Guid ComputerTargetGroupId { get; }
        public int DownloadedCount { get; }
        public int FailedCount { get; }
        public int InstalledCount { get; }
        public int InstalledPendingRebootCount { get; }
        public int NotApplicableCount { get; }
        public int NotInstalledCount { get; }
        public int UnknownCount { get; }
    }

    internal sealed class Publisher : IPublisher
    {
        private readonly ServerStore store;
        private readonly string sdpFile;
        private readonly SoftwareDistributionPackage sdp;

        internal Publisher(ServerStore store, string sdpFile)
        {
            if (sdpFile == null) throw new ArgumentNullException(nameof(sdpFile));
            this.store = store;
            this.sdpFile = sdpFile;
            sdp = SoftwareDistributionPackage.Load(sdpFile);
        }

        public event EventHandler<PublishingEventArgs> ProgressHandler;

        public void PublishPackage(string sourcePath, string packageDirectoryName) => PublishPackage(sourcePath, null, packageDirectoryName, false, null);

        /// <summary>
        /// Unlike WSUS, which packs the files into a cab and signs it with the server's signing
        /// certificate, this stub copies the files as they are. It ignores dualSign and
        /// httpTimeStamp, so it never raises the CreateCab or SignCab progress steps.
        /// </summary>
        public void PublishPackage(string sourcePath, string additionalSourcePath, string packageDirectoryName, bool dualSign, string httpTimeStamp)
        {
            Progress(PublishingProcessProgressStep.Initializing, sdp.Title, 0, 1);
            if (!Directory.Exists(sourcePath)) throw new DirectoryNotFoundException($"Source folder {sourcePath} not found");
            var files = sdp.InstallableItems.Select(i => i.OriginFileName).Where(n => n != null).Distinct()
                .Select(n => Path.Combine(sourcePath, n)).ToList();
            var missing = files.FirstOrDefault(f => !File.Exists(f));
            if (missing != null) throw new FileNotFoundException($"Package file {Path.GetFileName(missing)} not found in {sourcePath}", missing);
            if (additionalSourcePath != null) files.AddRange(Directory.GetFiles(additionalSourcePath));
            Progress(PublishingProcessProgressStep.Initializing, sdp.Title, 1, 1);
            Publish(files, packageDirectoryName);
        }

        public void PublishSignedPackage(string signedPackage, string packageDirectoryName)
        {
            Progress(PublishingProcessProgressStep.ExpandCab, Path.GetFileName(signedPackage), 0, 1);
            using (var cab = File.OpenRead(signedPackage))
            {
                var signature = new byte[4];
                if (cab.Read(signature, 0, 4) != 4 || signature[0] != 'M' || signature[1] != 'S' || signature[2] != 'C' || signature[3] != 'F')
                    throw new InvalidDataException($"{signedPackage} is not a cabinet file");
            }
            Progress(PublishingProcessProgressStep.ExpandCab, Path.GetFileName(signedPackage), 1, 1);
            Publish(new List<string> { signedPackage }, packageDirectoryName);
        }

        private void Publish(List<string> files, string packageDirectoryName)
        {
            var id = sdp.PackageId;
            var content = store.PathOf(Path.Combine(Update.ContentFolder, id.ToString(), packageDirectoryName ?? ""));
            Progress(PublishingProcessProgressStep.CreateDirectory, content, 0, 1);
            Directory.CreateDirectory(content);
            Directory.CreateDirectory(store.PathOf(Update.MetadataFolder));
            Progress(PublishingProcessProgressStep.CreateDirectory, content, 1, 1);
            for (var i = 0; i < files.Count; i++)
            {
                Progress(PublishingProcessProgressStep.CopyFile, Path.GetFileName(files[i]), i, files.Count);
                File.Copy(files[i], Path.Combine(content, Path.GetFileName(files[i])), true);
            }
            Progress(PublishingProcessProgressStep.CopyFile, null, files.Count, files.Count);

            Progress(PublishingProcessProgressStep.PublishPackage, sdp.Title, 0, 1);
            store.Edit(ServerStore.UpdatesFile, r =>
            {
                var revision = r.Elements("Update").Where(u => (Guid)u.Attribute("Id") == id).Select(u => (int)u.Attribute("Revision")).DefaultIfEmpty(0).Max() + 1;
                var metadata = Path.Combine(Update.MetadataFolder, $"{id:D}_{revision}.sdp");
                File.Copy(sdpFile, store.PathOf(metadata), true);
                r.Add(new XElement("Update", new XAttribute("Id", id), new XAttribute("Revision", revision),
                    new XAttribute("Title", sdp.Title ?? ""), new XAttribute("Source", UpdateSources.Other),
                    new XAttribute("Bulletin", sdp.SecurityBulletinId ?? ""), new XAttribute("Created", DateTime.UtcNow),
                    new XAttribute("Sdp", metadata), new XElement("Description", sdp.Description ?? "")));
            });
            Progress(PublishingProcessProgressStep.PublishPackage, sdp.Title, 1, 1);
        }

        private void Progress(PublishingProcessProgressStep step, string info, long current, long upperBound)
            => ProgressHandler?.Invoke(this, new PublishingEventArgs(step, info, current, upperBound));
    }
}

// Stand-in for Microsoft.UpdateServices.Administration: computer target groups and computers.
// See AdminProxy.cs for how the stand-in keeps its data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.UpdateServices.Administration
{
    /// <summary>The ids of the groups every server has.</summary>
    public static class ComputerTargetGroupId
    {
        /// <summary>
        /// Groups and computers are rebuilt from groups.xml and computers.xml on every read, so
        /// each object is a snapshot. A computer with no recorded groups counts as a member of
        /// Unassigned Computers, and an update it has reported nothing for shows as Unknown.
        /// </summary>
        public static readonly Guid AllComputers = new Guid("a0a08746-4dbe-4a37-9adf-9e7652c0b421");
        public static readonly Guid UnassignedComputers = new Guid("b73ca6ed-5727-47f3-84de-015e03f6a88a");
    }

    public interface IComputerTargetGroup
    {
        Guid Id { get; }
        string Name { get; }
        /// <summary>The computers that are members of this group itself (All Computers: every one).</summary>
        ComputerTargetCollection GetComputerTargets();
        /// <summary>Throws InvalidOperationException for All Computers, which has no parent.</summary>
        IComputerTargetGroup GetParentTargetGroup();
        ComputerTargetGroupCollection GetChildTargetGroups();
    }

    public interface IComputerTarget
    {
        string Id { get; }
        string FullDomainName { get; }
        IPAddress IPAddress { get; }
        DateTime LastReportedInventoryTime { get; }
        DateTime LastReportedStatusTime { get; }
        SynchronizationResult LastSyncResult { get; }
        DateTime LastSyncTime { get; }
        /// <summary>The groups the computer is in, All Computers included.</summary>
        List<Guid> ComputerTargetGroupIds { get; }
        /// <summary>One entry per update in the scope (null: all), with the state this computer reported.</summary>
        UpdateInstallationInfoCollection GetUpdateInstallationInfoPerUpdate(UpdateScope updateScope);
    }

    public interface IUpdateInstallationInfo
    {
        string ComputerTargetId { get; }
        Guid UpdateId { get; }
        UpdateInstallationState UpdateInstallationState { get; }
    }

    public enum SynchronizationResult
    {
        Unknown,
        Succeeded,
        Failed,
    }

    public enum UpdateInstallationState
    {
        Unknown = 0,
        NotApplicable = 1,
        NotInstalled = 2,
        Downloaded = 3,
        Installed = 4,
        Failed = 5,
        InstalledPendingReboot = 6,
    }

    public class ComputerTargetScope
    {
        /// <summary>Accepted and ignored: the stand-in has no downstream servers.</summary>
        public bool IncludeDownstreamComputerTargets { get; set; }
    }

    internal sealed class ComputerTargetGroup : IComputerTargetGroup
    {
        private readonly ServerStore store;
        internal readonly Guid? ParentId;

        internal ComputerTargetGroup(ServerStore store, XElement e)
        {
            this.store = store;
            Id = (Guid)e.Attribute("Id");
            Name = (string)e.Attribute("Name");
            ParentId = (Guid?)e.Attribute("Parent");
        }

        public Guid Id { get; }
        public string Name { get; }

        public ComputerTargetCollection GetComputerTargets()
            => new ComputerTargetCollection(store.Computers().Where(c => c.ComputerTargetGroupIds.Contains(Id)));

        public IComputerTargetGroup GetParentTargetGroup()
        {
            if (ParentId == null) throw new InvalidOperationException($"{Name} has no parent group");
            return store.Groups().FirstOrDefault(g => g.Id == ParentId) ?? throw new WsusObjectNotFoundException($"Group {ParentId} not found");
        }

        public ComputerTargetGroupCollection GetChildTargetGroups() => new ComputerTargetGroupCollection(store.Groups().Where(g => g.ParentId == Id));

        public override string ToString() => Name;
    }

    internal sealed class ComputerTarget : IComputerTarget
    {
        private readonly ServerStore store;
        private readonly Dictionary<Guid, UpdateInstallationState> states;

        internal ComputerTarget(ServerStore store, XElement e)
        {
            this.store = store;
            Id = (string)e.Attribute("Id");
            FullDomainName = (string)e.Attribute("Name");
            IPAddress = e.Attribute("IP") == null ? null : IPAddress.Parse((string)e.Attribute("IP"));
            LastSyncTime = (DateTime)e.Attribute("LastSync");
            LastSyncResult = (SynchronizationResult)Enum.Parse(typeof(SynchronizationResult), (string)e.Attribute("LastSyncResult"));
            LastReportedStatusTime = (DateTime)e.Attribute("LastStatus");
            LastReportedInventoryTime = (DateTime)e.Attribute("LastInventory");
            var groups = e.Elements("Group").Select(g => (Guid)g.Attribute("Id")).ToList();
            ComputerTargetGroupIds = new List<Guid> { ComputerTargetGroupId.AllComputers };
            ComputerTargetGroupIds.AddRange(groups.Count == 0 ? new[] { ComputerTargetGroupId.UnassignedComputers } : groups.Where(g => g != ComputerTargetGroupId.AllComputers));
            states = e.Elements("State").ToDictionary(s => (Guid)s.Attribute("Update"),
                s => (UpdateInstallationState)Enum.Parse(typeof(UpdateInstallationState), (string)s.Attribute("Value")));
        }

        public string Id { get; }
        public string FullDomainName { get; }
        public IPAddress IPAddress { get; }
        public DateTime LastReportedInventoryTime { get; }
        public DateTime LastReportedStatusTime { get; }
        public SynchronizationResult LastSyncResult { get; }
        public DateTime LastSyncTime { get; }
        public List<Guid> ComputerTargetGroupIds { get; }

        internal UpdateInstallationState StateOf(Guid updateId)
            => states.TryGetValue(updateId, out var state) ? state : UpdateInstallationState.Unknown;

        public UpdateInstallationInfoCollection GetUpdateInstallationInfoPerUpdate(UpdateScope updateScope)
        {
            var sources = (updateScope ?? new UpdateScope()).UpdateSources;
            return new UpdateInstallationInfoCollection(store.Updates()
                .Where(u => u.IsLatestRevision && (u.Source & sources) != 0)
                .Select(u => new UpdateInstallationInfo(Id, u.Id.UpdateId, StateOf(u.Id.UpdateId))));
        }

        public override string ToString() => FullDomainName;
    }

    internal sealed class UpdateInstallationInfo : IUpdateInstallationInfo
    {
        internal UpdateInstallationInfo(string computerTargetId, Guid updateId, UpdateInstallationState state)
        {
            ComputerTargetId = computerTargetId;
            UpdateId = updateId;
            UpdateInstallationState = state;
        }

        public string ComputerTargetId { get; }
        public Guid UpdateId { get; }
        public UpdateInstallationState UpdateInstallationState { get; }
    }
}

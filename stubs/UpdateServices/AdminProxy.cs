// Stand-in for Microsoft.UpdateServices.Administration, the WSUS server administration API
// (the real one talks to a WSUS server over the network and exists only on Windows). Only the
// types and members that this code base calls are here.
//
// How this stand-in behaves:
// - An "update server" is a data folder on this machine:
//     $WSUS_STUB_ROOT/<server name, lower case>_<port>/      (WSUS_STUB_ROOT unset: the user's
//     local application data folder + "/WsusStandIn")
//   holding server.xml (id, version, publishing settings, signing certificate thumbprint),
//   groups.xml, computers.xml, updates.xml, approvals.xml, Metadata/<update id>_<revision>.sdp
//   (the published SDP) and UpdateServicesPackages/<update id>/ (the published content). What one
//   run publishes or approves, the next run sees.
// - Connecting (AdminProxy.GetUpdateServer ...) to a server whose folder does not exist fails the
//   way an unreachable server does: System.Net.WebException (ConnectFailure). The names of this
//   machine ("localhost", "127.0.0.1", "::1", Environment.MachineName) are always there: their
//   folder is created on first use. Any other server is set up by creating its folder, e.g. with
//   StandInServer.Create(name, port). A new server starts with the groups "All Computers" and
//   "Unassigned Computers" and no computers; StandInServer adds groups, computers and the states
//   that computers report (there are no real clients).
// - AdminProxy.GetUpdateServer(name, useSsl) without a port uses 8530 (8531 with SSL). The SSL
//   flag is otherwise ignored.
// - Locally published updates are the only updates (UpdateSources.Other); revisions count from 1
//   and a lookup with revision 0 means the latest revision. Publishing an SDP whose PackageId is
//   already there adds a revision.
// - GetUpdate of an unknown update throws WsusObjectNotFoundException; GetComputerTargetGroup of
//   an unknown group returns null (as its callers here expect).
// - The publisher copies the SDP's origin files from the source folder (or the signed cab as a
//   whole) into UpdateServicesPackages/<update id>; nothing is signed and no cab is built.
// - One process at a time is assumed per data folder (files are replaced whole, under an
//   in-process lock).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.UpdateServices.Administration
{
    /// <summary>Connects to an update server (here: opens its data folder).</summary>
    public class AdminProxy
    {
        public const int DefaultPort = 8530, DefaultSslPort = 8531;

        public static IUpdateServer GetUpdateServer(string serverName, bool useSecureConnection, int portNumber)
            => new UpdateServer(ServerStore.Open(serverName, portNumber));

        public static IUpdateServer GetUpdateServer(string serverName, bool useSecureConnection)
            => GetUpdateServer(serverName, useSecureConnection, useSecureConnection ? DefaultSslPort : DefaultPort);

        public IUpdateServer GetRemoteUpdateServerInstance(string serverName, bool useSecureConnection, int portNumber)
            => GetUpdateServer(serverName, useSecureConnection, portNumber);

        /// <summary>The server on this machine, on the default port.</summary>
        public IUpdateServer GetUpdateServerInstance() => GetUpdateServer("localhost", false);
    }

    /// <summary>
    /// Not part of the real API: sets up stand-in servers and what their clients would report.
    /// </summary>
    public static class StandInServer
    {
        /// <summary>The folder that holds all stand-in servers (WSUS_STUB_ROOT or the default).</summary>
        public static string Root => ServerStore.Root;

        /// <summary>Creates (or keeps) the server's data folder; returns its path.</summary>
        public static string Create(string serverName, int port) => ServerStore.Open(serverName, port, create: true).Dir;

        public static Guid AddGroup(string serverName, int port, string groupName, Guid? parentId = null)
        {
            var store = ServerStore.Open(serverName, port, create: true);
            var parent = parentId ?? ComputerTargetGroupId.AllComputers;
            if (store.Groups().All(g => g.Id != parent)) throw new WsusObjectNotFoundException($"Group {parent} not found");
            var id = Guid.NewGuid();
            store.Edit(ServerStore.GroupsFile, r => r.Add(ServerStore.GroupXml(id, groupName, parent)));
            return id;
        }

        /// <summary>Adds a computer that reported just now; no group means "Unassigned Computers".</summary>
        public static string AddComputer(string serverName, int port, string fullDomainName, string ipAddress, params Guid[] groupIds)
        {
            var store = ServerStore.Open(serverName, port, create: true);
            var known = new HashSet<Guid>(store.Groups().Select(g => g.Id));
            var missing = groupIds.FirstOrDefault(g => !known.Contains(g));
            if (missing != Guid.Empty) throw new WsusObjectNotFoundException($"Group {missing} not found");
            var id = Guid.NewGuid().ToString();
            var now = DateTime.UtcNow;
            store.Edit(ServerStore.ComputersFile, r => r.Add(new XElement("Computer",
                new XAttribute("Id", id), new XAttribute("Name", fullDomainName), new XAttribute("IP", IPAddress.Parse(ipAddress)),
                new XAttribute("LastSync", now), new XAttribute("LastSyncResult", SynchronizationResult.Succeeded),
                new XAttribute("LastStatus", now), new XAttribute("LastInventory", now),
                groupIds.Distinct().Select(g => new XElement("Group", new XAttribute("Id", g))))));
            return id;
        }

        /// <summary>Records the state a computer reports for an update.</summary>
        public static void SetInstallationState(string serverName, int port, string computerId, Guid updateId, UpdateInstallationState state)
        {
            var store = ServerStore.Open(serverName, port, create: true);
            store.Edit(ServerStore.ComputersFile, r =>
            {
                var computer = r.Elements("Computer").FirstOrDefault(c => (string)c.Attribute("Id") == computerId)
                    ?? throw new WsusObjectNotFoundException($"Computer {computerId} not found");
                computer.Elements("State").Where(s => (Guid)s.Attribute("Update") == updateId).Remove();
                computer.Add(new XElement("State", new XAttribute("Update", updateId), new XAttribute("Value", state)));
                computer.SetAttributeValue("LastStatus", DateTime.UtcNow);
            });
        }
    }

    /// <summary>One server's data folder and its XML files.</summary>
    internal sealed class ServerStore
    {
        internal const string ServerFile = "server.xml", GroupsFile = "groups.xml", ComputersFile = "computers.xml",
            UpdatesFile = "updates.xml", ApprovalsFile = "approvals.xml";
        private static readonly object Gate = new object();

        internal readonly string Name, Dir;
        internal readonly int Port;

        private ServerStore(string name, int port)
        {
            Name = name;
            Port = port;
            var safe = name.Trim().ToLowerInvariant().Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ':' ? '_' : c);
            Dir = Path.Combine(Root, new string(safe.ToArray()) + "_" + port);
        }

        internal static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("WSUS_STUB_ROOT");
                return string.IsNullOrWhiteSpace(root)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WsusStandIn")
                    : root;
            }
        }

        internal static ServerStore Open(string name, int port, bool create = false)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentNullException(nameof(name));
            var store = new ServerStore(name, port);
            var local = new[] { "localhost", "127.0.0.1", "::1", "[::1]", Environment.MachineName }
                .Contains(name.Trim(), StringComparer.OrdinalIgnoreCase);
            if (!create && !local && !Directory.Exists(store.Dir))
                throw new WebException($"Unable to connect to the remote server {name}:{port}", WebExceptionStatus.ConnectFailure);
            if (!File.Exists(store.PathOf(ServerFile))) store.Seed();
            return store;
        }

        private void Seed()
        {
            Directory.CreateDirectory(Dir);
            Edit(ServerFile, r =>
            {
                r.SetAttributeValue("Id", Guid.NewGuid());
                r.SetAttributeValue("Version", "10.0.0.0");
                r.SetAttributeValue("LocalPublishingMaxCabSize", 384);
                r.SetAttributeValue("TargetingMode", TargetingMode.Server);
                r.SetAttributeValue("ProxyServerPort", 80);
            });
            Edit(GroupsFile, r =>
            {
                if (r.HasElements) return;
                r.Add(GroupXml(ComputerTargetGroupId.AllComputers, "All Computers", null),
                      GroupXml(ComputerTargetGroupId.UnassignedComputers, "Unassigned Computers", ComputerTargetGroupId.AllComputers));
            });
        }

        internal static XElement GroupXml(Guid id, string name, Guid? parent)
            => new XElement("Group", new XAttribute("Id", id), new XAttribute("Name", name), parent == null ? null : new XAttribute("Parent", parent));

        internal string PathOf(string file) => Path.Combine(Dir, file);

        internal XElement Load(string file)
        {
            lock (Gate)
            {
                var path = PathOf(file);
                return File.Exists(path) ? XElement.Load(path) : new XElement("Root");
            }
        }

        /// <summary>Loads, changes and writes back one file (written to a temp file, then swapped in).</summary>
        internal void Edit(string file, Action<XElement> change)
        {
            lock (Gate)
            {
                var root = Load(file);
                change(root);
                var path = PathOf(file);
                var temp = path + ".tmp";
                root.Save(temp);
                if (File.Exists(path)) File.Replace(temp, path, null);
                else File.Move(temp, path);
            }
        }

        internal IEnumerable<ComputerTargetGroup> Groups() => Load(GroupsFile).Elements("Group").Select(e => new ComputerTargetGroup(this, e)).ToList();

        internal IEnumerable<ComputerTarget> Computers() => Load(ComputersFile).Elements("Computer").Select(e => new ComputerTarget(this, e)).ToList();

        /// <summary>Every revision of every update.</summary>
        internal IEnumerable<Update> Updates()
        {
            var all = Load(UpdatesFile).Elements("Update").ToList();
            var latest = all.GroupBy(e => (Guid)e.Attribute("Id")).ToDictionary(g => g.Key, g => g.Max(e => (int)e.Attribute("Revision")));
            return all.Select(e => new Update(this, e, latest[(Guid)e.Attribute("Id")] == (int)e.Attribute("Revision"))).ToList();
        }

        internal IEnumerable<UpdateApproval> Approvals() => Load(ApprovalsFile).Elements("Approval").Select(e => new UpdateApproval(this, e)).ToList();
    }
}

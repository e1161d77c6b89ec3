using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Stubs.Hosts;

namespace PatchPublisher.Tests.Svm
{
    /// <summary>
    /// Starts the SVM and AdminStudio stand-ins for one test and gives the tool's settings pointing
    /// at them, signed in as the seed administrator. The SVM clients save the settings file after
    /// each call, so these tests share the settings-file collection (which also keeps the fixed
    /// ports 80 and 8086 to one test at a time).
    /// </summary>
    public abstract class SvmTestBase : IDisposable
    {
        public const string AdminUid = "5d41402abc4b2a76b9719d911017c592";
        protected readonly StubHosts Hosts;
        protected readonly Welrotec.PatchPublisher.API.Svm.SvmService Svm = new Welrotec.PatchPublisher.API.Svm.SvmService();
        protected readonly List<string> Messages = new List<string>();

        protected SvmTestBase(int svmPort = 0, int adminStudioPort = -1, int workspaceOnePort = -1)
        {
            Hosts = HostServer.Start(new HostOptions { SvmPort = svmPort, AdminStudioPort = adminStudioPort, WorkspaceOnePort = workspaceOnePort, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1 });
            Settings = new PatchPublisherSettings
            {
                SvmServer = Hosts.SvmUri,
                SvmToken = AdminUid,
                MachineGuid = "",
                ServiceConnections = new List<IServiceConnection> { new ServiceConnection("AdminStudio", "127.0.0.1") }
            };
        }

        protected PatchPublisherSettings Settings { get; }

        protected IProgress<ProgressData> Progress => new Recorder(Messages);

        public virtual void Dispose() => Hosts.Dispose();

        private sealed class Recorder : IProgress<ProgressData>
        {
            private readonly List<string> messages;
            public Recorder(List<string> messages) => this.messages = messages;
            public void Report(ProgressData value) { lock (messages) messages.Add(value.Message); }
        }
    }
}

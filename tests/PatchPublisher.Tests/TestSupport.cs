using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;

namespace PatchPublisher.Tests
{
    /// <summary>Records the progress messages that a job reports.</summary>
    internal sealed class Progress : IProgress<ProgressData>
    {
        private readonly List<string> messages;
        public Progress(List<string> messages) => this.messages = messages;
        public void Report(ProgressData value) { lock (messages) messages.Add(value.Message); }
    }

    /// <summary>A package file as the daemon's file cache hands it over.</summary>
    internal sealed class PackageFile : IFileCacheEntry
    {
        public PackageFile(string path) => LocalPath = path;
        public string LocalPath { get; }
        public string OriginalName => Path.GetFileName(LocalPath);
        public Uri SourceUri => new Uri(LocalPath);
        public Guid? Category => null;
        public string TaskId => null;
        public bool IsSigned => false;
        public string Sha1Hash => null;
        public string Sha256Hash => null;
        public string Md5Hash => null;
        public DateTimeOffset CreateTime => DateTimeOffset.Now;
        public string SubFolder => null;
    }

    /// <summary>
    /// The UI thread's synchronization context for the desktop tests: what the program's awaits post
    /// runs on the thread that installed it, from a timer of its message loop (so inside modal
    /// dialogs too). Mono's WindowsFormsSynchronizationContext posts to the first thread that used
    /// it, which in a test run is another test's.
    /// </summary>
    internal sealed class PumpContext : SynchronizationContext, IDisposable
    {
        private readonly System.Collections.Concurrent.ConcurrentQueue<Action> pending = new System.Collections.Concurrent.ConcurrentQueue<Action>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 5 };

        private PumpContext()
        {
            timer.Tick += (s, e) => RunPending();
            timer.Start();
        }

        /// <summary>Makes a new one the calling thread's context, and keeps WinForms from installing its own.</summary>
        public static PumpContext Install()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var context = new PumpContext();
            SetSynchronizationContext(context);
            return installed = context;
        }

        [ThreadStatic] private static PumpContext installed;

        public override void Post(SendOrPostCallback d, object state) => pending.Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        public void RunPending()
        {
            while (pending.TryDequeue(out var action))
                using (var nested = new System.Windows.Forms.Timer { Interval = 5 }) // a modal dialog opened by the action still gets its posts
                {
                    nested.Tick += (s, e) => RunPending();
                    nested.Start();
                    action();
                }
        }

        /// <summary>
        /// Runs the calling thread's pending posts; a wait that pumps inside a posted callback needs it, since the timer does not
        /// tick again while its own tick runs. It makes the pump the thread's context again first: xunit runs a test method under
        /// a context of its own that waits, after the method, for every async void begun under it, and those run on only while
        /// a test pumps.
        /// </summary>
        public static void RunCurrent()
        {
            if (installed == null) return;
            SetSynchronizationContext(installed);
            installed.RunPending();
        }

        public void Dispose()
        {
            timer.Dispose();
            if (installed == this) installed = null;
        }
    }

    internal static class AppSettings
    {
        /// <summary>
        /// Sets a key of the program's .config appSettings for this process: on Mono in the cached
        /// configuration (AppSettings hands out a fresh copy on each read), else in the read-only
        /// collection that .NET Framework keeps.
        /// </summary>
        public static void Set(string key, string value)
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            if (system?.GetType().GetProperty("Configuration", hidden)?.GetValue(system) is Configuration configuration)
            {
                configuration.AppSettings.Settings.Remove(key);
                configuration.AppSettings.Settings.Add(key, value);
                return;
            }
            var appSettings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", hidden).SetValue(appSettings, false);
            appSettings.Set(key, value);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Modules;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.ViewModels;
using Xunit;

namespace PatchPublisher.Tests.DesktopPatches
{
    /// <summary>
    /// The "Manage Patches" views as the program joins them: the container of the four modules (with a
    /// message box that records instead of waiting for a click), the SVM stand-in with two or more rows
    /// in each list, and the settings file pointing at it.
    /// </summary>
    [Collection("SettingsFile")]
    public abstract class PatchViewTestBase : IDisposable
    {
        /// <summary>
        /// Written to the settings file as svm_token, so the views' requests carry it.
        /// </summary>
        public const string AdminUid = "5d41402abc4b2a76b9719d911017c592";
        /// <summary>
        /// A fresh directory for each test instance, deleted in Dispose.
        /// </summary>
        private readonly string saveDir = Path.Combine(Path.GetTempPath(), "patchviews-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The settings text found before the test, put back in Dispose. Null means there was no
        /// file, so the test's file is deleted instead.
        /// </summary>
        private readonly string oldSettings;
        /// <summary>
        /// Field initializers run before the constructor body, so the pump is in place before the
        /// hosts start and the views are resolved.
        /// </summary>
        private readonly PumpContext pump = PumpContext.Install();
        protected readonly StubHosts Hosts;
        protected readonly IContainer Container;
        protected readonly Boxes Messages = new Boxes();
        protected string MonitoredDir => Path.Combine(saveDir, "monitored");

        protected PatchViewTestBase(bool adminStudio = false)
        {
            Seed(Path.Combine(saveDir, "svm"));
            // SvmPort 0 leaves the choice of port to the host server, and the real address is read
            // back from Hosts.SvmUri.
            Hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = adminStudio ? 8086 : -1, SaveDir = saveDir, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = -1, Verbose = Environment.GetEnvironmentVariable("PATCHVIEWS_VERBOSE") == "1" });
            oldSettings = File.Exists(AppLocator.SettingsLocation) ? File.ReadAllText(AppLocator.SettingsLocation) : null;
            File.WriteAllText(AppLocator.SettingsLocation, new JObject
            {
                ["svm_server"] = Hosts.SvmUri.ToString(), ["svm_token"] = AdminUid, ["svm_user"] = "admin@example.test",
                ["service_connections"] = adminStudio ? new JArray(new JObject { ["connection_name"] = "AdminStudio", ["host_name"] = "127.0.0.1", ["monitored_directory_path"] = MonitoredDir, ["service_type"] = 1 }) : null
            }.ToString());
            var builder = new ContainerBuilder();
            builder.RegisterModule(new CommandModule());
            builder.RegisterModule(new ServiceModule());
            builder.RegisterModule(new ViewsModule());
            builder.RegisterModule(new PackageViewModule());
            // Registered after the modules, so this instance is the one Autofac resolves for
            // IMessageBoxService, because its last registration wins.
            builder.RegisterInstance(Messages).As<IMessageBoxService>();
            Container = builder.Build();
            // The tool is resolved once and discarded, and the splash screen is closed straight
            // after.
            Container.Resolve<PatchPublisherTool>();
            SplashScreenManager.CloseForm();
        }

        public virtual void Dispose()
        {
            // ToList copies the collection first, because disposing a form changes
            // Application.OpenForms while it is being walked.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Container.Dispose();
            Hosts.Dispose();
            if (oldSettings != null) File.WriteAllText(AppLocator.SettingsLocation, oldSettings); else File.Delete(AppLocator.SettingsLocation);
            // A directory still in use is left behind rather than failing the test.
            try { Directory.Delete(saveDir, true); } catch (IOException) { }
            pump.Dispose();
            // Clears the context the pump set, so the next test starts without it.
            SynchronizationContext.SetSynchronizationContext(null);
        }

        /// <summary>Second rows beside the stand-in's seed: a template, subscriptions (one deployed to the ConfigMgr connection), deployment records, custom rules, an Intune, a ConfigMgr and a WSUS connection.</summary>
        private static void Seed(string dir)
        {
            Directory.CreateDirectory(dir);
            var seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "svm");
            var templates = JArray.Parse(File.ReadAllText(Path.Combine(seed, "templates.json")));
            // Cloning the first template keeps every field the view reads, and only the ids and
            // the name change.
            var second = (JObject)templates[0].DeepClone();
            second["template_id"] = "7002"; second["template_name"] = "Northwind Browser - silent"; second["product_id"] = "1003";
            templates.Add(second);
            File.WriteAllText(Path.Combine(dir, "templates.json"), templates.ToString());
            // Subscription 1 belongs to template 7001 and subscription 2 to VPM 3001, which are
            // the ids the job tests pause and resume.
            File.WriteAllText(Path.Combine(dir, "subscriptions.json"), new JArray(
                new JObject { ["subscription_id"] = "1", ["template_id"] = "7001", ["status"] = 1, ["product_name"] = "Contoso Reader" },
                new JObject
                {
                    ["subscription_id"] = "2", ["vpm_id"] = "3001", ["status"] = 1, ["product_name"] = "Contoso Reader", ["always_trigger"] = "true", ["force_trigger"] = "true", ["connection_ids"] = new JArray(2),
                    ["sccm_deployments"] = new JArray(new JObject { ["connection_id"] = 2, ["connection_name"] = "ConfigMgr site", ["manage_deployments"] = true, ["collection_id"] = "PS100012", ["collection_name"] = "Pilot Workstations" })
                }).ToString());
            File.WriteAllText(Path.Combine(dir, "connections.json"), new JArray(
                new JObject { ["id"] = 1, ["name"] = "Intune tenant", ["connection_type"] = 2, ["daemon_guid"] = "d-1" },
                new JObject { ["id"] = 2, ["name"] = "ConfigMgr site", ["connection_type"] = 5, ["daemon_guid"] = "d-1" },
                new JObject { ["id"] = 3, ["name"] = "WSUS server", ["connection_type"] = 1, ["daemon_guid"] = "d-1" }).ToString());
            // The id suffix makes each record's updated time, task_guid and wizard_id distinct.
            // For example, id "2" gives task-2 and wizard 52.
            JObject Deployment(string id, string name, string to) => new JObject
            {
                ["id"] = id, ["package_name"] = name, ["manufacturer"] = "Contoso Ltd.", ["template_name"] = "", ["deployed_version"] = "11.4.2.0",
                ["published_to"] = to, ["connection_name"] = "Intune tenant", ["connection_id"] = "1", ["status"] = "2", ["created"] = "2024-05-02 10:00:00",
                ["updated"] = "2024-05-02 10:00:0" + id, ["task_guid"] = "task-" + id, ["vpm_id"] = "0", ["wizard_id"] = "5" + id, ["is_deleted"] = "0",
                ["assignment_connections"] = new JArray(), ["sccm_deployments"] = new JArray()
            };
            File.WriteAllText(Path.Combine(dir, "deployments.json"), new JArray(Deployment("1", "Contoso Reader 11.4.2.0", "Intune"), Deployment("2", "Fabrikam Zip 24.05", "WSUS")).ToString());
            var rules = JArray.Parse(File.ReadAllText(Path.Combine(seed, "custom_rules.json")));
            rules.Add(new JObject { ["id"] = "2", ["name"] = "Reporting agent", ["path"] = "%PROGRAMFILES%\\Rep\\rep.exe", ["filename"] = "rep.exe", ["version"] = "1.0.0.0", ["companyname"] = "Example Corp", ["created"] = "2024-03-02 10:00:00" });
            File.WriteAllText(Path.Combine(dir, "custom_rules.json"), rules.ToString());
        }

        /// <summary>
        /// Looks up the view registered under the type's own name.
        /// </summary>
        protected T View<T>() where T : class => (T)Container.ResolveNamed<IView>(typeof(T).Name);

        protected IView Show(string name)
        {
            PumpContext.RunCurrent(); // the view's awaits to the pump, not to xunit's context
            // The name must match a named registration of IView. The cast to Control is needed for
            // docking.
            var view = (Control)Container.ResolveNamed<IView>(name);
            var form = new Form { Width = 1200, Height = 700 };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
            ((IView)view).LoadViewData(Container.Resolve<IPatchPublisherToolView>().GetToolSettings());
            return (IView)view;
        }

        /// <summary>Runs the message loop (async continuations of the views) until the condition holds.</summary>
        protected static void Until(Func<bool> condition, string what, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The exception names what was awaited, so a timeout shows which step stalled.
                if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("Timed out waiting for " + what);
                Application.DoEvents();
                PumpContext.RunCurrent();
                Thread.Sleep(15);
            }
            // After the condition holds, a few more rounds let queued messages run before the
            // caller asserts on layout or pixels.
            for (var i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>Acts on the first shown form of type T (a modal dialog opened by the view) from inside its loop.</summary>
        protected static void WhenShown<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread inside whatever message loop is running,
            // including a modal dialog's. It therefore fires while ShowDialog blocks the test.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null) return;
                // Stopped before act runs, so act runs only once even if it pumps messages itself.
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>A mouse click at the middle of a button: it reaches the control shown on top there, which must be the button.</summary>
        protected static void ClickAt(Button button)
        {
            AssertOnTop(button, new System.Drawing.Point(button.Width / 2, button.Height / 2));
            button.PerformClick();
        }

        private static void AssertOnTop(Control control, System.Drawing.Point point)
        {
            // Walks down from the form, at each level taking the visible child under the point and
            // converting the point into that child's coordinates. The walk ends at the deepest
            // control there, which must be the control itself.
            Control at = control.FindForm();
            point = at.PointToClient(control.PointToScreen(point));
            for (Control child; (child = at.GetChildAtPoint(point, GetChildAtPointSkip.Invisible)) != null; at = child)
                point = child.PointToClient(at.PointToScreen(point));
            Assert.Same(control, at);
        }

        /// <summary>A left mouse click at a point of a control shown on top there: button down and up sent to its window, as Mono's X11 driver hands a click on.</summary>
        protected internal static void MouseClick(Control control, System.Drawing.Point point)
        {
            AssertOnTop(control, point);
            var windows = typeof(Control).Assembly;
            var send = windows.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).First(m => m.Name == "SendMessage" && m.GetParameters().Length == 4);
            // The low word holds x and the high word holds y. For example, the point (10, 5) packs
            // to 0x0005000A.
            var at = (IntPtr)((point.Y << 16) | point.X);
            foreach (var (message, buttons) in new[] { (0x201, 1), (0x202, 0) }) // WM_LBUTTONDOWN with MK_LBUTTON, WM_LBUTTONUP
                send.Invoke(null, new object[] { control.Handle, Enum.ToObject(windows.GetType("System.Windows.Forms.Msg"), message), (IntPtr)buttons, at });
        }

        /// <summary>How many pixels of an area of a control, as it draws itself, are dark (text, a tick).</summary>
        protected static int DarkPixels(Control control, System.Drawing.Rectangle area)
        {
            // Renders the whole control, so the area must lie inside its bounds or GetPixel
            // throws.
            using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(System.Drawing.Point.Empty, control.Size));
                // Brightness below 0.4 counts as dark, so a white background at 1.0 never adds to
                // the count.
                return Enumerable.Range(area.X, area.Width).SelectMany(x => Enumerable.Range(area.Y, area.Height).Select(y => bitmap.GetPixel(x, y))).Count(c => c.GetBrightness() < 0.4f);
            }
        }

        /// <summary>
        /// GetType() gives the runtime type, so a private field declared in a base class is not
        /// found. GetValue then fails on null.
        /// </summary>
        protected static object Field(object target, string name) =>
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);

        /// <summary>
        /// Picks the first method with that name and argument count, searching instance and static
        /// members alike.
        /// </summary>
        protected static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>
        /// A null DataSource counts as zero rows, so waits can poll before the first load.
        /// </summary>
        protected static int Rows(object gridControl) =>
            ((System.Collections.IEnumerable)gridControl.GetType().GetProperty("DataSource").GetValue(gridControl) ?? new object[0]).Cast<object>().Count();

        protected JArray Server(string name) => (JArray)Hosts.Svm.Snapshot(name);

        /// <summary>Message boxes the views show: recorded, answered with Answer.</summary>
        public sealed class Boxes : IMessageBoxService
        {
            /// <summary>
            /// Locked on every access, because a view may show a box from a continuation on another
            /// thread.
            /// </summary>
            public readonly List<string> Shown = new List<string>();
            /// <summary>
            /// Yes by default, so the views' confirmation questions go ahead.
            /// </summary>
            public DialogResult Answer = DialogResult.Yes;
            /// <summary>
            /// Each entry is kept as "kind: message" and the caption is dropped, so Has matches the
            /// kind and message text only.
            /// </summary>
            private DialogResult Add(string kind, string message) { lock (Shown) Shown.Add(kind + ": " + message); return Answer; }
            public DialogResult ShowWarning(string message, string caption) => Add("Warning", message);
            public DialogResult ShowQuestion(string message, string caption) => Add("Question", message);
            public DialogResult ShowWarning(string message, string caption, MessageBoxButtons buttons) => Add("Warning", message);
            public void ShowError(string message, string caption) => Add("Error", message);
            public void ShowSessionExpiredError() => Add("Error", "Session expired");
            public DialogResult ShowError(string message, string caption, MessageBoxButtons buttons) => Add("Error", message);
            public void ShowInfo(string message, string caption) => Add("Info", message);
            /// <summary>
            /// An ordinal substring match over every recorded box.
            /// </summary>
            public bool Has(string text) { lock (Shown) return Shown.Any(m => m.Contains(text)); }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraSplashScreen;
using Welrotec.PatchPublisher;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Stubs.Hosts;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>
    /// The desktop program as it starts (the container of Program.BuildContainer and its main window)
    /// against the stand-in hosts, with the settings file signed in to the SVM stand-in on port 80
    /// (the tool takes an on-premises server as a host name only). Views are opened through the left
    /// menu's handler; message boxes and dialogs that a job opens are answered by <see cref="Answer"/>.
    /// </summary>
    public abstract class SettingsViewHarness : IDisposable
    {
        public const string AdminUid = "5d41402abc4b2a76b9719d911017c592";
        public const string UsagePath = @"Software\InstallShield\AdminStudio\UserSettings";
        protected readonly StubHosts Hosts;
        protected readonly IContainer Container;
        protected readonly PatchPublisherTool Tool;
        private readonly SynchronizationContext previousContext;
        private readonly PumpContext pump;
        private readonly System.Windows.Forms.Timer answerTimer = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>Captions of the message boxes and dialogs that came up (Mono draws a message box's text itself).</summary>
        protected readonly List<string> Shown = new List<string>();

        /// <summary>Answers a form that opened over the main window; return false to leave it open.</summary>
        protected Func<Form, bool> Answer = form => { form.DialogResult = DialogResult.OK; return true; };

        protected SettingsViewHarness(Action<PatchPublisherSettings> settings = null, HostOptions hosts = null, bool askUsage = false)
        {
            // The usage question the program asks at start (UsageQualityControl): due when askUsage, else answered today.
            RegistryService.CreateIfNotExist(UsagePath, "MemberCEIP", "0"); // the key, on a machine whose registry is still empty
            RegistryService.SetValue(UsagePath, "MemberCEIP", "0");
            RegistryService.SetValue(UsagePath, "RemindCEIP", askUsage ? "1" : "0");
            RegistryService.SetValue(UsagePath, "LastRunCEIP", DateTime.Now.Ticks.ToString());
            Hosts = HostServer.Start(hosts ?? new HostOptions { SvmPort = 80, AdminStudioPort = 8086, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = -1 });
            var saved = new PatchPublisherSettings
            {
                SvmServer = new Uri("http://127.0.0.1/"), SvmServerType = 1, SvmUser = "admin@example.test", SvmToken = AdminUid,
                MachineGuid = "", SvmPollPeriod = TimeSpan.FromHours(6),
                DistributionSystems = new List<IDistributionSystem>(), ServiceConnections = new List<IServiceConnection>()
            };
            settings?.Invoke(saved);
            File.WriteAllText(AppLocator.SettingsLocation, ""); // the file service writes only over an existing file
            new SettingsService().SaveSettings(saved);

            // As Application.Run does: awaits in the views come back to this (the UI) thread.
            previousContext = SynchronizationContext.Current;
            pump = PumpContext.Install();
            Container = Welrotec.PatchPublisher.Program.BuildContainer();
            Tool = Container.Resolve<PatchPublisherTool>();
            SplashScreenManager.CloseForm();
            answerTimer.Tick += (s, e) => AnswerOpenForms();
            answerTimer.Start();
            Tool.Show();
            Pump(200);
        }

        protected string Output => Container.Resolve<OutputControl>().OutputText;

        protected IPatchPublisherSettings Settings => Tool.GetToolSettings();

        /// <summary>The settings as the file holds them now.</summary>
        protected static IPatchPublisherSettings SavedSettings => Task.Run(() => new SettingsService().GetSettingsAsync()).Result;

        /// <summary>Opens a view as a click on its left-menu entry does.</summary>
        protected T Open<T>() where T : Control
        {
            PumpContext.RunCurrent(); // the view's awaits to the pump, not to xunit's context
            Call(Tool, "ElementSelectionChanged", typeof(T).Name);
            Pump(300);
            return (T)Tool.GetCurrentControl();
        }

        /// <summary>Runs the message loop for the given time, or until the condition holds (then true).</summary>
        protected static bool Pump(int milliseconds, Func<bool> until = null)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                Application.DoEvents();
                PumpContext.RunCurrent();
                if (until != null && until())
                    return true;
                Thread.Sleep(10);
            }
            return until?.Invoke() ?? true;
        }

        /// <summary>Waits (pumping) until the condition holds; fails the test after 20 s.</summary>
        protected void WaitFor(Func<bool> until, string what)
        {
            if (!Pump(20000, until))
                throw new TimeoutException($"Timed out waiting for {what}; output: {Output}; shown: {string.Join(" | ", Shown)}");
        }

        internal static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>A click on a button (or any control's Click handler by name) of a view.</summary>
        internal static void Click(object view, string handler) => Call(view, handler, view, EventArgs.Empty);

        /// <summary>A click on a picker (a ButtonEdit): its button fills the narrow editor, so the click lands there.</summary>
        internal static void ClickEditor(Control editor) => DesktopWizards.SpsWizardTests.AllControls(editor).OfType<Button>().Single().PerformClick();

        internal static T Field<T>(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        private void AnswerOpenForms()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != Tool && f.Visible && f.Modal).ToList())
            {
                var caption = form.Text;
                if (Answer(form))
                    lock (Shown) Shown.Add(caption);
            }
        }

        public virtual void Dispose()
        {
            answerTimer.Stop();
            Tool.Dispose();
            Container.Dispose();
            Hosts.Dispose();
            pump.Dispose();
            SynchronizationContext.SetSynchronizationContext(previousContext);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Stubs.Hosts;

namespace PatchPublisher.Tests.DesktopWizards
{
    /// <summary>
    /// The desktop program as it starts (the container of Program.BuildContainer and its main
    /// window), signed in to an SVM stand-in started in this process. Everything of Windows Forms
    /// runs on one STA thread with a Windows Forms synchronization context, as in the program.
    /// </summary>
    internal sealed class WizardKit : IDisposable
    {
        public const string AdminUid = "5d41402abc4b2a76b9719d911017c592";
        public StubHosts Hosts { get; }
        public IContainer Container { get; private set; }
        public PatchPublisherTool Tool { get; private set; }

        public WizardKit(HostOptions options = null, string saveDir = null)
        {
            options = options ?? new HostOptions { AdminStudioPort = -1, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = -1 };
            options.SaveDir = saveDir ?? options.SaveDir;
            Hosts = HostServer.Start(options);
            File.WriteAllText(AppLocator.SettingsLocation, new JObject
            {
                ["svm_server"] = Hosts.SvmUri.ToString(),
                ["svm_server_type"] = 1,
                ["svm_token"] = AdminUid,
                ["svm_user"] = "admin@example.test",
                ["machine_guid"] = ""
            }.ToString());
        }

        /// <summary>Runs the work on the UI thread: builds the program's container and main window first.</summary>
        public void Run(Func<WizardKit, Task> work, int timeoutSeconds = 120)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var pump = PumpContext.Install();
                try
                {
                    Container = Welrotec.PatchPublisher.Program.BuildContainer();
                    Tool = Container.Resolve<PatchPublisherTool>();
                    SplashScreenManager.CloseForm();
                    var task = work(this);
                    Pump(() => task.IsCompleted, timeoutSeconds);
                    task.GetAwaiter().GetResult();
                }
                catch (Exception e) { failure = e; }
                finally
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                    Tool?.Dispose();
                    Container?.Dispose();
                    pump.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>Lets the message loop run until the condition holds (false after the timeout).</summary>
        public static bool Pump(Func<bool> until, int timeoutSeconds = 30)
        {
            var deadline = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (!until())
            {
                if (DateTime.UtcNow > deadline) return false;
                Application.DoEvents();
                PumpContext.RunCurrent();
                Thread.Sleep(10);
            }
            Application.DoEvents();
            return true;
        }

        /// <summary>A control of the form found by name (the first, depth first).</summary>
        public static T Find<T>(Control root, string name) where T : Control
            => root.Controls.Find(name, true).OfType<T>().FirstOrDefault();

        /// <summary>Saves a screenshot of the screen (the form on top) when WIZARD_SHOTS names a folder and ImageMagick's import is there.</summary>
        public static void Shot(Form form, string name)
        {
            var folder = Environment.GetEnvironmentVariable("WIZARD_SHOTS");
            if (string.IsNullOrEmpty(folder)) return;
            Pump(() => false, 1);
            Directory.CreateDirectory(folder);
            try
            {
                using (var p = System.Diagnostics.Process.Start("import", "-window root \"" + Path.Combine(folder, name + ".png") + "\""))
                    Pump(() => p.HasExited, 20);
            }
            catch (System.ComponentModel.Win32Exception) { }
        }

        public void Dispose()
        {
            Hosts.Dispose();
            File.Delete(AppLocator.SettingsLocation);
        }
    }
}

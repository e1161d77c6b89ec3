using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Autofac.Core;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json.Linq;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Program = Welrotec.PatchPublisher.Program;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Xunit;
using ICommand = Welrotec.PatchPublisher.Controls.Core.Commands.ICommand;

namespace PatchPublisher.Tests.DesktopCommands
{
    /// <summary>
    /// The main window's ribbon commands, each run through CommandInvoker as the program joins
    /// it (the container of Program.BuildContainer, the item's Tag as the key, its Name as the
    /// source), on a Windows Forms thread as a click runs them.
    /// </summary>
    [Collection("SettingsFile")]
    public class RibbonCommandTests
    {
        private const string AdminUid = "5d41402abc4b2a76b9719d911017c592";

        [Fact]
        public void EveryRibbonKeyNamesACommandOfItsOwnClass()
        {
            using (var container = Program.BuildContainer())
            {
                // Not NoneCommand, which CommandInvoker runs for a key that names nothing.
                foreach (var name in new[] { "RestartServiceCommand", "SvmForceCheckInCommand", "AgentDeployCommand", "CustomPackageCommand", "SuggestSoftwareCommand", "WsusManagementCommand", "SaveAsModificationCommand" })
                {
                    Assert.True(container.ComponentRegistry.TryGetRegistration(new KeyedService(name, typeof(ICommand)), out var registration), name);
                    Assert.Equal(name, registration.Activator.LimitType.Name);
                }
            }
        }

        [DisplayFact]
        public void RestartServiceAndForceCheckInStopAtTheServiceControlManager() => WithProgram(true, async (container, tool, output) =>
        {
            var invoker = container.Resolve<ICommandInvoker>();
            await invoker.InvokeAsync("RestartServiceCommand", "barBtnItemRestartService");
            await Settle();
            // Mono has no service control manager: ServiceController.GetServices throws, the task
            // answers false and the handler shows the cause.
            Assert.Equal(new[] { "Restarting Daemon service.", "Service restart is in-progress.", "ERROR: The method or operation is not implemented." }, Lines(output, "Restarting", "Service", "ERROR"));
            Assert.True(Button(tool, "barBtnItemSave").Enabled);
            Assert.False(Button(tool, "barBtnItemCustomPackage").Enabled);

            await invoker.InvokeAsync("SvmForceCheckInCommand", "barButtonCheckIn");
            await Settle();
            Assert.Equal(new[] { "Force check-in started.", "Finished force check-in.", "ERROR: The method or operation is not implemented." }, Lines(output, "Force", "Finished", "ERROR"));
        });

        [DisplayFact]
        public void AgentDeploymentAndCustomPackageOpenTheSpsWizardForANewPackage() => WithProgram(true, async (container, tool, output) =>
        {
            var invoker = container.Resolve<ICommandInvoker>();
            var shown = await WhileClosingDialogs(() => invoker.InvokeAsync("AgentDeployCommand", "barBtnItemAgentDeployment"));
            var agent = Assert.Single(shown);
            Assert.Equal("Create Agent Package Wizard", agent.Title);
            // The wizard has the SVM login result (the agent version the paths page shows).
            Assert.Equal("7.6.0.15", Assert.IsType<SpsPatchWizardForm>(agent.Form).SvmCheckLoginResult.CsiaVersion);
            Assert.Equal("SVM Agent", agent.PackageName);

            shown = await WhileClosingDialogs(() => invoker.InvokeAsync("CustomPackageCommand", "barBtnItemCustomPackage"));
            var custom = Assert.Single(shown);
            Assert.IsType<SpsPatchWizardForm>(custom.Form);
            Assert.Equal("Create Custom Package Wizard", custom.Title);
            Assert.Equal("", custom.PackageName);
        });

        [DisplayFact]
        public void WithoutAnSvmSessionNoWizardOpens() => WithProgram(false, async (container, tool, output) =>
        {
            var shown = await WhileClosingDialogs(() => container.Resolve<ICommandInvoker>().InvokeAsync("AgentDeployCommand", "barBtnItemAgentDeployment"));
            // Only the session-expired message box.
            Assert.Equal("Error", Assert.Single(shown).Title);
        });

        [DisplayFact]
        public void SuggestSoftwareWsusManagementAndModificationPackageHaveNoJob() => WithProgram(true, async (container, tool, output) =>
        {
            var invoker = container.Resolve<ICommandInvoker>();
            var shown = await WhileClosingDialogs(async () =>
            {
                await invoker.InvokeAsync("SuggestSoftwareCommand", "barBtnItemSuggestSoftware");
                await invoker.InvokeAsync("WsusManagementCommand", "barBtnItemWsusManagement");
                await invoker.InvokeAsync("SaveAsModificationCommand", "barBtnItemSaveAsModification");
            });
            await Settle();
            Assert.Empty(shown);
            Assert.Empty(Lines(output, ""));
        });

        [DisplayFact]
        public void HelpAndFeedbackOpenTheirLinks() => WithProgram(true, async (container, tool, output) =>
        {
            // A stand-in for the desktop's link opener, first on PATH, records what it is asked to open.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"))).FullName;
            var opened = Path.Combine(folder, "opened.txt");
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$@\" >> '" + opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(folder, "xdg-open") + "\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                Button(tool, "barButtonItemHelp").PerformClick();
                Button(tool, "barButtonFeedback").PerformClick();
                for (int i = 0; i < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); i++)
                    await Task.Delay(50);
                // The two openers run side by side, so their lines may come in either order.
                var links = File.ReadAllLines(opened);
                Assert.Equal(2, links.Length);
                Assert.Single(links, l => l.EndsWith("/Content/helplibrary/SVM_Patch_Publisher.htm"));
                Assert.Contains("https://ideas.vendor.example/ideas?project=SVM", links);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        });

        /// <summary>
        /// Runs the body with the program's container and main window on a thread of its own
        /// that pumps the window messages and the body's continuations. The settings file points
        /// at the stand-in SVM host, signed in as the seed administrator, and so do the tool's
        /// settings; signedIn false: the tool's settings name an SVM server that does not answer.
        /// </summary>
        private static void WithProgram(bool signedIn, Func<IContainer, PatchPublisherTool, OutputControl, Task> body)
        {
            Exception error = null;
            // Bind Mono's one marshaling control (created on first use) to the calling thread,
            // as other tests do, and not to this short-lived one.
            _ = WindowsFormsSynchronizationContext.AutoInstall;
            var thread = new Thread(() =>
            {
                // Mono's WindowsFormsSynchronizationContext posts to the thread that first used it
                // (another test's, maybe), and each new control installs one; so not here.
                var autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
                var context = PumpContext.Install();
                var hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = -1 });
                var oldSettings = File.Exists(AppLocator.SettingsLocation) ? File.ReadAllText(AppLocator.SettingsLocation) : null;
                File.WriteAllText(AppLocator.SettingsLocation, new JObject { ["svm_server"] = hosts.SvmUri.ToString(), ["svm_token"] = AdminUid, ["svm_user"] = "admin@example.test" }.ToString());
                try
                {
                    using (var container = Program.BuildContainer())
                    {
                        var tool = container.Resolve<PatchPublisherTool>();
                        SplashScreenManager.CloseForm();
                        try
                        {
                            // Set again: a late save of an earlier test's SVM call may have changed the file.
                            tool.UpdateToolSettings(new PatchPublisherSettings { SvmServer = signedIn ? hosts.SvmUri : new Uri("http://127.0.0.1:9/"), SvmToken = AdminUid, SvmUser = "admin@example.test", MachineGuid = "" });
                            var output = container.Resolve<OutputControl>();
                            output.ClearTasksWindow();
                            var task = body(container, tool, output);
                            var watch = System.Diagnostics.Stopwatch.StartNew();
                            while (!task.IsCompleted && watch.Elapsed.TotalSeconds < 60)
                            {
                                context.RunPending();
                                Application.DoEvents();
                                Thread.Sleep(5);
                            }
                            Assert.True(task.IsCompleted, "timed out");
                            task.GetAwaiter().GetResult();
                        }
                        finally
                        {
                            tool.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    hosts.Dispose();
                    if (oldSettings != null) File.WriteAllText(AppLocator.SettingsLocation, oldSettings); else File.Delete(AppLocator.SettingsLocation);
                    context.Dispose();
                    WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs the action and closes each window it opens (the main window aside) once it shows;
        /// returns those windows with their title and package name as they showed.
        /// </summary>
        private static async Task<List<(Form Form, string Title, string PackageName)>> WhileClosingDialogs(Func<Task> action)
        {
            var shown = new List<(Form Form, string Title, string PackageName)>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Except(before).Where(f => f.Visible && !shown.Any(x => x.Form == f)).ToList())
                    {
                        shown.Add((form, form.Text, Descendants(form).OfType<TextEdit>().FirstOrDefault(t => t.Name == "packageName")?.Text));
                        form.Close();
                    }
                };
                timer.Start();
                await action();
            }
            return shown;
        }

        /// <summary>The output's lines that start so (the default view's own work writes there too).</summary>
        private static string[] Lines(OutputControl output, params string[] starts)
            => output.OutputText.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => starts.Any(l.StartsWith) && !l.StartsWith("Fetching token status")).ToArray();

        private static BarButtonItem Button(PatchPublisherTool tool, string name)
            => (BarButtonItem)typeof(PatchPublisherTool).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);

        /// <summary>Lets what the commands posted to this thread (their progress lines) run first.</summary>
        private static async Task Settle()
        {
            for (int i = 0; i < 3; i++)
                await Task.Yield();
        }

        private static IEnumerable<Control> Descendants(Control control)
            => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}

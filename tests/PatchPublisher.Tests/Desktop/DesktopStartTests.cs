/*
 * Checks the desktop program's start without showing it to a user: each test builds a fresh
 * container through Program.BuildContainer and disposes it when done. The first two tests resolve
 * real forms and controls, so they carry DisplayFact and close the splash form in a finally block.
 * The command test only inspects registrations and reflects over the program assembly, so it is a
 * plain Fact and runs without a display. Views is the list of named IView registrations the
 * container must hold, compared without regard to order.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Welrotec.PatchPublisher;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.Desktop
{
    /// <summary>A test that shows windows: skipped when there is no display (.ci/run starts Xvfb and sets DISPLAY).</summary>
    public sealed class DisplayFactAttribute : FactAttribute
    {
        public DisplayFactAttribute()
        {
            // Skips only on Unix and only when DISPLAY is unset or empty; on Windows the attribute
            // never skips, because a desktop session is assumed there.
            if (Environment.OSVersion.Platform == PlatformID.Unix && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                Skip = "Needs a display (DISPLAY); .ci/run starts Xvfb.";
        }
    }

    /// <summary>The desktop program's start: the container of Program.BuildContainer, its main window and views.</summary>
    [Collection("SettingsFile")]
    public class DesktopStartTests
    {
        /// <summary>
        /// Must match the named IView registrations exactly, because a view added to the container
        /// but not listed here, or listed but not registered, fails the comparison below. Each name
        /// must also be the view's class name.
        /// </summary>
        private static readonly string[] Views =
        {
            "StartPageControl", "ToolSettingsControl", "DistributionSystemsControl", "ServiceConnectionsControl",
            "DigitalSigningControl", "SpsPatchViewControl", "VendorPatchViewControl", "TemplatePatchViewControl",
            "AgentDeploymentViewControl", "BringYourOwnPatchViewControl", "PatchDeploymentViewControl",
            "HostsPatchViewControl", "CreateCustomRulesViewControl"
        };

        [DisplayFact]
        public void StartBuildsTheContainerAndResolvesTheMainWindowWithTheSettingsView()
        {
            using (var container = Program.BuildContainer())
            {
                var tool = container.Resolve<PatchPublisherTool>();
                try
                {
                    // Passes only if the concrete window and its interface resolve to one shared
                    // instance, so code that talks to IPatchPublisherToolView reaches the same
                    // window the program shows.
                    Assert.Same(tool, container.Resolve<IPatchPublisherToolView>());
                    Assert.Equal("SVM Patch Publisher", tool.Text);
                    // The default view is the tool settings, filled from the settings.
                    Assert.IsType<ToolSettingsControl>(tool.GetCurrentControl());
                    Assert.NotNull(tool.GetToolSettings());
                }
                finally
                {
                    // Runs in finally so the splash form and the window are torn down even when an
                    // assertion above fails; the window is disposed before the container.
                    SplashScreenManager.CloseForm();
                    tool.Dispose();
                }
            }
        }

        [DisplayFact]
        public void EveryRegisteredViewResolvesByItsNameAsAControl()
        {
            using (var container = Program.BuildContainer())
            {
                // Gathers the key of every named service whose type is IView, across all
                // registrations. Distinct makes a view registered twice count once, and the string
                // cast throws InvalidCastException if any IView key is not a string.
                var registered = container.ComponentRegistry.Registrations
                    .SelectMany(r => r.Services).OfType<KeyedService>()
                    .Where(s => s.ServiceType == typeof(IView)).Select(s => (string)s.ServiceKey)
                    .Distinct().OrderBy(n => n).ToList();
                // Compares two sorted sequences, so order in Views does not matter but a missing
                // or extra name does.
                Assert.Equal(Views.OrderBy(n => n), registered);

                try
                {
                    foreach (var name in Views)
                    {
                        var view = container.ResolveNamed<IView>(name);
                        Assert.Equal(name, view.GetType().Name);
                        Assert.IsAssignableFrom<XtraUserControl>(view);
                        // Views are single instances: showing one again reuses it.
                        Assert.Same(view, container.ResolveNamed<IView>(name));
                    }

                    // The resolver hands out the same views, and the start page for a name it doesn't know.
                    var resolver = container.Resolve<IViewResolver>();
                    Assert.Same(container.ResolveNamed<IView>("DistributionSystemsControl"), resolver.Resolve("DistributionSystemsControl"));
                    Assert.IsType<StartPageControl>(resolver.Resolve("NoSuchControl"));
                }
                finally
                {
                    SplashScreenManager.CloseForm();
                }
            }
        }

        /// <summary>
        /// No window is resolved here, only registrations are looked up, so this runs without a
        /// display.
        /// </summary>
        [Fact]
        public void EveryCommandOfTheProgramHasAHandlerAndIsRegisteredByItsName()
        {
            using (var container = Program.BuildContainer())
            {
                // Interfaces are skipped by the IsAbstract check, so an interface whose name ends
                // in "Command" is not required to have a handler.
                var commands = typeof(Program).Assembly.GetTypes()
                    .Where(t => t.Name.EndsWith("Command") && !t.IsAbstract && typeof(Welrotec.PatchPublisher.Controls.Core.Commands.ICommand).IsAssignableFrom(t)).ToList();
                // Guards the loop: if the filter matched no types, the foreach would pass without
                // checking anything.
                Assert.Contains(typeof(SaveCommand), commands);
                foreach (var command in commands)
                {
                    Assert.True(container.IsRegisteredWithName<Welrotec.PatchPublisher.Controls.Core.Commands.ICommand>(command.Name), command.Name);
                    // Closes ICommandHandler<> over the command's own type, so a SaveCommand needs
                    // an ICommandHandler<SaveCommand> registration.
                    var handler = typeof(Welrotec.PatchPublisher.Controls.Core.Commands.ICommandHandler<>).MakeGenericType(command);
                    Assert.True(container.IsRegistered(handler), command.Name + " has no handler");
                }
            }
        }
    }
}

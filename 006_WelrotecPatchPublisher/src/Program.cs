using System;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using Welrotec.PatchPublisher.Modules;

namespace Welrotec.PatchPublisher
{
    /// <summary>The desktop program's start: builds the container from the four modules and runs the main window.</summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Logging.Logging.Logger.LogException(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Logging.Logging.Logger.LogException(e.ExceptionObject as Exception);

            using (var container = BuildContainer())
            {
                Application.Run(container.Resolve<PatchPublisherTool>());
            }
        }

        /// <summary>The container of the program: commands, services, the main window and its views.</summary>
        public static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new CommandModule());
            builder.RegisterModule(new ServiceModule());
            builder.RegisterModule(new ViewsModule());
            builder.RegisterModule(new PackageViewModule());
            return builder.Build();
        }
    }
}

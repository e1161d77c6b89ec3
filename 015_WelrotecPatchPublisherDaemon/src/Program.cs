/*
 * Entry point of the daemon. With arguments it runs one command-line invocation and prints any
 * failure in colour. Without arguments it runs as a Windows service from its own folder. Before
 * either, it turns on TLS 1.2 and, when the WSUS API folder exists, hooks assembly resolution so
 * WSUS assemblies are loaded from that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using Welrotec.PatchPublisher.Daemon.CommandLine;
using Microsoft.Deployment.Compression;

namespace Welrotec.PatchPublisher.Daemon
{
    static class Program
    {
        private static string WsusPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Update Services", "Api");
        private static HashSet<string> _wsusAssemblies;

        static void Main(string[] args)
        {
            // The `|=` adds TLS 1.2 to whatever protocols are already enabled instead of replacing
            // them.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;

            // Setup WSUS DLL resolution paths on load in case the WSUS CLI is invoked.
            if (Directory.Exists(WsusPath))
            {
                // Preload a list of available assemblies for faster lookups
                _wsusAssemblies = new HashSet<string>(Directory.EnumerateFiles(WsusPath, "*.dll"));
                // The handler is attached only after `_wsusAssemblies` is filled, so it never runs
                // with a null set.
                AppDomain.CurrentDomain.AssemblyResolve += LoadWsusAssemblies;
            }

            if (args.Length > 0)
            {
                try
                {
                    var cli = new DaemonCli();
                    cli.Execute(Console.Out, args);
                }
                catch (Exception e)
                {
                    // Unwrapping runs in a fixed order: a reflection wrapper is removed first,
                    // then an `AggregateException` holding exactly one inner exception is replaced
                    // by that inner exception.
                    if (e is TargetInvocationException && e.InnerException != null)
                        e = e.InnerException;
                    if (e is AggregateException && ((AggregateException)e).InnerExceptions.Count == 1)
                        e = e.InnerException;
                    Console.ForegroundColor = ConsoleColor.Red;
                    // Parse errors show only their message; all other errors also print their type
                    // name in red.
                    if (!(e is CliParseException))
                        Console.WriteLine(e.GetType());
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine(e.Message);
                    Console.ResetColor();
                }
            }
            else
            {
                // Need to set the working directory if run as a service
                Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Run as background service
                ServiceBase.Run(new ServiceBase[] { new DaemonService() });
            }
        }

        /// <summary>
        /// Called by the runtime for each assembly it cannot find. The simple name plus ".dll" is
        /// joined to the WSUS folder and looked up in the preloaded set. Returning null tells the
        /// runtime this handler has no match.
        /// </summary>
        private static Assembly LoadWsusAssemblies(object sender, ResolveEventArgs args)
        {
            var filename = new AssemblyName(args.Name).Name + ".dll";
            var resolvedPath = Path.Combine(WsusPath, filename);

            // Bypass missing assemblies by using a HashSet test and only load from the WSUS folder
            if (_wsusAssemblies.Contains(resolvedPath))
            {
                DaemonLogger.Log.Trace($"Found WSUS assembly {filename} in {WsusPath}");

                try
                {
                    // A load failure is only traced; the method then returns null, so the runtime
                    // reports the assembly as not found.
                    return Assembly.LoadFile(resolvedPath);
                }
                catch (Exception e)
                {
                    DaemonLogger.Log.Trace($"Couldn't load {resolvedPath}: {e.Message}");
                }
            }

            return null;
        }
    }
}

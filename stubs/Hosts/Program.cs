// Stand-in hosts: the console program. Starts every host on 127.0.0.1 (one port per host), prints
// the addresses and runs until it is killed (Ctrl+C, SIGTERM).
//   mono Hosts.exe [--svm-port N] [--adminstudio-port N] [--bigfix-port N] [--workspaceone-port N] [--tanium-port N]
//                  [--configmgr-port N] [--intune-port N] [--https] [--data DIR] [--save DIR] [--verbose]
// --https: Workspace ONE and Tanium on https (give port 443 for the one the desktop program should reach).
// A port of 0 (the SVM default) picks a free one; a negative port leaves that host out.
using System;
using System.Threading;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new HostOptions();
            for (var i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException("Missing value after " + args[i]);
                switch (args[i])
                {
                    case "--svm-port": options.SvmPort = int.Parse(Next()); break;
                    case "--adminstudio-port": options.AdminStudioPort = int.Parse(Next()); break;
                    case "--bigfix-port": options.BigFixPort = int.Parse(Next()); break;
                    case "--workspaceone-port": options.WorkspaceOnePort = int.Parse(Next()); break;
                    case "--tanium-port": options.TaniumPort = int.Parse(Next()); break;
                    case "--configmgr-port": options.ConfigMgrPort = int.Parse(Next()); break;
                    case "--intune-port": options.IntunePort = int.Parse(Next()); break;
                    case "--data": options.DataDir = Next(); break;
                    case "--save": options.SaveDir = Next(); break;
                    case "--verbose": options.Verbose = true; break;
                    case "--https": options.Https = true; break;
                    case "-h":
                    case "--help":
                        Console.WriteLine("Hosts [--svm-port N] [--adminstudio-port N] [--bigfix-port N] [--workspaceone-port N] [--tanium-port N]\n" +
                            "      [--configmgr-port N] [--intune-port N] [--https] [--data DIR] [--save DIR] [--verbose]");
                        return 0;
                    default:
                        Console.Error.WriteLine("Unknown argument: " + args[i]);
                        return 2;
                }
            }

            using (var hosts = HostServer.Start(options))
            {
                foreach (var server in hosts.Servers)
                    Console.WriteLine($"{server.Name} {server.Prefix}");
                Console.Out.Flush();
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
            }
            return 0;
        }
    }
}

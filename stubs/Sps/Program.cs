// Stand-in for sps.exe, the outside tool that 015's daemon (DaemonWorkItem.BuildSpsFile) runs
// from its own folder to make an SPS package: sps.exe [--vbscript|--powershell] <stub> <output>
// <script> [<file> ...]. It writes <output>: the stub's bytes followed by a zip holding the
// script and the files under their own names (a self-extracting layout). stub.exe and psstub.exe
// beside it are copies of this program standing in for the script stubs, which run on the
// clients. Exit code 0 on success, 1 (message on stderr) otherwise.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Sps
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var paths = args.Where(a => a != "--vbscript" && a != "--powershell").ToArray();
                if (paths.Length < 3)
                    throw new ArgumentException("Usage: sps.exe [--vbscript|--powershell] <stub> <output> <script> [<file> ...]");
                using (var output = File.Create(paths[1]))
                {
                    using (var stub = File.OpenRead(paths[0]))
                        stub.CopyTo(output);
                    var payload = new MemoryStream();
                    using (var zip = new ZipArchive(payload, ZipArchiveMode.Create, true))
                        foreach (var file in paths.Skip(2))
                            zip.CreateEntryFromFile(file, Path.GetFileName(file));
                    payload.WriteTo(output);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("sps: " + ex.Message);
                return 1;
            }
        }
    }
}

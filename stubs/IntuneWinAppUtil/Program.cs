// Stand-in for IntuneWinAppUtil.exe, the outside packaging tool that 008 IntuneWinConverter runs
// (Converter.ConvertPackage). It takes the arguments 008 passes, -c <source folder> -s <setup file,
// relative to the source folder or a full path> -o <output folder> [-q], and writes
// <output>/<setup file name without extension>.intunewin: a zip holding
//   IntuneWinPackage/Contents/IntunePackage.intunewin  the source folder zipped, then encrypted
//                                                      (021's FileEncryptor)
//   IntuneWinPackage/Metadata/Detection.xml           names, sizes and the encryption info
// as the Intune plug-in (022) reads it. Exit code 0 on success, 1 (message on stderr) otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;
using IntuneMacPlugin.AzureStorage;

namespace IntuneWinAppUtil
{
    public static class Program
    {
        public const string ContentEntry = "IntuneWinPackage/Contents/IntunePackage.intunewin";
        public const string DetectionEntry = "IntuneWinPackage/Metadata/Detection.xml";

        public static int Main(string[] args)
        {
            try
            {
                var options = ParseArguments(args);
                var output = Package(options["-c"], options["-s"], options["-o"]);
                if (!options.ContainsKey("-q"))
                    Console.WriteLine("Done: " + output);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("IntuneWinAppUtil: " + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Only -c, -s, -o and -q are accepted, and anything else throws. The real tool also takes
        /// further options, such as -a for a catalog folder and -h for help.
        /// </summary>
        private static Dictionary<string, string> ParseArguments(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("-q", StringComparison.OrdinalIgnoreCase))
                    options["-q"] = "";
                else if ((args[i] == "-c" || args[i] == "-s" || args[i] == "-o") && i + 1 < args.Length)
                    options[args[i]] = args[++i];
                else
                    throw new ArgumentException("Unknown argument: " + args[i]);
            }
            // In this stub, a missing -c, -s or -o ends with exit code 1 and a message. The real
            // tool instead asks for the missing values on the console.
            foreach (var required in new[] { "-c", "-s", "-o" })
                if (!options.ContainsKey(required) || string.IsNullOrWhiteSpace(options[required]))
                    throw new ArgumentException("Missing argument " + required);
            return options;
        }

        /// <summary>Packages sourceFolder with its setup file; returns the .intunewin written.</summary>
        public static string Package(string sourceFolder, string setupFile, string outputFolder)
        {
            sourceFolder = Path.GetFullPath(sourceFolder);
            if (!Directory.Exists(sourceFolder))
                throw new DirectoryNotFoundException("Source folder not found: " + sourceFolder);
            var setupPath = Path.IsPathRooted(setupFile) ? setupFile : Path.Combine(sourceFolder, setupFile);
            if (!File.Exists(setupPath))
                throw new FileNotFoundException("Setup file not found: " + setupPath);
            var setupRelative = MakeRelative(sourceFolder, Path.GetFullPath(setupPath));
            outputFolder = Path.GetFullPath(outputFolder);
            Directory.CreateDirectory(outputFolder);

            var work = Path.Combine(Path.GetTempPath(), "intunewin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                // The content: every file of the source folder except the output folder inside it.
                var contentZip = Path.Combine(work, "content.zip");
                using (var zip = ZipFile.Open(contentZip, ZipArchiveMode.Create))
                {
                    foreach (var file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
                    {
                        var full = Path.GetFullPath(file);
                        if (full.StartsWith(outputFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                            continue;
                        zip.CreateEntryFromFile(full, MakeRelative(sourceFolder, full).Replace('\\', '/'));
                    }
                }

                var encrypted = Path.Combine(work, "IntunePackage.intunewin");
                var info = new FileEncryptor().EncryptFile(contentZip, encrypted);

                // No MsiInfo element is written here, even when the setup file is an .msi. The
                // real tool adds one, holding the product code and version read from the MSI.
                var detection = new XDocument(new XDeclaration("1.0", "utf-8", null),
                    new XElement("ApplicationInfo", new XAttribute("ToolVersion", "stand-in"),
                        new XElement("Name", Path.GetFileName(setupRelative)),
                        new XElement("UnencryptedContentSize", new FileInfo(contentZip).Length),
                        new XElement("FileName", "IntunePackage.intunewin"),
                        new XElement("SetupFile", setupRelative),
                        new XElement("EncryptionInfo",
                            new XElement("EncryptionKey", Convert.ToBase64String(info.EncryptionKey)),
                            new XElement("MacKey", Convert.ToBase64String(info.MacKey)),
                            new XElement("InitializationVector", Convert.ToBase64String(info.InitializationVector)),
                            new XElement("Mac", Convert.ToBase64String(info.Mac)),
                            new XElement("ProfileIdentifier", info.ProfileIdentifier),
                            new XElement("FileDigest", Convert.ToBase64String(info.FileDigest)),
                            new XElement("FileDigestAlgorithm", info.FileDigestAlgorithm))));

                var package = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(setupRelative) + ".intunewin");
                if (File.Exists(package))
                    File.Delete(package);
                using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(encrypted, ContentEntry, CompressionLevel.NoCompression);
                    using (var stream = zip.CreateEntry(DetectionEntry).Open())
                        detection.Save(stream);
                }
                return package;
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        private static string MakeRelative(string folder, string path)
        {
            var prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.Ordinal) ? path.Substring(prefix.Length) : Path.GetFileName(path);
        }
    }
}

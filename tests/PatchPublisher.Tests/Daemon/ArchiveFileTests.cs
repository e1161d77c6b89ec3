/*
 * Each test builds a small tree in a fresh temporary root: src/readme.txt and src/Setup/setup.msi.
 * It then reads an archive made from that tree through ArchiveFile, directly or through
 * ExeHelper.ExtractFiles and CompressedPackageHelper.ExtractArchive. The tests cover listing
 * entries by backslash path, looking entries up regardless of case, extracting selected items, all
 * items or only given extensions, rejecting a plain text file, and reading a cabinet, which needs
 * a 7z program on PATH.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Deployment.Compression.Cab;
using Welrotec.PatchPublisher._7zLib;
using Welrotec.PatchPublisher.Daemon.Utility;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The daemon's archive reader (SharpCompress, and the 7z program for what that cannot open)
    /// and the extraction helpers over it.
    /// </summary>
    public class ArchiveFileTests : IDisposable
    {
        /// <summary>
        /// The root has a unique name per instance and is removed whole, with the extracted output,
        /// in Dispose.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "daemon-archive-" + Guid.NewGuid().ToString("N"));

        public ArchiveFileTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "src", "Setup"));
            // The eight characters of "msi body" are the Size the listing test expects for this
            // entry.
            File.WriteAllText(Path.Combine(root, "src", "Setup", "setup.msi"), "msi body");
            File.WriteAllText(Path.Combine(root, "src", "readme.txt"), "read me");
        }

        public void Dispose() => Directory.Delete(root, true);

        private string Zip()
        {
            var zip = Path.Combine(root, "package.zip");
            // CreateFromDirectory stores the contents of src without src itself, so the entries
            // are readme.txt and Setup/setup.msi; it throws if the zip already exists, which is
            // why later steps reuse the path instead of calling Zip again.
            ZipFile.CreateFromDirectory(Path.Combine(root, "src"), zip);
            return zip;
        }

        [Fact]
        public void ZipEntriesAreListedByBackslashPathAndExtracted()
        {
            var extracted = Path.Combine(root, "out");
            var seen = 0;
            // The callback counts the items actually extracted.
            using (var archive = new ArchiveFile(Zip(), (name, status) => seen++))
            {
                Assert.True(archive.IsValid);
                // Directory entries are left out, and file names come back with backslashes
                // whatever separator the zip stored.
                Assert.Equal(new[] { "readme.txt", @"Setup\setup.msi" }, archive.Items.Values.Where(e => !e.IsDirectory).Select(e => e.FileName).OrderBy(n => n));
                // The lookup ignores case: "setup\SETUP.msi" finds the Setup\setup.msi entry.
                Assert.Equal(8, archive.Items[@"setup\SETUP.msi"].Size);

                // Only the listed item is extracted, and its folder is kept under the target.
                archive.ExtractItems(new[] { @"Setup\setup.msi" }, extracted);
            }

            // One extracted item means exactly one callback call, and readme.txt must not appear.
            Assert.Equal(1, seen);
            Assert.Equal("msi body", File.ReadAllText(Path.Combine(extracted, "Setup", "setup.msi")));
            Assert.False(File.Exists(Path.Combine(extracted, "readme.txt")));
        }

        [Fact]
        public void ExtractFilesTakesTheWholeArchiveOrTheListedExtensions()
        {
            var all = Path.Combine(root, "all");
            // Without an extension list, ExtractFiles unpacks everything and returns true.
            Assert.True(ExeHelper.ExtractFiles(Zip(), all));
            Assert.True(File.Exists(Path.Combine(all, "readme.txt")));

            var msiOnly = Path.Combine(root, "msi");
            Assert.True(ExeHelper.ExtractFiles(Path.Combine(root, "package.zip"), msiOnly, new System.Collections.Generic.List<string> { ".msi" }));
            // With ".msi" given, only the MSI is written, still inside its Setup folder.
            Assert.Equal(new[] { Path.Combine(msiOnly, "Setup", "setup.msi") }, Directory.GetFiles(msiOnly, "*", SearchOption.AllDirectories));

            // ExtractArchive returns the path of the extracted MSI.
            Assert.Equal(Path.Combine(root, "helper", "Setup", "setup.msi"),
                CompressedPackageHelper.ExtractArchive(Path.Combine(root, "package.zip"), Path.Combine(root, "helper")));
        }

        [Fact]
        public void SomethingThatIsNoArchiveIsNotValid()
        {
            var text = Path.Combine(root, "src", "readme.txt");
            using (var archive = new ArchiveFile(text))
            {
                // The 7z program (when there is one) does not take a plain text file either.
                Assert.False(archive.IsValid);
                // An unreadable file gives an empty item list, not an exception.
                Assert.Empty(archive.Items);
            }
            // ExtractFiles reports the same case by returning false.
            Assert.False(ExeHelper.ExtractFiles(text, Path.Combine(root, "none"), null));
        }

        [Fact]
        public void ACabinetIsReadThroughThe7zProgram()
        {
            // Every PATH directory is searched for 7z, 7zz or 7za; if none exists, the test
            // returns early and passes without checking anything.
            if (!new[] { "7z", "7zz", "7za" }.Any(p => (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).Any(d => File.Exists(Path.Combine(d, p)))))
                return; // Debian's 7zip package is not installed here.

            var cab = Path.Combine(root, "files.cab");
            // Only readme.txt is packed into the cabinet, so exactly one item is expected back.
            new CabInfo(cab).PackFiles(Path.Combine(root, "src"), new[] { "readme.txt" }, null, Microsoft.Deployment.Compression.CompressionLevel.Normal, null);

            using (var archive = new ArchiveFile(cab))
            {
                Assert.True(archive.IsValid);
                Assert.Equal("readme.txt", archive.Items.Values.Single().FileName);
                archive.ExtractAll(Path.Combine(root, "cab"));
            }
            Assert.Equal("read me", File.ReadAllText(Path.Combine(root, "cab", "readme.txt")));
        }
    }
}

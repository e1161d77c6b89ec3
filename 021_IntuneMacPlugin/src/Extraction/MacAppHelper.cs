/*
 * Unpacks macOS installer archives and finds the files that describe their contents.
 * ExtractArchive unpacks a whole package into a directory. The two Try methods then look there for
 * a Distribution or PackageInfo mapping file. When neither exists, GetPayloadFiles lists the
 * extracted payload archives and GetRootAppPlists opens them for app bundle plists and icons.
 * GetPlistPackageInformation reads the bundle ID and version from those plists. GetExtractedFiles
 * is the recursive directory walk behind GetPayloadFiles.
 */
using Welrotec.PatchPublisher._7zLib;
using IntuneMacPlugin.Extensions;
using IntuneMacPlugin.Lob.MacOS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IntuneMacPlugin.Extraction
{
    public class MacAppHelper
    {
        const string labelPList = "PLIST";
        const string labelPayload = "Payload";
        const string labelExtnPlist = ".plist";
        const string labelExtnIcns = ".icns";

        public bool ExtractArchive(string file, string targetDirectory)
        {
            using (var archive = new ArchiveFile(file))
            {
                if (archive.IsValid == true)
                {
                    archive.ExtractAll(targetDirectory);
                }
                else
                    throw new Exception(string.Format("\t Invalid archive file {0}. Hence failing the Import.", file));
            }
            // An invalid archive throws instead of returning, so this method never returns false.
            return true;
        }

        public bool TryGetDistributionFile(string targetDirectory, out string file)
        {
            // Only the top level is searched for Distribution, while PackageInfo may sit in any
            // subdirectory.
            string[] distributionFiles = Directory.GetFiles(targetDirectory, "Distribution", SearchOption.TopDirectoryOnly);
            file = distributionFiles?.FirstOrDefault();
            return distributionFiles != null && distributionFiles.Count() > 0;
        }
        public bool TryGetPackageInfoFile(string targetDirectory, out string file)
        {
            string[] packageInfoFiles = Directory.GetFiles(targetDirectory, "PackageInfo", SearchOption.AllDirectories);
            file = packageInfoFiles?.FirstOrDefault();
            return packageInfoFiles != null && packageInfoFiles.Count() > 0;
        }

        public List<string> GetPayloadFiles(string path)
        {
            // "payload" is matched case-insensitively anywhere in the full path, so a directory
            // named Payload pulls in every file beneath it.
            return GetExtractedFiles(path, "*.*").FindAll(x => x.ToLower().Contains(labelPayload.ToLower()));
        }
      
        public IEnumerable<string> GetRootAppPlists(string file, string targetDirectory)
        {
            // Both stay empty unless a payload entry is found, and the length of payloadEntryName
            // later decides whether to recurse.
            string payloadEntryName = string.Empty, payloadFileToExtract = string.Empty;
            using (ArchiveFile archive = new ArchiveFile(file))
            {
                // The match is case-sensitive and uses the entry name without its extension, so
                // Payload and Payload.cpio both count as a nested payload.
                IEnumerable<KeyValuePair<string, ArchiveEntry>> payloadEntries = archive.Items.Where(x => Path.GetFileNameWithoutExtension(x.Key).Contains(labelPayload));
                
                if (payloadEntries != null && payloadEntries.Count() > 0)
                {
                    KeyValuePair<string, ArchiveEntry> entry = payloadEntries.First();
                    payloadEntryName = entry.Value.FileName;
                }
                // This is to handle the scenario where there is only one concatenated PList in the BOM file
                if (archive.Items.Count() == 1 && !string.IsNullOrEmpty(payloadEntryName))
                {
                    // The single entry is unpacked into targetDirectory\PLIST\1, and that folder
                    // becomes the target of the recursive call below.
                    payloadFileToExtract = Path.Combine(targetDirectory, labelPList, "1");
                    archive.ExtractAll(payloadFileToExtract);
                }
                else
                {
                    // Keeps .plist files inside an .app bundle's Contents folder but not under
                    // Frameworks, Resources or Plugins; the match relies on backslash separators
                    // in the entry keys.
                    var plistFiles = archive.Items.Keys.Where(x => x.Contains(".app\\") && x.Contains("\\Contents") && Path.GetExtension(x) == labelExtnPlist && !x.ContainsAny(new string[] { "\\Frameworks", "\\Resources", "\\Plugins" }, true));
                    archive.ExtractItems(plistFiles, targetDirectory);

                    
                    // Every .icns file in the archive is extracted, not only the icons of the
                    // matched bundles.
                    var iconFiles = archive.Items.Where(icns => Path.GetExtension(icns.Key) == labelExtnIcns).Select(icns => icns.Value.FileName);
                    archive.ExtractItems(iconFiles, targetDirectory);

                    // Shortest paths come first, so X.app\Contents\Info.plist precedes a plist in
                    // a bundle nested deeper inside X.app.
                    return plistFiles.OrderBy(element => element.Length).Select(element => Path.Combine(targetDirectory, element));
                }
            }

            // Recursion happens only in the single-entry case: the unpacked payload, found under
            // its entry name, is searched in turn, with the PLIST\1 folder as its target.
            if (payloadEntryName.Length > 0)
                return GetRootAppPlists(Path.Combine(payloadFileToExtract, payloadEntryName), payloadFileToExtract);

            return null;
        }
        /// <summary>
        /// The first valid plist with a bundle identifier wins, so the shortest-path root
        /// leads.
        /// </summary>
        public PackageDetails GetPlistPackageInformation(IEnumerable<string> files)
        {
            PList plist = new PList();
            string bundleId = string.Empty, cfBundleShortVersion = string.Empty;

            foreach (string plistFile in files)
                {
                plist.ResetToPlist(plistFile);
                // Plists whose CFBundleIdentifier is missing or empty are passed over.
                if (plist.ValidatePlist(new string[] { "CFBundleIdentifier" }))
                {
                    if (!string.IsNullOrEmpty(plist.GetValueByKey("CFBundleIdentifier")))
                        bundleId = plist.GetValueByKey("CFBundleIdentifier");
                    // The version always comes from the same plist that supplies the ID, and it
                    // stays empty if that plist has none.
                    if (!string.IsNullOrEmpty(plist.GetValueByKey("CFBundleShortVersionString")))
                        cfBundleShortVersion = plist.GetValueByKey("CFBundleShortVersionString");
                    if (!string.IsNullOrEmpty(bundleId))
                        break;
                }
            }


            // With no qualifying plist, both fields are empty strings rather than null, and
            // ChildApps is always empty here.
            return new PackageDetails { BundleId = bundleId, CFBundleShortVersion = cfBundleShortVersion };
        }
        public List<string> GetExtractedFiles(string path, string wildcard = "*.*")
        {
            List<string> lstFiles = new List<string>();
            try
            {
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // Any wildcard other than "*.*" is compared exactly with Path.GetExtension, so
                    // pass ".plist", not "*.plist"; the comparison is case-sensitive.
                    if (wildcard == "*.*")
                    {
                        lstFiles.Add(file);
                        continue;
                    }

                    if (Path.GetExtension(file) == wildcard)
                    {
                        lstFiles.Add(file);
                    }
                }
                string[] directories = Directory.GetDirectories(path);
                foreach (string directory in directories)
                {
                    // Depth-first: each directory's own files come before the files of its
                    // subdirectories.
                    lstFiles.AddRange(GetExtractedFiles(directory, wildcard));
                }
            }
            catch
            {

            }
            // An I/O error ends only the listing of the directory where it happened; the parent
            // call keeps what it had gathered and goes on to its remaining subdirectories.
            return lstFiles;
        }
    }
}

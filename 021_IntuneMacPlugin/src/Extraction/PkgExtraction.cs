/*
 * Reads a macOS installer package's bundle ID, version and child apps into one PackageDetails.
 * GetExtractedInformation unpacks the file into a temporary directory and uses the first source it
 * finds, in this order: a top-level Distribution file, a PackageInfo file, then plists inside
 * payload archives, through MacAppHelper. The Distribution and PackageInfo readers fill the shared
 * packageDetails field. That field is built once per instance, so a second call on the same object
 * adds to the earlier results.
 */
using IntuneMacPlugin.Extraction;
using IntuneMacPlugin.Lob.MacOS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Graph;

namespace IntuneMacPlugin.Extraction
{
    class PkgExtraction
    {
        /// <summary>
        /// Filled in place by the readers: a null BundleId means no ID has been found yet, and the
        /// first ID found is kept.
        /// </summary>
        readonly PackageDetails packageDetails = null;
        MacAppHelper _appHelper = null;

        public PkgExtraction()
        {
            packageDetails = new PackageDetails();
            _appHelper = new MacAppHelper();
        }
        public PackageDetails GetExtractedInformation(string file)
        {
            // Each call gets a fresh temporary directory to hold the unpacked archive.
            PPTempDirectory targetDirectory = new PPTempDirectory();
            //To extract the archive
            if (_appHelper.ExtractArchive(file, targetDirectory))
            {
                //Read the distribution file if found
                if (_appHelper.TryGetDistributionFile(targetDirectory, out string distFile))
                    ReadDistributionFile(distFile);
                //Read the PackageInfo file
                else if (_appHelper.TryGetPackageInfoFile(targetDirectory, out string packageInfoFile))
                    ReadPackageInfoFile(packageInfoFile);
                else
                {
                    //If not mapping file is available - discover with Plist

                    List<string> plistFiles = new List<string>();
                    // The first plists found here are read for the package details.
                    foreach (string payLoadFile in _appHelper.GetPayloadFiles(targetDirectory))
                    {
                        // Stops at the first payload that yields plists; later payloads are not
                        // inspected.
                        plistFiles = _appHelper.GetRootAppPlists(payLoadFile, targetDirectory).ToList();
                        if (plistFiles != null && plistFiles.Count > 0)
                            break;
                    }
                    if (plistFiles != null && plistFiles.Count > 0)
                        return _appHelper.GetPlistPackageInformation(plistFiles) ?? packageDetails;
                }
            }
            // Returns the shared field as filled by whichever mapping-file reader ran, or still
            // empty if none ran.
            return packageDetails;
        }
        public void ReadDistributionFile(string distFile)
        {
            XDocument doc = XDocument.Load(distFile);
            // When a locator search exists, the bundle ID comes from it first, and the pkg-ref
            // paths below run only if the search finds no ID.
            var search = doc.Root.Elements("locator").Elements("search").FirstOrDefault();
            if (search != null)
            {
                foreach (var s in search.Elements())
                {
                    // The first search child that has a CFBundleIdentifier attribute wins;
                    // children without it write null, which keeps the loop going.
                    packageDetails.BundleId = s.Attribute("CFBundleIdentifier")?.Value;
                    if (packageDetails.BundleId != null)
                        break;
                }
            }

            if (search == null || packageDetails.BundleId == null)
            {
                // These are the bundle-version elements under each pkg-ref; their child elements
                // carry the id and CFBundleShortVersionString attributes.
                var pkgRefs = doc.Root.Elements("pkg-ref")?.Elements("bundle-version");
                // If any bundle-version has children, only those children are read; otherwise the
                // attributes on the pkg-ref elements themselves are used.
                if (pkgRefs != null && pkgRefs.Elements().Count() > 0)
                {
                    foreach (var pkgRef in pkgRefs.Elements())
                    {
                        String CFBundleShortVersionString = pkgRef.Attribute("CFBundleShortVersionString")?.Value;
                        String bundleId = pkgRef.Attribute("id")?.Value;
                        // Entries that lack either attribute are skipped entirely.
                        if (CFBundleShortVersionString != null && bundleId != null)
                        {
                            // The first complete entry also becomes the package's main ID and
                            // version, unless the locator search already supplied an ID.
                            if (packageDetails.BundleId == null)
                            {
                                packageDetails.CFBundleShortVersion = CFBundleShortVersionString;
                                packageDetails.BundleId = bundleId;
                            }
                            // Each child app gets VersionNumber "0.0", and its short version
                            // string goes into BuildNumber.
                            MacOSLobChildApp child = new MacOSLobChildApp
                            {
                                BuildNumber = CFBundleShortVersionString,
                                BundleId = bundleId,
                                VersionNumber = "0.0"
                            };
                            packageDetails.ChildApps.Add(child);
                        }

                    }

                }
                else
                {
                    var pkgRefElements = doc.Root.Elements("pkg-ref");
                    if (pkgRefElements != null)
                    {
                        foreach (var pkgRef in pkgRefElements)
                        {
                            String CFBundleShortVersionString = pkgRef.Attribute("version")?.Value;
                            // The ID comes from id, else from packageIdentifier, else it is an
                            // empty string; unlike the branch above, no entry is skipped, even one
                            // with no ID or version.
                            String bundleId = pkgRef.Attribute("id")?.Value != null ? pkgRef.Attribute("id")?.Value : pkgRef.Attribute("packageIdentifier")?.Value != null ? pkgRef.Attribute("packageIdentifier")?.Value : string.Empty;
                            // Cuts at the last ".pkg" unless that is at the very start:
                            // "com.example.app.pkg" becomes "com.example.app", and "a.pkg.x"
                            // becomes "a".
                            bundleId = bundleId.LastIndexOf(".pkg") > 0 ? bundleId.Substring(0, bundleId.LastIndexOf(".pkg")) : bundleId;
                            if (packageDetails.BundleId == null)
                            {
                                packageDetails.CFBundleShortVersion = CFBundleShortVersionString;
                                packageDetails.BundleId = bundleId;
                            }
                            packageDetails.ChildApps.Add(new MacOSLobChildApp
                            {
                                BuildNumber = CFBundleShortVersionString,
                                BundleId = bundleId,
                                VersionNumber = "0.0"
                            });
                        }
                    }
                }
            }
        }

        private void ReadPackageInfoFile(string packageInfoFile)
        {
            var xdoc = XDocument.Load(packageInfoFile);
            // pkg-info must be the root element, or nothing is recorded.
            var pkgInfoRef = xdoc.Element("pkg-info");
            var bundleRefs = pkgInfoRef?.Elements("bundle");
            // With no bundle children, the root's identifier and version describe a single app; a
            // missing identifier ends the read with nothing recorded.
            if (pkgInfoRef != null && bundleRefs.Count() == 0)
            {
                string CFBundleShortVersionString = pkgInfoRef.Attribute("version")?.Value;
                string bundleId = pkgInfoRef.Attribute("identifier")?.Value;
                if (bundleId == null)
                    return;
                if (packageDetails.BundleId == null)
                {
                    packageDetails.CFBundleShortVersion = CFBundleShortVersionString;
                    packageDetails.BundleId = bundleId;
                }

                packageDetails.ChildApps.Add(new MacOSLobChildApp
                {
                    BuildNumber = CFBundleShortVersionString,
                    BundleId = bundleId,
                    VersionNumber = "0.0"
                });
            }
            else if (bundleRefs != null && bundleRefs.Count() > 0)
            {
                // Each bundle with both an id and a CFBundleShortVersionString is recorded as a
                // child, and the first of them also fills the main fields if no ID is set yet.
                foreach (var bundleRef in bundleRefs)
                {
                    string CFBundleShortVersionString = bundleRef.Attribute("CFBundleShortVersionString")?.Value;
                    string bundleId = bundleRef.Attribute("id")?.Value;
                    if (CFBundleShortVersionString != null && bundleId != null)
                    {
                        if (packageDetails.BundleId == null)
                        {
                            packageDetails.CFBundleShortVersion = CFBundleShortVersionString;
                            packageDetails.BundleId = bundleId;
                        }

                        packageDetails.ChildApps.Add(new MacOSLobChildApp
                        {
                            BuildNumber = CFBundleShortVersionString,
                            BundleId = bundleId,
                            VersionNumber = "0.0"
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same payload plist discovery as the fallback in GetExtractedInformation;
        /// dataSet stays null when no plists are found.
        /// </summary>
        private void GetPListBundleId(PPTempDirectory targetDirectory, out PackageDetails dataSet)
        {
            List<string> plistFiles = new List<string>();
            dataSet = null;

            foreach (string payLoadFile in _appHelper.GetPayloadFiles(targetDirectory))
            {
                plistFiles = _appHelper.GetRootAppPlists(payLoadFile, targetDirectory).ToList();
                if (plistFiles != null && plistFiles.Count > 0)
                    break;
            }

            if (plistFiles.Count == 0)
                return;

            dataSet = _appHelper.GetPlistPackageInformation(plistFiles);
        }
    }
}

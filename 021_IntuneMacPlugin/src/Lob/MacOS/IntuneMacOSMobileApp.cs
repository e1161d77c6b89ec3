/*
 * Describes a macOS line-of-business app to publish, adding bundle, version, child-app, hash and
 * targeting data to IntuneMacMobileApp. ToCreate copies part of this data into the Graph
 * MacOSLobApp used for the create request.
 */
using IntuneMacPlugin.Models;
using Microsoft.Graph;
using System.Collections.Generic;
using System.IO;

namespace IntuneMacPlugin.Lob.MacOS
{
    public class IntuneMacOSMobileApp : IntuneMacMobileApp
    {
        public int Vpm_Id { get; set; }

        public string BuildNumber { get; set; }

        public string BundleId { get; set; }

        public string PrimaryBundleId { get; set; }

        public string PrimaryBundleVersion { get; set; }

        public string oDataType { get; set; }

        public List<MacOSLobChildApp> ChildApps { get; set; }

        public List<MacOSLobChildApp> IncludedApps { get; set; }

        public bool IgnoreVersionDetection { get; set; }

        public bool InstallAsManaged { get; set; }

        public List<string> Categories { get; set; }

        public List<string> RoleScopeTagIds { get; set; }

        public List<string> Md5Hash { get; set; }

        public int Md5HashChunkSize { get; set; }

        public MacOSMinimumOperatingSystem MinimumSupportedOperatingSystem { get; set; }

        public string VersionNumber { get; set; }

        /// <summary>
        /// Copies the OData type, display name, description, publisher, bundle ID, minimum OS,
        /// build number and child apps; IncludedApps, Md5Hash, Categories, VersionNumber and the
        /// rest are not carried over.
        /// </summary>
        public MacOSLobApp ToCreate()
        {
            MacOSLobApp result = new MacOSLobApp();
            result.ODataType = oDataType;
            result.DisplayName = DisplayName;
            result.Description = Description;
            result.Publisher = Publisher;
            result.BundleId = BundleId;
            result.MinimumSupportedOperatingSystem = MinimumSupportedOperatingSystem;
            result.BuildNumber = BuildNumber;
            result.ChildApps = ChildApps;
            // Only the last path segment is sent, so C:\pkgs\App.pkg gives App.pkg.
            result.FileName = Path.GetFileName(SourceFile);
            return result;
        }


    }
}

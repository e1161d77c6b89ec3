/*
 * Carries an installer's main bundle ID, short version and child apps; the constructor starts
 * ChildApps as an empty list, so readers can add to it directly.
 */
using Microsoft.Graph;
using System.Collections.Generic;

namespace IntuneMacPlugin.Lob.MacOS
{
    public class PackageDetails
    {

        public List<MacOSLobChildApp> ChildApps { get; set; }
        public string Vpm_Id { get; set; }
        public string BundleId { get; set; }

        public string CFBundleShortVersion { get; set; }

        public PackageDetails()
        {
            ChildApps = new List<MacOSLobChildApp>();
        }
    }
}

/*
 * Carries a package's inputs to CreateApplication: the manifest, the source path, the callback
 * that builds the update for a content version, and the group ids to assign.
 */
using System.Collections.Generic;
using IntuneMacPlugin.Lob.MacOS.Extractor;

namespace IntuneMacPlugin.Lob
{
    public class LobCreateAppContext
    {
        public byte[] AppContentManifest { get; set; }
        public IntuneMacPackage IntuneMacPackageInfo { get; set; }
        public string SourceFile { get; set; }
        public CreateAppCallBack CreateAppFunc { get; set; }
        public List<string> GroupObjectIds { get; set; }
    }
}

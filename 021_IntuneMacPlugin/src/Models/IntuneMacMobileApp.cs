/*
 * Holds the descriptive fields, source file, file name and assignment group ids of a Mac app to
 * publish. The class is abstract, so only derived types are built.
 */
using System.Collections.Generic;
using IntuneMacPlugin.Lob.MacOS;

namespace IntuneMacPlugin.Models
{
    public abstract class IntuneMacMobileApp
    {
        public string Publisher { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public bool? IsFeatured { get; set; }
        public string Developer { get; set; }
        public string Owner { get; set; }
        public string Notes { get; set; }
        public string SourceFile { get; set; }
        public string InformationUrl { get; set; }
        public string PrivacyInformationUrl { get; set; }
        public string FileName { get; set; }
        public List<string> GroupObjectIds { get; set; }
    }
}

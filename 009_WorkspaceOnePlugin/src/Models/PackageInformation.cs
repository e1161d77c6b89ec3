using Newtonsoft.Json;

namespace WorkspaceOnePlugin.Models
{
    /// <summary>
    /// This class holds properties from Package.Json file
    /// </summary>
    public class PackageInformation
    {
        /// <summary>
        /// Package file path in staging folder
        /// </summary>
        [JsonProperty("PackagePath")]
        public string PackagePath { get; set; }
        /// <summary>
        /// Transforms file path
        /// </summary>
        [JsonProperty("Transforms")]
        public string Transforms { get; set; }
    }
}

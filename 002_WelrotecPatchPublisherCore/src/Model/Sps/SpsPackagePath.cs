using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    /// <summary>
    /// A path that tells whether a package's product is installed: a file path, relative to the
    /// listed CSIDL folders when there are any, or read from a registry value.
    /// </summary>
    public class SpsPackagePath
    {
        public SpsPackagePath()
        {
        }

        public SpsPackagePath(string pathData, IEnumerable<int> pathCsidls)
        {
            PathData = pathData;
            PathCsidls = new List<int>(pathCsidls);
        }

        [JsonProperty("path_data")]
        public string PathData { get; set; }

        [JsonProperty("csidls")]
        public List<int> PathCsidls { get; set; }

        [JsonProperty("registry")]
        public RegistryValue Registry { get; set; }
    }
}

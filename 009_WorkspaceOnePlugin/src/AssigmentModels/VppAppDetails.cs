/*
 * Wraps license usage strings serialized under the JSON key license_usage.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace WorkspaceOnePlugin.AssigmentModels
{
    public class VppAppDetails
    {
        public VppAppDetails()
        {
            // A fresh instance starts with an empty list, not null.
            LicenseUsage = new List<string>();
        }

        [JsonProperty("license_usage")]
        public List<string> LicenseUsage { get; set; }
    }
}

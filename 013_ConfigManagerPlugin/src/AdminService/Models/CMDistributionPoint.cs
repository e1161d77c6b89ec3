using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents an SCCM Distribution Point (SMS_DistributionPointInfo) returned by the AdminService API
    /// </summary>
    public class CMDistributionPoint
    {
        /// <summary>
        /// The NAL path to the distribution point
        /// </summary>
        [JsonProperty("NALPath")]
        public string NALPath { get; set; }
        
        /// <summary>
        /// The site code for the distribution point
        /// </summary>
        [JsonProperty("SiteCode")]
        public string SiteCode { get; set; }
        
        /// <summary>
        /// Name of the distribution point
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }
        
        /// <summary>
        /// Description of the distribution point
        /// </summary>
        [JsonProperty("Description")]
        public string Description { get; set; }
        
        /// <summary>
        /// Display name derived from the NAL path
        /// </summary>
        [JsonIgnore]
        public string DisplayName
        {
            // Falls back to Name, then "Unknown", so the getter never returns null.
            get
            {
                if (string.IsNullOrEmpty(NALPath))
                    return Name ?? "Unknown";
                
                // The first backslash-separated part that is neither blank nor a "Display=" or
                // "MSWNET" token wins, e.g. segments "MSWNET:", "SITE", "dp01" give "SITE".
                var paths = NALPath.Split('\\');
                foreach (string pathPart in paths)
                {
                    if (string.IsNullOrWhiteSpace(pathPart))
                        continue;
                        
                    // Return the first valid path part that is not a URL parameter or system identifier
                    if (!pathPart.Contains("Display=") && !pathPart.Contains("MSWNET"))
                    {
                        // Split already removed every backslash, so the trim changes nothing.
                        return pathPart.Trim('\\');
                    }
                }
                
                // Reached only when every part is blank or holds one of the skipped tokens.
                return Name ?? "Unknown";
            }
        }
    }
}

using Newtonsoft.Json;
using System;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents the SMS_Content model exposed by SCCM AdminService
    /// </summary>
    public class CMContent
    {
        /// <summary>
        /// ID of the package this content is for
        /// </summary>
        [JsonProperty("PackageID")]
        public string PackageID { get; set; }

        /// <summary>
        /// Unique ID of the content
        /// </summary>
        [JsonProperty("ObjectID")]
        public string ObjectID { get; set; }

        /// <summary>
        /// Content ID in the format PackageID.Version or ApplicationName_GUID
        /// </summary>
        [JsonProperty("ContentId")]
        public string ContentId { get; set; }

        /// <summary>
        /// Path on the distribution point
        /// </summary>
        [JsonProperty("Location")]
        public string Location { get; set; }

        /// <summary>
        /// Version of the content
        /// </summary>
        [JsonProperty("ContentVersion")]
        public int ContentVersion { get; set; }
    }
}

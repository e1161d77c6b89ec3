using Newtonsoft.Json;

namespace WorkspaceOnePlugin.Models
{
    /// <summary>
    /// Property value from Package.Json file to create application in WorkspaceOne
    /// Cannot be changed
    /// </summary>
    internal class WorkSpaceOneMandatoryProperties
    {
        /// <summary>
        /// This is identifier for group the application with the same name
        /// </summary>
        [JsonProperty("ApplicationUniqueID")]
        public string ApplicationUniqueId { get; set; }
        /// <summary>
        /// All of these string properties are required by HasValidData.
        /// </summary>
        [JsonProperty("ImportSource")]
        public string ImportSource { get; set; }
        [JsonProperty("DeviceType")]
        public string DeviceType { get; set; }
        /// <summary>
        /// Any empty value among these fails validation, and the error names each one.
        /// </summary>
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }
        [JsonProperty("BuildVersion")]
        public string BuildVersion { get; set; }
        [JsonProperty("PushMode")]
        public string PushMode { get; set; }
        [JsonProperty("SupportedProcessorArchitecture")]
        public string SupportedProcessorArchitecture { get; set; }
    }
}

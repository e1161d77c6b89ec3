using Newtonsoft.Json;

namespace WorkspaceOnePlugin.Models
{
    /// <summary>
    /// Property value from Package.Json file to specify device model
    /// </summary>
    internal class DeviceModel
    {
        /// <summary>
        /// Must be non-empty for the first model to pass validation.
        /// </summary>
        [JsonProperty("ModelId")]
        internal string ModelId { set; get; }

        [JsonProperty("ModelName")]
        internal string ModelName { set; get; }
    }
}

/*
 * Binds the Model array of the SupportedModels JSON node. The private constructor starts Model as
 * an empty list, so a missing array leaves it empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WorkspaceOnePlugin.Models
{
    /// <summary>
    /// Property value from Package.Json file
    /// </summary>
    internal class SupportedModels
    {
        private SupportedModels()
        {
            Model = new List<DeviceModel>();
        }
        
        [JsonProperty("Model")]
        internal List<DeviceModel> Model { set; get; }
    }
}

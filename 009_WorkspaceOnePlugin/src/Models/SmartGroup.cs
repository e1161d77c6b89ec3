/*
 * Smart group model bound to the lowercase JSON keys name and smartGroupUuid.
 */
using Newtonsoft.Json;


namespace WorkspaceOnePlugin.Models
{
    public class SmartGroup
    {
        [JsonProperty("name")]
        public string SmartGroupName;

        [JsonProperty("smartGroupUuid")]
        public string SmartGroupUuid;
    }
} ;

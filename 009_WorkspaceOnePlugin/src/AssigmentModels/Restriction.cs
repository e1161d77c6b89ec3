/*
 * Carries an app's restriction flags, mapped to snake_case JSON keys by Newtonsoft.Json
 * attributes.
 */
using Newtonsoft.Json;

namespace WorkspaceOnePlugin.AssigmentModels
{
    public class Restriction
    {
        /// <summary>
        /// Defaults to false while every other flag defaults to true, so a fresh instance allows
        /// removal.
        /// </summary>
        [JsonProperty("prevent_removal")]
        public bool PreventRemoval { get; set; } = false;

        [JsonProperty("remove_on_unenroll")]
        public bool RemoveOnUnenroll { get; set; } = true;

        [JsonProperty("prevent_application_backup")]
        public bool PreventApplicationBackup { get; set; } = true;

        [JsonProperty("make_app_mdm_managed")]
        public bool MakeAppMdmManaged { get; set; } = true;

        [JsonProperty("managed_access")]
        public bool ManagedAccess { get; set; } = true;
    }
}

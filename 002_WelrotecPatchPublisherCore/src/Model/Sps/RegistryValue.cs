/*
 * A registry key and value pair, with an optional flag for the 64-bit view.
 */
using Newtonsoft.Json;
using System;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    [JsonObject]
    public struct RegistryValue
    {
        [JsonProperty("key")]
        public string Key;

        [JsonProperty("value")]
        public string Value;

        /// <summary>
        /// This is nullable, so the 64-bit choice can be left unset (null) rather than forced to
        /// false.
        /// </summary>
        [JsonProperty("key64")] 
        public Nullable<bool> Key64;
    }
}

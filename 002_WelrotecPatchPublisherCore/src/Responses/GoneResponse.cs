/*
 * Response body carrying an error message and the minimum version it requires.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;


namespace Welrotec.PatchPublisher.Core.Responses
{
    public struct GoneResponse
    {
        [JsonProperty("error")]
        public string Error;

        /// <summary>
        /// VersionConverter turns a string such as "2.1.0" into a System.Version.
        /// </summary>
        [JsonConverter(typeof(VersionConverter))]
        [JsonProperty("requires_version")]
        public Version RequiresVersion;
    }
}

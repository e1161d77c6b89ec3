/*
 * Describes one installer language option read from or written to JSON, where null properties are
 * left out on output and Checked holds selection state that is never serialized.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
   public class PatchLanguage
    {
        [JsonProperty("language",NullValueHandling = NullValueHandling.Ignore)]
        public string LanguageName { get; set; }

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
       public string Url { get; set; }

        [JsonProperty("sha1", NullValueHandling = NullValueHandling.Ignore)]
        public string Sha1 { get; set; }

        [JsonProperty("silent_install_parameters",NullValueHandling = NullValueHandling.Ignore)]
        public string SilentInstallParameters { get; set; }

        [JsonIgnore]
        public bool Checked { get; set; }


        /// <summary>
        /// Any display that calls ToString shows the language name, or null when it is unset.
        /// </summary>
        public override string ToString()
        {
            return LanguageName;
        }

    }
}

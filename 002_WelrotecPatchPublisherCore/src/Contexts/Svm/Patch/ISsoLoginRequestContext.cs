/*
 * Holds the username sent for SSO login.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public interface ISSOLoginRequestContext
    {
        /// <summary>
        /// With this attribute applied, a null username is left out of the JSON rather than written
        /// as null.
        /// </summary>
        [JsonProperty("sso_username", NullValueHandling = NullValueHandling.Ignore)]
        string Sso_Username { get; set; }
    }
}

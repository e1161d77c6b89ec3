using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Controller
{
    public static class DistributionSystemExtensions
    {
        /// <summary>
        /// The plugin_id of the distribution system whose JSON the settings string holds; null when
        /// it names none.
        /// </summary>
        public static string GetPluginIdFromString(string connectionSettings)
        {
            return JObject.Parse(connectionSettings)["plugin_id"]?.ToString();
        }
    }
}

/*
 * Turns a distribution system's JSON Data text into WSUS connection settings, and refuses to hand
 * back a null result.
 */
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Extensions;

namespace WsusPlugin.Extensions
{
    public static class ConnectionDataExtensions
    {
        public static WsusDistributionSystem ToWsusSystemConnectionData(this IDistributionSystemData data)
        {
            var obj = JsonConvert.DeserializeObject<WsusDistributionSystem>(data.Data);
            // Deserializing the JSON literal null yields a null object, so the result is checked
            // here before it is returned.
            obj.ThrowIfNull("Unable to cast object.");
            return obj;
        }
    }
}

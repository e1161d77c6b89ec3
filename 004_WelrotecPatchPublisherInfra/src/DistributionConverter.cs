/*
 * Turns a stored connection back into a concrete class. The whole JSON object is buffered, its
 * distribution_type (and for Workspace ONE its authorization_type) picks the class, and an
 * instance is created and filled from that buffer. Service connections always become
 * ServiceConnection.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Model.Ws1;

namespace Welrotec.PatchPublisher.Infra
{
    /// <summary>
    /// Reads a stored IDistributionSystem as the class that its distribution_type (and, for
    /// Workspace ONE, its authorization_type) names. Writing is left to the default serializer.
    /// </summary>
    public class DistributionConverter : JsonConverter
    {
        /// <summary>
        /// False, so Newtonsoft writes these objects with its default contract and WriteJson is
        /// never reached.
        /// </summary>
        public override bool CanWrite => false;

        // Service connections (settings' service_connections) have one kind only, ServiceConnection.
        public override bool CanConvert(Type objectType) => objectType == typeof(IDistributionSystem) || objectType == typeof(IServiceConnection);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null connection instead of an empty object.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Buffering lets the discriminator fields be read before any type is chosen; a new
            // reader then replays the same object.
            var json = JObject.Load(reader);
            var target = Activator.CreateInstance(objectType == typeof(IServiceConnection) ? typeof(ServiceConnection) : GetDistributionType(json), nonPublic: true);
            // Populate fills the concrete instance, whose type CanConvert does not match, so this
            // converter is not re-entered for it.
            serializer.Populate(json.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private static Type GetDistributionType(JObject json)
        {
            // A missing field gives null, which falls to the default case and throws.
            var distributionType = json["distribution_type"]?.ToObject<DistributionSystemType>();
            switch (distributionType)
            {
                case DistributionSystemType.Wsus:
                    return typeof(WsusDistributionSystem);
                case DistributionSystemType.Intune:
                    return typeof(IntuneDistributionSystem);
                case DistributionSystemType.Ws1:
                    // Cert picks the certificate class; Basic, any other value or a missing field
                    // picks the password class.
                    return json["authorization_type"]?.ToObject<Core.Model.Ws1.AuthorizationType>() == Core.Model.Ws1.AuthorizationType.Cert
                        ? typeof(CertBasedWorkspaceOneConnectionData)
                        : typeof(BasicWorkspaceOneConnectionData);
                case DistributionSystemType.BigFix:
                    return typeof(BigFixDistributionSystem);
                case DistributionSystemType.SCCMConnection:
                    return typeof(ConfigManagerDistributionSystem);
                case DistributionSystemType.Tanium:
                    return typeof(BasicTaniumConnectionData);
                default:
                    throw new JsonSerializationException($"Unknown distribution type '{json["distribution_type"]}'.");
            }
        }
    }
}

/*
 * Converts objects to and from JSON with Json.NET. Serialization is indented and uses a
 * caller-chosen property naming style. Deserialization uses default naming, turns off type-name
 * handling, and adds DistributionConverter for the values that converter handles.
 * DeserializeFromDisk reads the settings file through FileService, which decrypts it when needed,
 * and returns the type's default when the content is empty.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Infra;

namespace Welrotec.PatchPublisher.Infra
{
    public class JsonService : IJsonService
    {
        public string Serialize<T>(T value, JsonNamingStrategy strategy = JsonNamingStrategy.CamelCase)
        {
            var resolver = new DefaultContractResolver()
            {
                NamingStrategy = GetNamingStrategy(strategy),
            };
            var settings = new JsonSerializerSettings()
            {
                ContractResolver = resolver,
                Formatting = Formatting.Indented
            };
            return JsonConvert.SerializeObject(value, settings);
        }

        public T Deserialize<T>(string value)
        {
            // With TypeNameHandling.None, $type entries in the input do not choose which type is
            // created.
            return JsonConvert.DeserializeObject<T>(value, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.None,
                Converters = new List<JsonConverter>() { new DistributionConverter() }
            });
        }

        public T DeserializeFromDisk<T>(string path)
        {
            var fileService = new FileService();
            var content = fileService.ReadSettingsJsonFromDisk();
            return !string.IsNullOrEmpty(content) ? Deserialize<T>(content) : default;
        }

        /// <summary>
        /// Any enum value other than the three listed keeps property names as declared.
        /// </summary>
        private static NamingStrategy GetNamingStrategy(JsonNamingStrategy strategy)
        {
            switch (strategy)
            {
                case JsonNamingStrategy.CamelCase:
                    return new CamelCaseNamingStrategy();
                case JsonNamingStrategy.Kebab:
                    return new KebabCaseNamingStrategy();
                case JsonNamingStrategy.Snake:
                    return new SnakeCaseNamingStrategy();
                default:
                    return new DefaultNamingStrategy();
            }
        }
    }
}

/*
 * Serializes objects to JSON and reads them back, from a string or a file.
 */
namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface IJsonService
    {
        /// <summary>
        /// When strategy is omitted, keys are written in camel case.
        /// </summary>
        string Serialize<T>(T jsonConfig, JsonNamingStrategy strategy = JsonNamingStrategy.CamelCase);
        T Deserialize<T>(string value);
        T DeserializeFromDisk<T>(string path);
     }
}

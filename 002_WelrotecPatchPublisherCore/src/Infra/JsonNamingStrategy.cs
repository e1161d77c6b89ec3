/*
 * Naming styles for JSON keys. CamelCase is the default in IJsonService.Serialize.
 */
namespace Welrotec.PatchPublisher.Core.Infra
{
    public enum JsonNamingStrategy
    {
        None = 0,
        CamelCase = 1,
        Kebab = 2,
        Snake = 3
    }
}

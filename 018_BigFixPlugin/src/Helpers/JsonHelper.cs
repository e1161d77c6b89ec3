/*
 * Deserializes JSON into T and turns any parse or conversion failure into default(T), which is
 * null for reference types.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace BigFixPlugin.Helpers
{
    internal class JsonHelper
    {
        internal static T GetJsonData<T>(string packageJson, string jsonNode = "")
        {
            try
            {
                if (string.IsNullOrEmpty(jsonNode))
                    return JsonConvert.DeserializeObject<T>(packageJson);
                // Converts one top-level property. A missing property gives null from GetValue,
                // and the resulting exception is caught, so the method returns default(T).
                return JObject.Parse(packageJson).GetValue(jsonNode).ToObject<T>();
            }
            catch (Exception)
            {
                return default(T);
            }

        }
    }
}

/*
 * Small JSON and string helpers. They read a whole document or one top-level node into a type,
 * report properties left empty, and pretty-print JSON for logging.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace WorkspaceOnePlugin.Helpers
{
    internal static class Utilities
    {
        #region Json data checkers

        /// <summary>
        /// With an empty jsonNode the whole string is deserialized. Otherwise jsonNode must name a
        /// top-level property of a JSON object, and that property's value is converted to T.
        /// </summary>
        internal static T GetJsonData<T>(string packageJson, string jsonNode="")
        {
            return IsNullOrEmpty(jsonNode)? JsonConvert.DeserializeObject<T>(packageJson): JObject.Parse(packageJson).GetValue(jsonNode).ToObject<T>();
        }

        internal static void HasValidData<T>(T data)
        {
            // Checks public properties by reflection. A property counts as missing when its value
            // is null or its ToString result is empty.
            var missingProperties = data.GetType().GetProperties().Where(property => (property.GetValue(data)?.ToString()).IsNullOrEmpty()).ToList();
            if (missingProperties.Any())
            {
                throw new WorkspaceOneSystemException($"Invalid Workspace ONE application details. The following properties cannot be empty: {string.Join(", ", missingProperties.Select(property => property.Name))}");
            }
        }
        #endregion
        public static string FormatJsonString(string data)
        {
            try
            {
                var jsonObj = JsonConvert.DeserializeObject(data);
                return JsonConvert.SerializeObject(jsonObj, Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception)
            {
                //return unformatted body only to prevent plugin from failing.
                return data;
            }
        }
        /// <summary>
        /// Because this is an extension method, it can be called on a null string, which is what
        /// the missing-property check relies on.
        /// </summary>
        internal static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}

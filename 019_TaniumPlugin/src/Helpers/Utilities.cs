using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;

namespace TaniumPlugin.Helpers
{
    /// <summary>
    /// This class provides utility methods.
    /// </summary>
    internal static class Utilities
    {
        #region Methods

        /// <summary>
        /// This method returns Json data according to the input json string
        /// </summary>
        /// <param name="packageJson"></param>
        /// <returns></returns>
        internal static T GetJsonData<T>(string packageJson, string jsonNode = "")
        {
            // With no node name the whole string is deserialized; otherwise only the named
            // top-level property is converted.
            if (jsonNode.IsNullOrEmpty())
            {
                return JsonConvert.DeserializeObject<T>(packageJson);
            }
            JObject jsonResult = JObject.Parse(packageJson);
            // GetValue returns null for an absent node, so ToObject then throws a
            // NullReferenceException instead of returning a default.
            return jsonResult.GetValue(jsonNode).ToObject<T>();
        }

        /// <summary>
        /// This method validates whether data contains any empty details
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static void HasValidData<T>(T data)
        {
            // A property counts as empty when its value is null or its ToString() is empty, so
            // numeric and boolean values always pass.
            var invalidProperties = data.GetType().GetProperties().Where(property => (property.GetValue(data)?.ToString()).IsNullOrEmpty()).ToList();

            if (invalidProperties.Any())
            {
                // All empty property names are listed together, for example "Name, Version", so
                // one failure reports every problem.
                throw new TaniumSystemException(string.Format("Invalid Tanium application details. The following properties cannot be empty: {0}", string.Join(", ", invalidProperties.Select(property => property.Name))));
            }
        }

        /// <summary>
        /// This method converts the string to valid jason format and returns it.
        /// </summary>
        public static string FormatJsonString(string data)
        {
            try
            {
                // Invalid JSON throws here and is swallowed, so the input text is returned
                // unchanged.
                dynamic deserializedJson = JsonConvert.DeserializeObject(data);
                return JsonConvert.SerializeObject(deserializedJson, Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception) { }
            return data;
        }

        /// <summary>
        /// Determines whether the specified string is null or empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns true if string is null or empty else return false.</returns>
        internal static bool IsNullOrEmpty(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        #endregion
    }
}

using System;
using System.Linq;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Newtonsoft.Json.Linq;

namespace TaniumPlugin.Converter
{
    internal static class JsonHelper
    {

        /// <summary>
        /// Get Svm data from json
        /// </summary>
        /// <param name="packageFilePath"></param>
        /// <param name="svmTaskData"></param>
        /// <returns></returns>
        internal static SvmData GetSvmData(string packageFilePath, string svmTaskData)
        {
            // GetJsonData returns null when the task JSON cannot be parsed, so an invalid
            // svmTaskData throws NullReferenceException on the next line rather than a parse
            // error.
            SvmData svmData = GetJsonData<SvmData>(svmTaskData);
            svmData.PackageFilePath = packageFilePath;
            return svmData;
        }

        /// <summary>
        /// Deserializes the selected node from the provided json content.
        /// </summary>
        /// <typeparam name="T">Type of the node.</typeparam>
        /// <param name="packageJson">Json object.</param>
        /// <param name="jsonNode">Node to be serialized and deserialized, if no node is provided then the entire json object is considered.</param>
        /// <returns>A deserialized instance of type T</returns>
        internal static T GetJsonData<T>(string packageJson, string jsonNode = "")
        {
            // Any failure, whether malformed JSON, a missing node or a type mismatch, is swallowed
            // and turned into default(T), so callers must check for null or default and cannot
            // tell which failure happened.
            try
            {
                if (string.IsNullOrEmpty(jsonNode))
                {
                    return JsonConvert.DeserializeObject<T>(packageJson);
                }

                // GetValue returns null for an absent node, and calling ToObject on it throws,
                // which the catch below turns into default(T).
                return JObject.Parse(packageJson).GetValue(jsonNode).ToObject<T>();
            }
            catch (Exception)
            {

                return default(T);
            }

        }
    }
}

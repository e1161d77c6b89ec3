using System;
using System.Collections.Generic;

namespace ConfigManagerPlugin.Models
{
    /// <summary>
    /// Maps SVM/controller task data to ConfigMgrPackageData.
    /// Use this to convert incoming package data from the controller or test harness into the plugin's model.
    /// </summary>
    public class SVMTaskDataMapper
    {
        /// <summary>
        /// Converts a dictionary of SVM task data (from controller) to a ConfigMgrPackageData instance.
        /// </summary>
        /// <param name="taskData">Dictionary of key-value pairs from SVM task</param>
        /// <returns>ConfigMgrPackageData populated from SVM data</returns>
        public static ConfigMgrPackageData MapFromSVMTaskData(Dictionary<string, object> taskData)
        {
            // A null dictionary throws; missing keys or null values only produce null properties.
            if (taskData == null)
                throw new ArgumentNullException(nameof(taskData));

            // Only the listed keys are read. Other properties keep their defaults: 0 for numbers
            // and null for lists and strings.
            return new ConfigMgrPackageData
            {
                // Core product metadata - MUST use correct keys that controller sends
                ProductName = GetStringValue(taskData, "product_name"),
                Manufacturer = GetStringValue(taskData, "vendor_name"),
                ProductVersion = GetStringValue(taskData, "patched_version"),
                
                // File download metadata
                FileName = GetStringValue(taskData, "filename"),
                FileUrl = GetStringValue(taskData, "url"),
                SHA1 = GetStringValue(taskData, "sha1"),
                
                // Installation metadata
                PackageArguments = GetStringValue(taskData, "package_arguments"),
                
                // Registry metadata for detection
                RegistryPath = GetStringValue(taskData, "registry_path"),
                RegistryName = GetStringValue(taskData, "registry_name"),
                RegistryVersion = GetStringValue(taskData, "registry_version"),
                
                // Connection metadata
                ConnectionName = GetStringValue(taskData, "connection_name"),
                
                // Additional metadata
                Comments = $"Published from SVM - {GetStringValue(taskData, "product_name")}"
            };
        }

        /// <summary>
        /// Safely extracts a string value from task data dictionary.
        /// </summary>
        /// <param name="data">Task data dictionary</param>
        /// <param name="key">Key to extract</param>
        /// <returns>String value or null if key not found or value is null</returns>
        private static string GetStringValue(Dictionary<string, object> data, string key)
        {
            // Non-string values go through ToString(). Key lookup uses the dictionary's own
            // comparer, case-sensitive by default.
            return data.TryGetValue(key, out object value) ? value?.ToString() : null;
        }
    }
}

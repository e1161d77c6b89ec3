/*
 * Reads and writes the temp folder setting under a local machine registry key named with this
 * assembly's major and minor version, and caches the value.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace IntuneMacPlugin.Provider
{
    public class RegistryHelper
    {
        public static readonly Version version = Assembly.GetExecutingAssembly().GetName().Version;
        public static readonly string ISASx_RegKey = string.Format(@"Software\InstallShield\AdminStudio\{0}.{1}", version.Major, version.Minor);
        /// <summary>
        /// Created or opened once, when the class is first used.
        /// </summary>
        public static readonly RegistryKey regMachineSftISASxx = Registry.LocalMachine.CreateSubKey(ISASx_RegKey);
        private static string _tempLocation = null;

        public static string GetTempLocation(bool isMandateRead = false)
        {
            // `|` evaluates both sides; the value is read again when the cache is empty or a read
            // is forced.
            if (String.IsNullOrEmpty(_tempLocation) | isMandateRead)
            {
                _tempLocation = ASKeyValue("Temp Location"); 
                if (String.IsNullOrEmpty(_tempLocation))
                {
                    // When no value is stored, the system temp path is used and cached.
                    _tempLocation = Path.GetTempPath();
                }
            }
            return _tempLocation;
        }

        public static void SetTempLocation(string location)
        {
            // Writes through the key's full name, then updates the cache so that unforced reads
            // return the new location.
            Registry.SetValue(regMachineSftISASxx.Name, "Temp Location", location);
            _tempLocation = location;
        }

        private static string ASKeyValue(string key)
        {
            return GetKeyValueOrDefault(regMachineSftISASxx, key);
        }

        private static string GetKeyValueOrDefault(RegistryKey regKey, string keyName)
        {
            return (regKey.GetValue(keyName) ?? String.Empty).ToString();
        }
    }
}

/*
 * Reads logging settings from the local machine registry: a log file path from one key, and a
 * product version from another key read through the 64-bit view.
 */
using System;
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Logging
{
    public static class RegistryHelper
    {
        private const string Key = @"SOFTWARE\\Welrotec\\SVMPatch";
        private const string VersionKey = @"SOFTWARE\Welrotec\PatchPublisher";

        internal static string GetLogFile() 
        {
            var key = Registry.LocalMachine.OpenSubKey(Key);

            if (key != null)
            {
                // Null when the value is missing or is not a string; an empty string only when the
                // key itself is absent.
                return key.GetValue("LogFile") as string;
            }

            return string.Empty;
        }

        public static Version GetVersion()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(VersionKey))
            {
                if (key != null)
                {
                    var keyValue = key.GetValue("Version") as string;
                    if (!string.IsNullOrEmpty(keyValue))
                    {
                        // A value that is not a valid version, such as a lone number, throws here;
                        // an absent key or empty value yields Version 0.0.
                        return new Version(keyValue);
                    }
                }
            }

            return new Version();
        }
    }
}

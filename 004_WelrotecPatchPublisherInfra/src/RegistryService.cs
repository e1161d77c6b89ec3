/*
 * Reads and writes values under HKEY_LOCAL_MACHINE, either through plain path-based helpers or
 * through RegRootAttribute, which supplies the hive, view and key for OpenBaseKey.
 * LoadFromRegistry fills an object's properties by reflection. The class's RegRootAttribute names
 * the root key, each property's RegValueAttribute names a subkey and value, and InstantiateValue
 * converts the stored data to the property type, falling back to DefaultValueAttribute. Most
 * helpers log exceptions and return false, null or an empty string; LoadFromRegistry and
 * GetRegVersion let exceptions through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Welrotec.PatchPublisher.Core.CustomAttributes;
using Welrotec.PatchPublisher.Logging;
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Infra
{
    public class RegistryService
    {
        private const string SvmPatchRootKey = @"Software\Welrotec\SVMPatch";
        /// <summary>
        /// The default root for GetValuesByNames, SetValueToKey and CreateRoot; GetRegVersion reads
        /// its Version value from here.
        /// </summary>
        private const string RootKey = @"Software\Welrotec\PatchPublisher"; 
        private const string GuidKey = @"Software\Welrotec\GUID";

        public static bool CreateIfNotExist(string path, string key, string value)
        {
            try
            {
                // CreateSubKey opens the key or creates it, writable. An existing value is left
                // untouched, so the first write wins.
                var registryKey = Registry.LocalMachine.CreateSubKey(path, true);
                if (registryKey.GetValue(key) == null)
                {
                    registryKey.SetValue(key, value);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }

            return true;
        }

        public static string GetValue(string path, string key)
        {
            try
            {
                var registry = Registry.LocalMachine.OpenSubKey(path);
                // A missing key gives null. A missing value makes ToString throw, and the catch
                // logs that and returns an empty string.
                return registry?.GetValue(key).ToString();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return string.Empty;
            }
        }

        public static string GetMachineGuid()
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, GuidKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    using (var rootKey = baseKey.OpenSubKey(regRootAttribute.Key))
                    {
                        // When no GUID value is stored, a new random one is returned on each call
                        // and is not written back.
                        var machineGuid = rootKey?.GetValue("GUID")?.ToString();
                        if (machineGuid == null)
                        {
                            machineGuid = Guid.NewGuid().ToString();
                        }

                        return machineGuid;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return string.Empty;
            }
        }

        public static void SetValueToKey(string key, string value)
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, RootKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    // The root is opened writable. If it does not exist, the write is skipped
                    // without a log, so CreateRoot must run first for the value to land.
                    using (var rootKey = baseKey.OpenSubKey(regRootAttribute.Key, true))
                    {
                        rootKey?.SetValue(key, value); 
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
            }
        }

        public static string[] GetValueNames(string rootKey)
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, rootKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    using (var subKey = baseKey.OpenSubKey(regRootAttribute.Key))
                    {
                        // Returns null both when the key is missing and when an error occurs.
                        return subKey?.GetValueNames();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return null;
            }
        }

        public static Dictionary<string, object> GetValuesByNames(string[] names, string rootKey = RootKey)
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, rootKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    using (var subKey = baseKey.OpenSubKey(regRootAttribute.Key))
                    {
                        var values = new Dictionary<string, object>();

                        foreach (string name in names)
                        {
                            // Add throws on a duplicate name, which the catch turns into a null
                            // result. A missing key yields a dictionary whose values are all null.
                            values.Add(name, subKey?.GetValue(name));
                        }

                        return values;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return null;
            }
        }

        public static bool SetValue(string path, string key, string value)
        {
            try
            {
                // Opens an existing key for writing. A missing key skips the write but still
                // returns true.
                var registry = Registry.LocalMachine.OpenSubKey(path, true);
                registry?.SetValue(key, value);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }

            return true;
        }

        private static PropertyInfo[] GetProperties<T>(T obj)
        {
            // Includes non-public instance properties, so private properties marked with
            // RegValueAttribute are loaded too.
            return obj.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        }

        public static void LoadFromRegistry<T>(T obj)
        {
            // The type must carry RegRootAttribute; without it, regRootAttribute is null and the
            // next line throws NullReferenceException.
            var regRootAttribute = obj.GetType().GetCustomAttribute<RegRootAttribute>();
            using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
            {
                using (var rootKey = baseKey.OpenSubKey(regRootAttribute.Key))
                {
                    foreach (PropertyInfo property in GetProperties(obj))
                    {
                        RegValueAttribute regValueAttribute = property.GetCustomAttribute<RegValueAttribute>();
                        if (null != regValueAttribute)
                        {
                            using (var subKey = rootKey?.OpenSubKey(regValueAttribute.Subkey))
                            {
                                var defaultValue = property.GetCustomAttribute<DefaultValueAttribute>()?.Value;
                                // Lookup order is the registry value, then the
                                // DefaultValueAttribute value. A missing root key or subkey falls
                                // through to the default, and when neither exists the property is
                                // left unchanged.
                                var valueFromKey = subKey?.GetValue(regValueAttribute.ValueName, defaultValue) ?? defaultValue;

                                if (valueFromKey == null)
                                {
                                    continue;
                                }

                                var instance = InstantiateValue(property.PropertyType, valueFromKey);
                                if (instance != null)
                                {
                                    property.SetValue(obj, instance);
                                    continue;
                                }

                                // When conversion gives null, the declared default is assigned
                                // unconverted.
                                if (defaultValue != null)
                                {
                                    property.SetValue(obj, defaultValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries conversions in order: direct assignment, an absolute Uri, an enum, a static
        /// TryParse(string, out T), then a constructor taking a string. Null means none of them
        /// worked.
        /// </summary>
        private static object InstantiateValue(Type type, object data)
        {
            if (data == null)
            {
                return null;
            }

            if (data.GetType() == type || type.IsAssignableFrom(data.GetType()))
            {
                return data;
            }

            // Nullable targets are converted through their underlying type, so an int? property
            // uses int.TryParse.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Uri) && Uri.TryCreate(data.ToString(), UriKind.Absolute, out Uri uri))
            {
                return uri;
            }

            if (type.IsEnum)
            {
                try
                {
                    // Enum text is tried as a number first, so "2" becomes member 2 and other text
                    // is parsed by name. Data that is not an int, such as a boxed long, makes the
                    // cast throw and returns null.
                    if (data is string value)
                    {
                        if (!int.TryParse(data.ToString(), out var numericValue))
                        {
                            return Enum.Parse(type, data.ToString());
                        }

                        data = numericValue;
                    }

                    return Enum.ToObject(type, (int)data);
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            // For example, an int property with stored text "42" finds int.TryParse and gets 42. A
            // TryParse that returns false falls through to the string-constructor check.
            var method = type.GetMethod("TryParse", new[] { typeof(string), type.MakeByRefType() });
            var methodParams = new object[] { data.ToString(), null };
            if (method != null && (bool)method.Invoke(null, methodParams))
            {
                return methodParams[1];
            }

            var constructor = type.GetConstructor(new[] { typeof(string) });
            if (constructor != null)
            {
                try
                {
                    return constructor.Invoke(new[] { data.ToString() });
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            return null;
        }

        public static bool DeleteRegistryKeys(string oldRootKey)
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, oldRootKey);

                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    // DeleteSubKey removes only a key without subkeys. It throws if the key has
                    // subkeys or is missing, and either failure returns false.
                    baseKey.DeleteSubKey(regRootAttribute.Key);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }
        }

        public static bool CreateRoot()
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, RootKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    // Creates the root, or opens it if present; true means the key now exists.
                    return baseKey.CreateSubKey(regRootAttribute.Key) != null;
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }
        }

        public static bool DoesOldToolExists()
        {
            try
            {
                var regRootAttribute = new RegRootAttribute(RegistryHive.LocalMachine, SvmPatchRootKey);
                using (var baseKey = RegistryKey.OpenBaseKey(regRootAttribute.Hive, regRootAttribute.View))
                {
                    using (var subKey = baseKey.OpenSubKey(SvmPatchRootKey))
                    {
                        // A missing key gives a null count, and the lifted comparison null > 0 is
                        // false.
                        var valueCount = subKey?.ValueCount;
                        return valueCount  > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                return false;
            }
        }

        public static Version GetRegVersion()
        {
            var regNames = new[]
            {
                 "Version"
            };
            // A missing value gives the default 0.0.0.0. If GetValuesByNames returns null after an
            // error, TryGetValue throws NullReferenceException, and stored text that is not a
            // valid version makes the constructor throw.
            _ = RegistryService.GetValuesByNames(regNames).TryGetValue("Version", out object regVersion);
            return new Version($"{regVersion??"0.0.0.0"}");
        }
    }
}

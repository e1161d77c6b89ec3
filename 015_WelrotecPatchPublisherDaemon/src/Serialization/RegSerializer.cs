/*
 * Copies the properties of an object that carry RegValue attributes to and from the Windows
 * Registry, under the hive, key and view named by the object type's RegRoot attribute. Load reads
 * each value, falls back to the property's DefaultValue, and converts the result to the property
 * type through InstantiateValue. Save writes only values that changed and deletes values that
 * match their default. LogValues passes name/value pairs to a caller-supplied logger. All three
 * methods share the static lists of property names to encrypt or mask, and the passphrase.
 */
using Welrotec.PatchPublisher.Core.CustomAttributes;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using Logger = Welrotec.PatchPublisher.Logging.Logger;
using System.ComponentModel;
using Welrotec.PatchPublisher.Core.Extensions;
using System.Security.Cryptography;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    /// <summary>
    /// Provides extension methods for serializing and deserializing an object from 
    /// the Windows Registry.
    /// </summary> 
   
    static class RegSerializer
    {
        /// <summary>
        /// Load and Save both pass this same value to Encryptor for every property named in
        /// propsToEncrypt.
        /// </summary>
        const string PASSPHRASE = "<encryption-passphrase>"; //plain text passphrase
        /// <summary>
        /// Matched against property names, not registry value names; LogValues replaces these
        /// values with asterisks of the same length.
        /// </summary>
        static string[] propsToMask = {"Ws1Password", "ClientSecret"}; //props we will mask in the logs
        /// <summary>
        /// Matched by exact property name; Save encrypts these before writing, and Load decrypts
        /// them after conversion.
        /// </summary>
        static string[] propsToEncrypt = { "Ws1Password", "Ws1TenantId", "ClientId", "ClientSecret", "TenantId" }; //props we will encrypt and decrypt

        private static PropertyInfo[] GetProperties<T>(T obj)
        {
            // Includes non-public instance properties, so private [RegValue] members take part
            // too; it reflects over the runtime type, not T.
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }
        /// <summary>
        /// Populates all [RegValue] Properties in @obj with the contents of Registry Values 
        /// as described.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public static void Load<T>(this T obj)
        {
            // The type must carry RegRoot; otherwise root is null and the next line throws
            // NullReferenceException.
            var root = obj.GetType().GetCustomAttribute<RegRootAttribute>();
            DaemonLogger.Log.Debug($"Loading {obj.GetType().Name} from {root.Hive}\\{root.Key}");
            // The root key is opened read-only; if it is missing, root_key is null and every
            // property falls through to its default.
            using (var hive = RegistryKey.OpenBaseKey((RegistryHive)root.Hive, root.View))
            using (var root_key = hive.OpenSubKey(root.Key))
            {

                foreach (var prop in GetProperties(obj))
                {
                    var regAttr = prop.GetCustomAttribute<RegValueAttribute>();
                    if(regAttr == null)
                    {
                        DaemonLogger.Log.Debug("Skipping non-RegValue " + prop.Name);
                        continue;
                    }
                    using (var key = root_key?.OpenSubKey(regAttr.Subkey))
                    {
                        var defaultValueAttr = prop.GetCustomAttribute<DefaultValueAttribute>();
                        object defaultVal = defaultValueAttr?.Value;
                        // Precedence is the registry value, then DefaultValue, then null; GetValue
                        // returns defaultVal when the value is absent.
                        object data = key?.GetValue(regAttr.ValueName, defaultVal) ?? defaultVal;
                        if(data == null)
                        {
                            // The property keeps whatever value it already had, for example from
                            // an initializer.
                            DaemonLogger.Log.Debug($"Skipping null {prop.Name} (value still {prop.GetValue(obj)})");
                            continue;
                        }
                        object newVal = InstantiateValue(prop.PropertyType, data);
                        
                        if (newVal != null)
                        {
                            DaemonLogger.Log.Debug($"Setting {prop.Name} to {newVal}");
                            // For a string property, InstantiateValue returns the stored text
                            // unchanged, and the decrypted text then replaces it.
                            if (propsToEncrypt.Where(e => e == prop.Name).Any())
                            {
                                newVal = Encryptor.Decrypt(newVal.ToString(), PASSPHRASE);
                            }
                            prop.SetValue(obj, newVal);
                        }
                        else if (defaultVal != null)
                        {
                            // Conversion failed, so the DefaultValue object is assigned as is,
                            // without conversion.
                            DaemonLogger.Log.ConfigLoadWarning(prop.Name, data.ToString(), prop.PropertyType.Name, defaultVal.ToString());
                            prop.SetValue(obj, defaultVal);
                        }
                        else
                        {
                            // With no default to use, the property is left unchanged.
                            DaemonLogger.Log.ConfigLoadError(prop.Name, data.ToString(), prop.PropertyType.Name);
                        }
                    }
                }
            }
            DaemonLogger.Log.Debug("Loaded " + obj.GetType().Name);
        }
        static object InstantiateValue(Type type, object data)
        {
            // Data that already fits the property type is returned unchanged, for example a string
            // going into a string property.
            if (data == null || data.GetType() == type || type.IsAssignableFrom(data.GetType())) return data;
            // Unwraps Nullable<T>, so text for an int? property converts the same way it would for
            // an int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Only absolute URIs succeed here; relative text falls through to the Uri(string)
            // constructor, which throws, and the catch turns that into null.
            if (type == typeof(Uri) && Uri.TryCreate(data.ToString(), UriKind.Absolute, out var url))
            {
                return url;
            }
            if (type.IsEnum)
            {
                try
                {
                    // "3" is parsed to 3 and passed to Enum.ToObject; "Warning" is parsed by
                    // member name.
                    if(data is string)
                    {
                        if(!int.TryParse(data.ToString(), out var value))
                        {
                            return Enum.Parse(type, data.ToString());
                        }
                        else
                        {
                            data = value;
                        }
                    }
                    // Non-string data is unboxed as int, which matches a registry DWORD; any other
                    // boxed type throws and is caught below.
                    return Enum.ToObject(type, (int)data);
                }
                catch (Exception)
                {
                    // Any conversion failure returns null, so Load falls back to the default.
                    return null;
                }
            }
            // Looks for a static TryParse(string, out T); for int with "42", pars[1] becomes 42.
            var tpar = type.GetMethod("TryParse", new Type[] { typeof(string), type.MakeByRefType() });
            object[] pars = new object[] { data.ToString(), null };
            if (tpar != null && (bool)tpar.Invoke(null, pars))
            {
                return pars[1];
            }
            // As a last resort, uses a public constructor that takes a string.
            var cons = type.GetConstructor(new Type[] { typeof(string) });
            if (cons != null)
            {
                try
                {
                    return cons.Invoke(new object[] { data.ToString() });
                }
                catch (Exception)
                {
                    return null;
                }
            }
            // Null tells Load that no conversion path exists.
            return null;
        }
        public static bool Save<T>(this T obj)
        {
            var root = obj.GetType().GetCustomAttribute<RegRootAttribute>();
            DaemonLogger.Log.Debug($"Saving configuration to {root.Hive}\\{root.Key}");
            // CreateSubKey opens the root key writable and creates it if it is missing.
            using (var hive = RegistryKey.OpenBaseKey((RegistryHive)root.Hive, root.View))
            using (var root_key = hive.CreateSubKey(root.Key))
            {
                foreach (var prop in GetProperties(obj))
                {
                    var regAttr = prop.GetCustomAttribute<RegValueAttribute>();
                    if(regAttr != null)
                    { 
                        var propValue = prop.GetValue(obj);
                        using (var key = root_key.CreateSubKey(regAttr.Subkey))
                        {
                            var defaultValueAttr = prop.GetCustomAttribute<DefaultValueAttribute>();
                            object defaultValue = defaultValueAttr?.Value;
                            // Converts the default to the property type, so a DefaultValue of "5"
                            // compares equal to an int property holding 5.
                            object newValue = InstantiateValue(prop.PropertyType, defaultValue);
                            // A property at its default is removed rather than written, so Load
                            // later supplies the default through DefaultValue.
                            if (object.Equals(propValue, newValue))
                            {
                                var oldVal = key.GetValue(regAttr.ValueName);
                                if (oldVal != null)
                                {
                                    DaemonLogger.Log.Debug($"Removing {prop.Name} value was {oldVal}");
                                    key.DeleteValue(regAttr.ValueName, false);
                                }
                            } else if (!object.Equals(key.GetValue(regAttr.ValueName), propValue))
                            {
                                // The comparison above uses the plain value; encryption is applied
                                // only when writing.
                                if (propsToEncrypt.Where(e => e == prop.Name).Any())
                                {
                                    propValue = Encryptor.Encrypt(propValue.ToString(), PASSPHRASE);
                                }
                                DaemonLogger.Log.Debug($"Saving {prop.Name} value {propValue}");
                                key.SetValue(regAttr.ValueName, propValue);
                            }
                        }
                    }
                }
            }
            DaemonLogger.Log.Debug("Saved configuration");
            // Always returns true; failures surface as exceptions.
            return true;
        }
        //logs the saved values marked LogValue, or all of them with allValues
        public static void LogValues<T>(this T obj, Action<string,string> logger, bool includeNullValues = false, bool includeDefaultValues = false, bool allValues = false)
        {
            // Types without RegRoot produce no output.
            if (!obj.GetType().IsDefined(typeof(RegRootAttribute))) return;
            foreach (var prop in GetProperties(obj))
            {
                var regAttr = prop.GetCustomAttribute<RegValueAttribute>();
                // allValues overrides the per-property LogValue flag.
                if (regAttr != null && (regAttr.LogValue || allValues))
                {
                    var propValue = prop.GetValue(obj)?.ToString() ?? null;

                    // Null and empty values are both skipped unless includeNullValues is set.
                    if (!string.IsNullOrEmpty(propValue) || includeNullValues)
                    {
                        var defaultValueAttr = prop.GetCustomAttribute<DefaultValueAttribute>();
                        object defaultValue = defaultValueAttr?.Value;
                        // Compared as strings, so 5 against a default of 5 is skipped unless
                        // includeDefaultValues is set. A masked "secret" is logged as "******",
                        // and a null value is logged as an empty string.
                        if (propValue != defaultValue?.ToString() || includeDefaultValues)
                            logger(regAttr.ValueName, propsToMask.Where(e => e == prop.Name).Any() ? new string('*', propValue?.Length ?? 0) : propValue);
                    }
                }
            }
        }
    }
}

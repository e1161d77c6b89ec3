/*
 * Marker attributes: RegRootAttribute ties a class to a registry hive and key, and
 * RegValueAttribute ties a property to a subkey and value name.
 */
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Core.CustomAttributes
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class RegRootAttribute : Attribute
    {
        /// <summary>
        /// The constructor always replaces this initial value.
        /// </summary>
        public readonly RegistryHive Hive = RegistryHive.LocalMachine;
        /// <summary>
        /// No constructor sets View, so it keeps this initial value.
        /// </summary>
        public readonly RegistryView View = RegistryView.Registry64;
        public readonly string Key;

        public RegRootAttribute(RegistryHive hive, string key)
        {
            Hive = hive;
            Key = key;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class RegValueAttribute : Attribute
    {
        /// <summary>
        /// Kind has no constructor parameter, so it stays String; LogValue is writable and can be
        /// set as a named argument.
        /// </summary>
        public readonly RegistryValueKind Kind = RegistryValueKind.String;
        public readonly string ValueName;
        public readonly string Subkey;
        public bool LogValue = true;

        public RegValueAttribute(string subkey, string value)
        {
            Subkey = subkey;
            ValueName = value;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Controller.SPS
{
    /// <summary>
    /// An applicability rule of a software distribution package (SDP). ToString gives the rule as
    /// the XML fragment that the package's IsInstallable, IsInstalled and IsSuperseded properties
    /// take, with the prefixes of the update services schemas: lar (logical), bar (base) and msiar
    /// (Windows Installer).
    /// </summary>
    public abstract class Rule
    {
        public abstract override string ToString();

        /// <summary>One element with its attributes; attributes whose value is null are left out.</summary>
        protected static string Element(string name, params (string Name, object Value)[] attributes)
        {
            var attrs = string.Concat(attributes.Where(a => a.Value != null)
                .Select(a => $" {a.Name}=\"{SecurityElement.Escape(Convert.ToString(a.Value, System.Globalization.CultureInfo.InvariantCulture))}\""));
            return $"<{name}{attrs} />";
        }

        /// <summary>The schema's comparison token: LessThan, EqualTo, GreaterThanOrEqualTo, ...</summary>
        protected static string ComparisonToken(Comparison comparison)
        {
            var name = comparison.ToString();
            return name == "Equal" ? "EqualTo" : name;
        }

        /// <summary>The schema's four-part version; parts the version lacks are 0.</summary>
        protected static string VersionToken(Version version)
        {
            if (version == null)
                throw new ArgumentNullException(nameof(version));
            return $"{version.Major}.{version.Minor}.{Math.Max(version.Build, 0)}.{Math.Max(version.Revision, 0)}";
        }
    }

    /// <summary>Rules joined by a logical operator; Add returns the rule added, so calls chain.</summary>
    public abstract class CompositeRule : Rule
    {
        private readonly List<Rule> rules = new List<Rule>();
        private readonly string element;

        protected CompositeRule(string element)
        {
            this.element = element;
        }

        public T Add<T>(T rule) where T : Rule
        {
            rules.Add(rule ?? throw new ArgumentNullException(nameof(rule)));
            return rule;
        }

        public override string ToString()
        {
            return rules.Count == 0 ? $"<{element} />" : $"<{element}>{string.Concat(rules.Select(r => r.ToString()))}</{element}>";
        }
    }

    /// <summary>True when all of its rules are true.</summary>
    public class AndRule : CompositeRule
    {
        public AndRule() : base("lar:And") { }
    }

    /// <summary>True when any of its rules is true.</summary>
    public class OrRule : CompositeRule
    {
        public OrRule() : base("lar:Or") { }
    }

    /// <summary>The machine's processor architecture (0 = x86, 9 = x64).</summary>
    public class ProcessorRule : Rule
    {
        public ProcessorArchitecture Architecture { get; set; }

        public override string ToString() => Element("bar:Processor", ("Architecture", (int)Architecture));
    }

    /// <summary>True when the WQL query returns at least one object.</summary>
    public class WmiRule : Rule
    {
        public string Namespace { get; }
        public string Query { get; }

        public WmiRule(string wmiNamespace, string query)
        {
            Namespace = wmiNamespace;
            Query = query;
        }

        public override string ToString() => Element("bar:WmiQuery", ("Namespace", Namespace), ("WqlQuery", Query));
    }

    /// <summary>Compares the version of the file at an absolute path.</summary>
    public class FileVersionRule : Rule
    {
        public string Path { get; }
        public Comparison Comparison { get; }
        public Version Version { get; }

        public FileVersionRule(string path, Comparison comparison, Version version)
        {
            Path = path;
            Comparison = comparison;
            Version = version;
        }

        public override string ToString() =>
            Element("bar:FileVersion", ("Path", Path), ("Comparison", ComparisonToken(Comparison)), ("Version", VersionToken(Version)));
    }

    /// <summary>Compares the version of a file whose path is relative to a special folder (CSIDL).</summary>
    public class FileVersionCsidlRule : FileVersionRule
    {
        public int Csidl { get; }

        public FileVersionCsidlRule(string path, Comparison comparison, Version version, int csidl) : base(path, comparison, version)
        {
            Csidl = csidl;
        }

        public override string ToString() =>
            Element("bar:FileVersion", ("Csidl", Csidl), ("Path", Path), ("Comparison", ComparisonToken(Comparison)), ("Version", VersionToken(Version)));
    }

    /// <summary>
    /// A rule on a registry string value. The key is given whole (HKEY_LOCAL_MACHINE\SOFTWARE\...
    /// or HKLM\SOFTWARE\...); a hive the rules cannot read throws NotSupportedException. key64
    /// false reads the 32-bit view; true or null the machine's own view.
    /// </summary>
    public abstract class RegistryRule : Rule
    {
        private static readonly Dictionary<string, string> Hives = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["HKEY_LOCAL_MACHINE"] = "HKEY_LOCAL_MACHINE", ["HKLM"] = "HKEY_LOCAL_MACHINE",
            ["HKEY_CLASSES_ROOT"] = "HKEY_CLASSES_ROOT", ["HKCR"] = "HKEY_CLASSES_ROOT",
            ["HKEY_USERS"] = "HKEY_USERS", ["HKU"] = "HKEY_USERS",
            ["HKEY_CURRENT_CONFIG"] = "HKEY_CURRENT_CONFIG", ["HKCC"] = "HKEY_CURRENT_CONFIG",
        };

        public string Hive { get; }
        public string Subkey { get; }
        /// <summary>The value's name; null or empty is the key's default value.</summary>
        public string Value { get; }
        public bool? Key64 { get; }
        public Comparison Comparison { get; }
        public Version Version { get; }

        protected RegistryRule(string key, string value, bool? key64, Comparison comparison, Version version)
        {
            var parts = (key ?? "").Trim().Split(new[] { '\\' }, 2);
            if (!Hives.TryGetValue(parts[0], out var hive))
                throw new NotSupportedException($"Registry hive of '{key}' not supported in rules.");
            Hive = hive;
            Subkey = parts.Length > 1 ? parts[1].Trim('\\') : "";
            Value = string.IsNullOrEmpty(value) ? null : value;
            Key64 = key64;
            Comparison = comparison;
            Version = version;
        }

        protected string RegType32 => Key64 == false ? "true" : null;
    }

    /// <summary>Compares the version of a file whose folder is read from a registry string value.</summary>
    public class FileVersionRegszRule : RegistryRule
    {
        public string Path { get; }

        public FileVersionRegszRule(string path, string key, string value, bool? key64, Comparison comparison, Version version)
            : base(key, value, key64, comparison, version)
        {
            Path = path;
        }

        public override string ToString() =>
            Element("bar:FileVersionPrependRegSz", ("Key", Hive), ("Subkey", Subkey), ("Value", Value), ("Path", Path),
                ("Comparison", ComparisonToken(Comparison)), ("Version", VersionToken(Version)), ("RegType32", RegType32));
    }

    /// <summary>Reads a registry string value as a version and compares it.</summary>
    public class RegSzToVersionRule : RegistryRule
    {
        public RegSzToVersionRule(string key, string value, bool? key64, Comparison comparison, Version version)
            : base(key, value, key64, comparison, version)
        {
        }

        public override string ToString() =>
            Element("bar:RegSzToVersion", ("Key", Hive), ("Subkey", Subkey), ("Value", Value),
                ("Comparison", ComparisonToken(Comparison)), ("Data", VersionToken(Version)), ("RegType32", RegType32));
    }

    /// <summary>True once the update's installer has run on the machine (for command-line installers).</summary>
    public class InstalledOnceRule : Rule
    {
        public override string ToString() => Element("bar:InstalledOnce");
    }

    /// <summary>
    /// Windows Installer rules that read the package's own metadata (product and patch codes),
    /// which populating the package from an .msi or .msp stores with it.
    /// </summary>
    public abstract class MsiRule : Rule
    {
        private readonly string element;

        protected MsiRule(string element)
        {
            this.element = element;
        }

        public override string ToString() => Element("msiar:" + element);
    }

    public class MsiApplicationInstallableRule : MsiRule { public MsiApplicationInstallableRule() : base("MsiApplicationInstallable") { } }
    public class MsiApplicationInstalledRule : MsiRule { public MsiApplicationInstalledRule() : base("MsiApplicationInstalled") { } }
    public class MsiApplicationSupersededRule : MsiRule { public MsiApplicationSupersededRule() : base("MsiApplicationSuperseded") { } }
    public class MsiPatchInstallableRule : MsiRule { public MsiPatchInstallableRule() : base("MsiPatchInstallable") { } }
    public class MsiPatchInstalledRule : MsiRule { public MsiPatchInstalledRule() : base("MsiPatchInstalled") { } }
    public class MsiPatchSupersededRule : MsiRule { public MsiPatchSupersededRule() : base("MsiPatchSuperseded") { } }
}

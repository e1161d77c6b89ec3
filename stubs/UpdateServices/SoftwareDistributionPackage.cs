// Stand-in for Microsoft.UpdateServices.Administration: the software distribution package (SDP)
// that describes an update to publish, and its installable items. Save writes the SDP as XML in
// a layout of this stand-in (not the real schema); the publisher reads it back. Populating from a
// file records the file's name, size, SHA-1 digest and time; it does not read MSI tables, so no
// rules or applicability metadata come from the file itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.UpdateServices.Administration
{
    public enum PackageType
    {
        Update,
        /// <summary>Same as Update (a caller names it so).</summary>
        UpdatePackage = Update,
    }

    /// <summary>
    /// Only Security is defined in this stub. The real enum has further classifications, such as
    /// Critical and Update.
    /// </summary>
    public enum PackageUpdateClassification
    {
        Security,
        /// <summary>Same as Security (a caller names it so).</summary>
        SecurityUpdate = Security,
    }

    /// <summary>
    /// Only Succeeded and Failed exist here. The real enum also has Cancelled.
    /// </summary>
    public enum InstallationResult
    {
        Succeeded,
        Failed,
    }

    public class ReturnCode
    {
        public int ReturnCodeValue { get; set; }
        public bool IsRebootRequired { get; set; }
        public InstallationResult InstallationResult { get; set; }
    }

    public class SoftwareDistributionPackage
    {
        private static readonly byte[] CompoundFileSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        public Guid PackageId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string VendorName { get; set; }
        public List<string> ProductNames { get; } = new List<string>();
        public PackageUpdateClassification PackageUpdateClassification { get; set; }
        public PackageType PackageType { get; set; }
        public string SecurityBulletinId { get; set; }
        /// <summary>The package-level applicability rule (an XML fragment).</summary>
        public string IsInstallable { get; set; }
        public List<InstallableItem> InstallableItems { get; } = new List<InstallableItem>();

        /// <summary>Makes the package install the file by running it (one CommandLineItem).</summary>
        public void PopulatePackageFromExe(string exePath) => Populate(exePath, new CommandLineItem());

        /// <summary>Makes the package install the .msi (one WindowsInstallerItem).</summary>
        public void PopulatePackageFromWindowsInstaller(string msiPath) => Populate(RequireCompoundFile(msiPath), new WindowsInstallerItem());

        /// <summary>Makes the package install the .msp (one WindowsInstallerPatchItem).</summary>
        public void PopulatePackageFromWindowsInstallerPatch(string mspPath) => Populate(RequireCompoundFile(mspPath), new WindowsInstallerPatchItem());

        public void Save(string fileName)
        {
            new XDocument(new XElement("SoftwareDistributionPackage",
                new XAttribute("PackageId", PackageId), new XAttribute("PackageType", PackageType),
                new XAttribute("Classification", PackageUpdateClassification),
                Text("Title", Title), Text("Description", Description), Text("VendorName", VendorName),
                ProductNames.Select(p => Text("ProductName", p)), Text("SecurityBulletinId", SecurityBulletinId),
                Text("IsInstallable", IsInstallable), InstallableItems.Select(i => i.ToXml()))).Save(fileName);
        }

        /// <summary>Reads a saved SDP; InvalidDataException if it is not one or has no valid package id.</summary>
        internal static SoftwareDistributionPackage Load(string fileName)
        {
            // This stub reads an SDP back only through this internal method. The real class loads
            // one through a public constructor that takes the file path.
            if (!File.Exists(fileName)) throw new FileNotFoundException($"SDP file {fileName} not found", fileName);
            XElement root;
            try { root = XElement.Load(fileName); }
            catch (XmlException ex) { throw new InvalidDataException($"{fileName} is not a valid SDP: {ex.Message}", ex); }
            if (root.Name != "SoftwareDistributionPackage" || !Guid.TryParse((string)root.Attribute("PackageId"), out var id) || id == Guid.Empty)
                throw new InvalidDataException($"{fileName} is not a valid SDP (no valid PackageId)");
            var sdp = new SoftwareDistributionPackage
            {
                PackageId = id,
                PackageType = (PackageType)Enum.Parse(typeof(PackageType), (string)root.Attribute("PackageType")),
                PackageUpdateClassification = (PackageUpdateClassification)Enum.Parse(typeof(PackageUpdateClassification), (string)root.Attribute("Classification")),
                Title = (string)root.Element("Title"),
                Description = (string)root.Element("Description"),
                VendorName = (string)root.Element("VendorName"),
                SecurityBulletinId = (string)root.Element("SecurityBulletinId"),
                IsInstallable = (string)root.Element("IsInstallable"),
            };
            sdp.ProductNames.AddRange(root.Elements("ProductName").Select(e => e.Value));
            sdp.InstallableItems.AddRange(root.Elements("InstallableItem").Select(InstallableItem.FromXml));
            if (sdp.InstallableItems.Count == 0) throw new InvalidDataException($"{fileName} has no installable item");
            return sdp;
        }

        internal static XElement Text(string name, string value) => value == null ? null : new XElement(name, value);

        private void Populate(string path, InstallableItem item)
        {
            var file = new FileInfo(path);
            if (!file.Exists) throw new FileNotFoundException($"{path} not found", path);
            using (var stream = file.OpenRead())
            using (var sha1 = SHA1.Create())
                item.OriginFileDigest = Convert.ToBase64String(sha1.ComputeHash(stream));
            item.OriginFileName = file.Name;
            item.OriginFileSize = file.Length;
            item.OriginFileModified = file.LastWriteTimeUtc;
            InstallableItems.Clear();
            InstallableItems.Add(item);
        }

        private static string RequireCompoundFile(string path)
        {
            var head = new byte[8];
            using (var stream = File.OpenRead(path))
                if (stream.Read(head, 0, 8) != 8 || !head.SequenceEqual(CompoundFileSignature))
                    throw new InvalidDataException($"{path} is not a Windows Installer file");
            return path;
        }
    }

    public abstract class InstallableItem
    {
        internal Guid Id = Guid.NewGuid();
        internal string OriginFileName, OriginFileDigest;
        internal long OriginFileSize;
        internal DateTime OriginFileModified;

        internal InstallableItem() { }

        /// <summary>Applicability rules, each an XML fragment.</summary>
        public string IsInstallableApplicabilityRule { get; set; }
        public string IsInstalledApplicabilityRule { get; set; }
        public string IsSupersededApplicabilityRule { get; set; }
        public string ApplicabilityMetadata { get; set; }

        internal XElement ToXml()
            => new XElement("InstallableItem", new XAttribute("Type", GetType().Name), new XAttribute("Id", Id),
                SoftwareDistributionPackage.Text("IsInstallable", IsInstallableApplicabilityRule),
                SoftwareDistributionPackage.Text("IsInstalled", IsInstalledApplicabilityRule),
                SoftwareDistributionPackage.Text("IsSuperseded", IsSupersededApplicabilityRule),
                SoftwareDistributionPackage.Text("ApplicabilityMetadata", ApplicabilityMetadata),
                OriginFileName == null ? null : new XElement("OriginFile", new XAttribute("FileName", OriginFileName),
                    new XAttribute("Size", OriginFileSize), new XAttribute("Digest", OriginFileDigest), new XAttribute("Modified", OriginFileModified)),
                InstallerXml());

        internal abstract IEnumerable<XElement> InstallerXml();

        internal abstract void ReadInstaller(XElement item);

        internal static InstallableItem FromXml(XElement e)
        {
            InstallableItem item;
            switch ((string)e.Attribute("Type"))
            {
                case nameof(CommandLineItem): item = new CommandLineItem(); break;
                case nameof(WindowsInstallerItem): item = new WindowsInstallerItem(); break;
                case nameof(WindowsInstallerPatchItem): item = new WindowsInstallerPatchItem(); break;
                default: throw new InvalidDataException($"Unknown installable item type {(string)e.Attribute("Type")}");
            }
            item.Id = (Guid)e.Attribute("Id");
            item.IsInstallableApplicabilityRule = (string)e.Element("IsInstallable");
            item.IsInstalledApplicabilityRule = (string)e.Element("IsInstalled");
            item.IsSupersededApplicabilityRule = (string)e.Element("IsSuperseded");
            item.ApplicabilityMetadata = (string)e.Element("ApplicabilityMetadata");
            var origin = e.Element("OriginFile");
            if (origin != null)
            {
                item.OriginFileName = (string)origin.Attribute("FileName");
                item.OriginFileSize = (long)origin.Attribute("Size");
                item.OriginFileDigest = (string)origin.Attribute("Digest");
                item.OriginFileModified = (DateTime)origin.Attribute("Modified");
            }
            item.ReadInstaller(e);
            return item;
        }
    }

    /// <summary>Installed by running the file with Arguments.</summary>
    public class CommandLineItem : InstallableItem
    {
        internal CommandLineItem() { }

        public string Arguments { get; set; }
        public List<ReturnCode> ReturnCodes { get; } = new List<ReturnCode>();

        internal override IEnumerable<XElement> InstallerXml()
            => new[] { SoftwareDistributionPackage.Text("Arguments", Arguments) }.Concat(ReturnCodes.Select(c => new XElement("ReturnCode",
                new XAttribute("Code", c.ReturnCodeValue), new XAttribute("Reboot", c.IsRebootRequired), new XAttribute("Result", c.InstallationResult))));

        internal override void ReadInstaller(XElement item)
        {
            Arguments = (string)item.Element("Arguments");
            ReturnCodes.AddRange(item.Elements("ReturnCode").Select(c => new ReturnCode
            {
                ReturnCodeValue = (int)c.Attribute("Code"),
                IsRebootRequired = (bool)c.Attribute("Reboot"),
                InstallationResult = (InstallationResult)Enum.Parse(typeof(InstallationResult), (string)c.Attribute("Result")),
            }));
        }
    }

    /// <summary>Installed by Windows Installer from an .msi; InstallCommandLine holds property settings.</summary>
    public class WindowsInstallerItem : InstallableItem
    {
        internal WindowsInstallerItem() { }

        public string InstallCommandLine { get; set; }

        internal override IEnumerable<XElement> InstallerXml() => new[] { SoftwareDistributionPackage.Text("InstallCommandLine", InstallCommandLine) };

        internal override void ReadInstaller(XElement item) => InstallCommandLine = (string)item.Element("InstallCommandLine");
    }

    /// <summary>Installed by Windows Installer from an .msp; InstallCommandLine holds property settings.</summary>
    public class WindowsInstallerPatchItem : InstallableItem
    {
        internal WindowsInstallerPatchItem() { }

        public string InstallCommandLine { get; set; }

        internal override IEnumerable<XElement> InstallerXml() => new[] { SoftwareDistributionPackage.Text("InstallCommandLine", InstallCommandLine) };

        internal override void ReadInstaller(XElement item) => InstallCommandLine = (string)item.Element("InstallCommandLine");
    }
}

/*
 * Carries the package metadata that is published to ConfigMgr. SVMTaskDataMapper fills only the
 * product, vendor, version, file, hash, arguments, registry, connection and comment strings. The
 * other members stay at their defaults (null lists and strings, 0 for ints, DateTime.MinValue for
 * dates) unless some other code sets them.
 */
using System;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace ConfigManagerPlugin.Models
{
    /// <summary>
    /// Package data for ConfigMgr distribution.
    /// Contains the metadata needed to publish a package to SCCM.
    /// </summary>
    public class ConfigMgrPackageData : IPackageData
    {
        public string ProductName { get; set; }
        /// <summary>
        /// The mapper fills this from the "vendor_name" key.
        /// </summary>
        public string Manufacturer { get; set; }
        /// <summary>
        /// The mapper fills this from the "patched_version" key, not from a key named after the
        /// property.
        /// </summary>
        public string ProductVersion { get; set; }
        public string ProductCode { get; set; }
        public string FileName { get; set; }
        public string FileUrl { get; set; }
        public string SHA1 { get; set; }
        public string PackageArguments { get; set; }
        public string RegistryPath { get; set; }
        public string RegistryName { get; set; }
        public string RegistryVersion { get; set; }
        public string ConnectionName { get; set; }
        public string Comments { get; set; }
        public string GroupPath { get; set; }
        /// <summary>
        /// This and the other list and dictionary members stay null until assigned, so check for
        /// null before iterating.
        /// </summary>
        public List<string> Transforms { get; set; }
        public List<string> Patches { get; set; }
        public List<string> SupportFiles { get; set; }
        public Dictionary<string, string> ImportProperties { get; set; }
        /// <summary>
        /// Both IDs are ints, so an unset ID reads as 0.
        /// </summary>
        public int ExistingPackageId { get; set; }
        public int PackageId { get; set; }
        public string SystemConnectionName { get; set; }
        public string Categories { get; set; }
        public int TemplateID { get; set; }
        public string PackageCode { get; set; }
        public string UpgradeCode { get; set; }
        public int ProductLanguage { get; set; }
        public DateTime ImportDate { get; set; }
        public DateTime FileModifiedDate { get; set; }
        public string DisplayedProductName { get; set; }
        public string OriginalMSIFileName { get; set; }
        public string OriginalPackageLocation { get; set; }
        public byte[] Icon { get; set; }
        public int PkgType { get; set; }

        // ConfigMgr specific properties
        public string CMApplicationID { get; set; }
        /// <summary>
        /// The CM-prefixed members are never filled by the mapper and start as null or 0.
        /// </summary>
        public string CMScopeID { get; set; }
        public int CMApplicationRevision { get; set; }
        public string CMDeploymentID { get; set; }
        public string CMDeploymentScopeID { get; set; }
        public string CMApplicationName { get; set; }

        /// <summary>
        /// The body is empty, so disposing releases nothing and is safe to call any number of
        /// times.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

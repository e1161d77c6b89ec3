/*
 * Defines the package metadata contract used by distribution systems. The base interface holds
 * installer identity, product details, import and file dates, an icon, and the CM-prefixed
 * application and deployment identifiers. The derived interface adds group placement, transform,
 * patch and support file lists, import properties, package and template ids, and a connection
 * name. Both carry MEF InheritedExport, so implementing classes are exported under these interface
 * types, and the base extends IDisposable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
    [InheritedExport(typeof(IPackageData))]
    public interface IPackageData : IPackageDataBase
    {
        string GroupPath { get; set; }
        /// <summary>
        /// Transforms, Patches and ImportProperties have no setters, so callers fill the instance's
        /// own collections instead of assigning new ones, while SupportFiles can be replaced.
        /// </summary>
        List<string> Transforms { get; }
        List<string> Patches { get; }
        List<string> SupportFiles { get; set; }
        Dictionary<string, string> ImportProperties { get; }
        int ExistingPackageId { get; set; }
        int PackageId { get; set; }
        string SystemConnectionName { get; set; }
        string Categories { get; set; }
        int TemplateID { get; set; }
    }

    [InheritedExport(typeof(IPackageDataBase))]
    public interface IPackageDataBase:IDisposable
    {
        string PackageCode { get; set; }
        string ProductCode { get; set; }
        string UpgradeCode { get; set; }
        string ProductVersion { get; set; }
        string ProductName { get; set; }
        string Manufacturer { get; set; }
        int ProductLanguage { get; set; }
        string FileName { get; set; }
        string Comments { get; set; }
        DateTime ImportDate { get; }
        DateTime FileModifiedDate { get; set; }
        string DisplayedProductName { get; set; }
        string OriginalMSIFileName { get; }
        string OriginalPackageLocation { get; }
        byte[] Icon { get; set; }
        int PkgType { get; }
        string CMApplicationID { get; set; }
        string CMScopeID { get; set; }
        int CMApplicationRevision { get; set; }
        string CMDeploymentID { get; set; }
        string CMDeploymentScopeID { get; set; }
        string CMApplicationName { get; set; }
    }
}

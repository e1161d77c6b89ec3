/*
 * Builds the macOS app to create in Intune from the SVM publish task JSON and the package file.
 * The constructor parses the task once. GetIntuneJson then reads the bundle id, version and child
 * apps from the file and fills every other field from the task, with fallbacks.
 */
using System;
using System.IO;
using IntuneMacPlugin.Extraction;
using IntuneMacPlugin.Lob.MacOS;
using Microsoft.Graph;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Model.Svm;

namespace IntuneMacPlugin.Converter
{
    /// <summary>
    /// Turns the SVM publish task (SvmPackagePublishData JSON) and the package file into the macOS
    /// app to create: names from the task, bundle id, version and included apps read from the .pkg.
    /// </summary>
    public class IntuneJsonBuilder
    {
        private readonly SvmPackagePublishData task;

        public IntuneJsonBuilder(string svmJsonData)
        {
            // Blank input, or JSON that deserializes to null such as "null", gives an empty task,
            // so later reads of its properties never meet a null task.
            task = (string.IsNullOrWhiteSpace(svmJsonData) ? null : JsonConvert.DeserializeObject<SvmPackagePublishData>(svmJsonData))
                   ?? new SvmPackagePublishData();
        }

        public IntuneMacOSMobileApp GetIntuneJson(string sourceFile, string extension)
        {
            // Only a .pkg extension, in any letter case, is opened by PkgExtraction. Any other
            // file gives an empty PackageDetails, so the bundle id and child apps keep its
            // defaults and the version comes from the task.
            var details = string.Equals(extension, ".pkg", StringComparison.OrdinalIgnoreCase)
                ? new PkgExtraction().GetExtractedInformation(sourceFile)
                : new PackageDetails();
            // Example: with no PackageName, no PackageFilename and sourceFile '/tmp/Foo-1.2.pkg',
            // the name is 'Foo-1.2'.
            var name = string.IsNullOrEmpty(task.PackageName) ? Path.GetFileNameWithoutExtension(task.PackageFilename ?? sourceFile) : task.PackageName;
            // The version read from the package wins over the task's, and this one value fills the
            // bundle version, build number and version number.
            var version = string.IsNullOrEmpty(details.CFBundleShortVersion) ? task.PatchedVersionString : details.CFBundleShortVersion;
            // Publisher falls back to "Unknown", but Developer takes VendorName as it is, null
            // included. A vendor patch module id that is not numeric gives Vpm_Id 0.
            return new IntuneMacOSMobileApp
            {
                oDataType = Constants.UriConstants.oDataType,
                DisplayName = name,
                Description = string.IsNullOrEmpty(task.PackageDescription) ? name : task.PackageDescription,
                Publisher = string.IsNullOrEmpty(task.VendorName) ? "Unknown" : task.VendorName,
                Developer = task.VendorName,
                SourceFile = sourceFile,
                FileName = Path.GetFileName(sourceFile),
                Vpm_Id = int.TryParse(task.VendorPatchModuleId, out var vpmId) ? vpmId : 0,
                BundleId = details.BundleId,
                PrimaryBundleId = details.BundleId,
                PrimaryBundleVersion = version,
                BuildNumber = version,
                VersionNumber = version,
                ChildApps = details.ChildApps,
                MinimumSupportedOperatingSystem = new MacOSMinimumOperatingSystem
                {
                    ODataType = Constants.UriConstants.MinimumSupportedOSoDataType,
                    V10_13 = true
                }
            };
        }
    }
}

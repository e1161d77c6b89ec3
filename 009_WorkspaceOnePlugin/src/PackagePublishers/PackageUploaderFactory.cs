/*
 * Picks the publisher for a package by its file extension: .msi gives MsiPublisher and .exe gives
 * ExePublisher.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.Enums;
using WorkspaceOnePlugin.Helpers;
using WorkspaceOnePlugin.Models;
using WorkspaceOnePlugin.PackageUploaders;

namespace WorkspaceOnePlugin.PackagePublishers
{
    internal static class PackageUploaderFactory
    {
        internal static IWorkSpaceOnePackagePublisher GetPackageUploader(WorkspaceOneDistributionSystem data, PackageInformation packageInfo)
        {
            var packageType = PackageHelper.GetPackageType(packageInfo);

            switch (packageType)
            {
                case PackageType.Msi: return new MsiPublisher(data);
                case PackageType.Exe: return new ExePublisher(data);
                // Reached for Unknown, which PackageHelper returns for a null or empty path, so
                // callers must handle null. Other extensions throw before the switch is reached.
                default: return null;
            }
        }
    }
}

/*
 * Maps a package's file path to a PackageType by its extension, compared in lower case. A .msi or
 * .exe extension is recognised, a null or empty path gives Unknown, and any other extension throws
 * WorkspaceOneSystemException.
 */
using System;
using System.IO;

using WorkspaceOnePlugin.Enums;
using WorkspaceOnePlugin.Models;

namespace WorkspaceOnePlugin.Helpers
{
    internal static class PackageHelper
    {
        internal static PackageType GetPackageType(PackageInformation packageInfo)
        {
            return GetPackageTypeFromPath(packageInfo.PackagePath);
        }
        private static PackageType GetPackageTypeFromPath(string filePath)
        {
            if(Utilities.IsNullOrEmpty(filePath)) { return PackageType.Unknown; }
            var fileExtension = Path.GetExtension(filePath).ToLower();

            switch (fileExtension)
            {
                case ".msi": return PackageType.Msi;
                case ".exe": return PackageType.Exe;
                // A path with no extension also ends up here, because its extension is empty, so
                // it throws too.
                default: throw new WorkspaceOneSystemException("Unknown package type. " + fileExtension);
            }
        }
    }
}

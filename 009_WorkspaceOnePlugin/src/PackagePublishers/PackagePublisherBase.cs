/*
 * Shared implementation of IWorkSpaceOnePackagePublisher for the .msi and .exe publishers. Each
 * call builds a new WorkSpaceOnePublishHelper from the stored connection data and forwards to it,
 * so no state is kept between calls. UploadPackage sends the file at packageInfo.PackagePath in
 * chunks to the given target group. BeginInstall and CreateApplication post JSON supplied by the
 * caller.
 */
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.Helpers;
using WorkspaceOnePlugin.Models;
using WorkspaceOnePlugin.PackageUploaders;

namespace WorkspaceOnePlugin.PackagePublishers
{
    internal class PackagePublisherBase : IWorkSpaceOnePackagePublisher
    {
        private readonly WorkspaceOneDistributionSystem connectionData;

        internal PackagePublisherBase(WorkspaceOneDistributionSystem connectionData)
        {
            this.connectionData = connectionData;
        }

        /// <summary>
        /// Virtual so that a package-specific publisher can change how the file is uploaded; both
        /// subclasses keep this version.
        /// </summary>
        public virtual async Task<IWorkSpaceOneResponse> UploadPackage(string targetGroupId, PackageInformation packageInfo, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return await workSpaceOneHelper.TryUploadFile(targetGroupId, packageInfo.PackagePath, cancellationToken, settings);
        }

        public IWorkSpaceOneResponse BeginInstall(string applicationData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.BeginInstall(applicationData, settings);
        }

        public IWorkSpaceOneResponse CreateApplication(string applicationData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.CreateApplication(applicationData, settings);
        }
    }
}

/*
 * Defines the operations the plugin runs against the management server: reading system info,
 * listing and searching apps, reading, updating and deleting one app, listing organization groups,
 * validating app details JSON and setting an app's assignment. Every method except
 * ValidateAppDetails and GetPackageUploader takes connection data and publisher settings and
 * returns an IWorkSpaceOneResponse. Uploading goes through the separate package publisher that
 * GetPackageUploader returns.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;

using WorkspaceOnePlugin.Models;
using WorkspaceOnePlugin.PackageUploaders;

namespace WorkspaceOnePlugin
{
    public interface IWorkSpaceOnePublisher
    {
        /// <summary>
        /// Exposes the HTTP logging callbacks that implementations report requests and responses
        /// through.
        /// </summary>
        IWorkSpaceOneSystemLogger Log { get; }

        IWorkSpaceOneResponse GetSystemInfo(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse GetAllApplications(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse GetBundledApplications(WorkspaceOneDistributionSystem connectionData, string bundleId, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse GetApplicationDetails(WorkspaceOneDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse UpdateApplicationDetails(WorkspaceOneDistributionSystem connectionData, string applicationId, string applicationData, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse DeleteApplication(WorkspaceOneDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse GetOrganizationGroups(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse ValidateAppDetails(string packageJson);

        IWorkSpaceOnePackagePublisher GetPackageUploader(WorkspaceOneDistributionSystem connectionData, PackageInformation packageInfo);

        IWorkSpaceOneResponse UpdateApplicationAssignment(WorkspaceOneDistributionSystem connectionData, string applicationId, string distributionName, IPatchPublisherSettings settings);
    }
}

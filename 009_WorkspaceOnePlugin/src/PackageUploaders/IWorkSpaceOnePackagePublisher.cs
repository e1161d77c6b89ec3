/*
 * Defines package publishing: an async, cancellable upload to a target group, plus synchronous
 * begin-install and create-application calls that take application data as a string.
 */
using System.Threading;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core.Settings;

using WorkspaceOnePlugin.Models;

namespace WorkspaceOnePlugin.PackageUploaders
{
    public interface IWorkSpaceOnePackagePublisher
    {
        Task<IWorkSpaceOneResponse> UploadPackage(string targetGroupId, PackageInformation packageInfo, CancellationToken cancelToken, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse BeginInstall(string applicationData, IPatchPublisherSettings settings);

        IWorkSpaceOneResponse CreateApplication(string applicationData, IPatchPublisherSettings settings);
    }
}

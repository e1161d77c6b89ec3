using System;
using System.IO;
using System.Threading.Tasks;
using IntuneMacPlugin.BetaGraphApi;
using Microsoft.Graph;

namespace IntunePlugin
{
    /// <summary>
    /// Creates a Win32 app in Intune and gives it the content of a .intunewin: content version,
    /// file entry, upload of the encrypted content to the storage address the service issues,
    /// commit with the package's encryption info, then the app points at that content version.
    /// An app whose content fails is deleted again.
    /// </summary>
    public class Win32AppPublisher
    {
        private readonly GraphServiceClient client;
        private readonly Action<string> log;
        private readonly Func<string, string, Task> upload;

        /// <param name="upload">Uploads a file (second argument) to a storage address (first).</param>
        public Win32AppPublisher(GraphServiceClient client, Func<string, string, Task> upload, Action<string> log)
        {
            this.client = client;
            this.upload = upload;
            this.log = log ?? (_ => { });
        }

        /// <summary>Returns the id of the app made.</summary>
        public async Task<string> PublishAsync(Win32LobApp app, IntuneWinPackage package)
        {
            log($"Creating the Win32 app '{app.DisplayName}' in Intune.");
            var created = await client.DeviceAppManagement.MobileApps.Request().AddAsync(app);
            try
            {
                var win32App = new Win32LobAppRequestBuilder(
                    client.DeviceAppManagement.MobileApps[created.Id].AppendSegmentToRequestUrl("microsoft.graph.win32LobApp"), client);

                log("Creating content version.");
                var contentVersion = await win32App.ContentVersions.Request().AddAsync(new MobileAppContent());
                var files = win32App.ContentVersions[contentVersion.Id].Files;

                log("Creating file entry.");
                var fileEntry = await files.Request().AddAsync(new MobileAppContentFile
                {
                    Name = Path.GetFileName(package.PackageFile),
                    Size = package.UnencryptedContentSize,
                    SizeEncrypted = new FileInfo(package.EncryptedContentFile).Length
                });
                var file = files[fileEntry.Id];

                var entry = await WaitForStateAsync(file, MobileAppContentFileUploadState.AzureStorageUriRequestSuccess,
                    MobileAppContentFileUploadState.AzureStorageUriRequestPending);
                log("Uploading the encrypted content.");
                await upload(entry.AzureStorageUri, package.EncryptedContentFile);

                log("Committing the content.");
                // Posted to .../files/{id}/commit as IntuneMacPlugin does (the SDK's builder names the action
                // microsoft.graph.commit).
                await client.PostByteAsync<Entity>(file.RequestUrl + "/commit",
                    new MobileAppContentFileCommitRequestBody { FileEncryptionInfo = package.EncryptionInfo });
                await WaitForStateAsync(file, MobileAppContentFileUploadState.CommitFileSuccess, MobileAppContentFileUploadState.CommitFilePending);

                log("Setting the committed content version on the app.");
                await client.DeviceAppManagement.MobileApps[created.Id].Request()
                    .UpdateAsync(new Win32LobApp { ODataType = Win32AppBuilder.ODataType, CommittedContentVersion = contentVersion.Id });
                log("Publish completed.");
                return created.Id;
            }
            catch
            {
                log("Rolling back the created application.");
                try { await client.DeviceAppManagement.MobileApps[created.Id].Request().DeleteAsync(); }
                catch (Exception rollback) { log("Rollback failed: " + rollback.Message); }
                throw;
            }
        }

        /// <summary>Polls the file entry (1 s apart, about a minute) until it leaves the pending state.</summary>
        private static async Task<MobileAppContentFile> WaitForStateAsync(IMobileAppContentFileRequestBuilder file,
            MobileAppContentFileUploadState success, MobileAppContentFileUploadState pending)
        {
            for (var attempt = 0; attempt < 60; attempt++)
            {
                var entry = await file.Request().GetAsync();
                if (entry.UploadState == success)
                    return entry;
                if (entry.UploadState != pending)
                    throw new InvalidOperationException($"The content file is in state {entry.UploadState}, expected {success}.");
                await Task.Delay(TimeSpan.FromSeconds(1));
            }
            throw new TimeoutException($"The content file did not reach {success} in time.");
        }
    }
}

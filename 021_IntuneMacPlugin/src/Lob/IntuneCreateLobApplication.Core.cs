/*
 * Uploads a macOS package as app content through Graph, then finishes the app. The steps are:
 * content version, file entry, upload, commit, then categories, the content version link and group
 * assignments. CreateApplication runs them in order because each needs ids or states from the one
 * before, and WaitForFileProcessingAsync polls the file entry between steps. A failed step throws
 * out of CreateApplication and leaves the steps already done in place; category links are the
 * exception, since their failures are only logged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IntuneMacPlugin.Authentication;
using IntuneMacPlugin.AzureStorage;
using IntuneMacPlugin.BetaGraphApi;
using Microsoft.Graph;

namespace IntuneMacPlugin.Lob
{
    public class LobApplicationPublishClient
    {
        private readonly GraphServiceClient _client;
        private readonly MessageContext _messageContext;

        public LobApplicationPublishClient(GraphServiceClient client, MessageContext messageContext)
        {
            _client = client;
            _messageContext = messageContext;
        }

        public async Task CreateApplication(MobileLobApp application, LobCreateAppContext createAppContext)
        {
            // The builder receives the app and the app management endpoint, and turns ids into
            // request paths for each step.
            var uriBuilder = new BetaGraphApiUriBuilder(application, _client.DeviceAppManagement);
            var contentVersion = await CreateContentVersionAsync(uriBuilder.BuildContentVersionUri());

            Log("Preparing the file to be published.");
            // Encrypts the source now. The returned context holds the record posted next, the temp
            // file uploaded later and the encryption info sent at commit.
            var contentFileContext = AppContentFileCreator.GetMobileAppContentFile(application, createAppContext.SourceFile, createAppContext.AppContentManifest);

            var fileEntry = await CreateFileEntryAsync(contentFileContext.MobileAppContentFile, uriBuilder.BuildFilesUri(contentVersion.Id));
            var createdFileEntryUri = uriBuilder.BuildFileUri(contentVersion.Id, fileEntry.Id);
            // Waits until the storage URI has been issued; the returned file's AzureStorageUri is
            // the upload target.
            var file = await WaitForFileProcessingAsync(createdFileEntryUri);

            await UploadFileToAzureStorageAsync(file.AzureStorageUri, contentFileContext.TempFilePath);
            // The commit hands the encryption info to the service. The wait after it expects
            // commit success, and only commit pending keeps it polling.
            await CommitAppContentFileAsync(contentFileContext.FileEncryptionInfo, uriBuilder.BuildFileCommitUri(contentVersion.Id, fileEntry.Id));

            await WaitForFileProcessingAsync(createdFileEntryUri,
                MobileAppContentFileUploadState.CommitFileSuccess,
                MobileAppContentFileUploadState.CommitFilePending);

            await AddCategoriesToAppAsync(application, uriBuilder);
            // Runs after the commit succeeds, so the content version it references is already
            // committed.
            await UpdateContentVersionAsync(application, createAppContext.CreateAppFunc, contentVersion.Id);
            await AddAssignmentGroupsAsync(application, createAppContext);
        }

        private async Task AddAssignmentGroupsAsync(MobileLobApp application, LobCreateAppContext createAppContext)
        {
            // Adds one required-install assignment per group id, one request at a time.
            foreach (var groupId in createAppContext.GroupObjectIds)
            {
                var assignment = new MobileAppAssignment()
                {
                    Intent = InstallIntent.Required,
                    Target = new GroupAssignmentTarget { GroupId = groupId},
                    Settings = new MacOsLobAppAssignmentSettings()
                };
                
                await AddMobileAppAssignmentAsync(application.Id, assignment);
            }
        }

        private async Task AddMobileAppAssignmentAsync(string appId, MobileAppAssignment mobileAppAssignment)
        {
            await _client.DeviceAppManagement.MobileApps[appId].Assignments.Request().AddAsync(mobileAppAssignment);
        }

        private async Task AddCategoriesToAppAsync(MobileLobApp application, BetaGraphApiUriBuilder uriBuilder)
        {
            // An empty list returns here; a null list passes on to AddCategoriesAsync, which
            // returns on it.
            if (application.Categories != null && !application.Categories.Any())
            {
                return;
            }

            var categoryService = new AppCategoryPublishClient(_client, _messageContext);
            await categoryService.AddCategoriesAsync(application, uriBuilder);
        }

        private async Task<Entity> CreateFileEntryAsync(MobileAppContentFile contentFile, string filesUri)
        {
            Log("Creating file entry.");
            return await _client.PostByteAsync<Entity>(filesUri, contentFile);
        }

        private async Task <Entity>CreateContentVersionAsync(string contentVersionUri)
        {
            Log("Creating content version.");
            // The content version is created from an empty body, and the Id of the returned entity
            // scopes the later file requests.
            return await _client.PostStringAsync<Entity>(contentVersionUri,string.Empty);
        }

        private async Task<MobileAppContentFile> WaitForFileProcessingAsync(
            string fileUri,
            MobileAppContentFileUploadState successState= MobileAppContentFileUploadState.AzureStorageUriRequestSuccess,
            MobileAppContentFileUploadState pendingState = MobileAppContentFileUploadState.AzureStorageUriRequestPending)
        {
            MobileAppContentFile file = null;
            // Sixty attempts one second apart give a step about a minute before the wait fails.
            var attempts = 60;
            var waitTimeInSeconds = 1;
            Log("Waiting for application entry to be created.");

            while (attempts > 0)
            {
                file = await _client.GetAsync<MobileAppContentFile>(fileUri);

                // Success ends the loop, the pending state waits and tries again, and any other
                // state throws at once.
                if (file.UploadState == successState)
                {
                    break;
                }
                else if (file.UploadState != pendingState)
                {
                    throw new Exception(string.Format("Fileupload state is not success", file.UploadState));
                }
                await Task.Delay(TimeSpan.FromSeconds(waitTimeInSeconds));
                attempts--;
            }

            // Attempts reach zero only after sixty reads that all came back pending.
            if (file == null || attempts == 0)
            {
                throw new ArgumentNullException("File request did not completed in alloted time.");
            }

            return file;
        }

        /// <summary>
        /// createAppFunc builds the app update for the content version id, and the update is sent
        /// to the app with createdApp's Id.
        /// </summary>
        private async Task UpdateContentVersionAsync(Entity createdApp, CreateAppCallBack createAppFunc, string contentVersionId)
        {
            Log("Updating the published app with content version");
            await _client.DeviceAppManagement.MobileApps[createdApp.Id].Request().UpdateAsync(createAppFunc(contentVersionId));
        }

        private async Task UploadFileToAzureStorageAsync(string azureStorageUri, string tempFile)
        {
            Log("Uploadiong the application to Azure storage");
            await AzureStorageClient.UploadFileToAzureStorageAsync(azureStorageUri, tempFile);
        }

        private async Task CommitAppContentFileAsync(FileEncryptionInfo fileEncryptionInfo, string fileCommitUri)
        {
            Log("Committing the application to Azure storage");
            var commitRequestBody = new MobileAppContentFileCommitRequestBody
            {
                FileEncryptionInfo = fileEncryptionInfo
            };

            await _client.PostByteAsync<Entity>(fileCommitUri, commitRequestBody);
        }

        protected void Log(string text)
        {
            _messageContext.PostMessage(text);
        }
    }
}

/*
 * Publishes a macOS line-of-business app through Microsoft Graph. CreateAsync first creates the
 * app record from IntuneMacOSMobileApp.ToCreate. It then passes that record, the source file and
 * the group IDs to LobApplicationPublishClient, together with CreateNewAppWithContentId as a
 * callback that builds a MacOSLobApp carrying only the committed content version. On any failure
 * the error is logged, the created app is rolled back, and null is returned instead of a success
 * response.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Graph;
using IntuneMacPlugin.Extensions;
using IntuneMacPlugin.Models;
using IntuneMacPlugin.Lob;
using Welrotec.PatchPublisher.Core;
using Directory = System.IO.Directory;

namespace IntuneMacPlugin.Lob.MacOS
{
    public class MacOSApplicationPublisher : LobApplicationPublisherBase
    {
        public MacOSApplicationPublisher(GraphServiceClient client, MessageContext messageContext) : base(client, messageContext)
        {
        }
        public override async Task<Response> CreateAsync(IntuneMacMobileApp application)
        {
            MacOSLobApp newApp = null;
            try
            {
                // Throws InvalidCastException unless the application is an IntuneMacOSMobileApp,
                // and the catch below handles it.
                newApp = (MacOSLobApp)await CreateNewAppAsync(((IntuneMacOSMobileApp)application).ToCreate(), application).ConfigureAwait(continueOnCapturedContext: false);
                LobApplicationPublishClient publishClient = new LobApplicationPublishClient(Client, MessageContext);

                await publishClient.CreateApplication(newApp, new LobCreateAppContext
                {
                    SourceFile = ((IntuneMacOSMobileApp)application).SourceFile,
                    AppContentManifest = null,
                    CreateAppFunc = CreateNewAppWithContentId,
                    GroupObjectIds = application.GroupObjectIds
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                // If creation itself failed, newApp is still null when the rollback receives it.
                await RollbackApplication(newApp).ConfigureAwait(continueOnCapturedContext: false);
                return null;
            }
            Log("Publish completed.");
            return PublishAppResponse.SuccessResponse(newApp.Id);
        }

        internal override MobileLobApp CreateNewAppWithContentId(string contentVersionId)
        {
            MacOSLobApp macOsLobApp = new MacOSLobApp();
            // Only CommittedContentVersion is set; every other property is left unset.
            macOsLobApp.CommittedContentVersion = contentVersionId;

            return macOsLobApp;
        }


        private void CleanUpExtractDirectory(string extractedDirectory)
        {
            if (Directory.Exists(extractedDirectory))
                Directory.Delete(extractedDirectory, true);
        }


    }
}

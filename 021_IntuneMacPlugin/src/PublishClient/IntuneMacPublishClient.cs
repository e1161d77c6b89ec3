/*
 * Publishes one Mac package to Intune synchronously. The constructor signs in and builds the API
 * client; PublishPackage then converts the package data to an app, checks it and publishes it,
 * blocking on each async call. Progress messages go to the plugin log.
 */
using IntuneMacPlugin.Authentication;
using IntuneMacPlugin.BetaGraphApi;
using IntuneMacPlugin.Converter;
using IntuneMacPlugin.Extensions;
using System.Collections.Generic;
using System.Linq;
using IntuneMacPlugin.Lob.MacOS;
using static Welrotec.PatchPublisher.Logging.Logging;

namespace IntuneMacPlugin.PublishClient
{
    public class IntuneMacPublishClient
    {
        private readonly BetaGraphApiClient client;
        private readonly IntuneMacDeploymentData intuneDeploymentData;
        private readonly AuthResponse authResponse;
        private MessageContext _messageContext;

        /// <summary>
        /// Signs in synchronously during construction; a refused sign-in ends each publish call
        /// with its reason.
        /// </summary>
        public IntuneMacPublishClient(IntuneMacDeploymentData intuneDeploymentData)
        {
            var authClient = new GraphApiAuthClient();
            var context = new GraphApiAuthContext(intuneDeploymentData);
            authResponse = AsyncExecutor.RunSync(() => authClient.GetAccessTokenAsync(context)).Cast<AuthResponse>();
            _messageContext = new MessageContext(WriteLog);
            // A failed sign-in may leave no token; PublishPackage checks the sign-in result before
            // the client is used.
            client = new BetaGraphApiClient(authResponse?.AuthToken, _messageContext);
            this.intuneDeploymentData = intuneDeploymentData;
        }

        public PublishAppResponse PublishPackage(string svmJsonData,string sourceFile, string extension)
        {
            if (!authResponse.Success)
            {
                return new PublishAppResponse { ErrorCode = authResponse.ErrorCode, ErrorMessage = authResponse.ErrorMessage };
            }
            var converter = new IntuneJsonBuilder(svmJsonData);
            var applicationToCreate = converter.GetIntuneJson(sourceFile, extension);
            // A package without a bundle id ends here with an error response, before any Graph
            // call is made.
            if (string.IsNullOrEmpty(applicationToCreate.BundleId))
            {
                _messageContext.PostMessage("Invalid pkg file. Bundle Id missing");
                return PublishAppResponse.ErrorResponse("Null entity. Invalid pkg file.");
            }
            // With no stored ids, the app carries an empty list instead of null.
            applicationToCreate.GroupObjectIds = intuneDeploymentData.IntuneObjectIds ?? new List<string>();
            return AsyncExecutor.RunSync(() => client.PublishLobApplicationAsync(applicationToCreate)).Cast<PublishAppResponse>();
        }

        private void WriteLog(string message)
        {
            Logger.Info(message);
        }
    }
}

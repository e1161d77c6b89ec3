using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using IntuneMacPlugin.Lob.MacOS;
using Microsoft.Graph;

namespace IntuneMacPlugin.BetaGraphApi
{
    /// <summary>
    /// Graph (beta, address from GraphEndpoints) with a bearer token: publishes a macOS app, lists
    /// groups, checks that Intune's apps can be read.
    /// </summary>
    public class BetaGraphApiClient
    {
        private const string RollbackMessage = "Rolling back the created application.";
        private readonly MessageContext messageContext;

        public BetaGraphApiClient(string token, MessageContext messageContext)
        {
            this.messageContext = messageContext;
            Client = new GraphServiceClient(
                baseUrl: GraphEndpoints.GraphUri,
                authenticationProvider: new DelegateAuthenticationProvider(request =>
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token ?? string.Empty);
                    return Task.FromResult(0);
                }));
        }

        public GraphServiceClient Client { get; }

        /// <summary>
        /// Creates the app, uploads and commits its content and assigns it. A failure (the app
        /// rolled back) gives an error response with the message that the failure reported.
        /// </summary>
        public async Task<Response> PublishLobApplicationAsync(IntuneMacOSMobileApp application)
        {
            var messages = new List<string>();
            var context = new MessageContext(message =>
            {
                messages.Add(message);
                messageContext.PostMessage(message);
            });
            var response = await new MacOSApplicationPublisher(Client, context).CreateAsync(application).ConfigureAwait(false);
            return response ?? PublishAppResponse.ErrorResponse(messages.LastOrDefault(m => m != RollbackMessage) ?? "Publishing the application to Intune failed.");
        }

        /// <summary>All groups, or those whose display name starts with groupName; every page is read.</summary>
        public async Task<List<Group>> GetGroupsAsync(string groupName = null)
        {
            var request = Client.Groups.Request().Top(999);
            if (!string.IsNullOrEmpty(groupName))
                request = request.Filter($"startswith(displayName,'{groupName.Replace("'", "''")}')");
            var groups = new List<Group>();
            var page = await request.GetAsync().ConfigureAwait(false);
            while (page != null)
            {
                groups.AddRange(page.CurrentPage);
                page = page.NextPageRequest == null ? null : await page.NextPageRequest.GetAsync().ConfigureAwait(false);
            }
            return groups;
        }

        /// <summary>Reads one of Intune's apps: success when the token may manage Intune apps.</summary>
        public async Task<Response> TestConnectionAsync()
        {
            try
            {
                await Client.DeviceAppManagement.MobileApps.Request().Top(1).GetAsync().ConfigureAwait(false);
                return new Response { Success = true };
            }
            catch (ServiceException ex)
            {
                return new Response { ErrorCode = ex.Error?.Code ?? string.Empty, ErrorMessage = ex.Error?.Message ?? ex.Message };
            }
        }
    }
}

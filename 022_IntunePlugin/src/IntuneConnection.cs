using System;
using System.Threading.Tasks;
using IntuneMacPlugin;
using IntuneMacPlugin.Authentication;
using IntuneMacPlugin.BetaGraphApi;
using Microsoft.Graph;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace IntunePlugin
{
    /// <summary>
    /// A signed-in Graph client for one Intune connection: the connection's app registration signs
    /// in through IntuneMacPlugin's GraphApiAuthClient (client credentials); the Graph client is IntuneMacPlugin's
    /// BetaGraphApiClient's (GraphEndpoints address, bearer token).
    /// </summary>
    public class IntuneConnection
    {
        public IntuneDistributionSystem System { get; }
        public GraphServiceClient Client { get; }

        private IntuneConnection(IntuneDistributionSystem system, GraphServiceClient client)
        {
            System = system;
            Client = client;
        }

        /// <summary>The connection's settings (IDistributionSystemData.Data is the IntuneDistributionSystem as JSON).</summary>
        public static IntuneDistributionSystem ReadSystem(IDistributionSystemData data) =>
            JsonConvert.DeserializeObject<IntuneDistributionSystem>(data?.Data ?? "")
            ?? throw new ArgumentException("Invalid Intune connection data.");

        /// <summary>Signs in; a refused sign-in throws with the login's message.</summary>
        public static async Task<IntuneConnection> SignInAsync(IDistributionSystemData data)
        {
            var system = ReadSystem(data);
            var auth = (AuthResponse)await new GraphApiAuthClient().GetAccessTokenAsync(new GraphApiAuthContext(new IntuneMacDeploymentData
            {
                ClientId = system.ClientId,
                ClientSecret = system.ClientSecret,
                TenantId = system.TenantId
            })).ConfigureAwait(false);
            if (!auth.Success || string.IsNullOrEmpty(auth.AuthToken))
            {
                var code = string.IsNullOrEmpty(auth.ErrorCode) ? "" : $"Error Code :{auth.ErrorCode} ";
                throw new UnauthorizedAccessException($"Unable to sign in to Intune. {code}{auth.ErrorMessage}".TrimEnd());
            }

            return new IntuneConnection(system, new BetaGraphApiClient(auth.AuthToken, new MessageContext(_ => { })).Client);
        }
    }
}

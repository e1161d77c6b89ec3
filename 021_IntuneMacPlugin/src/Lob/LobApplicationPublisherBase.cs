/*
 * Base for app publishers. It shares the Graph client and message context and gives derived
 * classes app creation, rollback by deletion and logging, while CreateAsync and the builder for an
 * app with a content version are left to them.
 */
using System;
using System.Threading.Tasks;
using IntuneMacPlugin.Authentication;
using IntuneMacPlugin.Models;
using Microsoft.Graph;

namespace IntuneMacPlugin.Lob
{
    public abstract class LobApplicationPublisherBase : ILobApplicationPublisher
    {
        protected readonly GraphServiceClient Client;
        protected MessageContext MessageContext { get; }
        protected LobApplicationPublisherBase(GraphServiceClient client, MessageContext messageContext)
        {
            Client = client;
            MessageContext = messageContext;
        }

        public abstract Task<Response> CreateAsync(IntuneMacMobileApp application);

        protected virtual async Task<MobileApp> CreateNewAppAsync(MobileApp appToCreate, IntuneMacMobileApp application)
        {
            Log("Creating application in Intune.");
            return await Client.DeviceAppManagement.MobileApps.Request().AddAsync(appToCreate);
        }

        /// <summary>
        /// A null app means nothing was created, so nothing is deleted; a failed delete is rethrown
        /// to the caller.
        /// </summary>
        protected virtual async Task RollbackApplication(Entity createdApp)
        {
            try
            {
                if (createdApp != null)
                {
                    Log("Rolling back the created application.");
                    await Client.DeviceAppManagement.MobileApps[createdApp.Id].Request().DeleteAsync();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected void Log(string text)
        {
            MessageContext.PostMessage(text);
        }

        internal abstract MobileLobApp CreateNewAppWithContentId(string contentVersionId);
    }
}

/*
 * Links an app to its categories in Intune with one Graph POST per category, reporting progress
 * through the message context.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IntuneMacPlugin.BetaGraphApi;
using Microsoft.Graph;

namespace IntuneMacPlugin.Lob
{
    public class AppCategoryPublishClient
    {
        private readonly GraphServiceClient _client;
        private readonly MessageContext _messageContext;

        public AppCategoryPublishClient(GraphServiceClient client, MessageContext messageContext)
        {
            _client = client;
            _messageContext = messageContext;
        }

        internal async Task AddCategoriesAsync(MobileApp application, BetaGraphApiUriBuilder uriBuilder)
        {
            // With a null or empty list, nothing is posted and nothing is logged.
            if (application.Categories == null || !application.Categories.Any())
            {
                return;
            }

            Log($"Adding application categories to {application.DisplayName}");
            // Runs in sequence: each link finishes before the next one starts.
            foreach (var category in application.Categories)
            {
                await AddCategoryAsync(application.Id, category, uriBuilder);
            }
        }

        private async Task AddCategoryAsync(string mobileAppId, MobileAppCategory category, BetaGraphApiUriBuilder uriBuilder)
        {
            try
            {
                // The body refers to the category by its Graph URI in an @odata.id field.
                var stringValue = $"{{'@odata.id': '{uriBuilder.BuildCategoryUri(category.Id)}'}}";
                await _client.PostJsonAsync<Entity>(uriBuilder.BuildAddAppCategoryUri(mobileAppId), stringValue);
            }
            catch (Exception ex)
            {
                // A failed link is only logged, so the remaining categories are still tried and
                // publishing goes on.
                Log($"Error while adding app category {category.DisplayName}. error {ex.Message} ");
            }
        }

        protected void Log(string text)
        {
            _messageContext.PostMessage(text);
        }
    }
}

using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Graph;

namespace IntuneMacPlugin.BetaGraphApi
{
    /// <summary>
    /// Requests to Graph addresses that the SDK has no builder for (the content-version and file
    /// calls), sent through the client's own authentication, HTTP provider and serializer: an answer
    /// that is not a success throws ServiceException; an empty answer gives default(T).
    /// </summary>
    public static class GraphServiceClientExtensions
    {
        public static Task<T> GetAsync<T>(this GraphServiceClient client, string uri) =>
            client.SendAsync<T>(HttpMethod.Get, uri, null);

        /// <summary>POSTs the text as JSON; an empty text posts an empty object.</summary>
        public static Task<T> PostStringAsync<T>(this GraphServiceClient client, string uri, string content) =>
            client.PostJsonAsync<T>(uri, string.IsNullOrEmpty(content) ? "{}" : content);

        public static Task<T> PostJsonAsync<T>(this GraphServiceClient client, string uri, string json) =>
            client.SendAsync<T>(HttpMethod.Post, uri, Json(Encoding.UTF8.GetBytes(json ?? "{}")));

        /// <summary>POSTs the object serialized by the client (UTF-8 JSON bytes).</summary>
        public static Task<T> PostByteAsync<T>(this GraphServiceClient client, string uri, object body) =>
            client.SendAsync<T>(HttpMethod.Post, uri, Json(Encoding.UTF8.GetBytes(client.HttpProvider.Serializer.SerializeObject(body) ?? "{}")));

        private static HttpContent Json(byte[] bytes)
        {
            var content = new ByteArrayContent(bytes);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            return content;
        }

        private static async Task<T> SendAsync<T>(this GraphServiceClient client, HttpMethod method, string uri, HttpContent content)
        {
            using (var request = new HttpRequestMessage(method, uri) { Content = content })
            {
                if (client.AuthenticationProvider != null)
                    await client.AuthenticationProvider.AuthenticateRequestAsync(request).ConfigureAwait(false);
                using (var response = await client.HttpProvider.SendAsync(request, HttpCompletionOption.ResponseContentRead, CancellationToken.None).ConfigureAwait(false))
                {
                    var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return string.IsNullOrWhiteSpace(text) ? default(T) : client.HttpProvider.Serializer.DeserializeObject<T>(text);
                }
            }
        }
    }
}

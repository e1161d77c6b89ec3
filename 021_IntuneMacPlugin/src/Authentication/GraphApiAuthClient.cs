/*
 * Requests an app-only access token with a form POST, and turns every outcome into an AuthResponse
 * instead of throwing. A network failure or timeout gives a message only. A successful status with
 * a token gives the token. Any other answer is mined for an error code and message, and codes
 * found in Constants.AuthErrorMap are preferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace IntuneMacPlugin.Authentication
{
    /// <summary>
    /// Gets an app-only token for Graph: client-credentials grant at {authority}/oauth2/token. A
    /// refused sign-in comes back as an AuthResponse without token, its code and message taken from
    /// the answer (known codes read as Constants.AuthErrorMap says).
    /// </summary>
    public class GraphApiAuthClient
    {
        /// <summary>
        /// One client is shared by all calls. The 100-second timeout surfaces as
        /// TaskCanceledException, which is caught below.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };

        public async Task<Response> GetAccessTokenAsync(GraphApiAuthContext context)
        {
            // A missing client id or secret is sent as an empty field, so the server rejects the
            // request instead of the form failing to build.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = context.ClientId ?? "",
                ["client_secret"] = context.ClientSecret ?? "",
                ["resource"] = context.Resource
            });
            string body;
            bool ok;
            try
            {
                using (var response = await Http.PostAsync(context.Authority + "/oauth2/token", form).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    ok = response.IsSuccessStatusCode;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                return new AuthResponse { ErrorMessage = $"Unable to reach {context.Authority}: {ex.Message}" };
            }

            JObject json = null;
            // A body that is not JSON leaves json null. Every lookup below then yields null, and
            // the raw body becomes the message.
            try { json = JObject.Parse(body); } catch (Newtonsoft.Json.JsonException) { }
            var token = (string)json?["access_token"];
            if (ok && !string.IsNullOrEmpty(token))
                return new AuthResponse { Success = true, AuthToken = token };

            var codes = (json?["error_codes"] as JArray)?.Select(c => c.ToString()).ToList() ?? new List<string>();
            var error = (string)json?["error"];
            // The error_codes entries are tried in order before the error field. For codes ["A",
            // "B"] with only B in the map, known is B and its mapped text is the message.
            var known = codes.Concat(new[] { error }).FirstOrDefault(c => c != null && Constants.AuthErrorMap.ContainsKey(c));
            return new AuthResponse
            {
                ErrorCode = known ?? codes.FirstOrDefault() ?? error ?? string.Empty,
                ErrorMessage = known != null ? Constants.AuthErrorMap[known] : (string)json?["error_description"] ?? body
            };
        }
    }
}

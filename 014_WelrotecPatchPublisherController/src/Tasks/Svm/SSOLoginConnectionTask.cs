/*
 * Asks an SVM server whether a user name may log in through single sign-on and, if so, returns the
 * redirect URL from its reply. TestSSOConnection builds its own HttpClient from the connection
 * context and aims it at either the on-premises site or the cloud SVM API. It posts the user name
 * as a form field to the sso_login action and reads the JSON reply as SSOAuthentication. Setup,
 * transport, HTTP-status and reply failures all come back as a Response with null Data and an
 * Error message; ExecuteTaskAsync only adds progress messages.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class SSOLoginConnectionTask
    {
        /// <summary>
        /// Sent as the User-Agent header of the SSO request.
        /// </summary>
        public const string UserAgent = "Software Vulnerability Manager Patch Daemon";

        public async Task<Response<string>> ExecuteTaskAsync(ISvmTestConnectionContext connectionContext, ISSOLoginRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching Idp URL from SVM started.");
                var response = await TestSSOConnection(connectionContext, requestContext, reportMessage);
                // TestSSOConnection returns a Response object on every path, so this message reads
                // completed even when Error is set. Success has to be read from Data.
                reportMessage(response != null ? "Fetching Idp URL from SVM completed." : "Fetching Idp URL from SVM failed.");
                return response;
            }
            catch (Exception ex)
            {
                return new Response<string>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<string>> TestSSOConnection(ISvmTestConnectionContext data, ISSOLoginRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                var client = new HttpClient(PublisherProxy.GetClientProxy(data));

                Uri svmApiUri;
                // For on-premises servers, SiteUrl is used as the host name, with https when
                // UseSsl is set and http otherwise. For example, UseSsl true gives a base address
                // of https plus the SiteUrl host on the default port.
                if (data.ConnectionData.IsOnPrem)
                {
                    svmApiUri = new UriBuilder(data.ConnectionData.UseSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, data.ConnectionData.SiteUrl).Uri;
                }

                else
                {
                    // Cloud connections ignore SiteUrl and UseSsl.
                    svmApiUri = Constants.CloudSvmApiUri;
                }
                client.BaseAddress = svmApiUri;
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // Accept-Encoding offers gzip at quality 1 and any other encoding at quality 0.5,
                // so gzip is preferred.
                client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip", 1));
                client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("*", 0.5));
                client.DefaultRequestHeaders.Add("User-Agent", UserAgent);

                // Because of the leading slash, resolving this path against BaseAddress replaces
                // any path in the base. The action travels in the query string, while the user
                // name travels in the body.
                var apiEndpoint = "/csi/api/?&action=sso_login";
                // user name as per user entered
                var requestData = $"sso_username={requestContext.Sso_Username}";

                // Only this message's URI and content are used; PostAsync sends them with the
                // client's default headers.
                var request = MakePostRequest(apiEndpoint, requestData);

                reportMessage("Attempting for Single Sign-On Authentication " + svmApiUri);

                try
                {

                    using (HttpResponseMessage response = await client.PostAsync(request.RequestUri, request.Content))
                    {
                        // A non-success status becomes an error such as "Not Found (NotFound)",
                        // the reason phrase followed by the status name, and the body is not read.
                        if (!response.IsSuccessStatusCode)
                        {
                            var errorMessage = response.ReasonPhrase + " (" + response.StatusCode + ")";
                            return new Response<string>(data: null)
                            {
                                Error = new Error()
                                {
                                    Message = errorMessage
                                }
                            };
                        }
                        var content = response.Content.ReadAsStringAsync().Result;                          
                        // An empty body deserializes to null, which makes reading Response below
                        // throw; the inner catch turns that into an Error.
                        var authenticationData = JsonConvert.DeserializeObject<SSOAuthentication>(content);
                       try
                        {
                            // A Response of 1 means the user was found, and RedirectUrl becomes
                            // Data. Any other value is treated as failure, with the server's
                            // Reason as the message.
                            if (authenticationData.Response == 1)
                            {
                                reportMessage("Successfully connected to " + svmApiUri);
                                reportMessage("User found, proceeding for authentication.");
                                return new Response<string>(authenticationData.RedirectUrl);
                            }
                            else
                            {
                                var finalReason = authenticationData.Reason;
                                reportMessage("ERROR: " + finalReason + " ");
                                return new Response<string>(data: null)
                                {
                                    Error = new Error()
                                    {
                                        Message = finalReason
                                    }
                                };
                            }
                        }
                        catch (Exception ex)
                        {
                            return new Response<string>(data: null)
                            {
                                Error = new Error()
                                {
                                    Exception = ex,
                                    Message = ex.Message
                                }
                            };
                        }
                    }
                }
                catch (Exception e)
                {
                    // The inner exception's message is preferred because, for wrapped transport
                    // errors, it carries the underlying cause.
                    return new Response<string>(data: null)
                    {
                        Error = new Error()
                        {
                            Exception = e,
                            Message = e.InnerException?.Message ?? e.Message
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // This catches failures before any request is sent, such as a SiteUrl that
                // UriBuilder rejects.
                return new Response<string>(data: null)
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }
        private HttpRequestMessage MakePostRequest(string api, string data)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, api)
            {
                Content = new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded")
            };
            // StringContent adds a charset parameter to Content-Type; removing and re-adding the
            // header leaves exactly application/x-www-form-urlencoded.
            request.Content.Headers.Remove("Content-Type");
            request.Content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }
    }
}

/*
 * Tests credentials against an SVM server by posting a manual login form and, on success, returns
 * the uid token the server hands back. ExecuteTaskAsync brackets the test with progress messages.
 * TestSvmConnection builds an HttpClient from PublisherProxy, picks an on-premises or cloud base
 * address, sends the request built by MakePostRequest and maps each outcome to a Response. Every
 * failure path, whether an HTTP status, an SVM-reported reason or an exception, returns null data
 * with an Error instead of throwing.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class TestSvmConnectionTask
    {
        /// <summary>
        /// Sent as the User-Agent header on the login request.
        /// </summary>
        public const string UserAgent = "Software Vulnerability Manager Patch Daemon";
        public async Task<Response<string>> ExecuteTaskAsync(ISvmTestConnectionContext data, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Testing SVM connection.");
                var response = await TestSvmConnection(data, reportMessage);
                reportMessage("Finished testing SVM connection.");
                return response;
            }
            catch (Exception exception)
            {
                return new Response<string>(null)
                {
                    Error = new Error
                    {
                        Exception = exception,
                        Message = exception.Message
                    }
                };
            }
        }

        private async Task<Response<string>> TestSvmConnection(ISvmTestConnectionContext data, Action<string> reportMessage)
        {
            try
            {
                // The message handler comes from PublisherProxy.GetClientProxy for this context.
                var httpClient = new HttpClient(PublisherProxy.GetClientProxy(data));

                var svmApiUri = data.ConnectionData.IsOnPrem ? new UriBuilder(data.ConnectionData.UseSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, $"{data.ConnectionData.SiteUrl}").Uri : Constants.CloudSvmApiUri;
                httpClient.BaseAddress = svmApiUri;
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // gzip is preferred at quality 1, and any other encoding is accepted at 0.5.
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip", 1));
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("*", 0.5));
                httpClient.DefaultRequestHeaders.Add("User-Agent", UserAgent);
                // Both fields are URL-encoded so characters such as & or = in the credentials stay
                // inside their own field; for example, the password a&b is sent as a%26b.
                var requestContent = $"username={HttpUtility.UrlEncode(data.ConnectionData.Username)}&password={HttpUtility.UrlEncode(data.ConnectionData.Password)}";
                var postRequestMessage = MakePostRequest($"/sccm/api/?action=manuallogin", requestContent);
                reportMessage($"Attempting to connect SVM server: {svmApiUri}");
                try
                {
                    using (var response = await httpClient.SendAsync(postRequestMessage))
                    {
                        // A non-success status becomes an error built from the reason phrase and
                        // the status code name, for example "Not Found (NotFound)" for a 404.
                        if (!response.IsSuccessStatusCode)
                        {
                            var errorMessage = response.ReasonPhrase + " (" + response.StatusCode + ")";
                            return new Response<string>(null)
                            {
                                Error = new Error
                                {
                                    Message = errorMessage
                                }
                            };
                        }
                        else
                        {
                            // The body is parsed as dynamic JSON, so member access below is bound
                            // at run time and a missing or mistyped field throws inside the
                            // following try.
                            dynamic result = JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result);
                            try
                            {
                                // A response value of 1 means success; any other value is treated
                                // as a failure that carries a reason field.
                                if (result.response == 1) //Success
                                {
                                    reportMessage($"Successfully connected to: {svmApiUri}");
                                    reportMessage("Connection successful.");
                                    var uid = result.uid.ToString();
                                    // Shows the first 12 characters and masks the rest; for
                                    // example, a 32-character uid prints 12 characters and then 20
                                    // asterisks. A uid shorter than 12 characters makes Substring
                                    // throw, and the catch below turns that into an error
                                    // response.
                                    var token = string.Format("{0}{1}", uid.Substring(0, 12), new string('*', uid.Length - 12));
                                    reportMessage("Token fetched: " + token + " ");
                                    // The caller gets back the unmasked uid.
                                    return new Response<string>(uid);
                                }
                                else
                                {
                                    string failureReason = result.reason.ToString();
                                    reportMessage(string.Format("ERROR: Unable to obtain a token from SVM server. {0} ", failureReason));
                                    return new Response<string>(null)
                                    {
                                        Error = new Error
                                        {
                                            Message = failureReason
                                        }
                                    };
                                }
                            }
                            catch (Exception ex)
                            {
                                return new Response<string>(null)
                                {
                                    Error = new Error
                                    {
                                        Exception = ex,
                                        Message = ex.Message
                                    }
                                };
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Send failures often wrap the more useful cause, so the inner exception's
                    // message is preferred when there is one.
                    return new Response<string>(null)
                    {
                        Error = new Error
                        {
                            Exception = ex,
                            Message = ex.InnerException?.Message ?? ex.Message
                        }
                    };
                }
            }

            catch (Exception exception)
            {
                // Catches failures while setting up the client or the request, before anything is
                // sent.
                return new Response<string>(null)
                {
                    Error = new Error
                    {
                        Exception = exception,
                        Message = exception.Message
                    }
                };
            }
        }

        // Make Post API request.
        private HttpRequestMessage MakePostRequest(string api, string data)
        {
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, api)
            {
                Content = new StringContent(data, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")
            };
            // StringContent sets Content-Type with a charset parameter; replacing it leaves
            // exactly application/x-www-form-urlencoded.
            httpRequestMessage.Content.Headers.Remove("Content-Type");
            httpRequestMessage.Content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            return httpRequestMessage;
        }
    }
}

/*
 * Sends HTTP calls to the server named in the connection data and puts each outcome into a
 * Response instead of throwing. CreateNewWebRequest builds every request: it logs the path,
 * applies the configured proxy, sets the verb, adds the tenant and Authorization headers and sets
 * Accept. JsonWebRequestCall writes an optional JSON body. UploadBlobWebRequestCall writes raw
 * chunk bytes over a connection set up for long transfers. Both wait on the blocking GetResponse
 * and close the reply afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.Extensions;

namespace WorkspaceOnePlugin.Helpers
{
    internal class RestHelper
    {
        private readonly WorkspaceOneDistributionSystem connectionData;

        internal RestHelper(WorkspaceOneDistributionSystem connectionData)
        {
            this.connectionData = connectionData;
        }
#pragma warning disable S103 // Lines should not be too long

        /// <summary>
        /// A null or empty fileData sends the POST with no body. The cancellation token only
        /// reaches the body write; opening the stream and GetResponse do not observe it.
        /// </summary>
        internal async Task<Response> UploadBlobWebRequestCall(Uri url, byte[] fileData, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            HttpWebResponse response = null;
            var httpResponse = new Response();
            try
            {
                var httpMethod = HttpMethod.Post;
                var request = CreateNewWebRequest(url, httpMethod, settings, Constants.UriConstants.AcceptTypeJson);
                if (fileData != null && fileData.Length > 0)
                {
                    request.ContentType = Constants.UriConstants.AcceptTypeJson;
                    request.ContentLength = fileData.Length;
                    // This must run before GetRequestStream, because HttpWebRequest rejects
                    // changes to these settings once the request stream has been obtained.
                    PrepareLargeFileRequest(request);
                    using (var outStream = request.GetRequestStream())
                    {
                        await outStream.WriteAsync(fileData, 0, fileData.Length, cancellationToken);
                    }
                }

                // SetResponse runs before the finally block closes the response, so it must read
                // anything it needs from the body inside that call.
                response = (HttpWebResponse)request.GetResponse();
                httpResponse.SetResponse(response, httpMethod);
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (Exception ge)
            {
                httpResponse.SetError(ge);
            }
            finally
            {
                response?.Close();
            }
            return httpResponse;
        }
        /// <summary>
        /// jsonData is optional. When it is null or empty, no body is written and no content is
        /// logged.
        /// </summary>
        internal Response JsonWebRequestCall(Uri url, HttpMethod httpMethod,  IPatchPublisherSettings settings, string jsonData = null)
        {
            HttpWebResponse response = null;
            var httpResponse = new Response();
            try
            {
                var request = CreateNewWebRequest(url, httpMethod, settings, Constants.UriConstants.AcceptTypeJson);
                if (!string.IsNullOrEmpty(jsonData))
                {
                    // The body is logged pretty-printed through the optional HttpContent callback.
                    // Nothing is logged when no callback is set.
                    WorkspaceOneSystemLogger.Log.HttpContent?.Invoke(Utilities.FormatJsonString(jsonData), httpMethod);
                    request.ContentType = Constants.UriConstants.AcceptTypeJson;
                    // ContentLength counts UTF-8 bytes, not characters, which matches the
                    // StreamWriter's default UTF-8 encoding without a byte order mark. For "é" the
                    // string length is 1, but 2 bytes are sent.
                    request.ContentLength = new UTF8Encoding().GetBytes(jsonData).Length;
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(jsonData);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }

                response = (HttpWebResponse)request.GetResponse();
                httpResponse.SetResponse(response, httpMethod);
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (Exception ge)
            {
                httpResponse.SetError(ge);
            }
            finally
            {
                response?.Close();
            }
            return httpResponse;
        }
#pragma warning restore S103 // Lines should not be too long
        private WebRequest CreateNewWebRequest(Uri url, HttpMethod httpMethod, IPatchPublisherSettings settings, string acceptType)
        {
            WorkspaceOneSystemLogger.Log.HttpRequest?.Invoke(url.AbsolutePath, httpMethod);
            // Headers are set on each request rather than shared, because the Authorization value
            // is computed from this request's URL.
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(url);
            httpWebRequest.Proxy = Welrotec.PatchPublisher.Core.PublisherProxy.GetWebProxy(settings);
            httpWebRequest.Method = httpMethod.ToString();
            var headerData = GetHeaders(url);
            if (headerData != null)
            {
                foreach (var header in headerData)
                {
                    SetHeader(httpWebRequest, header);
                }
            }
            if (!string.IsNullOrEmpty(acceptType))
            {
                httpWebRequest.Accept = acceptType;
            }

            return httpWebRequest;
        }
        /// <summary>
        /// Prepares an upload request for large bodies: no keep-alive, no timeout (-1 is
        /// Timeout.Infinite) and HTTP/1.0.
        /// </summary>
        private void PrepareLargeFileRequest(WebRequest rq)
        {
            var hrq = (HttpWebRequest)rq;
            hrq.KeepAlive = false;
            hrq.Timeout = -1;
            hrq.ProtocolVersion = HttpVersion.Version10;
        }
        /// <summary>
        /// Returns a fresh list on each call, holding the tenant code and an Authorization value
        /// computed for the given URL.
        /// </summary>
        private List<KeyValuePair<string, string>> GetHeaders(Uri url)
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("aw-tenant-code", connectionData.TenantId),
                new KeyValuePair<string, string>("Authorization", connectionData.GetAuthorizationHeader(url))
            };
        }

        /// <summary>
        /// Uses the NameValueCollection indexer, which replaces any existing value for the key
        /// instead of appending to it.
        /// </summary>
        private void SetHeader(WebRequest req, KeyValuePair<string, string> headerPair)
        {
            ((NameValueCollection)req.Headers)[headerPair.Key] = headerPair.Value;
        }

    }
}

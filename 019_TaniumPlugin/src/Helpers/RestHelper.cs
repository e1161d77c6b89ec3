/*
 * Wraps the REST calls the plugin makes to its distribution server. Most public methods build a
 * fresh HttpClient on a proxy-aware handler, add the session token from the connection data given
 * to the constructor, send one request and return a Response. Exceptions are caught, stored with
 * SetError and logged rather than thrown, so callers must check the result they get back.
 * UploadTempFile pulls the file through the GetNextChunk iterator and sends one PUT per chunk.
 * GetSoftwarePackageDetails polls one URL until the server reports the package ready or the
 * attempt limit runs out.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TaniumPlugin.Extensions;
using TaniumPlugin.Models;
namespace TaniumPlugin.Helpers
{
    internal class RestHelper
    {
        /// <summary>
        /// Read on every request for the "session" header, and by GetHeaders for the "token" and
        /// Authorization values. No method here assigns it after construction.
        /// </summary>
        private readonly TaniumDistributionSystem connectionData;
        private const string CreateTempFailed = "Create temp file entry to Tanium Failed.";
        private const string CreateTempSuccess = "Create temp file entry to Tanium successful.";
        private const int TokenVisibleLength = 32;
        /// <summary>
        /// Raw bytes per upload chunk: 6 × 1024 × 1024 = 6,291,456. After base64 encoding, a full
        /// chunk becomes 8,388,608 characters, since every 3 bytes turn into 4 characters.
        /// </summary>
        private const int ChunkSize = 6 * 1024 * 1024;

        internal RestHelper(TaniumDistributionSystem connectionData)
        {
            this.connectionData = connectionData;
        }

        /// <summary>
        /// Posts a JSON body that holds only a session value, with the same token also sent as a
        /// header. Failures come back in the Response instead of being thrown.
        /// </summary>
        internal async Task<Response> JsonWebRequestCallAsync(Uri url, HttpMethod httpMethod, IPatchPublisherSettings settings, TaniumDistributionSystem connection, string jsonData = null)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                // The jsonData argument is always replaced here, so whatever the caller passes is
                // never sent. The body is built from connection.Token, while the session header below
                // uses connectionData.Token.
                jsonData = "{\"session\":\"" + connection.Token + "\"}";
                // The masked copy keeps the 12-character prefix and replaces everything after it
                // with asterisks. This hides the token and the closing quote and brace. For a
                // token "abc", jsonData is 17 characters long, so the log shows the prefix
                // followed by 5 asterisks.
                const string sessionPrefix = "{\"session\":\"";
                var jsonDataForLog = sessionPrefix + new string('*', jsonData.Length - sessionPrefix.Length);

                Logging.Logger.Info($"Request testConnection entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonDataForLog})");

                // The handler is created per call and owned by this client, so disposing the
                // client also disposes the handler and its proxy settings.
                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        // TryAddWithoutValidation skips header-format checks and returns false
                        // instead of throwing, so an unusual token value cannot abort the request
                        // here.
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);
                        httpResponseMessage = await client.SendAsync(requestMessage);
                        // SendAsync buffers the whole response body by default, so SetResponse can
                        // read it even where another method calls it after the client has been
                        // disposed.
                        response.SetResponse(httpResponseMessage, httpMethod);
                    }
                }
            }
            catch (WebException we)
            {
                response.SetError(we);
                this.LogWebExceptionDetails(we, response.StatusCode);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }

            return response;
        }

        /// <summary>
        /// Sends a GET with only the session header and no body. Which groups are listed depends
        /// entirely on the URL the caller builds.
        /// </summary>
        internal async Task<Response> GetComputerGroups(Uri url, IPatchPublisherSettings settings, Action<String> reportMessage)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Get;
                // Only the host is reported, not the path or query. If reportMessage is null, this
                // throws inside the try and ends up as the Response error.
                reportMessage($"Get Computer groups API call. (httpMethod: {httpMethod}, url: {url.Host})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }

            return response;
        }

        /// <summary>
        /// Uploads a local file to one URL in sequential PUT requests, each carrying one
        /// base64-encoded chunk. Progress is logged after each chunk, and the returned Response
        /// reflects the last request made.
        /// </summary>
        internal async Task<Response> UploadTempFile(Uri url, TaniumActionData data, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = new HttpMethod("PUT");

                Logging.Logger.Info($"Request upload temp file entry. (httpMethod: {httpMethod}, url: {url})");

                int total_Bytes_sent = 0;
                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (FileStream fileStream = new FileStream(data.File.LocalPath, FileMode.Open, FileAccess.Read))
                    {
                        // Used only for the log line. For a FileSize of 13,000,000, 13,000,000 /
                        // 6,291,456 ≈ 2.07, which rounds up to 3 chunks. A FileSize of 0 gives 0,
                        // and an empty file never enters the loop, so the default Response is
                        // returned.
                        int totalChunks = (int)Math.Ceiling(data.FileSize / (double)ChunkSize);
                        Logging.Logger.Info($"(FileSize: {data.FileSize}, ChunkSize: {ChunkSize}, TotalChunks: {totalChunks}), Sha256HashValue: {data.RevisedSha256Hash}");
                        // GetNextChunk is lazy and reads from fileStream only while this loop
                        // runs, which is why the foreach sits inside the stream's using block.
                        foreach (var chunk in GetNextChunk(fileStream, ChunkSize))
                        {
                            string base64Data = Convert.ToBase64String(chunk);
                            // Counts raw file bytes, not base64 characters, and is driven by
                            // data.FileSize rather than the chunk's real length. For 13,000,000
                            // bytes, the third chunk adds 13,000,000 − 12,582,912 = 417,088.
                            var contentLength = (int)Math.Min(ChunkSize, data.FileSize - total_Bytes_sent);

                            using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                            {
                                // Unlike TryAddWithoutValidation elsewhere, Headers.Add validates
                                // the value and throws on a malformed one. Such a throw lands in
                                // the outer catch before any chunk is sent.
                                requestMessage.Headers.Add("session", this.connectionData.Token);
                                // The media type given to StringContent is overwritten on the next
                                // line, so the request goes out with the plain-text content type
                                // and a UTF-8 body.
                                requestMessage.Content = new StringContent(base64Data, Encoding.UTF8, Constants.UriConstants.AcceptTypeOctet);
                                requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypePlainText);
                                httpResponseMessage = await client.SendAsync(requestMessage);
                                // Each chunk overwrites the response, so the caller only sees the
                                // status of the last chunk sent. A failing chunk stops the
                                // loop.
                                response.SetResponse(httpResponseMessage, httpMethod);
                                total_Bytes_sent += contentLength;
                                Logging.Logger.Info("Response status: " + (int)httpResponseMessage.StatusCode + " Json Response: " + response.JsonData);
                                Logging.Logger.Info($"Sent {total_Bytes_sent}/{data.FileSize} bytes");
                                if (!httpResponseMessage.IsSuccessStatusCode)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// Registers a temporary file entry by posting its size, e.g. fileSize 1048576 gives the
        /// body {"size":1048576}. On success it returns the id read from data.id in the response
        /// JSON.
        /// </summary>
        internal async Task<string> CreateTempFile(Uri url, long fileSize, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();
            // Stays empty unless a successful response yields an id, so any exception path returns
            // an empty string.
            string fileId = string.Empty;

            try
            {
                HttpMethod httpMethod = HttpMethod.Post;
                var payload = new { size = fileSize };
                var jsonData = JsonConvert.SerializeObject(payload);

                Logging.Logger.Info($"Request create temp file entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonData})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);
                        httpResponseMessage = await client.SendAsync(requestMessage);
                        response.SetResponse(httpResponseMessage, httpMethod);
                    }
                }

                if (response.IsSuccess)
                {
                    // Parsed as a dynamic JSON object. If "data" is missing from the body, reading
                    // .id throws at run time, and the general catch returns the still-empty
                    // fileId.
                    dynamic resultData = JsonConvert.DeserializeObject<object>(response.JsonData);
                    fileId = resultData.data.id;

                    if (string.IsNullOrEmpty(fileId))
                    {
                        Logging.Logger.Error($"Create temp file entry to Tanium Failed. ");
                        Logging.Logger.Response((int)response.StatusCode, $"Create temp file entry to Tanium Failed. (FileId: '{fileId}', Response Message: '{response.JsonData}', Response Error Message: '{response.Error.Message}')");
                    }
                    else
                    {
                        Logging.Logger.Info($"Create temp file entry to Tanium successful. ");
                        Logging.Logger.Response((int)response.StatusCode, $"Create temp file entry to Tanium successful. (FileId: '{fileId}', Response Message: '{response.JsonData}', Response Error Message: '{response.Error.Message}')");
                    }
                }
                else
                {
                    Logging.Logger.Error($"{CreateTempFailed} (FileId: '{fileId}', Status: '{(int)response.StatusCode}', Response Message: '{response.JsonData}', Response Error Message: '{response.Error.Message}')");
                    // On a non-success status, the raw response body is returned where an id would
                    // be. A non-empty return value therefore does not by itself mean the entry was
                    // created.
                    return response.JsonData;
                }
            }
            catch (WebException we)
            {
                response.SetError(we);
                this.LogWebExceptionDetails(we, response.StatusCode);
                return fileId;
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
                return fileId;
            }
            return fileId;
        }

        /// <summary>
        /// Writes the exception details under the status code held by the Response after SetError,
        /// so the record carries whatever code SetError leaves there.
        /// </summary>
        private void LogWebExceptionDetails(WebException we, HttpStatusCode statusCode)
        {
            Logging.Logger.Response((int)statusCode, $"StackTrace: {we.StackTrace}, ExceptionMessage: {we.Message}, ExceptionFullName: {we.GetType().FullName}, StatusCode: {(int)statusCode}, InnerException: {we.InnerException}");
        }

        /// <summary>
        /// Same record as the WebException variant, plus the enum name of the status next to its
        /// number.
        /// </summary>
        private void LogExceptionDetails(Exception e, HttpStatusCode statusCode)
        {
            Logging.Logger.Response((int)statusCode, $"StackTrace: {e.StackTrace}, ExceptionMessage: {e.Message}, ExceptionFullName: {e.GetType().FullName}, StatusCode: {(int)statusCode}, Status: {statusCode}, InnerException: {e.InnerException}");
        }

        /// <summary>
        /// Posts the app data serialized with Json.NET default settings. The request is built the
        /// same way as CreateSoftware; the two differ only in the URL the caller passes and the log
        /// text.
        /// </summary>
        internal async Task<Response> ValidateCreateSoftware(Uri url, TaniumAppData taniumAppData, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Post;
                // The full serialized payload is also written to the info log on the next line.
                var jsonData = JsonConvert.SerializeObject(taniumAppData);

                Logging.Logger.Info($"Request validate create software entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonData})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// Posts the serialized app data and returns the Response unchanged, so status and body
        /// checks are left to the caller.
        /// </summary>
        internal async Task<Response> CreateSoftware(Uri url, TaniumAppData taniumAppData, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Post;
                var jsonData = JsonConvert.SerializeObject(taniumAppData);

                Logging.Logger.Info($"Request create software entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonData})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// A bodiless GET. The content set that is looked up is determined wholly by the URL the
        /// caller passes.
        /// </summary>
        internal async Task<Response> GetContentSetByName(Uri url, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Get;

                Logging.Logger.Info($"Request get content set by name entry. (httpMethod: {httpMethod}, url: {url})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// Posts the serialized content set model as JSON and hands back the raw Response.
        /// </summary>
        internal async Task<Response> CreateContentSet(Uri url, ContentSetModel contentSetEntry, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Post;
                var jsonData = JsonConvert.SerializeObject(contentSetEntry);

                Logging.Logger.Info($"Request create content set entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonData})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// Posts the serialized deployment data as JSON. The server's reply, success or failure,
        /// reaches the caller only through the Response.
        /// </summary>
        internal async Task<Response> CreateDeployment(Uri url, TaniumDeployData taniumDeployData, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();

            try
            {
                HttpMethod httpMethod = HttpMethod.Post;
                var jsonData = JsonConvert.SerializeObject(taniumDeployData);

                Logging.Logger.Info($"Request create deployment entry. (httpMethod: {httpMethod}, url: {url}, payload: {jsonData})");

                using (var client = new HttpClient(GetHandlerForClient(settings)))
                {
                    using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                    {
                        requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);
                        requestMessage.Content = new StringContent(jsonData);
                        requestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(Constants.UriConstants.AcceptTypeJson);

                        httpResponseMessage = await client.SendAsync(requestMessage);
                    }
                }
                response.SetResponse(httpResponseMessage, httpMethod);
            }
            catch (Exception e)
            {
                response.SetError(e);
                this.LogExceptionDetails(e, response.StatusCode);
            }
            return response;
        }

        /// <summary>
        /// Polls the package URL until the response's data.allFilesCachedOnTaniumServer is true. It
        /// returns true once that happens, or false after MaxLoopIterationCount attempts.
        /// </summary>
        internal async Task<bool> GetSoftwarePackageDetails(Uri url, IPatchPublisherSettings settings)
        {
            HttpResponseMessage httpResponseMessage = null;
            Response response = new Response();
            bool packagePublishCompleted = false;
            int loopIterationCount = 0;

            // Every pass counts as one attempt, whether it succeeds, fails on status or throws,
            // because the counter is raised in the finally block.
            while (!packagePublishCompleted && loopIterationCount < Constants.AssignmentConstants.MaxLoopIterationCount) 
            { 
                try
                {
                    HttpMethod httpMethod = HttpMethod.Get;

                    Logging.Logger.Info($"Get Package Details on iteration {loopIterationCount}. (httpMethod: {httpMethod}, url: {url})");

                    using (var client = new HttpClient(GetHandlerForClient(settings)))
                    {
                        using (var requestMessage = new HttpRequestMessage(httpMethod, url))
                        {
                            requestMessage.Headers.TryAddWithoutValidation("session", this.connectionData.Token);

                            httpResponseMessage = await client.SendAsync(requestMessage);
                        }
                    }
                    response.SetResponse(httpResponseMessage, httpMethod);
                    Logging.Logger.Info("Response status: " + httpResponseMessage.StatusCode + "Json Response: " + response.JsonData);

                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        dynamic resultData = JsonConvert.DeserializeObject(response.JsonData);
                        // The null-conditional chain stops at a missing object, but the resulting
                        // value still has to be usable as a bool for the if to pass.
                        if (resultData?.data?.allFilesCachedOnTaniumServer)
                        {
                            packagePublishCompleted = true;
                            Logging.Logger.Info("Package published successfully, is Ready to Deploy!");
                            // Break still runs the finally block, so the counter moves once more.
                            // This has no effect because the result is already set.
                            break;
                        }
                        else
                        {
                            // The wait happens only after a successful response that is not ready
                            // yet.
                            await Task.Delay(Constants.AssignmentConstants.GetSoftwarePackageDetailsAPICallInterval);
                        }
                    }
                    else
                    {
                        // Continue skips the delay, so a non-success status moves straight to the
                        // next attempt and uses it up at once.
                        continue;
                    }
                }
                catch (Exception e)
                {
                    response.SetError(e);
                    this.LogExceptionDetails(e, response.StatusCode);
                }
                finally
                {
                    loopIterationCount += 1;
                }
            }
            return packagePublishCompleted;
        }

        /// <summary>
        /// Builds a synchronous HttpWebRequest carrying the session header, the "token" and
        /// Authorization headers, and an optional UTF-8 JSON body that is written before returning.
        /// </summary>
        private WebRequest CreateNewWebRequest(Uri url, HttpMethod httpMethod, IPatchPublisherSettings settings, string acceptType, string jsonData)
        {
            // The logging hook is invoked only when a handler is attached, thanks to the
            // null-conditional call.
            TaniumSystemLogger.Log.HttpRequest?.Invoke(url.AbsolutePath, httpMethod);

            var request = WebRequest.CreateHttp(url);
            request.Proxy = PublisherProxy.GetWebProxy(settings);
            request.Method = httpMethod.ToString();
            request.ContentType = acceptType;
            request.Headers.Add("session", this.connectionData.Token);

            var headers = this.GetHeaders(url);
            if (headers != null)
            {
                foreach (var headerPair in headers)
                {
                    this.SetHeader(request, headerPair);
                }
            }

            // Accept mirrors the content type only when one is given. ContentType above is
            // assigned either way.
            if (!acceptType.IsNullOrEmpty())
            {
                request.Accept = acceptType;
            }

            if (!jsonData.IsNullOrEmpty())
            {
                // ContentLength must be set and every header added before GetRequestStream,
                // because opening the stream commits the headers. Changing them afterwards throws
                // InvalidOperationException.
                var data = Encoding.UTF8.GetBytes(jsonData);
                request.ContentLength = data.Length;
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }
            }

            return request;
        }

        /// <summary>
        /// The proxy comes from the publisher settings, so every client built in this class routes
        /// through the same proxy configuration.
        /// </summary>
        private HttpClientHandler GetHandlerForClient(IPatchPublisherSettings settings)
        {
            var proxy = PublisherProxy.GetWebProxy(settings);
            return new HttpClientHandler { Proxy = proxy };
        }

        /// <summary>
        /// Configures a request for a long single transfer: no connection reuse and HTTP/1.0. The
        /// casts throw InvalidCastException if the request is not an HttpWebRequest.
        /// </summary>
        private void PrepareLargeFileRequest(WebRequest rq)
        {
            ((HttpWebRequest)rq).KeepAlive = false;
            // −1 is the value of Timeout.Infinite, so the request waits with no time limit.
            rq.Timeout = -1; //Disable time outs
            ((HttpWebRequest)rq).ProtocolVersion = HttpVersion.Version10;
        }

        /// <summary>
        /// Always returns both entries. The Authorization value is computed per URL by the
        /// connection data.
        /// </summary>
        private List<KeyValuePair<string, string>> GetHeaders(Uri url)
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("token", this.connectionData.Token),
                new KeyValuePair<string, string>("Authorization", this.connectionData.GetAuthorizationHeader(url))
            };
        }

        /// <summary>
        /// Yields the stream's contents in pieces of at most chunkSize bytes until Read returns 0.
        /// A 13,000,000-byte file read in full blocks yields 6,291,456, 6,291,456 and 417,088
        /// bytes.
        /// </summary>
        private IEnumerable<byte[]> GetNextChunk(Stream stream, int chunkSize)
        {
            byte[] buffer = new byte[chunkSize];
            int bytesRead;
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                // The read buffer is reused on every pass, so each chunk is copied into a new
                // array of exactly bytesRead bytes. Without the copy, a caller keeping an earlier
                // chunk would see it overwritten.
                byte[] chunk = new byte[bytesRead];
                Array.Copy(buffer, chunk, bytesRead);
                yield return chunk;
            }
        }

        private void SetHeader(WebRequest req, KeyValuePair<string, string> headerPair)
        {
            // The indexer replaces any existing value for the key instead of adding a second
            // value.
            req.Headers[headerPair.Key] = headerPair.Value;
        }
    }
}

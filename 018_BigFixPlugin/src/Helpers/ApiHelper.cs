/*
 * Sends HTTP requests to the BigFix REST API using HttpWebRequest. XmlWebRequestCall handles XML
 * GETs and POSTs, and UploadFileRequestCall posts raw file bytes. Both use CreateNewWebRequest for
 * the timeout, proxy, method, credentials and Accept header. Both follow the same pattern: build
 * the request, write any body, read the response synchronously, and record the outcome in a
 * BigFixPluginResponse. Every exception is caught and stored in that response, so neither method
 * throws to its caller.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BigFixPlugin.Extensions;

namespace BigFixPlugin.Helpers
{
    class ApiHelper
    {
        readonly IPatchPublisherSettings settings;
        readonly Action<string> reportMessage;
        readonly BigFixDistributionSystem connectionData;

        /// <summary>
        /// The token is used only while writing the upload body; the XML calls never observe it.
        /// </summary>
        private readonly CancellationToken cancellationToken;

        internal ApiHelper(IPatchPublisherSettings settings,
            CancellationToken cancellationToken,
            Action<string> reportMessage,
            BigFixDistributionSystem connectionData)
        {
            this.settings = settings;
            this.reportMessage = reportMessage;
            this.connectionData = connectionData;
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Call REST API using async / awaits
        /// </summary>
        internal async Task<IBigFixPluginResponse> XmlWebRequestCall(Uri url, HttpMethod httpMethod, string xmlData = null)
        {
            // The response variable is declared outside the try so that the finally block can
            // close it whether the call succeeded or failed.
            HttpWebResponse httpResponse = null;

            var result = new BigFixPluginResponse();
            try
            {
                WebRequest request = CreateNewWebRequest(url, httpMethod, Constants.UriConstants.TypeApplicationXml);
                // ServicePointManager's callback is process-wide, so every call replaces it for
                // all HTTPS requests in the process. This callback accepts a server certificate
                // only when there are no SSL policy errors.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                    (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

                // GET calls pass null, so only POSTs with XML get a body. The content type and
                // length must be set before GetRequestStream is called.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    request.ContentType = Constants.UriConstants.TypeApplicationXml;
                    // The length is counted in UTF-8 bytes to match what StreamWriter writes,
                    // since its default encoding is UTF-8 without a byte-order mark. For example,
                    // "é" is one character but two bytes, so using xmlData.Length would understate
                    // the body.
                    request.ContentLength = new UTF8Encoding().GetBytes(xmlData).Length;
                    using (var bigFixStream = new StreamWriter(request.GetRequestStream()))
                    {
                        await bigFixStream.WriteAsync(xmlData);
                        bigFixStream.Flush();
                        bigFixStream.Close();
                    }
                }

                // The response is read synchronously. A non-success HTTP status raises a
                // WebException, which is caught below.
                httpResponse = (HttpWebResponse)request.GetResponse();
                result.SetResponse(httpResponse, httpMethod);
            }
            catch (WebException ex)
            {
                // Both catch paths record the error in the result, so callers learn of failures
                // only through IsSuccess and Error.
                result.SetError(ex);
            }
            catch (Exception ex)
            {
                result.SetError(ex);
            }
            finally
            {
                httpResponse?.Close();
            }

            return result;
        }

        /// <summary>
        /// Upload File to BigFix API Manual request call
        /// </summary>
        internal async Task<IBigFixPluginResponse> UploadFileRequestCall(Uri url, string filePath)
        {
            HttpWebResponse httpResponse = null;

            var result = new BigFixPluginResponse();
            try
            {
                var httpMethod = HttpMethod.Post;
                WebRequest request = CreateNewWebRequest(url, httpMethod, Constants.UriConstants.TypeApplicationXml);
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                    (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

                // An empty path skips the body entirely, and a POST is still sent without any
                // content.
                if (!string.IsNullOrEmpty(filePath))
                {
                    // The entire file is loaded into memory before sending, and the body length is
                    // taken from that byte array.
                    byte[] fileData = GetFileData(filePath);

                    request.ContentType = Constants.UriConstants.TypeApplicationStream;
                    request.ContentLength = fileData.Length;
                    // The header value is produced by formatting a constant template with just the
                    // file name, not the full local path.
                    request.Headers["Content-Disposition"] = string.Format(Constants.UriConstants.TypeAttachment, Path.GetFileName(filePath));
                    // This must run before GetRequestStream, because HttpWebRequest rejects
                    // property changes once the request has started. It also replaces the 300000
                    // ms timeout set in CreateNewWebRequest.
                    PrepareLargeFileRequest(request);

                    using (var postStream = request.GetRequestStream())
                    {
                        // This is the only place the stored cancellation token is used.
                        await postStream.WriteAsync(fileData, 0, fileData.Length, cancellationToken);
                    }                     
                }

                httpResponse = (HttpWebResponse)request.GetResponse();
                result.SetResponse(httpResponse, httpMethod);
            }
            catch (WebException ex)
            {
                result.SetError(ex);
            }
            catch (Exception ex)
            {
                result.SetError(ex);
            }
            finally
            {
                httpResponse?.Close();
            }

            return result;
        }

        /// <summary>
        /// Creates a new WebRequest.
        /// </summary>
        /// <param name="url">The API url.</param>
        /// <param name="httpMethod">The HTTP method.</param>
        /// <param name="acceptType">The accept type header. Leave empty to not send an accept type header.</param>
        /// <returns>A WebRequest instance to use for sending a request</returns>
        private WebRequest CreateNewWebRequest(Uri url, HttpMethod httpMethod, string acceptType)
        {
            HttpWebRequest result = WebRequest.CreateHttp(url);

            Logging.Logger.Info("Setting Request timeout for BigFix.");
            // The timeout of 300000 ms equals five minutes and applies to XML calls; uploads
            // override it in PrepareLargeFileRequest.
            result.Timeout = 300000;
            Logging.Logger.Info($"Request Timeout set for BigFix- {result.Timeout}.");

            // The proxy comes from the publisher settings, so requests follow the host
            // application's proxy configuration.
            result.Proxy = (IWebProxy)Welrotec.PatchPublisher.Core.PublisherProxy.GetWebProxy(settings);
            // HttpMethod.ToString() yields the method name, such as "GET" or "POST".
            result.Method = httpMethod.ToString();            

            result.Credentials = GetCredentials();

            // Both call paths pass the XML type here, so even the file upload asks for an XML
            // response.
            if (!string.IsNullOrEmpty(acceptType))
            {
                result.Accept = acceptType;
            }           
            return result;
        }


        /// <summary>
        /// Gets a ICredentials instance based on the connection credentials.
        /// </summary>
        /// <returns>An ICredentials instance</returns>
        private ICredentials GetCredentials()
        {
            var username = connectionData.Credential.Username;
            var password = connectionData.Credential.Password;
            // Explicit credentials are used only when both the username and the password are
            // non-empty. For example, a username with an empty password falls back to the
            // process's default credentials.
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
            {
                return new NetworkCredential(username, password);
            }

            return CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// Gets the file data from a file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The byte data</returns>
        private byte[] GetFileData(string filePath)
        {
            byte[] fileData;
            using (var stream = File.OpenRead(filePath))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // The byte count comes from the stream length, so the whole file is read in a
                    // single call.
                    fileData = reader.ReadBytes((int)stream.Length);
                }
            }
            return fileData;
        }       

        /// <summary>
        /// Prepares a web request for a large file upload.
        /// </summary>
        /// <param name="rq">The rq.</param>
        private void PrepareLargeFileRequest(WebRequest rq)
        {
            ((HttpWebRequest)rq).KeepAlive = false;
            // A value of -1 equals Timeout.Infinite, so large uploads and their responses have no
            // time limit. Keep-alive is turned off for these requests.
            rq.Timeout = -1;
            ((HttpWebRequest)rq).ProtocolVersion = HttpVersion.Version11;
        }
    }
}

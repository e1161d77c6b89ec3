using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Logging;

namespace ConfigManagerPlugin.AdminService
{
    /// <summary>
    /// Dedicated authentication client for ConfigMgr AdminService API
    /// </summary>
    public class AdminServiceAuthClient
    {
        private readonly Action<string> _reportMessage;
        /// <summary>
        /// Timeout for clients built by CreateAuthenticatedClient; TestConnectionAsync uses the
        /// shorter TestConnectionTimeoutSeconds so a dead server fails fast.
        /// </summary>
        private const int DefaultTimeoutMinutes = 5;
        private const int TestConnectionTimeoutSeconds = 30;
        private const string DefaultUserAgent = "ConfigMgr AdminService Client";
        private const string AdminServicePath = "/AdminService";
        private const string MetadataEndpoint = "/v1.0/$metadata";

        /// <summary>
        /// Creates a new AdminServiceAuthClient instance
        /// </summary>
        /// <param name="reportMessage">Optional callback for reporting connection status messages</param>
        public AdminServiceAuthClient(Action<string> reportMessage = null)
        {
            _reportMessage = reportMessage;
        }

        /// <summary>
        /// Creates an authenticated HTTP client for AdminService operations
        /// </summary>
        /// <param name="context">Authentication context containing server URL and credentials</param>
        /// <returns>Configured HttpClient instance</returns>
        public HttpClient CreateAuthenticatedClient(AdminServiceAuthContext context)
        {
            var handler = CreateHttpClientHandler(context);
            var serverUrl = FormatServerUrl(context.ServerUrl, context.UseSecureConnection);
            
            var client = new HttpClient(handler)
            {
                BaseAddress = new Uri(serverUrl),
                Timeout = TimeSpan.FromMinutes(DefaultTimeoutMinutes)
            };
            
            ConfigureClientHeaders(client);
            return client;
        }

        /// <summary>
        /// Tests the connection to the AdminService API
        /// </summary>
        /// <param name="context">Authentication context to test</param>
        /// <returns>True if connection is successful, false otherwise</returns>
        public async Task<bool> TestConnectionAsync(AdminServiceAuthContext context)
        {
            try
            {
                _reportMessage?.Invoke("Testing AdminService connection...");
                Logger.Log.Info("Testing AdminService connection...");
                
                // The handler is owned by this client; disposing the client also disposes the
                // handler, so neither is reused after the test.
                var handler = CreateHttpClientHandler(context);
                
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(TestConnectionTimeoutSeconds);
                    // Metadata requests omit the JSON Accept header, since the service returns
                    // $metadata as XML (edmx).
                    ConfigureClientHeaders(client, isMetadataRequest: true);
                    
                    var metadataUrl = FormatServerUrl(context.ServerUrl, context.UseSecureConnection) + MetadataEndpoint;
                    var response = await client.GetAsync(metadataUrl);
                    
                    // Logging uses the raw context URL, not the formatted one.
                    return await ProcessTestResponse(response, context.ServerUrl);
                }
            }
            catch (HttpRequestException httpEx)
            {
                return HandleHttpRequestException(httpEx);
            }
            catch (Exception ex)
            {
                return HandleGeneralException(ex);
            }
        }

        /// <summary>
        /// Formats the server URL with proper /AdminService path and protocol
        /// </summary>
        /// <param name="serverUrl">Raw server URL</param>
        /// <param name="useSecureConnection">Whether to use HTTPS</param>
        /// <returns>Formatted server URL</returns>
        private string FormatServerUrl(string serverUrl, bool useSecureConnection)
        {
            if (string.IsNullOrWhiteSpace(serverUrl))
                throw new ArgumentException("Server URL cannot be null or empty", nameof(serverUrl));

            // Remove trailing slashes
            serverUrl = serverUrl.TrimEnd('/');

            // Add protocol if missing
            if (!serverUrl.StartsWith("http://") && !serverUrl.StartsWith("https://"))
            {
                serverUrl = (useSecureConnection ? "https" : "http") + "://" + serverUrl;
            }

            // Add AdminService path if missing
            if (!serverUrl.Contains(AdminServicePath))
            {
                serverUrl += AdminServicePath;
            }

            // Runs on every call, so one TestConnectionAsync or CreateAuthenticatedClient reports
            // the URL once per call to this method.
            _reportMessage?.Invoke($"Formatted server URL: {serverUrl}");
            Logger.Log.Info($"Using AdminService URL: {serverUrl}");
            
            return serverUrl;
        }

        /// <summary>
        /// Creates HTTP client handler with authentication and security configuration
        /// </summary>
        /// <param name="context">Authentication context</param>
        /// <returns>Configured HttpClientHandler</returns>
        private HttpClientHandler CreateHttpClientHandler(AdminServiceAuthContext context)
        {
            var handler = new HttpClientHandler();

            ConfigureAuthentication(handler, context);

            return handler;
        }

        /// <summary>
        /// Configures authentication based on context settings
        /// </summary>
        /// <param name="handler">HttpClientHandler to configure</param>
        /// <param name="context">Authentication context</param>
        private void ConfigureAuthentication(HttpClientHandler handler, AdminServiceAuthContext context)
        {
            if (context.UseDefaultCredentials)
            {
                Logger.Log.Info("Configuring Windows authentication (UseDefaultCredentials=true)");
                handler.UseDefaultCredentials = true;
                // PreAuthenticate sends credentials on later requests to the same URI without
                // waiting for a 401 challenge each time.
                handler.PreAuthenticate = true;
            }
            else
            {
                Logger.Log.Info("Configuring server authentication (UseDefaultCredentials=false)");
                handler.Credentials = CreateNetworkCredentials(context);
                handler.PreAuthenticate = true;
                handler.UseDefaultCredentials = false;
            }
        }

        /// <summary>
        /// Creates network credentials handling both DOMAIN\username and username formats
        /// </summary>
        /// <param name="context">Authentication context</param>
        /// <returns>NetworkCredential instance</returns>
        private NetworkCredential CreateNetworkCredentials(AdminServiceAuthContext context)
        {
            // Reached only when UseDefaultCredentials is false; the Windows-auth constructor
            // leaves Username null, so passing false there always ends up here.
            if (string.IsNullOrEmpty(context.Username))
            {
                Logger.Log.Error("Username is null or empty for server authentication. This indicates a configuration issue - the authentication type should be set to Windows authentication when no username is provided.");
                throw new ArgumentException("Username cannot be null or empty when using server authentication. If you intend to use Windows authentication, please select 'Windows' authentication type in the connection settings, or verify that the DistributionAuthType is correctly saved.");
            }

            // Handle DOMAIN\username format by splitting domain and username
            var domain = string.Empty;
            var username = context.Username;

            // Only the first two segments are used: "A\B\C" yields domain "A" and user "B". A
            // leading backslash gives an empty domain, which falls back to the two-argument
            // constructor below.
            if (context.Username.Contains("\\"))
            {
                var parts = context.Username.Split('\\');
                domain = parts[0];
                username = parts[1];
            }

            return string.IsNullOrEmpty(domain) ? 
                new NetworkCredential(username, context.Password) :
                new NetworkCredential(username, context.Password, domain);
        }

        /// <summary>
        /// Configures HTTP client headers
        /// </summary>
        /// <param name="client">HttpClient to configure</param>
        /// <param name="isMetadataRequest">Whether this is a metadata request</param>
        private void ConfigureClientHeaders(HttpClient client, bool isMetadataRequest = false)
        {
            if (!isMetadataRequest)
            {
                // Add throws if the same header name is already present, so this must run only
                // once per client.
                client.DefaultRequestHeaders.Add("Accept", "application/json");
            }
            
            client.DefaultRequestHeaders.Add("User-Agent", DefaultUserAgent);
        }

        /// <summary>
        /// Processes the test connection response
        /// </summary>
        /// <param name="response">HTTP response message</param>
        /// <param name="serverUrl">Original server URL for logging</param>
        /// <returns>True if connection successful, false otherwise</returns>
        private async Task<bool> ProcessTestResponse(HttpResponseMessage response, string serverUrl)
        {
            if (response.IsSuccessStatusCode)
            {
                // Reading the body here and in LogTestFailure consumes the content stream; the
                // response is not read again afterwards.
                var content = await response.Content.ReadAsStringAsync();
                return ValidateMetadataResponse(content, serverUrl);
            }
            else
            {
                await LogTestFailure(response);
                return false;
            }
        }

        /// <summary>
        /// Validates the metadata response content
        /// </summary>
        /// <param name="content">Response content</param>
        /// <param name="serverUrl">Server URL for logging</param>
        /// <returns>True if content is valid metadata</returns>
        private bool ValidateMetadataResponse(string content, string serverUrl)
        {
            // Check if content looks like valid AdminService metadata
            if (content.Contains("EntitySet") || content.Contains("edmx"))
            {
                Logger.Log.Info($"AdminService API connection successful to {serverUrl}");
                return true;
            }
            else
            {
                _reportMessage?.Invoke("Connected but received unexpected response format");
                Logger.Log.Info("Metadata response did not contain expected content");
                return false;
            }
        }

        /// <summary>
        /// Logs test failure details
        /// </summary>
        /// <param name="response">HTTP response message</param>
        private async Task LogTestFailure(HttpResponseMessage response)
        {
            var message = $"AdminService API connection failed. Status: {response.StatusCode}, Reason: {response.ReasonPhrase}";
            _reportMessage?.Invoke(message);
            Logger.Log.Error(message);
            
            var errorContent = await response.Content.ReadAsStringAsync();
            if (!string.IsNullOrEmpty(errorContent))
            {
                Logger.Log.Error($"Error response: {errorContent}");
            }
        }

        /// <summary>
        /// Handles HTTP request exceptions
        /// </summary>
        /// <param name="httpEx">HTTP request exception</param>
        /// <returns>False (connection failed)</returns>
        private bool HandleHttpRequestException(HttpRequestException httpEx)
        {
            var message = $"HTTP connection error: {httpEx.Message}";
            if (httpEx.InnerException != null)
            {
                message += $" Inner: {httpEx.InnerException.Message}";
            }
            
            _reportMessage?.Invoke(message);
            Logger.Log.Error(message);
            return false;
        }

        /// <summary>
        /// Handles general exceptions during connection testing
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>False (connection failed)</returns>
        private bool HandleGeneralException(Exception ex)
        {
            var message = $"Connection test failed: {ex.Message}";
            if (ex.InnerException != null)
            {
                message += $" Inner: {ex.InnerException.Message}";
            }
            
            _reportMessage?.Invoke(message);
            Logger.Log.Error(message);
            return false;
        }
    }
}

/*
 * Wraps one HttpClient to create, read, update and delete AdminStudio monitored directories and to
 * check service health over a JSON REST API. The constructor reads the settings once to set the
 * base address and authorization header, so later changes to the settings object do not reach this
 * client. Each CRUD method checks its arguments first and throws for bad input. It then sends the
 * request, requires a success status and deserializes the body into a MonitoredDirectoryResponse.
 * Any failure in that stage is logged and turned into a response with Success false. Dispose
 * releases the HttpClient the instance owns.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.API.Svm
{
    public class AdminStudioClient : IDisposable
    {
        private readonly HttpClient httpClient;
        private readonly IPatchPublisherSettings settings;
        private bool disposed;

        public AdminStudioClient(IPatchPublisherSettings settings)
        {
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            // Each instance creates and owns its own HttpClient, which Dispose(bool) releases.
            httpClient = new HttpClient();
            ConfigureHttpClient();
        }

        private void ConfigureHttpClient()
        {
            // Without a server address no BaseAddress is set, so the relative request paths used
            // below cannot be resolved. The exception this causes is caught by each method and
            // reported as a failed response or false.
            if (settings.SvmServer != null)
            {
                httpClient.BaseAddress = settings.SvmServer;
            }

            httpClient.DefaultRequestHeaders.Clear();

            // The account token takes precedence: when both tokens are set, only the Bearer header
            // is sent. The Token scheme is used only when the account token is null or empty. With
            // neither token set, no Authorization header is added at all.
            if (!string.IsNullOrEmpty(settings.AccountAuthToken))
            {
                httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {settings.AccountAuthToken}");
            }
            else if (!string.IsNullOrEmpty(settings.SvmToken))
            {
                httpClient.DefaultRequestHeaders.Add("Authorization", $"Token {settings.SvmToken}");
            }

            // Add common headers
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        }


        /// <summary>
        /// Creates a new monitored directory in AdminStudio
        /// </summary>
        /// <param name="context">The monitored directory context</param>
        /// <returns>The response containing the created monitored directory</returns>
        public async Task<MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(MonitoredDirectoryContext context)
        {
            // The argument check sits outside the try block, so a null context throws
            // ArgumentNullException to the caller instead of becoming a failed response.
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            // The request paths start with a slash, so they resolve against the host root of
            // BaseAddress. Any path segment in the configured server address is dropped; a base
            // address ending in /svm/ still sends requests to /api/v1/adminstudio/... on the same
            // host.
            try
            {
                var json = JsonConvert.SerializeObject(context);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                
                // Use the custom API endpoint for monitored directories
                var response = await httpClient.PostAsync("/api/v1/adminstudio/monitored-directories", content);
                // EnsureSuccessStatusCode throws for any non-2xx status. That sends control into
                // the catch block, so callers get a Success false response rather than an
                // exception.
                response.EnsureSuccessStatusCode();
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(responseContent);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error creating monitored directory: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // The failure response sets only Success and Message, with the exception text
                // repeated in Message. Other fields keep their defaults.
                return new MonitoredDirectoryResponse()
                {
                    Success = false,
                    Message = $"Error creating monitored directory: {ex.Message}",
                };
            }
        }

        /// <summary>
        /// Updates an existing monitored directory in AdminStudio
        /// </summary>
        /// <param name="context">The monitored directory context with updated values</param>
        /// <returns>The response containing the updated monitored directory</returns>
        public async Task<MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(MonitoredDirectoryContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            // The id becomes the last path segment, so MonitoredDirectoryId "42" sends a PUT to
            // /api/v1/adminstudio/monitored-directories/42. The full context, id included, is
            // still serialized as the body.
            if (string.IsNullOrEmpty(context.MonitoredDirectoryId))
                throw new ArgumentException("MonitoredDirectoryId is required for update operation", nameof(context));

            try
            {
                var json = JsonConvert.SerializeObject(context);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                
                // Use the custom API endpoint for monitored directories
                var response = await httpClient.PutAsync($"/api/v1/adminstudio/monitored-directories/{context.MonitoredDirectoryId}", content);
                response.EnsureSuccessStatusCode();
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(responseContent);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error updating monitored directory: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                return new MonitoredDirectoryResponse()
                {
                    Success = false,
                    Message = $"Error updating monitored directory: {ex.Message}",
                };
            }
        }

        /// <summary>
        /// Gets a monitored directory by ID
        /// </summary>
        /// <param name="id">The monitored directory ID</param>
        /// <returns>The response containing the monitored directory</returns>
        public async Task<MonitoredDirectoryResponse> GetMonitoredDirectoryAsync(string id)
        {
            // Null or empty ids are rejected before any request is sent. Other ids are inserted
            // into the path exactly as given.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentException("ID cannot be null or empty", nameof(id));

            try
            {
                // Use the custom API endpoint for monitored directories
                var response = await httpClient.GetAsync($"/api/v1/adminstudio/monitored-directories/{id}");
                response.EnsureSuccessStatusCode();
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(responseContent);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error getting monitored directory: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                return new MonitoredDirectoryResponse()
                {
                    Success = false,
                    Message = $"Error getting monitored directory: {ex.Message}",
                };
            }
        }

        /// <summary>
        /// Deletes a monitored directory by ID
        /// </summary>
        /// <param name="id">The monitored directory ID</param>
        /// <returns>The response containing the deletion result</returns>
        public async Task<MonitoredDirectoryResponse> DeleteMonitoredDirectoryAsync(string id)
        {
            if (string.IsNullOrEmpty(id))
                throw new ArgumentException("ID cannot be null or empty", nameof(id));

            // Uses the same path layout as GetMonitoredDirectoryAsync but with the DELETE method.
            // The deletion result is read from the response body like the other operations.
            try
            {
                // Use the custom API endpoint for monitored directories
                var response = await httpClient.DeleteAsync($"/api/v1/adminstudio/monitored-directories/{id}");
                response.EnsureSuccessStatusCode();
                var responseContent = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(responseContent);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error deleting monitored directory: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                return new MonitoredDirectoryResponse()
                {
                    Success = false,
                    Message = $"Error deleting monitored directory: {ex.Message}",
                };
            }
        }

        /// <summary>
        /// Tests the connection to AdminStudio API
        /// </summary>
        /// <returns>True if connection is successful</returns>
        public async Task<bool> TestConnectionAsync()
        {
            try
            {
                // Use a standard API endpoint for connection testing
                var response = await httpClient.GetAsync("/api/v1/adminstudio/health");
                // A non-2xx status returns false without logging. Only exceptions, such as a
                // network failure or a missing BaseAddress, are logged before returning false.
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"AdminStudio connection test failed: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Disposes the HTTP client
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated Dispose calls into no-ops. The HttpClient is
            // released only on the disposing path that Dispose() takes.
            if (!disposed)
            {
                if (disposing)
                {
                    httpClient?.Dispose();
                }
                disposed = true;
            }
        }
    }
}

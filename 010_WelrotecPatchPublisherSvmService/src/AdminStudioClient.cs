/*
 * Talks to an AdminStudio server over HTTP to create, update, fetch and delete monitored
 * directories, and to check that the server answers. Each public call builds its URI through the
 * shared _uriBuilder and sends it with one long-lived HttpClient. A non-success status or any
 * exception becomes a null return, with the reason stored in LastErrorMessage. Create and update
 * send the context as JSON and read an XML reply through ParseMonitoredDirectoryResponse, while
 * get and delete deserialize a JSON reply directly. Callers must check for null and, after create
 * or update, also check Success, because a parse failure yields a non-null object with Success
 * false.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Linq;
using System.Xml.Linq;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.SvmService {
    public class AdminStudioClient : IDisposable {
        #region Private Members

        /// <summary>
        /// One client is reused for every request until Dispose, and its five-minute timeout
        /// applies to every call, including the connection test.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Built from the settings passed to the constructor, and used for every endpoint URI
        /// except the connection test's.
        /// </summary>
        private readonly UriBuilder _uriBuilder;
        /// <summary>
        /// Read only by TestConnectionAsync, which looks up the configured service connections
        /// here.
        /// </summary>
        private readonly IPatchPublisherSettings _settings;
        /// <summary>
        /// Set only on failure paths, so a successful call leaves the message from an earlier
        /// failure in place; read it right after a call that returned null or false.
        /// </summary>
        public string LastErrorMessage { get; private set; }

        #endregion

        #region Constructor

        public AdminStudioClient(IPatchPublisherSettings settings) {
            _settings = settings;
            _uriBuilder = new UriBuilder(settings);
            _httpClient = new HttpClient {
                Timeout = TimeSpan.FromMinutes(5)
            };
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a directory by POSTing the serialized context. Returns null on an HTTP or
        /// transport failure; otherwise returns the parsed reply, whose MonitoredDirectoryId holds
        /// the new numeric ID as a string.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(
            MonitoredDirectoryContext context) {
            try {
                // A null context throws here, and the catch below turns that into a null return
                // with the message recorded.
                Logger.Log.Info("Creating monitored directory via AdminStudio: " + context.MonitoredDirectoryName);
                
                // Newtonsoft serializes with its default settings, so the JSON keys follow the
                // context type's property names or its JSON attributes.
                string jsonContent = JsonConvert.SerializeObject(context);
                Logger.Log.Info("Request JSON: " + jsonContent);
                
                StringContent content = new StringContent(
                    jsonContent,
                    Encoding.UTF8,
                    "application/json"
                );

                string uri = _uriBuilder.BuildMonitoredDirectoryCreateUri();
                HttpResponseMessage response = await _httpClient.PostAsync(uri, content);
                
                if (!response.IsSuccessStatusCode) {
                    // The error body is copied into LastErrorMessage next to the status code, so
                    // the server's own detail reaches the caller.
                    string errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = string.Format("Failed to create monitored directory: {0} - {1}", 
                                            response.StatusCode, errorContent);
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                // Although the request body is JSON, the success body is handed to the parser as
                // XML text.
                string xmlResponse = await response.Content.ReadAsStringAsync();
                Logger.Log.Info("Create monitored directory response: " + xmlResponse);
                
                // No existing ID is passed, so an update-style confirmation on this path gives
                // Success true with a null ID.
                MonitoredDirectoryResponse result = ParseMonitoredDirectoryResponse(xmlResponse);
                
                Logger.Log.Info("Monitored directory created with ID: " + result?.MonitoredDirectoryId);
                return result;
            }
            catch (Exception ex) {
                LastErrorMessage = "Error creating monitored directory: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Follows the same flow as creation, except that the context's ID selects the endpoint and
        /// is passed to the parser, so an update confirmation can report that ID back.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(
            MonitoredDirectoryContext context) {
            try {
                Logger.Log.Info("Updating monitored directory via AdminStudio: " + context.MonitoredDirectoryName);
                
                string jsonContent = JsonConvert.SerializeObject(context);
                Logger.Log.Info("Request JSON: " + jsonContent);
                
                StringContent content = new StringContent(
                    jsonContent,
                    Encoding.UTF8,
                    "application/json"
                );

                // The ID must already be set on the context, because it is used both in the URI
                // and as the ID returned on success.
                string uri = _uriBuilder.BuildMonitoredDirectoryUpdateUri(context.MonitoredDirectoryId);
                HttpResponseMessage response = await _httpClient.PostAsync(uri, content);
                
                if (!response.IsSuccessStatusCode) {
                    string errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = string.Format("Failed to update monitored directory: {0} - {1}", 
                                            response.StatusCode, errorContent);
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                string xmlResponse = await response.Content.ReadAsStringAsync();
                Logger.Log.Info("Update monitored directory response: " + xmlResponse);
                
                MonitoredDirectoryResponse result = ParseMonitoredDirectoryResponse(xmlResponse, context.MonitoredDirectoryId);
                
                // This log line uses the context's ID whether or not the parsed result reports
                // success.
                Logger.Log.Info("Monitored directory updated: " + context.MonitoredDirectoryId);
                return result;
            }
            catch (Exception ex) {
                LastErrorMessage = "Error updating monitored directory: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Fetches one directory by ID with a GET and maps the JSON body straight onto
        /// MonitoredDirectoryResponse, without the XML parsing used by create and update.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> GetMonitoredDirectoryAsync(
            string monitoredDirectoryId) {
            try {
                Logger.Log.Info("Retrieving monitored directory from AdminStudio: " + monitoredDirectoryId);
                
                string uri = _uriBuilder.BuildMonitoredDirectoryGetUri(monitoredDirectoryId);
                HttpResponseMessage response = await _httpClient.GetAsync(uri);
                
                if (!response.IsSuccessStatusCode) {
                    string errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = string.Format("Failed to get monitored directory: {0} - {1}", 
                                            response.StatusCode, errorContent);
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                string jsonResponse = await response.Content.ReadAsStringAsync();
                Logger.Log.Info("Get monitored directory response: " + jsonResponse);
                
                // Newtonsoft matches keys to properties and ignores unknown keys by default, so a
                // change in the reply's shape shows up as empty fields rather than as an error.
                MonitoredDirectoryResponse result = 
                    JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(jsonResponse);
                
                Logger.Log.Info("Monitored directory retrieved: " + monitoredDirectoryId);
                return result;
            }
            catch (Exception ex) {
                LastErrorMessage = "Error getting monitored directory: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Deletes by ID with an HTTP DELETE and, like the get call, deserializes the JSON reply
        /// into the response type.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> DeleteMonitoredDirectoryAsync(
            string monitoredDirectoryId) {
            try {
                Logger.Log.Info("Deleting monitored directory from AdminStudio: " + monitoredDirectoryId);
                
                string uri = _uriBuilder.BuildMonitoredDirectoryDeleteUri(monitoredDirectoryId);
                HttpResponseMessage response = await _httpClient.DeleteAsync(uri);
                
                if (!response.IsSuccessStatusCode) {
                    string errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = string.Format("Failed to delete monitored directory: {0} - {1}", 
                                            response.StatusCode, errorContent);
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                string jsonResponse = await response.Content.ReadAsStringAsync();
                Logger.Log.Info("Delete monitored directory response: " + jsonResponse);
                
                MonitoredDirectoryResponse result = 
                    JsonConvert.DeserializeObject<MonitoredDirectoryResponse>(jsonResponse);
                
                Logger.Log.Info("Monitored directory deleted: " + monitoredDirectoryId);
                return result;
            }
            catch (Exception ex) {
                LastErrorMessage = "Error deleting monitored directory: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Returns true only when a GET to a fixed test page on the configured AdminStudio host
        /// succeeds; this call does not use _uriBuilder.
        /// </summary>
        public async Task<bool> TestConnectionAsync() {
            try {
                Logger.Log.Info("Testing connection to AdminStudio server");
                
                // Get the AdminStudio connection from settings
                var connection = _settings.ServiceConnections
                    .FirstOrDefault(x => x.ServiceType == Core.Model.ServiceConnectionType.AdminStudio);
                
                // Without a connection of type AdminStudio there is no host to try, so the test
                // fails without any network call.
                if (connection == null) {
                    LastErrorMessage = "No AdminStudio connection configured";
                    Logger.Log.Error(LastErrorMessage);
                    return false;
                }
                
                string testUri = $"http://{connection.HostName}:8086/testcenter/tests/ICE02/details";
                HttpResponseMessage response = await _httpClient.GetAsync(testUri);
                // Any 2xx status counts as connected, and the body is never read.
                bool result = response.IsSuccessStatusCode;
                
                Logger.Log.Info($"AdminStudio connection test result: {result}");
                
                if (!result) {
                    LastErrorMessage = $"Connection test failed: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                }
                
                return result;
            }
            catch (Exception ex) {
                // Name-resolution failures, refused connections and the five-minute client timeout
                // all end here with a false result.
                LastErrorMessage = "Error testing connection: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return false;
            }
        }

        #endregion

        #region Response Parsing

        /// <summary>
        /// Turns the XML reply from create or update into a response by reading the text of the
        /// first data element anywhere in the document and deciding from that text alone.
        /// </summary>
        private MonitoredDirectoryResponse ParseMonitoredDirectoryResponse(
            string xmlResponse, string existingId = null) {
            try {
                XDocument doc = XDocument.Parse(xmlResponse);
                // Descendants searches the whole tree, so the data element need not sit directly
                // under the root; only the first match is used.
                XElement dataElement = doc.Descendants("data").FirstOrDefault();
                
                if (dataElement == null) {
                    Logger.Log.Error("No <data> element found in response");
                    return new MonitoredDirectoryResponse { Success = false };
                }
                
                // Value joins all text inside the element, including the text of nested elements.
                // Both spellings of the update confirmation are checked next, and a match returns
                // existingId, which is null on the create path.
                string responseText = dataElement.Value;
                
                // Check for success indicators
                if (responseText.Contains("Updated succesfully") || responseText.Contains("Updated successfully")) {
                    // For updates, the ID is already known
                    return new MonitoredDirectoryResponse {
                        Success = true,
                        MonitoredDirectoryId = existingId
                    };
                }
                
                // For new monitored directories, parse the ID from the success message
                string[] parts = responseText.Split(':');
                // The ID is the text after the first colon and must parse as a whole int. For
                // example, "Saved: 42" splits into "Saved" and " 42" and gives "42"; "a:42:b" also
                // gives 42, while "a: 42x" fails.
                if (parts.Length >= 2 && int.TryParse(parts[1].Trim(), out int id)) {
                    return new MonitoredDirectoryResponse {
                        Success = true,
                        MonitoredDirectoryId = id.ToString()
                    };
                }
                
                // Neither pattern matched, so the result is a non-null failure rather than null.
                Logger.Log.Error("Failed to parse monitored directory ID from: " + responseText);
                return new MonitoredDirectoryResponse { Success = false };
            }
            catch (Exception ex) {
                // A body that is not well-formed XML, such as an empty one, also ends in a Success
                // false result rather than an exception.
                Logger.Log.Error("Error parsing XML response: " + ex.Message);
                return new MonitoredDirectoryResponse { Success = false };
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Only the HttpClient is disposed, and later calls then end in their catch blocks; the
        /// settings object is not owned here.
        /// </summary>
        public void Dispose() {
            _httpClient?.Dispose();
        }

        #endregion
    }
}

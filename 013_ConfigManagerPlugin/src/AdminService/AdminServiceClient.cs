/*
 * Wraps the AdminService REST API behind one authenticated HttpClient, used to read the site ID,
 * collections, distribution points and groups, content info, applications and deployments, and to
 * create applications, deployments and content distribution. Every request goes through the shared
 * _httpClient built in the constructor, mostly against relative OData paths under
 * /AdminService/wmi, and values placed inside quoted OData literals pass through EscapeODataString
 * first. Each public async method catches every exception, logs it, stores the reason in
 * LastErrorMessage and returns null or false instead of throwing. CreateApplicationAsync chains
 * the private helpers into a replace workflow: it finds an application by display name, deletes
 * its deployments, retires its latest revision, deletes every revision from oldest to newest, and
 * then posts the new application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Logging;
using ConfigManagerPlugin.AdminService.Models;
using ConfigManagerPlugin.AdminService.Constants;

namespace ConfigManagerPlugin.AdminService
{
    /// <summary>
    /// One instance owns one HttpClient for its whole life, and every call shares both that client
    /// and LastErrorMessage, so concurrent calls on the same instance can overwrite each other's
    /// error text.
    /// </summary>
    public class AdminServiceClient : IDisposable
    {
        private readonly HttpClient _httpClient;
        private readonly string _baseUrl;
        
        /// <summary>
        /// Assigned only on failure paths and never cleared on success, so after a successful call
        /// it still holds the message of whichever earlier call last failed; check the return value
        /// first and read this only when it signals failure. Private helpers log their failures
        /// without setting it.
        /// </summary>
        public string LastErrorMessage { get; private set; }

        /// <summary>
        /// The context supplies the server URL and whatever the auth client needs to build an
        /// authenticated HttpClient; nothing is sent to the server here.
        /// </summary>
        public AdminServiceClient(AdminServiceAuthContext context)
        {
            _baseUrl = context.ServerUrl;
            // The auth client is a local used only to build the HttpClient; the client it returns
            // outlives it and is owned and disposed by this class.
            var authClient = new AdminServiceAuthClient(null);
            _httpClient = authClient.CreateAuthenticatedClient(context);
        }

        /// <summary>
        /// Returns the site's ID, falling back to its site code, with surrounding braces removed,
        /// or null on an HTTP error, an unrecognised response shape or any exception.
        /// AddDistributionPointsToPackageAsync uses it as its last source of a site code.
        /// </summary>
        public async Task<string> GetSiteIdAsync()
        {
            try
            {
                Logger.Log.Info("Retrieving SCCM Site ID via AdminService...");
                
                var response = await _httpClient.GetAsync(AdminServiceConstants.SiteIdEndpoint);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get Site ID: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                // The whole raw body is logged, which is what to inspect when none of the three
                // shapes below matches.
                Logger.Log.Info($"Site ID response content: {content}");
                
                // Parse the response to get the site ID
                dynamic siteIdResponse = JsonConvert.DeserializeObject(content);
                
                string siteId = null;
                // Three shapes are accepted in priority order: an OData "value" array, then a
                // top-level SiteID, then a top-level SiteCode. These are else-if branches, so a
                // "value" that is present but not an array, or an empty array, leaves siteId null
                // without trying the top-level fields.
                if (siteIdResponse?.value != null)
                {
                    // The response wraps the result in a value array
                    if (siteIdResponse.value is JArray && siteIdResponse.value.Count > 0)
                    {
                        var siteInfo = siteIdResponse.value[0];
                        // Inside the first array element SiteID wins and SiteCode is used only
                        // when SiteID is absent; any further elements are ignored.
                        siteId = siteInfo?.SiteID?.ToString() ?? siteInfo?.SiteCode?.ToString();
                    }
                }
                else if (siteIdResponse?.SiteID != null)
                {
                    // Try to use the Site ID, as this is typically what's needed for distribution points
                    siteId = siteIdResponse.SiteID.ToString();
                }
                else if (siteIdResponse?.SiteCode != null)
                {
                    // Fallback to Site Code if Site ID is not available
                    siteId = siteIdResponse.SiteCode.ToString();
                }
                
                // Trim removes braces only at the ends, so "{X-1}" becomes "X-1" while braces
                // inside the text stay; an empty or missing value ends as the "not found" error
                // below.
                if (!string.IsNullOrEmpty(siteId))
                {
                    // Remove curly braces if present (GUID format)
                    siteId = siteId.Trim('{', '}');
                    Logger.Log.Info($"Site ID retrieved: {siteId}");
                    return siteId;
                }
                else
                {
                    LastErrorMessage = "Site ID not found in response";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting Site ID: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Replaces an application with the same display name, then creates the new one, returning
        /// the created object as the server echoes it, or null when any aborting step fails. Only
        /// two failures abort the deletion phase: no revisions found, or retiring the latest
        /// revision failing. Deployment and revision deletion failures are logged and the workflow
        /// goes on to create the application anyway.
        /// </summary>
        public async Task<CMApplication> CreateApplicationAsync(CMApplication application)
        {
            try
            {
                Logger.Log.Info($"Creating application via AdminService: {application.LocalizedDisplayName}");
                Logger.Log.Info("=== Starting 6-Step SCCM Application Creation Workflow ===");
                
                // Step 1: Check if application exists
                Logger.Log.Info($"Step 1: Checking if application '{application.LocalizedDisplayName}' already exists...");
                // FindApplicationByNameAsync returns null both for "no match" and for a failed
                // query, so a lookup error is treated as "no existing application" and the code
                // skips straight to creating a new one.
                var existingApp = await FindApplicationByNameAsync(application.LocalizedDisplayName);
                
                if (existingApp != null)
                {
                    Logger.Log.Info($"Application exists with CI_ID: {existingApp.CI_ID}, ModelName: {existingApp.ModelName}");
                    Logger.Log.Info("Starting deletion workflow for existing application...");
                    
                    // Step 2: Get deployments
                    Logger.Log.Info($"Step 2: Retrieving deployments for application CI_ID: {existingApp.CI_ID}");
                    // GetApplicationDeploymentsAsync returns an empty list rather than null on any
                    // failure, so an unreadable deployment list is handled exactly like "no
                    // deployments" and the workflow carries on.
                    var deployments = await GetApplicationDeploymentsAsync(existingApp.CI_ID);
                    
                    // Step 3: Delete deployments if any
                    if (deployments != null && deployments.Count > 0)
                    {
                        Logger.Log.Info($"Step 3: Found {deployments.Count} deployment(s). Deleting...");
                        foreach (var deployment in deployments)
                        {
                            // A row without an AssignmentID becomes 0 and is skipped by the check
                            // below. JSON integers come back as long values, so Convert.ToInt32
                            // turns 16777220L into 16777220; a value beyond the int range throws,
                            // which the outer catch turns into a null result before any revision
                            // work starts.
                            var assignmentId = deployment.ContainsKey("AssignmentID") ? 
                                Convert.ToInt32(deployment["AssignmentID"]) : 0;
                            if (assignmentId > 0)
                            {
                                // Deletions run one at a time in list order; a failed one is only
                                // logged and the loop moves on to the next deployment.
                                var deleted = await DeleteDeploymentAsync(assignmentId);
                                if (!deleted)
                                {
                                    Logger.Log.Info($"Failed to delete deployment {assignmentId}, continuing anyway...");
                                }
                            }
                        }
                        Logger.Log.Info("✅ All deployments deleted successfully.");
                    }
                    else
                    {
                        Logger.Log.Info("Step 3: No deployments found for this application.");
                    }
                    
                    // Step 4: Get ALL revisions with this ModelName
                    Logger.Log.Info($"Step 4: Retrieving all application revisions for ModelName: {existingApp.ModelName}");
                    // Revisions are looked up by the ModelName of the match found in step 1, so
                    // every revision sharing that model is included, not only the one whose
                    // display name matched.
                    var revisions = await GetApplicationRevisionsAsync(existingApp.ModelName);
                    
                    // Returning here leaves any deployments already removed in step 3 deleted;
                    // nothing is restored.
                    if (revisions == null || revisions.Count == 0)
                    {
                        Logger.Log.Error("Failed to retrieve application revisions. Cannot proceed.");
                        LastErrorMessage = "Failed to retrieve application revisions";
                        return null;
                    }
                    
                    Logger.Log.Info($"Found {revisions.Count} revision(s) for this application:");
                    foreach (var rev in revisions)
                    {
                        string isLatestStr = rev.IsLatest ? " (CURRENT/LATEST)" : "";
                        Logger.Log.Info($"  - Revision {rev.SDMPackageVersion}: CI_ID={rev.CI_ID}{isLatestStr}");
                    }
                    
                    // Step 5: Retire the latest application (set IsExpired = true)
                    var latestRevision = revisions.FirstOrDefault(r => r.IsLatest);
                    // FirstOrDefault takes the first revision flagged IsLatest; when none is
                    // flagged, retirement is skipped and the deletion loop below still runs over
                    // every revision.
                    if (latestRevision != null)
                    {
                        Logger.Log.Info($"Step 5: Retiring latest revision (CI_ID: {latestRevision.CI_ID}, Revision: {latestRevision.SDMPackageVersion})");
                        var retired = await RetireApplicationAsync(latestRevision.CI_ID);
                        // Unlike the later deletion failures, a failed retirement stops the
                        // workflow, and the new application is not created; deployments removed in
                        // step 3 stay removed.
                        if (!retired)
                        {
                            Logger.Log.Error("Failed to retire latest application revision. Cannot proceed with deletion.");
                            LastErrorMessage = "Failed to retire latest application revision";
                            return null;
                        }
                        Logger.Log.Info("✅ Latest revision retired successfully.");
                    }
                    else
                    {
                        Logger.Log.Info("Step 5: No latest revision found to retire (may already be retired).");
                    }
                    
                    // Step 6: Delete ALL revisions
                    Logger.Log.Info($"Step 6: Deleting all {revisions.Count} revision(s) from oldest to newest...");
                    
                    // Sort by revision (oldest first) to ensure proper deletion order
                    var sortedRevisions = revisions.OrderBy(r => r.SDMPackageVersion).ToList();
                    
                    // OrderBy is stable and ascending, so versions 3, 1, 2 are deleted as 1, 2, 3;
                    // the latest revision normally carries the highest SDMPackageVersion and is
                    // therefore deleted last, after the older ones. The server query already
                    // orders ascending, and this sort keeps the order no matter what the server
                    // returns.
                    foreach (var revision in sortedRevisions)
                    {
                        var revType = revision.IsLatest ? "(CURRENT/LATEST)" : "(OLD)";
                        Logger.Log.Info($"Deleting revision {revision.SDMPackageVersion} {revType}: CI_ID={revision.CI_ID}");
                        
                        // The version number is passed only for logging; the delete itself is
                        // addressed by CI_ID.
                        var deleted = await DeleteApplicationRevisionAsync(revision.CI_ID, revision.SDMPackageVersion);
                        
                        // A failed revision delete does not stop the loop or the creation that
                        // follows, so the new application can be created while old revisions
                        // remain.
                        if (!deleted)
                        {
                            Logger.Log.Error($"Failed to delete revision {revision.SDMPackageVersion}. This may cause issues.");
                            // Continue anyway - try to delete remaining revisions
                        }
                    }
                    
                    Logger.Log.Info("✅ Successfully completed deletion workflow. Proceeding to create new application...");
                }
                else
                {
                    Logger.Log.Info("No existing application found. Proceeding to create new one...");
                }
                
                // Now create the new application
                Logger.Log.Info("=== Creating New Application ===");
                
                // Log detailed application object before serialization
                Logger.Log.Info("=== CMApplication Object Details ===");
                Logger.Log.Info($"LocalizedDisplayName: '{application.LocalizedDisplayName ?? "NULL"}'");
                Logger.Log.Info($"Manufacturer: '{application.Manufacturer ?? "NULL"}'");
                Logger.Log.Info($"SoftwareVersion: '{application.SoftwareVersion ?? "NULL"}'");
                Logger.Log.Info($"ModelName: '{application.ModelName ?? "NULL"}'");
                Logger.Log.Info($"CI_UniqueID: '{application.CI_UniqueID ?? "NULL"}'");
                Logger.Log.Info($"=== End CMApplication Details ===");
                
                // The whole CMApplication is serialized with default Json.NET settings, so every
                // property its model exposes is sent, including nulls.
                var jsonContent = JsonConvert.SerializeObject(application);
                Logger.Log.Info("=== JSON BEING SENT TO SCCM ===");
                Logger.Log.Info($"JSON Length: {jsonContent.Length} characters");
                // Math.Min keeps Substring in range: a 640-character payload is logged whole,
                // while a 5000-character one is cut to its first 1000 characters.
                Logger.Log.Info($"JSON Content (first 1000 chars): {jsonContent.Substring(0, Math.Min(1000, jsonContent.Length))}");
                Logger.Log.Info("=== End JSON ===");
                
                var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
                // The new application is posted to the application endpoint constant; a relative
                // path there resolves against the HttpClient's base address.
                var response = await _httpClient.PostAsync(AdminServiceConstants.ApplicationEndpoint, content);
                
                // The error body is read and kept in LastErrorMessage because the status code
                // alone rarely says why the server rejected the object.
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = $"Failed to create application: {response.StatusCode} - {errorContent}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var responseContent = await response.Content.ReadAsStringAsync();
                
                // Log detailed response from SCCM
                Logger.Log.Info("=== SCCM CREATE APPLICATION RESPONSE ===");
                Logger.Log.Info($"Response Length: {responseContent?.Length ?? 0} characters");
                Logger.Log.Info($"Response Content: {responseContent}");
                Logger.Log.Info("=== End SCCM Response ===");
                
                // The created object is whatever the server echoes back; its CI_ID is the
                // server-assigned identifier, not the one in the application that was sent.
                var createdApplication = JsonConvert.DeserializeObject<CMApplication>(responseContent);
                
                Logger.Log.Info($"Application created successfully with CI_ID: {createdApplication.CI_ID}");
                Logger.Log.Info($"Created application LocalizedDisplayName: '{createdApplication.LocalizedDisplayName ?? "NULL"}'");
                return createdApplication;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error creating application: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Returns each collection of the given type as a loose property dictionary; null means an
        /// HTTP failure or exception, while a response without a "value" array yields an empty
        /// list.
        /// </summary>
        public async Task<System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>> GetCollectionsAsync(int collectionType = AdminServiceConstants.DeviceCollectionType)
        {
            try
            {
                Logger.Log.Info($"Retrieving collections of type: {collectionType}");
                
                // The collection type is a number, so it goes into the filter unquoted and needs
                // no escaping.
                var requestUrl = $"/AdminService/wmi/SMS_Collection?$filter=CollectionType eq {collectionType}";
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get collections: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                Logger.Log.Info($"Collections response content: {content}");
                
                dynamic collections = JsonConvert.DeserializeObject(content);
                var result = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
                
                if (collections?.value != null && collections.value is JArray)
                {
                    foreach (var item in collections.value)
                    {
                        // Each array item is turned back into text and deserialized into a
                        // dictionary: integer properties arrive as long values and nested objects
                        // or arrays stay as JObject or JArray tokens, so callers must convert
                        // types themselves.
                        var dictionary = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(item.ToString());
                        result.Add(dictionary);
                    }
                }
                
                Logger.Log.Info($"Retrieved {result.Count} collections");
                return result;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting collections: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Posts an arbitrary property dictionary as a new assignment and returns the server's echo
        /// of it as another dictionary, or null on failure.
        /// </summary>
        public async Task<System.Collections.Generic.Dictionary<string, object>> CreateDeploymentAsync(System.Collections.Generic.Dictionary<string, object> deployment)
        {
            try
            {
                Logger.Log.Info("Creating deployment via AdminService");
                
                // The dictionary is serialized as-is, so its key names and value types must
                // already match what the assignment endpoint expects.
                var content = new StringContent(JsonConvert.SerializeObject(deployment), Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(AdminServiceConstants.AssignmentEndpoint, content);
                
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = $"Failed to create deployment: {response.StatusCode} - {errorContent}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var responseContent = await response.Content.ReadAsStringAsync();
                // The response must be a JSON object; an array or other shape makes this throw,
                // and the catch turns that into a null result.
                var createdDeployment = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(responseContent);
                
                Logger.Log.Info($"Deployment created successfully");
                return createdDeployment;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error creating deployment: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Fetches one assignment by its numeric key and returns its properties as a dictionary, or
        /// null on failure.
        /// </summary>
        public async Task<System.Collections.Generic.Dictionary<string, object>> GetDeploymentStatusAsync(int assignmentId)
        {
            try
            {
                Logger.Log.Info($"Retrieving deployment status for assignment: {assignmentId}");
                
                // The ID goes into the OData key segment unquoted because assignment keys are
                // integers.
                var requestUrl = $"/AdminService/wmi/SMS_ApplicationAssignment({assignmentId})";
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get deployment status: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                Logger.Log.Info($"Deployment status response: {content}");
                
                dynamic deployment = JsonConvert.DeserializeObject(content);
                var result = new System.Collections.Generic.Dictionary<string, object>();
                
                // The body is parsed twice: first loosely to see whether it holds anything at all,
                // then as a dictionary. An empty body parses to null, and the method then returns
                // an empty dictionary instead of null.
                if (deployment != null)
                {
                    result = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(content);
                }
                
                Logger.Log.Info($"Deployment status retrieved for assignment: {assignmentId}");
                return result;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting deployment status: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Returns one page of collections plus the server's total count for paging. For type 2,
        /// search "O'Brien", offset 20 and limit 10 the request is
        /// "/AdminService/wmi/SMS_Collection?$filter=CollectionType eq 2 and contains(Name,
        /// 'O''Brien')&amp;$skip=20&amp;$top=10&amp;$count=true".
        /// </summary>
        public async Task<PaginatedCollectionsResult> GetCollectionsTypedAsync(int collectionType = AdminServiceConstants.DeviceCollectionType, string searchFilter = null, int offset = 0, int limit = 10)
        {
            try
            {
                Logger.Log.Info($"Retrieving typed collections of type: {collectionType}, Offset: {offset}, Limit: {limit}");
                
                var requestUrl = $"/AdminService/wmi/SMS_Collection?$filter=CollectionType eq {collectionType}";
                if (!string.IsNullOrEmpty(searchFilter))
                {
                    // The name filter is joined to the type filter with "and" inside the same
                    // $filter, so both conditions must hold for a collection to be returned.
                    requestUrl += $" and contains(Name, '{EscapeODataString(searchFilter)}')";
                }
                
                // Add OData pagination parameters
                requestUrl += $"&$skip={offset}&$top={limit}";
                // $count=true asks the server to report the full number of matches alongside the
                // page, which is what TotalCount is read from.
                requestUrl += $"&$count=true"; // Include total count for pagination
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get collections: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMCollection>>(content);
                
                // A missing value list becomes an empty list, so callers get a non-null
                // Collections whenever the HTTP call succeeds.
                var collections = responseData?.Value ?? new List<CMCollection>();
                var totalCount = 0;
                
                // Get total count from the response
                if (responseData != null && !string.IsNullOrEmpty(responseData.ODataCount))
                {
                    // TryParse sets totalCount to 0 when it fails, and it stays 0 when no count is
                    // returned, so TotalCount can be 0 even when Collections holds items.
                    int.TryParse(responseData.ODataCount, out totalCount);
                }
                
                Logger.Log.Info($"Retrieved {collections.Count} typed collections, Total: {totalCount}");
                
                return new PaginatedCollectionsResult
                {
                    Collections = collections,
                    TotalCount = totalCount
                };
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting typed collections: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Maps an application's ModelName to its content record, whose PackageID is the kind of
        /// key that the package distribution methods below put into their URLs. Returns null both
        /// on failure and when nothing matches.
        /// </summary>
        public async Task<CMContent> GetContentInfoAsync(string modelName)
        {
            try
            {
                Logger.Log.Info($"Retrieving content info for ModelName: {modelName}");
                
                // ObjectID is matched exactly against the model name, and $select trims the reply
                // to the two fields used, so every other CMContent property stays at its default.
                var filter = $"$filter=ObjectID eq '{EscapeODataString(modelName)}'";
                var select = "$select=PackageID,ObjectID";
                var requestUrl = $"/AdminService/wmi/SMS_ObjectContentInfo?{filter}&{select}";
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get content info: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMContent>>(content);
                
                // Only the first matching record is used; any others are ignored.
                var contentInfo = responseData?.Value?.FirstOrDefault();
                
                if (contentInfo != null)
                {
                    Logger.Log.Info($"Retrieved PackageID: {contentInfo.PackageID} for ObjectID: {contentInfo.ObjectID}");
                }
                else
                {
                    Logger.Log.Info($"No content info found for ModelName: {modelName}");
                }
                
                // A null here after a successful request means "no match", and in that case
                // LastErrorMessage is not updated.
                return contentInfo;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting content info: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Returns every distribution point, or only those whose NALPath contains the search text,
        /// with no paging; an empty list means success with no matches and null means failure.
        /// </summary>
        public async Task<System.Collections.Generic.List<CMDistributionPoint>> GetDistributionPointsAsync(string searchFilter = null)
        {
            try
            {
                Logger.Log.Info("Retrieving distribution points");
                
                var requestUrl = AdminServiceConstants.DistributionPointEndpoint;
                if (!string.IsNullOrEmpty(searchFilter))
                {
                    // The search text is matched against NALPath and not against a display name,
                    // so it must be a fragment of that path string.
                    requestUrl += $"?$filter=contains(NALPath, '{EscapeODataString(searchFilter)}')";
                }
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get distribution points: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMDistributionPoint>>(content);
                
                var distributionPoints = responseData?.Value ?? new List<CMDistributionPoint>();
                
                Logger.Log.Info($"Retrieved {distributionPoints.Count} distribution points");
                return distributionPoints;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting distribution points: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetDistributionPointsAsync, but for groups, with the search text matched
        /// against Name.
        /// </summary>
        public async Task<System.Collections.Generic.List<CMDistributionPointGroup>> GetDistributionPointGroupsAsync(string searchFilter = null)
        {
            try
            {
                Logger.Log.Info("Retrieving distribution point groups");
                
                var requestUrl = AdminServiceConstants.DistributionPointGroupEndpoint;
                if (!string.IsNullOrEmpty(searchFilter))
                {
                    requestUrl += $"?$filter=contains(Name, '{EscapeODataString(searchFilter)}')";
                }
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get distribution point groups: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMDistributionPointGroup>>(content);
                
                var distributionPointGroups = responseData?.Value ?? new List<CMDistributionPointGroup>();
                
                Logger.Log.Info($"Retrieved {distributionPointGroups.Count} distribution point groups");
                return distributionPointGroups;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting distribution point groups: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Paged variant of GetDistributionPointsAsync. The query string must start with "?"
        /// whichever branch runs: with no filter, offset 0 and limit 10 the suffix is
        /// "?$skip=0&amp;$top=10&amp;$count=true", while with a filter the paging options follow it
        /// after "&amp;".
        /// </summary>
        public async Task<PaginatedDistributionPointsResult> GetDistributionPointsTypedAsync(string searchFilter = null, int offset = 0, int limit = 10)
        {
            try
            {
                Logger.Log.Info($"Retrieving distribution points with pagination: Offset: {offset}, Limit: {limit}");
                
                var requestUrl = AdminServiceConstants.DistributionPointEndpoint;
                if (!string.IsNullOrEmpty(searchFilter))
                {
                    requestUrl += $"?$filter=contains(NALPath, '{EscapeODataString(searchFilter)}')";
                    requestUrl += $"&$skip={offset}&$top={limit}";
                    requestUrl += $"&$count=true"; // Include total count for pagination
                }
                else
                {
                    requestUrl += $"?$skip={offset}&$top={limit}&$count=true";
                }
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get distribution points: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMDistributionPoint>>(content);
                
                var distributionPoints = responseData?.Value ?? new List<CMDistributionPoint>();
                var totalCount = 0;
                
                // Get total count from the response
                if (responseData != null && !string.IsNullOrEmpty(responseData.ODataCount))
                {
                    // As in GetCollectionsTypedAsync, a missing or unparsable count leaves
                    // TotalCount at 0.
                    int.TryParse(responseData.ODataCount, out totalCount);
                }
                
                Logger.Log.Info($"Retrieved {distributionPoints.Count} distribution points, Total: {totalCount}");
                
                return new PaginatedDistributionPointsResult
                {
                    DistributionPoints = distributionPoints,
                    TotalCount = totalCount
                };
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting distribution points: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Paged variant of GetDistributionPointGroupsAsync; the URL is built the same way as for
        /// distribution points, but the search text is matched against Name.
        /// </summary>
        public async Task<PaginatedDistributionGroupsResult> GetDistributionPointGroupsTypedAsync(string searchFilter = null, int offset = 0, int limit = 10)
        {
            try
            {
                Logger.Log.Info($"Retrieving distribution point groups with pagination: Offset: {offset}, Limit: {limit}");
                
                var requestUrl = AdminServiceConstants.DistributionPointGroupEndpoint;
                if (!string.IsNullOrEmpty(searchFilter))
                {
                    requestUrl += $"?$filter=contains(Name, '{EscapeODataString(searchFilter)}')";
                    requestUrl += $"&$skip={offset}&$top={limit}";
                    requestUrl += $"&$count=true"; // Include total count for pagination
                }
                else
                {
                    requestUrl += $"?$skip={offset}&$top={limit}&$count=true";
                }
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get distribution point groups: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMDistributionPointGroup>>(content);
                
                var distributionPointGroups = responseData?.Value ?? new List<CMDistributionPointGroup>();
                var totalCount = 0;
                
                // Get total count from the response
                if (responseData != null && !string.IsNullOrEmpty(responseData.ODataCount))
                {
                    int.TryParse(responseData.ODataCount, out totalCount);
                }
                
                Logger.Log.Info($"Retrieved {distributionPointGroups.Count} distribution point groups, Total: {totalCount}");
                
                return new PaginatedDistributionGroupsResult
                {
                    DistributionPointGroups = distributionPointGroups,
                    TotalCount = totalCount
                };
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting distribution point groups: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }


        /// <summary>
        /// Fetches the first application whose ModelName matches, with no $select, so the full
        /// object is returned; null on failure or when nothing matches.
        /// </summary>
        public async Task<CMApplication> GetApplicationAsync(string modelName)
        {
            try
            {
                Logger.Log.Info($"Retrieving application: {modelName}");
                
                var requestUrl = $"/AdminService/wmi/SMS_Application?$filter=ModelName eq '{EscapeODataString(modelName)}'";
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to get application: {response.StatusCode}";
                    Logger.Log.Error(LastErrorMessage);
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync();
                var responseData = JsonConvert.DeserializeObject<AdminServiceResponse<CMApplication>>(content);
                
                // When several revisions share the ModelName, the first one in server order is
                // returned, which need not be the latest revision.
                var application = responseData?.Value?.Count > 0 ? responseData.Value[0] : null;
                if (application != null)
                {
                    Logger.Log.Info($"Application retrieved: {application.LocalizedDisplayName}");
                }
                
                return application;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error getting application: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return null;
            }
        }

        /// <summary>
        /// Asks the server to distribute a content package to the given distribution points,
        /// sending their NALPaths together with the site codes worked out from them. Returns true
        /// on success, and also when the list is null or empty, in which case no request is made.
        /// </summary>
        public async Task<bool> AddDistributionPointsToPackageAsync(string packageId, System.Collections.Generic.List<CMDistributionPoint> distributionPoints)
        {
            try
            {
                Logger.Log.Info($"Adding distribution points to package: {packageId}");
                
                if (distributionPoints == null || distributionPoints.Count == 0)
                {
                    Logger.Log.Info("No distribution points provided");
                    return true;
                }

                var nalPaths = new System.Collections.Generic.List<string>();
                var siteCodes = new System.Collections.Generic.List<string>();
                // The HashSet removes duplicate site codes, but its enumeration order is
                // unspecified, so the order of site codes in the payload need not follow the order
                // of the distribution points.
                var uniqueSiteCodes = new System.Collections.Generic.HashSet<string>();
                
                // Extract site codes from NALPath (e.g., "SMS_SITE=BSM" -> "BSM")
                foreach (var dp in distributionPoints)
                {
                    // Points without a NALPath add neither a path nor an extracted code here,
                    // though their SiteCode property can still be used by the fallback loop below.
                    if (!string.IsNullOrEmpty(dp.NALPath))
                    {
                        nalPaths.Add(dp.NALPath);
                        Logger.Log.Info($"Adding NALPath: {dp.NALPath}");
                        
                        // Extract site code from NALPath like "SMS_SITE=BSM"
                        var extractedSiteCode = ExtractSiteCodeFromNALPath(dp.NALPath);
                        if (!string.IsNullOrEmpty(extractedSiteCode))
                        {
                            uniqueSiteCodes.Add(extractedSiteCode);
                            Logger.Log.Info($"Extracted SiteCode from NALPath: {extractedSiteCode}");
                        }
                    }
                }

                // Use extracted site codes
                if (uniqueSiteCodes.Count > 0)
                {
                    // Extracted codes win outright: once any NALPath yields a code, the SiteCode
                    // properties of the points are not looked at.
                    siteCodes.AddRange(uniqueSiteCodes);
                    Logger.Log.Info($"Using extracted site codes: [{string.Join(", ", uniqueSiteCodes)}]");
                }
                else
                {
                    // Fallback: try to get site code from distribution point properties
                    foreach (var dp in distributionPoints)
                    {
                        // The fallback removes duplicates with List.Contains, which is
                        // case-sensitive, so "abc" and "ABC" would both be sent.
                        if (!string.IsNullOrEmpty(dp.SiteCode) && !siteCodes.Contains(dp.SiteCode))
                        {
                            siteCodes.Add(dp.SiteCode);
                            Logger.Log.Info($"Using fallback SiteCode from property: {dp.SiteCode}");
                        }
                    }
                }

                // If still no site codes, try to get current site code
                if (siteCodes.Count == 0)
                {
                    // Last resort: GetSiteIdAsync may return a site ID rather than a code, and if
                    // it fails it sets LastErrorMessage even though this method carries on and may
                    // still succeed.
                    var currentSiteCode = await GetSiteIdAsync();
                    if (!string.IsNullOrEmpty(currentSiteCode))
                    {
                        siteCodes.Add(currentSiteCode);
                        Logger.Log.Info($"Using site code from GetSiteIdAsync: {currentSiteCode}");
                    }
                }

                // The two arrays are not paired by index: two points at one site give two NALPath
                // entries but one SiteCode entry. When every source fails, SiteCode is sent as an
                // empty array and the request is still made.
                var payload = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "NALPath", nalPaths.ToArray() },
                    { "SiteCode", siteCodes.ToArray() }
                };

                var jsonPayload = JsonConvert.SerializeObject(payload);
                Logger.Log.Info($"Distribution points payload: {jsonPayload}");
                
                var content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
                
                // AddDistributionPoints is an action bound to the package addressed by its quoted
                // key, so a quote inside the package ID is doubled to keep the key literal intact.
                var url = $"/AdminService/wmi/SMS_ContentPackage(PackageID='{EscapeODataString(packageId)}')/AdminService.AddDistributionPoints";
                Logger.Log.Info($"Distribution points API URL: {url}");
                
                var response = await _httpClient.PostAsync(url, content);
                // The body is read before the status check so that it is logged on success as well
                // as on failure.
                var responseContent = await response.Content.ReadAsStringAsync();
                
                Logger.Log.Info($"Distribution points response status: {response.StatusCode}");
                Logger.Log.Info($"Distribution points response content: {responseContent}");
                
                if (!response.IsSuccessStatusCode)
                {
                    LastErrorMessage = $"Failed to add distribution points: {response.StatusCode} - {responseContent}";
                    Logger.Log.Error(LastErrorMessage);
                    return false;
                }

                Logger.Log.Info("Distribution points added to package successfully");
                return true;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error adding distribution points: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return false;
            }
        }

        /// <summary>
        /// Asks the server to add one package to a distribution point group; returns true on
        /// success and false otherwise.
        /// </summary>
        public async Task<bool> AddPackageToDistributionGroupAsync(string groupId, string packageId)
        {
            try
            {
                Logger.Log.Info($"Adding package {packageId} to distribution group: {groupId}");
                
                // The action takes an array of package IDs; here it always holds exactly one.
                var payload = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "PackageIDs", new string[] { packageId } }
                };

                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                
                // The group is addressed by its quoted GroupID key, escaped the same way as the
                // package key above.
                var url = $"/AdminService/wmi/SMS_DistributionPointGroup(GroupID='{EscapeODataString(groupId)}')/AdminService.AddPackages";
                var response = await _httpClient.PostAsync(url, content);
                
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = $"Failed to add package to distribution group: {response.StatusCode} - {errorContent}";
                    Logger.Log.Error(LastErrorMessage);
                    return false;
                }

                Logger.Log.Info("Package added to distribution group successfully");
                return true;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error adding package to distribution group: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return false;
            }
        }

        /// <summary>
        /// Posts a typed assignment request to the same endpoint as CreateDeploymentAsync, but
        /// returns only success or failure and discards the created object.
        /// </summary>
        public async Task<bool> CreateApplicationAssignmentAsync(ApplicationAssignmentRequest request)
        {
            try
            {
                Logger.Log.Info($"Creating application assignment: {request.AssignmentName}");
                // The 0 and 2 meanings are only part of the log text; the value is sent exactly as
                // set on the request.
                Logger.Log.Info($"OfferTypeID: {request.OfferTypeID} (0=Required, 2=Available)");
                Logger.Log.Info($"EnforcementDeadline: {(request.EnforcementDeadline.HasValue ? request.EnforcementDeadline.Value.ToString() : "NULL")}");
                
                // Log the full JSON payload for debugging
                var jsonPayload = JsonConvert.SerializeObject(request, Formatting.Indented);
                Logger.Log.Info("Assignment request JSON payload:");
                Logger.Log.Info(jsonPayload);
                
                // The indented JSON that was logged is the exact body sent; the extra whitespace
                // is valid JSON and does not change its meaning.
                var content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(AdminServiceConstants.AssignmentEndpoint, content);
                
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    LastErrorMessage = $"Failed to create application assignment: {response.StatusCode} - {errorContent}";
                    Logger.Log.Error(LastErrorMessage);
                    return false;
                }

                var responseContent = await response.Content.ReadAsStringAsync();
                Logger.Log.Info("Application assignment created successfully");
                return true;
            }
            catch (Exception ex)
            {
                LastErrorMessage = "Error creating application assignment: " + ex.Message;
                Logger.Log.Error(LastErrorMessage);
                return false;
            }
        }

        /// <summary>
        /// Find existing application by title
        /// </summary>
        /// <param name="appTitle">Application title/name to search for</param>
        /// <returns>CMApplication object if found, null otherwise</returns>
        private async Task<CMApplication> FindApplicationByNameAsync(string appTitle)
        {
            try
            {
                Logger.Log.Info($"Searching for application with title: '{appTitle}'");
                
                // The filter is percent-encoded as a whole with Uri.EscapeDataString after its
                // quotes are doubled, so spaces, "&" or "#" in the title cannot break the query
                // string.
                var filter = $"LocalizedDisplayName eq '{EscapeODataString(appTitle)}'";
                // $select limits the reply to these fields, so the returned CMApplication has
                // every other property at its default; CreateApplicationAsync relies only on CI_ID
                // and ModelName.
                var select = "CI_ID,LocalizedDisplayName,ModelName,IsExpired,CI_UniqueID";
                var requestUrl = $"/AdminService/wmi/SMS_Application?$filter={Uri.EscapeDataString(filter)}&$select={select}";
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                // A failed query is reported as "not found" and LastErrorMessage is left
                // untouched, which is why CreateApplicationAsync goes on to create a new
                // application in that case.
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Log.Info($"No application found or error querying: {response.StatusCode}");
                    return null;
                }
                
                var content = await response.Content.ReadAsStringAsync();
                dynamic responseData = JsonConvert.DeserializeObject(content);
                
                if (responseData?.value != null && responseData.value is JArray && responseData.value.Count > 0)
                {
                    // Only the first application with this exact display name is used; any others
                    // with the same name are ignored.
                    var appData = responseData.value[0];
                    var app = JsonConvert.DeserializeObject<CMApplication>(appData.ToString());
                    
                    Logger.Log.Info(string.Format("Found existing application: CI_ID={0}, IsExpired={1}", app.CI_ID, app.IsExpired));
                    
                    return app;
                }
                
                Logger.Log.Info("No existing application found with this name.");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error finding application by name: {ex.Message}");
                return null;
            }
        }
        
        /// <summary>
        /// Get all revisions of an application by ModelName
        /// </summary>
        /// <param name="modelName">ModelName to query</param>
        /// <returns>List of CMApplication revisions</returns>
        private async Task<System.Collections.Generic.List<CMApplication>> GetApplicationRevisionsAsync(string modelName)
        {
            try
            {
                Logger.Log.Info($"Retrieving all revisions for ModelName: '{modelName}'");
                
                // The query is encoded the same way as in FindApplicationByNameAsync, and IsLatest
                // is selected because step 5 of CreateApplicationAsync uses it to pick the
                // revision to retire.
                var filter = $"ModelName eq '{EscapeODataString(modelName)}'";
                var select = "CI_ID,LocalizedDisplayName,ModelName,SDMPackageVersion,IsLatest,IsExpired";
                var orderby = "SDMPackageVersion asc"; // Order by revision to get oldest first for deletion
                var requestUrl = $"/AdminService/wmi/SMS_Application?$filter={Uri.EscapeDataString(filter)}&$select={select}&$orderby={orderby}";
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                // Null on HTTP failure or exception, and an empty list when the reply has no value
                // array; CreateApplicationAsync aborts on both.
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Log.Error($"Failed to get application revisions: {response.StatusCode}");
                    return null;
                }
                
                var content = await response.Content.ReadAsStringAsync();
                dynamic responseData = JsonConvert.DeserializeObject(content);
                
                var revisions = new System.Collections.Generic.List<CMApplication>();
                
                if (responseData?.value != null && responseData.value is JArray)
                {
                    foreach (var revData in responseData.value)
                    {
                        var app = JsonConvert.DeserializeObject<CMApplication>(revData.ToString());
                        revisions.Add(app);
                    }
                }
                
                Logger.Log.Info($"Retrieved {revisions.Count} revision(s) for ModelName: {modelName}");
                return revisions;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error getting application revisions: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get all deployments for an application by CI_ID
        /// </summary>
        /// <param name="ciId">CI_ID of the application</param>
        /// <returns>List of deployment objects</returns>
        private async Task<System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>> GetApplicationDeploymentsAsync(int ciId)
        {
            try
            {
                Logger.Log.Info($"Retrieving deployments for application CI_ID: {ciId}");
                
                // The OData any() lambda matches assignments whose AssignedCIs list contains the
                // ID: for 16777220 the filter is "AssignedCIs/any(ci: ci eq 16777220)" before it
                // is percent-encoded.
                var filter = $"AssignedCIs/any(ci: ci eq {ciId})";
                var select = "AssignmentID,AssignmentName,TargetCollectionID";
                var requestUrl = $"/AdminService/wmi/SMS_ApplicationAssignment?$filter={Uri.EscapeDataString(filter)}&$select={select}";
                
                var response = await _httpClient.GetAsync(requestUrl);
                
                // Failure returns an empty list, not null, so callers cannot tell "no deployments"
                // apart from "could not ask".
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Log.Info($"Failed to get deployments: {response.StatusCode}");
                    return new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
                }
                
                var content = await response.Content.ReadAsStringAsync();
                dynamic jsonResponse = JsonConvert.DeserializeObject(content);
                
                // Convert to Dictionary format
                var deployments = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
                
                if (jsonResponse?.value != null && jsonResponse.value is JArray)
                {
                    foreach (var item in jsonResponse.value)
                    {
                        // As in GetCollectionsAsync, each item becomes a dictionary whose integers
                        // are long values, which is why the caller converts AssignmentID with
                        // Convert.ToInt32.
                        var dictionary = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(item.ToString());
                        deployments.Add(dictionary);
                    }
                }
                
                Logger.Log.Info($"Found {deployments.Count} deployment(s) for application CI_ID: {ciId}");
                return deployments;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error getting application deployments: {ex.Message}");
                return new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
            }
        }

        /// <summary>
        /// Delete a deployment by AssignmentID
        /// </summary>
        /// <param name="assignmentId">AssignmentID of the deployment</param>
        /// <returns>True if deleted successfully</returns>
        private async Task<bool> DeleteDeploymentAsync(int assignmentId)
        {
            try
            {
                Logger.Log.Info($"Deleting deployment with AssignmentID: {assignmentId}");
                
                // The assignment is addressed by its integer key, the same URL form
                // GetDeploymentStatusAsync reads from.
                var requestUrl = $"/AdminService/wmi/SMS_ApplicationAssignment({assignmentId})";
                
                var response = await _httpClient.DeleteAsync(requestUrl);
                
                // Any 2xx status, including 204 No Content, counts as deleted; failures are logged
                // at info level and reported only through the false result.
                if (response.IsSuccessStatusCode || response.StatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    Logger.Log.Info($"✅ Successfully deleted deployment {assignmentId}");
                    return true;
                }
                
                var errorContent = await response.Content.ReadAsStringAsync();
                Logger.Log.Info($"Failed to delete deployment {assignmentId}: {response.StatusCode} - {errorContent}");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error deleting deployment {assignmentId}: {ex.Message}");
                return false;
            }
        }
        
        /// <summary>
        /// Retire an application by setting IsExpired to true
        /// This must be done before deleting the latest application revision
        /// </summary>
        /// <param name="ciId">CI_ID of the application to retire</param>
        /// <returns>True if retirement succeeded</returns>
        private async Task<bool> RetireApplicationAsync(int ciId)
        {
            try
            {
                Logger.Log.Info($"Retiring application CI_ID: {ciId} (Setting IsExpired=True)");
                
                // SetIsExpired is an action bound to one application instance, invoked by POST
                // with the new flag in the body.
                var requestUrl = $"/AdminService/wmi/SMS_Application({ciId})/AdminService.SetIsExpired";
                
                // Create JSON payload
                var payload = new { IsExpired = true };
                // The anonymous object serializes to {"IsExpired":true}.
                var json = JsonConvert.SerializeObject(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                
                Logger.Log.Info($"Calling SetIsExpired method with payload: {json}");
                var response = await _httpClient.PostAsync(requestUrl, content);
                
                // Any 2xx status, including 201 Created, counts as retired; anything else logs the
                // body and returns false, which makes CreateApplicationAsync abort.
                if (response.IsSuccessStatusCode || response.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    Logger.Log.Info($"✅ Successfully retired application {ciId}");
                    return true;
                }
                
                var errorContent = await response.Content.ReadAsStringAsync();
                Logger.Log.Error($"Failed to retire application {ciId}: {response.StatusCode} - {errorContent}");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error retiring application {ciId}: {ex.Message}");
                return false;
            }
        }
        
        /// <summary>
        /// Delete an application revision by CI_ID
        /// MUST retire latest revision first before deletion
        /// </summary>
        /// <param name="ciId">CI_ID of the application revision</param>
        /// <returns>True if deleted successfully</returns>
        private async Task<bool> DeleteApplicationRevisionAsync(int ciId, int revisionNumber)
        {
            try
            {
                // revisionNumber appears only in log lines; the request targets CI_ID alone.
                Logger.Log.Info($"Deleting application revision {revisionNumber}, CI_ID: {ciId}");
                
                var requestUrl = $"/AdminService/wmi/SMS_Application({ciId})";
                
                var response = await _httpClient.DeleteAsync(requestUrl);
                
                // Any 2xx status, including 204 No Content, counts as deleted.
                if (response.IsSuccessStatusCode || response.StatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    Logger.Log.Info($"✅ Successfully deleted revision {revisionNumber} (CI_ID: {ciId})");
                    return true;
                }
                
                // Handle 500 error - common if trying to delete latest revision with older ones present
                var errorContent = await response.Content.ReadAsStringAsync();
                Logger.Log.Error($"Failed to delete revision {revisionNumber} (CI_ID: {ciId}): {response.StatusCode} - {errorContent}");
                
                // Special handling for 500 Internal Server Error
                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    // These substring checks are ordinal and case-sensitive, only pick which hint
                    // to log, and never change the result, which is false for every failed delete.
                    if (errorContent.Contains("active application"))
                    {
                        Logger.Log.Error($"⚠️ Application must be retired (IsExpired=True) before deletion!");
                    }
                    else if (errorContent.Contains("latest version") || errorContent.Contains("not last"))
                    {
                        Logger.Log.Error($"⚠️ Cannot delete latest revision when older revisions exist. Delete old revisions first!");
                    }
                }
                
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error deleting revision {revisionNumber} (CI_ID: {ciId}): {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Extract site code from NALPath like "SMS_SITE=BSM" -> "BSM"
        /// </summary>
        /// <param name="nalPath">NALPath from distribution point</param>
        /// <returns>Site code portion or null if can't extract</returns>
        private string ExtractSiteCodeFromNALPath(string nalPath)
        {
            try
            {
                // Returns the text between "SMS_SITE=" and the next double quote, or null when
                // either marker is missing.
                if (string.IsNullOrEmpty(nalPath))
                    return null;

                // Look for SMS_SITE=XXX pattern
                var siteCodePattern = "SMS_SITE=";
                // The marker is found case-insensitively, so "sms_site=" matches too; only its
                // first occurrence is used.
                var siteCodeIndex = nalPath.IndexOf(siteCodePattern, StringComparison.OrdinalIgnoreCase);
                
                if (siteCodeIndex >= 0)
                {
                    var startIndex = siteCodeIndex + siteCodePattern.Length;
                    // The code must be followed by a double quote: in ...["SMS_SITE=XYZ"]... the
                    // result is "XYZ", while a bare SMS_SITE=XYZ with no closing quote makes
                    // IndexOf return -1 and the method returns null.
                    var endIndex = nalPath.IndexOf('"', startIndex);
                    
                    // An empty code, where the quote comes right after the "=", fails this test as
                    // well and yields null.
                    if (endIndex > startIndex)
                    {
                        var siteCode = nalPath.Substring(startIndex, endIndex - startIndex);
                        Logger.Log.Info($"Extracted site code '{siteCode}' from NALPath: {nalPath}");
                        return siteCode;
                    }
                }

                Logger.Log.Info($"Could not extract site code from NALPath: {nalPath}");
                return null;
            }
            catch (Exception ex)
            {
                // Any unexpected error is only logged, so callers see the same null as for a path
                // with no code and move on to their fallbacks.
                Logger.Log.Error($"Error extracting site code from NALPath '{nalPath}': {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Escape a value for use inside a quoted OData string literal
        /// </summary>
        private static string EscapeODataString(string value)
        {
            // Doubles each single quote, the OData way of writing a quote inside a quoted literal:
            // "O'Brien" becomes "O''Brien". A null input stays null. Only quotes are handled, so
            // callers that need URL encoding must apply it on top, as FindApplicationByNameAsync
            // does.
            return value?.Replace("'", "''");
        }

        public void Dispose()
        {
            // Disposes the HttpClient this instance owns; any request made on it afterwards fails,
            // and the calling method's catch turns that into a null or false result.
            _httpClient?.Dispose();
        }
    }
}

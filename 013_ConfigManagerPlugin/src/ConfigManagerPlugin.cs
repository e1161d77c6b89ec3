/*
 * Publishes a downloaded package to a Configuration Manager site through an AdminService client,
 * and can also distribute and deploy it. Publish parses the package JSON into SVM data and picks
 * an authentication mode from the connection's credentials. It then fetches the site ID, copies
 * the package content to the configured share, and builds and creates the application. When
 * deployments are managed, it passes the created application to DeployApplicationAsync, which
 * looks up the content package, sends it to distribution points and groups, and assigns the
 * application to a collection. TestConnection uses the same authentication choice to probe the
 * AdminService without publishing anything. Publish and TestConnection catch exceptions and return
 * them as error responses.
 */
using ConfigManagerPlugin.AdminService;
using ConfigManagerPlugin.AdminService.Constants;
using ConfigManagerPlugin.AdminService.Models;
using ConfigManagerPlugin.Converter;
using ConfigManagerPlugin.Extensions;
using ConfigManagerPlugin.Models;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Utilities;
using Logging = Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.ConfigMgr;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using static Welrotec.PatchPublisher.Core.Constants.Constants;

namespace ConfigManagerPlugin
{
    /// <summary>
    /// Distribution plugin that talks to the site only through AdminServiceClient and
    /// AdminServiceAuthClient. It keeps no per-publish state between calls, so each Publish builds
    /// its own auth context and client.
    /// </summary>
    public class ConfigManagerPlugin : BasePlugin, IDistributionPlugin, ISupportAssignmentGroups
    {
        /// <summary>
        /// Passed to the base constructor together with ConfigManagerPluginGuid as this plugin's
        /// name.
        /// </summary>
        private const string Name = "ConfigManagerPlugin";

        private XDocument _sccmXMLDoc;

        private XDocument SCCMXmlDoc => _sccmXMLDoc ?? (_sccmXMLDoc = GetSCCMXml());
        /// <summary>
        /// Identifier handed to the base constructor; it is public so other code can refer to this
        /// plugin without an instance.
        /// </summary>
        public const string ConfigManagerPluginGuid = "94846A8F-D51E-4AC1-A647-A5B0F6164440";
        public const string ModuleName = "Config Manager Distribution Plugin";

        public ConfigManagerPlugin() : base(Name, ConfigManagerPluginGuid) { }

        /// <summary>
        /// Returns an error response instead of throwing for every failure it detects: missing file
        /// path, missing site ID, missing SVM data, copy failure, empty copy result or failed
        /// creation. Anything thrown inside the try block ends in the outer catch as "Publish
        /// failed: ...". A deployment failure does not change the result: once the application
        /// exists, the response carries its identifiers either way.
        /// </summary>
        public async Task<Response<IPluginResult>> Publish(IDistributionSystemData connection, IActionData actionData, IPatchPublisherSettings settings)
        {
            try
            {
                // The as-cast yields null when the action data is of another type, so the next
                // line's check is what stops the method before any property of data is read.
                var data = actionData as ConfigMgrActionData;
                data.ThrowIfNull<ConfigMgrActionData>("Invalid data to publish");

                Logging.Logger.Info($"Started publishing application : {data.File.OriginalName} to ConfigManager server.");

                // Log the raw JSON data for debugging
                Logging.Logger.Info("=== RAW JSON DATA RECEIVED ===");
                Logging.Logger.Info($"JSON Length: {data.Data?.Length ?? 0} characters");
                if (!string.IsNullOrEmpty(data.Data))
                {
                    // Math.Min keeps Substring inside the string: a 120-character payload logs all
                    // 120 characters, and a 2,000-character payload logs only the first 500.
                    Logging.Logger.Info($"JSON Preview: {data.Data.Substring(0, Math.Min(500, data.Data.Length))}"); // Log first 500 chars
                }
                Logging.Logger.Info("=== END RAW JSON ===");

                // Parse data.Data into SvmData using ConfigManagerJsonBuilder to get proper JSON key mappings
                var svmDataBuilder = new ConfigManagerJsonBuilder(data.Data);

                // Log parsed SVM data for debugging
                Logging.Logger.Info("=== PARSED SVM DATA ===");
                // The builder's _svmData can be null, so these log lines use ?. and print NULL.
                // The real null check comes later, just before the content copy, which returns an
                // error in that case.
                Logging.Logger.Info($"ProductName (product_name): '{svmDataBuilder._svmData?.ProductName ?? "NULL"}'");
                Logging.Logger.Info($"DisplayName (package_name): '{svmDataBuilder._svmData?.DisplayName ?? "NULL"}'");
                Logging.Logger.Info($"Publisher (vendor_name): '{svmDataBuilder._svmData?.Publisher ?? "NULL"}'");
                Logging.Logger.Info($"ApplicationVersion (special_version): '{svmDataBuilder._svmData?.ApplicationVersion ?? "NULL"}'");
                Logging.Logger.Info("=== END PARSED DATA ===");

                // Extract configuration from connection data
                var connectionData = connection.ToConfigManConnectionData();

                // Also get deployment credentials for server connection
                var deploymentCredentials = connection.ToConfigManDeploymentCredentials();

                // Validate deployment credentials
                if (deploymentCredentials == null)
                {
                    Logging.Logger.Error("Failed to create deployment credentials - connection data may be invalid or null");
                    // Thrown rather than returned, so it ends in the outer catch and the caller
                    // sees "Publish failed:" followed by this message.
                    throw new InvalidOperationException("Cannot create deployment credentials from connection data. Please verify the connection configuration.");
                }

                // Log parsed connection data for debugging
                Logging.Logger.Info("=== PARSED CONNECTION DATA ===");
                Logging.Logger.Info($"ConnectionData Type: {connectionData?.GetType().Name ?? "NULL"}");
                Logging.Logger.Info($"DeploymentConfiguration Present: {(connectionData?.DeploymentConfiguration != null ? "YES" : "NO")}");
                if (connectionData?.DeploymentConfiguration != null)
                {
                    var config = connectionData.DeploymentConfiguration;
                    Logging.Logger.Info($"  ManageDeployments: {config.ManageDeployments}");
                    Logging.Logger.Info($"  SelectedCollectionId: '{config.SelectedCollectionId ?? "NULL"}'");
                    Logging.Logger.Info($"  SelectedCollectionName: '{config.SelectedCollectionName ?? "NULL"}'");
                    Logging.Logger.Info($"  Purpose: '{config.Purpose ?? "NULL"}'");
                    Logging.Logger.Info($"  Action: '{config.Action ?? "NULL"}'");
                    Logging.Logger.Info($"  SelectedCollectionType: {config.SelectedCollectionType}");
                    Logging.Logger.Info($"  DistributionPoints Count: {config.SelectedDistributionPoints?.Count ?? 0}");
                    Logging.Logger.Info($"  DistributionGroups Count: {config.SelectedDistributionGroups?.Count ?? 0}");
                }
                Logging.Logger.Info("=== END PARSED CONNECTION DATA ===");

                // Validate downloaded file path
                if (data.File?.LocalPath == null || string.IsNullOrEmpty(data.File.LocalPath))
                {
                    var errorMsg = "Downloaded file path (data.File.LocalPath) is not available";
                    Logging.Logger.Error(errorMsg);
                    return new Response<IPluginResult> { Error = new Welrotec.PatchPublisher.Core.Error { Message = errorMsg } };
                }

                Logging.Logger.Info($"Downloaded file path: {data.File.LocalPath}");

                // Create deployment auth context (supports server auth and Windows auth)
                AdminServiceAuthContext authContext;
                // Windows (default) credentials are chosen either when the auth type is Default or
                // when no user name is set. For example, a connection set to server authentication
                // but with an empty user name still connects with default credentials. The same
                // rule appears in TestConnection, so a successful test reflects the mode Publish
                // will use.
                if (connectionData.DistributionAuthType == ServerPlatformAuthenticationType.Default || string.IsNullOrEmpty(deploymentCredentials.UserName))
                {
                    // Use Windows authentication (default credentials)
                    Logging.Logger.Info("Using Windows authentication (default credentials)");
                    authContext = new AdminServiceAuthContext(
                        serverUrl: deploymentCredentials.Server,
                        useDefaultCredentials: true,
                        useSecureConnection: deploymentCredentials.UseSecureConnection
                    );
                }
                else
                {
                    // Use server authentication (username/password)
                    Logging.Logger.Info("Using server authentication (username/password)");
                    authContext = new AdminServiceAuthContext(
                        serverUrl: deploymentCredentials.Server,
                        username: deploymentCredentials.UserName,
                        password: deploymentCredentials.Password,
                        useSecureConnection: deploymentCredentials.UseSecureConnection
                    );
                }

                // The using declaration disposes the client when Publish returns. That happens
                // after DeployApplicationAsync has finished with it, because that call is awaited
                // inside this method.
                using var adminServiceClient = new AdminServiceClient(authContext);

                // Step 1: Get SCCM Site ID from AdminService
                Logging.Logger.Info("Retrieving SCCM Site ID...");
                // The site ID feeds both ApplicationBuilder and the fallback site code for
                // distribution points, so nothing further runs without it.
                var siteId = await adminServiceClient.GetSiteIdAsync();
                if (string.IsNullOrEmpty(siteId))
                {
                    return new Response<IPluginResult>
                    {
                        Error = new Welrotec.PatchPublisher.Core.Error { Message = "Failed to retrieve Site ID from AdminService" }
                    };
                }

                // Step 2: Copy package to share directory
                string sourceRootPath = null;
                // Both the local package path and a share directory are required. If either is
                // empty, the else branch returns an error before any application is created.
                if (!string.IsNullOrEmpty(data.File.LocalPath) && !string.IsNullOrEmpty(deploymentCredentials.ShareDirectory))
                {
                    // Copy failures are caught here rather than by the outer catch, so the error
                    // message says specifically that the share copy failed.
                    try
                    {
                        var svmData = svmDataBuilder._svmData;
                        if (svmData == null)
                        {
                            var svmErrorMsg = "SVM data is not available for the current package.";
                            Logging.Logger.Error(svmErrorMsg);
                            return new Response<IPluginResult>
                            {
                                Error = new Welrotec.PatchPublisher.Core.Error { Message = svmErrorMsg }
                            };
                        }

                        var extractedFolder = svmData.RootExtractedFolder;
                        // If the package was unpacked earlier and the folder still exists, the
                        // whole folder is copied. Otherwise only the single downloaded file is
                        // copied.
                        if (!string.IsNullOrEmpty(extractedFolder) && System.IO.Directory.Exists(extractedFolder))
                        {
                            // Copy entire folder contents to the share
                            Logging.Logger.Info($"[archive] Detected extracted package. Copying entire folder '{extractedFolder}' to share.");
                            // The share user name and password are passed on with each copy call,
                            // so the share can use credentials other than the AdminService ones.
                            sourceRootPath = PackageContentManager.CopyFolderContentsToShare(extractedFolder, data.File.LocalPath, deploymentCredentials.ShareDirectory, deploymentCredentials.ShareUserName, deploymentCredentials.SharePassword);
                        }
                        else
                        {
                            // Fallback: In case the archive wasn't pre-extracted
                            sourceRootPath = PackageContentManager.CopyPackageToShare(data.File.LocalPath, deploymentCredentials.ShareDirectory, svmData.Publisher ?? "Unknown", svmData.ProductName ?? "Unknown", svmData.ApplicationVersion ?? "1.0.0", deploymentCredentials.ShareUserName, deploymentCredentials.SharePassword);
                        }
                    }
                    catch (Exception copyEx)
                    {
                        var copyErrorMsg = $"Failed to copy package to share: {copyEx.Message}";
                        Logging.Logger.Error(copyErrorMsg);
                        return new Response<IPluginResult>
                        {
                            Error = new Welrotec.PatchPublisher.Core.Error { Message = copyErrorMsg }
                        };
                    }
                }
                else
                {
                    var copyErrorMsg = "Package file path or share directory is not configured";
                    Logging.Logger.Error(copyErrorMsg);
                    return new Response<IPluginResult>
                    {
                        Error = new Welrotec.PatchPublisher.Core.Error { Message = copyErrorMsg }
                    };
                }

                // Ensure content was copied successfully
                if (string.IsNullOrEmpty(sourceRootPath))
                {
                    var copyErrorMsg = "Package content copy failed - no content path returned";
                    Logging.Logger.Error(copyErrorMsg);
                    return new Response<IPluginResult>
                    {
                        Error = new Welrotec.PatchPublisher.Core.Error { Message = copyErrorMsg }
                    };
                }

                // Step 3: Build CMApplication using ApplicationBuilder
                Logging.Logger.Info("Building SCCM application...");
                // sourceRootPath is the share location returned by the copy step, so the
                // application is built from the copied content and not from the local download.
                var cmApplication = ApplicationBuilder.BuildApplication(svmDataBuilder._svmData, siteId, sourceRootPath);

                // Step 4: Create application via AdminService
                Logging.Logger.Info("Creating application via AdminService...");
                var createdApplication = await adminServiceClient.CreateApplicationAsync(cmApplication);
                // A null result means the AdminService call did not produce an application.
                // LastErrorMessage holds the client's last error text for the response.
                if (createdApplication == null)
                {
                    return new Response<IPluginResult>
                    {
                        Error = new Welrotec.PatchPublisher.Core.Error { Message = $"Failed to create application: {adminServiceClient.LastErrorMessage}" }
                    };
                }

                Logging.Logger.Info($"Application created successfully with CI_ID: {createdApplication.CI_ID}");

                // Add debug logging to check deployment configuration
                Logging.Logger.Info("=== SCCM DEPLOYMENT CONFIGURATION CHECK ===");
                Logging.Logger.Info($"Connection Type: {connectionData?.GetType().Name ?? "NULL"}");
                Logging.Logger.Info($"DeploymentConfiguration: {(connectionData?.DeploymentConfiguration != null ? "EXISTS" : "NULL")}");
                if (connectionData?.DeploymentConfiguration != null)
                {
                    Logging.Logger.Info($"  ManageDeployments: {connectionData.DeploymentConfiguration.ManageDeployments}");
                    Logging.Logger.Info($"  CollectionId: {connectionData.DeploymentConfiguration.SelectedCollectionId ?? "NULL"}");
                    Logging.Logger.Info($"  CollectionName: {connectionData.DeploymentConfiguration.SelectedCollectionName ?? "NULL"}");
                    Logging.Logger.Info($"  Purpose: {connectionData.DeploymentConfiguration.Purpose ?? "NULL"}");
                    Logging.Logger.Info($"  Action: {connectionData.DeploymentConfiguration.Action ?? "NULL"}");
                }
                Logging.Logger.Info("=== END DEPLOYMENT CONFIGURATION CHECK ===");

                // Automatic Deployment
                if (connectionData?.DeploymentConfiguration?.ManageDeployments == true)
                {
                    Logging.Logger.Info("Deployment requested - starting deployment process...");
                    var deploymentSuccess = await DeployApplicationAsync(
                        adminServiceClient,
                        createdApplication,
                        connectionData.DeploymentConfiguration,
                        svmDataBuilder._svmData,
                        siteId);

                    if (!deploymentSuccess)
                    {
                        // Only logged: the method still returns success with the created
                        // application's identifiers, so the caller cannot tell from the response
                        // whether the deployment went through.
                        Logging.Logger.Error("Application created but deployment failed");
                        // Continue anyway - application was created successfully
                    }
                    else
                    {
                        Logging.Logger.Info("Application deployed successfully");
                    }
                }

                // Step 5: Return successful result with real application info
                return new Response<IPluginResult>(new ConfigMgrResult
                {
                    ApplicationId = createdApplication.CI_UniqueID,
                    CI_ID = createdApplication.CI_ID,
                    ModelName = createdApplication.ModelName,
                    Error = null
                });
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error in AdminService publish: {ex.Message}");
                return new Response<IPluginResult>
                {
                    Error = new Welrotec.PatchPublisher.Core.Error { Message = $"Publish failed: {ex.Message}" }
                };
            }
        }

        /// <summary>
        /// Returns false only when no collection is selected, the assignment call fails, or an
        /// exception is thrown. Failures while distributing content are logged but do not change
        /// the result, so true means the assignment was created, whether or not content
        /// distribution succeeded.
        /// </summary>
        private async Task<bool> DeployApplicationAsync(
            AdminServiceClient adminServiceClient,
            CMApplication application,
            DeploymentConfiguration deploymentConfig,
            SvmData svmData,
            string siteId)
        {
            try
            {
                Logging.Logger.Info($"Starting deployment for application: {application.LocalizedDisplayName}");

                // packageId stays null unless at least one distribution point or group is
                // selected. Both distribution blocks below check for that before using it.
                string packageId = null;

                // Get PackageID only if we need distribution points or distribution groups
                if ((deploymentConfig.SelectedDistributionPoints != null && deploymentConfig.SelectedDistributionPoints.Count > 0) ||
                    (deploymentConfig.SelectedDistributionGroups != null && deploymentConfig.SelectedDistributionGroups.Count > 0))
                {
                    Logging.Logger.Info($"Retrieving PackageID for application ModelName: {application.ModelName}");

                    // Add a delay to allow database replication
                    await Task.Delay(2000);

                    // The content record is looked up by the application's ModelName, not by its
                    // CI_ID.
                    var contentInfo = await adminServiceClient.GetContentInfoAsync(application.ModelName);
                    if (contentInfo != null && !string.IsNullOrEmpty(contentInfo.PackageID))
                    {
                        packageId = contentInfo.PackageID;
                        Logging.Logger.Info($"PackageID retrieved: {packageId}");
                    }
                    else
                    {
                        Logging.Logger.Info($"PackageID not found for application {application.LocalizedDisplayName}. Content distribution may fail.");
                    }
                }

                // Distribute to distribution points if specified
                if (deploymentConfig.SelectedDistributionPoints != null && deploymentConfig.SelectedDistributionPoints.Count > 0)
                {
                    Logging.Logger.Info($"Distributing content to {deploymentConfig.SelectedDistributionPoints.Count} distribution points");

                    // Without a PackageID no distribution point request is sent, and the error is
                    // logged once for the whole list.
                    if (!string.IsNullOrEmpty(packageId))
                    {
                        // Convert string DP paths to CMDistributionPoint objects
                        var distributionPoints = new System.Collections.Generic.List<global::ConfigManagerPlugin.AdminService.Models.CMDistributionPoint>();
                        foreach (var dpPath in deploymentConfig.SelectedDistributionPoints)
                        {
                            // Extract SiteCode from DeploymentConfiguration if available, otherwise use siteId from AdminService
                            var siteCode = !string.IsNullOrEmpty(deploymentConfig.SiteCode) ? deploymentConfig.SiteCode : siteId;

                            Logging.Logger.Info($"Using SiteCode for distribution point: {siteCode} (from {(!string.IsNullOrEmpty(deploymentConfig.SiteCode) ? "deployment config" : "AdminService")})");

                            distributionPoints.Add(new global::ConfigManagerPlugin.AdminService.Models.CMDistributionPoint
                            {
                                NALPath = dpPath, // Use the DP path directly
                                SiteCode = siteCode // SiteCode from config or AdminService
                            });
                        }

                        // All selected distribution points go in one request, so one failure
                        // result covers the whole list.
                        var dpResult = await adminServiceClient.AddDistributionPointsToPackageAsync(packageId, distributionPoints);
                        if (dpResult)
                        {
                            Logging.Logger.Info($"Content successfully distributed to distribution points");
                        }
                        else
                        {
                            Logging.Logger.Error($"Failed to distribute content to distribution points: {adminServiceClient.LastErrorMessage}");
                        }
                    }
                    else
                    {
                        Logging.Logger.Error($"Cannot distribute to distribution points: PackageID is null or empty");
                    }
                }

                // Distribute to distribution groups if specified
                if (deploymentConfig.SelectedDistributionGroups != null && deploymentConfig.SelectedDistributionGroups.Count > 0)
                {
                    Logging.Logger.Info($"Distributing content to {deploymentConfig.SelectedDistributionGroups.Count} distribution groups");

                    if (!string.IsNullOrEmpty(packageId))
                    {
                        // Each group gets its own request, and a failure for one group is logged
                        // and the loop moves on to the next.
                        foreach (var groupId in deploymentConfig.SelectedDistributionGroups)
                        {
                            var groupResult = await adminServiceClient.AddPackageToDistributionGroupAsync(groupId, packageId);
                            if (groupResult)
                            {
                                Logging.Logger.Info($"Content successfully added to distribution group: {groupId}");
                            }
                            else
                            {
                                Logging.Logger.Error($"Failed to add content to distribution group {groupId}: {adminServiceClient.LastErrorMessage}");
                            }
                        }
                    }
                    else
                    {
                        Logging.Logger.Error($"Cannot distribute to distribution groups: PackageID is null or empty");
                    }
                }

                // Create deployment to collection
                if (!string.IsNullOrEmpty(deploymentConfig.SelectedCollectionId))
                {
                    Logging.Logger.Info($"Creating deployment to collection: {deploymentConfig.SelectedCollectionName}");

                    // Check if this is a Required deployment (needs enforcement deadline) or Available deployment (no deadline needed)
                    var isRequiredDeployment = deploymentConfig.Purpose == "Required";
                    // A single UTC timestamp is used for the start time, the assignment name and
                    // the deadline, so all three agree.
                    var startTime = DateTime.UtcNow;

                    var assignmentRequest = new global::ConfigManagerPlugin.AdminService.Models.ApplicationAssignmentRequest
                    {
                        ApplicationName = application.LocalizedDisplayName,
                        AssignedCI_UniqueID = application.CI_UniqueID,
                        AssignedCIs = new[] { application.CI_ID },
                        AssignmentName = $"{application.LocalizedDisplayName}_Deployment_{startTime:yyyyMMddHHmmss}",
                        CollectionName = deploymentConfig.SelectedCollectionName,
                        TargetCollectionID = deploymentConfig.SelectedCollectionId,
                        OfferTypeID = isRequiredDeployment ? AdminServiceConstants.RequiredOfferType : AdminServiceConstants.AvailableOfferType, // 0=Required, 2=Available
                        DesiredConfigType = deploymentConfig.Action == "Install" ? 1 : 2, // 1=Install, 2=Uninstall
                        OfferFlags = 0,
                        RequireApproval = false,
                        SuppressReboot = 0,
                        OverrideServiceWindows = false,
                        RebootOutsideOfServiceWindows = false,
                        UseGMTTimes = false,
                        WoLEnabled = false,
                        NotifyUser = true,
                        LocaleID = 1033, // English (United States)
                        StartTime = startTime
                    };

                    // Set enforcement deadline only for Required deployments
                    if (isRequiredDeployment)
                    {
                        // The deadline is 30 days after the shared start time. For Available
                        // deployments EnforcementDeadline is left at whatever value the request
                        // object starts with.
                        assignmentRequest.EnforcementDeadline = startTime.AddDays(30); // 30 days from start
                        Welrotec.PatchPublisher.Logging.Logger.Log.Info($"Setting enforcement deadline for Required deployment");
                    }
                    else
                    {
                        Welrotec.PatchPublisher.Logging.Logger.Log.Info($"Skipping enforcement deadline for Available deployment");
                    }

                    var assignmentResult = await adminServiceClient.CreateApplicationAssignmentAsync(assignmentRequest);
                    if (assignmentResult)
                    {
                        Logging.Logger.Info($"Application assignment created successfully");
                    }
                    else
                    {
                        Logging.Logger.Error($"Failed to create application assignment: {adminServiceClient.LastErrorMessage}");
                        // Returns false right away, so Publish logs a deployment failure but still
                        // reports the application as created.
                        return false;
                    }
                }
                else
                {
                    Logging.Logger.Error($"No collection selected for deployment");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error during deployment: {ex.Message}");
                Logging.Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns Data = true only when the auth client reports a connection. A plain failed test
        /// returns Data = false with no Error set. An exception also returns Data = false, but with
        /// an Error, and its message is passed to reportMessage.
        /// </summary>
        public async Task<Response<bool>> TestConnection(IDistributionSystemData configManData, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                var connectionData = configManData.ToConfigManConnectionData();
                var deploymentCredentials = configManData.ToConfigManDeploymentCredentials();

                // Validate deployment credentials
                if (deploymentCredentials == null || connectionData == null)
                {
                    Logging.Logger.Error("Failed to create connection/deployment credentials - connection data may be invalid or null");
                    return new Response<bool>
                    {
                        Data = false,
                        Error = new Welrotec.PatchPublisher.Core.Error { Message = "Cannot test connection: invalid connection configuration." }
                    };
                }

                // Log authentication type and credentials for debugging
                Logging.Logger.Info($"Connection test: DistributionAuthType = {connectionData.DistributionAuthType}");
                Logging.Logger.Info($"Connection test: Username = '{deploymentCredentials.UserName}', IsEmpty = {string.IsNullOrEmpty(deploymentCredentials.UserName)}");

                // Create deployment auth context (supports server auth and Windows auth)
                AdminServiceAuthContext authContext;
                if (connectionData.DistributionAuthType == ServerPlatformAuthenticationType.Default || string.IsNullOrEmpty(deploymentCredentials.UserName))
                {
                    // Use Windows authentication (default credentials)
                    Logging.Logger.Info("Testing connection with Windows authentication (default credentials)");
                    authContext = new AdminServiceAuthContext(
                        serverUrl: deploymentCredentials.Server,
                        useDefaultCredentials: true,
                        useSecureConnection: deploymentCredentials.UseSecureConnection
                    );
                }
                else
                {
                    // Use server authentication (username/password)
                    Logging.Logger.Info("Testing connection with server authentication (username/password)");
                    authContext = new AdminServiceAuthContext(
                        serverUrl: deploymentCredentials.Server,
                        username: deploymentCredentials.UserName,
                        password: deploymentCredentials.Password,
                        useSecureConnection: deploymentCredentials.UseSecureConnection
                    );
                }

                // Test AdminService connection
                var authClient = new AdminServiceAuthClient(reportMessage);
                var isConnected = await authClient.TestConnectionAsync(authContext);

                if (isConnected)
                {
                    reportMessage.Invoke("AdminService connection successful");
                    Logging.Logger.Info("AdminService connection test successful");
                }
                else
                {
                    reportMessage.Invoke("AdminService connection failed");
                    Logging.Logger.Error("AdminService connection test failed");
                }

                return new Response<bool>
                {
                    Data = isConnected
                };
            }
            catch (Exception ex)
            {
                var errorMessage = $"Connection test failed: {ex.Message}";
                reportMessage.Invoke(errorMessage);
                Logging.Logger.Error(errorMessage);

                return new Response<bool>
                {
                    Data = false,
                    Error = new Welrotec.PatchPublisher.Core.Error { Message = errorMessage }
                };
            }
        }

        /// <summary>
        /// Reads the embedded ConfigMgrPlugin.xml resource into a string and parses it. Any error,
        /// including a missing resource, is logged and gives null. SCCMXmlDoc caches a result only
        /// when it is not null, so after a failure each access tries to load the resource again.
        /// </summary>
        private XDocument GetSCCMXml()
        {
            try
            {
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ConfigManagerPlugin.ConfigMgrPlugin.xml"))
                using (var reader = new StreamReader(stream))
                    return XDocument.Load(new StringReader(reader.ReadToEnd()));
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error extracting ConfigMgrPlugin.xml due to {ex.Message}");
            }

            return null;
        }

        public Task<Response<IPluginResult>> Approve(IDistributionSystemData data, Guid packageId, System.Collections.Generic.List<IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings)
        {
            throw new NotImplementedException();
        }

        public Task<System.Collections.Generic.IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = null, bool newRequest = true)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Publishes, reads, updates and expires ConfigMgr applications and App-V virtual environments over
 * WMI, using the scope and query helpers of SCCMExtensionBase. Lookups by scope and ID build a
 * ModelName of the form scope/ID, query for the latest enabled CI_ID, then load the full object by
 * that key. GetApplicationXML can cache the loaded object in _appObjects, and RePublishApplication
 * needs that cached object first. Most errors are caught and logged, and callers get false, null
 * or an empty string. GetSCCMXMLPackageTree flattens the folder tree into an XML list.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Security;
using System.Text;
using ConfigManagerExtension.Extensions;
using Welrotec.PatchPublisher.Core.Utilities;
using Logging = Welrotec.PatchPublisher.Logging.Logging;

namespace ConfigManagerExtension
{
    public class SCCMExtension : SCCMExtensionBase
    {
        /// <summary>
        /// Objects loaded by GetApplicationXML with storeObject set, keyed by the CI_ID string
        /// exactly as passed. RePublishApplication edits and re-puts these cached instances.
        /// Storing the same key again replaces the earlier object, and entries are never removed.
        /// </summary>
        readonly Dictionary<String, ManagementObject> _appObjects = new Dictionary<string, ManagementObject>();

        public SCCMExtension()
        { }

        /// <summary>
        /// Copies the connection settings from another instance. A connected scope is cloned so
        /// this instance has its own scope object; otherwise Scope stays null until Connect builds
        /// one.
        /// </summary>
        public SCCMExtension(SCCMExtensionBase extensionBase)
        {
            Server = extensionBase.Server;
            UserName = extensionBase.UserName;
            Password = extensionBase.Password;
            SiteName = extensionBase.SiteName;
            if (extensionBase.IsScopeConnected)
                Scope = extensionBase.Scope.Clone();
        }
        
        /// <summary>
        /// Creates a new SMS_Application from the SDM package XML. When parentGroupID is non-zero,
        /// it also files the application into that folder by writing an SMS_ObjectContainerItem
        /// that names the folder, AppInstanceKey and the site. The container item is put only after
        /// the application's Put returns, because an exception from the first Put skips the second.
        /// On failure the XML is logged at Info level and false is returned.
        /// </summary>
        public bool PublishApplication(string appXml, int parentGroupID, string AppInstanceKey = "")
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("appXml", appXml);
                var appPath = new ManagementPath("SMS_Application");
                var options = new ObjectGetOptions();
                var classInstance = new ManagementClass(Scope, appPath, options);
                ManagementObject containerNode = null;
                using (var newInst = classInstance.CreateInstance())
                {
                    newInst.Properties["SDMPackageXML"].Value = appXml;
                    if (parentGroupID != 0)
                    {
                        const int SMS_APPLICATION_OBJECT_TYPE = 31;
                        var containerPath= new ManagementPath("SMS_ObjectContainerItem");
                        var objectGetOptions = new ObjectGetOptions();
                        var wmiClass = new ManagementClass(Scope, containerPath, objectGetOptions);
                        containerNode = wmiClass.CreateInstance();
                        containerNode.Properties["ContainerNodeID"].Value = parentGroupID;
                        containerNode.Properties["InstanceKey"].Value = AppInstanceKey;
                        containerNode.Properties["ObjectType"].Value = SMS_APPLICATION_OBJECT_TYPE;
                        containerNode.Properties["SourceSite"].Value = SiteName;
                    }

                    var wmiPath = newInst.Put();
                    Logging.Logger.Debug($"Application published to '{wmiPath.Path}'");
                }

                if (containerNode != null)
                {
                    var wmiPath = containerNode.Put();
                    Logging.Logger.Debug($"Application published to Group '{wmiPath.Path}'");
                }
                return true;
            }
            catch (ManagementException ex)
            {
                // The class of the extended status object separates site provider errors from
                // plain WMI errors. A class matching neither leaves the previous LastErrorMessage
                // in place.
                if (string.Equals(ex.ErrorInformation?.ClassPath?.ToString(), "SMS_ExtendedStatus",
                    StringComparison.OrdinalIgnoreCase))
                    LastErrorMessage = $"ConfigMgr provider exception - {ex.Message}";
                else if (string.Equals(ex.ErrorInformation?.ClassPath?.ToString(), "__ExtendedStatus",
                    StringComparison.OrdinalIgnoreCase))
                    LastErrorMessage = $"WMI exception - {ex.Message}";

                Logging.Logger.Error(LastErrorMessage);
                var errorString = $"Error Code: {ex.ErrorCode.ToString()}, Parameter Info: {ex.ErrorInformation?["ParameterInfo"]?.ToString()}, Operation: {ex.ErrorInformation?["Operation"]?.ToString()}, Provider Name: {ex.ErrorInformation?["ProviderName"]?.ToString()}";
                Logging.Logger.Error(errorString);
            }
            catch (Exception e)
            {
                LastErrorMessage = $"PublishApplication - caught exception: {e.Message}";
                Logging.Logger.Error(LastErrorMessage);
            }
            Logging.Logger.Info($"Application: {appXml}");
            return false;
        }

        /// <summary>
        /// Creates one SMS_VirtualEnvironment from its SDM package XML and returns true once Put
        /// completes. On failure it records the error, logs it together with the XML at Debug
        /// level, and returns false.
        /// </summary>
        public bool PublishAppvEnvironment(string appVEnvXML)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("appVEnvXML", appVEnvXML);
                var appPath = new ManagementPath("SMS_VirtualEnvironment");
                var options = new ObjectGetOptions();
                using (var classInstance = new ManagementClass(Scope, appPath, options))
                {
                    using (var newInst = classInstance.CreateInstance())
                    {
                        newInst.Properties["SDMPackageXML"].Value = appVEnvXML;
                        var wmiPath = newInst.Put();
                        Logging.Logger.Debug($"App-V Environment published to '{wmiPath.Path}'");
                    }
                }
                return true;
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"PublishAppvEnvironment - WMI exception: {e.Message}";
            }

            catch (Exception e)
            {
                LastErrorMessage = $"PublishAppvEnvironment - caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            Logging.Logger.Debug($"App-V Environment: {appVEnvXML}");
            return false;
        }

        /// <summary>
        /// Replaces the SDM package XML on an application object cached earlier by
        /// GetApplicationXML with storeObject true, then puts it back. An ID that was never cached
        /// fails with a not-found message without querying the site.
        /// </summary>
        public bool RePublishApplication(string appXml, string appCIID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("appXml", appXml);
                MethodHelper.ParamNullOrEmptyCheck("appCIID", appCIID);
                ManagementObject appObj = null;
                if (_appObjects.TryGetValue(appCIID, out appObj))
                {
                        appObj.Properties["SDMPackageXML"].Value = appXml;
                        var wmiPath = appObj.Put();
                        Logging.Logger.Debug($"Applicaion republished to '{wmiPath.Path}'");
                    return true;
                }
                LastErrorMessage = $"RePublishApplication - Application ID not found: '{appCIID}'";
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"RePublishApplication - WMI exception: {e.Message}";
            }
            catch (Exception e)
            {
                LastErrorMessage = $"RePublishApplication - caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            Logging.Logger.Debug($"Application XML: {appXml}");
            return false;
        }

        /// <summary>
        /// Looks up the latest enabled environment afresh on every call, with no cache, then writes
        /// the new XML and puts it. The using block disposes the fetched object either way. A null
        /// lookup result is allowed in using and leads to the not-found message.
        /// </summary>
        public bool RePublishAppVEnv(string appEnvXml, string appvEnvID, string scopeID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("appEnvXml", appEnvXml);
                MethodHelper.ParamNullOrEmptyCheck("appvEnvID", appvEnvID);
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);

                using (var appObj = GetAppVEnvironmentFromSCCM(appvEnvID, scopeID))
                {
                    if (appObj != null)
                    {
                        appObj.Properties["SDMPackageXML"].Value = appEnvXml;
                        var wmiPath = appObj.Put();
                        Logging.Logger.Debug($"App-V Environment republished to '{wmiPath.Path}'");
                        return true;
                    }
                    LastErrorMessage = $"RePublishAppVEnv - App-V Environment not found: id='{appvEnvID}' scope='{scopeID}";
                }
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"RePublishAppVEnv - WMI exception: {e.Message}";
            }
            catch (Exception e)
            {
                LastErrorMessage = $"RePublishAppVEnv - caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            Logging.Logger.Info($"App-V Environment XML: {appEnvXml}");
            return false;
        }

        /// <summary>
        /// Loads an application by CI_ID through a direct object path rather than a query, with an
        /// unlimited timeout and amended qualifiers. A missing object surfaces as an exception from
        /// Get. An object whose SDMPackageXML is null or empty counts as not found. With
        /// storeObject set, the live object is cached for RePublishApplication. Returns the XML, or
        /// an empty string after logging the error.
        /// </summary>
        public string GetApplicationXML(string applicationCIID, bool storeObject = false) 
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("applicationCIID", applicationCIID);
                var path = new ManagementPath($"SMS_Application.CI_ID={applicationCIID}");
                var obj = new ManagementObject(Scope, path, new ObjectGetOptions(null, TimeSpan.MaxValue, true));
                obj.Get();

                var appxml = obj["SDMPackageXML"] as string;
                if (!string.IsNullOrEmpty(appxml))
                {
                    if (storeObject)
                        _appObjects[applicationCIID] = obj;
                    return appxml;
                }
                LastErrorMessage = $"Application not found: {applicationCIID}";
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"GetApplicationXML - WMI exception: {e.Message}";
            }
            catch (Exception e)
            {
                LastErrorMessage = $"GetApplicationXML - caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            return string.Empty;
        }

        /// <summary>
        /// Runs a WQL query through ExecuteQuery and returns only the first match, or null when
        /// nothing matches; any further matches are ignored. If ExecuteQuery returns null, the
        /// GetEnumerator call throws and the general catch records the message.
        /// </summary>
        public ManagementObject GetObjectFromQuery(string query)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("query", query);
                using (var result = ExecuteQuery(query).GetEnumerator())
                {
                    if (result != null && result.MoveNext())
                        return (ManagementObject)result.Current;
                }
                LastErrorMessage = $"GetObjectFromQuery failed to get object - '{query}'";
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"GetObjectFromQuery - WMI exception: {e.Message}";
            }
            catch (Exception e)
            {
                LastErrorMessage = $"GetObjectFromQuery - caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            return null;
        }

        /// <summary>
        /// Resolves scope and unique ID to a CI_ID, then loads the XML with the other overload. For
        /// example, scope S and ID A give ModelName "S/A", with backslashes and quotes escaped for
        /// WQL. appCIID is set before the second call, so it keeps the CI_ID even if that call
        /// returns an empty string. When no object matches, both appCIID and the result are empty.
        /// </summary>
        public string GetApplicationXML(string applicationUID, string scopeID, bool storeObject, out string appCIID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("applicationUID", applicationUID);
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);
                var model = $@"{scopeID}/{applicationUID}";
                var query = $@"SELECT CI_ID FROM SMS_Application WHERE ModelName=""{EscapeWql(model)}"" AND IsLatest='True' AND IsEnabled='True'";

                var obj =  GetObjectFromQuery(query);
                if (obj != null)
                {
                    appCIID = obj["CI_ID"].ToString();
                    return GetApplicationXML(appCIID, storeObject);
                }                
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            appCIID = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// The same scope/ID-to-CI_ID lookup as for applications, run against
        /// SMS_VirtualEnvironment. The returned object comes from the CI_ID overload and belongs to
        /// the caller, who disposes it as RePublishAppVEnv does.
        /// </summary>
        public ManagementObject GetAppVEnvironmentFromSCCM(string appvEnvID, string scopeID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("appvEnvID", appvEnvID);
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);
                var model = $@"{scopeID}/{appvEnvID}";
                var query = $@"SELECT CI_ID FROM SMS_VirtualEnvironment WHERE ModelName=""{EscapeWql(model)}"" AND IsLatest='True' AND IsEnabled='True'";

                var obj = GetObjectFromQuery(query);
                if (obj != null)
                {
                    var ciId = obj["CI_ID"].ToString();
                    return GetAppVEnvironmentFromSCCM(ciId);
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            return null;
        }

        /// <summary>
        /// Binds an App-V environment by CI_ID through a direct path and loads it with Get. A
        /// missing object throws, which is logged, and null is returned.
        /// </summary>
        public ManagementObject GetAppVEnvironmentFromSCCM(string applicationCIID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("applicationCIID", applicationCIID);
                var path = new ManagementPath($"SMS_VirtualEnvironment.CI_ID={applicationCIID}");
                var objectGetOptions = new ObjectGetOptions(null, TimeSpan.MaxValue, true);
                var obj = new ManagementObject(Scope, path, objectGetOptions);
                if (obj != null)
                {
                    obj.Get();
                    return obj;
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            return null;
        }

        /// <summary>
        /// Returns the IsExpired flag of the latest enabled revision, parsed as a boolean. Escaping
        /// the two parts separately gives the same ModelName as escaping the joined string, because
        /// the slash is not escaped. A failed lookup also returns false, so false does not tell an
        /// active application apart from an error.
        /// </summary>
        public bool GetApplicationStatus(string scopeID, string applicationID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);
                MethodHelper.ParamNullOrEmptyCheck("applicationID", applicationID);
                var query = $@"SELECT IsExpired FROM SMS_Application WHERE ModelName=""{EscapeWql(scopeID)}/{EscapeWql(applicationID)}"" AND IsLatest='True' AND IsEnabled='True'";

                using (var obj = GetObjectFromQuery(query))
                {
                    if (obj != null)
                        return bool.Parse(obj["IsExpired"].ToString());
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            return false;
        }

        /// <summary>
        /// Invokes SetIsExpired on the latest enabled application to set or clear its expired flag,
        /// passing the boolean as "True" or "False". Returns true only when ReturnValue is 0. If
        /// the query finds nothing, obj is null, the next call throws, and the catch returns false.
        /// </summary>
        public bool RetireApplication(string scopeID, string applicationID, bool expired)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);
                MethodHelper.ParamNullOrEmptyCheck("applicationID", applicationID);
                var model = $@"{scopeID}/{applicationID}";
                var query = $@"SELECT * FROM SMS_Application WHERE ModelName=""{EscapeWql(model)}"" AND IsLatest='True' AND IsEnabled='True'";

                var obj = GetObjectFromQuery(query);
                using (var inParams = obj.GetMethodParameters("SetIsExpired"))
                {
                    inParams["Expired"] = expired.ToString();
                    using (var outParams = obj.InvokeMethod("SetIsExpired", inParams, null))
                    {
                        if (outParams != null)
                            return int.Parse(outParams["ReturnValue"].ToString()) == 0;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            return false;
        }

        /// <summary>
        /// Wraps the listing that starts at root folder 0 in an Applications element and logs the
        /// whole document at Info level. The walk's return value is ignored, so an error there
        /// leaves a partial listing.
        /// </summary>
        public string GetSCCMXMLPackageTree()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("<Applications>");
            GetSCCMPackageTree(0, sb);
            sb.Append("</Applications>");
            Logging.Logger.Info(sb.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Depth-first walk: it first recurses into each child folder of ParentID, then appends the
        /// applications of ParentID itself, so entries from deeper folders come before their
        /// parent's. At the root (0), it lists applications whose ModelName appears in no container
        /// item; elsewhere, those whose ModelName is an InstanceKey in this folder. The output is a
        /// flat list with no folder structure. Returns false only when this level throws; results
        /// from child levels are ignored.
        /// </summary>
        public bool GetSCCMPackageTree(long ParentID, StringBuilder sb)
        {
            var query = $"SELECT ContainerNodeID FROM SMS_ObjectContainerNode WHERE ObjectType = 6000 AND ParentContainerNodeID = {ParentID}";
            try
            {
                ManagementObjectCollection results = ExecuteQuery(query);
                if (results != null && results.Count > 0)
                {
                    var en = results.GetEnumerator();
                    while (en.MoveNext())
                    {
                        ManagementObject ChildContainer = en.Current as ManagementObject;
                        long ContainerID = (ChildContainer["ContainerNodeID"] != null) ? long.Parse(ChildContainer["ContainerNodeID"].ToString()) : 0;
                        GetSCCMPackageTree(ContainerID, sb);
                    }
                }

                if (ParentID == 0)
                {
                    query = @"SELECT LocalizedDisplayName,CI_ID FROM SMS_Application WHERE IsLatest = ""True"" AND ModelName NOT IN (SELECT InstanceKey FROM SMS_ObjectContainerItem)";
                }
                else
                {
                    query = string.Format(@"SELECT LocalizedDisplayName,CI_ID FROM SMS_Application WHERE IsLatest = ""True"" AND ModelName IN (SELECT InstanceKey FROM SMS_ObjectContainerItem WHERE ContainerNodeID = {0})", ParentID);
                }
                results = ExecuteQuery(query);
                if (results != null && results.Count > 0)
                {
                    var en = results.GetEnumerator();
                    while (en.MoveNext())
                    {
                        var Application = (ManagementObject)en.Current;
                        sb.Append("<Application>");
                        // Display names are XML-escaped. A null name gives an empty element,
                        // because SecurityElement.Escape returns null and AppendFormat writes null
                        // as nothing.
                        sb.AppendFormat("<ApplicationName>{0}</ApplicationName>", SecurityElement.Escape(Application["LocalizedDisplayName"]?.ToString()));
                        sb.AppendFormat("<SCCMID>{0}</SCCMID>", Application["CI_ID"]);
                        sb.Append("</Application>");
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds an application's content package to a named distribution point group by invoking
        /// AddPackages with a one-element PackageIDs array. Messages go to reportMessage, which
        /// must not be null. If the package lookup fails, an empty string is sent as the ID and the
        /// provider's result decides success.
        /// </summary>
        public bool AddApplicationToDistributionPointGroup(string distributionGroupName, string modelName, Action<string> reportMessage)
        {
            try
            {
                var distrGroup = GetDistributionPointGroup(distributionGroupName);
                if (distrGroup == null)
                {
                    reportMessage($"\tDisrtibution Point Group {distributionGroupName} not found");
                    return false;
                }
                using (var parameters = distrGroup.GetMethodParameters("AddPackages"))
                {
                    parameters.Properties["PackageIDs"].Value = new object[] { GetPackageID(modelName) };
                    using (var result = distrGroup.InvokeMethod("AddPackages", parameters, null))
                    {
                        return DistributionPointGroupResult(result, distributionGroupName, reportMessage);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error(e.Message);
                reportMessage(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Succeeds only for a non-null result whose ReturnValue parses to 0; any other value is
        /// reported as an error for the group.
        /// </summary>
        private static bool DistributionPointGroupResult(ManagementBaseObject result, string distributionGroupName, Action<string> reportMessage)
        {
            if (result == null || int.Parse(result["ReturnValue"].ToString()) != 0)
            {
                reportMessage($"\tError while adding application to {distributionGroupName} group");
                return false;
            }

            reportMessage($"\tApplication successfully added to '{distributionGroupName}' group");
            return true;
        }

        /// <summary>
        /// Maps a ModelName to a package by matching SMS_ContentPackage.SecurityKey. Returns the
        /// raw PackageID value, or an empty string when no package matches.
        /// </summary>
        public object GetPackageID(string modelName)
        {
            var query = $@"SELECT * FROM SMS_ContentPackage Where SecurityKey='{EscapeWql(modelName)}'";
            var obj = GetObjectFromQuery(query);
            if (obj == null)
            {
                Logging.Logger.Error($"PackageID not found for application model name {modelName}");
                return string.Empty;
            }
            return obj["PackageID"];
        }

        private ManagementObject GetDistributionPointGroup(string name)
        {
            var query = $@"SELECT * FROM SMS_DistributionPointGroup Where Name='{EscapeWql(name)}'";
            return GetObjectFromQuery(query); 
        }

        /// <summary>
        /// Finds groups holding the application's content by joining groups, group content and
        /// packages on the package SecurityKey. Returns the first group's name, or an empty string
        /// when there is none or an error occurs.
        /// </summary>
        public string GetDistributionPointGroup(string applicationUID, string scopeID)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("applicationUID", applicationUID);
                MethodHelper.ParamNullOrEmptyCheck("scopeID", scopeID);
                var model = $@"{scopeID}/{applicationUID}";
                var query =
                    $@"Select SMS_DistributionPointGroup.Name FROM SMS_DistributionPointGroup JOIN SMS_DPGroupContentInfo ON SMS_DistributionPointGroup.GroupID = SMS_DPGroupContentInfo.GroupID JOIN SMS_ContentPackage ON SMS_DPGroupContentInfo.PackageID = SMS_ContentPackage.PackageID WHERE SMS_ContentPackage.SecurityKey=""{EscapeWql(model)}""";

                var obj = GetObjectFromQuery(query);
                if (obj != null)
                {
                    return obj["Name"].ToString();
                }
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception: {e.Message}");
            }
            return string.Empty;
        }
    }
}

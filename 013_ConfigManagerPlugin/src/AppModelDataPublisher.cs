/*
 * Publishes packaged application data to ConfigMgr through the application management object
 * model. PublishSCCMAppModelData takes the first package and checks with ExistInSCCM, by WQL
 * query, whether its application already exists. It then either loads the stored application XML
 * through LoadSCCMApplication or builds a fresh Application in CreateSCCMApplication, and both
 * paths set the current-culture display title and icon. The resulting Application is serialized
 * with SccmSerializer and, when it already existed, committed with RePublishApplication. Callers
 * judge success by the returned dictionary: an empty one means the publish stopped or failed,
 * while a filled one carries Scope, Application, Version and CustomId.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ConfigManagerExtension;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.ConfigMgr;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;
using Microsoft.ConfigurationManagement.ApplicationManagement;
using Microsoft.ConfigurationManagement.ApplicationManagement.Serialization;

namespace ConfigManagerPlugin
{
    internal sealed class AppModelDataPublisher
    {
        private enum Type
        {
            Inclusion,
            Exclusion,
        }

        private Action<string> _reportMessage;

        /// <summary>
        /// Build 8239 is the minimum build required to support the model
        /// </summary>
        private const int SCCM2012R2SP1 = 8239;

        // ConfigMgr build 1802 is 8634 and if MSIX is supported then is_ready_for_deployment is 0 (always 0 in 2012). Prior to this FC_ready_for_deployment is NULL.
        private const int SCCM_1802_BUILD = 8634;

        // More efficient to not check setting because current build (8577) does not support MSIX impacted features.
        private const int SCCM_1710_BUILD = 8577;

        private const string WINDOWS_APP_PACKAGE = "Windows app package";
        private const string MIN_BUILD = "MinBuild";
        private const string MAX_BUILD = "MaxBuild";

        /// <summary>
        /// Set once in the constructor and compared against the build constants above.
        /// </summary>
        private int SccmBuildNumber { get; set; }
        private XDocument SCCMXmlDoc { get; set; }

        public AppModelDataPublisher(int sccmBuild, XDocument sccmXmlDocument)
        {
            SccmBuildNumber = sccmBuild;
            SCCMXmlDoc = sccmXmlDocument;
        }

        /// <summary>
        /// Returns true from the 1802 build onward: a build of 8634 or later gives true, while for
        /// example 8577, the 1710 build, gives false.
        /// </summary>
        private bool DoesConfigMgrSupportMsix()
        {
            return SccmBuildNumber >= SCCM_1802_BUILD;
        }

        /// <summary>
        /// This method publishes a new bundle or even adds or updates a deployment type to existing application.
        /// </summary>
        /// <param name="sccmExtension"></param>
        /// <param name="actionData"></param>
        /// <returns>Information required after publish is complete.</returns>
        public Dictionary<string, object> PublishSCCMAppModelData(SCCMExtension sccmExtension, ConfigMgrActionData actionData, string publishLocation)
        {
            Dictionary<string, object> publishOutput = new Dictionary<string, object>();
            // The package sequence is materialized once, so the filter below and First enumerate
            // the same list.
            List<IPackageData> importDataList = actionData.PackageData.ToList();

            if (!importDataList.Where(x => ((PackageType)x.PkgType).IsSCCMType()).NotNullAndAny())
            {
                throw new ArgumentException("There are no supported packages to be published to ConfigMgr");
            }

            //get correct data
            Application sccmApp;
            string appCIID = string.Empty;
            string sccmScopeId = sccmExtension.GetSCCMScopeID();
            bool exists = false;
            // Only the first package in the list drives the lookup, the title and the icon,
            // whether or not that package is itself a ConfigMgr type.
            var importData = importDataList.First();
            if (!ValidateApplication(importData))
            {
                return publishOutput;
            }

            Logging.Logger.Info("Checking if application already exists in ConfigMgr...");

            // ExistInSCCM returns false for an empty application or scope ID, so such data always
            // takes the create branch.
            if (ExistInSCCM("Application", importData.CMApplicationID, importData.CMScopeID, sccmExtension))
            {
                // LoadSCCMApplication always returns an empty dictionary, which replaces
                // publishOutput here. loadComplete is true when the application is retired or its
                // XML could not be read, and the empty dictionary then reports the failure.
                publishOutput = LoadSCCMApplication(sccmExtension, actionData, publishOutput, out sccmApp, out appCIID, out exists, importData, out var loadComplete);
                if (loadComplete)
                {
                    return publishOutput;
                }
            }
            //application does Not exist
            else
            {
                sccmApp = CreateSCCMApplication(sccmExtension, actionData, sccmScopeId, importData);
            }

            // Dictionary.Add throws on a duplicate key, but publishOutput is still empty at this
            // point on both branches.
            publishOutput.Add("Scope", sccmApp.Scope);
            publishOutput.Add("Application", sccmApp.Name);

            // A publish with no deployment types returns a new empty dictionary, which drops the
            // Scope and Application entries just added.
            if (sccmApp.DeploymentTypes.Count <= 0)
            {
                Logging.Logger.Error("Publish operation failed with following error message: Application does not have any Deployment Type to publish.");
                return new Dictionary<string, object>();
            }

            //SAVE CHANGES
            try
            {
                // Serialization errors fall to the outer catch and commit errors to the inner one.
                // Both paths leave an empty dictionary and log the message.
                string appModelData = SccmSerializer.SerializeToString(sccmApp, true);

                try
                {
                    if (exists)
                    {
                        // updating existing application
                        Logging.Logger.Info($"\tCommitting application data to ConfigMgr.");
                        // A false result is turned into an exception carrying LastErrorMessage, so
                        // the inner catch logs it and clears the output.
                        if (!sccmExtension.RePublishApplication(appModelData, appCIID))
                        {
                            throw new Exception(sccmExtension.LastErrorMessage);
                        }
                        Logging.Logger.Info("\tSuccessfully republished application to ConfigMgr.");
                    }
                    
                    // Also reached when exists is false. In that case nothing is committed in this
                    // method, and a newly created application reports Version 1 and a null
                    // CustomId.
                    publishOutput.Add("Version", sccmApp.Version);
                    publishOutput.Add("CustomId", sccmApp.CustomId);
                }
                catch (Exception saveAppError)
                {
                    string errorMessage = "Publish operation failed with following error message: " + saveAppError.Message;
                    Logging.Logger.Error(errorMessage);
                    // clear output dictionary for consistency
                    publishOutput = new Dictionary<string, object>();
                }

            }
            catch (Exception loadAppError)
            {
                string errorMessage = "Publish operation failed with following error message: " + loadAppError.Message;
                Logging.Logger.Error(errorMessage);
                publishOutput = new Dictionary<string, object>();
            }

            Logging.Logger.Debug("PublishSCCMAppModelData Method Exit");
            return publishOutput;
        }

        /// <summary>
        /// Fills the out parameters for an application already in ConfigMgr. The result parameter
        /// is not read, and every path returns a new empty dictionary. appCIID is filled by
        /// GetApplicationXML through its ref argument, and exists becomes true only after XML was
        /// read.
        /// </summary>
        private Dictionary<string, object> LoadSCCMApplication(SCCMExtension sccmExtension, ConfigMgrActionData actionData, Dictionary<string, object> result, out Application sccmApp, out string appCIID, out bool exists, IPackageData importData, out bool loadComplete)
        {
            var appXMLStr = string.Empty;
            sccmApp = null;
            appCIID = string.Empty;
            exists = false;
            loadComplete = false;

            // 1st check Retired Status
            if (sccmExtension.GetApplicationStatus(actionData.PackageData.First().CMScopeID, importData.CMApplicationID))
            {
                Logging.Logger.Info("\tThe Application cannot be published because it has been 'Retired' in ConfigMgr. Please reinstate and try again.");
                loadComplete = true;
                return new Dictionary<string, object>();
            }

            appXMLStr = sccmExtension.GetApplicationXML(importData.CMApplicationID, importData.CMScopeID, true, ref appCIID);
            if (string.IsNullOrEmpty(appXMLStr))
            {
                Logging.Logger.Error($"\tError encountered reading existing application information from ConfigMgr!");
                loadComplete = true;
                return new Dictionary<string, object>();
            }

            exists = true;
            // The application rebuilt from the stored XML keeps its existing deployment types and
            // settings; only its display info is changed below.
            sccmApp = SccmSerializer.DeserializeFromString(appXMLStr, true);
            // Looks for display info whose language equals the current culture name, for example
            // en-US. When none matches, a new entry is added, so the title and icon always land in
            // that culture.
            var di = sccmApp.DisplayInfo.FirstOrDefault(adi => adi.Language == System.Globalization.CultureInfo.CurrentCulture.Name);
            if (di == null)
            {
                di = new AppDisplayInfo();
                sccmApp.DisplayInfo.Add(di);
            }

            di.Language = System.Globalization.CultureInfo.CurrentCulture.Name;
            SetIconFromByte(di, importData.Icon);

            var otxt = importData.CMApplicationName;
               
            di.Title = otxt;
            return new Dictionary<string, object>();
        }

        private Application CreateSCCMApplication(SCCMExtension sccmExtension, ConfigMgrActionData actionData, string scopeId,
            IPackageData importData)
        {
            // The object ID pairs ScopeId_<scope> with Application_<new GUID>, so each call names
            // a distinct application.
            Application sccmApp = new Application(new ObjectId($"ScopeId_{scopeId}", $"Application_{Guid.NewGuid()}"));
            sccmApp.Version = 1;
            sccmApp.HighPriority = 2;
            sccmApp.CustomId = null;
            sccmApp.AutoDistribute = true;
            // The default language and the single display info both use the current culture name,
            // which matches the language lookup done for existing applications.
            sccmApp.DisplayInfo.DefaultLanguage = System.Globalization.CultureInfo.CurrentCulture.Name;
            var appInfo = new AppDisplayInfo();

            appInfo.Language = System.Globalization.CultureInfo.CurrentCulture.Name;
               
            var otxt = importData.CMApplicationName;
                             
            appInfo.Title = otxt;
            appInfo.Version = null;

            var displayInfo = appInfo;

            SetIconFromByte(displayInfo, importData.Icon);

            sccmApp.DisplayInfo.Add(displayInfo);
            return sccmApp;
        }

        /// <summary>
        /// Decodes the byte array as an image and wraps it in an Icon on the display info. Any
        /// failure, including a null array that MemoryStream rejects, is logged and returns false
        /// with the icon left unchanged. Both callers ignore the return value.
        /// </summary>
        private static bool SetIconFromByte(AppDisplayInfo displayinfo, byte[] appIcon)
        {
            var bRet = false;
            try
            {
                using (var ms = new MemoryStream(appIcon))
                {
                    var icon = new Icon(System.Drawing.Image.FromStream(ms, true));
                    displayinfo.Icon = icon;
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Error(string.Format("Error converting icon: {0}", ex.Message));
                bRet = false;
            }
            return bRet;
        }

        private bool ValidateApplication(IPackageData importData)
        {
            importData.PkgType.In((int)PackageType.EXE, PackageTypeKey.MSIX);

            return true;
        }

        /// <summary>
        /// Doubles backslashes first and then escapes double quotes, so the backslashes added for
        /// quotes are not doubled again. For example, a\b"c becomes a\\b\"c, which fits inside the
        /// double-quoted ModelName literal of the query templates.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Runs a WQL query through ExecuteQuery and reports whether it returned any row. The model
        /// name is the scope and ID joined by a slash, for example ScopeId_X/Application_Y, while
        /// the custom requirement case matches on the ID alone. An unknown objType builds no query
        /// and returns false, and any exception is logged and also returns false, so a failed query
        /// reads as not existing.
        /// </summary>
        private bool ExistInSCCM(string objType, string objID, string scopeID, SCCMExtension sccmExtension)
        {
            if (string.IsNullOrEmpty(objID) || string.IsNullOrEmpty(scopeID))
            {
                return false;
            }
            bool exist = false;
            try
            {
                string wmiQuery = null;
                switch (objType)
                {
                    case "DeploymentType":
                        wmiQuery = string.Format(ConfigManagerConstants.SMS_QUERY_DEPLOYMENT_TYPE, EscapeWqlValue(scopeID + "/" + objID));
                        break;
                    case "Application":
                        wmiQuery = string.Format(ConfigManagerConstants.SMS_QUERY_APPLICATION, EscapeWqlValue(scopeID + "/" + objID));
                        break;
                    case "CustomRequirementTemplateMetaData":
                        wmiQuery = string.Format(ConfigManagerConstants.SMS_QUERY_CUSTOM_REQUIREMENT_TEMPLATE_MODEL, EscapeWqlValue(scopeID + "/" + objID));
                        break;
                    case "CustomRequirementTemplate":
                        wmiQuery = string.Format(ConfigManagerConstants.SMS_QUERY_CUSTOM_REQUIREMENT, EscapeWqlValue(objID));
                        break;
                }

                if (!string.IsNullOrEmpty(wmiQuery))
                {
                    // The query result is disposed right after its Count is read.
                    using (var appItem = sccmExtension.ExecuteQuery(wmiQuery))
                    {
                        exist = (appItem.Count > 0);
                    }
                }
            }
            catch (System.Exception)
            {
                Logging.Logger.Error("Object does not exist in ConfigMgr");
            }
            return exist;
        }
    }
}

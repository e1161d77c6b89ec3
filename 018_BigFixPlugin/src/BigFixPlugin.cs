/*
 * Publishes a package to BigFix as a Fixlet and tests connections for the host application.
 * Publish runs a fixed sequence through BigFixFacade: it confirms the "Welrotec" custom site
 * exists, uploads the package file, and, for packages without a VPM id, also uploads a bundled
 * VBScript applicability check. It then generates an action script and the BES Fixlet XML, creates
 * the Fixlet, and returns its ID together with the server host. Any failed step throws an
 * Exception carrying the server's error message, so later steps never run after an earlier
 * failure.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using System.Collections.Generic;
using System;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;
using System.Threading.Tasks;
using BigFixPlugin.Extensions;
using BigFixPlugin.Helpers;
using Welrotec.PatchPublisher.Core.Model;
using System.Threading;
using Welrotec.PatchPublisher.Core.Model.Intune;
using System.IO;
using Welrotec.PatchPublisher.Plugin.Core;
using BigFixPlugin.Models;
using System.Reflection;

namespace BigFixPlugin
{
    /// <summary>
    /// DistributionSystem plugin.
    /// </summary>
    public class BigFixPlugin : BasePlugin, IDistributionPlugin
    {
        /// <summary>
        /// Resolved once, when the class is first used, to ApplicabilityCheck.vbs in the same
        /// directory as this plugin's assembly. The file must be deployed alongside the DLL for the
        /// non-VPM path of Publish.
        /// </summary>
        private static string ApplicabilityCheckVbs = Path.Combine(
           Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
           "ApplicabilityCheck.vbs");

        private const string Name = "BigFixPlugin";

        /// <summary>
        /// Guid assigned for BigFix plugin.
        /// </summary>
        public const string BigFixPluginGuid = "CF60EA41-7C4F-4CAE-BFAE-B46506EBC72E";

        /// <summary>
        /// Module name.
        /// </summary>
        public const string ModuleName = "BigFix Distribution Plugin";

        /// <summary>
        /// Initializes a new instance of the <see cref="BigFixPlugin"/> class.
        /// </summary>
        public BigFixPlugin() : base(Name, BigFixPluginGuid)
        {
        } 

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<Response<IPluginResult>> Publish(IDistributionSystemData connection, IActionData actionData, IPatchPublisherSettings settings)
        {
            // The site check runs first so that nothing is uploaded when the custom site is
            // missing.
            Logging.Logger.Info("Checking whether site \"Welrotec\" exists on BigFix.");

            var connectionData = connection.ToBigFixConnectionData();
            // A token created with false is never cancelled, so nothing in this publish run can be
            // cancelled through it.
            var cancellationToken = new CancellationToken(false);
            var facade = new BigFixFacade(connectionData, settings, cancellationToken);
            var resSites = await facade.GetSites();
            if (!resSites.IsSuccess)
            {
                throw new Exception("Error retriving sites from BigFix. " + resSites.Error.Message);
            } 

            if (!FixletHelper.WelrotecSiteExists(resSites.XmlData))
            {
                throw new Exception("Error: Custom site \"Welrotec\" does not exist on BigFix. Please create it.");
            }

            var bigFixActionData = actionData as BigFixActionData;
            var svmTaskData = bigFixActionData.GetSvmTaskData();                 

            Logging.Logger.Info("Starting publish '" + svmTaskData.PackageName + "' to BigFix.");
                        
            var pkgFilePath = bigFixActionData?.File?.LocalPath;                       
            Logging.Logger.Info("Uploading file to BigFix: '" + pkgFilePath + "'");

            // The response XML from this upload is needed later, because the prefetch command is
            // generated from it.
            var resUploadPkgFile = await facade.UploadFile(pkgFilePath);
            if (!resUploadPkgFile.IsSuccess)
            {
                throw new Exception("Error uploading file to BigFix. " + resUploadPkgFile.Error.Message);
            }

            Logging.Logger.Info("Uploaded file to BigFix successfully: '" + pkgFilePath + "'");
            Logging.Logger.Debug("Data returned from BigFix is:\n" + resUploadPkgFile.XmlData?.ToString());

            // The size is taken from the local file, not from the server. For a 10,000,000-byte
            // package it starts at 10,000,000, and on the non-VPM path the check script's length
            // is added to it.
            var packageFileInfo = new FileInfo(pkgFilePath);
            var iDownloadSize = packageFileInfo.Length;
            var prefetchPkgCmd = FixletHelper.GenerateUploadFilePrefetchCmd(resUploadPkgFile.XmlData);

            string actionScript, fixletXmlData; IBigFixPluginResponse resCreateFixlet; string fixletID;

            // IsVpmPackage is true only when VpmId is non-empty. Every other package takes this
            // branch, which needs the extra applicability-check upload.
            if (!svmTaskData.IsVpmPackage)
            {                
                Logging.Logger.Info("Uploading file to BigFix: '" + ApplicabilityCheckVbs + "'");
                var resUploadCheckFile = await facade.UploadFile(ApplicabilityCheckVbs);
                if (!resUploadCheckFile.IsSuccess)
                {
                    throw new Exception("Error uploading file to BigFix. " + resUploadCheckFile.Error.Message);
                }

                Logging.Logger.Info("Uploaded file to BigFix successfully: '" + ApplicabilityCheckVbs + "'");
                Logging.Logger.Debug("Data returned from BigFix is:\n" + resUploadCheckFile.XmlData?.ToString());

                FileInfo checkScriptFileInfo = new FileInfo(ApplicabilityCheckVbs);
                // For example, a 10,000,000-byte package plus a 2,000-byte script gives a
                // DownloadSize of 10,002,000.
                iDownloadSize += checkScriptFileInfo.Length;
                var prefetchCheckCmd = FixletHelper.GenerateUploadFilePrefetchCmd(resUploadCheckFile.XmlData);
                // The SPS script receives both prefetch commands plus the connection's
                // SpsPkgLogging flag. Only the bare file name is passed, not the local path.
                actionScript = FixletHelper.GenerateSpsActionScript(
                            svmTaskData,
                            Path.GetFileName(pkgFilePath),
                            prefetchPkgCmd,
                            prefetchCheckCmd,
                            connectionData.SpsPkgLogging);      
            }
            else
            {
                // The VPM script gets only the package prefetch command, because no check script
                // was uploaded on this path.
                actionScript = FixletHelper.GenerateVpmActionScript(
                           svmTaskData,
                           Path.GetFileName(pkgFilePath),
                           prefetchPkgCmd);
            }
            
            Logging.Logger.Info("Generating BES XML document for Fixlet.");
            // The ?.ToString() leaves fixletXmlData null if no document is returned. CreateFixlet
            // then sends a POST without a body, because ApiHelper skips empty bodies.
            fixletXmlData = svmTaskData.ToFixletXmlData(
                Path.GetFileName(pkgFilePath),
                actionScript,
                iDownloadSize)
                ?.ToString();
            Logging.Logger.Debug("BES XML document created successfully:\n" + fixletXmlData);

            Logging.Logger.Info("Creating Fixlet on BigFix.");
            resCreateFixlet = await facade.CreateFixlet(fixletXmlData);
            if (!resCreateFixlet.IsSuccess)
            {
                throw new Exception("Error creating Fixlet on BigFix. " + resCreateFixlet.Error.Message);
            }

            // The Fixlet ID is read from the XML that the create call returns, so it is known only
            // after the server accepts the Fixlet.
            fixletID = FixletHelper.GetFixletID(resCreateFixlet.XmlData);
            Logging.Logger.Info("Fixlet created on BigFix suceessfully. Fixlet ID: " + fixletID);
            Logging.Logger.Debug("Data returned from BigFix is:\n" + resCreateFixlet.XmlData?.ToString());

            // Only the host part of ServerUrl is reported, without scheme, port or path.
            return new Response<IPluginResult>(new BigFixResult
            {
                FixletID = fixletID,
                BigFixServer = connectionData.ServerUrl.Host
            });
        }

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<Response<bool>> TestConnection(IDistributionSystemData connection, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            // reportMessage is invoked without a null check, so callers must supply a callback.
            reportMessage.Invoke($"Creating BigFix server connection.");

            var connectionData = connection.ToBigFixConnectionData();
            var cancellationToken = new CancellationToken(false);
            var facade = new BigFixFacade(connectionData, settings, cancellationToken, reportMessage);
            // TestConnection performs a GET on the login URI, so success means the server accepted
            // the credentials chosen by ApiHelper.GetCredentials.
            var result = await facade.TestConnection();

            if (result.IsSuccess)
            {
                reportMessage.Invoke($"Login succeeded: {result.JsonData}");
            }            

            // Error is populated even when the call succeeds; its fields simply mirror whatever
            // the response's error object holds. The same exception is also placed in the
            // dictionary under the key "Data".
            return new Response<bool>
            {
                Data = result.IsSuccess,
                Error = new Error
                {
                    Message = result.Error?.Message,
                    Exception = result.Error.Exception,
                    Data = new Dictionary<string, object> { { "Data", result.Error?.Exception } },
                },
            };
        }

        /// <inheritdoc />
        public Task<Response<IPluginResult>> Approve(IDistributionSystemData data, Guid packageId, List<IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings)
        {
            // Because this method is not async, the NotSupportedException is thrown directly to
            // the caller rather than returned as a faulted Task.
            throw new System.NotSupportedException();
        }       
    }
}

/*
 * Turns the stored connection JSON and task JSON into typed objects, and builds the fixlet body
 * from task data. The fixlet is built in steps: ToFixletData builds the object graph,
 * ToFixletJsonData serializes it, and ToFixletXmlData converts that JSON into XML. The Get*Uri
 * methods join each fixed API path from Constants onto the configured server URL.
 */
using BigFixPlugin.Helpers;
using BigFixPlugin.Models;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;
using Newtonsoft.Json;
using System;
using System.Xml.Linq;
using static BigFixPlugin.Constants.UriConstants;

namespace BigFixPlugin.Extensions
{
    internal static class ConnectionDataExtensions
    {
        /// <summary>
        /// ArgumentNullException(string) treats its single argument as the parameter name, so the
        /// message passed here is reported as that name and not as free text.
        /// </summary>
        public static void ThrowIfNull(this object entity, string message)
        {
            if (entity == null)
                throw new ArgumentNullException(message);
        }

        public static void ThrowIfNotValid(this BigFixDistributionSystem connectionData)
        {
        }

        public static BigFixDistributionSystem ToBigFixConnectionData(this IDistributionSystemData data)
        {
            // Deserializes the Data JSON of the distribution-system record into the BigFix
            // connection settings.
            var connectionData = JsonConvert.DeserializeObject<BigFixDistributionSystem>(data.Data);
            connectionData.ThrowIfNotValid();

            return connectionData;
        }

        public static SvmTaskData GetSvmTaskData(this BigFixActionData actionData)
        {
            // JsonHelper swallows parse errors, so a malformed or empty Data string gives null
            // here rather than throwing.
            return JsonHelper.GetJsonData<SvmTaskData>(actionData.Data);
        }

        public static XDocument ToFixletXmlData(this SvmTaskData svmTaskData, string mainExe, string actionScript, long iDownloadSize)
        {
            string json = svmTaskData.ToFixletJsonData(mainExe, actionScript, iDownloadSize);
            // Json.NET's DeserializeXNode, with no root name given, makes the serialized object's
            // top-level property the XML root element.
            return JsonConvert.DeserializeXNode(json);
        }

        public static string ToFixletJsonData(this SvmTaskData svmTaskData, string mainExe, string actionScript, long iDownloadSize)
        {
            var fixletData = svmTaskData.ToFixletData(mainExe, actionScript, iDownloadSize);
            return JsonConvert.SerializeObject(fixletData);
        }

        public static FixletData ToFixletData(this SvmTaskData svmTaskData, string mainExe, string actionScript, long iDownloadSize)
        {
            // Title, description, relevance and severity come from the FixletHelper extensions.
            // Category, Source and Domain are fixed values. SourceReleaseDate is the local date
            // when the call runs, formatted like "2024-03-07".
            return new FixletData()
            {
                besNode = new BESNode()
                {
                    fixletNode = new FixletNode()
                    {
                        Title = svmTaskData.GetPackageTitle(),
                        Description = svmTaskData.GetPackageDescription(),
                        Relevance = svmTaskData.CreateRelevanceRules(mainExe, iDownloadSize),
                        Category = "Welrotec SVM Packages",
                        DownloadSize = iDownloadSize,
                        Source = "Internal",
                        SourceID = string.Empty,
                        SourceReleaseDate = DateTime.Now.ToString("yyyy-MM-dd"),
                        SourceSeverity = svmTaskData.GetPriority(),
                        CVENames = string.Empty,
                        SANSID = string.Empty,
                        Domain = "BESC",
                        DefaultAction = new DefaultActionNode()
                        {
                            ActionScript = new ActionScriptNode()
                            {
                                text = actionScript
                            }
                        }
                    }
                }
            };
        }

        internal static Uri GetLoginUri(this BigFixDistributionSystem data)
        {
            // Uri(Uri, string) resolves the absolute path against ServerUrl. Scheme, host and port
            // are kept and any path on ServerUrl is dropped.
            return new Uri(data.ServerUrl, Login);
        }

        internal static Uri GetUploadUri(this BigFixDistributionSystem data)
        {
            return new Uri(data.ServerUrl, Upload);
        }

        internal static Uri GetFixletUri(this BigFixDistributionSystem data)
        {
            return new Uri(data.ServerUrl, Fixlet);
        }

        internal static Uri GetSitesUri(this BigFixDistributionSystem data)
        {
            return new Uri(data.ServerUrl, Sites);
        }
    }
}

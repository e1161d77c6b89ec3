/*
 * Wraps the four BigFix server calls (login check, file upload, Fixlet creation, site listing)
 * behind one object that stores the connection, settings, cancellation token and optional message
 * callback. Each method builds a fresh ApiHelper from that stored state, pairs it with an endpoint
 * URI taken from the connection data and an HTTP method, and returns the helper's response object.
 * Failures come back inside that response rather than as exceptions, so callers must check
 * IsSuccess.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Threading.Tasks;
using BigFixPlugin.Helpers;
using System.Net.Http;
using BigFixPlugin.Extensions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace BigFixPlugin
{
    class BigFixFacade
    {
        readonly BigFixDistributionSystem connectionData;
        readonly IPatchPublisherSettings settings;
        readonly CancellationToken cancellationToken;
        readonly Action<string> reportMessage;

        /// <summary>
        /// reportMessage defaults to null. Publish builds the facade without it, while the plugin's
        /// TestConnection passes its callback through. Each value is handed unchanged to every
        /// ApiHelper created here.
        /// </summary>
        public BigFixFacade(BigFixDistributionSystem connectionData,
            IPatchPublisherSettings settings,
            CancellationToken cancellationToken,
            Action<string> reportMessage = null)
        {
            this.connectionData = connectionData;
            this.settings = settings;
            this.cancellationToken = cancellationToken;
            this.reportMessage = reportMessage;
        }

        internal async System.Threading.Tasks.Task<IBigFixPluginResponse> TestConnection()
        {
            // Because a new ApiHelper is created per call, nothing is carried from one call to the
            // next; only the values stored in this facade are shared.
            var helper = new ApiHelper(settings, cancellationToken, reportMessage, connectionData);
            // This is a GET with no body, because XmlWebRequestCall writes a request body only
            // when xmlData is non-empty.
            return await helper.XmlWebRequestCall(
                connectionData.GetLoginUri(), 
                System.Net.Http.HttpMethod.Get, 
                null);
        }

        internal async Task<IBigFixPluginResponse> UploadFile(string file)
        {
            var helper = new ApiHelper(settings, cancellationToken, reportMessage, connectionData);
            // The upload is always a POST. ApiHelper reads the whole file at this path and streams
            // it as the body.
            return await helper.UploadFileRequestCall(
                connectionData.GetUploadUri(),
                file);
        }

        internal async Task<IBigFixPluginResponse> CreateFixlet(string xmlData)
        {
            var helper = new ApiHelper(settings, cancellationToken, reportMessage, connectionData);
            // The Fixlet XML is sent as the POST body; GetSites below passes null and therefore
            // sends no body.
            return await helper.XmlWebRequestCall(
                connectionData.GetFixletUri(),
                HttpMethod.Post,
                xmlData);
        }

        internal async Task<IBigFixPluginResponse> GetSites()
        {
            var helper = new ApiHelper(settings, cancellationToken, reportMessage, connectionData);
            return await helper.XmlWebRequestCall(
                connectionData.GetSitesUri(),
                HttpMethod.Get,
                null);
        }
    }
}

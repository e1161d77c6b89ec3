/*
 * Records product usage events through the RUISDK client, with the membership flag kept in the
 * registry deciding which events get sent. Initialize must run first: it stores the logger that
 * every other method writes to and seeds the registry values. IsCeipRequired reads those values to
 * decide whether a prompt is due. StartSdk builds, configures and starts the SDK and caches
 * membership in _ceipMember, which every TrackEvent overload checks before forwarding. StopSdk
 * ends the session.
 */
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Collections.Generic;
using RUISDK_5_5_2;

namespace Welrotec.PatchPublisher.UsageTracker
{
    public static class Tracking
    {
        /// <summary>
        /// Stays null unless the constructor in StartSdk succeeds; the tracking calls use ?. so
        /// events sent before that are dropped silently.
        /// </summary>
        private static RUISDK _ruiSdk;
        /// <summary>
        /// Read from the registry only inside StartSdk, so a membership change takes effect on the
        /// next StartSdk call.
        /// </summary>
        private static bool _ceipMember;
        private static ILog _logger;

        public static void Initialize(ILog logger)
        {
            _logger = logger;
            CreateRegistry();
        }

        private static void CreateRegistry()
        {
            // First-run defaults: not a member, reminder on, and last run stamped as current-time
            // ticks in the format that IsCeipRequired parses back.
            RegistryService.CreateIfNotExist(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.MemberCeip, UsageTrackerConstants.Zero);
            RegistryService.CreateIfNotExist(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.RemindCeip, UsageTrackerConstants.One);
            RegistryService.CreateIfNotExist(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.LastRunCeip, DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Checked in order: a member is never prompted; a remind flag of "1" always prompts;
        /// otherwise a prompt is due only after more than RemindDays whole days since the last run.
        /// For example, a last run 91 days ago gives span.Days 91 &gt; 90, which is true, while 90
        /// days gives false.
        /// </summary>
        public static bool IsCeipRequired()
        {
            if (RegistryService.GetValue(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.MemberCeip) == UsageTrackerConstants.One)
            {
                return false;
            }

            if (RegistryService.GetValue(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.RemindCeip) == UsageTrackerConstants.One)
            {
                return true;
            }

            var lastRun = RegistryService.GetValue(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.LastRunCeip);
            // A missing or empty timestamp counts as overdue.
            if (string.IsNullOrEmpty(lastRun))
            {
                return true;
            }

            try
            {
                var lastRunTime = new DateTime(long.Parse(lastRun));
                var now = DateTime.Now;
                var span = now.Subtract(lastRunTime);
                return span.Days > UsageTrackerConstants.RemindDays;
            }
            catch (Exception ex)
            { 
                // A tick string that fails to parse or is out of range is logged and falls through
                // to no prompt.
                _logger.LogException(ex);
            }
            return false;
        }

        public static void StartSdk()
        {
            _logger.Info(UsageTrackerConstants.SdkInitialize);
            try
            {
                _ruiSdk = new RUISDK(true, TrackingHelper.GetSdkPath(), "ruiSDK_5.5.2");               
                _ruiSdk.CreateConfig(TrackingHelper.GetLogPath(), UsageTrackerConstants.ProductId, UsageTrackerConstants.AppName, UsageTrackerConstants.CallHomeUrl, 1, UsageTrackerConstants.AesKey, false, true);
                _ruiSdk.SetProductData(TrackingHelper.GetProductEdition(), UsageTrackerConstants.Language, TrackingHelper.GetProductVersion(), TrackingHelper.GetProductBuildNumber());

                // Only an exact "1" counts as membership; the seeded "0" or any other value
                // reports No.
                _ceipMember = RegistryService.GetValue(UsageTrackerConstants.RegCeipPath, UsageTrackerConstants.MemberCeip) == UsageTrackerConstants.One;
                _ruiSdk.SetCustomProperty(UsageTrackerConstants.CeipIndex, (_ceipMember ? UsageTrackerConstants.Yes : UsageTrackerConstants.No));
                // Product data and both custom properties are set before StartSDK so the started
                // session carries them.
                _ruiSdk.SetCustomProperty(UsageTrackerConstants.FulfillmentIdIndex, GetPatchPublisherUniqueId());

                _ruiSdk.StartSDK();
                _logger.Info(String.Format(UsageTrackerConstants.SdkStatus, _ruiSdk.GetClientID(),_ruiSdk.GetState()));
            }
            catch (Exception ex)
            { 
                // A failure at any step is logged and swallowed. _ruiSdk keeps whatever was
                // assigned before the failure.
                _logger.Error(UsageTrackerConstants.SdkException);
                _logger.LogException(ex);
            }

        }

        public static void TrackEvents(string eventCategory, IEnumerable<string> events, bool isMandatory = false)
        {
            // Mandatory events are sent even when the user is not a member.
            if (!_ceipMember && !isMandatory) return;
                
            foreach(var eventName in events)
                _ruiSdk?.TrackEvent(eventCategory, eventName, String.Empty);
        }

        public static void TrackEvent(string eventCategory, string eventName, bool isMandatory = false)
        {
            // Same gate as TrackEvents: send if the user is a member or the event is mandatory.
            if(_ceipMember | isMandatory )
                _ruiSdk?.TrackEvent(eventCategory, eventName, String.Empty);
        }

        public static void TrackEvent(string eventCategory, string eventName, double value, bool isMandatory = false)
        {
            if (_ceipMember | isMandatory)
                _ruiSdk?.TrackEventNumeric(eventCategory, eventName, value, String.Empty);
        }

        public static void TrackEvent(string eventCategory, string eventName, string value, bool isMandatory = false)
        {
            if (_ceipMember | isMandatory)
                _ruiSdk?.TrackEventText(eventCategory, eventName, value, String.Empty);
        }

        public static void StopSdk()
        {
            var stopResponse = _ruiSdk?.StopSDK(0);
            _logger.Info(String.Format(UsageTrackerConstants.SdkStopped, stopResponse.ToString()));
        }

        /// <summary>
        /// Always returns the fixed string that StartSdk sends in the fulfillment-id custom
        /// property.
        /// </summary>
        internal static string GetPatchPublisherUniqueId()
        {
            try
            {
                return "SVMPatch Publisher";
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return string.Empty;
            }
        }
    }
}

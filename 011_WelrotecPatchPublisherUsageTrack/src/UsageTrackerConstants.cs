/*
 * Holds the log messages, registry key and value names, and SDK settings shared by Tracking and
 * TrackingHelper. Registry flags are stored as the strings "1" and "0" and compared as strings.
 */
namespace Welrotec.PatchPublisher.UsageTracker
{
    public static class UsageTrackerConstants
    {
        public const string SdkInitialize = "Initializing Usage Tracking SDK";
        /// <summary>
        /// String.Format in StartSdk fills {0} with the SDK client ID and {1} with its state.
        /// </summary>
        public const string SdkStatus = "ClientID: {0}, Status:{1}";
        public const string SdkException = "Unable to initialize usage tracking SDK";
        public const string SdkStopped = "Stopping Usage SDK:{0}";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string One = "1";
        public const string Zero = "0";
        public const string Eval = "EVAL";
        public const string Language = "US English";
        public const string RegCeipPath = "Software\\InstallShield\\AdminStudio\\UserSettings";
        public const string MemberCeip = "MemberCEIP";
        public const string RemindCeip = "RemindCEIP";
        public const string LastRunCeip = "LastRunCEIP";
        /// <summary>
        /// Strict threshold: a reminder is due only after more than 90 whole days.
        /// </summary>
        public const int RemindDays = 90;

        internal const string ProductId = "PRODUCT_ID_PLACEHOLDER";
        internal const string AppName = "PatchPublisher";
        internal const string CallHomeUrl = "callhome.example";
        internal const string AesKey = "AES_KEY_PLACEHOLDER";
        /// <summary>
        /// Custom property slots: slot 1 carries the Yes/No membership and slot 2 the fulfillment
        /// id.
        /// </summary>
        internal const uint CeipIndex = 1;
        internal const uint FulfillmentIdIndex = 2;
    }
}

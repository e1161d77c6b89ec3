namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// Constants related to patch publisher subscribe.
    /// </summary>
    public static class PatchPublisherSubscribeConstants
    {
        /// <summary>
        /// AlwaysPublish
        /// </summary>
        public const string AlwaysPublish = "Always publish a new patch when a new version is available";

        /// <summary>
        /// OnlyPublish
        /// </summary>
        public const string OnlyPublish = "Only publish a new patch when any of the following are true:";

        /// <summary>
        /// CurrentVersionTrigger
        /// </summary>
        public const string CurrentVersionTrigger = "Trigger subscription rule above now for the current version";

        /// <summary>
        /// NewVersionTrigger
        /// </summary>
        public const string NewVersionTrigger = "Trigger subscription rule above next time a new version is available";

        /// <summary>
        /// ConfigureSubscription
        /// </summary>
        public const string ConfigureSubscription = "Configure Subscription - ";

        /// <summary>
        /// DefaultSAID
        /// </summary>
        public const string DefaultSAID = "0";

        /// <summary>
        /// DefaultCriticality
        /// </summary>
        public const string DefaultCriticality = "5";

        /// <summary>
        /// DefaultThreadScore
        /// </summary>
        public const string DefaultThreadScore = "0";

        /// <summary>
        /// This is nested in a static class, so callers write
        /// PatchPublisherSubscribeConstants.SubscriptionStatus. Values start at 1, so
        /// default(SubscriptionStatus), which is 0, matches neither Resume nor Pause.
        /// </summary>
        public enum SubscriptionStatus
        {
            /// <summary>
            /// Resume is 1 and Pause is 2. Renumbering either changes what any integer converted to
            /// or from this enum means.
            /// </summary>
            Resume = 1,
            Pause = 2
        }

        /// <summary>
        /// NoneSmartGroupId
        /// </summary>
        public const string NoneSmartGroupId = "0";

        /// <summary>
        /// AlwaysPublishNewPatch
        /// </summary>
        public const string AlwaysPublishNewPatch = "1";

        /// <summary>
        /// NewVersionTriggerSubscription
        /// </summary>
        public const string NewVersionTriggerSubscription = "1";

        /// <summary>
        /// Subscription process flag active
        /// </summary>
        public const int ActiveFlag = 0;

        /// <summary>
        /// Publisher grid Intune connection
        /// </summary>
        public const string IntuneConnection = "( Intune )";

        /// <summary>
        /// Publisher grid SCCM connection
        /// </summary>
        public const string ConfigMgrConnection = "( ConfigMgr )";
    }
}

namespace ConfigManagerPlugin
{
    /// <summary>
    /// Constants used by the utilities in this library that have no better home.
    /// </summary>
    public static class ConfigManagerConstants
    {
        /// <summary>
        /// {0} sits inside double quotes, so values must pass through EscapeWqlValue first. Only
        /// the latest, enabled revision matches, so disabled or older revisions count as absent.
        /// </summary>
        public const string SMS_QUERY_APPLICATION = "SELECT * FROM SMS_Application WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        public const string SMS_QUERY_DEPLOYMENT_TYPE = "SELECT * FROM SMS_DeploymentType WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        public const string SMS_QUERY_CUSTOM_REQUIREMENT_TEMPLATE_MODEL = "SELECT * FROM SMS_GlobalCondition WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        public const string SMS_QUERY_CUSTOM_REQUIREMENT = "SELECT * FROM SMS_ConfigurationItemSettings WHERE Setting_UniqueID=\"{0}\"";
    }
}

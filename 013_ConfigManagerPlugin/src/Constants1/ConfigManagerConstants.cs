/*
 * Holds query templates in which each {0} sits inside double quotes and is filled with a model
 * name or setting ID through string.Format.
 */
namespace ConfigManagerPlugin.Constants1
{
    public static class ConfigManagerConstants
    {
        public const string SMS_QUERY_APPLICATION = "SELECT * FROM SMS_Application WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        public const string SMS_QUERY_DEPLOYMENT_TYPE = "SELECT * FROM SMS_DeploymentType WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        public const string SMS_QUERY_CUSTOM_REQUIREMENT_TEMPLATE_MODEL = "SELECT * FROM SMS_GlobalCondition WHERE ModelName=\"{0}\" AND IsLatest='True' AND IsEnabled='true'";
        /// <summary>
        /// Filters only by Setting_UniqueID, with no IsLatest or IsEnabled check.
        /// </summary>
        public const string SMS_QUERY_CUSTOM_REQUIREMENT = "SELECT * FROM SMS_ConfigurationItemSettings WHERE Setting_UniqueID=\"{0}\"";
    }
}

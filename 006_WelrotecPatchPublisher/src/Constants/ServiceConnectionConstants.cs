namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// ServiceConnectionConstants
    /// </summary>
    public static class ServiceConnectionConstants
    {
        /// <summary>
        /// Connections
        /// </summary>
        public const string Connections = "Connections";

        /// <summary>
        /// DistributionSystems
        /// </summary>
        public const string DistributionSystems = "Service Connections";

    }
}

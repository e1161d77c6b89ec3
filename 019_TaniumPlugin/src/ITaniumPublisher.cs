/*
 * Declares the operations a Tanium publisher exposes, each returning an ITaniumResponse: reading,
 * updating and deleting applications, listing organization groups, validating app JSON and
 * updating an application assignment. Every member except ValidateAppDetails takes the connection
 * data and publisher settings.
 */
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;

namespace TaniumPlugin
{
    public interface ITaniumPublisher
    {   
        /// <summary>
        /// Gives callers the request, response and content logging callbacks.
        /// </summary>
        ITaniumSystemLogger Log { get; }
        ITaniumResponse GetAllApplications(TaniumDistributionSystem connectionData, IPatchPublisherSettings settings);
        ITaniumResponse GetBundledApplications(TaniumDistributionSystem connectionData, string bundleId, IPatchPublisherSettings settings);
        ITaniumResponse GetApplicationDetails(TaniumDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings);
        ITaniumResponse UpdateApplicationDetails(TaniumDistributionSystem connectionData, string applicationId, string applicationData, IPatchPublisherSettings settings);
        ITaniumResponse DeleteApplication(TaniumDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings);
        ITaniumResponse GetOrganizationGroups(TaniumDistributionSystem connectionData, IPatchPublisherSettings settings);
        /// <summary>
        /// Takes only the package JSON, with no connection data or settings.
        /// </summary>
        ITaniumResponse ValidateAppDetails(string packageJson);
       
        //For assignment step
        ITaniumResponse UpdateApplicationAssignment(TaniumDistributionSystem connectionData, string applicationId, string distributionName, IPatchPublisherSettings settings);
    }
}

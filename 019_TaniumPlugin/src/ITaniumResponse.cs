using System.Net;
using System.Xml.Linq;

namespace TaniumPlugin
{
    /// <summary>
    /// Response from plugin to controller
    /// </summary>
    public interface ITaniumResponse
    {
        /// <summary>
        /// Package Id in string format will be available only for PackageUpload step
        /// </summary>
        string TaniumPackageId { get; set; }

        /// <summary>
        /// JSON representation of API result
        /// </summary>
        string JsonData { get; set; }

        /// <summary>
        /// XML representation of API result
        /// </summary>
        XDocument XmlData { get; set; }

        /// <summary>
        /// HttpStatusCode
        /// </summary>
        HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Status code true when status code = 200 or false;
        /// </summary>
        bool IsSuccess { get; set; }
        
        /// <summary>
        /// Error describing error from API
        /// </summary>
        TaniumError Error { get; set; }

        /// <summary>
        /// Organization Group Id in string format will be available only for CreateOrUpdateApplicationAssignment
        /// </summary>
        string OrganizationUuid { get; set; }

        /// <summary>
        /// Application Id in string format will be available only for CreateOrUpdateApplicationAssignment
        /// </summary>
        string ApplicationUuid { get; set; }
    }
}

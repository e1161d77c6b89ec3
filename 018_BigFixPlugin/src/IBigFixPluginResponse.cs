using System.Net;
using System.Xml.Linq;

namespace BigFixPlugin
{
    /// <summary>
    /// To define all user responses like IsSuccess, StatusCode, Error &amp; Data
    /// </summary>
    public interface IBigFixPluginResponse
    {
        /// <summary>
        /// Retrieves the json response string of object type
        /// </summary>
        string JsonData { get; set; }
        /// <summary>
        /// Retrieves xml response as an object of XDocument 
        /// </summary>
        XDocument XmlData { get; set; }
        /// <summary>
        /// Retrieves the Http status code to understand the status of the response.
        /// </summary>
        HttpStatusCode StatusCode { get; set; }
        /// <summary>
        /// Informs whether the response is a success or its a error.
        /// </summary>
        bool IsSuccess { get; set; }
        /// <summary>
        /// Contains the error details that may occur during api connections
        /// </summary>
        PluginError Error { get; set; }
    }
}

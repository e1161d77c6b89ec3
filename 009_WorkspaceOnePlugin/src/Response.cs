using System;
using System.Net;
using System.Xml.Linq;

namespace WorkspaceOnePlugin
{
    /// <summary>
    /// Creates response class that holds all API responses data
    /// </summary>
    public interface IWorkSpaceOneResponse
    {
        /// <summary>
        /// Unused until a response has been recorded.
        /// </summary>
        HttpStatusCode StatusCode { get; }
        /// <summary>
        /// Gets or sets FWS package id from WS1, used to update the application details
        /// </summary>
        string WorkSpaceOnePackageId { get; set; }
        /// <summary>
        /// holds application json response
        /// </summary>
        string JsonData { get; }
        /// <summary>
        /// Holds package file xml data
        /// </summary>
        XDocument XmlData { get; }
        /// <summary>
        /// True for success False for failure
        /// </summary>
        bool IsSuccess { get; }
        /// <summary>
        /// Holds application error
        /// </summary>
        Error Error { get; }
        /// <summary>
        /// Holds OrgUUID, required for assignment group
        /// </summary>
        string OrganizationUuid { get; set; }

        /// <summary>
        /// Holds ApplicationUuid, required for application assignment
        /// </summary>
        string ApplicationUuid { get; set; }

    }
    /// <summary>
    /// Result object filled by the request helpers: failures are stored in Error instead of thrown.
    /// </summary>
    internal class Response : IWorkSpaceOneResponse
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.Unused;

        public Response()
        {
#pragma warning disable S109 // Magic numbers should not be used
            // Created up front so callers can read Error without a null check.
            Error = new Error();
#pragma warning restore S109 // Magic numbers should not be used
        }

        //Fws package id from WS1, used to update the application details
        public string WorkSpaceOnePackageId { get; set; }

        public string JsonData { get; set; }
        public XDocument XmlData { get; set; }
        public bool IsSuccess { get; set; }
        public Error Error { get; set; }
        public string OrganizationUuid { get; set; }
        public string ApplicationUuid { get; set; }
    }
    /// <summary>
    /// Holds the error data 
    /// </summary>
    public class Error
    {
        public Exception Exception { get; set; }
        public System.Collections.IDictionary Data { get; set; }
        public string Message { get; set; }
    }
}

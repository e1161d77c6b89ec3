using System;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using System.Xml.Schema;

namespace BigFixPlugin
{
    /// <summary>
    /// Holds the outcome of one call; StatusCode stays Unused until a response is recorded.
    /// </summary>
    class BigFixPluginResponse : IBigFixPluginResponse
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.Unused;

        public string JsonData { get; set; }

        public XDocument XmlData { get; set; }       

        public bool IsSuccess { get; set; }

        public PluginError Error { get; set; }

        public BigFixPluginResponse()
        {
            // Created up front so callers can read Error.Message without a null check.
            Error = new PluginError();
        }
    }

    /// <summary>
    /// Provides information about an error that occurred during the execution of the call.
    /// </summary>
    public class PluginError
    {
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets the extra data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public System.Collections.IDictionary Data { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        public string Message { get; set; }
    }
}

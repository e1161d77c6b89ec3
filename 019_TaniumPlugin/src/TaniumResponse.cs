/*
 * Carries the outcome of one Tanium request: the reply as JSON text or parsed XML, its HTTP
 * status, a success flag, related identifiers, and error details grouped in TaniumError.
 */
using System;
using System.Net;
using System.Xml.Linq;
using System.Collections;

namespace TaniumPlugin
{
    class Response : ITaniumResponse
    {
        public Response()
        {
            // A new Response starts with an empty error object, so its members can be set without
            // a null check.
            this.Error = new TaniumError();
        }

        public string TaniumPackageId { get; set; }
        public string JsonData { get; set; }
        public XDocument XmlData { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public TaniumError Error { get; set; }
        public string OrganizationUuid { get; set; }
        public string ApplicationUuid { get; set; }
    }

    public class TaniumError
    {
        public Exception Exception { get; set; }
        public IDictionary Data { get; set; }
        public String Message { get; set; }
    }
}

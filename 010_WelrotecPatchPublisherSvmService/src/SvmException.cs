/*
 * Exception pairing an HTTP status code with response content, which becomes its Message text.
 */
using System;
using System.Net;

namespace Welrotec.PatchPublisher.SvmService
{
    public class SvmException : Exception
    {
        public HttpStatusCode StatusCode { get; }

        public SvmException(HttpStatusCode statusCode, string content) : base(content)
        {
            StatusCode = statusCode;
        }
    }
}

/*
 * Defines the result objects returned to callers. Response holds Success, ErrorCode and
 * ErrorMessage, with both strings starting empty rather than null. Each subclass adds its own
 * payload and two static factories: SuccessResponse sets only the payload, and ErrorResponse sets
 * only the error fields. ExceptionExtensions.ToErrorResponse<T> also creates these through their
 * parameterless constructors.
 */
using System;

namespace ConfigManagerPlugin
{
    public class Response
    {
        public bool Success { get; set; }
        /// <summary>
        /// Stays empty when the HTTP status could not be read from an exception message, so an
        /// empty code with Success false means there is no recognised status.
        /// </summary>
        public string ErrorCode { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
    }

    public class PublishAppResponse : Response
    {
        public string ApplicationId { get; set; } = string.Empty;
        public string CI_UniqueID { get; set; } = string.Empty;
        public string ContentLocation { get; set; } = string.Empty;
        
        /// <summary>
        /// The optional arguments default to "", so an omitted value stays empty and never becomes
        /// null.
        /// </summary>
        public static PublishAppResponse SuccessResponse(string applicationId, string ci_UniqueID = "", string contentLocation = "")
        {
            return new PublishAppResponse
            {
                Success = true,
                ApplicationId = applicationId,
                CI_UniqueID = ci_UniqueID,
                ContentLocation = contentLocation
            };
        }

        /// <summary>
        /// The payload fields keep their empty defaults; check Success before reading them.
        /// </summary>
        public static PublishAppResponse ErrorResponse(string errorMessage, string errorCode = "")
        {
            return new PublishAppResponse
            {
                Success = false,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode
            };
        }
    }

    public class TestConnectionResponse : Response
    {
        public string SiteCode { get; set; } = string.Empty;
        public string SiteName { get; set; } = string.Empty;
        public string AdminServiceVersion { get; set; } = string.Empty;

        /// <summary>
        /// siteCode is the only required argument; the name and version fall back to "".
        /// </summary>
        public static TestConnectionResponse SuccessResponse(string siteCode, string siteName = "", string version = "")
        {
            return new TestConnectionResponse
            {
                Success = true,
                SiteCode = siteCode,
                SiteName = siteName,
                AdminServiceVersion = version
            };
        }

        /// <summary>
        /// SiteCode, SiteName and AdminServiceVersion stay "" on failure.
        /// </summary>
        public static TestConnectionResponse ErrorResponse(string errorMessage, string errorCode = "")
        {
            return new TestConnectionResponse
            {
                Success = false,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode
            };
        }
    }

    public class ContentDistributionResponse : Response
    {
        public string PackageId { get; set; } = string.Empty;
        public string DistributionPointName { get; set; } = string.Empty;
        public string DistributionStatus { get; set; } = string.Empty;

        /// <summary>
        /// The "distributionPoint" and "status" arguments map to DistributionPointName and
        /// DistributionStatus.
        /// </summary>
        public static ContentDistributionResponse SuccessResponse(string packageId, string distributionPoint = "", string status = "")
        {
            return new ContentDistributionResponse
            {
                Success = true,
                PackageId = packageId,
                DistributionPointName = distributionPoint,
                DistributionStatus = status
            };
        }

        /// <summary>
        /// Only the error fields are set; PackageId stays "".
        /// </summary>
        public static ContentDistributionResponse ErrorResponse(string errorMessage, string errorCode = "")
        {
            return new ContentDistributionResponse
            {
                Success = false,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode
            };
        }
    }
}

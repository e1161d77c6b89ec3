/*
 * Result types for sign-in and publish steps: a success flag plus an error code and message, with
 * publish results also carrying the created app's id.
 */
using System;

namespace IntuneMacPlugin
{
    public class Response
    {
        public bool Success { get; set; }
        /// <summary>
        /// Error fields start empty rather than null, and Success starts false.
        /// </summary>
        public string ErrorCode { get; set; } = String.Empty;
        public string ErrorMessage { get; set; } = String.Empty;
    }

    public class PublishAppResponse : Response
    {
        public string ApplicationId { get; set; } = String.Empty;

        public static PublishAppResponse SuccessResponse(string applicationId)
        {
            return new PublishAppResponse
            {
                ApplicationId = applicationId,
                Success = true
            };
        }

        public static PublishAppResponse ErrorResponse(string errorMessage)
        {
            return new PublishAppResponse
            {
                ErrorMessage = errorMessage,
                Success = false
            };
        }
    }
}

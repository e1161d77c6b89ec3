using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ConfigManagerPlugin.Extensions
{
    /// <summary>
    /// Validation helpers, and conversion of exceptions into Response objects with readable
    /// messages.
    /// </summary>
    public static class ExceptionExtensions
    {
        public static void ThrowIfNull(this object entity, string message)
        {
            if (entity == null)
            {
                // The argument is the parameter name of ArgumentNullException, so message ends up
                // as ParamName.
                throw new ArgumentNullException(message);
            }
        }

        /// <summary>
        /// Converts an exception to a standardized Response object with appropriate error code and message
        /// </summary>
        /// <typeparam name="T">The response type (e.g., PublishAppResponse, TestConnectionResponse)</typeparam>
        /// <param name="e">The exception to convert</param>
        /// <returns>A Response object with error information</returns>
        public static Response ToErrorResponse<T>(this Exception e) where T : Response, new()
        {
            // Joins the whole inner-exception chain; ErrorCode stays "".
            var errorMessage = GetAllMessages(e);
            return new T
            {
                Success = false,
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// Converts an HttpRequestException to a standardized Response object with HTTP status code mapping
        /// </summary>
        /// <typeparam name="T">The response type (e.g., TestConnectionResponse)</typeparam>
        /// <param name="e">The HttpRequestException to convert</param>
        /// <returns>A Response object with mapped HTTP error information</returns>
        public static Response ToErrorResponse<T>(this HttpRequestException e) where T : Response, new()
        {
            // The status code is guessed from the message text; "" when nothing matches, and then
            // the raw message is shown.
            string statusCode = ExtractHttpErrorCode(e);
            string displayMessage = GetHttpErrorDisplayMessage(statusCode, e.Message);

            return new T
            {
                Success = false,
                ErrorMessage = displayMessage,
                ErrorCode = statusCode
            };
        }

        /// <summary>
        /// Recursively concatenates all messages from an exception and its inner exceptions
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <returns>Concatenated messages from the exception chain</returns>
        public static string GetAllMessages(this Exception ex)
        {
            // Skips empty messages and joins the rest with single spaces, outermost first.
            var messages = new System.Text.StringBuilder();

            while (ex != null)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    if (messages.Length > 0)
                        messages.Append(" ");
                    messages.Append(ex.Message);
                }
                ex = ex.InnerException;
            }

            return messages.ToString();
        }

        internal static string ThrowExceptionIfNullorEmpty(this string property, string propertyName)
        {
            if (string.IsNullOrEmpty(property))
            {
                // The text goes into ParamName, not Message, because of this constructor's
                // signature.
                throw new ArgumentNullException($"{propertyName} is a mandatory property and cannot be empty");
            }
            else return property;
        }

        /// <summary>
        /// Gets a user-friendly error message for HttpRequestException
        /// </summary>
        /// <param name="e">The HttpRequestException</param>
        /// <returns>User-friendly error message</returns>
        internal static string GetDisplayMessage(this HttpRequestException e)
        {
            return GetHttpErrorDisplayMessage(ExtractHttpErrorCode(e), e.Message);
        }

        /// <summary>
        /// Extracts HTTP status code from an HTTP request exception message
        /// </summary>
        private static string ExtractHttpErrorCode(HttpRequestException e)
        {
            string message = e.Message;

            // The first match wins in this order, and a number anywhere in the text counts. A
            // message holding both "404" and "401" gives "401".
            if (message.Contains("401")) return "401";
            if (message.Contains("403")) return "403";
            if (message.Contains("404")) return "404";
            if (message.Contains("500")) return "500";
            if (message.Contains("503")) return "503";

            // Check for common variations
            if (message.Contains("Unauthorized")) return "401";
            if (message.Contains("Forbidden")) return "403";
            if (message.Contains("Not Found")) return "404";
            if (message.Contains("Internal Server Error")) return "500";
            if (message.Contains("Service Unavailable")) return "503";

            return string.Empty;
        }

        /// <summary>
        /// Gets user-friendly message for HTTP error codes
        /// </summary>
        private static string GetHttpErrorDisplayMessage(string errorCode, string originalMessage)
        {
            if (!string.IsNullOrEmpty(errorCode) && Constants.AuthErrorMap.ContainsKey(errorCode))
            {
                return Constants.AuthErrorMap[errorCode];
            }

            // Return original message if no mapping found
            return originalMessage;
        }

        /// <summary>
        /// Gets a formatted error message for SCCM-specific errors
        /// </summary>
        /// <param name="e">The exception</param>
        /// <returns>SCCM-specific error message</returns>
        public static string GetSCCMErrorMessage(this Exception e)
        {
            // Type checks are exact, so a wrapper whose inner exception is an HttpRequestException
            // falls to the default branch.
            if (e is HttpRequestException httpEx)
            {
                return httpEx.GetDisplayMessage();
            }

            if (e is UnauthorizedAccessException)
            {
                return "Access denied. Check SCCM AdminService permissions.";
            }

            if (e is TimeoutException)
            {
                return "Connection to SCCM AdminService timed out.";
            }

            // Default to all messages for other exceptions
            return e.GetAllMessages();
        }

        /// <summary>
        /// Checks if exception indicates a network connectivity issue
        /// </summary>
        public static bool IsNetworkError(this Exception e)
        {
            // Text matches are case-sensitive: "Network" with a capital N does not match.
            return e is HttpRequestException ||
                   e is NetworkInformationException ||
                   e is SocketException ||
                   e.Message.Contains("network") ||
                   e.Message.Contains("connection");
        }

        /// <summary>
        /// Checks if exception indicates an authentication issue
        /// </summary>
        public static bool IsAuthenticationError(this Exception e)
        {
            return e is UnauthorizedAccessException ||
                   (e is HttpRequestException httpEx &&
                    (httpEx.Message.Contains("401") || httpEx.Message.Contains("403"))) ||
                   e.Message.Contains("authentication") ||
                   e.Message.Contains("unauthorized");
        }

        /// <summary>
        /// Checks if exception indicates an SCCM service issue
        /// </summary>
        public static bool IsSCCMServiceError(this Exception e)
        {
            // Any message naming AdminService, SCCM or ConfigMgr counts, including this plugin's
            // own error templates.
            return e.Message.Contains("AdminService") ||
                   e.Message.Contains("SCCM") ||
                   e.Message.Contains("ConfigMgr") ||
                   (e is HttpRequestException httpEx &&
                    (httpEx.Message.Contains("500") || httpEx.Message.Contains("503")));
        }

        /// <summary>
        /// Throws ArgumentException with standardized message if string parameter is null or empty
        /// </summary>
        /// <param name="value">String value to validate</param>
        /// <param name="parameterName">Name of the parameter being validated</param>
        /// <exception cref="ArgumentException">Thrown when value is null or empty</exception>
        public static void ThrowIfNullOrEmpty(this string value, string parameterName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException($"Parameter '{parameterName}' cannot be null or empty.", parameterName);
            }
        }

        /// <summary>
        /// Throws ArgumentException with standardized message if string parameter is null, empty, or whitespace
        /// </summary>
        /// <param name="value">String value to validate</param>
        /// <param name="parameterName">Name of the parameter being validated</param>
        /// <exception cref="ArgumentException">Thrown when value is null, empty, or whitespace</exception>
        public static void ThrowIfNullOrWhiteSpace(this string value, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException($"Parameter '{parameterName}' cannot be null, empty, or whitespace.", parameterName);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException with standardized message if object parameter is null
        /// </summary>
        /// <param name="value">Object to validate</param>
        /// <param name="parameterName">Name of the parameter being validated</param>
        /// <exception cref="ArgumentNullException">Thrown when value is null</exception>
        public static T ThrowIfNull<T>(this T value, string parameterName) where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
            return value;
        }
    }
}

/*
 * Holds the MIME type strings and the API paths used by the other files. Each path starts with
 * "/", so when it is joined onto the server URL it replaces any path that URL already has. The
 * attachment format needs a file name for its {0} slot.
 */
namespace BigFixPlugin
{
    static class Constants
    {
        internal static class UriConstants
        {
            internal const string TypeApplicationJson = "application/json";
            internal const string TypeApplicationXml = "application/xml";
            internal const string TypeApplicationStream = "application/octet-stream";
            internal const string TypeAttachment = "attachment; filename=\"{0}\"";

            internal static string Login = "/api/login";
            internal static string Upload = "/api/upload";
            /// <summary>
            /// Fixlets are posted into the custom site named "Welrotec".
            /// </summary>
            internal static string Fixlet = "/api/fixlet/custom/Welrotec";
            internal static string Sites = "/api/sites";
        }
    }
}

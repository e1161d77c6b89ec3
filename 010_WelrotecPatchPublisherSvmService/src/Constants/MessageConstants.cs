/*
 * Holds message texts and one key name as static fields; InvalidSuccessCodeFormatMessage has a {0}
 * slot that takes the error code.
 */
using System.Linq;

namespace Welrotec.PatchPublisher.SvmService.Constants
{
    public static class MessageConstants
    {
        public static string ErrorCode = "ErrorCode";
        public static string SvmResponseError = "Response error from SVM.";
        public static string InvalidSuccessCodeFormatMessage = "ERROR: Unable to get response from Svm connection due to error code {0}";
        public static string DuplicatePackageRequest = "Package request not added. A request for this application already exists in the AdminStudio Backlog.";
    }
}

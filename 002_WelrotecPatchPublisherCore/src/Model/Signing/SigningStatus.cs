/*
 * Outcomes of a signing attempt. Success is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    public enum SigningStatus
    {
        Success,
        Failed,
        Warning,
        Skipped,
        AlreadySigned,
    }
}

/*
 * Gives the download URI, token and SSL flag needed for one download.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface ISvmFileDownloadContext
    {
        string DownloadUri { get; }
        string SvmToken { get; }
        bool UseSsl { get; }
    }
}

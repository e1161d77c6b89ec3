/*
 * Carries a download URI, an SVM token and an SSL flag for one file download. All three are fixed
 * at construction.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class SvmFileDownloadContext : ISvmFileDownloadContext
    {
        public string DownloadUri { get; }
        public string SvmToken { get; }
        public bool UseSsl { get; }

        public SvmFileDownloadContext(string downloadUri, string svmToken, bool useSsl)
        {
            DownloadUri = downloadUri;
            SvmToken = svmToken;
            UseSsl = useSsl;
        }
    }
}

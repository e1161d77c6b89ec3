/*
 * Bundles a cached source file and its publish data into one request. TaskId can be set after the
 * request is built.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Svm;

namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface ISdpFileRequestContext
    {
        IFileCacheEntry SourceFile { get; }
        SvmPackagePublishData Data { get; }
        string TaskId { get; set; }
    }
}

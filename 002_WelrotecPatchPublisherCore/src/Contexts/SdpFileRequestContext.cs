/*
 * Pairs a cached source file with its SVM publish data for an SDP file request; a task id can be
 * attached later.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Svm;

namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class SdpFileRequestContext : ISdpFileRequestContext
    {
        public IFileCacheEntry SourceFile { get; }
        public SvmPackagePublishData Data { get; }
        /// <summary>
        /// Only TaskId has a setter; it stays null until a caller assigns it after construction.
        /// </summary>
        public string TaskId { get; set; }

        public SdpFileRequestContext(IFileCacheEntry source, SvmPackagePublishData data)
        {
            SourceFile = source;
            Data = data;
            
        }
    }
}

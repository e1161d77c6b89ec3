/*
 * Contracts for signing files and tracking signed output. BuildCab turns a cached file into a
 * pending signed file with an intermediate path, content list and final folder. GetNewSignedFiles
 * and GetNewSignedFile return finished results, and ServerNotified takes a signed file back.
 * CacheSignedFile takes its category as a string, not a Guid.
 */
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Daemon
{
    public interface IFileSigner
    {
        IEnumerable<ISignedFile> GetNewSignedFiles();
        ISignedFile GetNewSignedFile(System.Guid category);
        void ServerNotified(ISignedFile signed);
        void RemoveTemporaryFiles(string identifier);

        IFileCacheEntry CacheSignedFile(string localPath, string category, System.Nullable<System.Guid> packageid, string filename);
        IPendingSignedFile BuildCab(IFileCacheEntry file, System.Guid category);
    }

    public interface ISignedFile
    {
        string Path { get; }
        string Id { get; }
        string TaskId { get; }
    }

    public interface IPendingSignedFile
    {
        string Id { get; }
        string TaskId { get; }
        string IntermediatePath { get; }
        System.Collections.Generic.List<ArchiveContentInfo> Content { get; }
        string FinalDir { get; }
    }
}
